/*
 * Blazor page code that creates a new mixture, saves it through Data.mixtureUpdate when the form
 * is valid, and then either opens that mixture's update page or starts another blank mixture.
 * EndEdit, set by SubmitFormAndClose, decides which of the two follows the save. Busy ignores
 * repeated submits while a save is still awaiting.
 */
#nullable disable

using ChemSelectLib.ViewModel;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.EntityFrameworkCore;

namespace ChemSelectUI.Pages
{
    public partial class MixtureCreate : ComponentBase
    {
        #region Properties

        // Convenience properties
        public bool Busy { get; set; }

        #endregion Properties

        #region Fields
        private MixtureViewModel Mixture;
        string ErrorMessage = string.Empty;
        private bool Success = false;
        private bool Error = false;
        private bool EndEdit = false;

        #endregion


        #region Methods

        private void SubmitFormAndClose()
        {
            EndEdit = true;
        }

        /// <summary>
        /// The success argument is the form's validation result. When it is false, nothing is saved
        /// and both status flags are cleared so no earlier message stays visible.
        /// </summary>
        private async Task SaveIfValid(bool success)
        {
            if (Busy)
            {
                return;
            }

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
                    // Add mixture to database
                    await Data.mixtureUpdate(this.Mixture);
                    Success = true;
                    Error = false;
                    Busy = false;

                    if (EndEdit)
                    {
                        Nav.NavigateTo($"/Mixture/Update/{Mixture.Id}", forceLoad: false, replace: false);
                    }
                    else
                    {
                        InitializeNewMixture();
                    }
                }
                catch (Exception ex)
                {
                    // Mixture is left as it was, so the entered data stays on the form, and
                    // clearing Busy lets the user submit again.
                    Success = false;
                    Error = true;
                    ErrorMessage = ex.Message;
                    Busy = false;
                }
            }
        }
        private void InitializeNewMixture()
        {
            Guid newGuid = Guid.NewGuid();
            // A fresh Guid is created on each call, so after a successful save the next mixture
            // gets its own Id.
            this.Mixture = new()
            {
                Id = newGuid,
                UserId = Account.UserId,
                IsChanged = true,
                Mixture_HPhrases = new(),
            };

            // Three placeholder rows are added, each linked to the new mixture through MixtureId.
            this.Mixture.Mixture_HPhrases.Add(new Mixture_HPhraseViewModel()
            {
                MixtureId = this.Mixture.Id,
                HPhraseId = "-1",
            });

            this.Mixture.Mixture_HPhrases.Add(new Mixture_HPhraseViewModel()
            {
                MixtureId = this.Mixture.Id,
                HPhraseId = "-2",
            });

            this.Mixture.Mixture_HPhrases.Add(new Mixture_HPhraseViewModel()
            {
                MixtureId = this.Mixture.Id,
                HPhraseId = "-3",
            });
        }
        protected override Task OnInitializedAsync()
        {
            // Mixture is built before the first render, so the form never binds to null.
            InitializeNewMixture();
            return base.OnInitializedAsync();
        }
        private void Cancel()
        {
            Nav.NavigateTo("/Mixture");
        }

        #endregion Methods

    }
}
