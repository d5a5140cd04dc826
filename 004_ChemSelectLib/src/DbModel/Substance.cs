namespace ChemSelectLib.DbModel;

using System.ComponentModel.DataAnnotations.Schema;

/// <summary>
/// Class implementing a substance being part of a concept.
/// </summary>
[Table("Substance")]
public class Substance
{
    /// <summary>
    /// Primary key of this substance.
    /// </summary>
    [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
    public Guid Id { get; set; }

    /// <summary>
    /// User Id of the owner of this substance.
    /// </summary>
    public Guid UserId { get; set; }

    /// <summary>
    /// Name of the substance.
    /// </summary>
    [Column(TypeName = "varchar(500)")]
    public string? SubstanceName { get; set; }

    /// <summary>
    /// CAS-number of the substance (if known).
    /// </summary>
    [Column(TypeName = "varchar(12)")]
    public string? CAS { get; set; }

    /// <summary>
    /// EC-number of the substance (if known).
    /// </summary>
    [Column(TypeName = "varchar(9)")]
    public string? EC { get; set; }

    /// <summary>
    /// If true, substance has been manipulated.
    /// </summary>
    public bool IsChanged { get; set; }

    /// <summary>
    /// If true, substance has been selected.
    /// </summary>
    public bool IsSelected { get; set; }

    /// <summary>
    /// If true, substance is solid.
    /// </summary>
    public bool IsSolid { get; set; }

    /// <summary>
    /// If true, substance is gas.
    /// </summary>
    public bool IsGas { get; set; }

    /// <summary>
    /// Remark about substance.
    /// </summary>
    [Column(TypeName = "varchar(1200)")]
    public string? Remarks { get; set; }

    /// <summary>
    /// Role of the substance (if applicable).
    /// </summary>
    public int? RoleId { get; set; }

    /// <summary>
    /// Supplier of the substance (if applicable).
    /// </summary>
    public Supplier? Supplier { get; set; }

    /// <summary>
    /// Id of the supplier of the substance (if applicable).
    /// </summary>
    public Guid? SupplierId { get; set; }

    /// <summary>
    /// Evaluation for process and product life cycle.
    /// </summary>
    public int? Evaluation_PC { get; set; } // 0 good 1 medium 2 bad 3 not eval

    /// <summary>
    /// Evaluation for human health.
    /// </summary>
    public int? Evaluation_HH { get; set; } // 0 good 1 medium 2 bad 3 not eval

    /// <summary>
    /// Evaluation for human health with respect to cancerogenity mutagenicity and reprotoxicity.
    /// </summary>
    public int? Evaluation_HH_CMR { get; set; } // 0 good 1 medium 2 bad 3 not eval

    /// <summary>
    /// Evaluation for endocrine disruption for human health.
    /// </summary>
    public int? Evaluation_HH_Endokrin { get; set; } // 0 good 1 medium 2 bad 3 not eval

    /// <summary>
    /// Evaluation for dermal route regarding human health.
    /// </summary>
    public int? Evaluation_HH_Dermal { get; set; } // 0 good 1 medium 2 bad 3 not eval

    /// <summary>
    /// Evaluation of other risk phrases.
    /// </summary>
    public int? Evaluation_HH_OtherRisks { get; set; } // 0 good 1 medium 2 bad 3 not eval

    /// <summary>
    /// Detailed list of properties for endocrine disruption.
    /// </summary>
    public int? HH_Endokrin_Properties { get; set; }

    /// <summary>
    /// Id of the use case.
    /// </summary>
    public Guid? UseCaseId { get; set; }

    /// <summary>
    /// Evaluation of exposition for workers.
    /// </summary>
    public int? Evaluation_Expo_Worker { get; set; } // 0 good 1 medium 2 bad 3 not eval

    /// <summary>
    /// Evaluation of exposition for consumers.
    /// </summary>
    public int? Evaluation_Expo_Consumer { get; set; } // 0 good 1 medium 2 bad 3 not eval

    /// <summary>
    /// Evaluation of exposition for the environment.
    /// </summary>
    public int? Evaluation_Expo_Environment { get; set; } // 0 good 1 medium 2 bad 3 not eval

    /// <summary>
    /// Vapour pressure at 20/25°C.
    /// </summary>
    public int? Expo_VapourPressure { get; set; }

    /// <summary>
    /// Factor for dustiness.
    /// </summary>
    public int? Expo_Dustiness { get; set; }

    /// <summary>
    /// Factor for water solubility.
    /// </summary>
    public int? Expo_WaterSolubility { get; set; }

    /// <summary>
    /// Factor for environment stability in air.
    /// </summary>
    public int? Expo_EnvironmentStabilityAir { get; set; }

    /// <summary>
    /// Factor for concentration in mixture.
    /// </summary>
    public int? Expo_ConcentrationMixture { get; set; }

    /// <summary>
    /// Factor for concentration in product.
    /// </summary>
    public int? Expo_ConcentrationProduct { get; set; }

    /// <summary>
    /// Factor for gas release.
    /// </summary>
    public int? Expo_GasRelease { get; set; }

    /// <summary>
    /// Factor for amount at working place (formulation).
    /// </summary>
    public int? Expo_AmountWorkingPlaceFormulation { get; set; }

    /// <summary>
    /// Factor for amount at working place.
    /// </summary>
    public int? Expo_AmountWorkingPlace { get; set; }

    /// <summary>
    /// Factor for amount for consumer.
    /// </summary>
    public int? Expo_AmountConsumer { get; set; }

    /// <summary>
    /// Factor for amount for environment (formulation).
    /// </summary>
    public int? Expo_AmountEnvironmentFormulation { get; set; }

    /// <summary>
    /// Factor for amount for the environment (use).
    /// </summary>
    public int? Expo_AmountEnvironmentUse { get; set; }

    /// <summary>
    /// Factor for amount for the environment (use, emission reduction).
    /// </summary>
    public int? Expo_AmountEnvironmentUseEmissionReduction { get; set; }

    /// <summary>
    /// Factor for amount for the environment (processing).
    /// </summary>
    public int? Expo_AmountEnvironmentProcessing { get; set; }

    /// <summary>
    /// Factor for amount for the environment (consumer product).
    /// </summary>
    public int? Expo_AmountEnvironmentProcessingConsumerProduct { get; set; }

    /// <summary>
    /// Evaluation for the environment.
    /// </summary>
    public int? Evaluation_Env { get; set; } // 0 good 1 medium 2 bad 3 not eval

    /// <summary>
    /// Factor for environmental properties concerning aqua organisms.
    /// </summary>
    public int? Evaluation_Env_AquaTox { get; set; }

    /// <summary>
    /// Factor for environmental properties concerning PBT.
    /// </summary>
    public int? Evaluation_Env_PBT { get; set; }

    /// <summary>
    /// Factor for long range transport.
    /// </summary>
    public int? Evaluation_Env_PBT_Fern { get; set; }

    /// <summary>
    /// Factor for environmental properties concerning PMT.
    /// </summary>
    public int? Evaluation_Env_PMT { get; set; }

    /// <summary>
    /// Factor for environmental properties concerning endocrine effects.
    /// </summary>
    public int? Evaluation_Env_Endokrin { get; set; }

    /// <summary>
    /// If true, substance is inorganic.
    /// </summary>
    public bool Env_IsAnorganic { get; set; }

    /// <summary>
    /// Value of the aqua organisms (acute).
    /// </summary>
    [Column(TypeName = "decimal(12, 7)")]
    public decimal? Env_Aquatox_Acute_Value { get; set; }

    /// <summary>
    /// Value of the aqua organisms (chronic).
    /// </summary>
    [Column(TypeName = "decimal(12, 7)")]
    public decimal? Env_Aquatox_Chronic_Value { get; set; }

    /// <summary>
    /// Properties for PBT.
    /// </summary>
    public int? Env_PBT_Properties { get; set; }

    /// <summary>
    /// Halflife for PBT.
    /// </summary>
    public int? Env_PBT_Halflife { get; set; }

    /// <summary>
    /// Decimal value for halflife for PBT.
    /// </summary>
    [Column(TypeName = "decimal(6, 2)")]
    public decimal? Env_PBT_Halflife_ValueDec { get; set; }

    /// <summary>
    /// Value for halflife for PBT.
    /// </summary>
    public int? Env_PBT_Halflife_Value { get; set; }

    /// <summary>
    /// Degradability for PBT.
    /// </summary>
    public int? Env_PBT_Degradability { get; set; }

    /// <summary>
    /// Value for BCF for PBT.
    /// </summary>
    [Column(TypeName = "decimal(8, 1)")]
    public decimal? Env_PBT_BCF_Value { get; set; } //0-15000

    /// <summary>
    /// Value for LogKow for PBT.
    /// </summary>
    [Column(TypeName = "decimal(5, 2)")]
    public decimal? Env_PBT_LogKow_Value { get; set; } //0-25

    /// <summary>
    /// Value for toxicity for PBT.
    /// </summary>
    [Column(TypeName = "decimal(8, 4)")]
    public decimal? Env_PBT_Toxicity_Value { get; set; }

    /// <summary>
    /// Value for halflife for LongRangeTransport.
    /// </summary>
    [Column(TypeName = "decimal(5, 2)")]
    public decimal? Env_LongRangeTransport_Halflife_Value { get; set; }

    /// <summary>
    /// Modelresults for LongRangeTransport.
    /// </summary>
    public int? Env_LongRangeTransport_Proof_Model { get; set; }

    /// <summary>
    /// Properties for PMT.
    /// </summary>
    public int? Env_PMT_Properties { get; set; }

    /// <summary>
    /// Value for LogKoc for mobility.
    /// </summary>
    [Column(TypeName = "decimal(5, 2)")]
    public decimal? Env_Mobility_LogKoc { get; set; } //0-90

    /// <summary>
    /// Properties for endocrine effects.
    /// </summary>
    public int? Env_Endokrin { get; set; }

    /// <summary>
    /// Number of lists where substance appears.
    /// </summary>
    public int? Evaluation_PriorityLists { get; set; }

    /// <summary>
    /// If true, substance is candidate list.
    /// </summary>
    public bool CandidateList { get; set; }

    /// <summary>
    /// If true, substance is candidate list and included by user.
    /// </summary>
    public bool CandidateListUser { get; set; }

    /// <summary>
    /// If true, substance is POP.
    /// </summary>
    public bool PopList { get; set; }

    /// <summary>
    /// If true, substance is Montreal list.
    /// </summary>
    public bool MontrealList { get; set; }

    /// <summary>
    /// If true, substance is Kyoto list.
    /// </summary>
    public bool KyotoList { get; set; }

    /// <summary>
    /// If true, substance is SIN list.
    /// </summary>
    public bool SinList { get; set; }

    /// <summary>
    /// If true, substance is CLP list.
    /// </summary>
    public bool ClpList { get; set; }

    /// <summary>
    /// If true, substance is CMR list.
    /// </summary>
    public bool KmrList { get; set; }

    /// <summary>
    /// If true, substance is REACH Annex 17 list.
    /// </summary>
    public bool ReachAnnex17List { get; set; }

    /// <summary>
    /// If true, substance is structural similar to a REACH CLP list substance.
    /// </summary>
    public bool StrukturverwandtList { get; set; }

    /// <summary>
    /// Number of the REACH CLP endocrine disruptors list.
    /// </summary>
    public int EndocrineList { get; set; }

    /// <summary>
    /// If true, substance is very persistent and very bioaccumulative.
    /// </summary>
    public bool VPVB { get; set; }

    /// <summary>
    /// If true, substance is PBT.
    /// </summary>
    public bool PBT { get; set; }

    /// <summary>
    /// If true, substance is PMT.
    /// </summary>
    public bool PMT { get; set; }

    /// <summary>
    /// If true, substance is CMR.
    /// </summary>
    public bool CMR { get; set; }

    /// <summary>
    /// If true, substance has endocrine effects.
    /// </summary>
    public bool Endokrin { get; set; }

    /// <summary>
    /// If true, substance is very persistent and very mobile.
    /// </summary>
    public bool VPVM { get; set; }

    /// <summary>
    /// Evaluation for resources.
    /// </summary>
    public int? Evaluation_Ress { get; set; }

    /// <summary>
    /// Evaluation for energy consumption.
    /// </summary>
    public int? Evaluation_Ress_Energy { get; set; }

    /// <summary>
    /// Evaluation for water consumption.
    /// </summary>
    public int? Evaluation_Ress_Water { get; set; }

    /// <summary>
    /// Evaluation for resources consumption.
    /// </summary>
    public int? Evaluation_Ress_RawMaterial { get; set; }

    /// <summary>
    /// Value for energy consumption.
    /// </summary>
    public int? Ress_EnergyConsumption { get; set; }

    /// <summary>
    /// Value for KEA.
    /// </summary>
    [Column(TypeName = "decimal(10, 3)")]
    public decimal? Ress_EnergyConsumption_Value { get; set; } // 0 - 9999999

    /// <summary>
    /// Value for water consumption.
    /// </summary>
    public int? Ress_WaterConsumption { get; set; }

    /// <summary>
    /// Value for water consumption.
    /// </summary>
    [Column(TypeName = "decimal(13, 3)")]
    public decimal? Ress_WaterConsumption_Value { get; set; } // 0 - 999999999

    /// <summary>
    /// Detailed evaluation for renewable ressources.
    /// </summary>
    public int? Ress_Renewable_Choice { get; set; }

    /// <summary>
    /// Cultivation in significant growing areas.
    /// </summary>
    public int? Ress_SignificantAreas { get; set; }

    /// <summary>
    /// Compliance with cultivation standards.
    /// </summary>
    public int? Ress_CultivationStandards { get; set; }

    /// <summary>
    /// Cultivation competition.
    /// </summary>
    public int? Ress_CultivationConcurrency { get; set; }

    /// <summary>
    /// Value for raw material origins for social and ecological hazards.
    /// </summary>
    public int? Ress_RawMaterial_SocialEcological { get; set; }

    /// <summary>
    /// Value for raw material origins for raw material shortages.
    /// </summary>
    public int? Ress_RawMaterial_Critical { get; set; }

    /// <summary>
    /// Value for greenhouse gases (GWP).
    /// </summary>
    [Column(TypeName = "decimal(8, 2)")]
    public decimal? Climate_Greenhouse_Value { get; set; } // -500 to 50.000

    /// <summary>
    /// Greenhouse gas emission evaluation.
    /// </summary>
    public int? Climate_Greenhouse { get; set; }

    /// <summary>
    /// Value for CO2 emission.
    /// </summary>
    [Column(TypeName = "decimal(8, 2)")]
    public decimal? Climate_CO2_Value { get; set; } // 0 to 10

    /// <summary>
    /// CO2 emission evaluation.
    /// </summary>
    public int? Climate_CO2 { get; set; }

    /// <summary>
    /// Value for ODP.
    /// </summary>
    [Column(TypeName = "decimal(9, 5)")]
    public decimal? Climate_OzoneDepletion_Value { get; set; } // -1 to 1

    /// <summary>
    /// ODP evaluation.
    /// </summary>
    public int? Climate_OzoneDepletion { get; set; }

    /// <summary>
    /// Evaluation for climate/air.
    /// </summary>
    public int? Evaluation_Climate { get; set; }

    /// <summary>
    /// Evaluation for greenhouse gases.
    /// </summary>
    public int? Evaluation_Climate_Greenhouse { get; set; }

    /// <summary>
    /// Evaluation for CO2 emissions.
    /// </summary>
    public int? Evaluation_Climate_CO2 { get; set; }

    /// <summary>
    /// Evaluation for ODP.
    /// </summary>
    public int? Evaluation_Climate_OzoneDepletion { get; set; }

    /// <summary>
    /// Reason for the substitution check.
    /// </summary>
    public int? Substitution_Reason { get; set; } // 1, 2, 3

    /// <summary>
    /// Availability of alternatives.
    /// </summary>
    public int? Substitution_Availability { get; set; }

    /// <summary>
    /// Number of alternative substances.
    /// </summary>
    public int? Substitution_NumberOfSubstances { get; set; }

    /// <summary>
    /// Integration of alternatives into the process.
    /// </summary>
    public int? Substitution_Integration { get; set; }

    /// <summary>
    /// Functional requirements.
    /// </summary>
    public int? Substitution_Requirement { get; set; }

    /// <summary>
    /// Specific restrictions.
    /// </summary>
    public int? Substitution_Specific { get; set; }

    /// <summary>
    /// Chemical properties.
    /// </summary>
    public int? Substitution_ChemicalProperties { get; set; }

    /// <summary>
    /// Regulatory restrictions.
    /// </summary>
    public int? Substitution_Regulatory { get; set; } // 1, 2, 3, 4

    /// <summary>
    /// Complexity regarding the purpose of use.
    /// </summary>
    public int? Substitution_ComplexityPurpose { get; set; }

    /// <summary>
    /// Complexity regarding the purpose of use in a mixture.
    /// </summary>
    public int? Substitution_ComplexityPurposeMixture { get; set; }

    /// <summary>
    /// Complexity regarding dispensability.
    /// </summary>
    public int? Substitution_ComplexityDispensability { get; set; }

    /// <summary>
    /// Evaluation of substitution regarding availability.
    /// </summary>
    public int? Evaluation_Substitution_Availability { get; set; }

    /// <summary>
    /// Evaluation of substitution regarding characteristics.
    /// </summary>
    public int? Evaluation_Substitution_Characteristics { get; set; }

    /// <summary>
    /// Evaluation of substitution regarding regulatory aspects.
    /// </summary>
    public int? Evaluation_Substitution_Regulatory { get; set; }

    /// <summary>
    /// Evaluation for substitution.
    /// </summary>
    public int? Evaluation_Substitution { get; set; }

    /// <summary>
    /// Evaluation for circular economy.
    /// </summary>
    public int? Evaluation_Circ { get; set; }

    /// <summary>
    /// Evaluation for recycling.
    /// </summary>
    public int? Evaluation_Circ_Recycling { get; set; }

    /// <summary>
    /// Evaluation for contamination.
    /// </summary>
    public int? Evaluation_Circ_Contamination { get; set; }

    /// <summary>
    /// If true, recycling is not possible.
    /// </summary>
    public bool Circ_Recycling_NotPossible { get; set; }

    /// <summary>
    /// Factor for recycling of a processing aid.
    /// </summary>
    public int Circ_ProcessAid_Recycling { get; set; }

    /// <summary>
    /// Factor for a processing aid mixed with other substances.
    /// </summary>
    public int Circ_ProcessAid_MixedWithOtherSubstances { get; set; }

    /// <summary>
    /// Factor for separation of a processing aid.
    /// </summary>
    public int Circ_ProcessAid_Separation { get; set; }

    /// <summary>
    /// Factor for integrated materials.
    /// </summary>
    public int Circ_Integrated_Materials { get; set; }

    /// <summary>
    /// Factor for integration in a coating.
    /// </summary>
    public int Circ_Integrated_Coating { get; set; }

    /// <summary>
    /// Factor for integration in ceramic.
    /// </summary>
    public int Circ_Integrated_Ceramic { get; set; }

    /// <summary>
    /// Factor for integration in glass.
    /// </summary>
    public int Circ_Integrated_Glass { get; set; }

    /// <summary>
    /// Factor for contamination of glass.
    /// </summary>
    public int Circ_Integrated_GlassContamination { get; set; }

    /// <summary>
    /// Factor for contamination of metal.
    /// </summary>
    public int Circ_Integrated_MetalContamination { get; set; }

    /// <summary>
    /// Factor for paper recycling.
    /// </summary>
    public int Circ_Integrated_PaperRecycling { get; set; }

    /// <summary>
    /// Factor for contamination of paper.
    /// </summary>
    public int Circ_Integrated_PaperContamination { get; set; }

    /// <summary>
    /// Factor for plastic recycling.
    /// </summary>
    public int Circ_Integrated_PlasticRecycling { get; set; }

    /// <summary>
    /// Factor for contamination of plastic in specific recycling.
    /// </summary>
    public int Circ_Integrated_PlasticContaminationSpecificRecycling { get; set; }

    /// <summary>
    /// Factor for contamination of plastic by binding.
    /// </summary>
    public int Circ_Integrated_PlasticContaminationBinding { get; set; }

    /// <summary>
    /// Factor for recycling of fibers and textiles.
    /// </summary>
    public int Circ_Integrated_FibersTextilesRecycling { get; set; }

    /// <summary>
    /// Factor for contamination of fibers and textiles.
    /// </summary>
    public int Circ_Integrated_FibersTextilesContamination { get; set; }

    /// <summary>
    /// Factor for integration in polymers and rubber.
    /// </summary>
    public int Circ_Integrated_PolymerRubber { get; set; }

    /// <summary>
    /// Hazard phrases of the substance.
    /// </summary>
    public List<Substance_HPhrase>? Substance_HPhrases { get; set; }
}
