/*
 * Serves the candidate list from a JSON file on disk over HTTP GET: one action returns the whole
 * list, the other the first entry whose CAS field contains a given number. Both actions read and
 * deserialize the file again on every request, so nothing is kept between calls. Both turn any
 * exception into a logged 500 response whose body has an error and a message field.
 */
using ChemSelectLib.ViewModel;
using Microsoft.AspNetCore.Mvc;
using ChemSelectAPI.Database;
using JsonSerializer = System.Text.Json.JsonSerializer;

namespace ChemSelectAPI.Controllers
{
    [Route("api/v1/[controller]")]
    [ApiController]
    public class CandidateListController : Controller
    {
        private readonly ChemSelectContext _context;
        private readonly ILogger<CandidateListController> _logger;

        public CandidateListController(ChemSelectContext context, ILogger<CandidateListController> logger)
        {
            _context = context;
            _logger = logger;
        }

        /// <summary>
        /// Answers GET api/v1/CandidateList/{CasNo}; if no entry matches, the response is an empty
        /// view model with status 200, not a 404.
        /// </summary>
        [HttpGet("{CasNo}")]
        public ActionResult<CandidateListViewModel> GetItemByCasNo(string CasNo)
        {
            try
            {
                // The relative path resolves against the process's current working directory, so a
                // missing file throws and ends in the 500 branch.
                string json = System.IO.File.ReadAllText("DataSource/BaseData/CandidateList.json");
                if (json is not null)
                {
                    List<CandidateListViewModel>? candidateListItems = JsonSerializer.Deserialize<List<CandidateListViewModel>>(json);
                    if (candidateListItems is not null)
                    {
                        // A CAS field may hold several numbers, so it is split on semicolons,
                        // spaces and commas: "123-45-6; 234-56-7" yields the tokens "123-45-6" and
                        // "234-56-7", and either one matches. The comparison is exact and
                        // case-sensitive, and the first matching entry in file order wins.
                        CandidateListViewModel? candidateListItem = candidateListItems
                        .FirstOrDefault(candidate => candidate.CAS
                        .Split(new[] { ';', ' ', ',' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(item => item.Trim()).Any(cas => cas.Equals(CasNo, StringComparison.InvariantCulture)));

                        if (candidateListItem is not null)
                        {
                            return candidateListItem;
                        }
                    }
                }
                return new CandidateListViewModel();
            }
            catch (Exception ex)
            {
                _logger.LogError("Error when trying to get a candidate list item by CAS-No.: " + ex.Message);
                return StatusCode(500, new
                {
                    error = "Error when trying to get a candidate list item by CAS-No",
                    message = ex.Message
                });
            }
        }

        [HttpGet]
        public ActionResult<IEnumerable<CandidateListViewModel>> Get()
        {
            try
            {
                string json = System.IO.File.ReadAllText("DataSource/BaseData/CandidateList.json");
                if (json is not null)
                {
                    List<CandidateListViewModel>? candidateListItems = JsonSerializer.Deserialize<List<CandidateListViewModel>>(json);
                    if (candidateListItems is not null)
                    {
                        return candidateListItems;
                    }
                }
                return new List<CandidateListViewModel>();
            }
            catch (Exception ex)
            {
                _logger.LogError($"Error when trying to get the Candidate-List: {ex.Message}");
                return StatusCode(500, new
                {
                    error = "Error when trying to get the Candidate-List",
                    message = ex.Message
                });
            }
        }
    }
}
