/*
 * Holds one exposure result row with its factors and a maximum, and derives a final score and that
 * score's share of the maximum.
 */
namespace ChemSelectLib.ViewModel;

public class ExpositionResultViewModel
{
    public Guid? SubstanceId { get; set; }
    public int Aktiv { get; set; }    
    public int SchutzgutId { get; set; }
    public string? Schutzgut { get; set; }
    public int ZyklusId { get; set; }
    public string? Zyklus { get; set; }
    public string? Pfad { get; set; }
    public int PfadId { get; set; }
    public decimal R { get; set; }    
    public decimal Fconc { get; set; }
    public decimal Fmob { get; set; }
    public decimal Fm { get; set; }
    public decimal Ft { get; set; }
    public decimal Max { get; set; }
    public string? Details { get; set; }
    public bool IsChanged { get; set; }

    /// <summary>
    /// Below 1 the raw R is returned with no factors applied; otherwise each factor that is exactly
    /// 0 counts as 1, e.g. R=2, Fconc=0.5, Fmob=0, Fm=2, Ft=0 gives 2.
    /// </summary>
    public decimal CalculatedResult
    {
        get
        {
            if (R < 1)
            {
                return R;
            }

            return R * (Fconc == 0 ? 1 : Fconc) * (Fmob == 0 ? 1 : Fmob) * (Fm == 0 ? 1 : Fm) *(Ft == 0 ? 1 : Ft);
        }
    }

    /// <summary>
    /// Returns 0 when the result or Max is not positive; otherwise result/Max*100, e.g. a result of
    /// 2 with Max 8 gives 25.
    /// </summary>
    public decimal Percentage
    {
        get
        {
            if (CalculatedResult <= 0)
            {
                return 0;
            }

            if (Max > 0)
            {
                return CalculatedResult/Max * 100;
            }

            return 0;
        }
    }
}
