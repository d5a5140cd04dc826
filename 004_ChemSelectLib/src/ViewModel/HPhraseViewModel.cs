namespace ChemSelectLib.ViewModel;

/// <summary>
/// Describes one H phrase entry with its text, evaluations and risk sub-scores, and derives a
/// general human risk and a general environmental risk, each as the largest of four sub-scores.
/// </summary>
public class HPhraseViewModel
{
    public string Id { get; set; }
    public string HSatz { get; set; } = string.Empty;
    public string Serie { get; set; } = string.Empty;
    public string HSatzTextId { get; set; } = string.Empty;
    public string HSatzText { get; set; } = string.Empty;
    public bool ExpositionspfadRelevant { get; set; }
    public int Farbe { get; set; }
    public int? EvaluationGeneral { get; set; }
    public int? EvaluationDermal { get; set; }
    public int? EvaluationInhalation { get; set; }
    public int? PBT { get; set; }
    public bool IsSelected { get; set; }
    public int? PcRisk { get; set; }

    /// <summary>
    /// Takes the largest of the four human sub-scores, counting null as 1, so the result is never
    /// below 1; e.g. CMR 3 with the rest null gives 3.
    /// </summary>
    public int HumanRiskGeneral => new[] { HumanRisk_CMR ?? 1, HumanRisk_Hormone ?? 1, HumanRisk_Dermal ?? 1, HumanRisk_Other ?? 1 }.Max();
    public int? HumanRisk_CMR { get; set; }
    public int? HumanRisk_Hormone { get; set; }
    public int? HumanRisk_Dermal { get; set; }
    public int? HumanRisk_Other { get; set; }

    /// <summary>
    /// Applies the same rule to the four environmental sub-scores: nulls count as 1 and the largest
    /// value wins.
    /// </summary>
    public int EnvironmentalRiskGeneral => new[] { EnvRisk_AquaToxAndOzone ?? 1, EnvRisk_PBTAndLongRangeTransport ?? 1, EnvRisk_PMT ?? 1, EnvRisk_Hormone ?? 1 }.Max();
    public int? EnvRisk_AquaToxAndOzone { get; set; }
    public int? EnvRisk_PBTAndLongRangeTransport { get; set; }
    public int? EnvRisk_PMT { get; set; }
    public int? EnvRisk_Hormone { get; set; }
}
