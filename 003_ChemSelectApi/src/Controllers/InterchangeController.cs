/*
 * Moves one user's chemical data in and out of the database over HTTP in three forms. The first is
 * a full JSON backup, which is restored later under fresh keys. The second is a name-keyed
 * import/export record of suppliers, substances and mixtures. The third is a flat list of
 * substances built from CSV rows. Reads of suppliers, substances, mixtures and use cases filter by
 * the user Guid passed in. Helpers only stage changes on the shared context, and each action
 * decides when to save. Name-based import has to run suppliers, then substances, then mixtures,
 * because each step looks up the rows of the step before it by name in the database.
 */
using ChemSelectAPI.Database;
using ChemSelectLib.DbModel;
using ChemSelectLib.Interchange;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using NLog.LayoutRenderers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace ChemSelectApi.Controllers
{
    /// <summary>
    /// All actions sit under api/v1/Interchange. The ApiController attribute makes a request that
    /// fails model binding or validation get a 400 answer before the action body runs.
    /// </summary>
    [Route("api/v1/[controller]")]
    [ApiController]
    public class InterchangeController : Controller
    {
        /// <summary>
        /// Context shared by every action and helper here. The helpers only query it and stage
        /// adds, updates and removals, so nothing they stage reaches the database until the calling
        /// action runs SaveChanges or SaveChangesAsync.
        /// </summary>
        private readonly ChemSelectContext _context;
        private readonly ILogger<InterchangeController> _logger;

        /// <summary>
        /// Each map takes an Id read from a backup to a newly generated Guid, with one map per
        /// entity kind. They are filled and read only inside RestoreBackupAsync, and ASP.NET Core
        /// creates a controller instance per request, so every restore starts with empty maps.
        /// </summary>
        Dictionary<Guid, Guid> dicMixtures { get; set; } = new Dictionary<Guid, Guid>();
        Dictionary<Guid, Guid> dicSupplier { get; set; } = new Dictionary<Guid, Guid>();
        Dictionary<Guid, Guid> dicSubstances { get; set; } = new Dictionary<Guid, Guid>();
        Dictionary<Guid, Guid> dicUseCase { get; set; } = new Dictionary<Guid, Guid>();

        public InterchangeController(ChemSelectContext context, ILogger<InterchangeController> logger)
        {
            _context = context;
            _logger = logger;
        }

        /// <summary>
        /// Removes every mixture, substance, supplier and use case owned by the user, in that
        /// order, and saves after each group that is not empty. Because the saves are separate, a
        /// failure in a later group leaves the earlier deletions committed. The response is then
        /// 500 with the exception message.
        /// </summary>
        [HttpDelete("{UserId}")]
        public async Task<ActionResult> DeleteAll(string UserId)
        {
            try
            {
                // The Guid constructor throws FormatException for text that is not a Guid. That
                // exception goes through the same catch and also produces the 500 response.
                Guid user = new Guid(UserId);

                // The H-phrase links and the substance links are loaded together with the
                // mixtures, so these dependent rows are already in the context when RemoveRange
                // marks their mixtures for deletion.
                var mixtures = _context.Mixtures?.Include(x => x.Mixture_HPhrases).Include(x => x.MixtureSubstances).Where(x => x.UserId == user).ToList();
                // An empty result skips both RemoveRange and the save, so a user with no mixtures
                // costs only the query.
                if (mixtures.Count > 0)
                {
                    _context.Mixtures.RemoveRange(mixtures);
                    await _context.SaveChangesAsync();
                }

                // Substances are handled only after this user's mixtures and their substance links
                // have been saved as deleted. Their own H-phrase links are loaded with them in the
                // same way.
                var substances = _context.Substances?.Include(x => x.Substance_HPhrases).Where(x => x.UserId == user).ToList();
                if (substances.Count > 0)
                {
                    _context.Substances.RemoveRange(substances);
                    _context.SaveChanges();
                }

                // Suppliers and use cases go last, because substances carry SupplierId and
                // UseCaseId values that point at them.
                var supplier = _context.Suppliers?.Where(x => x.UserId == user).ToList();
                if (supplier.Count > 0)
                {
                    _context.Suppliers.RemoveRange(supplier);
                    _context.SaveChanges();
                }

                var usecase = _context.UseCases?.Where(x => x.UserId == user).ToList();
                if (usecase.Count > 0)
                {
                    _context.UseCases.RemoveRange(usecase);
                    _context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                _logger.LogError($"Cannot delete data completely: {ex}");
                return StatusCode(500, ex.Message);
            }

            return Ok();
        }

        /// <summary>
        /// Serves one fixed spreadsheet. Its path is relative, so it is resolved against the
        /// process's current directory, and a missing file gives 404. The whole file is read into
        /// memory and sent as a generic binary download under the same file name. A read error
        /// becomes 500 with the exception message.
        /// </summary>
        [HttpGet("download")]
        public async Task<IActionResult> DownloadFile()
        {
            try
            {
                var filePath = "DataSource/BaseData/ChemSelectImport.xlsx";

                if (!System.IO.File.Exists(filePath))
                {
                    return NotFound("File not found.");
                }


                var fileBytes = await System.IO.File.ReadAllBytesAsync(filePath);
                var fileName = "ChemSelectImport.xlsx";

                return File(fileBytes, "application/octet-stream", fileName);
            }
            catch (Exception ex)
            {
                return StatusCode(500, "Internal server error: " + ex.Message);
            }
        }

        /// <summary>
        /// Gives every mixture Id in the backup a new Guid. If the backup repeats an Id, TryAdd
        /// keeps the first mapping and does not throw, so the duplicates end up sharing one new Id.
        /// </summary>
        private void FillDictionaryMixtures(List<Mixture> mixtures)
        {
            foreach (Mixture m in mixtures)
            {
                dicMixtures.TryAdd(m.Id, Guid.NewGuid());
            }
        }

        /// <summary>
        /// Supplier map built the same way. Besides the supplier rows themselves, restore uses it
        /// to relink SupplierId on both mixtures and substances.
        /// </summary>
        private void FillDictionarySupplier(List<Supplier> supplier)
        {
            foreach (var s in supplier)
            {
                dicSupplier.TryAdd(s.Id, Guid.NewGuid());
            }
        }

        /// <summary>
        /// Substance map. Restore uses it for substance Ids and also to rewrite every
        /// MixtureSubstance.SubstanceId inside the restored mixtures.
        /// </summary>
        private void FillDictionarySubstances(List<Substance> substances)
        {
            foreach (var s in substances)
            {
                dicSubstances.TryAdd(s.Id, Guid.NewGuid());
            }
        }

        /// <summary>
        /// Use case map. Restore uses it for use case Ids and to rewrite Substance.UseCaseId.
        /// </summary>
        private void FillDictionaryUseCases(List<UseCase> usecase)
        {
            foreach (var u in usecase)
            {
                dicUseCase.TryAdd(u.Id, Guid.NewGuid());
            }
        }

        /// <summary>
        /// The shape a backup is read back into. The JsonProperty names match the plural names
        /// written by the anonymous object in GetBackupAsync, even though the properties here are
        /// singular. The header values SoftwareName, Version and CreationDate have no property
        /// here, so they are skipped on read.
        /// </summary>
        public class BackupData
        {
            public List<Mixture> Mixtures { get; set; }
            [JsonProperty("Substances")]
            public List<Substance> Substance { get; set; }
            [JsonProperty("UseCases")]
            public List<UseCase> UseCase { get; set; }
            [JsonProperty("Suppliers")]
            public List<Supplier> Supplier { get; set; }
        }

        /// <summary>
        /// Decides, property by property, what the backup JSON leaves out. UserId is dropped on
        /// every type, so a backup has no owner and restore sets the target user. The Id of each
        /// link row is dropped, so restore reads link rows with the default Id instead of the
        /// source database's key. MixtureSubstance.Substance is dropped, so each substance is
        /// written once, under Substances, and not again inside every mixture.
        /// </summary>
        public class CustomContractResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);

                // This test matches on the property name alone, so every serialized type that has
                // a UserId property loses it, whatever its declaring type.
                if (property.PropertyName == "UserId")
                {
                    property.ShouldSerialize = instance => { return false; };
                }

                if (property.DeclaringType == typeof(Substance_HPhrase) && property.PropertyName == "Id")
                {
                    property.ShouldSerialize = instance => { return false; };
                }

                if (property.DeclaringType == typeof(Mixture_HPhrase) && property.PropertyName == "Id")
                {
                    property.ShouldSerialize = instance => { return false; };
                }

                if (property.DeclaringType == typeof(MixtureSubstance) && property.PropertyName == "Substance")
                {
                    property.ShouldSerialize = instance => { return false; };
                }

                if (property.DeclaringType == typeof(MixtureSubstance) && property.PropertyName == "Id")
                {
                    property.ShouldSerialize = instance => { return false; };
                }

                return property;
            }
        }

        /// <summary>
        /// Restores a backup for UserId. Every row gets the target user, every primary key is
        /// replaced by a new Guid, and every foreign key between restored rows is translated
        /// through the same maps, so the data can be loaded again next to the rows it was taken
        /// from. The body is bound as a JSON string whose content is the backup text. UserId is a
        /// simple type, so it comes from the query string. Nothing is written before the single
        /// SaveChangesAsync at the end.
        /// </summary>
        [HttpPost("Restore")]
        public async Task<ActionResult> RestoreBackupAsync([FromBody] string backupJson, Guid UserId)
        {
            // Deserialize the data into individual lists
            var backupData = JsonConvert.DeserializeObject<BackupData>(backupJson, new JsonSerializerSettings
            {
                MissingMemberHandling = MissingMemberHandling.Ignore
            });

            // The owner comes from the request, because the backup was written without any UserId.
            backupData.Mixtures?.ForEach(x => { x.UserId = UserId; });
            backupData.Substance?.ForEach(x => { x.UserId = UserId; });
            // Clearing the Supplier navigation leaves SupplierId as the only link. Otherwise a
            // supplier object nested in a substance would enter the context as part of the
            // substance graph when the substances are added.
            backupData.Substance?.ForEach(x => { x.Supplier = null; });
            backupData.UseCase?.ForEach(x => { x.UserId = UserId; });
            backupData.Supplier?.ForEach(x => { x.UserId = UserId; });

            // All four maps are built before any Id is rewritten. Mixtures need the substance and
            // supplier maps, and substances need the supplier and use case maps. A null list
            // simply leaves its map empty.
            if (backupData.UseCase != null) FillDictionaryUseCases(backupData.UseCase);
            if (backupData.Supplier != null) FillDictionarySupplier(backupData.Supplier);
            if (backupData.Mixtures != null) FillDictionaryMixtures(backupData.Mixtures);
            if (backupData.Substance != null) FillDictionarySubstances(backupData.Substance);

            if (backupData.Mixtures?.Count > 0)
            {
                foreach (Mixture m in backupData.Mixtures)
                {
                    // The new Id is fetched before the old one is overwritten. This lookup cannot
                    // miss, because FillDictionaryMixtures put every mixture's old Id into the
                    // map.
                    var newId = dicMixtures[m.Id];
                    m.Id = newId;
                    try
                    {
                        // If a SupplierId has no matching supplier in the backup, the indexer
                        // throws KeyNotFoundException. The catch then drops the link and the
                        // restore carries on.
                        if (m.SupplierId != null) m.SupplierId = dicSupplier[(Guid)m.SupplierId];
                        else m.SupplierId = null;
                    }
                    catch (Exception ex)
                    {
                        m.SupplierId = null;
                        _logger.LogError($"ChemSelect Fehler: Imported SupplierId: {m.SupplierId} not found: {ex}");
                    }

                    // Link rows arrive without an Id of their own but still hold the old
                    // MixtureId, so only the parent key has to be rewritten.
                    m.Mixture_HPhrases.ForEach(x => { x.MixtureId = newId; });

                    foreach (var sub in m.MixtureSubstances)
                    {
                        sub.MixtureId = newId;
                        // Unlike supplier links, a substance link has no fallback. If a mixture
                        // refers to a substance that is not in the backup's Substances, the lookup
                        // throws KeyNotFoundException, nothing catches it, and the restore ends
                        // before anything is saved.
                        sub.SubstanceId = dicSubstances[sub.SubstanceId];
                    }
                }
            }

            if (backupData.Substance?.Count > 0)
            {

                foreach (Substance s in backupData.Substance)
                {
                    // It does not matter that substances are rewritten after mixtures. Every
                    // lookup uses an old Id as its key, and all maps were filled before any Id
                    // changed.
                    var newId = dicSubstances[s.Id];
                    s.Id = newId;

                    try
                    {
                        if (s.SupplierId != null) s.SupplierId = dicSupplier[(Guid)s.SupplierId];
                    }
                    catch (Exception ex)
                    {
                        s.SupplierId = null;
                        _logger.LogError($"ChemSelect Fehler: Imported in Substances. SupplierId: {s.SupplierId} not found: {ex}");
                    }
                    try
                    {
                        // Use case links follow the same rule as supplier links: an old Id missing
                        // from the map becomes null and does not abort the restore.
                        if (s.UseCaseId != null) s.UseCaseId = dicUseCase[(Guid)s.UseCaseId];
                    }
                    catch (Exception ex)
                    {
                        s.UseCaseId = null;
                        _logger.LogError($"ChemSelect Fehler: Imported in Substances. UseCaseId: {s.UseCaseId} not found: {ex}");
                    }

                    // H-phrase links of the substance take its new Id, matching what was done for
                    // the mixture links.
                    s.Substance_HPhrases.ForEach(x => { x.SubstanceId = newId; });
                }
            }

            // Supplier and use case rows hold no links to other restored rows, so only their own
            // key needs replacing.
            if (backupData.Supplier?.Count > 0)
            {
                foreach (Supplier s in backupData.Supplier)
                {
                    s.Id = dicSupplier[s.Id];
                }
            }

            if (backupData.UseCase?.Count > 0)
            {
                foreach (UseCase s in backupData.UseCase)
                {
                    var newId = dicUseCase[s.Id];
                    s.Id = newId;
                }

                // The add calls here and below only stage the rows, in the order use cases,
                // suppliers, substances, mixtures. The one SaveChangesAsync below commits all of
                // them together.
                await _context.UseCases.AddRangeAsync(backupData.UseCase);
            }

            if (backupData.Supplier?.Count > 0)
            {
                await _context.Suppliers.AddRangeAsync(backupData.Supplier);
            }

            if (backupData.Substance?.Count > 0)
            {
                await _context.Substances.AddRangeAsync(backupData.Substance);
            }

            if (backupData.Mixtures?.Count > 0)
            {
                await _context.Mixtures.AddRangeAsync(backupData.Mixtures);
            }

            try
            {
                await _context.SaveChangesAsync();
                // Logs how many substances were restored, with 0 when the backup had no substance
                // list.
                _logger.LogError($"Daten erfolgreich importiert. Anzahl der Stoffe: {backupData.Substance?.Count ?? 0}");

            }
            catch (Exception ex)
            {
                _logger.LogError($"Cannot save data: {ex}");
                return StatusCode(500, ex.Message);
            }

            return Ok();
        }

        /// <summary>
        /// Builds one user's backup. Mixtures are loaded with their H-phrase and substance links,
        /// substances with their H-phrase links, and suppliers and use cases on their own. These
        /// are wrapped with the software name, the version passed in and the server's local date,
        /// then serialized as indented JSON. The string returned is the text that
        /// RestoreBackupAsync parses.
        /// </summary>
        [HttpGet("Backup")]
        public async Task<ActionResult<string>> GetBackupAsync([FromQuery] Guid user, [FromQuery] string version)
        {
            // Load all mixtures with substances
            var mixtures = await _context.Mixtures
                .Include(x => x.Mixture_HPhrases)
                .Include(x => x.MixtureSubstances)
                .Where(x => x.UserId == user)
                .ToListAsync();
            // Load all substances
            var substances = await _context.Substances
                .Include(x => x.Substance_HPhrases)
                .Where(x => x.UserId == user)
                .ToListAsync();
            // Load all use cases
            var useCases = await _context.UseCases
                .Where(x => x.UserId == user)
                .ToListAsync();
            // Load all suppliers
            var suppliers = await _context.Suppliers
                .Where(x => x.UserId == user)
                .ToListAsync();

            // These property names are the ones BackupData binds on restore. Substances, UseCases
            // and Suppliers reach its singular properties through the JsonProperty attributes.
            var backupData = new
            {
                SoftwareName = "ChemSelect",
                Version = version,
                CreationDate = DateTime.Now.ToString("yyyy-MM-dd"),
                Mixtures = mixtures,
                Substances = substances,
                UseCases = useCases,
                Suppliers = suppliers
            };


            // All four queries run on one context, so EF fixes up navigations between the loaded
            // entities. For example, MixtureSubstance.Substance gets filled once the substances
            // are loaded. ReferenceLoopHandling.Ignore skips any back reference that would close a
            // loop instead of throwing. The custom resolver then removes the properties that must
            // not appear in a backup.
            var serializerSettings = new JsonSerializerSettings
            {
                ContractResolver = new CustomContractResolver(),
                Formatting = Formatting.Indented,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore
            };

            string json = JsonConvert.SerializeObject(backupData, serializerSettings);

            return json;
        }

        /// <summary>
        /// Exports the user's data keyed by names instead of Ids. It returns suppliers, substances
        /// with their supplier name and H-phrase codes, and mixtures listing their substances by
        /// name with concentrations. PostAsync accepts the same ImportRecord shape.
        /// </summary>
        [HttpGet()]
        public async Task<ActionResult<ImportRecord>> GetAsync(Guid user)
        {
            ImportRecord bundle = new ImportRecord();
            bundle.Suppliers = await GetSuppliers(user);
            bundle.Substances = await GetSubstances(user);
            bundle.Mixtures = await GetMixtures(user);

            return bundle;
        }

        /// <summary>
        /// Imports an ImportRecord in three stages and saves each one before the next starts.
        /// Suppliers come first, then substances, which need their supplier by name, then mixtures,
        /// which need their substances by name. The save between stages makes the new rows visible
        /// to the next stage's database queries, which do not see unsaved entities. A failing stage
        /// answers 500 with the exception message in ModelState under that stage's key, and stages
        /// saved earlier stay committed.
        /// </summary>
        [HttpPost()]
        public async Task<IActionResult> PostAsync([FromBody] ImportRecord bundle, Guid user)
        {
            if (bundle != null)
            {
                try
                {
                    // A null list inside the bundle makes the foreach in the helper throw. That is
                    // reported like any other failure of this stage.
                    await SaveSuppliers(user, bundle.Suppliers);
                    await _context.SaveChangesAsync();
                }
                catch (Exception ex)
                {
                    _logger.LogError($"Cannot save suppliers: {ex}");
                    this.ModelState.AddModelError("2", ex.Message);
                    return StatusCode(500, this.ModelState);
                }

                try
                {
                    await SaveSubstances(user, bundle.Substances);
                    await _context.SaveChangesAsync();
                }
                catch (Exception ex)
                {
                    _logger.LogError($"Cannot save substances: {ex}");
                    this.ModelState.AddModelError("3", ex.Message);
                    return StatusCode(500, this.ModelState);
                }

                try
                {
                    await SaveMixtures(user, bundle.Mixtures);
                    await _context.SaveChangesAsync();
                }
                catch (Exception ex)
                {
                    _logger.LogError($"Cannot save mixtures: {ex}");
                    this.ModelState.AddModelError("4", ex.Message);
                    return StatusCode(500, this.ModelState);
                }

                // Plain 200 with no body, once all three stages have been saved.
                return StatusCode(200);
            }

            _logger.LogError($"No content");
            return this.BadRequest();
        }

        /// <summary>
        /// Creates one new substance for each CSV row that has a non-empty name, and saves them all
        /// with one SaveChangesAsync. Rows are never matched against existing substances, so
        /// importing the same rows twice creates them twice. If one row's numeric text cannot be
        /// converted, the exception aborts the request with 500 before anything is saved.
        /// </summary>
        [HttpPost("CSV")]
        public async Task<IActionResult> PostCsvAsync([FromBody] List<IcSubstanceCSV> importedList, Guid user)
        {
            if (importedList != null)
            {
                try
                {
                    await CreateSubstancesCSV(user, importedList);
                    await _context.SaveChangesAsync();
                }
                catch (Exception ex)
                {
                    _logger.LogError($"Cannot save substance: {ex}");
                    this.ModelState.AddModelError("5", ex.Message);
                    return StatusCode(500, this.ModelState);
                }

                return StatusCode(200);
            }

            _logger.LogError($"No content");
            return this.BadRequest();
        }

        /// <summary>
        /// Substances are processed one at a time, and each await finishes before the next starts,
        /// because a DbContext allows only one operation at a time. The first failure stops the
        /// loop.
        /// </summary>
        private async Task SaveSubstances(Guid user, List<IcSubstance> substances)
        {
            foreach (var substance in substances)
            {
                await CreateOrUpdateSubstance(user, substance);
            }
        }

        /// <summary>
        /// Resolves the supplier by name for this user and throws ArgumentException when it is
        /// missing, which fails the whole substance stage. A substance with the same name and user
        /// is then updated in place; otherwise a new one is created and staged. The name is the
        /// only match key, so an import with a changed name creates a second substance.
        /// </summary>
        private async Task CreateOrUpdateSubstance(Guid user, IcSubstance input)
        {
            var dbSupplier = await _context.Suppliers.Where(x => x.SupplierName == input.SupplierName && x.UserId == user).FirstOrDefaultAsync();

            if (dbSupplier == null)
            {
                var message = $"Supplier {input.SupplierName} for user {user} not found";
                _logger.LogError(message);
                throw new ArgumentException(message);
            }

            var dbSubstance = await _context.Substances.Where(x => x.SubstanceName == input.SubstanceName && x.UserId == user).FirstOrDefaultAsync();

            if (dbSubstance == null) dbSubstance = CreateSubstance(dbSupplier, user, input);
            else UpdateSubstance(dbSubstance, user, input);
        }

        /// <summary>
        /// Refreshes only CAS, EC and the H-phrase links on an existing substance. Its supplier and
        /// all assessment fields keep their database values. The user parameter is not read here.
        /// </summary>
        private void UpdateSubstance(Substance dbSubstance, Guid user, IcSubstance input)
        {
            dbSubstance.CAS = input.CAS;
            dbSubstance.EC = input.EC;
            dbSubstance.Substance_HPhrases = UpdateHPhraseList(dbSubstance, input);
            _logger.LogInformation($"Substance {dbSubstance.SubstanceName} updated");
        }

        /// <summary>
        /// Copies the imported fields onto a new Substance owned by the user and linked to the
        /// supplier resolved by the caller. It then builds the substance's H-phrase links and
        /// stages the substance with Add. Nothing is saved here.
        /// </summary>
        private Substance CreateSubstance(Supplier supplier, Guid user, IcSubstance input)
        {
            var substance = new Substance
            {
                UserId = user,
                SubstanceName = input.SubstanceName,
                CAS = input.CAS,
                EC = input.EC,
                SupplierId = supplier.Id,
                StrukturverwandtList = input.StrukturverwandtList,
                CandidateList = input.CandidateList,
                CandidateListUser = input.CandidateListUser,
                Circ_Integrated_Ceramic = input.Circ_Integrated_Ceramic,
                Circ_Integrated_Coating = input.Circ_Integrated_Coating,
                Circ_Integrated_FibersTextilesContamination = input.Circ_Integrated_FibersTextilesContamination,
                Circ_Integrated_FibersTextilesRecycling = input.Circ_Integrated_FibersTextilesRecycling,
                Circ_Integrated_Glass = input.Circ_Integrated_Glass,
                Circ_Integrated_GlassContamination = input.Circ_Integrated_GlassContamination,
                Circ_Integrated_Materials = input.Circ_Integrated_Materials,
                Circ_Integrated_MetalContamination = input.Circ_Integrated_MetalContamination,
                Circ_Integrated_PaperContamination = input.Circ_Integrated_PaperContamination,
                Circ_Integrated_PaperRecycling = input.Circ_Integrated_PaperRecycling,
                Circ_Integrated_PlasticContaminationBinding = input.Circ_Integrated_PlasticContaminationBinding,
                Circ_Integrated_PlasticContaminationSpecificRecycling = input.Circ_Integrated_PlasticContaminationSpecificRecycling,
                Circ_Integrated_PlasticRecycling = input.Circ_Integrated_PlasticRecycling,
                Circ_Integrated_PolymerRubber = input.Circ_Integrated_PolymerRubber,
                Circ_ProcessAid_MixedWithOtherSubstances = input.Circ_ProcessAid_MixedWithOtherSubstances,
                Circ_ProcessAid_Recycling = input.Circ_ProcessAid_Recycling,
                Circ_ProcessAid_Separation = input.Circ_ProcessAid_Separation,
                Circ_Recycling_NotPossible = input.Circ_Recycling_NotPossible,
                Climate_CO2 = input.Climate_CO2,
                Climate_CO2_Value = input.Climate_CO2_Value,
                Climate_Greenhouse = input.Climate_Greenhouse,
                Climate_Greenhouse_Value = input.Climate_Greenhouse_Value,
                Climate_OzoneDepletion = input.Climate_OzoneDepletion,
                Climate_OzoneDepletion_Value = input.Climate_OzoneDepletion_Value,
                ClpList = input.ClpList,
                CMR = input.CMR,
                Endokrin = input.Endokrin,
                Env_Aquatox_Acute_Value = input.Env_Aquatox_Acute_Value,
                Env_Aquatox_Chronic_Value = input.Env_Aquatox_Chronic_Value,
                Env_Endokrin = input.Env_Endokrin,
                Env_IsAnorganic = input.Env_IsAnorganic,
                Env_LongRangeTransport_Halflife_Value = input.Env_LongRangeTransport_Halflife_Value,
                Env_LongRangeTransport_Proof_Model = input.Env_LongRangeTransport_Proof_Model,
                Env_Mobility_LogKoc = input.Env_Mobility_LogKoc,
                Env_PBT_BCF_Value = input.Env_PBT_BCF_Value,
                Env_PBT_Degradability = input.Env_PBT_Degradability,
                Env_PBT_Halflife = input.Env_PBT_Halflife,
                Env_PBT_Halflife_Value = input.Env_PBT_Halflife_Value,
                Env_PBT_Halflife_ValueDec = input.Env_PBT_Halflife_ValueDec,
                Env_PBT_LogKow_Value = input.Env_PBT_LogKow_Value,
                Env_PBT_Properties = input.Env_PBT_Properties,
                Env_PBT_Toxicity_Value = input.Env_PBT_Toxicity_Value,
                Env_PMT_Properties = input.Env_PMT_Properties,
                Evaluation_Circ = input.Evaluation_Circ,
                Evaluation_Circ_Contamination = input.Evaluation_Circ_Contamination,
                Evaluation_Circ_Recycling = input.Evaluation_Circ_Recycling,
                Evaluation_Climate = input.Evaluation_Climate,
                Evaluation_Climate_CO2 = input.Evaluation_Climate_CO2,
                Evaluation_Climate_Greenhouse = input.Evaluation_Climate_Greenhouse,
                Evaluation_Climate_OzoneDepletion = input.Evaluation_Climate_OzoneDepletion,
                Evaluation_Env = input.Evaluation_Env,
                Evaluation_Env_AquaTox = input.Evaluation_Env_AquaTox,
                Evaluation_Env_Endokrin = input.Evaluation_Env_Endokrin,
                Evaluation_Env_PBT = input.Evaluation_Env_PBT,
                Evaluation_Env_PBT_Fern = input.Evaluation_Env_PBT_Fern,
                Evaluation_Env_PMT = input.Evaluation_Env_PMT,
                Evaluation_Expo_Consumer = input.Evaluation_Expo_Consumer,
                Evaluation_Expo_Environment = input.Evaluation_Expo_Environment,
                Evaluation_Expo_Worker = input.Evaluation_Expo_Worker,
                Evaluation_HH = input.Evaluation_HH,
                Evaluation_HH_CMR = input.Evaluation_HH_CMR,
                Evaluation_HH_Dermal = input.Evaluation_HH_Dermal,
                Evaluation_HH_Endokrin = input.Evaluation_HH_Endokrin,
                Evaluation_HH_OtherRisks = input.Evaluation_HH_OtherRisks,
                Evaluation_PC = input.Evaluation_PC,
                Evaluation_PriorityLists = input.Evaluation_PriorityLists,
                Evaluation_Ress = input.Evaluation_Ress,
                Evaluation_Ress_Energy = input.Evaluation_Ress_Energy,
                Evaluation_Ress_RawMaterial = input.Evaluation_Ress_RawMaterial,
                Evaluation_Ress_Water = input.Evaluation_Ress_Water,
                Evaluation_Substitution = input.Evaluation_Substitution,
                Evaluation_Substitution_Availability = input.Evaluation_Substitution_Availability,
                Evaluation_Substitution_Characteristics = input.Evaluation_Substitution_Characteristics,
                Evaluation_Substitution_Regulatory = input.Evaluation_Substitution_Regulatory,
                Expo_AmountConsumer = input.Expo_AmountConsumer,
                Expo_AmountEnvironmentFormulation = input.Expo_AmountEnvironmentFormulation,
                Expo_AmountEnvironmentProcessing = input.Expo_AmountEnvironmentProcessing,
                Expo_AmountEnvironmentProcessingConsumerProduct = input.Expo_AmountEnvironmentProcessingConsumerProduct,
                Expo_AmountEnvironmentUse = input.Expo_AmountEnvironmentUse,
                Expo_AmountEnvironmentUseEmissionReduction = input.Expo_AmountEnvironmentUseEmissionReduction,
                Expo_AmountWorkingPlace = input.Expo_AmountWorkingPlace,
                Expo_AmountWorkingPlaceFormulation = input.Expo_AmountWorkingPlaceFormulation,
                Expo_ConcentrationMixture = input.Expo_ConcentrationMixture,
                Expo_ConcentrationProduct = input.Expo_ConcentrationProduct,
                Expo_Dustiness = input.Expo_Dustiness,
                Expo_EnvironmentStabilityAir = input.Expo_EnvironmentStabilityAir,
                Expo_GasRelease = input.Expo_GasRelease,
                Expo_VapourPressure = input.Expo_VapourPressure,
                Expo_WaterSolubility = input.Expo_WaterSolubility,
                HH_Endokrin_Properties = input.HH_Endokrin_Properties,
                IsChanged = input.IsChanged,
                IsGas = input.IsGas,
                IsSolid = input.IsSolid,
                KyotoList = input.KyotoList,
                MontrealList = input.MontrealList,
                PBT = input.PBT,
                PopList = input.PopList,
                ReachAnnex17List = input.ReachAnnex17List,
                Ress_CultivationConcurrency = input.Ress_CultivationConcurrency,
                Ress_CultivationStandards = input.Ress_CultivationStandards,
                Ress_EnergyConsumption = input.Ress_EnergyConsumption,
                Ress_EnergyConsumption_Value = input.Ress_EnergyConsumption_Value,
                Ress_RawMaterial_Critical = input.Ress_RawMaterial_Critical,
                Ress_RawMaterial_SocialEcological = input.Ress_RawMaterial_SocialEcological,
                Ress_Renewable_Choice = input.Ress_Renewable_Choice,
                Ress_SignificantAreas = input.Ress_SignificantAreas,
                Ress_WaterConsumption = input.Ress_WaterConsumption,
                Ress_WaterConsumption_Value = input.Ress_WaterConsumption_Value,
                Substitution_Availability = input.Substitution_Availability,
                Substitution_NumberOfSubstances = input.Substitution_NumberOfSubstances,
                Substitution_Requirement = input.Substitution_Requirement,
                Substitution_Specific = input.Substitution_Specific,
                Substitution_ChemicalProperties = input.Substitution_ChemicalProperties,
                Substitution_ComplexityDispensability = input.Substitution_ComplexityDispensability,
                Substitution_ComplexityPurpose = input.Substitution_ComplexityPurpose,
                Substitution_ComplexityPurposeMixture = input.Substitution_ComplexityPurposeMixture,
                Substitution_Integration = input.Substitution_Integration,
                Substitution_Reason = input.Substitution_Reason,
                Substitution_Regulatory = input.Substitution_Regulatory,
                SinList = input.SinList,
                VPVB = input.VPVB
            };

            // Each link is staged on its own and is also placed in the substance's navigation
            // list, so the substance and its links are saved together with the stage.
            substance.Substance_HPhrases = CreateHPhraseList(substance, input);

            _context.Add(substance);
            _logger.LogInformation($"Substance {substance.SubstanceName} created");

            return substance;
        }

        /// <summary>
        /// Brings a substance's H-phrase links in line with input.HPhrases, a list of codes that
        /// are matched against HPhrase.HSatz. A code that is already linked keeps its row, a new
        /// code gets a new staged row, and a link whose phrase is no longer listed is staged for
        /// removal. For example, existing links to A and B with input [B, C] keep B, add C and
        /// remove A. An unknown code throws ArgumentException and aborts the substance stage.
        /// </summary>
        private List<Substance_HPhrase> UpdateHPhraseList(Substance dbSubstance, IcSubstance input)
        {
            var existingList = _context.Substance_HPhrases.Where(x => x.SubstanceId == dbSubstance.Id).ToList();

            List<Substance_HPhrase> updatedList = new List<Substance_HPhrase>();

            // Each code costs one database query against the HPhrases table.
            foreach (var item in input.HPhrases)
            {
                var hphrase = _context.HPhrases.Where(x => x.HSatz == item).FirstOrDefault();
                if (hphrase == null)
                {
                    var message = $"HPhrase {item} not found in system. Do you need an update?";
                    _logger.LogError(message);
                    throw new ArgumentException(message);
                }

                var found = existingList.FirstOrDefault(x => x.HPhraseId == hphrase.Id);

                if (found == null)
                {
                    var newOne = new Substance_HPhrase() { SubstanceId = dbSubstance.Id, HPhraseId = hphrase.Id };
                    _context.Add(newOne);

                    updatedList.Add(newOne);
                }
                else
                {
                    updatedList.Add(found);
                }
            }

            // An existing link survives only if the loop above carried it into updatedList; every
            // other existing link is deleted.
            foreach (var item in existingList)
            {
                var found = updatedList.FirstOrDefault(x => x.Id == item.Id);
                if (found == null)
                {
                    _context.Remove(item);
                }
            }

            return updatedList;
        }

        /// <summary>
        /// Uses the same code lookup as UpdateHPhraseList, but for a new substance, so every listed
        /// code becomes a new staged link. An unknown code throws ArgumentException.
        /// </summary>
        private List<Substance_HPhrase> CreateHPhraseList(Substance dbSubstance, IcSubstance input)
        {
            List<Substance_HPhrase> updatedList = new List<Substance_HPhrase>();

            foreach (var item in input.HPhrases)
            {
                var hphrase = _context.HPhrases.Where(x => x.HSatz == item).FirstOrDefault();
                if (hphrase == null)
                {
                    var message = $"HPhrase {item} not found in system. Do you need an update?";
                    _logger.LogError(message);
                    throw new ArgumentException(message);
                }

                var newOne = new Substance_HPhrase() { SubstanceId = dbSubstance.Id, HPhraseId = hphrase.Id };
                _context.Add(newOne);

                updatedList.Add(newOne);
            }

            return updatedList;
        }

        /// <summary>
        /// Flattens each of the user's substances into an IcSubstance. The supplier becomes its
        /// name, or null when there is none. The H-phrase links become their HSatz codes, which is
        /// the form that CreateHPhraseList and UpdateHPhraseList look up again on import.
        /// </summary>
        private async Task<List<IcSubstance>> GetSubstances(Guid user)
        {
            var substances = await _context.Substances.Include(x => x.Substance_HPhrases).ThenInclude(y => y.HPhrase).Include(x => x.Supplier).Where(x => x.UserId == user).ToListAsync();

            List<IcSubstance> list = new List<IcSubstance>();

            foreach (var substance in substances)
            {
                IcSubstance item = new IcSubstance()
                {
                    SubstanceName = substance.SubstanceName,
                    CAS = substance.CAS,
                    EC = substance.EC,
                    HPhrases = new List<string>(),
                    SupplierName = substance.Supplier?.SupplierName,
                    CandidateList = substance.CandidateList,
                    CandidateListUser = substance.CandidateListUser,
                    Circ_Integrated_Ceramic = substance.Circ_Integrated_Ceramic,
                    Circ_Integrated_Coating = substance.Circ_Integrated_Coating,
                    Circ_Integrated_FibersTextilesContamination = substance.Circ_Integrated_FibersTextilesContamination,
                    Circ_Integrated_FibersTextilesRecycling = substance.Circ_Integrated_FibersTextilesRecycling,
                    Circ_Integrated_Glass = substance.Circ_Integrated_Glass,
                    Circ_Integrated_GlassContamination = substance.Circ_Integrated_GlassContamination,
                    Circ_Integrated_Materials = substance.Circ_Integrated_Materials,
                    Circ_Integrated_MetalContamination = substance.Circ_Integrated_MetalContamination,
                    Circ_Integrated_PaperContamination = substance.Circ_Integrated_PaperContamination,
                    Circ_Integrated_PaperRecycling = substance.Circ_Integrated_PaperRecycling,
                    Circ_Integrated_PlasticContaminationBinding = substance.Circ_Integrated_PlasticContaminationBinding,
                    Circ_Integrated_PlasticContaminationSpecificRecycling = substance.Circ_Integrated_PlasticContaminationSpecificRecycling,
                    Circ_Integrated_PlasticRecycling = substance.Circ_Integrated_PlasticRecycling,
                    Circ_Integrated_PolymerRubber = substance.Circ_Integrated_PolymerRubber,
                    Circ_ProcessAid_MixedWithOtherSubstances = substance.Circ_ProcessAid_MixedWithOtherSubstances,
                    Circ_ProcessAid_Recycling = substance.Circ_ProcessAid_Recycling,
                    Circ_ProcessAid_Separation = substance.Circ_ProcessAid_Separation,
                    Circ_Recycling_NotPossible = substance.Circ_Recycling_NotPossible,
                    Climate_CO2 = substance.Climate_CO2,
                    Climate_CO2_Value = substance.Climate_CO2_Value,
                    Climate_Greenhouse = substance.Climate_Greenhouse,
                    Climate_Greenhouse_Value = substance.Climate_Greenhouse_Value,
                    Climate_OzoneDepletion = substance.Climate_OzoneDepletion,
                    Climate_OzoneDepletion_Value = substance.Climate_OzoneDepletion_Value,
                    ClpList = substance.ClpList,
                    CMR = substance.CMR,
                    Endokrin = substance.Endokrin,
                    Env_Aquatox_Acute_Value = substance.Env_Aquatox_Acute_Value,
                    Env_Aquatox_Chronic_Value = substance.Env_Aquatox_Chronic_Value,
                    Env_Endokrin = substance.Env_Endokrin,
                    Env_IsAnorganic = substance.Env_IsAnorganic,
                    Env_LongRangeTransport_Halflife_Value = substance.Env_LongRangeTransport_Halflife_Value,
                    Env_LongRangeTransport_Proof_Model = substance.Env_LongRangeTransport_Proof_Model,
                    Env_Mobility_LogKoc = substance.Env_Mobility_LogKoc,
                    Env_PBT_BCF_Value = substance.Env_PBT_BCF_Value,
                    Env_PBT_Degradability = substance.Env_PBT_Degradability,
                    Env_PBT_Halflife = substance.Env_PBT_Halflife,
                    Env_PBT_Halflife_Value = substance.Env_PBT_Halflife_Value,
                    Env_PBT_Halflife_ValueDec = substance.Env_PBT_Halflife_ValueDec,
                    Env_PBT_LogKow_Value = substance.Env_PBT_LogKow_Value,
                    Env_PBT_Properties = substance.Env_PBT_Properties,
                    Env_PBT_Toxicity_Value = substance.Env_PBT_Toxicity_Value,
                    Env_PMT_Properties = substance.Env_PMT_Properties,
                    Evaluation_Circ = substance.Evaluation_Circ,
                    Evaluation_Circ_Contamination = substance.Evaluation_Circ_Contamination,
                    Evaluation_Circ_Recycling = substance.Evaluation_Circ_Recycling,
                    Evaluation_Climate = substance.Evaluation_Climate,
                    Evaluation_Climate_CO2 = substance.Evaluation_Climate_CO2,
                    Evaluation_Climate_Greenhouse = substance.Evaluation_Climate_Greenhouse,
                    Evaluation_Climate_OzoneDepletion = substance.Evaluation_Climate_OzoneDepletion,
                    Evaluation_Env = substance.Evaluation_Env,
                    Evaluation_Env_AquaTox = substance.Evaluation_Env_AquaTox,
                    Evaluation_Env_Endokrin = substance.Evaluation_Env_Endokrin,
                    Evaluation_Env_PBT = substance.Evaluation_Env_PBT,
                    Evaluation_Env_PBT_Fern = substance.Evaluation_Env_PBT_Fern,
                    Evaluation_Env_PMT = substance.Evaluation_Env_PMT,
                    Evaluation_Expo_Consumer = substance.Evaluation_Expo_Consumer,
                    Evaluation_Expo_Environment = substance.Evaluation_Expo_Environment,
                    Evaluation_Expo_Worker = substance.Evaluation_Expo_Worker,
                    Evaluation_HH = substance.Evaluation_HH,
                    Evaluation_HH_CMR = substance.Evaluation_HH_CMR,
                    Evaluation_HH_Dermal = substance.Evaluation_HH_Dermal,
                    Evaluation_HH_Endokrin = substance.Evaluation_HH_Endokrin,
                    Evaluation_HH_OtherRisks = substance.Evaluation_HH_OtherRisks,
                    Evaluation_PC = substance.Evaluation_PC,
                    Evaluation_PriorityLists = substance.Evaluation_PriorityLists,
                    Evaluation_Ress = substance.Evaluation_Ress,
                    Evaluation_Ress_Energy = substance.Evaluation_Ress_Energy,
                    Evaluation_Ress_RawMaterial = substance.Evaluation_Ress_RawMaterial,
                    Evaluation_Ress_Water = substance.Evaluation_Ress_Water,
                    Evaluation_Substitution = substance.Evaluation_Substitution,
                    Evaluation_Substitution_Availability = substance.Evaluation_Substitution_Availability,
                    Evaluation_Substitution_Characteristics = substance.Evaluation_Substitution_Characteristics,
                    Evaluation_Substitution_Regulatory = substance.Evaluation_Substitution_Regulatory,
                    Expo_AmountConsumer = substance.Expo_AmountConsumer,
                    Expo_AmountEnvironmentFormulation = substance.Expo_AmountEnvironmentFormulation,
                    Expo_AmountEnvironmentProcessing = substance.Expo_AmountEnvironmentProcessing,
                    Expo_AmountEnvironmentProcessingConsumerProduct = substance.Expo_AmountEnvironmentProcessingConsumerProduct,
                    Expo_AmountEnvironmentUse = substance.Expo_AmountEnvironmentUse,
                    Expo_AmountEnvironmentUseEmissionReduction = substance.Expo_AmountEnvironmentUseEmissionReduction,
                    Expo_AmountWorkingPlace = substance.Expo_AmountWorkingPlace,
                    Expo_AmountWorkingPlaceFormulation = substance.Expo_AmountWorkingPlaceFormulation,
                    Expo_ConcentrationMixture = substance.Expo_ConcentrationMixture,
                    Expo_ConcentrationProduct = substance.Expo_ConcentrationProduct,
                    Expo_Dustiness = substance.Expo_Dustiness,
                    Expo_EnvironmentStabilityAir = substance.Expo_EnvironmentStabilityAir,
                    Expo_GasRelease = substance.Expo_GasRelease,
                    Expo_VapourPressure = substance.Expo_VapourPressure,
                    Expo_WaterSolubility = substance.Expo_WaterSolubility,
                    HH_Endokrin_Properties = substance.HH_Endokrin_Properties,
                    IsChanged = substance.IsChanged,
                    IsGas = substance.IsGas,
                    IsSolid = substance.IsSolid,
                    KyotoList = substance.KyotoList,
                    MontrealList = substance.MontrealList,
                    PBT = substance.PBT,
                    PopList = substance.PopList,
                    ReachAnnex17List = substance.ReachAnnex17List,
                    Ress_CultivationConcurrency = substance.Ress_CultivationConcurrency,
                    Ress_CultivationStandards = substance.Ress_CultivationStandards,
                    Ress_EnergyConsumption = substance.Ress_EnergyConsumption,
                    Ress_EnergyConsumption_Value = substance.Ress_EnergyConsumption_Value,
                    Ress_RawMaterial_Critical = substance.Ress_RawMaterial_Critical,
                    Ress_RawMaterial_SocialEcological = substance.Ress_RawMaterial_SocialEcological,
                    Ress_Renewable_Choice = substance.Ress_Renewable_Choice,
                    Ress_SignificantAreas = substance.Ress_SignificantAreas,
                    Ress_WaterConsumption = substance.Ress_WaterConsumption,
                    Ress_WaterConsumption_Value = substance.Ress_WaterConsumption_Value,
                    RoleId = substance.RoleId,
                    SinList = substance.SinList,
                    StrukturverwandtList = substance.StrukturverwandtList,
                    Substitution_Availability = substance.Substitution_Availability,
                    Substitution_ChemicalProperties = substance.Substitution_ChemicalProperties,
                    Substitution_ComplexityDispensability = substance.Substitution_ComplexityDispensability,
                    Substitution_ComplexityPurpose = substance.Substitution_ComplexityPurpose,
                    Substitution_ComplexityPurposeMixture = substance.Substitution_ComplexityPurposeMixture,
                    Substitution_Integration = substance.Substitution_Integration,
                    Substitution_NumberOfSubstances = substance.Substitution_NumberOfSubstances,
                    Substitution_Reason = substance.Substitution_Reason,
                    Substitution_Regulatory = substance.Substitution_Regulatory,
                    Substitution_Requirement = substance.Substitution_Requirement,
                    Substitution_Specific = substance.Substitution_Specific,
                    VPVB = substance.VPVB
                };

                foreach (var hphrase in substance.Substance_HPhrases)
                {
                    // A link whose HPhrase did not load adds a null entry to the list instead of
                    // being skipped.
                    item.HPhrases.Add(hphrase.HPhrase?.HSatz);
                }

                list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// Suppliers are handled one after another, in the order of the input list. The first
        /// exception stops the loop and fails the supplier stage in PostAsync.
        /// </summary>
        private async Task SaveSuppliers(Guid user, List<IcSupplier> suppliers)
        {
            foreach (var supplier in suppliers)
            {
                await CreateOrUpdateSupplier(user, supplier);
            }
        }

        /// <summary>
        /// The supplier name is the match key within the user. A match is updated in place;
        /// otherwise a new supplier is staged.
        /// </summary>
        private async Task CreateOrUpdateSupplier(Guid user, IcSupplier input)
        {
            var dbSupplier = await _context.Suppliers.Where(x => x.SupplierName == input.SupplierName && x.UserId == user).FirstOrDefaultAsync();

            if (dbSupplier == null) CreateSupplier(user, input);
            else UpdateSupplier(dbSupplier, user, input);
        }

        /// <summary>
        /// Only the three responsibility values are overwritten. The name, which is the key that
        /// found this row, stays as it is.
        /// </summary>
        private void UpdateSupplier(Supplier dbSupplier, Guid user, IcSupplier input)
        {
            dbSupplier.ResponsibilityWorker = input.ResponsibilityWorker;
            dbSupplier.ResponsibilitySocial = input.ResponsibilitySocial;
            dbSupplier.ResponsibilityEnvironment = input.ResponsibilityEnvironment;
            _logger.LogInformation($"Supplier {dbSupplier.SupplierName} updated");
        }

        /// <summary>
        /// Stages a new supplier for the user with the imported name and responsibility values. It
        /// is saved by PostAsync after the whole supplier list has been processed.
        /// </summary>
        private void CreateSupplier(Guid user, IcSupplier input)
        {
            var supplier = new Supplier
            {
                UserId = user,
                SupplierName = input.SupplierName,
                ResponsibilityEnvironment = input.ResponsibilityEnvironment,
                ResponsibilitySocial = input.ResponsibilitySocial,
                ResponsibilityWorker = input.ResponsibilityWorker
            };

            _context.Add(supplier);
            _logger.LogInformation($"Supplier {supplier.SupplierName} created");
        }

        /// <summary>
        /// Exports the user's suppliers by name with their three responsibility values and without
        /// Ids, in the form CreateOrUpdateSupplier matches on import.
        /// </summary>
        private async Task<List<IcSupplier>> GetSuppliers(Guid user)
        {
            var suppliers = await _context.Suppliers.Where(x => x.UserId == user).ToListAsync();

            List<IcSupplier> list = new List<IcSupplier>();

            foreach (var supplier in suppliers)
            {
                IcSupplier isupplier = new IcSupplier() { SupplierName = supplier.SupplierName, ResponsibilityEnvironment = supplier.ResponsibilityEnvironment, ResponsibilitySocial = supplier.ResponsibilitySocial, ResponsibilityWorker = supplier.ResponsibilityWorker };
                list.Add(isupplier);

            }

            return list;
        }

        /// <summary>
        /// Each mixture is matched and written in turn. The first mixture that throws stops the
        /// loop, and none of the staged mixtures are saved.
        /// </summary>
        private async Task SaveMixtures(Guid user, List<IcMixture> mixtures)
        {
            foreach (var mixture in mixtures)
            {
                await CreateOrUpdateMixture(user, mixture);
            }
        }

        /// <summary>
        /// MixtureSubstances are included so that UpdateMixtureSubstances can see the links that
        /// existed before this import and remove those no longer listed.
        /// </summary>
        private async Task CreateOrUpdateMixture(Guid user, IcMixture input)
        {
            var dbMixture = await _context.Mixtures.Include(x => x.MixtureSubstances).Where(x => x.MixtureName == input.MixtureName && x.UserId == user).FirstOrDefaultAsync();

            if (dbMixture != null) await UpdateMixture(dbMixture, user, input);
            else await CreateMixture(user, input);
        }

        /// <summary>
        /// For an existing mixture, this import changes only its substance links. The name and
        /// other mixture fields are left untouched.
        /// </summary>
        private async Task UpdateMixture(Mixture dbMixture, Guid user, IcMixture input)
        {
            dbMixture.MixtureSubstances = await UpdateMixtureSubstances(dbMixture, user, input);

            _logger.LogInformation($"Mixture {dbMixture.MixtureName} updated");
        }

        /// <summary>
        /// Brings an existing mixture's substance links in line with input.Substances, matching
        /// each entry by substance name within the user. Each listed substance must already be in
        /// the database, otherwise ArgumentException is thrown. Its concentrations are validated
        /// and then either copied onto the existing link or put on a new staged link. Links on the
        /// loaded mixture that were not reused are removed. The returned list becomes the mixture's
        /// new collection.
        /// </summary>
        private async Task<List<MixtureSubstance>> UpdateMixtureSubstances(Mixture dbMixture, Guid user, IcMixture input)
        {
            List<MixtureSubstance> dbSubstances = new List<MixtureSubstance>();

            // Liste durchgehen und neue Eintragen oder updaten
            foreach (var item in input.Substances)
            {
                var dbSubstance = await _context.Substances.Where(x => x.SubstanceName == item.SubstanceName && x.UserId == user).FirstOrDefaultAsync();

                if (dbSubstance == null)
                {
                    var message = $"Substance {item.SubstanceName} for user {user} not found";
                    _logger.LogError(message);
                    throw new ArgumentException(message);
                }

                // Validation
                validateConcentration(dbMixture, item);

                // Datan abgleichen
                var found = await _context.MixtureSubstances.Where(x => x.MixtureId == dbMixture.Id && x.SubstanceId == dbSubstance.Id).FirstOrDefaultAsync();

                // When the link was already loaded with the mixture, the query returns that same
                // tracked instance. This is why the Id comparison in the removal loop below finds
                // reused links in dbSubstances.
                if (found == null)
                {
                    var newSubstance = new MixtureSubstance() { MixtureId = dbMixture.Id, SubstanceId = dbSubstance.Id, Concentration = item.Concentration, ConcentrationMax = item.ConcentrationMax, ConcentrationMin = item.ConcentrationMin };
                    _context.Add(newSubstance);
                    dbSubstances.Add(newSubstance);
                }
                else
                {
                    found.Concentration = item.Concentration;
                    found.ConcentrationMax = item.ConcentrationMax;
                    found.ConcentrationMin = item.ConcentrationMin;
                    dbSubstances.Add(found);
                }
            }

            // Datenbanklist durchgehen und alte Löschen
            foreach (var item in dbMixture.MixtureSubstances)
            {
                // Matching by Id means only links whose substance is absent from the input are
                // removed. A link that was updated above is the same row and stays.
                var found = dbSubstances.Find(x => x.Id == item.Id);

                if (found == null)
                {
                    _context.Remove(item);
                }

            }

            return dbSubstances;

        }

        /// <summary>
        /// Accepts an entry when Min &lt;= Concentration &lt;= Max. A missing Min counts as 0, a
        /// missing Max as 100, and a missing Concentration counts as 100 against Min and as 0
        /// against Max. Example: Min 5, no Concentration, Max 30 gives 5 &lt;= 100 and 0 &lt;= 30,
        /// so it is accepted. Min 20, Concentration 10 fails because 20 &lt;= 10 is false.
        /// Concentration 120 with no Max fails because 120 &lt;= 100 is false. A failure is logged
        /// and thrown as ArgumentException.
        /// </summary>
        private void validateConcentration(Mixture mixture, IcSubstanceForMixture item)
        {
            if ((item.ConcentrationMin ?? 0) <= (item.Concentration ?? 100) && (item.Concentration ?? 0) <= (item.ConcentrationMax ?? 100)) return;

            var message = $"Substance {item.SubstanceName} for mixture {mixture.MixtureName} has invalid concentration bounds";
            _logger.LogError(message);
            throw new ArgumentException(message);
        }

        /// <summary>
        /// Stages a new mixture for the user and one link for each listed substance. Each substance
        /// is resolved by name and its concentrations are validated first. A missing substance or
        /// an invalid bound throws before PostAsync saves the mixture stage, so none of the
        /// mixtures staged in this request are written.
        /// </summary>
        private async Task CreateMixture(Guid user, IcMixture input)
        {
            var mixture = new Mixture { UserId = user, MixtureName = input.MixtureName };
            _context.Add(mixture);

            List<MixtureSubstance> dbSubstances = new List<MixtureSubstance>();
            foreach (var item in input.Substances)
            {
                var dbSubstance = await _context.Substances.Where(x => x.SubstanceName == item.SubstanceName && x.UserId == user).FirstOrDefaultAsync();

                if (dbSubstance == null)
                {
                    var message = $"Substance {item.SubstanceName} for user {user} not found";
                    _logger.LogError(message);
                    throw new ArgumentException(message);
                }

                // Validation
                validateConcentration(mixture, item);

                // The mixture was added to the context before this link is built. The link is also
                // kept in a list that becomes the mixture's MixtureSubstances collection once the
                // loop ends.
                var mixtureSubstance = new MixtureSubstance() { MixtureId = mixture.Id, SubstanceId = dbSubstance.Id, Concentration = item.Concentration, ConcentrationMax = item.ConcentrationMax, ConcentrationMin = item.ConcentrationMin };
                _context.Add(mixtureSubstance);
                dbSubstances.Add(mixtureSubstance);
            }

            mixture.MixtureSubstances = dbSubstances;

            _logger.LogInformation($"Mixture {mixture.MixtureName} created");
        }

        /// <summary>
        /// Exports each mixture with its substances listed by name and with their concentration
        /// values. ThenInclude loads the Substance entity that supplies each name.
        /// </summary>
        private async Task<List<IcMixture>> GetMixtures(Guid user)
        {
            var mixtures = await _context.Mixtures.Include(x => x.MixtureSubstances).ThenInclude(y => y.Substance).Where(x => x.UserId == user).ToListAsync();

            List<IcMixture> list = new List<IcMixture>();

            foreach (var mixture in mixtures)
            {
                var item = new IcMixture() { MixtureName = mixture.MixtureName, Substances = new List<IcSubstanceForMixture>() };

                foreach (var sub in mixture.MixtureSubstances)
                {
                    var substance = new IcSubstanceForMixture()
                    {
                        SubstanceName = sub.Substance.SubstanceName,
                        Concentration = sub.Concentration,
                        ConcentrationMax = sub.ConcentrationMax,
                        ConcentrationMin = sub.ConcentrationMin
                    };

                    item.Substances.Add(substance);
                }
                list.Add(item);
            }

            return list;

        }

        /// <summary>
        /// Rows whose SubstanceName is empty are skipped. Every other row becomes a new substance,
        /// one awaited call at a time.
        /// </summary>
        private async Task CreateSubstancesCSV(Guid user, List<IcSubstanceCSV> inputList)
        {
            foreach (var item in inputList)
            {
                if (item.SubstanceName.Length > 0)
                {
                    await CreateSubstanceCSV(user, item);
                }
            }
        }

        /// <summary>
        /// Converts one CSV row into a new Substance. Yes/no columns become booleans, vapour
        /// pressure and water solubility become category codes, and other numeric text becomes
        /// decimals. A supplier is found or staged by name, the biodegradability text picks a
        /// degradability code, and the H-statement text becomes links. A non-empty ErrorMessage
        /// marks the row by appending (imported) to the stored name.
        /// </summary>
        private async Task<Substance> CreateSubstanceCSV(Guid user, IcSubstanceCSV input)
        {
            // Solid and Inorganic are true only for a case-insensitive yes. Numbers may use a
            // decimal comma: a LogKoc of 2,5 becomes 2.5 and parses with the invariant culture.
            // Blank cells give null. Text that is still not a number makes Convert.ToDecimal throw
            // FormatException, which aborts the whole CSV import.
            var dbSubstance = new Substance()
            {
                UserId = user,
                SubstanceName = input.ErrorMessage.Length > 0 ? input.SubstanceName + " (imported)" : input.SubstanceName,
                CAS = input.CAS_Number,
                EC = input.EC_Number,
                IsSolid = input.Solid.ToUpper() == "YES" ? true : false,
                Env_IsAnorganic = input.Inorganic.ToUpper() == "YES" ? true : false,
                Expo_VapourPressure = VaporPressureCategoryNumber(input.VaporPressure_kPa),
                Expo_WaterSolubility = WaterSolubilityCategoryNumber(input.WaterSolubility_mg_l),
                Env_Mobility_LogKoc = string.IsNullOrWhiteSpace(input.LogKoc) ? null : Convert.ToDecimal(input.LogKoc.Trim().Replace(",", "."), CultureInfo.InvariantCulture),
                Env_Aquatox_Acute_Value = string.IsNullOrWhiteSpace(input.AquaticToxicity_mg_l) ? null : Convert.ToDecimal(input.AquaticToxicity_mg_l.Trim().Replace(",", "."), CultureInfo.InvariantCulture),
                Env_Aquatox_Chronic_Value = string.IsNullOrWhiteSpace(input.ChronicAquaticToxicity_mg_l) ? null : Convert.ToDecimal(input.ChronicAquaticToxicity_mg_l.Trim().Replace(",", "."), CultureInfo.InvariantCulture),
                Env_PBT_LogKow_Value = string.IsNullOrWhiteSpace(input.LogKow) ? null : Convert.ToDecimal(input.LogKow.Trim().Replace(",", "."), CultureInfo.InvariantCulture),
                Env_LongRangeTransport_Halflife_Value = string.IsNullOrWhiteSpace(input.HalfLifeAir_days) ? null : Convert.ToDecimal(input.HalfLifeAir_days.Trim().Replace(",", "."), CultureInfo.InvariantCulture),
                Env_PBT_BCF_Value = string.IsNullOrWhiteSpace(input.BCF) ? null : Convert.ToDecimal(input.BCF.Trim().Replace(",", "."), CultureInfo.InvariantCulture),
            };

            // An empty supplier name leaves SupplierId unset. Guid.Empty from GetOrAddsupplier
            // signals a failed lookup and also leaves it unset.
            if (input.SupplierName.Length > 0)
            {
                var id = await GetOrAddsupplier(user, input.SupplierName);
                if (id != Guid.Empty) dbSubstance.SupplierId = id;
            }

            // The text is lowercased and compared exactly, so extra spaces or any other wording
            // fall to the default code.
            switch (input.Biodegradability_tests.ToLower())
            {
                case "ready biodegradable":
                    dbSubstance.Env_PBT_Degradability = 305002;
                    break;
                case "inherently biodegradable":
                    dbSubstance.Env_PBT_Degradability = 305003;
                    break;
                case "not biodegradable":
                    dbSubstance.Env_PBT_Degradability = 305004;
                    break;
                case "not relevant":
                    dbSubstance.Env_PBT_Degradability = 305005;
                    break;
                default:
                    dbSubstance.Env_PBT_Degradability = 305001;
                    break;
            }

            // AddHPhrases attaches its links to the substance's list before the substance itself
            // is staged with Add.
            await AddHPhrases(input.H_Statements, dbSubstance);

            _context.Add(dbSubstance);
            _logger.LogInformation($"Substance {dbSubstance.SubstanceName} created");

            return dbSubstance;
        }

        /// <summary>
        /// Looks first in Suppliers.Local, which also holds suppliers staged earlier in this same
        /// request, and then in the database, comparing trimmed names. Unsaved suppliers are
        /// invisible to the database query. Checking Local first therefore keeps a CSV with many
        /// rows for one new supplier from staging that supplier once per row. A new supplier keeps
        /// the untrimmed name. Any exception is logged and turned into Guid.Empty.
        /// </summary>
        private async Task<Guid> GetOrAddsupplier(Guid user, string supplierName)
        {
            try
            {
                var supplier = _context.Suppliers.Local.FirstOrDefault(x => x.UserId == user && x.SupplierName.Trim() == supplierName.Trim()) ?? await _context.Suppliers.Where(x => x.UserId == user && x.SupplierName.Trim() == supplierName.Trim()).FirstOrDefaultAsync();
                if (supplier == null)
                {
                    var newSupplier = new Supplier() { SupplierName = supplierName, UserId = user };
                    _context.Add(newSupplier);
                    return newSupplier.Id;
                }

                return supplier.Id;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex.Message);
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Maps the vapour pressure text to a category code by thresholds. Values above 50, above
        /// 0.5, above 0.1, above 0.0005, above 0, and exactly 0 each get their own code. Empty,
        /// unparsable or negative input gives the fallback code returned first. Examples: 0,3
        /// becomes 0.3, which is above 0.1 but not above 0.5, giving 401005. 0.05 is above 0.0005
        /// but not above 0.1, giving 401006. 10 gives 401003.
        /// </summary>
        private int VaporPressureCategoryNumber(string stringValue)
        {
            if (stringValue.Length == 0) return 401001;

            stringValue = stringValue.Trim().Replace(",", ".");

            // TryParse only checks that the text is a number. The value is then read again with
            // Convert.ToDecimal under the same invariant culture.
            var test = decimal.TryParse(stringValue, CultureInfo.InvariantCulture, out decimal value);
            if (!test) return 401001;

            decimal vaporPressure = Convert.ToDecimal(stringValue, CultureInfo.InvariantCulture);

            if (vaporPressure > 5e-4M)
            {
                if (vaporPressure > 5e-1M)
                {
                    if (vaporPressure > 50) return 401002;
                    return 401003;
                }
                else
                {
                    if (vaporPressure > 0.1M) return 401005;
                    return 401006;
                }
            }
            else
            {
                if (vaporPressure > 0) return 401007;
                if (vaporPressure == 0) return 401008;
            }
            return 401001;
        }

        /// <summary>
        /// Maps the water solubility text to a category code. Values from 0.001 upward split at
        /// above 1000, above 10, and the rest. Values below 0.001 split into above 0 and exactly 0.
        /// Empty, unparsable or negative input gives the fallback code. The lower boundary is
        /// inclusive, so 0.001 itself gives 403004. Examples: 500 gives 403003, and 0,0005 becomes
        /// 0.0005, giving 403005.
        /// </summary>
        private int WaterSolubilityCategoryNumber(string stringValue)
        {
            if (stringValue.Length == 0) return 403001;

            stringValue = stringValue.Trim().Replace(",", ".");

            var test = decimal.TryParse(stringValue, CultureInfo.InvariantCulture, out decimal value);
            if (!test) return 403001;

            decimal waterSolubility = Convert.ToDecimal(stringValue, CultureInfo.InvariantCulture);

            if (waterSolubility >= 1e-3M)
            {
                if (waterSolubility > 1000) return 403002;
                if (waterSolubility > 10) return 403003;
                return 403004;
            }
            else
            {
                if (waterSolubility > 0) return 403005;
                if (waterSolubility == 0) return 403006;
            }

            return 403001;
        }

        /// <summary>
        /// Replaces the substance's H-phrase list with links parsed from the H-statement text,
        /// split on single spaces after question marks are removed. Tokens of two characters or
        /// fewer are ignored. Each longer token links to the first loaded HPhrase whose Id contains
        /// the token with H removed, or the token in upper case; a token matching nothing is
        /// dropped. Any exception is only logged, so the caller still stages the substance with
        /// whatever links were attached before the failure.
        /// </summary>
        private async Task AddHPhrases(string HPhrases, Substance dbSubstance)
        {
            try
            {
                dbSubstance.Substance_HPhrases = new List<Substance_HPhrase>();

                // All HPhrases are loaded once, so the token matching below runs in memory and not
                // as one query per token.
                var hPhraseList = await _context.HPhrases.ToListAsync();

                HPhrases = HPhrases.Replace("?", "");
                var words = HPhrases.Split(' ');

                if (hPhraseList != null)
                {
                    foreach (var word in words)
                    {
                        if (word.Length > 2)
                        {
                            // For H315 the first test searches for 315. For h315, Replace leaves
                            // the text unchanged because it is case-sensitive, so only the
                            // upper-case form H315 can match.
                            var HPhrase = hPhraseList.Where(x => x.Id.Contains(word.Replace("H", "")) || x.Id.Contains(word.ToUpper())).FirstOrDefault();

                            if (HPhrase != null)
                            {
                                var shp = new Substance_HPhrase() { SubstanceId = dbSubstance.Id, HPhraseId = HPhrase.Id };
                                _context.Add(shp);
                                dbSubstance.Substance_HPhrases.Add(shp);
                            }
                        }
                    }
                }

                // For each of the series 200, 300 and 400 that has no link yet, a link to a fixed
                // HPhrase Id is staged, so the substance ends up with at least one link in every
                // series.
                if (!dbSubstance.Substance_HPhrases.Any(x => x.HPhrase.Serie == "200"))
                {
                    var shp = new Substance_HPhrase() { SubstanceId = dbSubstance.Id, HPhraseId = "1" };
                    _context.Add(shp);
                    dbSubstance.Substance_HPhrases.Add(shp);
                }

                if (!dbSubstance.Substance_HPhrases.Any(x => x.HPhrase.Serie == "300"))
                {
                    var shp = new Substance_HPhrase() { SubstanceId = dbSubstance.Id, HPhraseId = "2" };
                    _context.Add(shp);
                    dbSubstance.Substance_HPhrases.Add(shp);
                }

                if (!dbSubstance.Substance_HPhrases.Any(x => x.HPhrase.Serie == "400"))
                {
                    var shp = new Substance_HPhrase() { SubstanceId = dbSubstance.Id, HPhraseId = "3" };
                    _context.Add(shp);
                    dbSubstance.Substance_HPhrases.Add(shp);
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex.Message);
            }
        }
    }
}
