/*
 * Holds one substance's identity, list memberships, user-entered property data and the integer
 * scores of each assessment area, and validates them with DataAnnotations, including two nested
 * attributes. CasValid recomputes the CAS check digit, while the RegularExpression and
 * StringLength attributes on the same property enforce its shape, and WholeNumber rejects
 * fractional decimals. Several read-only properties are computed on every read from stored fields:
 * NotListed and ColorPriorityLists from the list flags, ToxAreCompleted and
 * SubstanceColourCritical from the Evaluation_* scores, and Env_Toxic_Has_HPhrase from
 * Substance_HPhrases. Nothing is cached, so changing a flag or score changes their next result.
 */
using System.ComponentModel.DataAnnotations;

namespace ChemSelectLib.ViewModel
{
    public class SubstanceViewModel
    {
        /// <summary>
        /// Checks the CAS check digit. Every digit before the last two characters is weighted by
        /// its position counted from the right (1, 2, 3, …). The weighted sum is taken modulo 10
        /// and must equal the final character. Empty values pass, so whether a CAS is required is
        /// left to other attributes.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property)]
        public class CasValidAttribute : ValidationAttribute
        {
            /// <summary>
            /// Any exception in the body is returned as success, whether it comes from a null value
            /// or a non-digit that Convert.ToInt32 cannot parse. The attribute therefore rejects
            /// only when every character before the last two parses and the remainder differs from
            /// the last character.
            /// </summary>
            protected override ValidationResult IsValid(object? value, ValidationContext validationContext)
            {
                try
                {
                    // quersumme accumulates the weighted sum and multiplikator is the current
                    // weight. ueberpruefziffer is a float, so its ToString of a remainder from 0
                    // to 9 is a single digit.
                    int quersumme = 0; int multiplikator = 1; float ueberpruefziffer = 0;
                    string errMessage = "This is not a valid CAS-number! The check digit is wrong!";
                    // Get CAS number
                    string str = value!.ToString()!;
                    // Validate only on existence
                    if (string.IsNullOrEmpty(str) == true) { return ValidationResult.Success!; }
                    // Get everything except the last two characters!
                    foreach (var c in str.Select(x => x).Reverse().Skip(2).ToList())
                    {
                        // Hyphens are skipped without advancing the weight. For 7732-18-5 the
                        // reversed, trimmed sequence is 8,1,-,2,3,7,7, giving 8*1 + 1*2 + 2*3 +
                        // 3*4 + 7*5 + 7*6 = 105.
                        if (c != '-') { quersumme = quersumme + (Convert.ToInt32(c.ToString()) * multiplikator); multiplikator++; }
                    }
                    // Build division by 10 remainder for last CAS-checksum-digit validation
                    ueberpruefziffer = quersumme % 10;
                    // For 7732-18-5, 105 % 10 = 5 and its text "5" equals the last character, so
                    // the value passes. Because Reverse().Skip(2) dropped the check digit and the
                    // character before it, the sum is correct only when that character is the
                    // hyphen the regular expression on CAS requires.
                    if (ueberpruefziffer.ToString() == str[str.Length - 1].ToString()) { return ValidationResult.Success!; }
                    // The error is tied to the validated member's name so it is reported against
                    // that field.
                    return new ValidationResult(errMessage, new[] { validationContext.MemberName! });
                }
                catch (Exception) { return ValidationResult.Success!; }
            }
        }

