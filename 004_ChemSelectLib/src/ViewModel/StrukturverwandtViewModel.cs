/*
 * Pairs a CAS number with a chemical name, both empty by default.
 */
namespace ChemSelectLib.ViewModel
{
    public class StrukturverwandtViewModel
    {
        public string CasNumber { get; set; } = string.Empty;
        public string ChemicalName { get; set; } = string.Empty;
    }
}
