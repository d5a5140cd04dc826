/*
 * Backs a Blazor page that shows one mixture's substance composition and lets the user edit, save
 * or delete each component's concentrations. OnInitializedAsync loads the mixture by the routed
 * Id, builds the EditContext, and works out how much of 100 percent the known, minimum and maximum
 * concentrations leave undefined. Save, delete and cancel each rerun it to reload the mixture.
 * EditRow copies a row into NewComposition for the modal, CheckInput validates those values, and
 * HandleValidationStateChanged keeps _isValid in step with the EditContext, which SaveRow checks
 * before calling the data service.
 */
using ChemSelectLib.ViewModel;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ChemSelectUI.Pages
{
    public partial class MixtureComposition : ComponentBase
    {
        [Inject] private IJSRuntime JS { get; set; }
        [Inject] private NavigationManager Nav { get; set; }
        [Inject] private Data.IDataService Data { get; set; }
        [Inject] private LocService Loc { get; set; }
        private Logger _logger;
        private MixtureViewModel? Mixture { get; set; } = null;
        private MixtureSubstanceViewModel NewComposition { get; set; } = new MixtureSubstanceViewModel();
        private EditContext EditContext { get; set; }
        private bool IsDisabled { get; set; }
        private string SelectedSubstanceName { get; set; } = string.Empty;
        [Parameter] public string? Id { get; set; }
        // Update Form after changes in Modal
        public Guid? UpdateSubstanceId { get; set; }
        private decimal sumFixOrMax { get; set; }
        private decimal sumAverage { get; set; }
        private bool _isValid = true;
        private bool tempIsFormulator;

        /// <summary>
        /// These hold the remainder of 100 percent not yet covered by the rows, as text, and are
        /// set in OnInitializedAsync.
        /// </summary>
        public string ConcentrationNotDefined { get; set; } = string.Empty;
        public string ConcentrationNotDefinedMin { get; set; } = string.Empty;
        public string ConcentrationNotDefinedMax { get; set; } = string.Empty;

        //Feedback-Properties
        public bool Busy { get; set; }

        private bool Success = false;
        private bool Error = false;
        private string ErrorMessage = string.Empty;

        private string PopupErrorMessage = string.Empty;

        private string HiddenMessage { get; set; } = string.Empty;

        /// <summary>
        /// Formats with at most six decimal places and no trailing zeros, so 12.500 gives "12.5";
        /// null gives an empty string.
        /// </summary>
        private string FormatiereAlsString(decimal? d)
        {
            if (d.HasValue)
            {
                return d.Value.ToString("0.######");
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The checks run in order and each failing one overwrites PopupErrorMessage, so only the
        /// last failure's text shows, while IsDisabled stays true if any check failed. Example:
        /// known 5, min 10, max 8 fails the first two checks and shows the known-smaller-than-min
        /// text.
        /// </summary>
        private void CheckInput()
        {
            decimal? MyConc = NewComposition.Concentration;
            decimal? MyConcMin = NewComposition.ConcentrationMin;
            decimal? MyConcMax = NewComposition.ConcentrationMax;
            PopupErrorMessage = "";
            IsDisabled = false;
            if ((MyConcMin > MyConcMax) && (MyConcMin != null && MyConcMax != null))
            {
                IsDisabled = true;
                PopupErrorMessage = Loc.Localize("MD_Composition_ValidationMinLargerMax");
            }
            if ((MyConc < MyConcMin) && (MyConc != null && MyConcMin != null))
            {
                IsDisabled = true;
                PopupErrorMessage = Loc.Localize("MD_Composition_ValidationKnownSmallerMin");
            }
            if ((MyConc > MyConcMax) && (MyConc != null && MyConcMax != null))
            {
                IsDisabled = true;
                PopupErrorMessage = Loc.Localize("MD_Composition_ValidationKnownLargerMax");
            }
            // A row needs either a known concentration or both a minimum and a maximum.
            if ((MyConc == null) && ((MyConcMin == null) || (MyConcMax == null)))
            {
                IsDisabled = true;
                PopupErrorMessage = Loc.Localize("MD_Composition_ValidationAddMinAndMax");
            }
            // EditContext is set in OnInitializedAsync, so this needs the mixture to have loaded
            // first.
            if (!EditContext.Validate())
            {
                IsDisabled = true;
            }
        }


        // Call API-Method to delete row
        private async Task RemoveRow(MixtureSubstanceViewModel ms)
        {
            try
            {
                await Data.componentDelete(ms);
                // Reloading refreshes the rows and the undefined-concentration totals after the
                // deletion.
                await OnInitializedAsync();
            }
            catch (Exception e)
            {
                Error = true;
                ErrorMessage = e.Message;
            }
        }
        // Call API-Method to cancel update row
        private async Task CancelRow(MixtureSubstanceViewModel ms)
        {
            // A new Guid changes UpdateSubstanceId, and the reload that follows replaces Mixture,
            // so values edited on the old row objects are dropped.
            UpdateSubstanceId = Guid.NewGuid();
            PopupErrorMessage = "";
            await OnInitializedAsync();
            Error = false;
        }

        // Call API-Method to save row
        private async Task SaveRow(MixtureSubstanceViewModel ms)
        {
            try
            {
                Success = false;
                // With validation messages present the save is skipped without an error, and
                // Success stays false.
                if (_isValid)
                {
                    await Data.componentUpdate(ms);
                    Success = true;
                    UpdateSubstanceId = Guid.NewGuid();
                    await OnInitializedAsync();
                    Error = false;

                }
            }
            catch (Exception e)
            {

                Error = true;
                ErrorMessage = e.Message;
            }

        }
        // Load row into modal for editing
        private void EditRow(MixtureSubstanceViewModel ms)
        {
            // Only the Id and the three concentrations are copied, so other NewComposition fields
            // keep their earlier values.
            SelectedSubstanceName = ms.Substance.SubstanceName;
            NewComposition.Id = ms.Id;
            NewComposition.Concentration = ms.Concentration;
            NewComposition.ConcentrationMin = ms.ConcentrationMin;
            NewComposition.ConcentrationMax = ms.ConcentrationMax;
            HiddenMessage = "Ein neues Fenster zum Bearbeiten der Konzentrationen wurde geöffnet!";
            StateHasChanged();
        }
        private void HandleValidationStateChanged(object o, ValidationStateChangedEventArgs args)
        {
            // _isValid is false whenever the EditContext holds any validation message, whatever
            // field it belongs to.
            if (EditContext.GetValidationMessages().Count() > 0)
            {
                _isValid = false;
            }
            else
            {
                _isValid = true;
            }
            StateHasChanged();
        }
        protected override async Task OnInitializedAsync()
        {
            if (Id != null)
            {
                try
                {
                    // The logger is only assigned when an Id is present.
                    _logger = LogManager.GetCurrentClassLogger();
                    Mixture = await Data.mixtureById(Id);
                    // Each reload builds a new EditContext over the freshly loaded mixture and
                    // attaches the handler to it.
                    EditContext = new EditContext(Mixture);

                    EditContext.OnValidationStateChanged += HandleValidationStateChanged;

                    // Missing concentrations count as zero. Example: known values 30 and 45 sum to
                    // 75, giving "25"; a sum above 100 is clamped to "0".
                    decimal know = this.Mixture.MixtureSubstances.Sum(x => x.Concentration.GetValueOrDefault());
                    ConcentrationNotDefined = Math.Max(0, 100 - know).ToString("0.######");

                    // Same derivation for the minimums: mins of 20 and 40 leave "40".
                    decimal minKnown = this.Mixture.MixtureSubstances.Sum(x => x.ConcentrationMin.GetValueOrDefault());
                    ConcentrationNotDefinedMin = Math.Max(0, 100 - minKnown).ToString("0.######");

                    // Same again for the maximums; maxes summing to 120 give "0".
                    decimal maxKnown = this.Mixture.MixtureSubstances.Sum(x => x.ConcentrationMax.GetValueOrDefault());
                    ConcentrationNotDefinedMax = Math.Max(0, 100 - maxKnown).ToString("0.######");
                    Error = false;
                }
                catch (Exception e)
                {
                    // A failed load keeps the previous Mixture and EditContext and only shows the
                    // message.
                    ErrorMessage = e.Message;
                    Error = true;
                }
            }
        }

        private void Cancel()
        {
            // Goes to the mixture list as client-side navigation, without forcing a page reload or
            // replacing the history entry.
            Nav.NavigateTo("/Mixture", false, false);
        }

        private async Task NavigateAction(string target)
        {
            // Waits 300 ms and then calls the JavaScript function setFocusToElement with the given
            // target.
            await Task.Delay(300);
            await JS.InvokeVoidAsync("setFocusToElement", target);
        }
    }
}
