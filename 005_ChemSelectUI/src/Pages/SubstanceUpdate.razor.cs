/*
 * Drives the editing page for an existing substance, chosen by the Id in the route. Initialization
 * loads the supplier list and the substance, then scans every mixture to see whether the substance
 * is used in one. Saves go through ValidationResultAsync, which marks the record changed, writes
 * it and briefly raises Success. Busy and SavePending let a save requested during a write run
 * again once that write ends. Duplicate, Delete and Shorttrack act on the loaded Substance and
 * then navigate away.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using ChemSelectLib.ViewModel;
using Microsoft.Extensions.Localization;
using ChemSelectUI.Shared;
using Microsoft.JSInterop;
using System.ComponentModel.DataAnnotations;
using ChemSelectUI.Data;
using ChemSelectUI.Services;

namespace ChemSelectUI.Pages
{
    [Route("/substance/update/{Id?}")]
    public partial class SubstanceUpdate
    {
        [Inject]
        private AccountService Account { get; set; } = default!;

        [Inject]
        private IJSRuntime JSRuntime { get; set; } = default!;

        [Inject]
        private IDataService Data { get; set; } = default!;

        [Inject]
        private NavigationManager Nav { get; set; } = default!;

        [Inject]
        private LocService Loc { get; set; } = default!;

        [Parameter]
        public string? Id { get; set; }

        private string ErrorMessage = string.Empty;
        private bool Busy = false;
        /// <summary>
        /// Holds the validation result of the last call that arrived while Busy, so a later failed
        /// validation overwrites an earlier pending success.
        /// </summary>
        private bool SavePending = false;
        private bool Success = false;
        private bool Error = false;
        private bool IsPartOfMixture = false;

        public SubstanceViewModel? Substance { get; set; }

        private List<SupplierViewModel> SupplierList = default!;


        /// <summary>
        /// One save runs at a time, and one that arrives meanwhile is made after it; closeForm is
        /// accepted but not used here.
        /// </summary>
        private async Task ValidationResultAsync(bool success, bool closeForm)
        {
            if(Busy)
            {
                SavePending = success;
                return;
            }

            if (!success)
            {
                Success = false;
                Error = false;
                return;
            }

            Busy = true;

            if (Substance != null)
            {
                try
                {             
                    // Set on every save, even when no form value was altered.
                    Substance.IsChanged = true;
                    await Data.substanceUpdate(Substance);

                    Success = true;
                    Error = false;
                    // Busy is released before the 1500 ms pause, so a save arriving during the
                    // pause runs at once. StateHasChanged forces a render before and after the
                    // pause, because the handler is still running; the pause only keeps Success
                    // shown before it is cleared.
                    Busy = false;

                    StateHasChanged();
                    await Task.Delay(1500);
                    Success = false;
                    StateHasChanged();
                }
                catch (Exception ex)
                {
                    Success = false;
                    Error = true;
                    ErrorMessage = ex.Message;
                    Busy = false;
                }
                // Reached after both success and failure, so a pending request is rerun even if
                // this write threw. Clearing SavePending before the recursive call means one
                // pending request causes exactly one rerun.
                if (SavePending)
                {
                    SavePending = false;
                    await ValidationResultAsync(true, closeForm);
                }

            }
        }

        private void Cancel()
        {
            Nav.NavigateTo("/Substance", false);
        }

        /// <summary>
        /// Copies the loaded substance under a new Id, marks it unselected and adds a "_COPY"
        /// suffix to its name (for example "Acetone" becomes "Acetone_COPY"), stores it, then opens
        /// the copy.
        /// </summary>
        private async Task Duplicate()
        {
            //Use of json not to create possible references to previous variables
            string json = System.Text.Json.JsonSerializer.Serialize<SubstanceViewModel>(Substance);
            SubstanceViewModel copySubstance = new SubstanceViewModel();
            copySubstance = System.Text.Json.JsonSerializer.Deserialize<SubstanceViewModel>(json);

            copySubstance.Id = Guid.NewGuid();
            copySubstance.IsSelected = false;
            copySubstance.SubstanceName = Substance.SubstanceName + "_COPY";
            await Data.substanceCreate(copySubstance);

            // Navigating to the same route keeps this component instance, so OnInitializedAsync is
            // called here by hand after a 100 ms pause to load the record for the new Id.
            Nav.NavigateTo($"/Substance/Update/{copySubstance.Id}", false);
            await Task.Delay(100);
            await OnInitializedAsync();
        }

        private void Shorttrack()
        {
            Nav.NavigateTo($"/Substance/Shorttrack/{Substance.Id}", false);
        }

        private async Task Delete()
        {
            if (Substance != null && !Busy)
            {
                // The localized text is used as a format string, with the substance name as its
                // only argument.
                string confirmString = string.Format(Loc.Localize("SD_DeleteSubstanceConfirm"), Substance.SubstanceName);
                // Uses the browser's confirm dialog through JS interop; it returns false when the
                // user cancels.
                bool confirmed = await JSRuntime.InvokeAsync<bool>("confirm", confirmString);

                if (!confirmed)
                {
                    return;
                }

                try
                {
                    await Data.substanceDelete(Substance);
                    Nav.NavigateTo($"/Substance", false);
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex.Message;
                    Error = true;
                }
            }
        }

        private async Task SubstanceIsMixtureCompound()
        {
            // Flattens the compound lists of all mixtures and skips mixtures whose list is null.
            // For example, mixtures holding {A, B}, null and {C} give A, B, C.
            IEnumerable<MixtureSubstanceViewModel> mixCompoundList = (await Data.mixtureIndex())
                .Where(x => x.MixtureSubstances != null)
                .SelectMany(x=>x.MixtureSubstances);

            // True when any compound entry refers to this substance's Id.
            IsPartOfMixture = mixCompoundList.Where(x => x.Substance.Id == Substance.Id).Any();
        }

        protected override async Task OnInitializedAsync()
        {
            // With no Id in the route, nothing is loaded and Substance stays null.
            if (Id != null)
            {
                try
                {
                    SupplierList = await Data.supplierIndex();
                    Substance = await Data.substanceRead(Id);
                    // Must run after substanceRead, because the check compares against
                    // Substance.Id.
                    await SubstanceIsMixtureCompound();
                    Error = false;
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
