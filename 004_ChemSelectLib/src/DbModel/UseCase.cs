namespace ChemSelectLib.DbModel;

/// <summary>
/// Generic class inputting use case for substance.
/// </summary>
public class UseCase
{
    /// <summary>
    /// Primary key.
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// User Id of the owner of this use case.
    /// </summary>
    public Guid UserId { get; set; }

    /// <summary>
    /// Description / name of the use case.
    /// </summary>
    public string UseCaseName { get; set; } = string.Empty;

    /// <summary>
    /// If true, substance is to use as formulation.
    /// </summary>
    public bool Expo_Relevance_1_Formulation { get; set; }

    /// <summary>
    /// If true, substance is a plastic processing aid (true) or has a direct function within the formulation (false).
    /// </summary>
    public bool Expo_Relevance_2_IsProcessAid { get; set; }

    /// <summary>
    /// Additional information for exposition if substance is to use as formulation.
    /// </summary>
    public int? Expo_Relevance_21_Details { get; set; } = 0;

    /// <summary>
    /// Additional information for exposition if substance is to use as plastic processing aid.
    /// </summary>
    public int? Expo_Relevance_22_Details { get; set; } = 0;

    /// <summary>
    /// Additional information for exposition if substance is to use as commercial consumer.
    /// </summary>
    public int? Expo_Relevance_CommercialConsumer { get; set; } = 0;

    /// <summary>
    /// If true, substance is to use as consumer.
    /// </summary>
    public bool Expo_Relevance_NoProcessing { get; set; }

    /// <summary>
    /// If true, substance is to use in formulation.
    /// </summary>
    public bool Expo_Formulation { get; set; }

    /// <summary>
    /// Containing factor for amount during formulation.
    /// </summary>
    public int? Expo_AmountWorkingPlaceFormulation { get; set; } = -1;

    /// <summary>
    /// If true, substance is to use in use.
    /// </summary>
    public bool Expo_Use { get; set; }

    /// <summary>
    /// If true, substance is to use in usage (with integration to other material).
    /// </summary>
    public bool Expo_UseIntegration { get; set; }

    /// <summary>
    /// If true, substance is to use in processing.
    /// </summary>
    public bool Expo_Processing { get; set; }

    /// <summary>
    /// If true, substance is to use in a service.
    /// </summary>
    public bool Expo_Service { get; set; }

    /// <summary>
    /// If true, substance is to use in waste treatment.
    /// </summary>
    public bool Expo_Waste { get; set; }

    /// <summary>
    /// Containing factor for amount consumed at working place.
    /// </summary>
    public int? Expo_AmountWorkingPlace { get; set; } = -1;

    /// <summary>
    /// Containing factor for amount consumed as consumer.
    /// </summary>
    public int? Expo_AmountConsumer { get; set; } = -1;

    /// <summary>
    /// Containing factor for amount of substance that is registered under REACH.
    /// </summary>
    public int? Expo_AmountReachRegistration { get; set; } = -1;

    /// <summary>
    /// Containing factor for amount of formulation emitted to environment.
    /// </summary>
    public int? Expo_AmountEnvironmentFormulation { get; set; } = -1;

    /// <summary>
    /// Containing factor for amount of use emitted to environment.
    /// </summary>
    public int? Expo_AmountEnvironmentUse { get; set; } = -1;

    /// <summary>
    /// Containing factor for amount of processing emitted to environment.
    /// </summary>
    public int? Expo_AmountEnvironmentProcessing { get; set; } = -1;

    /// <summary>
    /// Containing factor for frequency of workers usage.
    /// </summary>
    public int? Expo_WorkerFrequencyOfUsage { get; set; } = -1;

    /// <summary>
    /// Containing factor for frequency of consumers usage.
    /// </summary>
    public int? Expo_ConsumerFrequencyOfUsage { get; set; } = -1;

    /// <summary>
    /// Containing factor for stability in atmosphere.
    /// </summary>
    public int? Expo_EnvironmentStabilityAir { get; set; } = -1;

    //Worker
    /// <summary>
    /// Factor selecting cell in laboratory.
    /// </summary>
    public int? Expo_Worker_Laboratory { get; set; }

