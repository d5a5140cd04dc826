/*
 * Serves REST endpoints under api/v1/HPhrase that read, bulk-load and synchronise H-phrase rows
 * through the injected ChemSelectContext. Reads skip two reserved ids. Writes either turn view
 * models into new HPhrase entities via PutHPhrases, or insert-or-update rows by Id from the
 * base-data JSON file. Each write endpoint stages its changes on the context and commits them with
 * one SaveChangesAsync call at the end.
 */
using ChemSelectAPI.Database;
using ChemSelectLib.DbModel;
using ChemSelectLib.ViewModel;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;

namespace ChemSelectApi.Controllers
{
    [Route("api/v1/[controller]")]
    [ApiController]
    public class HPhraseController : Controller
    {
        /// <summary>
        /// Every endpoint stages adds, edits and removals on this context, and none of them reach
        /// the database until SaveChangesAsync runs.
        /// </summary>
        private readonly ChemSelectContext _context;
        private readonly ILogger<HPhraseController> _logger;

        public HPhraseController(ChemSelectContext context, ILogger<HPhraseController> logger)
        {
            _context = context;
            _logger = logger;
        }

        [HttpDelete]
        public async Task<IActionResult> DeleteAllAsync()
        {
            // When the DbSet property is null, nothing is removed, but the endpoint still answers
            // 204.
            if (_context.HPhrases != null)
            {
                // ToList loads every row into memory so that RemoveRange can mark each tracked
                // entity as deleted; the rows are deleted by the save that follows.
                _context.HPhrases.RemoveRange(_context.HPhrases.ToList());

                await _context.SaveChangesAsync();
            }

            return NoContent();
        }

        //GET api/v1/<HPhraseController>
        [HttpGet]
        public async Task<ActionResult<IEnumerable<HPhrase>>> GetAsync()
        {
            // Rows with Id "-11" or "-99" are left out of this list, but the lookup by id below
            // still returns them.
            var hps = await _context.HPhrases
                .Where(x => x.Id != "-11" && x.Id != "-99")
                .ToListAsync();

            return hps;
        }

        //GET api/v1/<HPhraseController>/{id}
        [HttpGet("{id}")]
        public async Task<ActionResult<HPhrase>> GetAsync(string id)
        {
            // Matches the exact string Id; FirstOrDefaultAsync yields null when no row matches,
            // which becomes a 404.
            var hp = await _context.HPhrases
                 .Where(x => x.Id == id)
                 .FirstOrDefaultAsync();

            if (hp != null)
            {
                return hp;
            }
            else
            {
                return NotFound();
            }
        }

        // PUT api/v1/<HPhraseController> (liste für Datenbankaufbau)
        [HttpPut]
        public async Task<IActionResult> PutListAsync([FromBody] List<HPhraseViewModel> content)
        {
            // A null body is logged and answered with 400. An empty list [] means rebuild the
            // table from the base-data file, and a non-empty list is added as given.
            if (content != null)
            {

                if (content.Count == 0)
                {
                    // All existing rows are marked for deletion before the file's rows are added,
                    // so both changes go to the database in the one save below.
                    _context.HPhrases.RemoveRange(_context.HPhrases.ToList());
                    var currentDirectory = Directory.GetCurrentDirectory();

                    var hpList = LoadJson(Path.Combine(currentDirectory, "DataSource/BaseData/H_Saetze.json"));

                    PutHPhrases(_context, hpList);
                }
                else
                {
                    // Only adds the sent rows; rows already in the table are not deleted or
                    // updated here.
                    PutHPhrases(_context, content);
                }

                await _context.SaveChangesAsync();

                return Ok();
            }

            _logger.LogError("No content for HPhrases");
            return BadRequest();
        }

        /// <summary>
        /// Reads the whole file into a string and deserializes it with Newtonsoft.Json; the using
        /// block disposes the StreamReader before the method returns.
        /// </summary>
        private static List<HPhraseViewModel> LoadJson(string filename)
        {
            using (StreamReader read = new StreamReader(filename))
            {
                string json = read.ReadToEnd();
                List<HPhraseViewModel> lgt = JsonConvert.DeserializeObject<List<HPhraseViewModel>>(json);
                return lgt;
            }
        }

        /// <summary>
        /// Copies each view model field by field into a new HPhrase and stages it as Added on the
        /// given context without saving, so the caller must call SaveChangesAsync. Being static, it
        /// works with whatever context is passed in.
        /// </summary>
        public static void PutHPhrases(ChemSelectContext context, List<HPhraseViewModel> content)
        {
            foreach (var item in content)
            {
                var hPhrase = new HPhrase
                {
                    Id = item.Id,
                    Serie = item.Serie,
                    HSatz = item.HSatz,
                    HSatzText = item.HSatzText,
                    HSatzTextId = item.HSatzTextId,
                    EnvRisk_Hormone = item.EnvRisk_Hormone,
                    EnvRisk_AquaToxAndOzone = item.EnvRisk_AquaToxAndOzone,
                    EnvRisk_PBTAndLongRangeTransport = item.EnvRisk_PBTAndLongRangeTransport,
                    EnvRisk_PMT = item.EnvRisk_PMT,
                    HumanRisk_CMR = item.HumanRisk_CMR,
                    HumanRisk_Dermal = item.HumanRisk_Dermal,
                    HumanRisk_Hormone = item.HumanRisk_Hormone,
                    HumanRisk_Other = item.HumanRisk_Other,
                    PcRisk = item.PcRisk
                };

                context.Add(hPhrase);
            }
        }

