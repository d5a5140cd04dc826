/*
 * Blazor page code that loads one mixture by the optional route Id, runs a chain of evaluation
 * steps on it and keeps the resulting risk values and text blocks for the markup to show.
 * OnInitializedAsync fetches the mixture, passes the same Mixture instance through every
 * MixEvaluation step, then reads the worker, consumer, environment and life-cycle reports. It
 * finishes by building the unknown-share message. SaveAsPdf can run later to export the loaded
 * mixture through PdfService and JS interop.
 */
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using ChemSelectUI.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.JSInterop;
using System.Text.RegularExpressions;

namespace ChemSelectUI.Pages
{
    [Route("/mixture/profile/{Id?}")]

    public partial class MixtureProfile
    {
        [Inject]
        PdfService PdfService { get; set; }

        [Inject]
        IJSRuntime JS { get; set; }

        [Inject]
        ILogger<MixtureProfile> Logger { get; set; }

        [Inject]
        MixtureEvaluation MixEvaluation { get; set; }
        [Inject]
        SubstanceEvaluation SubsEvaluation { get; set; }
        [Inject]
        NavigationManager Nav { get; set; }
        [Inject]
        IDataService Data { get; set; }
        [Inject]
        LocService Loc { get; set; }
        public MixtureViewModel Mixture { get; set; }
        [Parameter]
        public string Id { get; set; }
        public bool Busy { get; set; }
        private EditForm editForm;
        private string ErrorMessage = string.Empty;
        private string Message { get; set; } = string.Empty;
        private bool Error;
        private bool Success;
        private string strShareOfUnknown = "";
        /// <summary>
        /// The risk values stay at -2 until OnInitializedAsync assigns them, so they keep it when
        /// Id is null or an earlier step throws.
        /// </summary>
        public int RiskWorker { get; set; } = -2;
        public int RiskConsumer { get; set; } = -2;
        public int RiskEnvironment { get; set; } = -2;
        public int RiskImpactLifeCycle { get; set; } = -2;
        public string TextbausteinArbeitnehmer { get; set; } = string.Empty;
        public string TextbausteinVerbraucher { get; set; } = string.Empty;
        public string TextbausteinUmwelt { get; set; } = string.Empty;
        private bool ShowDetailsPriorityLists { get; set; } = false;
        private bool ShowDetailsCMR { get; set; } = false;
        private bool ShowDetailsEndokrin { get; set; } = false;
        private bool ShowDetailsDermal { get; set; } = false;
        private bool ShowDetailsOtherRisks { get; set; } = false;
        private bool ShowDetailsAquatox { get; set; } = false;
        private bool ShowDetailsPbtFern { get; set; } = false;
        private bool ShowDetailsPmt { get; set; } = false;
        private bool ShowDetailsEnvironmentEndokrin { get; set; } = false;




        private bool ShowDetailsClimateGreenhouse { get; set; } = false;
        private bool ShowDetailsClimateCO2 { get; set; } = false;
        private bool ShowDetailsClimateOzone { get; set; } = false;
        private bool ShowDetailsRessEnergy { get; set; } = false;
        private bool ShowDetailsRessWater { get; set; } = false;
        private bool ShowDetailsRessRawMaterial { get; set; } = false;
        private bool ShowDetailsCircRecycling { get; set; } = false;
        private bool ShowDetailsCircContamination { get; set; } = false;
       

        /// <summary>
        /// Builds the unknown share from two views: 100 minus the sum of maximum concentrations,
        /// and 100 minus the sum of average concentrations. Null concentrations count as 0.
        /// Example: maxima 60 and 30 give 10, averages 50 and 20 give 30.
        /// </summary>
        private void ShareOfUnknownInfo()
        {
            strShareOfUnknown = Loc.Localize("MD_Profile_InfoUnknownShare");
            decimal Unknown1 = 100 - Mixture.MixtureSubstances.Sum(x => x.ConcentrationFixOrMax ?? 0);
            decimal Unknown2 = 100 - Mixture.MixtureSubstances.Sum(x => x.ConcentrationFixOrAverage ?? 0);
            // Sums above 100 would give a negative share, so both values are clamped to 0.
            if (Unknown1 < 0)
                Unknown1 = 0;
            if (Unknown2 < 0)
                Unknown2 = 0;
            // Clearing the template makes the following string.Format return an empty string, so
            // no message is shown.
            if (Unknown1 == 0 && Unknown2 == 0)
                strShareOfUnknown = "";
            // The localized template takes the two values as {0} and {1}. The format "0.0###"
            // keeps one to four decimals, so 10 becomes "10.0" and 12.34567 becomes "12.3457".
            strShareOfUnknown = string.Format(strShareOfUnknown, Unknown1.ToString("0.0###"), Unknown2.ToString("0.0###"));
        }

