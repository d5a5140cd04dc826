/*
 * Holds a mixture's identity, descriptive fields, stored evaluation, substitution and ranking
 * values, and its component substances and H phrases. Most members are plain storage. The
 * CategoryValue_ properties are computed on every read by CalculateCategoryValue, which walks
 * MixtureSubstances and weights each component's selected substance evaluation by its
 * concentration. A component without a loaded Substance scores 0 for its share, and any percentage
 * not covered by the components is scored at 4 per point.
 */
using System.ComponentModel.DataAnnotations;

namespace ChemSelectLib.ViewModel;

public class MixtureViewModel
{
    public Guid Id { get; set; }
    public Guid UserId { get; set; }
    public int RoleId { get; set; }

    /// <summary>
    /// The name is required and capped at 500 characters, and its empty default fails Required
    /// until a name is set. ArticleNumber and Remarks carry only length caps, so empty values pass.
    /// </summary>
    [Required(ErrorMessage = "Please enter a name for the mixture!")]
    [StringLength(500, ErrorMessage = "Please no more than 500 characters!")]
    public string MixtureName { get; set; } = string.Empty;

    [StringLength(50, ErrorMessage = "Please no more than 50 characters!")]
    public string ArticleNumber { get; set; } = string.Empty;
    /// <summary>
    /// Evaluation_PC has no default and stays null, whereas Evaluation_PriorityLists and the
    /// evaluation properties below start at -1.
    /// </summary>
    public int? Evaluation_PC { get; set; }
    public int? Evaluation_PriorityLists { get; set; } = -1;

    [StringLength(1200, ErrorMessage = "Length cannot be more than 1200!")]
    public string Remarks { get; set; } = string.Empty;

    public Guid? SupplierId { get; set; }

    /// <summary>
    /// All Evaluation_ values from here start at -1 rather than null; when -1 comes from a
    /// substance, CalculateCategoryValue maps it to 4.
    /// </summary>
    public int? Evaluation_HH { get; set; } = -1;
    public int? Evaluation_HH_CMR { get; set; } = -1;
    public int? Evaluation_HH_Endokrin { get; set; } = -1;
    public int? Evaluation_HH_Dermal { get; set; } = -1;
    public int? Evaluation_HH_OtherRisks { get; set; } = -1;

    public int? Evaluation_Env { get; set; } = -1;
    public int? Evaluation_Env_AquaTox { get; set; } = -1;
    public int? Evaluation_Env_PBT { get; set; } = -1;
    public int? Evaluation_Env_PBT_Fern { get; set; } = -1;
    public int? Evaluation_Env_PMT { get; set; } = -1;
    public int? Evaluation_Env_Endokrin { get; set; } = -1;

    public int? Evaluation_Expo_Worker { get; set; } = -1;
    public int? Evaluation_Expo_Worker_Dermal { get; set; } = -1;
    public int? Evaluation_Expo_Worker_Inhalation { get; set; } = -1;

    public int? Evaluation_Expo_Consumer { get; set; } = -1;
    public int? Evaluation_Expo_Consumer_Dermal { get; set; } = -1;
    public int? Evaluation_Expo_Consumer_Inhalation { get; set; } = -1;
    public int? Evaluation_Expo_Consumer_Oral { get; set; } = -1;
    public int? Evaluation_Expo_Environment { get; set; } = -1;
    public int? Evaluation_Expo_Environment_Water { get; set; } = -1;
    public int? Evaluation_Expo_Environment_Air { get; set; } = -1;
    public int? Evaluation_Expo_Environment_Soil { get; set; } = -1;

    public int? Evaluation_Climate { get; set; } = -1;
    public int? Evaluation_Climate_Greenhouse { get; set; } = -1;
    public int? Evaluation_Climate_CO2 { get; set; } = -1;
    public int? Evaluation_Climate_OzoneDepletion { get; set; } = -1;

    public int? Evaluation_Ress { get; set; } = -1;
    public int? Evaluation_Ress_Energy { get; set; } = -1;
    public int? Evaluation_Ress_Water { get; set; } = -1;
    public int? Evaluation_Ress_RawMaterial { get; set; } = -1;

    public int? Evaluation_Circ { get; set; } = -1;
    public int? Evaluation_Circ_Recycling { get; set; } = -1;
    public int? Evaluation_Circ_Contamination { get; set; } = -1;

