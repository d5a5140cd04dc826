/*
 * Manages the substances linked to a mixture through the MixtureSubstances set of the database
 * context. It lists the links for one mixture, inserts or updates one link with its
 * concentrations, and deletes one link by id. Each action works on the request-scoped context and
 * writes its changes at once with a save call.
 */
using Microsoft.AspNetCore.Mvc;
using ChemSelectAPI.Database;
using ChemSelectLib.DbModel;
using ChemSelectLib.ViewModel;
using Microsoft.EntityFrameworkCore;

namespace ChemSelectAPI.Controllers
{
    [Route("api/v1/[controller]")]
    [ApiController]
    public class ComponentController : Controller
    {
        private readonly ChemSelectContext _context;
        private readonly ILogger<ComponentController> _logger;

        /// <summary>
        /// A second logger from NLog, named after this class, used beside the injected ILogger for
        /// the save messages.
        /// </summary>
        private NLog.Logger nlogLogger = NLog.LogManager.GetCurrentClassLogger();

        public ComponentController(ChemSelectContext context, ILogger<ComponentController> logger)
        {
            _context = context;
            _logger = logger;
        }

        /// <summary>
        /// MixtureId must be a GUID string; anything else makes the Guid constructor throw before
        /// the query is built. The filter and sort stay a query until ToList, so they run in the
        /// database, with the sort following each link's Substance name.
        /// </summary>
        [HttpGet("{MixtureId}")]
        public ActionResult<IEnumerable<MixtureSubstance>> GetComponents(string MixtureId)
        {
            //Get the mixture-guid as param from the request
            Guid g = new Guid(MixtureId);

            //Add a filter, that the returned objects shall have the same MixtureId as given
            var filteredMixtureSubstances = _context.MixtureSubstances.Where(x => x.MixtureId == g);

            //return the linked substances list ordered by SubstanceName
            if (filteredMixtureSubstances is not null)
            {
                return filteredMixtureSubstances.OrderBy(x => x.Substance.SubstanceName).ToList();
            }
            return new List<MixtureSubstance>();
        }

        /// <summary>
        /// Acts as an upsert keyed by content.Id from the body. A matching row gets only its three
        /// concentration values overwritten, and its MixtureId and SubstanceId stay unchanged. With
        /// no match, a new row is built from the body without copying content.Id. A null body does
        /// nothing, and the action still completes with a success status.
        /// </summary>
        [HttpPut("{id}")]
        public async Task AddComponent(string id, [FromBody] MixtureSubstanceViewModel? content)
        {
            if (content is not null)
            {
                try
                {
                    var mixtureSubstance = _context.MixtureSubstances.Where(x => x.Id == content.Id).FirstOrDefault();
                    if (mixtureSubstance is not null)
                    {
                        mixtureSubstance.Concentration = content.Concentration;
                        mixtureSubstance.ConcentrationMin = content.ConcentrationMin;
                        mixtureSubstance.ConcentrationMax = content.ConcentrationMax;

                        await _context.SaveChangesAsync();
                        nlogLogger.Info("Änderung an Komponente erfolgreich gespeichert!");
                    }
                    else
                    {
                        MixtureSubstance ms = new MixtureSubstance
                        {
                            MixtureId = content.MixtureId,
                            SubstanceId = content.SubstanceId,
                            Concentration = content.Concentration,
                            ConcentrationMax = content.ConcentrationMax,
                            ConcentrationMin = content.ConcentrationMin
                        };

                        _context.Add(ms);
                        await _context.SaveChangesAsync();
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and then rethrown, so the caller receives an error
                    // status when saving failed.
                    _logger.LogError("Komponente kann nicht gespeichert werden: " + ex.Message);
                    nlogLogger.Error(ex.Message + " | InnerException: " + ex.InnerException);
                    throw;
                }
            }
        }
        /// <summary>
        /// Answers DELETE api/v1/Component/{id} with 204 after removing the matching link, or 404
        /// when no row has that id. A non-GUID id throws while the query is evaluated.
        /// </summary>
        [HttpDelete("{id}")]
        public IActionResult Delete(string id)
        {
            var substances = _context.MixtureSubstances;
            if (substances is not null)
            {
                var substanceToDelete = substances.FirstOrDefault(x => x.Id == new Guid(id));
                if (substanceToDelete is not null)
                {
                    _context.Remove(substanceToDelete);
                    _context.SaveChanges();
                    return NoContent();
                }
            }
            return NotFound();
        }
    }
}
