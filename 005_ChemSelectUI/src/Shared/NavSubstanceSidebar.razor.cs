/*
 * Holds sidebar logic that flips a collapsible menu's CSS class and, on navigation, waits briefly
 * and then asks JavaScript to focus the target element.
 */
using System.Threading.Tasks;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace ChemSelectUI.Shared
{
    public partial class SubstanceSidebar : ComponentBase
    {
        [Inject] private IJSRuntime JS { get; set; }
        [Inject] LocService Loc { get; set; }
        [Parameter] public string SubstanceID { get; set; } = string.Empty;
        private bool collapseNavMenu = true;
        private string NavMenuCssClass => collapseNavMenu ? "collapse" : "null";

        private void ToggleNavMenu()
        {
            collapseNavMenu = !collapseNavMenu;
        }

        private async Task NavigateAction(string target)
        {
            // The 300 ms pause runs before the JavaScript focus call, so focus moves only after
            // that delay.
            await Task.Delay(300);
            await JS.InvokeVoidAsync("setFocusToElement", target);
        }

    }
}
