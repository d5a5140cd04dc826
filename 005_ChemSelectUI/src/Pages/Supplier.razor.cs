/*
 * Code-behind for a supplier list page that, once a user is logged in, loads the supplier list
 * from the data service after rendering. It keeps the highlighted row in step with a shared
 * current-supplier service. Selecting or opening a row records its id in both places, and opening
 * also navigates to that supplier's update route.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;

namespace ChemSelectUI.Pages
{
    public partial class Supplier
    {
        #region fields
        [Inject] private ILogger<Supplier> Logger { get; set; } = null!;
        [Inject] private AccountService accountService { get; set; } = null!;
        [Inject] private CurrentSupplierService CurrentSupplierService { get; set; } = null!;
        [Inject] private NavigationManager Nav { get; set; } = null!;
        [Inject] private IDataService DataService { get; set; } = null!;
        [Inject] private LocService Loc { get; set; } = null!;

        private bool Error;
        private string ErrorMessage = string.Empty;
        private List<SupplierViewModel> supplier = null!;
        private string CurrentRowId { get; set; } = "1";
        private int rendercount;
        #endregion
        private void SetCurrentRow(string id)
        {
            CurrentRowId = id;
            CurrentSupplierService.SetCurrentSupplier(id);
        }
        private void NavigateToDetails(string id)
        {
            CurrentRowId = id;
            CurrentSupplierService.SetCurrentSupplier(id);
            Nav.NavigateTo("/supplier/update/" + id, false, false);
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender == true)
            {
                rendercount = 0;
            }
            // A first render resets the count to 1, so at most four load attempts run, for example
            // while the user id is still empty; a successful load sets it to 100, so later renders
            // skip the block.
            rendercount++;
            if (rendercount < 5)
            {
                Logger.LogTrace($"Render {rendercount}");
                Error = false;
                Guid LoginId = accountService.UserId;
                if (LoginId != Guid.Empty)
                {
                    try
                    {
                        supplier = await DataService.supplierIndex();
                        // The highlighted row is taken from the shared service.
                        CurrentRowId = CurrentSupplierService.CurrentSupplierId;
                        rendercount = 100;
                    }
                    catch (Exception ex)
                    {
                        Error = true;
                        ErrorMessage = ex.Message;
                    }
                }
                // Requesting a re-render calls this method again, which drives retries and shows
                // the loaded data or the error.
                StateHasChanged();
            }
        }

    }
}
