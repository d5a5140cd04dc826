/*
 * Pairs a CAS string with a Stoff string; both start empty.
 */
namespace ChemSelectLib.ViewModel;

public class KmrListViewModel
{
    public string CAS { get; set; } = string.Empty;
    public string Stoff { get; set; } = string.Empty; 
}
