/*
 * Backs a Blazor page at /mixture/prioritylists that takes an optional Id route parameter. It
 * loads the mixture through the injected data service and hands it to
 * MixtureEvaluation.CalculatePriorityLists. A failure in either step is caught and reported
 * through ErrorMessage and the Error flag.
 */
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Threading.Tasks;

namespace ChemSelectUI.Pages
{
    [Route("/mixture/prioritylists/{Id?}")]
    public partial class MixturePriorityLists : ComponentBase
    {
        private EditForm editForm;
        private bool Error = false;
        private bool Success = false;
        public MixtureViewModel Mixture { get; set; }

        [Parameter]
        public string Id { get; set; }

        private string ErrorMessage = string.Empty;
        public bool Busy { get; set; }
        private string Message { get; set; } = string.Empty;
        int TempEvaluation { get; set; } = -1;

        protected override async Task OnInitializedAsync()
        {
            if (Id != null)
            {
                try
                {
                    // Success is cleared before each load attempt, so it does not carry over from
                    // earlier state.
                    Success = false;
                    this.Mixture = await this.Data.mixtureById(Id);

                    // This call is not awaited and runs only after Mixture has been assigned. If
                    // loading throws, it is skipped.
                    MixEvaluation.CalculatePriorityLists(Mixture);
                }
                catch (Exception e)
                {
                    ErrorMessage = e.Message;
                    // Error is set only here, and nothing on this path sets Success.
                    Error = true;
                }
            }
        }

        [Inject] private MixtureEvaluation MixEvaluation { get; set; }
        [Inject] private SubstanceEvaluation SubsEvaluation { get; set; }
        [Inject] private NavigationManager Nav { get; set; }
        [Inject] private IDataService Data { get; set; }
        [Inject] private LocService Loc { get; set; }
    }
}
