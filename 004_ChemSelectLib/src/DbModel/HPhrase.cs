/*
 * Maps one row of the HPhrase table: a string key, fixed-width varchar text fields, and a set of
 * nullable integer scores split into human and environmental groups.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace ChemSelectLib.DbModel
{
    /// <summary>
    /// HPhrase entity class
    /// </summary>
    [Table("HPhrase")]
    public class HPhrase
    {
        /// <summary>
        /// The key is a string, so EF's key-by-name convention does not make the database generate
        /// it. Callers must set it before saving, and it must fit in 10 characters.
        /// </summary>
        [Column(TypeName = "varchar(10)")]
        public string Id { get; set; }

        [Column(TypeName = "varchar(10)")]
        public string HSatz { get; set; } = string.Empty;

        /// <summary>
        /// None of the scores has an initialiser, so each starts as null and stays apart from a
        /// stored 0.
        /// </summary>
        public int? PcRisk { get; set; }
        public int? HumanRisk_CMR { get; set; }
        public int? HumanRisk_Hormone { get; set; }
        public int? HumanRisk_Dermal { get; set; }
        public int? HumanRisk_Other { get; set; }
        public int? EnvRisk_AquaToxAndOzone { get; set; }
        public int? EnvRisk_PBTAndLongRangeTransport { get; set; }

        public int? EnvRisk_PMT { get; set; }
        public int? EnvRisk_Hormone { get; set; }

        [Column(TypeName = "varchar(3)")]
        public string Serie { get; set; } = string.Empty;
        [Column(TypeName = "varchar(20)")]
        public string HSatzTextId { get; set; } = string.Empty;
        [Column(TypeName = "varchar(160)")]
        public string HSatzText { get; set; } = string.Empty;
    }
}
