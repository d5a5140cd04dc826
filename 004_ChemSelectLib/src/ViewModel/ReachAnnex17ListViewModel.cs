/*
 * Holds one REACH Annex 17 list row. Every field, the entry number included, is text that starts
 * empty rather than null.
 */
namespace ChemSelectLib.ViewModel
{
    public class ReachAnnex17ListViewModel
    {
        public string Substance { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string EC { get; set; } = string.Empty;
        public string CAS { get; set; } = string.Empty;
        public string EntryNo { get; set; } = string.Empty;
    }
}