    /// <summary>
    /// Factor selecting cell in closed process.
    /// </summary>
    public int? Expo_Worker_Formulation_ClosedProcess { get; set; }

    /// <summary>
    /// Factor selecting cell in manual process.
    /// </summary>
    public int? Expo_Worker_Formulation_Manual { get; set; }

    /// <summary>
    /// Factor selecting cell for temperature.
    /// </summary>
    public int? Expo_Worker_Formulation_Temperature { get; set; }

    /// <summary>
    /// Factor selecting cell in mechanical process.
    /// </summary>
    public int? Expo_Worker_Formulation_Mechanical { get; set; }

    /// <summary>
    /// Factor selecting cell for aerosol generation.
    /// </summary>
    public int? Expo_Worker_Formulation_Aerosol { get; set; }

    /// <summary>
    /// Factor selecting cell in closed process.
    /// </summary>
    public int? Expo_Worker_Usage_ClosedProcess { get; set; }

    /// <summary>
    /// Factor selecting cell in manual process.
    /// </summary>
    public int? Expo_Worker_Usage_Manual { get; set; }

    /// <summary>
    /// Factor selecting cell for temperature.
    /// </summary>
    public int? Expo_Worker_Usage_Temperature { get; set; }

    /// <summary>
    /// Factor selecting cell in mechanical process.
    /// </summary>
    public int? Expo_Worker_Usage_Mechanical { get; set; }

    /// <summary>
    /// Factor selecting cell for aerosol generation.
    /// </summary>
    public int? Expo_Worker_Usage_Aerosol { get; set; }

    /// <summary>
    /// Factor selecting cell in closed process.
    /// </summary>
    public int? Expo_Worker_UsageWithIntegration_ClosedProcess { get; set; }

    /// <summary>
    /// Factor selecting cell in manual process.
    /// </summary>
    public int? Expo_Worker_UsageWithIntegration_Manual { get; set; }

    /// <summary>
    /// Factor selecting cell for temperature.
    /// </summary>
    public int? Expo_Worker_UsageWithIntegration_Temperature { get; set; }

    /// <summary>
    /// Factor selecting cell in mechanical process.
    /// </summary>
    public int? Expo_Worker_UsageWithIntegration_Mechanical { get; set; }

    /// <summary>
    /// Factor selecting cell for aerosol generation.
    /// </summary>
    public int? Expo_Worker_UsageWithIntegration_Aerosol { get; set; }

    /// <summary>
    /// Factor selecting cell in closed process.
    /// </summary>
    public int? Expo_Worker_Processing_ClosedProcess { get; set; }

    /// <summary>
    /// Factor selecting cell in manual process.
    /// </summary>
    public int? Expo_Worker_Processing_Manual { get; set; }

    /// <summary>
    /// Factor selecting cell for temperature.
    /// </summary>
    public int? Expo_Worker_Processing_Temperature { get; set; }

    /// <summary>
    /// Factor selecting cell in mechanical process.
    /// </summary>
    public int? Expo_Worker_Processing_Mechanical { get; set; }

    /// <summary>
    /// Factor selecting cell for aerosol generation.
    /// </summary>
    public int? Expo_Worker_Processing_Aerosol { get; set; }

    /// <summary>
    /// Factor selecting cell for use as consumer.
    /// </summary>
    public int? Expo_Worker_Service_UseAsConsumer { get; set; }

    /// <summary>
    /// Factor selecting cell in service scenario.
    /// </summary>
    public int? Expo_Worker_Service_Szenario { get; set; }

    /// <summary>
    /// Factor selecting cell in closed process.
    /// </summary>
    public int? Expo_Worker_Waste_ClosedProcess { get; set; }

    /// <summary>
    /// Factor selecting cell in manual process.
    /// </summary>
    public int? Expo_Worker_Waste_Manual { get; set; }

    /// <summary>
    /// Factor selecting cell for temperature.
    /// </summary>
    public int? Expo_Worker_Waste_Temperature { get; set; }

    /// <summary>
    /// Factor selecting cell in mechanical process.
    /// </summary>
    public int? Expo_Worker_Waste_Mechanical { get; set; }

    /// <summary>
    /// Factor selecting cell for aerosol generation.
    /// </summary>
    public int? Expo_Worker_Waste_Aerosol { get; set; }

