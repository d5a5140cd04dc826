/*
 * Loads the mixture named by the Id route parameter when the page initializes, then runs the
 * circularity evaluation on it. Loading goes through the injected data service, and the same
 * Mixture instance is then passed to the mixture evaluation service. Any exception from loading or
 * evaluating is caught, and its message is stored in ErrorMessage with Error set.
 */
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace ChemSelectUI.Pages
{
    public partial class MixtureCircularity
    {
        [Inject] MixtureEvaluation MixEvaluation { get; set; }
        [Inject] SubstanceEvaluation SubsEvaluation { get; set; }
        [Inject] private NavigationManager Nav { get; set; }
        [Inject]  private IDataService Data { get; set; }
        [Inject] private LocService Loc { get; set; }


        private EditForm editForm;
        private string ErrorMessage = string.Empty;
        private bool Error;
        private bool Success;

        public MixtureViewModel Mixture { get; set; }
        [Parameter] public string Id { get; set; }
        private string Message { get; set; } = string.Empty;
        public bool Busy { get; set; }

        /// <summary>
        /// Berechnet das Ergebnis für die Kreislaufwirtschaft.
        /// </summary>
        void CalculateResult()
        {
            // This runs only after Mixture has been assigned, which OnInitializedAsync ensures by
            // awaiting the load first.
            MixEvaluation.CalculateCircularity(Mixture);
        }

        protected override async Task OnInitializedAsync()
        {
            // Without an Id, nothing is loaded, so Mixture stays unset and no error is flagged.
            if (Id != null)
            {
                try
                {
                    Success = false;
                    Mixture = await Data.mixtureById(Id);
                    CalculateResult();
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex.Message;
                    Error = true;
                }
            }
        }
    }
}