        /// <summary>
        /// Rejects a value with a fractional part. It casts the boxed value straight to decimal, so
        /// it fits decimal and decimal? properties such as Ress_WaterConsumption_Value, and a null
        /// value passes.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property)]
        public class WholeNumberAttribute : ValidationAttribute
        {
            protected override ValidationResult IsValid(object? value, ValidationContext validationContext)
            {
                // For example, 12.5m % 1 = 0.5 fails, while 12.0m % 1 = 0 passes.
                if (value != null && (decimal)value % 1 != 0)
                {
                    // The message is whatever ErrorMessage was given where the attribute is
                    // applied to the property.
                    return new ValidationResult(ErrorMessage, new[] { validationContext.MemberName! });
                }
                return ValidationResult.Success!;
            }
        }
        public Guid Id { get; set; } = Guid.Empty; // Unique Id
        public string? RowVersion { get; set; } = string.Empty; // For concurrency checking
        public Guid UserId { get; set; } = Guid.Empty; // Systemuser Id
        [StringLength(500, ErrorMessage = "Length cannot be more than 500!"), Required(ErrorMessage = "The substance name is required!")]
        public string SubstanceName { get; set; } = string.Empty; // Name of the substance
        /// <summary>
        /// CAS must pass three checks: at most 12 characters, the pattern of 2–7 digits, 2 digits
        /// and 1 digit separated by hyphens, and CasValid's check digit. The longest pattern match
        /// is 7+1+2+1+1 = 12 characters, exactly the length limit. An empty string fails none of
        /// the checks, so CAS is optional.
        /// </summary>
        [StringLength(12, ErrorMessage = "Length cannot be more than 12!")]
        [CasValid, RegularExpression(@"^[0-9]{2,7}\-[0-9]{2}\-[0-9]{1}$", ErrorMessage = "Please enter a valid CAS number!")]
        public string CAS { get; set; } = string.Empty; // CAS number
        /// <summary>
        /// The pattern fixes the length at 3+1+3+1+1 = 9, matching the StringLength limit. An empty
        /// string passes both attributes, so EC is optional as well.
        /// </summary>
        [StringLength(9, ErrorMessage = "Length cannot be more than 9!")]
        [RegularExpression(@"^[0-9]{3}\-[0-9]{3}\-[0-9]{1}$", ErrorMessage = "Please enter a valid EC number!")]
        public string EC { get; set; } = string.Empty; // EC number
        // Representatives - key to substance check
        public Guid? SupplierId { get; set; } = null!;
        public int? RoleId { get; set; }
        // Physical peculiarities
        public bool IsSolid { get; set; }
        public bool IsGas { get; set; }
        /// <summary>
        /// Starts as null despite the null! initializer, so readers must allow for a missing
        /// remark; StringLength accepts null.
        /// </summary>
        [StringLength(1200, ErrorMessage = "Length cannot be more than 1200!")]
        public string? Remarks { get; set; } = null!;
        // The below statuses are only used at the
        // frontend to enable a determinated saving!
        // It should only be used at the frontend since
        // it is not persisted in the database.
        public bool IsChanged { get; set; } = false;
        public bool IsSelected { get; set; } = false; // Is the substance selected within the local assessment
        public bool CandidateList { get; set; } = false; // REACH Candidate list
        public bool CandidateListUser { get; set; } = false; // Candidate List entered by the user
        public bool PopList { get; set; } = false; // Substance listed in the POP list
        public bool MontrealList { get; set; } = false; // Substance listed in the Montreal list
        public bool KyotoList { get; set; } = false; // Substance listed in the Kyoto list
        public bool SinList { get; set; } = false; // Substance listed in the SIN list
        public bool ClpList { get; set; } = false; //CLP-Liste
        public bool KmrList { get; set; } = false; //KMR-Stoffliste
        public bool ReachAnnex17List { get; set; } = false; // Substance listed in the Reach Annex17 list
        public bool StrukturverwandtList { get; set; } = false; // Substance listed in the Strukturverwandt list
        /// <summary>
        /// Read as a level rather than a flag: ColorPriorityLists treats 1 and 2 differently, and
        /// NotListed treats any value above 0 as listed.
        /// </summary>
        public int EndocrineList { get; set; } = 0; // Substance listed in der Ed lists
        public bool VPVB { get; set; } = false; // vPvB property - user input
        public bool PBT { get; set; } = false; // PBT property - user input
        public bool PMT { get; set; } = false; // PMT property - user input
        public bool VPVM { get; set; } = false; // vPvM property - user input
        public bool CMR { get; set; } = false; // CMR property - user input
        public bool Endokrin { get; set; } = false; // Endocrine property - user input
        /// <summary>
        /// True only when CandidateList, PopList, SinList, KmrList, StrukturverwandtList,
        /// MontrealList and KyotoList are all false and EndocrineList is 0 or below. ClpList and
        /// ReachAnnex17List do not affect the result.
        /// </summary>
        public bool NotListed
        {
            get { return !CandidateList && !PopList && !SinList && !KmrList && !StrukturverwandtList && !MontrealList && !KyotoList && !(EndocrineList > 0); }
        }

