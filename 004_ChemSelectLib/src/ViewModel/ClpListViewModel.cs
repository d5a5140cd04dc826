/*
 * Carries one substance entry with its identifiers and two phrase strings; every string except the
 * nullable ID starts empty, never null.
 */
namespace ChemSelectLib.ViewModel;

public class ClpListViewModel
{
    public string? ID { get; set; }
    public string Substance { get; set; } = string.Empty;
    public string EC { get; set; } = string.Empty;
    public string CAS { get; set; } = string.Empty;
    public string HPhrase { get; set; } = string.Empty;
    public string EuhPhrase { get; set; } = string.Empty;
}
