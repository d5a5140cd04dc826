/*
 * Edits one mixture chosen by the route Id. On initialization the page loads the mixture and the
 * supplier list, and attaches an EditContext whose validation changes keep _isValid current. Save
 * calls SaveIfValid only while _isValid is true, then shows a result message for 1.5 seconds.
 * SaveIfValid writes the mixture through the data service, sets the Success and Error flags, and
 * replays a request that arrived while a write was running. DeleteAsync asks the browser for
 * confirmation before removing the mixture and going back to the mixture list, and Cancel goes
 * back there without saving.
 */
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;

namespace ChemSelectUI.Pages
{
    public partial class MixtureUpdate
    {
        [Inject]
        private IJSRuntime JsRuntime { get; set; } = default!;

        [Inject]
        private NavigationManager Nav { get; set; } = default!;

        [Inject]
        private IDataService Data { get; set; } = default!;

        [Inject]
        private LocService Loc { get; set; } = default!;

        [Parameter]
        public string? Id { get; set; }

        private MixtureViewModel? Mixture;
        public bool Busy { get; set; }
        private bool SavePending;

        private bool ShowMessage { get; set; }

        public List<SupplierViewModel>? SupplierList { get; set; }

        private EditContext? EditContext;

        private bool _isValid = true;

        string ErrorMessage = string.Empty;

        private async Task SaveIfValid(bool success)
        {
            // While a write is running, a new request is only recorded in SavePending and replayed
            // afterwards, so repeated clicks never start overlapping updates; several clicks
            // during one write still cause just one extra save.
            if (Busy)
            {
                SavePending = success;
                return;
            }

            // A failed request clears both flags so no earlier result is shown.
            if (!success)
            {
                Success = false;
                Error = false;
                return;
            }
            Busy = true;

            if (Mixture != null)
            {
                try
                {
                    await Data.mixtureUpdate(Mixture);
                    Success = true;
                    Error = false;
                    Busy = false;
                }
                catch (Exception exc)
                {
                    Success = false;
                    Error = true;
                    ErrorMessage = exc.Message;
                    Busy = false;
                }
                // The replay runs after Busy has been reset, so the recursive call passes the Busy
                // check and performs a fresh write.
                if (SavePending)
                {
                    SavePending = false;
                    await SaveIfValid(true);
                }
            }
        }

        private void HandleValidationStateChanged(object? o, ValidationStateChangedEventArgs args)
        {
            // There might be more validation messages than the ValidationSummary actually shows 
            // as the ValidationSummary only shows one message per form element.
            // So use the HandleValidationStateChanged event method to set members depending on existance of validation messages.
            if (EditContext!.GetValidationMessages().Count() > 0)
            {
                _isValid = false;
            }
            else
            {
                _isValid = true;
            }
            // Re-renders the component so the new _isValid value takes effect.
            StateHasChanged();
        }

        private async Task DeleteAsync()
        {
            if (Mixture == null)
                return;
            if (!Busy)
            {
                string s = Loc.Localize("MD_DeleteMixtureConfirm");
                // The localized text holds the placeholder "xxx", which is replaced by the mixture
                // name before the browser dialog shows it.
                s = s.Replace("xxx", Mixture.MixtureName);
                var confirmed = await JsRuntime.InvokeAsync<bool>("confirm", s);
                // Declining the dialog leaves the mixture untouched.
                if (!confirmed)
                {
                    return;
                }

                try
                {
                    await Data.mixtureDelete(Mixture);
                    Nav.NavigateTo("/Mixture");
                }
                catch (Exception exc)
                {
                    ErrorMessage = exc.Message;
                    Error = true;
                    return;
                }
            }
        }

        protected override async Task OnInitializedAsync()
        {
            if (Id != null)
            {                
                try
                {
                    Mixture = await Data.mixtureById(Id);
                    SupplierList = await Data.supplierIndex();

                    // HandleValidationStateChanged dereferences EditContext, so it relies on this
                    // assignment; if loading throws, EditContext stays null and Error is set
                    // instead.
                    EditContext = new EditContext(Mixture!);
                    EditContext.OnValidationStateChanged += HandleValidationStateChanged;
                    Error = false;
                }
                catch (Exception exc)
                {                    
                    ErrorMessage = Loc.Localize("MD_SaveFailureMessage") + exc.Message;
                    Error = true;
                }
            }
        }

        private bool Success;
        private bool Error;

        private async Task Save()
        {
            // With any validation message present, Save does nothing at all.
            if (_isValid)
            {
                await SaveIfValid(true);
                ShowMessage = true;
                StateHasChanged();
                // Keeps the result message visible for 1500 ms, then hides it with a second
                // re-render.
                await Task.Delay(1500);
                ShowMessage = false;
                StateHasChanged();
            }
        }

        private void Cancel()
        {
            Nav.NavigateTo("/Mixture");
        }
    }
}
