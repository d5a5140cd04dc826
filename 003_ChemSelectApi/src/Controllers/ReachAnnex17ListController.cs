using ChemSelectLib.ViewModel;
using ChemSelectAPI.Database;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System.Text.Json;

namespace ChemSelectAPI.Controllers
{
  [Route("api/v1/[controller]")]
  [ApiController]
  public class ReachAnnex17ListController(ChemSelectContext context, ILogger<ClpListController> logger) : Controller
  {
    private readonly ChemSelectContext _context = context;
    private readonly ILogger<ClpListController> _logger = logger;

    /// <summary>
    /// Retrieves all items from the Reach-Annex 17 list from a predefined json file.
    /// </summary>
    /// <returns>A list of substances on the Reach-Annex 17 list</returns>
    [HttpGet]
    public ActionResult<IEnumerable<ReachAnnex17ListViewModel>> GetFromJson()
    {

      // Unlike the CAS lookup below, this action has no try/catch, so file or parse errors are not
      // turned into the structured 500 response.
      string Annex17Json = System.IO.File.ReadAllText(@"DataSource/BaseData/ReachAnnex17List.json");
      if (Annex17Json != null)
      {
        List<ReachAnnex17ListViewModel> annex17Json = JsonSerializer.Deserialize<List<ReachAnnex17ListViewModel>>(Annex17Json);
        if (annex17Json != null)
        {
          return annex17Json;
        }
      }
      return new List<ReachAnnex17ListViewModel>();

    }

    /// <summary>
    /// This API endpoint will return a dataset of reach-annex 17 items by CAS-number.
    /// </summary>
    /// <param name="CasNo"></param>
    /// <returns>A reach-annex 17 item by CAS number</returns>
    [HttpGet("{CasNo}")]

    public ActionResult<ReachAnnex17ListViewModel> GetItemByCasNo(string CasNo)
    {
      #nullable disable

      try
      {
        string ReachAnnex17JsonContent = System.IO.File.ReadAllText(@"DataSource/BaseData/ReachAnnex17List.json");

        if (ReachAnnex17JsonContent != null)
        {
          List<ReachAnnex17ListViewModel> reachAnnex17ListContent = JsonSerializer.Deserialize<List<ReachAnnex17ListViewModel>>(ReachAnnex17JsonContent);

          if (reachAnnex17ListContent != null)
          {
            // Exact match against each CAS number listed on an entry; entries without a CAS are skipped.
            var matchingItem = reachAnnex17ListContent.Where(x => x.CAS != null && x.CAS.Split(new[] { ',', ';', ' ', '\n', '\r', '\t' }, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).Contains(CasNo)).FirstOrDefault();

            if (matchingItem != null)
            {
              return matchingItem;
            }
          }
        }

      }
      catch (Exception ex)
      {
        _logger.LogError("Fehler beim Abrufen der Reach-Annex 17-Liste: " + ex.Message);

        // The message is concatenated into the Error field instead of being sent as a separate
        // property.
        return StatusCode(500, new
        {
          Error = "Fehler beim Abrufen der Reach-Annex 17-Liste: " + ex.Message
        });
      }

      return new ReachAnnex17ListViewModel();
    }
  }
}