        private async Task SaveAsPdf()
        {
            try
            {
                //title of Reportpdf and filename
                string Name = Mixture.MixtureName.Length > 20 ? Mixture.MixtureName.Substring(0, 20) : Mixture.MixtureName;
                Name = Name.Replace(" ", "_"); // Replace spaces with underscores
                // Example: "Acid - Mix/2" becomes "Acid_-_Mix/2" after the space step and then
                // "Acid__Mix2".
                Name = Regex.Replace(Name, @"[^\p{L}\p{Nd}_]", ""); // Remove " - / etc., but keep Unicode characters
                // The date uses local server time.
                string filenPattern = $"CS_MixtureProfile_{Name}_{DateTime.Now:yyyy-MM-dd}.pdf";

                var reportStream = await PdfService.GeneratePdfMixture(Mixture);
                // The using declaration disposes the stream reference once the interop call has
                // completed.
                using var streamRef = new DotNetStreamReference(stream: reportStream);
                // Calls the browser function by name with the filename and the stream reference.
                await JS.InvokeVoidAsync("downloadFileFromStream", filenPattern, streamRef);
            }
            catch (Exception ex)
            {
                ErrorMessage = "An error occurred while trying to save the profile as a PDF!";
                Logger.LogError(ex, "Error in SaveAsPdf method of the razor page MixtureProfile || ");
                Error = true;
            }
        }
        protected override async Task OnInitializedAsync()
        {
            // Without an Id nothing loads, and Mixture stays null.
            if (Id != null)
            {
                try
                {
                    Success = false;
                    Mixture = await Data.mixtureById(Id);

                    // Each step works on the same Mixture instance. The report calls below read it
                    // only after all steps have run, so they must stay after this block.
                    MixEvaluation.CalculatePriorityLists(Mixture);
                    await MixEvaluation.SaveCriteriumPC(Mixture);// needed by CalculateEnvironmentalHealth
                    MixEvaluation.CalculateHumanHealth(Mixture);
                    MixEvaluation.CalculateEnvironmentalHealth(Mixture);
                    await MixEvaluation.CalculateExposition(Mixture);
                    MixEvaluation.CalculateClimate(Mixture);
                    MixEvaluation.CalculateResources(Mixture);
                    MixEvaluation.CalculateCircularity(Mixture);
                    await MixEvaluation.EvaluationSupplyChain(Mixture);

                    // The string key selects the audience. The result carries a numeric rating
                    // (wert) and a text block (bewertungText).
                    var resultWorker = MixEvaluation.EvaluationManagerReport(Mixture, "MixWorker");
                    RiskWorker = resultWorker.wert;
                    TextbausteinArbeitnehmer = resultWorker.bewertungText;
                    var resultConsumer = MixEvaluation.EvaluationManagerReport(Mixture, "MixConsumer");
                    RiskConsumer = resultConsumer.wert;
                    TextbausteinVerbraucher = resultConsumer.bewertungText;

                    var resultEnvironment = MixEvaluation.EvaluationManagerReport(Mixture, "MixEnvironment");
                    RiskEnvironment = resultEnvironment.wert;
                    TextbausteinUmwelt = resultEnvironment.bewertungText;
                    RiskImpactLifeCycle = MixEvaluation.EvaluationManagerReportLifeCycle(Mixture);

                    // This needs Mixture loaded, so it runs last inside the try.
                    ShareOfUnknownInfo();
                }
                catch (Exception ex)
                {
                    // Any exception's own message is shown. Fields assigned before the failure
                    // keep their values, and the others keep their defaults.
                    ErrorMessage = ex.Message;
                    Error = true;
                }
            }
        }
    }
}
