/*
 * Plain data holder for one candidate list row: text identifiers and a name, a set of nullable
 * flags, and a free-text Properties string. It has no behaviour.
 */
namespace ChemSelectLib.ViewModel;

public class CandidateListViewModel
{
    public int Id { get; set; }
    public string Order_ { get; set; } = string.Empty;
    public string CAS { get; set; } = string.Empty;
    public string EU { get; set; } = string.Empty;
    public string SubstanceName { get; set; } = string.Empty;
    /// <summary>
    /// Each flag is nullable but starts as false rather than null, so a flag is null only if null
    /// is assigned explicitly.
    /// </summary>
    public bool? VPVB { get; set; } = false;
    public bool? PBT { get; set; } = false;
    public bool? PMT { get; set; } = false;
    public bool? EDC { get; set; } = false;
    public bool? EDC_HH { get; set; } = false;
    public bool? EDC_Env { get; set; } = false;
    public bool? C { get; set; } = false;
    public bool? M { get; set; } = false;
    public bool? R { get; set; } = false;
    public string Properties { get; set; } = string.Empty;
}
