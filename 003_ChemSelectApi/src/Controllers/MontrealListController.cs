using ChemSelectLib.ViewModel;
using ChemSelectAPI.Database;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System.Text.Json;

namespace ChemSelectAPI.Controllers
{
  /// <summary>
  /// This is the API Controller for the Montreal list   
  /// </summary>
  [Route("api/v1/[controller]")]
  [ApiController]
  public class MontrealListController(ChemSelectContext context, ILogger<MontrealListController> logger) : Controller
  {
    private readonly ChemSelectContext _context = context;
    private readonly ILogger<MontrealListController> _logger = logger;

    /// <summary>
    /// This API endpoint will return a dataset of montreal-list items by CAS-Number.
    /// </summary>
    /// <param name="CasNo"></param>
    /// <returns>A Montreal list item by CAS number</returns>
    [HttpGet("{CasNo}")]

    public ActionResult<MontrealListViewModel> GetItemByCasNo(string CasNo)
    {
#nullable disable
      try
      {       
        // The path is relative, so it resolves against the process working directory rather than
        // the assembly location.
        string MontrealListJson = System.IO.File.ReadAllText(@"DataSource/BaseData/MontrealList.json");

        if (!string.IsNullOrEmpty(MontrealListJson))
        {
          List<MontrealListViewModel> MontrealListJsonExtracted = JsonSerializer.Deserialize<List<MontrealListViewModel>>(MontrealListJson);

          if (MontrealListJsonExtracted != null)
          {
            // Each CAS number listed on an entry is compared whole, so "75-69" does not match
            // "75-69-4"; only the first match is returned.
            var matchingItemFromJson = MontrealListJsonExtracted.FirstOrDefault(x => CasNumbers.Lists(x.CAS, CasNo));

            if (matchingItemFromJson != null)
            {
              return matchingItemFromJson;
            }
          }
        }        
      }
      catch (Exception ex)
      {
        // Only the message is logged, not the exception object, so the stack trace is lost.
        _logger.LogError("Error when trying to get a Montreal-List item by CAS-No.: " + ex.Message);

        // Any failure, including a missing file or malformed JSON, becomes a 500 whose body
        // carries the exception message.
        return StatusCode(500, new
        {
          Error = "Error when trying to get the Montreal list item by CAS-No",
          ex.Message
        });
      }

      // No match yields an empty view model with status 200 rather than a 404, so callers must
      // test the fields for emptiness.
      return new MontrealListViewModel();
    }

    /// <summary>
    /// Retrieves all items from the Montreal list from a predefined json file.
    /// </summary>
    /// <returns>A list of substances on the Montreal list</returns>
    [HttpGet]
    public ActionResult<IEnumerable<MontrealListViewModel>> Get()
    {
      try
      {        
        string MontrealListJson = System.IO.File.ReadAllText(@"DataSource/BaseData/MontrealList.json");

        // ReadAllText returns an empty string for an empty file, which fails in Deserialize and
        // reaches the catch.
        if (MontrealListJson != null)
        { 
          List<MontrealListViewModel> montrealListJson = JsonSerializer.Deserialize<List<MontrealListViewModel>>(MontrealListJson);

          if (montrealListJson != null)
          {
            return montrealListJson;
          }
        }       
      }
      catch (Exception ex)
      {
        _logger.LogError("Error when trying to get the Montreal-List: " + ex.Message);

        return StatusCode(500, new
        {
          Error = "Error when trying to get the Montreal list from Json-file",
          ex.Message
        });
      }

      // Reached only when the JSON is the literal null; the caller then gets an empty list.
      return new List<MontrealListViewModel>();
    }
  }
}
