/*
 * Pairs a CAS string with a chemical name; both start empty, never null.
 */
namespace ChemSelectLib.ViewModel;

public class MontrealListViewModel
{
    public string CAS { get; set; } = string.Empty;
    public string ChemicalName { get; set; } = string.Empty;
}
