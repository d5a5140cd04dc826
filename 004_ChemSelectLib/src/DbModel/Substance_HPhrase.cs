namespace ChemSelectLib.DbModel;

using System.ComponentModel.DataAnnotations.Schema;
using ChemSelectLib.DbModel;

/// <summary>
/// Class about hazard phrases of a substance in a concept
/// </summary>
[Table("Substance_HPhrase")]
public class Substance_HPhrase
{
    /// <summary>
    /// Primary key of the table.
    /// </summary>
    [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
    public int Id { get; set; }

    /// <summary>
    /// Id of the substance, the hazard phrase is for.
    /// </summary>
    public Guid SubstanceId { get; set; }

    /// <summary>
    /// Chemical substance.
    /// </summary>
    public Substance? Substance { get; set; }

    /// <summary>
    /// Id of the hazard phrase.
    /// </summary>
    public string HPhraseId { get; set; }

    /// <summary>
    /// Hazard phrase valid for the substance.
    /// </summary>
    public HPhrase? HPhrase { get; set; }
}