        [HttpPut("ReadFromJson")]
        public async Task<IActionResult> UpdateHPhrasesFromJsonFile()
        {
            List<HPhraseViewModel>? hphrases = null;

            // The relative path is resolved against the process's current working directory, the
            // same folder PutListAsync combines explicitly.
            var hPhrasesJson = System.IO.File.ReadAllText("DataSource/BaseData/H_Saetze.json");
            if (hPhrasesJson != null)
            {
                try
                {
                    // Uses System.Text.Json, which matches property names case-sensitively by
                    // default, unlike the Newtonsoft call in LoadJson.
                    hphrases = System.Text.Json.JsonSerializer.Deserialize<List<HPhraseViewModel>>(hPhrasesJson);
                }
                catch (SystemException ex)
                {
                    _logger.LogError("Beim Abruf der H-Sätze aus der json-Datei ist ein Fehler aufgetreten: " + ex.Message);
                    return BadRequest("Beim Abruf der H - Sätze aus der json - Datei ist ein Fehler aufgetreten:" + ex.Message);
                }
            }

            // If the file deserializes to null, nothing is changed and the endpoint still returns
            // 200.
            if (hphrases != null)
            {
                try
                {
                    var dbHphrases = _context.HPhrases;

                    foreach (var item in hphrases)
                    {
                        // Runs one query per file entry to find the row with the same Id, so a
                        // file of 3 entries means 3 lookups before the single save.
                        var dbItem = dbHphrases.Where(x => x.Id == item.Id).FirstOrDefault();
                        if (dbItem != null)
                        {
                            // Existing rows are overwritten in place, and change tracking records
                            // the edited properties for the save; Id itself is never changed.
                            dbItem.Serie = item.Serie;
                            dbItem.HSatzTextId = item.HSatzTextId;
                            dbItem.HSatzText = item.HSatzText;
                            dbItem.HSatz = item.HSatz;
                            dbItem.EnvRisk_PBTAndLongRangeTransport = item.EnvRisk_PBTAndLongRangeTransport;
                            dbItem.EnvRisk_AquaToxAndOzone = item.EnvRisk_AquaToxAndOzone;
                            dbItem.EnvRisk_Hormone = item.EnvRisk_Hormone;
                            dbItem.EnvRisk_PMT = item.EnvRisk_PMT;
                            dbItem.PcRisk = item.PcRisk;
                            dbItem.HumanRisk_CMR = item.HumanRisk_CMR;
                            dbItem.HumanRisk_Hormone = item.HumanRisk_Hormone;
                            dbItem.HumanRisk_Dermal = item.HumanRisk_Dermal;
                            dbItem.HumanRisk_Other = item.HumanRisk_Other;
                        }
                        else
                        {
                            // Ids not found in the table are inserted, so afterwards every file
                            // entry has a row, while rows missing from the file are left
                            // untouched.
                            dbHphrases.Add(new HPhrase()
                            {
                                HSatzTextId = item.HSatzTextId,
                                HSatzText = item.HSatzText,
                                HSatz = item.HSatz,
                                HumanRisk_Other = item.HumanRisk_Other,
                                EnvRisk_AquaToxAndOzone = item.EnvRisk_AquaToxAndOzone,
                                EnvRisk_Hormone = item.EnvRisk_Hormone,
                                EnvRisk_PBTAndLongRangeTransport = item.EnvRisk_PBTAndLongRangeTransport,
                                EnvRisk_PMT = item.EnvRisk_PMT,
                                HumanRisk_CMR = item.HumanRisk_CMR,
                                HumanRisk_Dermal = item.HumanRisk_Dermal,
                                HumanRisk_Hormone = item.HumanRisk_Hormone,
                                Id = item.Id,
                                PcRisk = item.PcRisk,
                                Serie = item.Serie,
                            });
                        }
                    }

                    // One save commits all updates and inserts from the loop together.
                    await _context.SaveChangesAsync();

                    return Ok();
                }
                catch (SystemException ex)
                {
                    // Errors from the lookups or the save are logged and their message is returned
                    // with a 400.
                    _logger.LogError("Cannot update HPhrases: " + ex.Message);
                    return BadRequest(ex.Message);
                }
            }

            return Ok();
        }

    }
}
