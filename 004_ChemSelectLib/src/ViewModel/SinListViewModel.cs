/*
 * Holds one SIN list row: identity text, H-sentence text, one bool per listed property (all false
 * by default) and descriptive strings for group, inclusion reason, synonyms and substitution
 * options.
 */
namespace ChemSelectLib.ViewModel
{
    public class SinListViewModel
    {
        public int Id { get; set; }
        /// <summary>
        /// Geaendert and Stoffname start as null despite their non-nullable type, so whoever fills
        /// a row must set both.
        /// </summary>
        public string Geaendert { get; set; } = null!;
        public string Stoffname { get; set; } = null!;
        /// <summary>
        /// These nullable text fields start empty rather than null, but they may still be set to
        /// null later.
        /// </summary>
        public string? HSaetze { get; set; } = string.Empty;
        public string? CAS { get; set; } = string.Empty;
        public string? EC { get; set; } = string.Empty;
        public bool EDC { get; set; } = false;
        public bool C { get; set; } = false;
        public bool M { get; set; } = false;
        public bool R { get; set; } = false;
        public bool PBT { get; set; } = false;
        public bool vPvB { get; set; } = false;
        public bool PMT { get; set; } = false;
        public bool vPvM { get; set; } = false;
        public bool Respiratory { get; set; } = false;
        public bool EquivalentLevel { get; set; } = false;
        public string SinGroup { get; set; } = string.Empty;
        public string ReasonForInclusion { get; set; } = string.Empty;
        public string Synonyms { get; set; } = string.Empty;
        public string SubstitutionOptions { get; set; } = string.Empty;

    }
}
