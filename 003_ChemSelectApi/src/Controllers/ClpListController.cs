/*
 * Serves the CLP list from a JSON file on disk: either the whole list, or the first entry whose EC
 * or CAS field contains a given number. Each request reads and deserializes the file again, so
 * nothing is cached between calls. Both lookup actions follow one scheme. They first rewrite
 * numbered line markers in the field into semicolons and keep the rewritten strings in a list
 * parallel to the entries. They then split, trim and compare each entry's tokens. When no entry
 * matches, the response is an empty view model with status 200.
 */
using ChemSelectAPI.Database;
using ChemSelectLib.ViewModel;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System.Text.Json;

namespace ChemSelectAPI.Controllers
{
    [Route("api/v1/[controller]")]
    [ApiController]
    public class ClpListController : Controller
    {
        private readonly ChemSelectContext _context;
        private readonly ILogger<ClpListController> _logger;

        public ClpListController(ChemSelectContext context, ILogger<ClpListController> logger)
        {
            _context = context;
            _logger = logger;
        }

        /// <summary>
        /// Read and parse errors are not caught inside this action, so they propagate to the
        /// ASP.NET Core pipeline instead of producing the JSON error body that the lookup actions
        /// return.
        /// </summary>
        [HttpGet]
        public ActionResult<IEnumerable<ClpListViewModel>> GetFromJson()
        {
            string json = System.IO.File.ReadAllText("DataSource/BaseData/CLPList.json");
            if (json is not null)
            {
                List<ClpListViewModel>? clpListItems = JsonSerializer.Deserialize<List<ClpListViewModel>>(json);
                if (clpListItems is not null)
                {
                    return clpListItems;
                }
            }
            return new List<ClpListViewModel>();
        }

