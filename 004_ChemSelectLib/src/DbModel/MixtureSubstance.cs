using System;
using System.ComponentModel.DataAnnotations.Schema;


namespace ChemSelectLib.DbModel
{
    /// <summary>
    /// Link class for n:m link, 
    ///     connecting mixture and substance
    /// </summary>

    [Table("MixtureSubstance")]
    public class MixtureSubstance
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public Guid Id { get; set; }
        /// <summary>
        /// Both keys start at Guid.Empty, so a link has to be given real ids before it is saved.
        /// </summary>
        public Guid MixtureId { get; set; } = Guid.Empty;
        public Guid SubstanceId { get; set; } = Guid.Empty;

        /// <summary>
        /// decimal(9,6) keeps 6 decimal places and at most 3 digits before the point, so the
        /// largest value is 999.999999. For example, 12.5 fits, but 1000 does not.
        /// </summary>
        [Column(TypeName = "decimal(9,6)")]
        public decimal? Concentration { get; set; }

        [Column(TypeName = "decimal(9,6)")]
        public decimal? ConcentrationMin { get; set; }

        [Column(TypeName = "decimal(9,6)")]
        public decimal? ConcentrationMax { get; set; }

        /// <summary>
        /// Link class to Substance
        /// </summary>
        public Substance Substance { get; set; }

        /// <summary>
        /// Link class to Mixture
        /// </summary>
        public Mixture Mixture { get; set; }


    }

}
