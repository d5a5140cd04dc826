/*
 * Data holder for one step row: text and topic fields, TrueStep and FalseStep, and water, soil and
 * air strings for each of the true and false branches. All fields are nullable strings.
 */
namespace ChemSelectLib.ViewModel;

public class ExpositionStepsViewModel
{
    public string? TextId { get; set; }
    public string? Id { get; set; }
    public string? Eigenschaft { get; set; }
    public string? ThemaID { get; set; }
    public string? Thema { get; set; }
    public string? Text { get; set; }
    public string? TrueStep { get; set; }
    public string? FalseStep { get; set; }
    public string? TrueWater { get; set; }
    public string? TrueSoil { get; set; }
    public string? TrueAir { get; set; }
    public string? FalseWater { get; set; }
    public string? FalseSoil { get; set; }
    public string? FalseAir { get; set; }
    public string? Hilfe { get; set; }
}