        /// <summary>
        /// True only when all nine listed hazard evaluations are set and none of them equals 4; a
        /// null becomes -1 and counts as missing. For example, eight scores of 2 plus a null
        /// Evaluation_PC gives false, and so does a single score of 4. The summary scores
        /// Evaluation_HH and Evaluation_Env are not part of the check.
        /// </summary>
        public bool ToxAreCompleted
        {
            get
            {
                int[] values = { Evaluation_HH_CMR ?? -1, Evaluation_HH_Dermal ?? -1, Evaluation_HH_Endokrin ?? -1, Evaluation_HH_OtherRisks ?? -1,
                                 Evaluation_PC ?? -1, Evaluation_Env_AquaTox ?? -1, Evaluation_Env_Endokrin ?? -1, Evaluation_Env_PBT_Fern ?? -1, Evaluation_Env_PMT ?? -1 };
                bool toxComplete = !values.Any(x => x.Equals(-1) || x.Equals(4));
                return toxComplete;
            }
        }

        /// <summary>
        /// Returns the highest of the six evaluation scores, with null read as -1, so unset areas
        /// never raise the result; if all six are null it returns -1. For example, scores {2, null,
        /// 3, null, 1, null} give 3. It reads the stored Evaluation_PriorityLists, not the computed
        /// ColorPriorityLists.
        /// </summary>
        public int SubstanceColourCritical
        {
            get
            {
                int[] estimation = { Evaluation_PriorityLists ?? -1, Evaluation_PC ?? -1, Evaluation_HH ?? -1, Evaluation_Env ?? -1, Evaluation_Climate ?? -1, Evaluation_Ress ?? -1 };
                return estimation.Max();
            }
        }

        /// <summary>
        /// No CAS and no EC number -> -1
        /// NotInList -> 1
        /// StrukturverwandtList, SinList, EndocrineList 2, Env_Endokrin_TedxList -> 3
        /// CandidateList, PopList, KmrList, MontrealList, KyotoList, EndocrineList 1 -> 5
        /// </summary>
        public int? ColorPriorityLists
        {
            get
            {
                // Only when both are null or empty does this return -1; an empty CAS with a filled
                // EC still goes on to the list checks.
                if (String.IsNullOrEmpty(CAS) && String.IsNullOrEmpty(EC)) { return -1; }
                // In C#, == binds tighter than |, so EndocrineList == 1 is its own bool term, and
                // the non-short-circuit | evaluates every operand. This test runs first, so a
                // substance on both PopList and SinList gets 5.
                if (CandidateList | PopList | KmrList | MontrealList | KyotoList | EndocrineList == 1) { return 5; }
                // Reached only when no flag of the previous tier is set. EndocrineList values
                // other than 1 or 2 count toward neither tier.
                if (SinList | StrukturverwandtList | EndocrineList == 2 | Env_Endokrin_TedxList) { return 3; }
                // Although the property is typed int?, every path returns a number and never null.
                return 1;
            }
        }

