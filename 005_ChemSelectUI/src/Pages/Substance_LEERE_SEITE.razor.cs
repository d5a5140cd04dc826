/*
 * Page component that reads one substance by the route Id into a model bound to its markup.
 * Without an Id, or when the read throws, the model stays an empty SubstanceViewModel. A failed
 * read also stores the exception message in ErrorMessage and sets Error.
 */
using ChemSelectLib.ViewModel;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using System.ComponentModel.DataAnnotations;
using ChemSelectUI.Data;
using ChemSelectUI.Services;

namespace ChemSelectUI.Pages
{
    [Route("/substance/LEERESEITE")]
    public partial class Substance_LEERE_SEITE
    {
        [Inject]
        private NavigationManager Nav { get; set; } = default!;

        [Inject]
        private IDataService Data { get; set; } = default!;

        [Inject]
        private LocService Loc { get; set; } = default!;

        [Parameter]
        public string? Id { get; set; }
        public SubstanceViewModel Substance { get; set; } = new SubstanceViewModel();
        public bool Busy { get; set; } = false;
        private string ErrorMessage = string.Empty;
        private string Message { get; set; } = string.Empty;

        private bool Error = false;
        private bool Success = false;

        private EditForm editForm = default!;

        protected override async Task OnInitializedAsync()
        {
            // Resetting first means a failed read never leaves a previously loaded substance on
            // the page.
            Substance = new SubstanceViewModel();
            if (Id != null)
            {
                try
                {
                    Success = false; //Delete Success message when "switching" pages
                    Substance = await Data.substanceRead(Id);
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
