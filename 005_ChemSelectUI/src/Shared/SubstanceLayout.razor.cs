/*
 * Layout rendered inside MainLayout that tracks whether a nav menu is collapsed and exposes the
 * matching CSS class.
 */
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;

namespace ChemSelectUI.Shared
{
    [Layout(typeof(MainLayout))]
    public partial class SubstanceLayout : LayoutComponentBase
    {
        /// <summary>
        /// Starts true, so the menu begins collapsed.
        /// </summary>
        private bool collapseNavMenu = true;
        public string Id { get; set; } = String.Empty;
        /// <summary>
        /// Gives "collapse" while collapsed, otherwise the literal string "null".
        /// </summary>
        private string NavMenuCssClass => collapseNavMenu ? "collapse" : "null";
        [Inject] private LocService Loc { get; set; } = null!;
        private void ToggleNavMenu()
        {
            // Each call flips the flag, so the CSS class alternates.
            collapseNavMenu = !collapseNavMenu;
        }
    }
}
