/*
 * Serves HTTP endpoints that list, fetch, create or update, and delete use-case records held in
 * the injected ChemSelectContext. The two list actions query the UseCases set and return results
 * sorted by name, and the single-record action returns 404 when no record matches. PUT works as an
 * upsert: it updates a record whose Id matches the body's Id, or inserts a new record built from
 * the same view-model fields. Every action works through the one context held by the controller,
 * and changes reach the store only when SaveChanges or SaveChangesAsync is called. No call order
 * is needed between the actions.
 */
using ChemSelectAPI.Database;
using ChemSelectLib.DbModel;
using ChemSelectLib.ViewModel;
using Microsoft.AspNetCore.Mvc;

namespace ChemSelectAPI.Controllers;

/// <summary>
/// The [controller] token resolves to the class name minus the Controller suffix, so every route
/// here starts with api/v1/UseCase. [ApiController] makes the PUT body bind from JSON and rejects
/// invalid model state with a 400 before the action runs.
/// </summary>
[Route("api/v1/[controller]")]
[ApiController]
public class UseCaseController : Controller
{
    /// <summary>
    /// All five actions read and write use cases through this context. Edits to entities loaded
    /// from it stay pending until a save call is made.
    /// </summary>
    private readonly ChemSelectContext _context;
    private readonly ILogger<UseCaseController> _logger;

    /// <summary>
    /// Both arguments are supplied by dependency injection when a request reaches this controller.
    /// </summary>
    public UseCaseController(ChemSelectContext context, ILogger<UseCaseController> logger)
    {
        _context = context;
        _logger = logger;
    }

    // GET: api/<UseCaseController>
    [HttpGet]
    public ActionResult<IEnumerable<UseCase>> GetUseCase()
    {
        // The set is checked for null before it is queried. When it is null, the caller gets an
        // empty list instead of an error.
        var useCases = _context.UseCases;
        if (useCases != null){
            // Sorting by UseCaseName and calling ToList runs the query here, so the response holds
            // a fixed list. For example, records named "Zinc" and "Acetone" come back as Acetone,
            // then Zinc.
            return useCases.OrderBy(x => x.UseCaseName).ToList();
        }
        else{
            // This branch gives the same empty JSON array a caller would see from an empty table.
            return new List<UseCase>();
        }
    }
    // GET: api/<UseCaseController>/User/5
    [HttpGet("User/{userId}")]
    public ActionResult<IEnumerable<UseCase>> GetUseCaseByUser(string userId)
    {
		// The Guid constructor throws FormatException for text that is not a GUID, such as "abc".
		// Nothing here catches it, so a malformed userId ends the request with an unhandled
		// exception instead of an empty list.
		var uId = new Guid(userId);
		// A userId equal to Guid.Empty returns an empty list at once, without querying the set.
		if(uId == Guid.Empty)
			return new List<UseCase>();
	    // Only records whose UserId equals the parsed id are kept. Nothing is read from the store
	    // until ToList runs below.
	    var useCases = _context.UseCases.Where(x => x.UserId == uId);
        if (useCases != null){
            // The result uses the same name ordering as GetUseCase, so both list endpoints return
            // matching records in the same order.
            return useCases.OrderBy(x => x.UseCaseName).ToList();
        }
        else{
            return new List<UseCase>();
        }
    }


    // GET api/<UseCaseController>/5
    [HttpGet("{id}")]
    public ActionResult<UseCase> Get(string id)
    {
        // Looks up one record by its primary Id. It returns the entity itself, not a view model.
        var useCases = _context.UseCases;
        Guid rsId = Guid.NewGuid();
        if (useCases != null)
        {
            // The route text is parsed only after the set is found to be non-null. A malformed id
            // throws FormatException here and is not turned into a 404.
            rsId = new Guid(id);
		    // FirstOrDefault returns null when no record has this Id, and that null falls through
		    // to the NotFound result below.
		    var us = useCases.FirstOrDefault(x=>x.Id == rsId);
            if (us != null)
            {
                // The entity converts implicitly to ActionResult<UseCase>, which gives a 200
                // response with the record as the body.
                return us;
            }
        }

        // Both a missing set and an unknown Id end here with 404.
        return NotFound();
    }

