/*
 * Joins a substance Guid to an HPhraseId string; SubstanceViewModel.Env_Toxic_Has_HPhrase compares
 * that string against "410".
 */
using System;

namespace ChemSelectLib.ViewModel
{
    public class Substance_HPhraseViewModel
    {
        public int Id { get; set; }
        public Guid SubstanceId { get; set; }
        public string HPhraseId { get; set; } = string.Empty;
        public HPhraseViewModel HPhrase { get; set; } = null!;
    }
}
