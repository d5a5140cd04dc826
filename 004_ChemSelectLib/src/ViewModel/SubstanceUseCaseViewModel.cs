/*
 * Links one substance to one use case by their Guids, optionally with both objects loaded, and
 * holds the two nullable exposure concentrations for that pairing.
 */
namespace ChemSelectLib.ViewModel 
{
    public class SubstanceUseCaseViewModel
    {
        public Guid Id { get; set; }
        public Guid SubstanceId { get; set; }
        public SubstanceViewModel? Substance { get; set; }
        public Guid UseCaseId { get; set; }
        public UseCaseViewModel? UseCase { get; set;}
        public int? Expo_ConcentrationMixture { get; set;}
        public int? Expo_ConcentrationProduct { get; set;}
    }
}
