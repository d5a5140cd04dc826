using System.ComponentModel.DataAnnotations.Schema;

namespace ChemSelectLib.DbModel
{
    /// <summary>
    /// Link class describing n:m - relationships between Mixture and H-Phrases
    /// </summary>
    [Table("Mixture_HPhrase")]
    public class Mixture_HPhrase
    {
        /// <summary>
        /// The key is an int that the store generates, unlike the Guid keys on the mixture side.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }
        public Guid MixtureId { get; set; }
        /// <summary>
        /// Link class to Mixture
        /// </summary>
        public Mixture Mixture { get; set; }
        /// <summary>
        /// The key is a string because HPhrase.Id is a varchar(10) text key.
        /// </summary>
        public string HPhraseId { get; set; }
        /// <summary>
        /// Link class to H-Phrases
        /// </summary>
        public HPhrase HPhrase { get; set; }

    }
}