    public int? Evaluation_SupplyChain { get; set; } = -1;
    public int? Evaluation_SupplyChain_Worker { get; set; } = -1;
    public int? Evaluation_SupplyChain_Environment { get; set; } = -1;
    public int? Evaluation_SupplyChain_Social { get; set; } = -1;

    /// <summary>
    /// Substitution choices start at fixed non-null codes, except
    /// Substitution_ComplexityDispensability, which has no default and stays null.
    /// </summary>
    public int? Substitution_Availability { get; set; } = 720001;
    public int? Substitution_ComplexityPurpose { get; set; } = 731001;
    public int? Substitution_ComplexityDispensability { get; set; }
    public int? Substitution_NumberOfSubstances { get; set; }= 721001;
    public int? Substitution_Integration { get; set; } = 722001;
    public int? Substitution_Requirement { get; set; } = 729001;
    public int? Substitution_Specific { get; set; } = 724001;
    public int? Substitution_ChemicalProperties { get; set; } = 725001;
    public int? Substitution_Regulatory { get; set; } = 733001;

    /// <summary>
    /// These substitution evaluations use the same -1 starting value as the other evaluations.
    /// </summary>
    public int? Evaluation_Substitution_Availability { get; set; } = -1;
    public int? Evaluation_Substitution_Characteristics { get; set; } = -1;
    public int? Evaluation_Substitution_Regulatory { get; set; } = -1;
    public int? Evaluation_Substitution { get; set; } = -1;

    public bool IsChanged { get; set; }
    public bool IsSelected { get; set; }
    
    /// <summary>
    /// Both collections start empty and stay non-null unless replaced; CalculateCategoryValue
    /// iterates MixtureSubstances on each call.
    /// </summary>
    public List<MixtureSubstanceViewModel> MixtureSubstances { get; set; } = new();
    public List<Mixture_HPhraseViewModel> Mixture_HPhrases { get; set; } = new();

    /// <summary>
    /// Sums evaluation times concentration over all components, then adds 4 per missing percentage
    /// point, so the unassigned share is scored like an evaluation of 4. Example: A evaluated 2 at
    /// 30 and B at -1 (counted as 4) at 50 give 60 + 200 = 260, and the missing 20 adds 80, for
    /// 340.
    /// </summary>
    private decimal CalculateCategoryValue(Func<SubstanceViewModel, int?> propertySelector)
    {
        decimal categoryValueSubstances = 0;

        foreach (var mixtureSubstance in MixtureSubstances)
        {
            // A component whose Substance is not loaded (as in a request body) counts as null.
            var substance = mixtureSubstance.Substance;
            var propertyValue = substance is null ? null : propertySelector(substance);

            // Null and -2 add nothing, -1 counts as 4, and any other value is used as it is.
            int evaluation = propertyValue switch
            {
                null => 0,
                (-2) => 0,
                (-1) => 4,
                _ => propertyValue.GetValueOrDefault()
            };

            // A component with no usable concentration contributes 0 here, since
            // ConcentrationFixOrAverage falls back to 0 or null.
            categoryValueSubstances += Convert.ToDecimal(evaluation) * mixtureSubstance.ConcentrationFixOrAverage.GetValueOrDefault();
        }

        // Sum skips null concentrations and yields 0 for an empty list, so .Value is always
        // present; with no components the missing share is 100.
        var concentrationMissing = 100 - MixtureSubstances.Sum(x => x.ConcentrationFixOrAverage).Value;

        // A missing share of 100 or more adds a flat 400, the same as 100 × 4; when the
        // concentrations total 100 or more, nothing is added.
        if (concentrationMissing >= 100)
        {
            categoryValueSubstances += 400;
        }
        else if (concentrationMissing > 0)
        {
            categoryValueSubstances += concentrationMissing * 4;
        }

        return categoryValueSubstances;
    }

    /// <summary>
    /// Plain flags with no logic here; CalculateCategoryValue does not read them.
    /// </summary>
    public bool Above25PercentThresholdGreenhouse { get; set; } = false;
    public bool Above25PercentThresholdCO2 { get; set; } = false;
    public bool Above25PercentThresholdOzoneDepletion { get; set; } = false;
    public bool Above25PercentThresholdEnergy { get; set; } = false;
    public bool Above25PercentThresholdWater { get; set; } = false;
    public bool Above25PercentThresholdRawMaterial { get; set; } = false;

