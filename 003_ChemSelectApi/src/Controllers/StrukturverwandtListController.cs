using ChemSelectLib.ViewModel;
using ChemSelectAPI.Database;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System.Text.Json;

namespace ChemSelectAPI.Controllers
{
  [Route("api/v1/[controller]")]
  [ApiController]
  public class StrukturverwandtListController(ChemSelectContext context, ILogger<StrukturverwandtListController> logger) : Controller
  {
    private readonly ChemSelectContext _context = context;
    private readonly ILogger<StrukturverwandtListController> _logger = logger;

    /// <summary>
    /// Retrieves all items from the Strukturverwandt-List from a predefined json file.
    /// </summary>
    /// <returns>A list of substances on the Strukturverwandt list</returns>
    [HttpGet]
    public ActionResult<IEnumerable<StrukturverwandtViewModel>> GetFromJson()
    {


      try
      {
        // The file is reread on every call; a missing file lands in the catch and returns 500.
        string StrukturverwandtJson = System.IO.File.ReadAllText(@"DataSource/BaseData/StrukturverwandtList.json");
        if (StrukturverwandtJson != null)
        {
          List<StrukturverwandtViewModel> strukturverwandtJson = JsonSerializer.Deserialize<List<StrukturverwandtViewModel>>(StrukturverwandtJson);
          if (strukturverwandtJson != null)
          {
            return strukturverwandtJson;
          }
        }
      }
      catch (Exception ex)
      {
        _logger.LogError("Error when trying to get the list of structually related substances groups : " + ex.Message);

        return StatusCode(500, new
        {
          Error = "Error when trying to get the list of structually related substances groups from Json file",
          ex.Message
        });
      }

      // Reached only when the JSON is the literal null, giving an empty list with status 200.
      return new List<StrukturverwandtViewModel>();
    }

    /// <summary>
    /// This API endpoint will return a dataset of Strukturverwandt-List items by CAS-number.
    /// </summary>
    /// <param name="CasNo"></param>
    /// <returns>A Strukturverwandt-List list item by CAS number</returns>
    [HttpGet("{CasNo}")]

    public ActionResult<StrukturverwandtViewModel> GetItemByCasNo(string CasNo)
    {
      #nullable disable
      try
      {
        string StrukturverwandtJson = System.IO.File.ReadAllText(@"DataSource/BaseData/StrukturverwandtList.json");

        if (StrukturverwandtJson != null)
        {
          List<StrukturverwandtViewModel> strukturverwandtJsonContent = JsonSerializer.Deserialize<List<StrukturverwandtViewModel>>(StrukturverwandtJson);

          if (strukturverwandtJsonContent != null)
          {
            // This searches CasNumber, not CAS, comparing each listed number whole; entries without
            // a CasNumber are skipped, and only the first match is returned.
            var matchingItem = strukturverwandtJsonContent.Where(x => x.CasNumber != null && CasNumbers.Lists(x.CasNumber, CasNo)).FirstOrDefault();

            if (matchingItem != null)
            {
              return matchingItem;
            }
          }
        }


      }
      catch (Exception ex)
      {
        _logger.LogError("Error when trying to get the list of structually related substances groups by CAS number : " + ex.Message);

        return StatusCode(500, new
        {
          Error = "Error when trying to get the list of structually related substances groups by CAS number.",
          ex.Message
        });
      }

      // No match gives an empty view model with status 200, not a 404.
      return new StrukturverwandtViewModel();
    }
  }
}
