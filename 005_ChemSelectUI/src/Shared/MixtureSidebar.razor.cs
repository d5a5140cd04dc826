/*
 * Renders the collapsible navigation sidebar for one mixture, building the markup by hand in
 * BuildRenderTree instead of from a template. The only mutable state is collapseNavMenu: the
 * toggle button and the whole link list both flip it through ToggleNavMenu, and it drives the
 * list's CSS class and the button's aria-expanded value. Each per-mixture link is emitted by
 * AddMixtureLink inside its own render region, with MixtureID appended to the route. Clicking a
 * link also runs NavigateAction, which waits briefly and then asks JavaScript to move keyboard
 * focus to a named element.
 */
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Threading.Tasks;

namespace ChemSelectUI.Shared {

    public class MixtureSidebar : ComponentBase {
        [Inject]
        private IJSRuntime JS { get; set; }

        /// <summary>
        /// Starts true, so the link list is first rendered with the collapse class and the button
        /// reports aria-expanded as false.
        /// </summary>
        private bool collapseNavMenu = true;

        private string NavMenuCssClass => collapseNavMenu ? "collapse" : "null";

        [Inject]
        private LocService Loc { get; set; }

        [Parameter]
        public string MixtureID { get; set; } = string.Empty;

        /// <summary>
        /// The callback is created with this component as receiver, so ComponentBase re-renders
        /// after the flip and the new class and aria-expanded value appear.
        /// </summary>
        private void ToggleNavMenu() {
            collapseNavMenu = !collapseNavMenu;
        }

        /// <summary>
        /// The target id comes from AddMixtureLink: focusTarget when given, else the link's own id.
        /// The page must define a global setFocusToElement function, or the interop call fails.
        /// </summary>
        private async Task NavigateAction(string target) {
            await Task.Delay(300); // 300 milliseconds delay for voice output (normal). 0.1-0.3seconds for quick output

            // Focus on the target element using JavaScript interop
            await JS.InvokeVoidAsync("setFocusToElement", target);
        }

        /// <summary>
        /// Sequence numbers are fixed literals so the diffing stays stable across renders. Avoid
        /// renumbering them or making them depend on runtime values.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder) {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "mixture_sidebar_main_div");
            builder.AddAttribute(2, "aria-label", "Mixture Sidebar");
            builder.AddAttribute(3, "class", "sidebar col col-12 col-sm-3  col-xl-2  bg-zenterix-dunkelgrau px-0");

