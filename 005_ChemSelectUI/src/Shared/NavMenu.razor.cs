/*
 * Renders the site header and navigation as a hand-built Blazor render tree whose content depends
 * on two things: whether the current URL is the root page and whether the cascaded consent info
 * reports an email. On the root page the logo and the section links are left out. Those links are
 * localized through the injected service. The home-page flag is set at initialization, recomputed
 * on every location change, and also recomputed during the first renders. The location handler is
 * attached in OnInitialized and detached in Dispose, so those two calls must stay paired.
 */
using ChemSelectLib;
using ChemSelectUI.Services;
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.Extensions.Logging;
using Microsoft.EntityFrameworkCore;

namespace ChemSelectUI.Shared
{
    public class NavMenu : ComponentBase, IDisposable
    {
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private LocService Loc { get; set; }
        [Inject] private AccountService accountService { get; set; }
        /// <summary>
        /// Counts renders since the first one so that OnAfterRender stops forcing re-renders after
        /// a few passes.
        /// </summary>
        private int rendercount;

        /// <summary>
        /// May be null. A null value is treated the same as having no email, so the visitor gets
        /// the Export and Login links.
        /// </summary>
        [CascadingParameter] public ConsentInfo consentInfo { get; set; }

        /// <summary>
        /// Cached result of IsHomePage that BuildRenderTree reads. It is only refreshed by the
        /// lifecycle and navigation handlers, never during rendering.
        /// </summary>
        private bool isHomePage;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "header");
            builder.AddAttribute(1, "class", "menu-row");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-flex justify-content-between align-items-center");
            builder.AddAttribute(4, "style", "width:100%; border-bottom:solid 3px lightgrey;");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "menu-items");
            builder.AddAttribute(7, "role", "navigation");
            builder.AddAttribute(8, "aria-label", Loc.Localize("MainMenu"));
            if (!isHomePage)
            {
                builder.AddMarkupContent(9, "<img class=\"ms-1\" tabindex=\"-1\" style=\"height:38px;\" src=\"/Images/ChemSelectLogo.png\" alt=\"Logo ChemSelect\">");
            }
            builder.OpenElement(10, "a");
            builder.AddAttribute(11, "class", "navbar-brand fw-bold");
            builder.AddAttribute(12, "style", "color:#545454;");
            builder.AddAttribute(13, "href", "/");
            builder.AddAttribute(14, "title", Loc.Localize("MainMenue_TitleGoToStartPage"));
            builder.AddContent(15, "ChemSelect");
            builder.CloseElement();
            builder.AddMarkupContent(16, "\n            ");
            builder.OpenElement(17, "ul");
            builder.AddAttribute(18, "class", "nav nav-pills d-inline-flex");
            if (!isHomePage)
            {
                // Each call gets its own fixed sequence number, 19 to 23. The diffing can then
                // match every item across renders even when the isHomePage branch changes.
                AddNavLinkItem(builder, 19, "nav-link", "substance", "Substances");
                AddNavLinkItem(builder, 20, "nav-link", "mixture", "Mixtures");
                AddNavLinkItem(builder, 21, "nav-link", "supplier", "Suppliers");
                AddNavLinkItem(builder, 22, "nav-link", "usecase", "UseCases");
                AddNavLinkItem(builder, 23, "nav-link ms-1", "tips", "Tips");
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(24, "\n        <span></span>\n        ");
            builder.OpenElement(25, "ul");
            builder.AddAttribute(26, "class", "nav nav-pills float-end");
            builder.AddAttribute(27, "role", "navigation");
            builder.AddAttribute(28, "aria-label", Loc.Localize("MenuDataManagement"));
            // Export appears in both branches under different sequence numbers, 30 and 32. The
            // diff therefore treats the two as separate items when the consent state flips.
            if (consentInfo != null && consentInfo.HasEmail)
            {
                AddNavLinkItem(builder, 29, "nav-link", "import", "Import");
                AddNavLinkItem(builder, 30, "nav-link", "export", "Export");
                AddLinkItem(builder, 31, "nav-item special-nav-item", "Identity/Account/Manage/Index", "Konto");
            }
            else
            {
                AddNavLinkItem(builder, 32, "nav-link", "export", "Export");
                AddLinkItem(builder, 33, "nav-item", "Identity/Account/Login", "Login");
            }
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Wraps each list item in a region so that its inner sequence numbers can restart at 0
        /// without clashing with the caller's numbering.
        /// </summary>
        private void AddNavLinkItem(RenderTreeBuilder builder, int sequence, string linkClass, string href, string textKey)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "li");
            builder.AddAttribute(1, "class", "nav-item");
            builder.OpenComponent<NavLink>(2);
            builder.AddComponentParameter(3, "class", linkClass);
            builder.AddComponentParameter(4, "href", href);
            // The link text is a child fragment, so the localized string is resolved when NavLink
            // renders its content.
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(content => content.AddContent(0, Loc.Localize(textKey))));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Emits a plain anchor rather than a NavLink, so these items never get NavLink's
        /// active-link class.
        /// </summary>
        private void AddLinkItem(RenderTreeBuilder builder, int sequence, string itemClass, string href, string textKey)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "li");
            builder.AddAttribute(1, "class", itemClass);
            builder.OpenElement(2, "a");
            builder.AddAttribute(3, "class", "nav-link");
            builder.AddAttribute(4, "href", href);
            builder.AddContent(5, Loc.Localize(textKey));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Compares only the path and ignores any query string or fragment. A URL at the site root
        /// with a query still counts as the home page, while any deeper path does not.
        /// </summary>
        private bool IsHomePage()
        {
            var uri = new Uri(Navigation.Uri);
            return uri.AbsolutePath == "/";
        }

        private void OnLocationChanged(object sender, LocationChangedEventArgs e)
        {
            isHomePage = IsHomePage();
            // Location changes arrive outside the normal render cycle, so the component must be
            // told to re-render to show or hide the logo and links.
            StateHasChanged();
        }

        protected override void OnInitialized()
        {
            Navigation.LocationChanged += OnLocationChanged;
            isHomePage = IsHomePage();
        }
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                // Resets the counter on the first render. After the first render the count is 1
                // and after the second it is 2, and each of those triggers StateHasChanged. At 3
                // the loop stops, which gives at most two extra renders.
                rendercount = 0;
            }
            rendercount++;
            if (rendercount < 3)
            {
                isHomePage = IsHomePage();
                Console.WriteLine($"Navmenu: StateHasChanged isHomePage {isHomePage}");
                StateHasChanged();
            }
        }
        public void Dispose()
        {
            // Detaches the handler so that NavigationManager no longer calls StateHasChanged on a
            // disposed component.
            Navigation.LocationChanged -= OnLocationChanged;
        }
    }
}
