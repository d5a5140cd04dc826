/*
 * Holds one row of the POP list: two integer keys plus Stoffname, CAS and EG strings that start
 * empty instead of null.
 */
namespace ChemSelectLib.ViewModel
{
    public class PopListViewModel
    {
        public int ID { get; set; }
        public int SubId { get; set; }
        public string Stoffname { get; set; } = string.Empty;
        public string CAS { get; set; } = string.Empty;
        public string EG { get; set; } = string.Empty;
    }
}
