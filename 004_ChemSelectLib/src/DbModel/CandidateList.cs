/*
 * Maps one row of the CandidateList table through data annotations: Id is the key by EF
 * convention, the text columns get fixed varchar widths and start empty, and the flag columns are
 * nullable booleans.
 */
using System.ComponentModel.DataAnnotations.Schema;


namespace ChemSelectLib.DbModel
{
    /// <summary>
    /// Class to describe an entry of the substance candidate list feed
    /// </summary>
    [Table("CandidateList")]
    public class CandidateList
    {
        public int Id { get; set; }

        [Column(TypeName = "varchar(50)")]
        public string Order_ { get; set; } = string.Empty;

        [Column(TypeName = "varchar(500)")]
        public string CAS { get; set; } = string.Empty;

        [Column(TypeName = "varchar(200)")]
        public string EU { get; set; } = string.Empty;
        
        [Column(TypeName = "varchar(500)")]
        public string SubstanceName { get; set; } = string.Empty;
        
        /// <summary>
        /// Each flag starts as false on a new object, so null appears only when it is read from the
        /// database or assigned.
        /// </summary>
        public bool? VPVB { get; set; } = false;
        public bool? PBT { get; set; } = false;
        public bool? EDC { get; set; } = false;
        public bool? C { get; set; } = false;
        public bool? M { get; set; } = false;
        public bool? R { get; set; } = false;

        [Column(TypeName = "varchar(300)")]
        public string Properties { get; set; } = string.Empty;


    }
}