    // Consumer
    /// <summary>
    /// Factor selecting cell for usage with integration.
    /// </summary>
    public int? Expo_Consumer_UsageWithIntegration_Properties { get; set; }

    /// <summary>
    /// Factor selecting cell for service scenario.
    /// </summary>
    public int? Expo_Consumer_Service_Properties { get; set; }

    // Emission
    /// <summary>
    /// Factor selecting cell for emission 1900.
    /// </summary>
    public bool? Expo_Env_1900_Professional { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 1910.
    /// </summary>
    public bool? Expo_Env_1910_Water { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 1920.
    /// </summary>
    public bool? Expo_Env_1920_Water { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 2000.
    /// </summary>
    public bool? Expo_Env_2000_Environment { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 2010.
    /// </summary>
    public bool? Expo_Env_2010_WasteWater { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 2011.
    /// </summary>
    public bool? Expo_Env_2011_ReleaseAir { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 2020.
    /// </summary>
    public bool? Expo_Env_2020_Environment { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 2030.
    /// </summary>
    public bool? Expo_Env_2030_ProfessionalUser { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 2040.
    /// </summary>
    public bool? Expo_Env_2040_Water { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 2050.
    /// </summary>
    public bool? Expo_Env_2050_ClosedProcess { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 2060.
    /// </summary>
    public bool? Expo_Env_2060_Water { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 2070.
    /// </summary>
    public bool? Expo_Env_2070_ClosedProcess { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 3002.
    /// </summary>
    public bool? Expo_Env_3002_Consumer { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 3010.
    /// </summary>
    public bool? Expo_Env_3010_Inside { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 3020.
    /// </summary>
    public bool? Expo_Env_3020_Water { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 3030.
    /// </summary>
    public bool? Expo_Env_3030_Environment { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 3025.
    /// </summary>
    public bool? Expo_Env_3025_WasteWater { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 3040.
    /// </summary>
    public bool? Expo_Env_3040_ProfessionalUser { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 3050.
    /// </summary>
    public bool? Expo_Env_3050_Water { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 3060.
    /// </summary>
    public bool? Expo_Env_3060_ClosedProcess { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 3070.
    /// </summary>
    public bool? Expo_Env_3070_Temperature { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 3080.
    /// </summary>
    public bool? Expo_Env_3080_Water { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 3090.
    /// </summary>
    public bool? Expo_Env_3090_ClosedProcess { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 3100.
    /// </summary>
    public bool? Expo_Env_3100_Temperature { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 4002.
    /// </summary>
    public bool? Expo_Env_4002_ProfessionalUse { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 4010.
    /// </summary>
    public bool? Expo_Env_4010_Water { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 4020.
    /// </summary>
    public bool? Expo_Env_4020_Temperature { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 4030.
    /// </summary>
    public bool? Expo_Env_4030_Water { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 4040.
    /// </summary>
    public bool? Expo_Env_4040_ClosedProcess { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 4050.
    /// </summary>
    public bool? Expo_Env_4050_DustTemperature { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 5002.
    /// </summary>
    public bool? Expo_Env_5002_Environment { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 5010.
    /// </summary>
    public bool? Expo_Env_5010_Interior { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 5020.
    /// </summary>
    public bool? Expo_Env_5020_Bound { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 5030.
    /// </summary>
    public bool? Expo_Env_5030_WaterIntensive { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 5040.
    /// </summary>
    public bool? Expo_Env_5040_WaterTemporarily { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 5050.
    /// </summary>
    public bool? Expo_Env_5050_Bound { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 5060.
    /// </summary>
    public bool? Expo_Env_5060_WaterIntensive { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 6002.
    /// </summary>
    public bool? Expo_Env_6002_Reuse { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 6010.
    /// </summary>
    public bool? Expo_Env_6010_DangerousWaste { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 6020.
    /// </summary>
    public bool? Expo_Env_6020_Recycling { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 6030.
    /// </summary>
    public bool? Expo_Env_6030_DisposalChannel { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 6040.
    /// </summary>
    public bool? Expo_Env_6040_Paper { get; set; }

    /// <summary>
    /// Factor selecting cell for emission 6050.
    /// </summary>
    public bool? Expo_Env_6050_GlasMetal { get; set; }
}
