/*
 * Loads one supplier by the Id from the route for the edit page. When no Id is given, nothing is
 * read and Supplier keeps its null default. When the read throws, the exception message goes to
 * ErrorMessage and Error is set; otherwise Error is cleared.
 */
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components;
using ChemSelectLib.ViewModel;
using ChemSelectUI.Shared;
using ChemSelectUI.Data;
using Microsoft.JSInterop;
using ChemSelectUI.Services;

namespace ChemSelectUI.Pages
{
    [Route("/supplier/update/{Id?}")]
    public partial class SupplierUpdate
    {
        [Inject]
        private IJSRuntime JSRuntime { get; set; } = default!;

        [Inject]
        private IDataService Data { get; set; } = default!;

        [Inject]
        private NavigationManager Nav { get; set; } = default!;

        [Inject]
        private LocService Loc { get; set; } = default!;

        public SupplierViewModel Supplier { get; set; } = default!;
        public string ErrorMessage { get; set; } = default!;
        [Parameter]
        public string? Id { get; set; }
        private bool Error = false;

        protected override async Task OnInitializedAsync()
        {
            if (Id != null)
            {
                try
                {
                    // The route Id is passed on as a string; this page neither parses nor checks
                    // it.
                    Supplier = await Data.supplierRead(Id);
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
