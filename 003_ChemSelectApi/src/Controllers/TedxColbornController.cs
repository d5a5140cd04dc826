/*
 * Serves the TEDX Colborn list from a JSON file, either the whole list or the first entry matching
 * a CAS number. Each request reads the file from a relative path and deserializes it again, so
 * nothing is cached between calls. Edits to the file show up on the next request.
 */
using ChemSelectAPI.Database;
using ChemSelectLib.ViewModel;
using Microsoft.AspNetCore.Mvc;
using System.Text.Json;

namespace ChemSelectAPI.Controllers
{
    [Route("api/v1/[controller]")]
    [ApiController]
    public class TedxColbornController : Controller
    {
        private readonly ChemSelectContext _context;
        private readonly ILogger<TedxColbornController> _logger;

        public TedxColbornController(ChemSelectContext context, ILogger<TedxColbornController> logger)
        {
            _context = context;
            _logger = logger;
        }

        [HttpGet]
        public ActionResult<IEnumerable<TedxColbornViewModel>> GetFromJson()
        {
            try
            {
                // The path resolves against the process's current working directory. A missing
                // file throws and lands in the catch as a 500.
                string json = System.IO.File.ReadAllText("DataSource/BaseData/TEDX_Colborn_List.json");
                if (json != null)
                {
                    // Invalid JSON throws a JsonException, giving a 500. A JSON null literal
                    // deserializes to null and falls through to an empty list.
                    List<TedxColbornViewModel>? result = JsonSerializer.Deserialize<List<TedxColbornViewModel>>(json);
                    if (result != null)
                    {
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogError($"Error when trying to get a Tedx Colborn List item by CAS-No: " + ex.Message);
                return StatusCode(500, new ErrorViewModel<string, string>("Error when trying to get a Tedx Colborn List item by CAS number.", ex.Message));
            }
            return new List<TedxColbornViewModel>();
        }

        /// <param name="CasNo">CAS-No</param>
        /// <returns>Tedx Colborn List entry</returns>
        [HttpGet("{CasNo}")]
        public ActionResult<TedxColbornViewModel> GetItemByCasNo(string CasNo)
        {
            try
            {
                string json = System.IO.File.ReadAllText("DataSource/BaseData/TEDX_Colborn_List.json");
                if (json != null)
                {
                    List<TedxColbornViewModel>? result = JsonSerializer.Deserialize<List<TedxColbornViewModel>>(json);
                    if (result is not null && result.Count() > 0)
                    {
                        // Picks the first entry, in file order, for which CasNumbers.Lists accepts
                        // the entry's CASNos together with the requested number.
                        TedxColbornViewModel? _result = result.Where(x => CasNumbers.Lists(x.CASNos, CasNo)).FirstOrDefault();
                        if (_result is not null)
                        {
                            return _result;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogError($"Error when trying to get Tedx Colborn List: " + ex.Message);
                return StatusCode(500, new ErrorViewModel<string, string>("Error when trying to get the Tedx Colborn List", ex.Message)); ;
            }
            // With no match or an empty list, the caller gets a default-constructed view model
            // with success status, not a 404.
            return new TedxColbornViewModel();
        }
    }
}
