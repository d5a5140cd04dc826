/*
 * Serves the global warming potential list from a JSON file, either the first entry matching a CAS
 * number or the whole list. Both actions read the file from a relative path and deserialize it on
 * every request. Any read or parse error becomes a 500 carrying the exception message, and a miss
 * returns an empty or default object rather than a not-found status.
 */
using ChemSelectAPI.Database;
using ChemSelectLib.ViewModel;
using Microsoft.AspNetCore.Mvc;
using System.Text.Json;

namespace ChemSelectAPI.Controllers
{
    [Route("api/v1/[controller]")]
    [ApiController]
    public class TreibhauspotenzialListController : Controller
    {
        private readonly ChemSelectContext _context;
        private readonly ILogger<TreibhauspotenzialListController> _logger;

        public TreibhauspotenzialListController(ChemSelectContext context, ILogger<TreibhauspotenzialListController> logger)
        {
            _context = context;
            _logger = logger;
        }

        /// <param name="CasNo">CAS-No</param>
        /// <returns>Global warming potential list entry</returns>
        [HttpGet("{CasNo}")]
        public ActionResult<TreibhauspotenzialListViewModel> GetItemByCasNo(string CasNo)
        {
            try
            {
                // The relative path depends on the working directory. A missing or unreadable file
                // throws into the catch below.
                string json = System.IO.File.ReadAllText("DataSource/BaseData/TreibhauspotenzialList.json");
                if (json != null)
                {
                    // A JSON null literal yields null and skips to the default return. Malformed
                    // JSON throws a JsonException.
                    List<TreibhauspotenzialListViewModel>? result = JsonSerializer.Deserialize<List<TreibhauspotenzialListViewModel>>(json);
                    if (result != null)
                    {
                        // File order decides which entry wins when several are accepted by
                        // CasNumbers.Lists for this CasNo. An empty list simply finds nothing.
                        TreibhauspotenzialListViewModel? _result = result.Where(x => CasNumbers.Lists(x.CAS, CasNo)).FirstOrDefault();
                        if (_result is not null)
                        {
                            return _result;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogError($"Error when trying to get a global warming potential list item by CAS-No.: " + ex.Message);
                return StatusCode(500, new ErrorViewModel<string, string>("Error when trying to get the global warming potential list item by CAS-No", ex.Message));
            }
            // Reached on a miss: the caller receives a default-constructed entry with success
            // status, so callers must check its fields to detect absence.
            return new TreibhauspotenzialListViewModel();
        }


        [HttpGet]
        public ActionResult<IEnumerable<TreibhauspotenzialListViewModel>> Get()
        {
            try
            {
                string json = System.IO.File.ReadAllText("DataSource/BaseData/TreibhauspotenzialList.json");
                if (json != null)
                {
                    // The whole deserialized list is returned unfiltered and unsorted, in file
                    // order.
                    List<TreibhauspotenzialListViewModel>? result = JsonSerializer.Deserialize<List<TreibhauspotenzialListViewModel>>(json);
                    if (result != null)
                    {
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogError($"Error when trying to get the global warming potential list: " + ex.Message);
                return StatusCode(500, new ErrorViewModel<string, string>("Error when trying to get the global warming potential list", ex.Message));
            }
            // Only reached when the file holds a JSON null, giving an empty list instead of an
            // error.
            return new List<TreibhauspotenzialListViewModel>();
        }
    }
}
