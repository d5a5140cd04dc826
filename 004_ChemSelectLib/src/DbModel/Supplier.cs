namespace ChemSelectLib.DbModel;

using System.ComponentModel.DataAnnotations.Schema;

/// <summary>
/// Class representing the supplier of a substance for a concept.
/// </summary>
[Table("Supplier")]
public class Supplier
{
    /// <summary>
    /// Primary Key of the supplier.
    /// </summary>
    [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
    public Guid Id { get; set; }

    /// <summary>
    /// Primary key of the owner of this supplier.
    /// </summary>
    public Guid UserId { get; set; }

    /// <summary>
    /// Name of the supplier.
    /// </summary>
    [Column(TypeName = "varchar(500)")]
    public string? SupplierName { get; set; }

    /// <summary>
    /// Responsibility Index for worker.
    /// </summary>
    public int ResponsibilityWorker { get; set; }

    /// <summary>
    ///  Responsibility Index for environment.
    /// </summary>
    public int ResponsibilityEnvironment { get; set; }

    /// <summary>
    /// Responsibility Index for social aspects.
    /// </summary>
    public int ResponsibilitySocial { get; set; }
}