    /// <summary>
    /// Each category value is recalculated from the selected substance evaluation on every read, so
    /// reading several of them repeats the loop each time.
    /// </summary>
    public decimal CategoryValue_ClimateGreenhouse => CalculateCategoryValue(x => x.Evaluation_Climate_Greenhouse);
    public decimal CategoryValue_ClimateCO2 => CalculateCategoryValue(x => x.Evaluation_Climate_CO2);
    public decimal CategoryValue_ClimateOzoneDepletion => CalculateCategoryValue(x => x.Evaluation_Climate_OzoneDepletion);
    public decimal CategoryValue_Circ_Recycling => CalculateCategoryValue(x => x.Evaluation_Circ_Recycling);
    public decimal CategoryValue_Circ_Contamination => CalculateCategoryValue(x => x.Evaluation_Circ_Contamination);
    public decimal CategoryValue_Resources_Energy => CalculateCategoryValue(x => x.Evaluation_Ress_Energy);
    public decimal CategoryValue_Resources_Water => CalculateCategoryValue(x => x.Evaluation_Ress_Water);
    public decimal CategoryValue_Resources_RawMaterial => CalculateCategoryValue(x => x.Evaluation_Ress_RawMaterial);

    /// <summary>
    /// Ranking and percentage values are plain stored numbers; nothing in this class derives them
    /// from the components.
    /// </summary>
    public int Ranking_PriorityLists { get; set; }
    public int Ranking_PC { get; set; }

    public int Ranking_Humantox { get; set; }
    public int Ranking_HH_CMR { get; set; }
    public int Ranking_HH_Endokrin { get; set; }
    public int Ranking_HH_Dermal { get; set; }
    public int Ranking_HH_OtherRisks { get; set; }

    public int Ranking_EnvironmentalTox { get; set; }
    public int Ranking_Env_Aquatox { get; set; }
    public int Ranking_Env_PBT_Fern { get; set; }
    public int Ranking_Env_PMT { get; set; }
    public int Ranking_Env_Endokrin { get; set; }

    public int Ranking_Expo_Worker { get; set; }

    /// <summary>
    /// Each decimal Percentage_ value sits beside the int Ranking_ value for the same route.
    /// </summary>
    public decimal Percentage_Expo_Worker_Dermal { get; set; }
    public int Ranking_Expo_Worker_Dermal { get; set; }

    public decimal Percentage_Expo_Worker_Inhalation { get; set; }
    public int Ranking_Expo_Worker_Inhalation { get; set; }

    public int Ranking_Expo_Consumer { get; set; }
    public decimal Percentage_Expo_Consumer_Dermal { get; set; }
    public int Ranking_Expo_Consumer_Dermal { get; set; }

    public decimal Percentage_Expo_Consumer_Inhalation { get; set; }
    public int Ranking_Expo_Consumer_Inhalation { get; set; }

    public decimal Percentage_Expo_Consumer_Oral { get; set; }
    public int Ranking_Expo_Consumer_Oral { get; set; }

    public int Ranking_Expo_Environment { get; set; }

    public decimal Percentage_Expo_Environment_Water { get; set; }
    public int Ranking_Expo_Environment_Water { get; set; }

    public decimal Percentage_Expo_Environment_Air { get; set; }
    public int Ranking_Expo_Environment_Air { get; set; }

    public decimal Percentage_Expo_Environment_Soil { get; set; }
    public int Ranking_Expo_Environment_Soil { get; set; }

    public int Ranking_Climate { get; set; }
    public int Ranking_Climate_Greenhouse { get; set; }
    public int Ranking_Climate_CO2 { get; set; }
    public int Ranking_Climate_OzoneDepletion { get; set; }

    public int Ranking_Resources { get; set; }
    public int Ranking_Resources_Energy { get; set; }
    public int Ranking_Resources_Water { get; set; }
    public int Ranking_Resources_RawMaterial { get; set; }

    public int Ranking_Circ { get; set; }
    public int Ranking_Circ_Recycling { get; set; }
    public int Ranking_Circ_Contamination { get; set; }

    public int Ranking_SupplyChain { get; set; }
    public int Ranking_SupplyChain_Worker { get; set; }
    public int Ranking_SupplyChain_Environment { get; set; }
    public int Ranking_SupplyChain_Social { get; set; }
}
