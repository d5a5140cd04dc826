/*
 * Serves the KMR substance list from one JSON file. One endpoint returns all entries, and the
 * other returns the first entry whose CAS field contains the requested number. Each request reads
 * and deserializes the file afresh.
 */
using ChemSelectAPI.Database;
using ChemSelectLib.ViewModel;
using Microsoft.AspNetCore.Mvc;
using System.Text.Json;
using AZC = ChemSelectLib;
using Microsoft.AspNetCore.Razor;


namespace ChemSelectAPI.Controllers
{
    [Route("api/v1/[controller]")]
    [ApiController]
    public class KmrListController : Controller
    {
        private readonly ChemSelectContext _context;
        private readonly ILogger<KmrListController> _logger;
        public KmrListController(ChemSelectContext context, ILogger<KmrListController> logger)
        {
            _context = context;
            _logger = logger;

        }

        [HttpGet]
        public ActionResult<IEnumerable<KmrListViewModel>> GetFromJson()
        {
            // This action has no try block, so a missing or malformed file escapes as an exception
            // and the host's error handling decides the response.
            var jsonData = System.IO.File.ReadAllText("DataSource/BaseData/KMR.json");
            if (jsonData != null)
            {

                var data = JsonSerializer.Deserialize<List<KmrListViewModel>>(jsonData);
                if (data != null)
                {
                    return data;
                }
            }
            return new List<KmrListViewModel>();
        }
        [HttpGet("{CasNo}")]
        public ActionResult<KmrListViewModel> GetItemByCasNo(string CasNo)
        {
            try
            {

                //KMR
                var jsonData = System.IO.File.ReadAllText("DataSource/BaseData/KMR.json");
                if (jsonData != null)
                {
                    var kmr_List = JsonSerializer.Deserialize<List<KmrListViewModel>>(jsonData);
                    if (kmr_List != null)
                    {
                        // A CAS field may hold several numbers separated by semicolons, spaces,
                        // commas or slashes. For example, "50-00-0;7732-18-5" splits into two
                        // tokens, and a request for 7732-18-5 matches the second one by full
                        // equality. An entry with a null CAS throws here and ends in the 500
                        // branch.
                        KmrListViewModel result = kmr_List.FirstOrDefault(kmr => kmr.CAS.Split(new[] { ';', ' ', ',', '/' }, StringSplitOptions.RemoveEmptyEntries)
                           .Select(item => item.Trim())
                           .Any(cas => cas.Equals(CasNo, StringComparison.InvariantCulture)));
                        if (result != null)
                        {
                            // Only the first matching entry is returned, even if later entries
                            // carry the same number.
                            return result;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogError("Fehler beim Abrufen der KMR-Liste, GetItemByCasNr: " + ex.Message);
                return StatusCode(500, new Error<string>("Fehler beim Abrufen der KMR-Liste, GetItemByCasNr: " + ex.Message));
            }

            // No match yields 200 with a default-constructed view model rather than 404, so
            // callers must inspect its fields to detect a miss.
            return new KmrListViewModel();
        }
    }
}
