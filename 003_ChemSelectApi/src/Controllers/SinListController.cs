/*
 * Serves entries of the SIN list from a JSON file: either all entries, or one entry looked up by
 * CAS number with the EC number as a fallback. Each request rereads the file. Exceptions are
 * logged and returned as a 500 response carrying the exception message, and an unmatched lookup
 * returns an empty view model with status 200.
 */
using ChemSelectLib.ViewModel;
using ChemSelectAPI.Database;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System.Text.Json;

namespace ChemSelectAPI.Controllers
{
  /// <summary>
  /// This is the API Controller for the Sin-List      
  /// </summary>
  [Route("api/v1/[controller]")]
  [ApiController]
  public class SinListController(ChemSelectContext context, ILogger<SinListController> logger) : Controller
  {
    private readonly ChemSelectContext _context = context;
    private readonly ILogger<SinListController> _logger = logger;

    /// <summary>
    /// Retrieves all items from the SIN-list from a predefined json file.
    /// </summary>
    /// <returns>A list of substances on the Sin list</returns>
    [HttpGet]
    public ActionResult<IEnumerable<SinListViewModel>> GetFromJson()
    {
      try
      {
        #nullable disable

        string SinListJson = System.IO.File.ReadAllText(@"DataSource/BaseData/SinList.json");

        if (SinListJson != null)
        {
          List<SinListViewModel> sinListJson = JsonSerializer.Deserialize<List<SinListViewModel>>(SinListJson);

          if (sinListJson != null)
          {
            return sinListJson;
          }
        }

      }
      catch (Exception ex)
      {
        _logger.LogError("Error when trying to get all items from SIN-List: " + ex.Message);

        return StatusCode(500, new
        {
          Error = "Error when trying to get all items from SIN-List",
          ex.Message
        });
      }
      // Content that deserializes to null, such as the JSON literal null, ends here with an empty
      // list and status 200.
      return new List<SinListViewModel>();
    }
    /// <summary>
    /// This API endpoint will return a dataset of SIN-List items by CAS-Number.
    /// </summary>
    /// <param name="CasNo"></param>
    /// <returns>A SIN list item by CAS-number</returns>
    [HttpGet("{CasNo}/{EcNo}")]

    public ActionResult<SinListViewModel> GetItemByCasNo(string CasNo, string EcNo)
    {
#nullable disable

      try
      {
        // Inputs shorter than four characters, or null, are replaced by "aaaa" before matching. A
        // short fragment such as "50" is therefore compared as "aaaa" rather than as itself, and
        // the same rule applies to EcNo below.
        if (CasNo == null || CasNo.Length < 4)
        {
          CasNo = "aaaa";
        }

        if (EcNo == null || EcNo.Length < 4)
        {
          EcNo = "aaaa";
        }

        string SinListJson = System.IO.File.ReadAllText(@"DataSource/BaseData/SinList.json");

        if (SinListJson != null )
        {
          List<SinListViewModel> sinListJsonExtracted = JsonSerializer.Deserialize<List<SinListViewModel>>(SinListJson);

          if (sinListJsonExtracted != null)
          {
            // Both searches scan the whole list before either result is used. Each splits its
            // field on semicolons, spaces, commas and slashes and compares every trimmed token
            // whole, so "111-11-1, 222-22-2" matches "222-22-2" but not "222-22".
            var matchingItemFromJson = sinListJsonExtracted.FirstOrDefault(sin => sin.CAS.Split(new[] { ';', ' ', ',', '/' }, StringSplitOptions.RemoveEmptyEntries)
                                              .Select(item => item.Trim())
                                              .Any(cas => cas.Equals(CasNo, StringComparison.InvariantCulture)));

            var matchingItemFromJsonEc = sinListJsonExtracted.FirstOrDefault(sin => sin.EC.Split(new[] { ';', ' ', ',', '/' }, StringSplitOptions.RemoveEmptyEntries)
                                              .Select(item => item.Trim())
                                              .Any(ec => ec.Equals(EcNo, StringComparison.InvariantCulture)));

            // The CAS match takes precedence: if entry A matches the CAS number and entry B
            // matches the EC number, A is returned. B is returned only when no entry matches the
            // CAS number.
            if (matchingItemFromJson != null)
            {
              return matchingItemFromJson;
            }

            if (matchingItemFromJsonEc != null)
            {
              return matchingItemFromJsonEc;
            }

            return new SinListViewModel();
          }
          // The same empty result is returned when the file deserializes to null.
          return new SinListViewModel();
        }        
      }
      catch (Exception ex)
      {        
        _logger.LogError("Error when trying to get a SIN-List item by CAS-No.: " + ex.Message);

        return StatusCode(500, new
        {
          Error = "Error when trying to get the SIN list item by CAS-No",
          ex.Message
        });        
      }

      return new SinListViewModel();
    }
  }
}
