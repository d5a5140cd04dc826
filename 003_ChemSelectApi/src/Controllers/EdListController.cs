/*
 * Serves the ED substance lists from JSON files on disk. The list endpoint returns every entry of
 * ED_List1. The lookup endpoint searches ED_List1 and reads ED_List2 only when the first file has
 * no match, tagging each hit with the file it came from. Both files are read and deserialized anew
 * on every request, and nothing is kept between calls.
 */
using ChemSelectAPI.Database;
using ChemSelectLib.ViewModel;
using Microsoft.AspNetCore.Mvc;
using System.Text.Json;
using AZC = ChemSelectLib;
using Microsoft.AspNetCore.Razor;


namespace ChemSelectAPI.Controllers
{
    /// <summary>
    /// The route resolves to api/v1/EdList. A GET with no extra segment reaches GetFromJson, and a
    /// GET with one segment reaches GetItemByCasNo.
    /// </summary>
    [Route("api/v1/[controller]")]
    [ApiController]
    public class EdListController : Controller
    {
        private readonly ChemSelectContext _context;
        private readonly ILogger<EdListController> _logger;
        public EdListController(ChemSelectContext context, ILogger<EdListController> logger)
        {
            _context = context;
            _logger = logger;

        }

        [HttpGet]
        public ActionResult<IEnumerable<EdListViewModel>> GetFromJson()
        {
            try
            {
                // A relative path resolves against the process's current directory, so the service
                // must start where DataSource/BaseData is reachable.
                var jsonData = System.IO.File.ReadAllText("DataSource/BaseData/ED_List1.json");
                if (jsonData != null)
                {

                    // Default serializer options match JSON property names case-sensitively. A
                    // file whose content is the JSON literal null deserializes to null and falls
                    // through to the empty list below.
                    var data = JsonSerializer.Deserialize<List<EdListViewModel>>(jsonData);
                    if (data != null)
                    {
                        return data;
                    }
                }
                // Reached when the file holds JSON null, so the caller gets 200 with an empty
                // array rather than an error.
                return new List<EdListViewModel>();
            }
            catch (FileNotFoundException ex)
            {
                // This catch comes before the general one, so a missing file maps to 404. A
                // missing directory raises DirectoryNotFoundException instead and lands in the 500
                // branch.
                _logger.LogError(ex, "Datei nicht gefunden: DataSource/BaseData/ED_List1.json");
                return NotFound("Die Datei wurde nicht gefunden");
            }
            catch (JsonException ex)
            {
                // Malformed file content is mapped to 400.
                _logger.LogError(ex, "Fehler beim Deserialisieren der JSON-Daten ED_List1.json.");
                return BadRequest("Fehler beim Verarbeiten der JSON-Daten.");
            }
            catch(Exception ex)
            {
                _logger.LogError("Fehler beim Abrufen der ED-Liste: " + ex.Message);
                // The exception message is put into the response body as well as the log.
                return StatusCode(500, new Error<string>("Fehler beim Abrufen der ED-Liste: " + ex.Message));
            }
        }
        [HttpGet("{CasNo}")]
        public ActionResult<List<EdListViewModel>> GetItemByCasNo(string CasNo)
        {
            try
            {

                //ED_List1
                var jsonData = System.IO.File.ReadAllText("DataSource/BaseData/ED_List1.json");
                if (jsonData != null)
                {
                    var edlist = JsonSerializer.Deserialize<List<EdListViewModel>>(jsonData);
                    if (edlist != null)
                    {
                        // Each CAS number listed on an entry is compared whole, so a partial
                        // registry number matches nothing; an empty CasNo cannot reach here because
                        // the route segment is required.
                        List<EdListViewModel> result = edlist.Where(x => CasNumbers.Lists(x.CAS, CasNo)).ToList();
                        // The first file wins: if any entry here matches, ED_List2 is never read.
                        if ((result != null) && (result.Count() > 0))
                        {
                            // Datenquelle Setzen (ED_List1.json)  
                            result.ForEach(x => x.List = 1);
                            return result;
                        }
                    }
                }

                //ED_List2
                jsonData = System.IO.File.ReadAllText("DataSource/BaseData/ED_List2.json");
                if (jsonData != null)
                {
                    var edlist = JsonSerializer.Deserialize<List<EdListViewModel>>(jsonData);
                    if (edlist != null)
                    {
                        List<EdListViewModel> result = edlist.Where(x => CasNumbers.Lists(x.CAS, CasNo)).ToList();
                        if ((result != null) && (result.Count() > 0))
                        {
                            // Datenquelle Setzen (ED_List2.json) 
                            result.ForEach(x => x.List = 2);
                            return result;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogError("Fehler beim Abrufen der ED-Liste: " + ex.Message);
                return StatusCode(500, new Error<string>("Fehler beim Abrufen der ED-Liste: " + ex.Message));
            }

            // No match in either file yields 200 with an empty array rather than 404.
            return new List<EdListViewModel>();
        }

    }
}
