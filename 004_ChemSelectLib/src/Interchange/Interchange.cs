using System.Text.Json;
using ChemSelectLib.DbModel;

namespace ChemSelectLib.Interchange
{


    /// <summary>
    /// ImportRecord for database import
    /// </summary>

    public class ImportRecord
    {
        /// <summary>
        /// None of these lists is initialised, so a record built in code, or read from input that
        /// leaves a list out, holds null there.
        /// </summary>
        public List<IcMixture> Mixtures { get; set; }
        public List<IcSubstance> Substances { get; set; }
        public List<IcSupplier> Suppliers { get; set; }

    }

    /// <summary>
    /// Mixture with substance names and concentrations for import
    /// </summary>
    public class IcMixture
    {
        public string MixtureName { get; set; }
        /// <summary>
        /// Substances are linked by name only, not by id, so resolving them depends on the names
        /// matching.
        /// </summary>
        public List<IcSubstanceForMixture> Substances { get; set; }

    }


    /// <summary>
    /// IcSubstance: a substance with additional properties
    /// like HPhrases as text for import
    /// </summary>

    public class IcSubstance : Substance
    {

        public string SupplierName { get; set; }

        public List<string> HPhrases { get; set; }
    }

    /// <summary>
    /// IcSubstanceCSV, substance to import or to export; 
    ///   attributes of a substance for data exchange as text, later converted
    /// </summary>
    public class IcSubstanceCSV
    {

        public string FileVersion { get; set; }
        /// <summary>
        /// Rows start out selected, so each row is included unless it is cleared.
        /// </summary>
        public bool IsSelected { get; set; } = true;
        /// <summary>
        /// Every value is kept as a string so that a row can be read even when a field does not
        /// parse. ErrorMessage can then carry the problem instead of the whole read failing.
        /// </summary>
        public string SubstanceName { get; set; }
        public string CAS_Number { get; set; }
        public string EC_Number { get; set; }
        public string H_Statements { get; set; }
        public string Inorganic { get; set; }
        public string Solid { get; set; }
        public string VaporPressure_kPa { get; set; }
        public string WaterSolubility_mg_l { get; set; }
        public string AquaticToxicity_mg_l { get; set; }
        public string ChronicAquaticToxicity_mg_l { get; set; }
        public string Biodegradability_tests { get; set; }
        public string Degradability_days { get; set; }
        public string BCF { get; set; }
        public string LogKow { get; set; }
        public string LogKoc { get; set; }
        public string HalfLifeAir_days { get; set; }

        public string SupplierName { get; set; }
        public string ErrorMessage { get; set; }


    }


    /// <summary>
    /// SubstanceForMixture
    ///     class for exchange with Chemselect II 
    ///     with substance properties and concentration in min/max
    /// </summary>
    public class IcSubstanceForMixture
    {
        public string SubstanceName { get; set; }
        /// <summary>
        /// A single value and a min/max range can be carried side by side, and no rule here forces
        /// either one or their order.
        /// </summary>
        public decimal? Concentration { get; set; }
        public decimal? ConcentrationMin { get; set; }
        public decimal? ConcentrationMax { get; set; }
    }

    /// <summary>
    /// Supplier 
    ///     Supplier with evaluation for import and export 
    /// </summary>
    public class IcSupplier
    {
        public string SupplierName { get; set; }
        /// <summary>
        /// The responsibility scores start at 0 when the input leaves them out.
        /// </summary>
        public int ResponsibilityWorker { get; set; } = 0;
        public int ResponsibilityEnvironment { get; set; } = 0;
        public int ResponsibilitySocial { get; set; } = 0;
    }
}