        /// <summary>
        /// The literal ClpByECnumber segment takes precedence over the {CasNo} template of the CAS
        /// lookup, so api/v1/ClpList/ClpByECnumber/200-001-8 reaches this action while
        /// api/v1/ClpList/200-001-8 is read as a CAS number.
        /// </summary>
        [HttpGet("ClpByECnumber/{EcNo}")]
        public ActionResult<ClpListViewModel> GetItemByEcNo(string EcNo)
        {
            try
            {
                string json = System.IO.File.ReadAllText("DataSource/BaseData/CLPList.json");
                if (json is not null)
                {
                    List<ClpListViewModel>? clpListItems = JsonSerializer.Deserialize<List<ClpListViewModel>>(json);
                    // Inside this block, every marker from [1] through [30] that is followed by a
                    // newline is replaced by a semicolon in each EC value, so "200-001-8
                    // [1]\n200-002-3" becomes "200-001-8 ;200-002-3". Markers with other numbers,
                    // or without a trailing newline, stay in the text. A null EC value makes
                    // Replace throw, which lands in the catch block.
                    if (clpListItems is not null)
                    {
                        //Replacen there special chars, which are added by the tabula-tool
                        List<string>? standardizedEC = clpListItems.Select(clp => clp.EC).Select(ec =>
                        ec.Replace("[1]\n", ";")
                        .Replace("[2]\n", ";")
                        .Replace("[3]\n", ";")
                        .Replace("[4]\n", ";")
                        .Replace("[5]\n", ";")
                        .Replace("[6]\n", ";")
                        .Replace("[7]\n", ";")
                        .Replace("[8]\n", ";")
                        .Replace("[9]\n", ";")
                        .Replace("[10]\n", ";")
                        .Replace("[11]\n", ";")
                        .Replace("[12]\n", ";")
                        .Replace("[13]\n", ";")
                        .Replace("[14]\n", ";")
                        .Replace("[15]\n", ";")
                        .Replace("[16]\n", ";")
                        .Replace("[17]\n", ";")
                        .Replace("[18]\n", ";")
                        .Replace("[19]\n", ";")
                        .Replace("[20]\n", ";")
                        .Replace("[21]\n", ";")
                        .Replace("[22]\n", ";")
                        .Replace("[23]\n", ";")
                        .Replace("[24]\n", ";")
                        .Replace("[25]\n", ";")
                        .Replace("[26]\n", ";")
                        .Replace("[27]\n", ";")
                        .Replace("[28]\n", ";")
                        .Replace("[29]\n", ";")
                        .Replace("[30]\n", ";")).ToList();

                        // standardizedEC holds the rewritten values in the same order as
                        // clpListItems, so the index carried by Select pairs each entry with its
                        // own string. Splitting "200-001-8 ;200-002-3" on semicolons and trimming
                        // gives "200-001-8" and "200-002-3". Either one equal to EcNo, exactly and
                        // case-sensitively, selects the entry. With no match, FirstOrDefault gives
                        // null and ?.clp keeps the result null.
                        var clpListItem = clpListItems
                        .Select((clp, index) => new { clp, index })
                        .FirstOrDefault(item => standardizedEC[item.index].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(value => value.Trim()).Any(ec => ec.Equals(EcNo, StringComparison.InvariantCulture)))?.clp;

                        if (clpListItem is not null)
                        {
                            return clpListItem;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, and the 500 body carries a single error
                // field with that message embedded in it.
                _logger.LogError("Fehler beim Abrufen der CLP-Liste: " + ex.Message);
                return StatusCode(500, new { error = $"Fehler beim Abrufen der CLP-Liste: {ex.Message}" });
            }
            // Reached when no entry matches or the file deserializes to null; the empty model is
            // returned with status 200.
            return new ClpListViewModel();
        }

        /// <summary>
        /// Answers GET api/v1/ClpList/{CasNo} using the same marker rewriting, index pairing and
        /// exact matching as the EC lookup, applied to the CAS field instead.
        /// </summary>
        [HttpGet("{CasNo}")]
        public ActionResult<ClpListViewModel> GetItemByCasNo(string CasNo)
        {
            try
            {
                string json = System.IO.File.ReadAllText("DataSource/BaseData/CLPList.json");
                if (json is not null)
                {
                    List<ClpListViewModel>? clpListItems = JsonSerializer.Deserialize<List<ClpListViewModel>>(json);
                    if (clpListItems is not null)
                    {
                        //Replacen there special chars, which are added by the tabula-tool
                        List<string>? standardizedCAS = clpListItems.Select(clp => clp.CAS).Select(cas =>
                        cas.Replace("[1]\n", ";")
                        .Replace("[2]\n", ";")
                        .Replace("[3]\n", ";")
                        .Replace("[4]\n", ";")
                        .Replace("[5]\n", ";")
                        .Replace("[6]\n", ";")
                        .Replace("[7]\n", ";")
                        .Replace("[8]\n", ";")
                        .Replace("[9]\n", ";")
                        .Replace("[10]\n", ";")
                        .Replace("[11]\n", ";")
                        .Replace("[12]\n", ";")
                        .Replace("[13]\n", ";")
                        .Replace("[14]\n", ";")
                        .Replace("[15]\n", ";")
                        .Replace("[16]\n", ";")
                        .Replace("[17]\n", ";")
                        .Replace("[18]\n", ";")
                        .Replace("[19]\n", ";")
                        .Replace("[20]\n", ";")
                        .Replace("[21]\n", ";")
                        .Replace("[22]\n", ";")
                        .Replace("[23]\n", ";")
                        .Replace("[24]\n", ";")
                        .Replace("[25]\n", ";")
                        .Replace("[26]\n", ";")
                        .Replace("[27]\n", ";")
                        .Replace("[28]\n", ";")
                        .Replace("[29]\n", ";")
                        .Replace("[30]\n", ";")).ToList();

                        var clpListItem = clpListItems
                        .Select((clp, index) => new { clp, index })
                        .FirstOrDefault(item => standardizedCAS[item.index].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(value => value.Trim()).Any(cas => cas.Equals(CasNo, StringComparison.InvariantCulture)))?.clp;

                        if (clpListItem is not null)
                        {
                            return clpListItem;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogError("Fehler beim Abrufen der CLP-Liste: " + ex.Message);
                return StatusCode(500, new { error = $"Fehler beim Abrufen der CLP-Liste: {ex.Message}" });
            }
            return new ClpListViewModel();
        }
    }
}
