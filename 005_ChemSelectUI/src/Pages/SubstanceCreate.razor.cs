/*
 * Drives a page that creates new substance records. On first load it fetches the supplier list and
 * builds a blank substance with preset default values. Each successful save sends that object to
 * the data service, remembers its name and replaces it with a fresh blank one, so the form can be
 * used for several records in a row. The Busy, Success and Error flags are shared by the save path
 * and the page: they block overlapping saves and report the outcome.
 */
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components;
using ChemSelectLib.ViewModel;
using ChemSelectUI.Shared;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Http.HttpResults;
using ChemSelectUI.Data;
using System.Net.Http.Headers;
using CsvHelper.Configuration.Attributes;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Mvc.ViewFeatures;

namespace ChemSelectUI.Pages
{
    [Route("/substance/create")]
    public partial class SubstanceCreate
    {
        [Inject]
        private AccountService Account { get; set; } = default!;

        [Inject]
        private IDataService Data { get; set; } = default!;

        [Inject]
        private NavigationManager Nav { get; set; } = default!;

        [Inject]
        private LocService Loc { get; set; } = default!;
        /// <summary>
        /// Form model; it is swapped for a new instance after each successful create, so later
        /// edits go to a new record.
        /// </summary>
        private ChemSelectLib.ViewModel.SubstanceViewModel Substance = default!;
        private string ErrorMessage = string.Empty;
        /// <summary>
        /// Keeps the name of the last created substance, because Substance itself is reset right
        /// after the save.
        /// </summary>
        private string LastSubstanceName = string.Empty;
        private bool Busy = false;
        private bool Success = false;
        private bool Error = false;

        private List<SupplierViewModel> SupplierList = default!;


        /// <summary>
        /// success reports whether form validation passed, and close whether the user asked to
        /// leave. A call made while a save is running is dropped, not queued.
        /// </summary>
        private async Task ValidationResultAsync(bool success, bool close)
        {
            if (Busy)
            {
                return;
            }

            // Failed validation clears both banners; with close set, the page is left without
            // saving.
            if (!success)
            {
                Success = false;
                Error = false;

                //To avoid faults when closing the form, because the form is then open for editing
                if (close == true)
                {
                    Nav.NavigateTo($"/Substance", false);
                }
                return;
            }

            Busy = true;

            if (Substance != null)
            {
                try
                {
                    await Data.substanceCreate(Substance);
                    Success = true;
                    Error = false;
                    LastSubstanceName = Substance.SubstanceName; //Save last added substance name
                    if (close == true)
                    {
                        // The Id is read here, before InitializeNewSubstance below replaces
                        // Substance, so the link points at the record just created.
                        Nav.NavigateTo($"/Substance/Update/{Substance.Id}", false);
                    }
                    InitializeNewSubstance();
                    Busy = false;
                }
                catch (Exception ex)
                {
                    Success = false;
                    Error = true;
                    // Busy is cleared here too, so the user can retry after a failed create.
                    // Substance is kept, so the entered values stay in the form.
                    ErrorMessage = ex.Message;
                    Busy = false;
                }
            }
        }

        private void Cancel()
        {
            Nav.NavigateTo("/Substance", false);
        }

        private void InitializeNewSubstance()
        {
            // Each call gets a fresh Guid, so repeated saves from this page use different Ids.
            Substance = new SubstanceViewModel();

            Substance.Id = Guid.NewGuid();
            Substance.IsChanged = true;
            Substance.UserId = Account.UserId;
            // Starts with three link entries whose HPhraseId values are -1, -2 and -3, each tied
            // to the new Id.
            Substance.Substance_HPhrases = new List<Substance_HPhraseViewModel>()
            {
                new Substance_HPhraseViewModel { SubstanceId = Substance.Id, HPhraseId = "-1"},
                new Substance_HPhraseViewModel { SubstanceId = Substance.Id, HPhraseId = "-2"},
                new Substance_HPhraseViewModel { SubstanceId = Substance.Id, HPhraseId = "-3"}
            };

            // Fixed starting codes for the hazard, environment and exposure fields, the same for
            // every new substance.
            Substance.HH_Endokrin_Properties = 101005;
            Substance.Env_PBT_Properties = 301008;
            Substance.Env_PBT_Halflife = 304001;
            Substance.Env_PBT_Degradability = 305001;
            Substance.Env_LongRangeTransport_Proof_Model = 306001;
            Substance.Env_PMT_Properties = 310001;
            Substance.Env_Endokrin = 313001;

            Substance.Expo_ConcentrationMixture = 409001;
            Substance.Expo_ConcentrationProduct = 410001;
            Substance.Expo_VapourPressure = 401001;
            Substance.Expo_Dustiness = 402001;
            Substance.Expo_WaterSolubility = 403001;
            Substance.Expo_EnvironmentStabilityAir = 412001;

            Substance.RoleId = 110001;

        }

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Suppliers are loaded before the blank substance is built. If this call throws,
                // Substance stays unset and Error is raised.
                SupplierList = await Data.supplierIndex();
                InitializeNewSubstance();
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                Error = true;
            }
        }

    }
}
