/*
 * Holds one TedxColborn list entry with name, alternative names, CASNos and use categories, each a
 * string defaulting to empty.
 */
namespace ChemSelectLib.ViewModel
{
    public class TedxColbornViewModel
    {
        public string ChemicalName { get; set; } = string.Empty;
        public string AlternativeNames { get; set; } = string.Empty;
        public string CASNos { get; set; } = string.Empty;
        public string CategoriesOfUse { get; set; } = string.Empty;
    }
}
