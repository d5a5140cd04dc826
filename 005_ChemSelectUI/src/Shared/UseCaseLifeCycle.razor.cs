/*
 * Code-behind for a Blazor component that takes a use case and its parent update page as
 * parameters, keeps help-visibility flags, passes relevance calculation on to the parent page and
 * picks CSS classes for radio inputs.
 */
using Microsoft.AspNetCore.Components;

namespace ChemSelectUI.Shared
{
    public partial class UseCaseLifeCycle : ComponentBase
    {
        private bool ShowHelp21 = false;
        private bool ShowHelp221 = false;
        private bool ShowHelp222 = false;
        private bool ShowHelp223 = false;
        private bool ShowHelpProcessing = false;

        [Parameter]
        public ChemSelectLib.ViewModel.UseCaseViewModel UseCase { get; set; } = default!;
        [Parameter]
        public ChemSelectUI.Pages.UseCaseUpdate Parent { get; set; } = default!;

        private async Task CalculateRelevance()
        {
            // Parent must be set before this runs.
            await Parent.CalculateRelevance();
        }


        [Inject]
        private ChemSelectUI.Services.LocService Loc { get; set; }

        /// <summary>
        /// A true argument adds the disabled-radio class.
        /// </summary>
        private string HiddenClass(bool show)
        {
            if(!show)
            {
                return "form-check-input";
            }
            return "form-check-input disabled-radio";
        }

    }
}