        /// <summary>
        /// The Evaluation_* scores are nullable, and null means not yet assessed: ToxAreCompleted
        /// treats it as incomplete and SubstanceColourCritical as -1.
        /// </summary>
        public int? Evaluation_PriorityLists { get; set; } = null;
        public int? Evaluation_PC { get; set; } = null;
        public int? Evaluation_HH { get; set; } = null;
        public int? Evaluation_HH_CMR { get; set; } = null;
        public int? Evaluation_HH_Endokrin { get; set; } = null;
        public int? HH_Endokrin_Properties { get; set; } = null;
        public bool? HH_Endokrin_CandidateList { get; set; } = null;
        public bool? HH_Endokrin_SinList { get; set; } = null;
        public bool? HH_Endokrin_TedxColborn_List { get; set; } = null;
        public int? HH_Endokrin_Ed_List { get; set; } = null;
        public int? HH_Endokrin_Ed_List_Number { get; set; } = null;
        public int? Evaluation_HH_Dermal { get; set; } = null;
        public int? Evaluation_HH_OtherRisks { get; set; } = null;
        public bool HH_IsEndocrine_By_Lists { get; set; } = false;
        public int? Evaluation_Env { get; set; } = null;
        public int? Evaluation_Env_AquaTox { get; set; } = null;
        public int? Evaluation_Env_PBT_Fern { get; set; } = null;
        public int? Evaluation_Env_PBT { get; set; } = null;
        /// <summary>
        /// Unlike its nullable siblings, this score is a plain int starting at 1, so it never reads
        /// as unassessed. Neither computed summary in this class uses it.
        /// </summary>
        public int Evaluation_Env_LongRangeTransport { get; set; } = 1;
        public int? Evaluation_Env_PMT { get; set; } = null;
        public int? Evaluation_Env_Endokrin { get; set; } = null;
        public bool Env_IsAnorganic { get; set; }
        /// <summary>
        /// Range accepts null, so the value is optional, but when set it must lie between 0.000001
        /// and 200000 inclusive.
        /// </summary>
        [Range(0.000001, 200000, ErrorMessage = "The value must be greater than or the value is too large.")]
        public decimal? Env_Aquatox_Acute_Value { get; set; } = null;
        [Range(0.000001, 200000, ErrorMessage = "The value must be greater than zero or the value is too large.")]
        public decimal? Env_Aquatox_Chronic_Value { get; set; } = null;
        public bool Env_PBT_Has_EUH { get; set; } = false;
        public bool Env_PBT_CandidateList { get; set; } = false;
        public bool Env_PBT_SinList { get; set; } = false;
        public int? Env_PBT_Properties { get; set; } = null;
        public int? Env_PBT_Halflife { get; set; } = null;
        [Range(0, 9999, ErrorMessage = "Value only between 0 and 9999 days with a maximum of 2 decimal places.")]
        public decimal? Env_PBT_Halflife_ValueDec { get; set; } = null;
        public int? Env_PBT_Halflife_Value { get; set; } = null;
        public int? Env_PBT_Degradability { get; set; } = null;
        public decimal? Env_PBT_BCF_Value { get; set; } = null;
        public decimal? Env_PBT_LogKow_Value { get; set; } = null;
        /// <summary>
        /// These persistence flags, together with the bioaccumulation and toxicity flags below, are
        /// the inputs that Env_PBT_By_User_Input combines.
        /// </summary>
        public bool Env_IsPersistent { get; set; } = false;
        public bool Env_IsVeryPersistent { get; set; } = false;
        public decimal? Env_PBT_Toxicity_Value { get; set; } = null;
        public bool Env_PBT_IsBioaccumulative { get; set; } = false;
        public bool Env_PBT_IsVeryBioaccumulative { get; set; } = false;
        public bool Env_PBT_IsToxic { get; set; } = false;
        [Range(0, 10000, ErrorMessage = "Negative number or the value entered is too large!")]
        public decimal? Env_LongRangeTransport_Halflife_Value { get; set; } = null;
        public int? Env_LongRangeTransport_Proof_Model { get; set; } = null;
        public int? Env_PMT_Properties { get; set; } = null;
        public bool Env_PMT_Has_EUH { get; set; } = false;
        /// <summary>
        /// The lower bound is double.MinValue, so any negative value is accepted and only values
        /// above 10000 fail.
        /// </summary>
        [Range(double.MinValue, 10000, ErrorMessage = "The value entered is too large!")]
        public decimal? Env_Mobility_LogKoc { get; set; } = null;
        public bool Env_IsMobile { get; set; } = false;
        public bool Env_IsVeryMobile { get; set; } = false;
        public int? Env_Endokrin { get; set; } = null;
        public bool Env_IsEndocrine_By_Lists { get; set; } = false;
        /// <summary>
        /// Substance_HPhrases starts as null, so the null check keeps this from throwing when
        /// phrases were never assigned. The match is an exact string comparison on HPhraseId, so
        /// only the bare "410" counts.
        /// </summary>
        public bool Env_Toxic_Has_HPhrase
        {
            get
            {
                if (Substance_HPhrases == null) { return false; }
                else
                {
                    return Substance_HPhrases.Any(x => x.HPhraseId == "410"); // Only H410 relevant for PBT and PMT Property but no impact on other compartments
                }
            }
        }
        public bool Env_Endokrin_Has_EUH { get; set; } = false;
        public bool Env_Endokrin_CandidateList { get; set; } = false;
        public bool Env_Endokrin_SinList { get; set; } = false;
        /// <summary>
        /// This flag also raises ColorPriorityLists to 3, whereas NotListed does not read it.
        /// </summary>
        public bool Env_Endokrin_TedxList { get; set; } = false;
        public int? Env_Endokrin_Ed_List_Number { get; set; }
        /// <summary>
        /// True in two cases: Env_IsVeryPersistent with Env_PBT_IsVeryBioaccumulative regardless of
        /// toxicity, or either persistence flag with either bioaccumulation flag plus
        /// Env_PBT_IsToxic. For example, persistent and bioaccumulative without toxicity gives
        /// false, while very persistent and very bioaccumulative alone gives true.
        /// </summary>
        public bool Env_PBT_By_User_Input
        {
            get { return (Env_IsVeryPersistent && Env_PBT_IsVeryBioaccumulative) || ((Env_IsPersistent || Env_IsVeryPersistent) && (Env_PBT_IsBioaccumulative || Env_PBT_IsVeryBioaccumulative) && Env_PBT_IsToxic); }
        }
        public int? Evaluation_Circ { get; set; } = null;
        public int? Evaluation_Circ_Recycling { get; set; } = null;
        public int? Evaluation_Circ_Contamination { get; set; } = null;
        public bool Circ_Recycling_NotPossible { get; set; } = false;
        /// <summary>
        /// These circularity inputs are plain ints with defaults rather than nullable scores:
        /// Circ_Integrated_Materials starts at 5 and the rest at 1, so a new instance already
        /// carries values for them.
        /// </summary>
        public int Circ_ProcessAid_Recycling { get; set; } = 1;
        public int Circ_ProcessAid_MixedWithOtherSubstances { get; set; } = 1;
        public int Circ_ProcessAid_Separation { get; set; } = 1;
        public int Circ_Integrated_Materials { get; set; } = 5;
        public int Circ_Integrated_Coating { get; set; } = 1;
        public int Circ_Integrated_Ceramic { get; set; } = 1;
        public int Circ_Integrated_Glass { get; set; } = 1;
        public int Circ_Integrated_GlassContamination { get; set; } = 1;
        public int Circ_Integrated_MetalContamination { get; set; } = 1;
        public int Circ_Integrated_PaperRecycling { get; set; } = 1;
        public int Circ_Integrated_PaperContamination { get; set; } = 1;
        public int Circ_Integrated_PlasticRecycling { get; set; } = 1;
        public int Circ_Integrated_PlasticContaminationSpecificRecycling { get; set; } = 1;
        public int Circ_Integrated_PlasticContaminationBinding { get; set; } = 1;
        public int Circ_Integrated_FibersTextilesRecycling { get; set; } = 1;
        public int Circ_Integrated_FibersTextilesContamination { get; set; } = 1;
        public int Circ_Integrated_PolymerRubber { get; set; } = 1;
        public Guid? UseCaseId { get; set; }
        public int? Evaluation_Expo_Worker { get; set; } = null;
        public decimal? Evaluation_Expo_Worker_Dermal_Percentage { get; set; } = null;
        public decimal? Evaluation_Expo_Worker_Inhalation_Percentage { get; set; } = null;
        public int? Evaluation_Expo_Consumer { get; set; } = null;
        public decimal? Evaluation_Expo_Consumer_Dermal_Percentage { get; set; } = null;
        public decimal? Evaluation_Expo_Consumer_Inhalation_Percentage { get; set; } = null;
        public decimal? Evaluation_Expo_Consumer_Oral_Percentage { get; set; } = null;
        public int? Evaluation_Expo_Environment { get; set; } = null;
        public decimal? Evaluation_Expo_Environment_Water_Percentage { get; set; } = null;
        public decimal? Evaluation_Expo_Environment_Air_Percentage { get; set; } = null;
        public decimal? Evaluation_Expo_Environment_Soil_Percentage { get; set; } = null;
        public int? Expo_VapourPressure { get; set; } = null;
        public int? Expo_Dustiness { get; set; } = null;
        public int? Expo_WaterSolubility { get; set; } = null;
        public int? Expo_EnvironmentStabilityAir { get; set; } = null;
        /// <summary>
        /// The same two concentration fields also appear on SubstanceUseCaseViewModel, which pairs
        /// a substance with a use case.
        /// </summary>
        public int? Expo_ConcentrationMixture { get; set; } = null;
        public int? Expo_ConcentrationProduct { get; set; } = null;
        public int? Expo_GasRelease { get; set; } = null;
        public int? Expo_AmountWorkingPlaceFormulation { get; set; } = null;
        public int? Expo_AmountWorkingPlace { get; set; } = null;
        public int? Expo_AmountConsumer { get; set; } = null;
        public int? Expo_AmountEnvironmentFormulation { get; set; } = null;
        public int? Expo_AmountEnvironmentUse { get; set; } = null;
        public int? Expo_AmountEnvironmentUseEmissionReduction { get; set; } = null;
        public int? Expo_AmountEnvironmentProcessing { get; set; } = null;
        public int? Expo_AmountEnvironmentProcessingConsumerProduct { get; set; } = null;
        /// <summary>
        /// Each of these climate values is optional (null passes Range), but when set it must lie
        /// between 0 and 10000 inclusive.
        /// </summary>
        [Range(0, 10000, ErrorMessage = "Negative number or the value entered is too large!")]
        public decimal? Climate_Greenhouse_Value { get; set; } = null;
        public int? Climate_Greenhouse { get; set; } = null;
        [Range(0, 10000, ErrorMessage = "Negative number or the value entered is too large!")]
        public decimal? Climate_CO2_Value { get; set; } = null;
        public int? Climate_CO2 { get; set; } = null;
        [Range(0, 10000, ErrorMessage = "Negative number or the value entered is too large!")]
        public decimal? Climate_OzoneDepletion_Value { get; set; } = null;
        public int? Climate_OzoneDepletion { get; set; } = null;
        public int? Evaluation_Climate { get; set; } = null;
        public int? Evaluation_Climate_Greenhouse { get; set; } = null;
        public int? Evaluation_Climate_CO2 { get; set; } = null;
        public int? Evaluation_Climate_OzoneDepletion { get; set; } = null;
        public int? Evaluation_Ress { get; set; } = null;
        public int? Evaluation_Ress_Energy { get; set; } = null;
        public int? Evaluation_Ress_Water { get; set; } = null;
        public int? Evaluation_Ress_RawMaterial { get; set; } = null;
        public int? Ress_EnergyConsumption { get; set; } = null;
        [Range(0, 1000000, ErrorMessage = "Negative number or the value entered is too large!")]
        public decimal? Ress_EnergyConsumption_Value { get; set; } = null;
        public int? Ress_WaterConsumption { get; set; } = null;
        /// <summary>
        /// Two checks apply to one value: WholeNumber rejects fractions such as 1.5, and Range caps
        /// it at 10^12. A null value passes both.
        /// </summary>
        [WholeNumber(ErrorMessage = "Please enter an integer"), Range(0, 1000000000000, ErrorMessage = "Negative number or the value entered is too large!")]
        public decimal? Ress_WaterConsumption_Value { get; set; } = null;
        public int? Ress_Renewable_Choice { get; set; } = null;
        public int? Ress_SignificantAreas { get; set; } = null;
        public int? Ress_CultivationStandards { get; set; } = null;
        public int? Ress_CultivationConcurrency { get; set; } = null;
        public int? Ress_RawMaterial_SocialEcological { get; set; } = null;
        public int? Ress_RawMaterial_Critical { get; set; } = null;
        public int? Evaluation_SupplyChain { get; set; } = null;
        public int? Evaluation_SupplyChain_Worker { get; set; } = null;
        public int? Evaluation_SupplyChain_Environment { get; set; } = null;
        public int? Evaluation_SupplyChain_Social { get; set; } = null;
        public int? Substitution_Reason { get; set; } = null;
        public int? Substitution_Availability { get; set; } = null;
        public int? Substitution_NumberOfSubstances { get; set; } = null;
        public int? Substitution_Integration { get; set; } = null;
        public int? Substitution_Requirement { get; set; } = null;
        public int? Substitution_Specific { get; set; } = null;
        public int? Substitution_ChemicalProperties { get; set; } = null;
        public int? Substitution_Regulatory { get; set; } = null;
        public int? Substitution_ComplexityPurpose { get; set; } = null;
        public int? Substitution_ComplexityPurposeMixture { get; set; } = null;
        public int? Substitution_ComplexityDispensability { get; set; } = null;
        public int? Evaluation_Substitution_Availability { get; set; } = null;
        public int? Evaluation_Substitution_Characteristics { get; set; } = null;
        public int? Evaluation_Substitution_Regulatory { get; set; } = null;
        public int? Evaluation_Substitution { get; set; } = null;
        /// <summary>
        /// The Ranking_* values are plain ints starting at 0. None of them feeds the computed
        /// properties in this class.
        /// </summary>
        public int Ranking_PriorityLists { get; set; } = 0;
        public int Ranking_PC { get; set; } = 0;
        public int Ranking_HH { get; set; } = 0;
        public int Ranking_HH_CMR { get; set; } = 0;
        public int Ranking_HH_Dermal { get; set; } = 0;
        public int Ranking_HH_Endokrin { get; set; } = 0;
        public int Ranking_HH_OtherRisks { get; set; } = 0;
        public int Ranking_Env { get; set; } = 0;
        public int Ranking_Env_Aquatox { get; set; } = 0;
        public int Ranking_Env_PBT_Fern { get; set; } = 0;
        public int Ranking_Env_PMT { get; set; } = 0;
        public int Ranking_Env_Endokrin { get; set; } = 0;
        public int Ranking_Climate { get; set; } = 0;
        public int Ranking_Climate_Greenhouse { get; set; } = 0;
        public int Ranking_Climate_CO2 { get; set; } = 0;
        public int Ranking_Climate_OzoneDepletion { get; set; } = 0;
        public int Ranking_Resources { get; set; } = 0;
        public int Ranking_Ress_Energy { get; set; } = 0;
        public int Ranking_Ress_Water { get; set; } = 0;
        public int Ranking_Ress_RawMaterial { get; set; } = 0;
        public int Ranking_Circ { get; set; } = 0;
        public int Ranking_Circ_Recycling { get; set; } = 0;
        public int Ranking_Circ_Contamination { get; set; } = 0;
        public int Ranking_Expo_Worker { get; set; } = 0;
        public int Ranking_Expo_Consumer { get; set; } = 0;
        public int Ranking_Expo_Environment { get; set; } = 0;
        public int Ranking_SupplyChain { get; set; } = 0;
        public int Ranking_SupplyChain_Worker { get; set; } = 0;
        public int Ranking_SupplyChain_Environment { get; set; } = 0;
        public int Ranking_SupplyChain_Social { get; set; } = 0;

        /// <summary>
        /// Starts as null, so any code that enumerates it must assign it or null-check it first, as
        /// Env_Toxic_Has_HPhrase does.
        /// </summary>
        public List<Substance_HPhraseViewModel> Substance_HPhrases { get; set; } = null!;
    }
}
