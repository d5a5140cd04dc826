/*
 * Exposes HTTP endpoints that read, create, update and delete substances and their links to
 * H-phrases, all through one injected EF Core context. Read endpoints filter substances by user,
 * supplier, mixture or search text, eagerly load the link rows (mostly with the linked HPhrase),
 * sort by SubstanceName and, in the paging variants, apply Skip/Take. The count endpoints repeat
 * the paging filters, so a client can work out how many pages exist. Write endpoints change
 * entities tracked by the context and commit them with a single SaveChanges call per request. Most
 * ids arrive as strings and are parsed into Guid values inside the actions.
 */
using ChemSelectAPI.Database;
using ChemSelectLib.DbModel;
using ChemSelectLib.ViewModel;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ChemSelectApi.Controllers
{
    /// <summary>
    /// "[controller]" resolves to "Substance", so every route below starts with api/v1/Substance.
    /// ApiController makes the framework reject a [FromBody] model that cannot be bound with a 400
    /// before the action runs.
    /// </summary>
    [Route("api/v1/[controller]")]
    [ApiController]
    public class SubstanceController : Controller
    {
        /// <summary>
        /// Every action queries and saves through this context. SaveChanges commits whatever the
        /// context tracks at that moment, so the adds and removes in one action are written
        /// together.
        /// </summary>
        private readonly ChemSelectContext _context;

        /// <summary>
        /// Used only in catch and error branches, to record failures before an error status is
        /// returned.
        /// </summary>
        private readonly ILogger<SubstanceController> _logger;

        /// <summary>
        /// Both dependencies come from dependency injection, and the controller keeps them only for
        /// the current request.
        /// </summary>
        public SubstanceController(ChemSelectContext context, ILogger<SubstanceController> logger)
        {
            _context = context;
            _logger = logger;
        }

        /// <summary>
        /// Storing the H-Phrases linked with a substance. Existing H-Phrase entries with the ids of the content list are deleted and stored again from the content list. Substance is identified by id-field in the svm parameter
        /// 
        /// Speichert die H-Phrasen in der Datenbank, die einem Stoff zugehörig sind. Bestehende H-Phrasen Einträge mit den ids der content-Liste werden gelöscht und aus der content-Liste neu gespeichert. Der Stoff wird anhand der id-Information im svm-Parameter ermittelt.
        /// </summary>
        /// <param name="svm">SubstanceViewModel</param>
        [HttpPut("UpdateHPhrases")]
        public async Task UpdateHPhrases([FromBody] SubstanceViewModel svm)
        {
            // Looked up by svm.Id. A missing substance yields null. The removal loop below still
            // runs in that case, so old links can be deleted without any replacements being added.
            Substance? updItem = _context.Substances?.Where(x => x.Id == svm.Id).FirstOrDefault();
            // Iterates a copied list. Each client link is matched to a stored row by its link Id
            // alone, not by SubstanceId, and any match is marked for deletion.
            foreach (Substance_HPhraseViewModel childVM in svm.Substance_HPhrases.ToList())
            {
                Substance_HPhrase? rmItem = _context.Substance_HPhrases?.Where(x => x.Id == childVM.Id).FirstOrDefault();
                if (rmItem != null)
                {
                    // Remove only marks the row as Deleted. Nothing reaches the database until the
                    // SaveChangesAsync call at the end.
                    _context.Remove(rmItem);
                }
            }
            // Replacements are added only when the substance exists. Example: stored links A and
            // B, and svm lists A and B. Both rows are deleted and two new rows with the same
            // HPhraseIds are added, so the links get new Ids.
            if (updItem != null)
                foreach (Substance_HPhraseViewModel childVM in svm.Substance_HPhrases)
                {
                    // The new row takes SubstanceId from the client item, not from updItem, and
                    // leaves Id unset. The Id from the client serves only to find the old row.
                    updItem.Substance_HPhrases.Add(new Substance_HPhrase
                    {
                        SubstanceId = childVM.SubstanceId,
                        HPhraseId = childVM.HPhraseId,
                    });
                }
            // A single SaveChangesAsync writes the deletions and additions together. By default EF
            // Core runs them in one transaction, so a failure leaves the old links in place.
            await _context.SaveChangesAsync();
        }

        /// <summary>
        /// Storing a new H-Phrase linke with a substance. SubstanceId and HPhraseId are parameters of the method
        /// 
        /// Speichert einen neuen H-Phrasen verknüpft mit eine Stoff. SubstanceId und HPhraseId sind Parameter der Methode
        /// </summary>
        /// <returns>Ok, or 500 when the H-Phrase could not be stored</returns>
        [HttpPut]
        public async Task<IActionResult> PutHPhrase(string substanceId, string hPhraseId)
        {
            // Creates exactly one link row and does not check whether the same substance and
            // H-phrase pair already exists. Repeated calls add repeated rows unless the database
            // rejects them.
            try
            {
                // new Guid throws on a malformed or null substanceId. The catch below turns that
                // into a 500 instead of a 400.
                Substance_HPhrase hPhrase = new()
                {
                    SubstanceId = new Guid(substanceId),
                    HPhraseId = hPhraseId
                };
                _context.Add(hPhrase);
                await _context.SaveChangesAsync();
                return Ok();
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, and the same text goes back to the caller
                // in the 500 body.
                _logger.LogError($"Cannot store H-Phrase: {ex.Message}");
                return StatusCode(500, $"Cannot store H-Phrase: {ex.Message}");
            }
        }

        /// <summary>
        /// Return all substances in the database including content
        /// 
        /// Gibte alle Stoffe in der Datenbank zurück inklusive aller Informationen
        /// </summary>
        /// <returns>All substances</returns>
        // GET: api/v1/Substance
        [HttpGet]
        public ActionResult<IEnumerable<Substance>> Get()
        {
            // When the Substances set is null, the null-conditional chain ends in an empty list.
            // Only the link rows are included, not the HPhrase behind each link, and results are
            // sorted by name.
            return _context.Substances?
                .Include(x => x.Substance_HPhrases)
                .OrderBy(x => x.SubstanceName)
                .ToList()
            ?? new List<Substance>();
        }

        /// <summary>
        /// Return all substances in the database of a user identified by id of the user
        /// 
        /// Gibt alle Stoffe in der Datenbank zu einem Benutzer zurück welcher via der id des Benutzers identifiziert wird
        /// </summary>
        /// <param name="userId">Id of the user</param>
        /// <returns>substances inlcuding content</returns>
        // GET: api/v1/Substance/User/{userId}
        [HttpGet("User/{userId}")]
        public ActionResult<IEnumerable<Substance>> GetByUser(string userId)
        {
            try
            {
                // Throws FormatException for text that is not a GUID, and the first catch below
                // turns that into a 400.
                Guid id = new(userId);
                // The all-zero Guid short-circuits to an empty list without querying the database.
                if (id == Guid.Empty) return new List<Substance>();
                // ThenInclude also loads the HPhrase of each link, so callers get the phrase data
                // and not just the ids.
                IQueryable<Substance>? userSubstances = _context.Substances.Where(x => x.UserId == id).Include(x => x.Substance_HPhrases).ThenInclude(x => x.HPhrase);
                return userSubstances is not null ? userSubstances.OrderBy(x => x.SubstanceName).ToList() : new List<Substance>();
            }
            catch (FormatException fe)
            {
                _logger.LogError(fe, "Invalid GUID format (in GetByUser)");
                return BadRequest(new { error = "Invalid GUID format (in GetByUser)" });
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "An error occurred while processing your request ( in GetByUser)");
                return StatusCode(500, new { error = "An error occurred while processing your request ( in GetByUser)." });
            }
        }

        /// <summary>
        /// Route parameters map by name. startIndex is how many rows to skip and count is the page
        /// size, as in GetByUserPaging.
        /// </summary>
        [HttpGet("Supplier/{userId}/{supplierId}/{startIndex}/{count}")]
        public ActionResult<IEnumerable<Substance>> GetByUserAndSupplier(string userId, string supplierId, int startIndex, int count)
        {
            try
            {
                // Both Guid constructions sit inside the query expression, so a bad id surfaces
                // when the query runs. It lands in the general catch and produces a 500, not a
                // 400.
                IQueryable<Substance>? subs = _context.Substances.Where(x => x.SupplierId == new Guid(supplierId) && x.UserId == new Guid(userId)).Include(x => x.Substance_HPhrases).ThenInclude(x => x.HPhrase);
                // Sorting before Skip/Take keeps pages stable between calls. Example: startIndex
                // 20 and count 10 return the 21st to 30th substance by name.
                return subs is not null ? subs.OrderBy(x => x.SubstanceName).Skip(startIndex).Take(count).ToList() : new List<Substance>();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "An error occurred while processing your request (in GetByUserAndSupplier)");
                return StatusCode(500, new { error = "An error occurred while processing your request (in GetByUserAndSupplier)." });
            }
        }

        /// <summary>
        /// Counts with the same user and supplier filter as GetByUserAndSupplier, so a client can
        /// compute the page count for that endpoint.
        /// </summary>
        [HttpGet("Paging/Supplier/Count/{userId}/{supplierId}")]
        public ActionResult<int> GetCountBySupplier(string userId, string supplierId)
        {
            try
            {
                // No Include here, because the query only counts rows and needs no related data.
                IQueryable<Substance>? subs = _context.Substances.Where(x => x.SupplierId == new Guid(supplierId) && x.UserId == new Guid(userId));
                return subs is not null ? subs.Count() : 0;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "An error occurred while processing your request (in GetCountBySupplier)");
                // The error body is an anonymous object, so the caller gets JSON with an error
                // field even though the success type is int.
                return StatusCode(500, new { error = "An error occurred while processing your request (in GetCountBySupplier)." });
            }
        }

        /// <summary>
        /// Return substances of a mixture in the database of a user
        /// </summary>
        /// <param name="userId">Id of the user</param>
        /// <param name="mixtureId">Id of the mixture</param>
        /// <returns>substances inlcuding content</returns>
        // GET: api/v1/Substance/Mixture/{userId}/{mixtureId}
        [HttpGet("Mixture/{userId}/{mixtureId}")]
        public ActionResult<IEnumerable<Substance>> GetByUserAndMixture(string userId, string mixtureId)
        {
            try
            {
                // A substance qualifies when at least one MixtureSubstances row links it to
                // mixtureId and it belongs to userId. Any() turns into an existence test, so
                // several join rows for one pair still return that substance once.
                IQueryable<Substance>? subs = _context.Substances.Where(x => _context.MixtureSubstances.Any(sm => sm.SubstanceId == x.Id && sm.MixtureId == new Guid(mixtureId)) && x.UserId == new Guid(userId)).Include(x => x.Substance_HPhrases).ThenInclude(x => x.HPhrase);
                // Results are sorted by name but not paged, so every matching substance is
                // returned.
                return subs is not null ? subs.OrderBy(x => x.SubstanceName).ToList() : new List<Substance>();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "An error occurred while processing your request (in GetByUserAndMixture)");
                return StatusCode(500, new { error = "An error occurred while processing your request (in GetByUserAndMixture)." });
            }
        }

        /// <summary>
        /// Return all substances in the database of a user identified by id of the user
        /// 
        /// Gibt alle Stoffe in der Datenbank zu einem Benutzer zurück welcher via der id des Benutzers identifiziert wird
        /// </summary>
        /// <param name="userId">Id of the user</param>
        /// <returns>substances inlcuding content</returns>
        // GET: api/v1/Substance/Paging/User/{userId}/{startIndex}/{count}/{searchString?}
        [HttpGet("Paging/User/{userId}/{startIndex}/{count}/{searchString?}")]
        public ActionResult<IEnumerable<Substance>> GetByUserPaging(string userId, int startIndex, int count, string searchString="")
        {
            try
            {
                // The userId is parsed before anything else, so a bad id goes straight to the
                // FormatException catch and returns a 400.
                Guid id = new(userId);
                List<Substance>? SubstanceList = new();
                // The all-zero Guid returns an empty page without a query, while GetCountByUser
                // would still run its count.
                if (id == Guid.Empty) return new List<Substance>();
                // The query is only being built here. The search filter below is added to it
                // before anything runs against the database.
                IQueryable<Substance>? userSubstances = _context.Substances.Where(x => x.UserId == id).Include(x => x.Substance_HPhrases).ThenInclude(x => x.HPhrase);
                // The optional route segment leaves searchString empty when it is omitted, and no
                // text filter is applied.
                if (!string.IsNullOrEmpty(searchString))
                {
                    // Lowercasing both sides makes the match case-insensitive. A substance matches
                    // when the text occurs in its name, CAS or EC. Example: "ethan" matches
                    // "Methanol" and "Ethanol". This filter must stay identical to the one in
                    // GetCountByUser, or page counts and page contents drift apart.
                    userSubstances = userSubstances.Where(x => x.SubstanceName.ToLower().Contains(searchString.ToLower()) || x.CAS.ToLower().Contains(searchString.ToLower()) || x.EC.ToLower().Contains(searchString.ToLower()));
                }
                if (userSubstances is not null)
                {
                    // Ordering, skipping and taking happen in one query after filtering, so paging
                    // counts only matching rows.
                    SubstanceList = userSubstances.OrderBy(x => x.SubstanceName).Skip(startIndex).Take(count).ToList();
                }
                return SubstanceList;
            }
            catch (FormatException fe)
            {
                _logger.LogError(fe, "Invalid GUID format (in GetByUserPaging)");
                return BadRequest(new { error = "Invalid GUID format (in GetByUserPaging)" });
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "An error occurred while processing your request ( in GetByUserPaging)");
                return StatusCode(500, new { error = "An error occurred while processing your request ( in GetByUserPaging)." });
            }
        }

        /// <summary>
        /// The companion count for GetByUserPaging, with the same optional search segment (named
        /// searchstring here).
        /// </summary>
        [HttpGet("Paging/User/Count/{userId}/{searchstring?}")]
        public ActionResult<int> GetCountByUser(string userId, string searchstring="")
        {
            try
            {
                // There is no FormatException catch here, so a malformed id falls to the general
                // catch and returns a 500.
                Guid id = new(userId);
                IQueryable<Substance>? subs = _context.Substances.Where(x => x.UserId == id);
                // The same name, CAS and EC filter as in GetByUserPaging, so the total matches
                // what paging can return.
                if (!string.IsNullOrEmpty(searchstring))
                {
                    subs = subs.Where(x => x.SubstanceName.ToLower().Contains(searchstring.ToLower()) || x.CAS.ToLower().Contains(searchstring.ToLower()) || x.EC.ToLower().Contains(searchstring.ToLower())); 
                }
                // Unlike GetByUserPaging, the all-zero Guid is not short-circuited, so it counts
                // stored rows whose UserId is empty.
                return subs.Count();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Bei der Rückgabe der Anzahl der Stoffe ist ein Fehler aufgetreten.");
                // This error body is a plain string, while most other endpoints return an object
                // with an error field.
                return StatusCode(500, "An error occurred while processing your request.");
            }
        }

        /// <summary>
        /// Return a list of SubstanceSmallViewModels identified by user id
        /// 
        /// Gibt eine Liste von SubstanceSmallViewModels zurück welche über die Benutzer-ID identifiziert werden.
        /// </summary>
        /// <param name="userId">Id of user</param>
        /// <returns>Part substances of a user. Substances without all content</returns>
        // GET: api/v1/Substance/Part/User/{userId}
        [HttpGet("Part/User/{userId}")]
        public ActionResult<IEnumerable<SubstanceSmallViewModel>> GetSubstancesPartByUser(string userId)
        {
            // The parse happens outside any try block, so a malformed id throws out of the action
            // and the framework's own error handling takes over.
            Guid id = new(userId);
            if (id == Guid.Empty) return new List<SubstanceSmallViewModel>();
            // The Select projection builds view models directly in the query, so only the six
            // listed columns are read. EF Core ignores the Include when the result is a projection
            // rather than the entity.
            return _context.Substances
                .Where(x => x.UserId == id)
                .Include(x => x.Substance_HPhrases)
                .OrderBy(x => x.SubstanceName)
                .Select(x => new SubstanceSmallViewModel { Id = x.Id, UserId = x.UserId, SubstanceName = x.SubstanceName, CAS = x.CAS, EC = x.EC, SupplierId = x.SupplierId })
                .ToList()
            ?? new List<SubstanceSmallViewModel>();
        }

        /// <summary>
        /// Returns a substance identified by the substance id. If the substance does not exist, NotFound will be returned
        /// 
        /// Gibt einen Stoff zurück, welcher via der Stoff-ID identifiziert wird. Wenn der Stoff nicht existiert, wird NotFound zurückgegeben
        /// </summary>
        /// <param name="id">Substance id</param>
        /// <returns>Substance to id or NotFound</returns>
        // GET api/<SubstanceController>/5
        [HttpGet("{id}")]
        public ActionResult<Substance> Get(string id)
        {
            // The query is built with links and their HPhrase before the id is parsed. When the
            // Substances set is null, the action returns NotFound without parsing the id.
            IQueryable<Substance>? subs = _context.Substances?.Include(x => x.Substance_HPhrases).ThenInclude(x => x.HPhrase);
            // This placeholder is always replaced by the parsed id before it is used for a lookup.
            Guid substanceId = Guid.NewGuid();
            if (subs is not null)
            {
                // Parsing sits outside any try block, so a malformed id throws out of the action
                // instead of returning NotFound.
                substanceId = new(id);
                Substance? sub = subs.FirstOrDefault(x => x.Id == substanceId);
                if (sub is not null)
                {
                    return sub;
                }
            }
            // Reached both when no substance has this id and when the Substances set is null.
            return NotFound();
        }
        /// <summary>
        /// Method for storign substances. If no id is stored in content a new substance schould be stored. Otherwiese the substance will be updated. All HPhrases belonging to the substance and in the content parameter will be stored (new HPhrases) or updaded (existing HPhrases). H-Phrases which exist in the database but not in the content- parameter will not be removed.
        /// 
        /// Methode zum Speichern von Stoffen. Falls keine id im Content gespeichert ist, wird ein neuer Stoff gespeichert. Ansonsten wird der Stoff geupdated. Alle H-Phrasen die im content enthalten sein und dem stoff zugehörig sind werden gespiechert (neue H_-Phrasen) bzw. geupdated, falls die H-Phrase bereits in der Datenbank vorhanden ist. Alle H-Phrasen, die nicht im Content sind aber bereits in der Datenbank vorhanden sind bleiben erhalten, nur die Datensätze in der n:m auf H-Phrases werden gelöscht.
        /// </summary>
        // PUT api/<SubstanceController>/5
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(string id, [FromBody] SubstanceViewModel content)
        {
            // A null body skips all database work and returns a 500 with the route id in the
            // message.
            if (content is not null)
            {
                try
                {
                    // The substance is found by content.Id, and the route id is used only in the
                    // error message. If the two differ, the body decides which substance is
                    // updated or created.
                    Substance? Substance = _context.Substances?.Include(x => x.Substance_HPhrases)
                        .FirstOrDefault(x => x.Id == content.Id);
                    // An existing substance takes the update branch and returns early. Anything
                    // else falls through to create a new substance.
                    if (Substance != null)
                    {
                        // Copies the editable scalar fields from the body onto the tracked entity.
                        // UserId is not among them, so the owner of an existing substance never
                        // changes here.
                        Substance.SubstanceName = content.SubstanceName;
                        Substance.CAS = content.CAS;
                        Substance.EC = content.EC;
                        Substance.IsSelected = content.IsSelected;
                        Substance.IsChanged = content.IsChanged;
                        Substance.SupplierId = content.SupplierId;
                        Substance.IsSolid = content.IsSolid;
                        Substance.Remarks = content.Remarks;
                        Substance.IsGas = content.IsGas;
                        Substance.RoleId = content.RoleId;
                        Substance.CandidateList = content.CandidateList;
                        Substance.KyotoList = content.KyotoList;
                        Substance.ClpList = content.ClpList;
                        Substance.KmrList = content.KmrList;
                        Substance.EndocrineList = content.EndocrineList;
                        Substance.ReachAnnex17List = content.ReachAnnex17List;
                        Substance.PopList = content.PopList;
                        Substance.SinList = content.SinList;
                        Substance.MontrealList = content.MontrealList;
                        Substance.StrukturverwandtList = content.StrukturverwandtList;
                        Substance.CandidateListUser = content.CandidateListUser;
                        Substance.CMR = content.CMR;
                        Substance.Endokrin = content.Endokrin;
                        Substance.PBT = content.PBT;
                        Substance.PMT = content.PMT;
                        Substance.VPVB = content.VPVB;
                        Substance.VPVM = content.VPVM;
                        Substance.Evaluation_PC = content.Evaluation_PC;
                        Substance.Evaluation_PriorityLists = content.Evaluation_PriorityLists;
                        Substance.HH_Endokrin_Properties = content.HH_Endokrin_Properties;
                        Substance.Evaluation_HH = content.Evaluation_HH;
                        Substance.Evaluation_HH_CMR = content.Evaluation_HH_CMR;
                        Substance.Evaluation_HH_Dermal = content.Evaluation_HH_Dermal;
                        Substance.Evaluation_HH_Endokrin = content.Evaluation_HH_Endokrin;
                        Substance.Evaluation_HH_OtherRisks = content.Evaluation_HH_OtherRisks;
                        Substance.UseCaseId = content.UseCaseId;
                        Substance.Evaluation_Expo_Consumer = content.Evaluation_Expo_Consumer;
                        Substance.Evaluation_Expo_Environment = content.Evaluation_Expo_Environment;
                        Substance.Evaluation_Expo_Worker = content.Evaluation_Expo_Worker;
                        Substance.Expo_ConcentrationMixture = content.Expo_ConcentrationMixture;
                        Substance.Expo_ConcentrationProduct = content.Expo_ConcentrationProduct;
                        Substance.Expo_Dustiness = content.Expo_Dustiness;
                        Substance.Expo_EnvironmentStabilityAir = content.Expo_EnvironmentStabilityAir;
                        Substance.Expo_VapourPressure = content.Expo_VapourPressure;
                        Substance.Expo_WaterSolubility = content.Expo_WaterSolubility;
                        Substance.Evaluation_Expo_Consumer = content.Evaluation_Expo_Consumer;
                        Substance.Expo_AmountConsumer = content.Expo_AmountConsumer;
                        Substance.Expo_AmountEnvironmentFormulation = content.Expo_AmountEnvironmentFormulation;
                        Substance.Expo_AmountEnvironmentProcessing = content.Expo_AmountEnvironmentProcessing;
                        Substance.Expo_AmountEnvironmentProcessingConsumerProduct = content.Expo_AmountEnvironmentProcessingConsumerProduct;
                        Substance.Expo_AmountEnvironmentUse = content.Expo_AmountEnvironmentUse;
                        Substance.Expo_AmountEnvironmentUseEmissionReduction = content.Expo_AmountEnvironmentUseEmissionReduction;
                        Substance.Expo_AmountWorkingPlace = content.Expo_AmountWorkingPlace;
                        Substance.Expo_AmountWorkingPlaceFormulation = content.Expo_AmountWorkingPlaceFormulation;
                        Substance.Expo_GasRelease = content.Expo_GasRelease;
                        Substance.Evaluation_Env = content.Evaluation_Env;
                        Substance.Evaluation_Env_AquaTox = content.Evaluation_Env_AquaTox;
                        Substance.Evaluation_Env_Endokrin = content.Evaluation_Env_Endokrin;
                        Substance.Evaluation_Env_PBT = content.Evaluation_Env_PBT;
                        Substance.Evaluation_Env_PBT_Fern = content.Evaluation_Env_PBT_Fern;
                        Substance.Evaluation_Env_PMT = content.Evaluation_Env_PMT;
                        Substance.Env_PBT_Properties = content.Env_PBT_Properties;
                        Substance.Env_IsAnorganic = content.Env_IsAnorganic;
                        Substance.Env_Aquatox_Acute_Value = content.Env_Aquatox_Acute_Value;
                        Substance.Env_Aquatox_Chronic_Value = content.Env_Aquatox_Chronic_Value;
                        Substance.Env_PBT_Halflife = content.Env_PBT_Halflife;
                        Substance.Env_PBT_Halflife_ValueDec = content.Env_PBT_Halflife_ValueDec;
                        Substance.Env_PBT_Degradability = content.Env_PBT_Degradability;
                        Substance.Env_PBT_BCF_Value = content.Env_PBT_BCF_Value;
                        Substance.Env_PBT_LogKow_Value = content.Env_PBT_LogKow_Value;
                        Substance.Env_LongRangeTransport_Halflife_Value = content.Env_LongRangeTransport_Halflife_Value;
                        Substance.Env_LongRangeTransport_Proof_Model = content.Env_LongRangeTransport_Proof_Model;
                        Substance.Env_PMT_Properties = content.Env_PMT_Properties;
                        Substance.Env_Mobility_LogKoc = content.Env_Mobility_LogKoc;
                        Substance.Env_Endokrin = content.Env_Endokrin;
                        Substance.Climate_CO2 = content.Climate_CO2;
                        Substance.Climate_CO2_Value = content.Climate_CO2_Value;
                        Substance.Climate_Greenhouse = content.Climate_Greenhouse;
                        Substance.Climate_Greenhouse_Value = content.Climate_Greenhouse_Value;
                        Substance.Climate_OzoneDepletion = content.Climate_OzoneDepletion;
                        Substance.Climate_OzoneDepletion_Value = content.Climate_OzoneDepletion_Value;
                        Substance.Evaluation_Climate_CO2 = content.Evaluation_Climate_CO2;
                        Substance.Evaluation_Climate_Greenhouse = content.Evaluation_Climate_Greenhouse;
                        Substance.Evaluation_Climate_OzoneDepletion = content.Evaluation_Climate_OzoneDepletion;
                        Substance.Evaluation_Climate = content.Evaluation_Climate;
                        Substance.Circ_Integrated_Ceramic = content.Circ_Integrated_Ceramic;
                        Substance.Circ_Integrated_Coating = content.Circ_Integrated_Coating;
                        Substance.Circ_Integrated_FibersTextilesContamination = content.Circ_Integrated_FibersTextilesContamination;
                        Substance.Circ_Integrated_FibersTextilesRecycling = content.Circ_Integrated_FibersTextilesRecycling;
                        Substance.Circ_Integrated_Glass = content.Circ_Integrated_Glass;
                        Substance.Circ_Integrated_GlassContamination = content.Circ_Integrated_GlassContamination;
                        Substance.Circ_Integrated_Materials = content.Circ_Integrated_Materials;
                        Substance.Circ_Integrated_MetalContamination = content.Circ_Integrated_MetalContamination;
                        Substance.Circ_Integrated_PaperContamination = content.Circ_Integrated_PaperContamination;
                        Substance.Circ_Integrated_PaperRecycling = content.Circ_Integrated_PaperRecycling;
                        Substance.Circ_Integrated_PlasticContaminationBinding = content.Circ_Integrated_PlasticContaminationBinding;
                        Substance.Circ_Integrated_PlasticContaminationSpecificRecycling = content.Circ_Integrated_PlasticContaminationSpecificRecycling;
                        Substance.Circ_Integrated_PlasticRecycling = content.Circ_Integrated_PlasticRecycling;
                        Substance.Circ_Integrated_PolymerRubber = content.Circ_Integrated_PolymerRubber;
                        Substance.Circ_ProcessAid_MixedWithOtherSubstances = content.Circ_ProcessAid_MixedWithOtherSubstances;
                        Substance.Circ_ProcessAid_Recycling = content.Circ_ProcessAid_Recycling;
                        Substance.Circ_ProcessAid_Separation = content.Circ_ProcessAid_Separation;
                        Substance.Evaluation_Circ = content.Evaluation_Circ;
                        Substance.Evaluation_Circ_Contamination = content.Evaluation_Circ_Contamination;
                        Substance.Evaluation_Circ_Recycling = content.Evaluation_Circ_Recycling;
                        Substance.Ress_CultivationConcurrency = content.Ress_CultivationConcurrency;
                        Substance.Ress_CultivationStandards = content.Ress_CultivationStandards;
                        Substance.Ress_EnergyConsumption_Value = content.Ress_EnergyConsumption_Value;
                        Substance.Ress_EnergyConsumption = content.Ress_EnergyConsumption;
                        Substance.Ress_RawMaterial_Critical = content.Ress_RawMaterial_Critical;
                        Substance.Ress_RawMaterial_SocialEcological = content.Ress_RawMaterial_SocialEcological;
                        Substance.Ress_Renewable_Choice = content.Ress_Renewable_Choice;
                        Substance.Ress_SignificantAreas = content.Ress_SignificantAreas;
                        Substance.Ress_WaterConsumption_Value = content.Ress_WaterConsumption_Value;
                        Substance.Ress_WaterConsumption = content.Ress_WaterConsumption;
                        Substance.Evaluation_Ress = content.Evaluation_Ress;
                        Substance.Evaluation_Ress_Energy = content.Evaluation_Ress_Energy;
                        Substance.Evaluation_Ress_RawMaterial = content.Evaluation_Ress_RawMaterial;
                        Substance.Evaluation_Ress_Water = content.Evaluation_Ress_Water;
                        Substance.Substitution_Availability = content.Substitution_Availability;
                        Substance.Substitution_ChemicalProperties = content.Substitution_ChemicalProperties;
                        Substance.Substitution_Integration = content.Substitution_Integration;
                        Substance.Substitution_NumberOfSubstances = content.Substitution_NumberOfSubstances;
                        Substance.Substitution_Regulatory = content.Substitution_Regulatory;
                        Substance.Substitution_Requirement = content.Substitution_Requirement;
                        Substance.Substitution_Specific = content.Substitution_Specific;
                        Substance.Substitution_ComplexityPurpose = content.Substitution_ComplexityPurpose;
                        Substance.Substitution_ComplexityPurposeMixture = content.Substitution_ComplexityPurposeMixture;
                        Substance.Substitution_ComplexityDispensability = content.Substitution_ComplexityDispensability;
                        Substance.Substitution_Reason = content.Substitution_Reason;
                        Substance.Evaluation_Substitution = content.Evaluation_Substitution;
                        Substance.Evaluation_Substitution_Availability = content.Evaluation_Substitution_Availability;
                        Substance.Evaluation_Substitution_Characteristics = content.Evaluation_Substitution_Characteristics;
                        Substance.Evaluation_Substitution_Regulatory = content.Evaluation_Substitution_Regulatory;
                        // A snapshot of the stored links, taken before the collection is changed
                        // below.
                        List<Substance_HPhrase> svhps = Substance.Substance_HPhrases.ToList();
                        // Client links are turned into new entity instances, keeping the client's
                        // Id, HPhraseId and SubstanceId.
                        List<Substance_HPhrase> cvhps = content.Substance_HPhrases.Select(item => new Substance_HPhrase
                        {
                            Id = item.Id,
                            HPhraseId = item.HPhraseId,
                            SubstanceId = item.SubstanceId,
                        }).ToList();
                        // Except uses Substance_HPhrase's Equals and GetHashCode, so which links
                        // count as new depends on how that type defines equality. Example under
                        // value equality: stored {A,B} and content {B,C} add C here.
                        List<Substance_HPhrase> upt = cvhps.Except(svhps).ToList();
                        Substance.Substance_HPhrases.AddRange(upt);
                        // With the same example, A is removed and B is left as it is. Only link
                        // rows are deleted, and the HPhrase records they point to stay in place.
                        List<Substance_HPhrase> rmt = svhps.Except(cvhps).ToList();
                        _context.Substance_HPhrases.RemoveRange(rmt);
                        // Update marks the substance and the entities reachable from it for
                        // saving. Removals already marked Deleted stay deleted.
                        _context.Substances.Update(Substance);
                        // The scalar changes, new links and removed links are written in one
                        // SaveChangesAsync call.
                        await _context.SaveChangesAsync();
                        return Ok();
                    }
                    // The new substance takes its key from the body, even if that key is the
                    // all-zero Guid.
                    Guid Id = content.Id;
                    // Only these properties are set. The other evaluation and exposure fields keep
                    // their type defaults, IsSelected is forced to false, and Evaluation_PC is set
                    // to -1.
                    Substance newSubstance = new()
                    {
                        Id = Id,
                        SubstanceName = content.SubstanceName,
                        CAS = content.CAS,
                        EC = content.EC,
                        UserId = content.UserId,
                        IsSelected = false,
                        SupplierId = content.SupplierId,
                        Evaluation_PC = -1,
                        Substance_HPhrases = new List<Substance_HPhrase>()
                    };
                    // Each client link becomes a fresh row tied to the new Id. Any link Id or
                    // SubstanceId sent by the client is ignored.
                    foreach (Substance_HPhraseViewModel svhp in content.Substance_HPhrases)
                    {
                        Substance_HPhrase newSvhp = new()
                        {
                            HPhraseId = svhp.HPhraseId,
                            SubstanceId = Id
                        };
                        newSubstance.Substance_HPhrases.Add(newSvhp);
                    }
                    // Adding the substance also adds its attached links, so one SaveChangesAsync
                    // inserts the whole group.
                    _context.Add(newSubstance);
                    await _context.SaveChangesAsync();
                    return Ok();
                }
                catch (DbUpdateConcurrencyException e)
                {
                    // Only the message is logged, and the same message is sent back in the 500
                    // body.
                    _logger.LogError($"Concurrency conflicts for substances: {e.Message}");
                    return StatusCode(500, new { error = $"Cannot handle concurrency conflicts: {e.Message}" });
                }
                catch (Exception e)
                {
                    // Covers failures from the lookup, the link changes and the save. The caller
                    // gets a 500 with the exception message.
                    _logger.LogError($"Cannot store Substance: {e.Message}");
                    return StatusCode(500, new { error = $"Cannot store Substance: {e.Message}" });
                }
            }
            else
            {
                // Reached only when the body is null.
                _logger.LogError($"No content for substance {id}");
                return StatusCode(500, new { error = $"No content for substance {id}" });
            }
        }

        /// <summary>
        /// Delete a substance id
        /// 
        /// Löscht einen Stoff mit einer bestimmten id.
        /// </summary>
        /// <param name="id">Identifier of the substance to be deleted</param>
        // DELETE api/<SubstanceController>/5
        [HttpDelete("{id}")]
        public void Delete(string id)
        {
            // A malformed id throws here with no catch, so the framework's own error handling
            // responds.
            Guid substanceId = new(id);
            // Loading the links along with the substance puts them in the change tracker, so they
            // are deleted or detached according to the model's configured delete behavior.
            Substance? toRemove = _context.Substances?.Include(x => x.Substance_HPhrases).Where(x => x.Id == substanceId).FirstOrDefault();
            // An unknown id is a silent no-op, and the void action still answers with a 200 and an
            // empty body.
            if (toRemove is not null)
            {
                _context.Remove(toRemove);
                // This is the only action that saves synchronously. It commits the substance
                // removal and any changes that cascade from it.
                _context.SaveChanges();
            }
        }
    }
}