            // Toggle button
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "navbar");
            builder.AddAttribute(6, "role", "navigation");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "container-fluid");
            builder.OpenElement(9, "button");
            builder.AddAttribute(10, "title", Loc.Localize("MenuMixtures"));
            builder.AddAttribute(11, "aria-label", Loc.Localize("MenuMixtures"));
            builder.AddAttribute(12, "type", "button");
            builder.AddAttribute(13, "class", "navbar-toggler my-0 border border-1 border-white");
            builder.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleNavMenu));
            // This is the inverse of collapseNavMenu. A collapsed list announces "false" and an
            // open list announces "true".
            builder.AddAttribute(15, "aria-expanded", collapseNavMenu ? "false" : "true");
            builder.AddMarkupContent(16, "<span class=\"oi oi-menu\"></span>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Navigation list
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", NavMenuCssClass);
            // The handler sits on the list container, so a click on any link inside it also
            // toggles the menu. An open menu closes again after a selection.
            builder.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleNavMenu));
            builder.OpenElement(20, "nav");
            builder.AddAttribute(21, "class", "flex-column");
            builder.AddAttribute(22, "role", "navigation");
            builder.AddAttribute(23, "aria-label", Loc.Localize("MenuMixtures"));
            builder.OpenElement(24, "ul");
            builder.AddAttribute(25, "style", "list-style-type: none; padding: 0;");

            builder.OpenElement(26, "li");
            builder.AddAttribute(27, "class", "nav-item px-1 pt-0");
            builder.OpenComponent<NavLink>(28);
            builder.AddComponentParameter(29, "class", "nav-link");
            builder.AddComponentParameter(30, "href", "Mixture");
            builder.AddComponentParameter(31, "Match", NavLinkMatch.All);
            builder.AddAttribute(32, "ChildContent", (RenderFragment)(content => {
                content.AddMarkupContent(0, "<span class=\"oi oi-arrow-circle-left\" aria-hidden=\"true\"></span>");
                content.AddContent(1, Loc.Localize("MD_Sidebar_BackToList"));
            }));
            builder.CloseComponent();
            builder.CloseElement();

            // Each call gets its own outer sequence number from 40 to 54 and opens a region, so
            // the inner numbers 0–9 repeat per link without clashing. For example, with MixtureID
            // "7" this href becomes "/mixture/update/7". With the default empty MixtureID it is
            // "/mixture/update/".
            AddMixtureLink(builder, 40, "nav-item px-1", "LinkMixtureUpdate", "/mixture/update/" + MixtureID, "MD_Sidebar_Definition", false);
            AddMixtureLink(builder, 41, "nav-item px-1", "LinkMixtureComposition", "/mixture/composition/" + MixtureID, "MD_Sidebar_Composition", true);
            AddMixtureLink(builder, 42, "nav-item px-1", "LinkMixtureHPhrases", "/mixture/hphrases/" + MixtureID, "SD_Sidebar_HPhrase", false);
            AddMixtureLink(builder, 43, "nav-item px-1", "LinkMixturePriorityLists", "/mixture/prioritylists/" + MixtureID, "SD_Sidebar_CandidateList", true);
            AddMixtureLink(builder, 44, "nav-item px-1", "LinkMixturePhysical", "/mixture/physicalchemical/" + MixtureID, "SD_Sidebar_PhysicalChemical", false);
            AddMixtureLink(builder, 45, "nav-item px-1", "LinkMixtureHuman", "/mixture/humanhazard/" + MixtureID, "SD_Sidebar_Human", false);
            AddMixtureLink(builder, 46, "nav-item px-1", "LinkMixtureEnvironment", "/mixture/environmentalhazard/" + MixtureID, "SD_Sidebar_Environment", false);
            AddMixtureLink(builder, 47, "nav-item px-1", "LinkMixtureExposition", "/mixture/exposition/" + MixtureID, "SD_Sidebar_Exposition", true);
            AddMixtureLink(builder, 48, "nav-item px-1", "LinkMixtureClimate", "/mixture/climate/" + MixtureID, "SD_Sidebar_ClimateOzone", false);
            AddMixtureLink(builder, 49, "nav-item px-1", "LinkMixtureResources", "/mixture/resources/" + MixtureID, "SD_Sidebar_Resource", true);
            AddMixtureLink(builder, 50, "nav-item px-1", "LinkMixtureCircularity", "/mixture/circularity/" + MixtureID, "SD_Sidebar_Circularity", true);
            AddMixtureLink(builder, 51, "nav-item px-1", "LinkMixtureSupplyChain", "/mixture/supplychain/" + MixtureID, "SD_Sidebar_SupplyChain", false);
            AddMixtureLink(builder, 52, "nav-item px-1", "LinkMixtureProfile", "/mixture/profile/" + MixtureID, "SD_Sidebar_Sustainability", true,
                linkClass: "nav-link fg-zenterix-fuchsia", iconMarkup: "<span class=\"oi oi-target \" aria-hidden=\"true\"></span> ");
            // Unlike the other links, this route does not include MixtureID.
            AddMixtureLink(builder, 53, "nav-item px-1 mt-0", "LinkMixtureComparison", "/mixture/selectcomparison", "SD_Sidebar_Comparison", true,
                linkStyle: "color:lightyellow;");
            // This is the only link whose focus target differs from its id. After the delay, focus
            // moves to the element "h1Substitute" rather than to the link itself.
            AddMixtureLink(builder, 54, "nav-item px-1 mt-2", "LinkMixtureSubstitute", "/mixture/substitute/" + MixtureID, "SD_Sidebar_Substitute", false,
                focusTarget: "h1Substitute");

            // These close, in order, the ul, the nav, the list div and the outer sidebar div. The
            // count must match the elements opened above.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        private void AddMixtureLink(RenderTreeBuilder builder, int sequence, string itemClass, string linkId, string href, string textKey, bool textIsMarkup,
            string linkClass = "nav-link", string linkStyle = null, string focusTarget = null, string iconMarkup = null) {
            // The value is captured by the click lambda below, so each link focuses its own
            // target.
            string target = focusTarget ?? linkId;

            // The region scopes the inner sequence numbers to this call. The caller's sequence
            // must be unique among the siblings.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "li");
            builder.AddAttribute(1, "class", itemClass);
            builder.OpenComponent<NavLink>(2);
            builder.AddComponentParameter(3, "id", linkId);
            builder.AddComponentParameter(4, "class", linkClass);
            // The style is added only when supplied. Skipping sequence 5 is allowed because the
            // numbers only need to increase.
            if (linkStyle != null) {
                builder.AddComponentParameter(5, "style", linkStyle);
            }
            // The link navigates through its href and also triggers the delayed focus move. Both
            // happen on the same click.
            builder.AddComponentParameter(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => NavigateAction(target)));
            builder.AddComponentParameter(7, "href", href);
            builder.AddComponentParameter(8, "Match", NavLinkMatch.All);
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(content => {
                if (iconMarkup != null) {
                    content.AddMarkupContent(0, iconMarkup);
                }
                // When textIsMarkup is true, the localized string is inserted as raw HTML, so any
                // tags in the resource render as elements. Otherwise it is added as text and
                // HTML-encoded.
                if (textIsMarkup) {
                    content.AddContent(1, (MarkupString)Loc.Localize(textKey));
                } else {
                    content.AddContent(2, Loc.Localize(textKey));
                }
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }
    }

}
