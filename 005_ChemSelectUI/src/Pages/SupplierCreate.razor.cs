/*
 * Prepares an empty supplier for the create page. The supplier belongs to the current user's Id,
 * and its three responsibility fields start at -1. The work is synchronous, so the method returns
 * the base class's task instead of awaiting anything. An exception while building the model is
 * kept in ErrorMessage, and Error is set.
 */
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components;
using ChemSelectLib.ViewModel;
using ChemSelectUI.Shared;
using Microsoft.JSInterop;
using ChemSelectUI.Data;
using ChemSelectUI.Services;

namespace ChemSelectUI.Pages
{
    [Route("/supplier/create")]
    public partial class SupplierCreate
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

        /// <summary>
        /// If the initializer throws, Supplier keeps its null default.
        /// </summary>
        public SupplierViewModel Supplier { get; set; } = default!;
        public string ErrorMessage { get; set; } = default!;
        private bool Error = false;

        protected override Task OnInitializedAsync()
        {
            try
            {
                Supplier = new SupplierViewModel { UserId = Account.UserId, ResponsibilityEnvironment = -1, ResponsibilitySocial = -1, ResponsibilityWorker = -1 };
                Error = false;
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                Error = true;
            }

            return base.OnInitializedAsync();
        }

    }


}