    // PUT api/<UseCaseController>/5
    [HttpPut("{id}")]
    public async Task Put(string id, [FromBody] UseCaseViewModel content)
    {
        // When the body is null, nothing is read or saved, and the action completes with an empty
        // response.
        if (content != null)
        {
            var useCases = _context.UseCases;
            if (useCases != null)
            {
                // The record is matched by the Id inside the body. The id route segment is not
                // read anywhere in this method, so the body decides which record is updated or
                // created.
                var useCase = useCases.FirstOrDefault(x => x.Id == content.Id);
                if (useCase != null)
                {
					// Update path: every field except Id is copied from the view model onto the
					// tracked entity, including UserId, so a PUT can move a record to another
					// user. Each field takes whatever the bound view model holds. A body that
					// leaves a property out therefore overwrites the stored value instead of
					// keeping it.
					useCase.UseCaseName = content.UseCaseName;			
					useCase.UserId = content.UserId;			
					useCase.Expo_Formulation = content.Expo_Formulation;	
					useCase.Expo_Processing = content.Expo_Processing;
					useCase.Expo_Relevance_1_Formulation = content.Expo_Relevance_1_Formulation;
					useCase.Expo_Relevance_21_Details = content.Expo_Relevance_21_Details;
					useCase.Expo_Relevance_22_Details = content.Expo_Relevance_22_Details;
					useCase.Expo_Relevance_2_IsProcessAid = content.Expo_Relevance_2_IsProcessAid;
					useCase.Expo_Relevance_CommercialConsumer = content.Expo_Relevance_CommercialConsumer;
					useCase.Expo_Relevance_NoProcessing = content.Expo_Relevance_NoProcessing;
					useCase.Expo_Service = content.Expo_Service;
					useCase.Expo_Use = content.Expo_Use;
					useCase.Expo_UseIntegration = content.Expo_UseIntegration;
					useCase.Expo_Waste = content.Expo_Waste;
					useCase.Expo_Worker_Formulation_Aerosol = content.Expo_Worker_Formulation_Aerosol;
					useCase.Expo_Worker_Formulation_ClosedProcess = content.Expo_Worker_Formulation_ClosedProcess;
					useCase.Expo_Worker_Formulation_Manual = content.Expo_Worker_Formulation_Manual;
					useCase.Expo_Worker_Formulation_Mechanical = content.Expo_Worker_Formulation_Mechanical;
					useCase.Expo_Worker_Formulation_Temperature = content.Expo_Worker_Formulation_Temperature;
					useCase.Expo_Worker_Laboratory = content.Expo_Worker_Laboratory;
					useCase.Expo_Worker_UsageWithIntegration_Aerosol = content.Expo_Worker_UsageWithIntegration_Aerosol;
					useCase.Expo_Worker_UsageWithIntegration_ClosedProcess = content.Expo_Worker_UsageWithIntegration_ClosedProcess;
					useCase.Expo_Worker_UsageWithIntegration_Manual = content.Expo_Worker_UsageWithIntegration_Manual;
					useCase.Expo_Worker_UsageWithIntegration_Mechanical = content.Expo_Worker_UsageWithIntegration_Mechanical;
					useCase.Expo_Worker_UsageWithIntegration_Temperature = content.Expo_Worker_UsageWithIntegration_Temperature;
					useCase.Expo_Worker_Usage_Aerosol = content.Expo_Worker_Usage_Aerosol;
					useCase.Expo_Worker_Usage_ClosedProcess = content.Expo_Worker_Usage_ClosedProcess;
					useCase.Expo_Worker_Usage_Manual = content.Expo_Worker_Usage_Manual;
					useCase.Expo_Worker_Usage_Mechanical = content.Expo_Worker_Usage_Mechanical;
					useCase.Expo_Worker_Usage_Temperature = content.Expo_Worker_Usage_Temperature;				
					useCase.Expo_Worker_Processing_ClosedProcess = content.Expo_Worker_Processing_ClosedProcess;
					useCase.Expo_Worker_Processing_Aerosol = content.Expo_Worker_Processing_Aerosol;
					useCase.Expo_Worker_Processing_Manual = content.Expo_Worker_Processing_Manual;
					useCase.Expo_Worker_Processing_Mechanical = content.Expo_Worker_Processing_Mechanical;
					useCase.Expo_Worker_Processing_Temperature = content.Expo_Worker_Processing_Temperature;
					useCase.Expo_Worker_Service_UseAsConsumer = content.Expo_Worker_Service_UseAsConsumer;
					useCase.Expo_Worker_Service_Szenario = content.Expo_Worker_Service_Szenario;
					useCase.Expo_Worker_Waste_ClosedProcess = content.Expo_Worker_Waste_ClosedProcess;
					useCase.Expo_Worker_Waste_Aerosol = content.Expo_Worker_Waste_Aerosol;
					useCase.Expo_Worker_Waste_Manual = content.Expo_Worker_Waste_Manual;
					useCase.Expo_Worker_Waste_Mechanical = content.Expo_Worker_Waste_Mechanical;
					useCase.Expo_Worker_Waste_Temperature = content.Expo_Worker_Waste_Temperature;
					useCase.Expo_AmountConsumer = content.Expo_AmountConsumer;
					useCase.Expo_WorkerFrequencyOfUsage = content.Expo_WorkerFrequencyOfUsage;
					useCase.Expo_AmountReachRegistration = content.Expo_AmountReachRegistration;
					useCase.Expo_AmountWorkingPlace = content.Expo_AmountWorkingPlace;
					useCase.Expo_AmountWorkingPlaceFormulation = content.Expo_AmountWorkingPlaceFormulation;
					useCase.Expo_ConsumerFrequencyOfUsage = content.Expo_ConsumerFrequencyOfUsage;
					useCase.Expo_Consumer_Service_Properties = content.Expo_Consumer_Service_Properties;
					useCase.Expo_Consumer_UsageWithIntegration_Properties = content.Expo_Consumer_UsageWithIntegration_Properties;
					useCase.Expo_EnvironmentStabilityAir = content.Expo_EnvironmentStabilityAir;
					useCase.Expo_AmountEnvironmentFormulation = content.Expo_AmountEnvironmentFormulation;
					useCase.Expo_AmountEnvironmentUse = content.Expo_AmountEnvironmentUse;
					useCase.Expo_AmountEnvironmentProcessing = content.Expo_AmountEnvironmentProcessing;
					useCase.Expo_Env_1900_Professional = content.Expo_Env_1900_Professional;
					useCase.Expo_Env_1910_Water = content.Expo_Env_1910_Water;
					useCase.Expo_Env_1920_Water = content.Expo_Env_1920_Water;
					useCase.Expo_Env_2000_Environment = content.Expo_Env_2000_Environment;
					useCase.Expo_Env_2010_WasteWater = content.Expo_Env_2010_WasteWater;
					useCase.Expo_Env_2011_ReleaseAir = content.Expo_Env_2011_ReleaseAir;
					useCase.Expo_Env_2020_Environment = content.Expo_Env_2020_Environment;
					useCase.Expo_Env_2030_ProfessionalUser = content.Expo_Env_2030_ProfessionalUser;
					useCase.Expo_Env_2040_Water = content.Expo_Env_2040_Water;
					useCase.Expo_Env_2050_ClosedProcess = content.Expo_Env_2050_ClosedProcess;
					useCase.Expo_Env_2060_Water = content.Expo_Env_2060_Water;
					useCase.Expo_Env_2070_ClosedProcess = content.Expo_Env_2070_ClosedProcess;
					useCase.Expo_Env_3002_Consumer = content.Expo_Env_3002_Consumer;
					useCase.Expo_Env_3010_Inside = content.Expo_Env_3010_Inside;
					useCase.Expo_Env_3020_Water = content.Expo_Env_3020_Water;
					useCase.Expo_Env_3025_WasteWater = content.Expo_Env_3025_WasteWater;
					useCase.Expo_Env_3030_Environment = content.Expo_Env_3030_Environment;
					useCase.Expo_Env_3040_ProfessionalUser = content.Expo_Env_3040_ProfessionalUser;
					useCase.Expo_Env_3050_Water = content.Expo_Env_3050_Water;
					useCase.Expo_Env_3060_ClosedProcess = content.Expo_Env_3060_ClosedProcess;
					useCase.Expo_Env_3070_Temperature = content.Expo_Env_3070_Temperature;
					useCase.Expo_Env_3080_Water = content.Expo_Env_3080_Water;
					useCase.Expo_Env_3090_ClosedProcess = content.Expo_Env_3090_ClosedProcess;
					useCase.Expo_Env_3100_Temperature = content.Expo_Env_3100_Temperature;
					useCase.Expo_Env_4002_ProfessionalUse = content.Expo_Env_4002_ProfessionalUse;
					useCase.Expo_Env_4010_Water = content.Expo_Env_4010_Water;
					useCase.Expo_Env_4020_Temperature = content.Expo_Env_4020_Temperature;
					useCase.Expo_Env_4030_Water = content.Expo_Env_4030_Water;
					useCase.Expo_Env_4040_ClosedProcess = content.Expo_Env_4040_ClosedProcess;
					useCase.Expo_Env_4050_DustTemperature = content.Expo_Env_4050_DustTemperature;
					useCase.Expo_Env_5002_Environment = content.Expo_Env_5002_Environment;
					useCase.Expo_Env_5010_Interior = content.Expo_Env_5010_Interior;
					useCase.Expo_Env_5020_Bound = content.Expo_Env_5020_Bound;
					useCase.Expo_Env_5030_WaterIntensive = content.Expo_Env_5030_WaterIntensive;
					useCase.Expo_Env_5040_WaterTemporarily = content.Expo_Env_5040_WaterTemporarily;
					useCase.Expo_Env_5050_Bound = content.Expo_Env_5050_Bound;
					useCase.Expo_Env_5060_WaterIntensive = content.Expo_Env_5060_WaterIntensive;
					useCase.Expo_Env_6002_Reuse = content.Expo_Env_6002_Reuse;
					useCase.Expo_Env_6010_DangerousWaste = content.Expo_Env_6010_DangerousWaste;
					useCase.Expo_Env_6020_Recycling = content.Expo_Env_6020_Recycling;
					useCase.Expo_Env_6030_DisposalChannel = content.Expo_Env_6030_DisposalChannel;
					useCase.Expo_Env_6040_Paper = content.Expo_Env_6040_Paper;
					useCase.Expo_Env_6050_GlasMetal = content.Expo_Env_6050_GlasMetal;
					
					// Saving here writes the field changes the context tracked on the loaded
					// entity. The return that follows keeps control from reaching the insert path
					// below.
					await _context.SaveChangesAsync();
                    return;
                }
            }
            // Insert path, reached when no record has content.Id or when the set is null. The new
            // record keeps the Id sent by the client. For example, a first PUT with an unknown Id
            // creates the record, and a second PUT with the same Id updates it through the branch
            // above. This initializer repeats the property list of the update branch, so a new
            // property must be added in both places to be saved on create and on update.
            var newUC = new UseCase{
				Id = content.Id,
				UseCaseName = content.UseCaseName,
				UserId = content.UserId,
				Expo_Formulation = content.Expo_Formulation,
				Expo_Processing = content.Expo_Processing,
				Expo_Relevance_1_Formulation = content.Expo_Relevance_1_Formulation,
				Expo_Relevance_21_Details = content.Expo_Relevance_21_Details,
				Expo_Relevance_22_Details = content.Expo_Relevance_22_Details,
				Expo_Relevance_2_IsProcessAid = content.Expo_Relevance_2_IsProcessAid,
				Expo_Relevance_CommercialConsumer = content.Expo_Relevance_CommercialConsumer,
				Expo_Relevance_NoProcessing = content.Expo_Relevance_NoProcessing,
				Expo_Service = content.Expo_Service,
				Expo_Use = content.Expo_Use,
				Expo_UseIntegration = content.Expo_UseIntegration,
				Expo_Waste = content.Expo_Waste,
				Expo_Worker_Formulation_Aerosol = content.Expo_Worker_Formulation_Aerosol,
				Expo_Worker_Formulation_ClosedProcess = content.Expo_Worker_Formulation_ClosedProcess,
				Expo_Worker_Formulation_Manual = content.Expo_Worker_Formulation_Manual,
				Expo_Worker_Formulation_Mechanical = content.Expo_Worker_Formulation_Mechanical,
				Expo_Worker_Formulation_Temperature = content.Expo_Worker_Formulation_Temperature,
				Expo_Worker_Laboratory = content.Expo_Worker_Laboratory,
				Expo_Worker_UsageWithIntegration_Aerosol = content.Expo_Worker_UsageWithIntegration_Aerosol,
				Expo_Worker_UsageWithIntegration_ClosedProcess = content.Expo_Worker_UsageWithIntegration_ClosedProcess,
				Expo_Worker_UsageWithIntegration_Manual = content.Expo_Worker_UsageWithIntegration_Manual,
				Expo_Worker_UsageWithIntegration_Mechanical = content.Expo_Worker_UsageWithIntegration_Mechanical,
				Expo_Worker_UsageWithIntegration_Temperature = content.Expo_Worker_UsageWithIntegration_Temperature,							
				Expo_Worker_Usage_Aerosol = content.Expo_Worker_Usage_Aerosol,
				Expo_Worker_Usage_ClosedProcess = content.Expo_Worker_Usage_ClosedProcess,
				Expo_Worker_Usage_Manual = content.Expo_Worker_Usage_Manual,
				Expo_Worker_Usage_Mechanical = content.Expo_Worker_Usage_Mechanical,
				Expo_Worker_Usage_Temperature = content.Expo_Worker_Usage_Temperature,							
				Expo_Worker_Processing_Aerosol = content.Expo_Worker_Processing_Aerosol,
				Expo_Worker_Processing_ClosedProcess = content.Expo_Worker_Processing_ClosedProcess,
				Expo_Worker_Processing_Manual = content.Expo_Worker_Processing_Manual,
				Expo_Worker_Processing_Mechanical = content.Expo_Worker_Processing_Mechanical,
				Expo_Worker_Processing_Temperature = content.Expo_Worker_Processing_Temperature,
				Expo_Worker_Service_UseAsConsumer = content.Expo_Worker_Service_UseAsConsumer,
				Expo_Worker_Service_Szenario = content.Expo_Worker_Service_Szenario,
				Expo_Worker_Waste_ClosedProcess = content.Expo_Worker_Waste_ClosedProcess,
				Expo_Worker_Waste_Aerosol = content.Expo_Worker_Waste_Aerosol,
				Expo_Worker_Waste_Manual = content.Expo_Worker_Waste_Manual,
				Expo_Worker_Waste_Mechanical = content.Expo_Worker_Waste_Mechanical,
				Expo_Worker_Waste_Temperature = content.Expo_Worker_Waste_Temperature,
				Expo_WorkerFrequencyOfUsage = content.Expo_WorkerFrequencyOfUsage,
				Expo_AmountConsumer = content.Expo_AmountConsumer,
				Expo_AmountReachRegistration = content.Expo_AmountReachRegistration,
				Expo_AmountWorkingPlace = content.Expo_AmountWorkingPlace,
				Expo_AmountWorkingPlaceFormulation = content.Expo_AmountWorkingPlaceFormulation,
				Expo_ConsumerFrequencyOfUsage = content.Expo_ConsumerFrequencyOfUsage,
				Expo_Consumer_Service_Properties = content.Expo_Consumer_Service_Properties,
				Expo_Consumer_UsageWithIntegration_Properties = content.Expo_Consumer_UsageWithIntegration_Properties,
				Expo_EnvironmentStabilityAir = content.Expo_EnvironmentStabilityAir,
				Expo_AmountEnvironmentFormulation = content.Expo_AmountEnvironmentFormulation,
				Expo_AmountEnvironmentProcessing = content.Expo_AmountEnvironmentProcessing,
				Expo_AmountEnvironmentUse = content.Expo_AmountEnvironmentUse,
				Expo_Env_1900_Professional = content.Expo_Env_1900_Professional,
				Expo_Env_1910_Water = content.Expo_Env_1910_Water,
				Expo_Env_1920_Water = content.Expo_Env_1920_Water,
				Expo_Env_2000_Environment = content.Expo_Env_2000_Environment,
				Expo_Env_2010_WasteWater = content.Expo_Env_2010_WasteWater,
				Expo_Env_2011_ReleaseAir = content.Expo_Env_2011_ReleaseAir,
				Expo_Env_2020_Environment = content.Expo_Env_2020_Environment,
				Expo_Env_2030_ProfessionalUser = content.Expo_Env_2030_ProfessionalUser,
				Expo_Env_2040_Water = content.Expo_Env_2040_Water,
				Expo_Env_2050_ClosedProcess = content.Expo_Env_2050_ClosedProcess,
				Expo_Env_2060_Water = content.Expo_Env_2060_Water,
				Expo_Env_2070_ClosedProcess = content.Expo_Env_2070_ClosedProcess,
				Expo_Env_3002_Consumer = content.Expo_Env_3002_Consumer,
				Expo_Env_3010_Inside = content.Expo_Env_3010_Inside,
				Expo_Env_3020_Water = content.Expo_Env_3020_Water,
				Expo_Env_3025_WasteWater = content.Expo_Env_3025_WasteWater,
				Expo_Env_3030_Environment = content.Expo_Env_3030_Environment,
				Expo_Env_3040_ProfessionalUser = content.Expo_Env_3040_ProfessionalUser,
				Expo_Env_3050_Water = content.Expo_Env_3050_Water,
				Expo_Env_3060_ClosedProcess = content.Expo_Env_3060_ClosedProcess,
				Expo_Env_3070_Temperature = content.Expo_Env_3070_Temperature,
				Expo_Env_3080_Water = content.Expo_Env_3080_Water,
				Expo_Env_3090_ClosedProcess = content.Expo_Env_3090_ClosedProcess,
				Expo_Env_3100_Temperature = content.Expo_Env_3100_Temperature,
				Expo_Env_4002_ProfessionalUse = content.Expo_Env_4002_ProfessionalUse,
				Expo_Env_4010_Water = content.Expo_Env_4010_Water,
				Expo_Env_4020_Temperature = content.Expo_Env_4020_Temperature,
				Expo_Env_4030_Water = content.Expo_Env_4030_Water,
				Expo_Env_4040_ClosedProcess = content.Expo_Env_4040_ClosedProcess,
				Expo_Env_4050_DustTemperature = content.Expo_Env_4050_DustTemperature,
				Expo_Env_5002_Environment = content.Expo_Env_5002_Environment,
				Expo_Env_5010_Interior = content.Expo_Env_5010_Interior,
				Expo_Env_5020_Bound = content.Expo_Env_5020_Bound,
				Expo_Env_5030_WaterIntensive = content.Expo_Env_5030_WaterIntensive,
				Expo_Env_5040_WaterTemporarily = content.Expo_Env_5040_WaterTemporarily,
				Expo_Env_5050_Bound = content.Expo_Env_5050_Bound,
				Expo_Env_5060_WaterIntensive = content.Expo_Env_5060_WaterIntensive,
				Expo_Env_6002_Reuse = content.Expo_Env_6002_Reuse,
				Expo_Env_6010_DangerousWaste = content.Expo_Env_6010_DangerousWaste,
				Expo_Env_6020_Recycling = content.Expo_Env_6020_Recycling,
				Expo_Env_6030_DisposalChannel = content.Expo_Env_6030_DisposalChannel,
				Expo_Env_6040_Paper = content.Expo_Env_6040_Paper,
				Expo_Env_6050_GlasMetal = content.Expo_Env_6050_GlasMetal,
			};
            // Add only marks the entity for insertion. The row is written by the SaveChangesAsync
            // call that follows.
            _context.Add(newUC);
            await _context.SaveChangesAsync();
        }
    }

    // DELETE api/<UseCaseController>/5
    [HttpDelete("{id}")]
    public void Delete(string id)
    {
        // As in Get, a malformed id throws FormatException here before any lookup takes place.
        var rsId = new Guid(id);
        // The null-conditional operator yields null when the set itself is null, so a missing set
        // and an unknown Id both skip the removal.
        var useCase = _context.UseCases?.Where(x => x.Id == rsId).FirstOrDefault();
        // The action returns void, so the caller gets the same empty response whether or not a
        // record was deleted.
        if (useCase != null)
        {
            // Remove marks the tracked entity for deletion. The synchronous SaveChanges on the
            // next line writes it, unlike the awaited save used in Put.
            _context.Remove(useCase);
            _context.SaveChanges();
        }
    }
}
