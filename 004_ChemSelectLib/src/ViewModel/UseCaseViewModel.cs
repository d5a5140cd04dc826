/*
 * Holds the editable data of one use case. This is an identifier pair, a validated name, and many
 * exposure settings: boolean relevance and stage switches, nullable integer worker and consumer
 * ratings, amount and property levels that start at -1, and tri-state environment flags. It has no
 * logic of its own, and the only validation comes from the attributes on the name. Related
 * ExpositionResultViewModel entries travel with it in a list that starts empty.
 */
using System.ComponentModel.DataAnnotations;

namespace ChemSelectLib.ViewModel
{
    /// <summary>
    /// Class for data of a use case and its exposition settings
    /// </summary>
    public class UseCaseViewModel
    {
        /// <summary>
        /// Plain Guids with no attributes or initialisers, so both start as Guid.Empty until
        /// assigned.
        /// </summary>
        public Guid Id { get; set; }
        public Guid UserId { get; set; }

        /// <summary>
        /// By default, Required rejects null, empty and whitespace-only text, so the String.Empty
        /// start value fails validation until a name is entered. StringLength adds an upper bound:
        /// a 500-character name passes, and a 501-character name fails with the given message.
        /// </summary>
        [Required]
        [StringLength(500, ErrorMessage = "Length cannot be more than 500!")]
        public string UseCaseName { get; set; } = String.Empty;

        /// <summary>
        /// Plain bools default to false, so each switch in this group and in the stage group below
        /// starts off and cannot express "not answered".
        /// </summary>
        public bool Expo_Relevance_1_Formulation { get; set; }
        public bool Expo_Relevance_2_IsProcessAid { get; set; }
        public bool Expo_Relevance_NoProcessing { get; set; }
        /// <summary>
        /// Nullable but initialised to 0, so a new instance holds 0 here and holds null only if
        /// null is assigned later.
        /// </summary>
        public int? Expo_Relevance_21_Details { get; set; } = 0;
        public int? Expo_Relevance_22_Details { get; set; } = 0;

        public bool Expo_Formulation { get; set; }
        public bool Expo_Use { get; set; }
        public bool Expo_UseIntegration { get; set; }
        public bool Expo_Processing { get; set; }
        public bool Expo_Service { get; set; }
        public bool Expo_Waste { get; set; }
        /// <summary>
        /// Like the detail fields above, this starts at 0 rather than null.
        /// </summary>
        public int? Expo_Relevance_CommercialConsumer { get; set; } = 0;


        /// <summary>
        /// These worker ratings have no initialiser, so unlike the relevance details they start as
        /// null, and a reader must handle null apart from any rating value.
        /// </summary>
        public int? Expo_Worker_Laboratory { get; set; }
        public int? Expo_Worker_Formulation_ClosedProcess { get; set; }
        public int? Expo_Worker_Formulation_Manual { get; set; }
        public int? Expo_Worker_Formulation_Temperature { get; set; }
        public int? Expo_Worker_Formulation_Mechanical { get; set; }
        public int? Expo_Worker_Formulation_Aerosol { get; set; }
        public int? Expo_Worker_Usage_ClosedProcess { get; set; }
        public int? Expo_Worker_Usage_Manual { get; set; }
        public int? Expo_Worker_Usage_Temperature { get; set; }
        public int? Expo_Worker_Usage_Mechanical { get; set; }
        public int? Expo_Worker_Usage_Aerosol { get; set; }
        public int? Expo_Worker_UsageWithIntegration_ClosedProcess { get; set; }
        public int? Expo_Worker_UsageWithIntegration_Manual { get; set; }
        public int? Expo_Worker_UsageWithIntegration_Temperature { get; set; }
        public int? Expo_Worker_UsageWithIntegration_Mechanical { get; set; }
        public int? Expo_Worker_UsageWithIntegration_Aerosol { get; set; }
        public int? Expo_Worker_Processing_ClosedProcess { get; set; }
        public int? Expo_Worker_Processing_Manual { get; set; }
        public int? Expo_Worker_Processing_Temperature { get; set; }
        public int? Expo_Worker_Processing_Mechanical { get; set; }
        public int? Expo_Worker_Processing_Aerosol { get; set; }
        public int? Expo_Worker_Service_UseAsConsumer { get; set; }
        public int? Expo_Worker_Service_Szenario { get; set; }
        public int? Expo_Worker_Service_ClosedProcess { get; set; }
        public int? Expo_Worker_Service_Manual { get; set; }
        public int? Expo_Worker_Service_Temperature { get; set; }
        public int? Expo_Worker_Service_Mechanical { get; set; }
        public int? Expo_Worker_Service_Aerosol { get; set; }
        public int? Expo_Worker_Waste_ClosedProcess { get; set; }
        public int? Expo_Worker_Waste_Manual { get; set; }
        public int? Expo_Worker_Waste_Temperature { get; set; }
        public int? Expo_Worker_Waste_Mechanical { get; set; }
        public int? Expo_Worker_Waste_Aerosol { get; set; }

