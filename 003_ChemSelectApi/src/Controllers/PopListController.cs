/*
 * Serves entries of the Pop list from a JSON file: either all of them, or the first entry whose
 * CAS field contains a requested number. Each request rereads and deserializes the file. Any
 * exception is logged and returned as a 500 response carrying the exception message. A lookup with
 * no match returns an empty view model with status 200, not a 404.
 */
using ChemSelectLib.ViewModel;
using ChemSelectAPI.Database;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System.Text.Json;

namespace ChemSelectAPI.Controllers
{
  /// <summary>
  /// This is the API Controller for the Pop list   
  /// </summary>
  [Route("api/v1/[controller]")]
  [ApiController]
  public class PopListController(ChemSelectContext context, ILogger<PopListController> logger) : Controller
  {
    private readonly ChemSelectContext _context = context;
    private readonly ILogger<PopListController> _logger = logger;

    /// <summary>
    /// This API endpoint will return a dataset of Pop-list items by CAS-Number.
    /// </summary>
    /// <param name="CasNo"></param>
    /// <returns>A Pop list item by CAS number</returns>
    [HttpGet("{CasNo}")]
    public ActionResult<PopListViewModel> GetItemByCasNo(string CasNo)
    {
      try
      {
        #nullable disable
        // The file is read on every call, so changes to it take effect on the next request without
        // restarting the service.
        string PopListJson = System.IO.File.ReadAllText(@"DataSource/BaseData/PopList.json");

        if (PopListJson != null)
        {
          List<PopListViewModel> PopListJsonExtracted = JsonSerializer.Deserialize<List<PopListViewModel>>(PopListJson);

          if (PopListJsonExtracted != null)
          {
            // The CAS field can hold several numbers, so it is split on semicolons, spaces, commas
            // and slashes. For example, "111-11-1/222-22-2; 333-33-3" yields three tokens. A
            // request for "222-22-2" matches, but "222-22" does not, because each token is
            // compared whole and case-sensitively.
            var matchingItemFromJson = PopListJsonExtracted.FirstOrDefault
                                       (pop => pop.CAS.Split(new[] { ';', ' ', ',', '/' }, StringSplitOptions.RemoveEmptyEntries)
                                                      .Select(item => item.Trim())
                                                      .Any(cas => cas.Equals(CasNo, StringComparison.InvariantCulture)));

            if (matchingItemFromJson != null)
            {
              return matchingItemFromJson;
            }
          }
        }

        // If nothing matches, or the file deserializes to null, the response is 200 with a default
        // view model, so callers must inspect its fields to detect absence.
        return new PopListViewModel();

      }
      catch (Exception ex)
      {
        _logger.LogError("Error when trying to get a Pop-List item by CAS-No.: " + ex.Message);

        return StatusCode(500, new
        {
          Error = "Error when trying to get the Pop list item by CAS-No",
          ex.Message
        });
      }
    }


    /// <summary>
    /// Retrieves all items from the Pop list from a predefined json file.
    /// </summary>
    /// <returns>A list of substances on the Pop list</returns>
    [HttpGet]
    public ActionResult<IEnumerable<PopListViewModel>> Get()
    {
      try
      {
        #nullable disable
        string PopListJson = System.IO.File.ReadAllText(@"DataSource/BaseData/PopList.json");

        if (PopListJson != null)
        {
          List<PopListViewModel> popListJson = JsonSerializer.Deserialize<List<PopListViewModel>>(PopListJson);

          if (popListJson != null)
          {
            return popListJson;
          }
        }

        return new List<PopListViewModel>();
      }
      catch (Exception ex)
      {
        _logger.LogError("Error when trying to get the Pop-List items: " + ex.Message);

        return StatusCode(500, new
        {
          Error = "Error when trying to get the Pop list items",
          ex.Message
        });
      }
    }
  }
}
