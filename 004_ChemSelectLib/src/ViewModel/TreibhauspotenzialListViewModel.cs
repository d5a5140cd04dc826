/*
 * Holds a CAS number and Stoffname for one Treibhauspotenzial list entry.
 */
namespace ChemSelectLib.ViewModel
{
    public class TreibhauspotenzialListViewModel
    {
        public string CAS { get; set; } = string.Empty;
        public string Stoffname { get; set; } = string.Empty;
    }
}
