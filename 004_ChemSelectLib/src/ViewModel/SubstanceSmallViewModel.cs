/*
 * Carries part of a substance's SubstanceViewModel data (Id, UserId, name, CAS, EC and an optional
 * SupplierId) without any validation attributes.
 */
namespace ChemSelectLib.ViewModel
{
    public class SubstanceSmallViewModel
    {
        public Guid Id { get; set; } = Guid.Empty;
        public Guid UserId { get; set; }
        public string SubstanceName { get; set; } = string.Empty;
        public string CAS { get; set; } = string.Empty;
        public string EC { get; set; } = string.Empty;
        public Guid? SupplierId { get; set; }
    }
}