        /// <summary>
        /// The consumer and concentration ratings follow the same pattern: nullable, with a null
        /// start.
        /// </summary>
        public int? Expo_Consumer_UsageWithIntegration_Properties { get; set; }
        public int? Expo_Consumer_Service_Properties { get; set; }
        public int? Expo_ConcentrationMixture { get; set; }
        public int? Expo_ConcentrationProduct { get; set; }
        /// <summary>
        /// This is the only decimal among the settings. It is nullable with no default, so an
        /// amount can carry fractions and is null until given.
        /// </summary>
        public decimal? Expo_AmountManufacturingGoods { get; set; }
        /// <summary>
        /// Nullable but starts at false, so only an explicit assignment makes it null.
        /// </summary>
        public bool? Expo_IsGas { get; set; } = false;
        /// <summary>
        /// This block starts at -1 rather than 0 or null, so a fresh instance holds -1 in each of
        /// these fields, and a check for null or 0 will not match an untouched value.
        /// </summary>
        public int? Expo_GasRelease { get; set; } = -1;
        public int? Expo_VapourPressure { get; set; } = -1;
        public int? Expo_Dustiness { get; set; } = -1;
        public int? Expo_WaterSolubility { get; set; } = -1;
        public int? Expo_Degradability { get; set; } = -1;
        public int? Expo_AmountWorkingPlaceFormulation { get; set; } = -1;
        public int? Expo_AmountWorkingPlace { get; set; } = -1;
        public int? Expo_AmountConsumer { get; set; } = -1;
        public int? Expo_AmountReachRegistration { get; set; } = -1;
        public int? Expo_AmountEnvironmentFormulation { get; set; } = -1;
        public int? Expo_AmountEnvironmentUse { get; set; } = -1;
        public int? Expo_AmountEnvironmentUseEmissionReduction { get; set; } = -1;
        public int? Expo_AmountEnvironmentProcessing { get; set; } = -1;
        public int? Expo_AmountEnvironmentProcessingConsumerProduct { get; set; } = -1;
        public int? Expo_WorkerFrequencyOfUsage { get; set; } = -1;
        public int? Expo_ConsumerFrequencyOfUsage { get; set; } = -1;
        public int? Expo_EnvironmentStabilityAir { get; set; } = -1;

        /// <summary>
        /// The environment flags have no initialiser, so each starts as null and can hold three
        /// states: null, false or true.
        /// </summary>
        public bool? Expo_Env_1900_Professional { get; set; }
        public bool? Expo_Env_1910_Water { get; set; }
        public bool? Expo_Env_1920_Water { get; set; }
        public bool? Expo_Env_2000_Environment { get; set; }
        public bool? Expo_Env_2010_WasteWater { get; set; }
        public bool? Expo_Env_2011_ReleaseAir { get; set; }
        public bool? Expo_Env_2020_Environment { get; set; }
        public bool? Expo_Env_2030_ProfessionalUser { get; set; }
        public bool? Expo_Env_2040_Water { get; set; }
        public bool? Expo_Env_2050_ClosedProcess { get; set; }
        public bool? Expo_Env_2060_Water { get; set; }
        public bool? Expo_Env_2070_ClosedProcess { get; set; }
        public bool? Expo_Env_3002_Consumer { get; set; }
        public bool? Expo_Env_3010_Inside { get; set; }
        public bool? Expo_Env_3020_Water { get; set; }
        public bool? Expo_Env_3025_WasteWater { get; set; }
        public bool? Expo_Env_3030_Environment { get; set; }
        public bool? Expo_Env_3040_ProfessionalUser { get; set; }
        public bool? Expo_Env_3050_Water { get; set; }
        public bool? Expo_Env_3060_ClosedProcess { get; set; }
        public bool? Expo_Env_3070_Temperature { get; set; }
        public bool? Expo_Env_3080_Water { get; set; }
        public bool? Expo_Env_3090_ClosedProcess { get; set; }
        public bool? Expo_Env_3100_Temperature { get; set; }
        public bool? Expo_Env_4002_ProfessionalUse { get; set; }
        public bool? Expo_Env_4010_Water { get; set; }
        public bool? Expo_Env_4020_Temperature { get; set; }
        public bool? Expo_Env_4030_Water { get; set; }
        public bool? Expo_Env_4040_ClosedProcess { get; set; }
        public bool? Expo_Env_4050_DustTemperature { get; set; }
        public bool? Expo_Env_5002_Environment { get; set; }
        public bool? Expo_Env_5010_Interior { get; set; }
        public bool? Expo_Env_5020_Bound { get; set; }
        public bool? Expo_Env_5030_WaterIntensive { get; set; }
        public bool? Expo_Env_5040_WaterTemporarily { get; set; }
        public bool? Expo_Env_5050_Bound { get; set; }
        public bool? Expo_Env_5060_WaterIntensive  { get; set; }
        public bool? Expo_Env_6002_Reuse { get; set; }
        public bool? Expo_Env_6010_DangerousWaste { get; set; }
        public bool? Expo_Env_6020_Recycling { get; set; }
        public bool? Expo_Env_6030_DisposalChannel { get; set; }
        public bool? Expo_Env_6040_Paper { get; set; }
        public bool? Expo_Env_6050_GlasMetal { get; set; }

        /// <summary>
        /// Starts as an empty list, so a new instance can be iterated or added to without a null
        /// check, though a caller can still assign null.
        /// </summary>
        public List<ExpositionResultViewModel> ExpositionResults { get; set; } = new List<ExpositionResultViewModel>();
    }    
}
