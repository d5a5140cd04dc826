/*
 * Serves mixture records over HTTP and reads and writes them through the injected EF Core context.
 * The GET actions return all mixtures sorted by name, the mixtures of one user, or a single
 * mixture by id. The last two also load hazard phrases and substances through their join entities.
 * One PUT sets only the IsSelected flag with a raw SQL update. The other PUT updates an existing
 * mixture field by field and rebuilds its hazard-phrase links, or creates the mixture with its
 * substances and links when no row has the given id. DELETE removes a mixture if it exists.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using ChemSelectAPI.Database;
using System.Text.Json;
using ChemSelectLib;


namespace ChemSelectAPI.Controllers
{
    /// <summary>
    /// The [controller] token resolves to "Mixture", so every action here sits under
    /// api/v1/Mixture.
    /// </summary>
    [Route("api/v1/[controller]")]
    [ApiController]
    public class MixtureController : Controller
    {
        /// <summary>
        /// The context is supplied per request through the constructor, and every action in this
        /// request uses the same instance.
        /// </summary>
        private readonly ChemSelectContext _context;
        private readonly ILogger<MixtureController> _logger;
        /// <summary>
        /// Used only in the catch block of the IsSelected update, where errors are written both
        /// here and to the injected logger.
        /// </summary>
        private NLog.Logger nlogLogger = NLog.LogManager.GetCurrentClassLogger(); 

        public MixtureController(ChemSelectContext context, ILogger<MixtureController> logger)
        {
            _context = context;
            _logger = logger;
        }

        #region ---Getters---

        // GET: api/v1/<controller>
        [HttpGet]
        public ActionResult<IEnumerable<ChemSelectLib.DbModel.Mixture>> GetMixtures()
        {
            // If the Mixtures set is null, the result is an empty list rather than an error.
            if (_context.Mixtures is not null)
            {
                // No Include is applied here, so unlike the other two getters this list does not
                // ask for hazard phrases or substances.
                return _context.Mixtures.OrderBy(x => x.MixtureName).ToList();
            }
            return new List<ChemSelectLib.DbModel.Mixture>();
        }

        // GET: api/v1/<controller>/User/5
        [HttpGet("User/{userId}")]
        public ActionResult<IEnumerable<ChemSelectLib.DbModel.Mixture>> GetMixturesByUser(string userId)
        {
            // A string that is not a valid GUID makes this constructor throw a FormatException,
            // which this action does not catch.
            Guid guid = new Guid(userId);

            // The empty Guid returns an empty list without touching the database.
            if (guid == Guid.Empty)
                return new List<ChemSelectLib.DbModel.Mixture>();

            // The type pattern also works as a null check on the set. The Include/ThenInclude
            // chain pulls each mixture's hazard phrases and substances through the join tables, so
            // the response carries them.
            if (_context.Mixtures
                .Include(x => x.Mixture_HPhrases)
                .ThenInclude(x => x.HPhrase)
                .Include(x => x.MixtureSubstances)
                .ThenInclude(x => x.Substance)
                is IQueryable<ChemSelectLib.DbModel.Mixture> dynamicResult)
                return dynamicResult
                    .Where(x => x.UserId == guid)
                    .OrderBy(x => x.MixtureName).ToList();
            // Reached only when the set is null and the pattern does not match.
            return new List<ChemSelectLib.DbModel.Mixture>();
        }




        // GET api/<controller>/5
        [HttpGet("{id}")]
        public ActionResult<ChemSelectLib.DbModel.Mixture> Get(string id)
        {
            
            // This uses the same related data as the per-user query, so a single mixture and a
            // user's list have the same shape.
            if (_context.Mixtures
                .Include(x => x.MixtureSubstances)
                .ThenInclude(x => x.Substance)
                .Include(x => x.Mixture_HPhrases)
                .ThenInclude(x => x.HPhrase) is IQueryable<ChemSelectLib.DbModel.Mixture> dynamicResult)
            {
                Guid guid = Guid.NewGuid();
                guid = new Guid(id);
                // The lookup is by primary key. A missing row gives null, which falls through to
                // the 404.
                var result = dynamicResult.FirstOrDefault(x => x.Id == guid);
                if (result is not null)
                {
                    return result;
                }
            }

            // A 404 is also returned when the Mixtures set is null.
            return NotFound();
        }
        #endregion

        #region ---Setters---
        // PUT api/<controller>/Selected/5
        [HttpPut("Selected/{id}")]
        public async Task<IActionResult> Put(string id, [FromBody] bool isSelected)
        {

            try
            {
                // Parsing happens inside the try, so a malformed id ends in the 500 response below
                // rather than a 400.
                Guid guid = new Guid(id);
                // The interpolated values are sent as SQL parameters, not spliced into the text.
                // The affected-row count is ignored, so an id with no matching row still returns
                // Ok. The table name Mixture is written literally and has to match the mapped
                // table.
                await _context.Database.ExecuteSqlInterpolatedAsync($"UPDATE Mixture SET IsSelected={isSelected} WHERE Id={guid}");
                return Ok();
            }
            catch (Exception ex)
            {
                _logger.LogError("Cannot update database by SQL-String : " + ex.Message);
                nlogLogger.Log(NLog.LogLevel.Error, ex.Message);
                return StatusCode(500, new ChemSelectResult<string>("Cannot update database by SQL-String : " + ex.Message));
            }
            
        }

        // PUT api/<controller>/5
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(string id, [FromBody] ChemSelectLib.ViewModel.MixtureViewModel content)
        {
            // A null body skips everything and ends in the "No content" 500 at the end of the
            // method.
            if (content is not null)
            {
                try
                {
                    // Only hazard phrases are loaded on this path, so an update never changes
                    // substances. Substances are written only when a new mixture is created.
                    if (_context.Mixtures.Include(x => x.Mixture_HPhrases) is IQueryable<ChemSelectLib.DbModel.Mixture> dynamicResult)
                    {
                        // The match uses the Id in the body. The route id is only used in the
                        // error message.
                        var result = dynamicResult.FirstOrDefault(x => x.Id == content.Id);
                        if (result is not null)
                        {
                            // Each scalar field is copied by hand. A new column on Mixture has to
                            // be added both here and in the create block below, or it will not be
                            // stored.
                            result.MixtureName = content.MixtureName;
                            result.UserId = content.UserId;
                            result.RoleId = content.RoleId;
                            result.SupplierId = content.SupplierId;
                            result.ArticleNumber = content.ArticleNumber;
                            result.Evaluation_PC = content.Evaluation_PC;
                            result.Evaluation_PriorityLists = content.Evaluation_PriorityLists;
                            result.IsChanged = content.IsChanged;
                            result.IsSelected = content.IsSelected;
                            result.Remarks = content.Remarks;
                            
                            result.Evaluation_Substitution = content.Evaluation_Substitution;
                            result.Evaluation_Substitution_Characteristics = content.Evaluation_Substitution_Characteristics;
                            result.Evaluation_Substitution_Availability = content.Evaluation_Substitution_Availability;
                            result.Evaluation_Substitution_Regulatory = content.Evaluation_Substitution_Regulatory;

                            result.Substitution_Availability = content.Substitution_Availability;
                            result.Substitution_NumberOfSubstances = content.Substitution_NumberOfSubstances;
                            result.Substitution_Integration = content.Substitution_Integration;
                            result.Substitution_Requirement = content.Substitution_Requirement;
                            result.Substitution_Specific = content.Substitution_Specific;
                            result.Substitution_ChemicalProperties = content.Substitution_ChemicalProperties;
                            result.Substitution_ComplexityDispensability = content.Substitution_ComplexityDispensability;
                            result.Substitution_ComplexityPurpose = content.Substitution_ComplexityPurpose;
                            result.Substitution_Regulatory = content.Substitution_Regulatory;

                            // The loaded links are dropped and the collection is replaced with an
                            // empty list. It is then rebuilt from the request, taking MixtureId
                            // from each request item, whereas the create path sets the new
                            // mixture's id.
                            result.Mixture_HPhrases.RemoveAll(x => x.HPhraseId is not null);
                            result.Mixture_HPhrases = new List<ChemSelectLib.DbModel.Mixture_HPhrase>();
                            foreach (var mhp in content.Mixture_HPhrases)
                            {
                                    var mixtureToHPhrase_new = new ChemSelectLib.DbModel.Mixture_HPhrase
                                    {
                                        HPhraseId = mhp.HPhraseId,
                                        MixtureId = mhp.MixtureId
                                    };
                                    result.Mixture_HPhrases.Add(mixtureToHPhrase_new);
                            }
                            // One SaveChanges call commits the scalar changes and the new phrase
                            // links together.
                            await _context.SaveChangesAsync();

                            return Ok();
                        }
                    }
                    // if it doesn't exist a new mixture will be created
                    {
                        // The client-supplied Id is kept, so a later PUT with the same Id takes
                        // the update path above.
                        var guid = content.Id;
                        var mixture = new ChemSelectLib.DbModel.Mixture()
                        {
                            Id = guid,
                            MixtureName = content.MixtureName,
                            RoleId = content.RoleId,
                            UserId = content.UserId,
                            ArticleNumber = content.ArticleNumber,
                            SupplierId = content.SupplierId,
                            Evaluation_PC = content.Evaluation_PC,
                            Evaluation_PriorityLists = content.Evaluation_PriorityLists,
                            IsChanged = content.IsChanged,
                            IsSelected = content.IsSelected,
                            Remarks = content.Remarks,
                            Evaluation_Substitution = content.Evaluation_Substitution,
                            Evaluation_Substitution_Characteristics = content.Evaluation_Substitution_Characteristics,
                            Evaluation_Substitution_Availability = content.Evaluation_Substitution_Availability,
                            Evaluation_Substitution_Regulatory = content.Evaluation_Substitution_Regulatory,
                            Substitution_Availability = content.Substitution_Availability,
                            Substitution_NumberOfSubstances = content.Substitution_NumberOfSubstances,
                            Substitution_Integration = content.Substitution_Integration,
                            Substitution_Requirement = content.Substitution_Requirement,
                            Substitution_Specific = content.Substitution_Specific,
                            Substitution_ChemicalProperties = content.Substitution_ChemicalProperties,
                            Substitution_ComplexityDispensability = content.Substitution_ComplexityDispensability,
                            Substitution_ComplexityPurpose = content.Substitution_ComplexityPurpose,
                            Substitution_Regulatory = content.Substitution_Regulatory,
                            MixtureSubstances = new List<ChemSelectLib.DbModel.MixtureSubstance>(),
                            Mixture_HPhrases = new List<ChemSelectLib.DbModel.Mixture_HPhrase>()
                        };

                        // construct mixture
                        foreach (var ms in content.MixtureSubstances)
                        {
                            // The substance rows take MixtureId from each request item, while the
                            // phrase links below use the mixture's own id.
                            mixture.MixtureSubstances.Add(
                                    new ChemSelectLib.DbModel.MixtureSubstance { 
                                        Concentration = ms.Concentration,
                                        ConcentrationMax = ms.ConcentrationMax,
                                        ConcentrationMin = ms.ConcentrationMin,
                                        MixtureId  = ms.MixtureId,
                                        SubstanceId = ms.SubstanceId
                                    });
                        }

                        // Each phrase link is tied to the new mixture's id, whatever MixtureId the
                        // request item carries.
                        foreach (var mhp in content.Mixture_HPhrases)
                        {
                            var mixtureToHPhrase_new = new ChemSelectLib.DbModel.Mixture_HPhrase
                            {
                                HPhraseId = mhp.HPhraseId,
                                MixtureId = guid
                            };
                            mixture.Mixture_HPhrases.Add(mixtureToHPhrase_new);
                        }
                        // Adding the root marks the whole new graph as added, so the save inserts
                        // the mixture, its substance rows and its phrase links.
                        _context.Add(mixture);
                        await _context.SaveChangesAsync();

                        return Ok();
                    }
                }
                catch (Exception ex)
                {
                    // EF Core wraps database errors in an outer exception, so the inner message is
                    // appended. The null-conditional leaves that part empty when there is no inner
                    // exception.
                    _logger.LogError("Cannot store Mixture: " + ex.Message + " || " + ex.InnerException?.Message);
                    return StatusCode(500, new ChemSelectResult<string>("Cannot store Mixture: " + ex.Message + " || " + ex.InnerException?.Message));
                }               
            }
            // Reached only when the body deserialized to null.
            _logger.LogError("No content for mixture " + id);
            return StatusCode(500, new ChemSelectResult<string>("No content for mixture " + id));
        }

        // DELETE api/<controller>/5
        [HttpDelete("{id}")]
        public async Task Delete(string id)
        {
            // Returning a bare Task means the caller gets a success status with no body, whether
            // or not a row was deleted.
            var guid = new Guid(id);

            // The substance rows are loaded with the mixture so the context tracks them when the
            // mixture is removed.
            if (_context.Mixtures.Include(x => x.MixtureSubstances) is System.Linq.IQueryable<ChemSelectLib.DbModel.Mixture> dynamicResult)
            {
                var result_sub = dynamicResult.Where(x => x.Id == guid).FirstOrDefault();
                if (result_sub is not null)
                {
                    _context.Remove(result_sub);
                    await _context.SaveChangesAsync();
                }
            }
        }
        #endregion
    }
}
