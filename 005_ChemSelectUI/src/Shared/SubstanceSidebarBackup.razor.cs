/*
 * Renders a substance sidebar: a toggler button above a vertical list of navigation links, each
 * leading to one page about the substance named by SubstanceID. BuildRenderTree draws the markup
 * on every render, reading SubstanceID for the link targets, the injected LocService for every
 * link label, and collapseNavMenu, through NavMenuCssClass, for the menu's class. Clicking the
 * toggler button or anywhere inside the link container calls ToggleNavMenu, which flips
 * collapseNavMenu. Because the handlers are EventCallbacks bound to this component, the component
 * re-renders after each click, so the new class takes effect at once. The menu starts collapsed.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace ChemSelectUI.Shared
{
    /// <summary>
    /// Blazor component that builds its render tree in code rather than from markup; its only
    /// inputs are the SubstanceID parameter and the injected localization service, and its only
    /// mutable state is collapseNavMenu.
    /// </summary>
    public class SubstanceSidebarBackup : ComponentBase
    {
        /// <summary>
        /// Emits the sidebar element by element; every OpenElement or OpenComponent must be matched
        /// by a CloseElement or CloseComponent in the same order, or the tree is malformed.
        /// Sequence numbers are fixed literals, so the renderer can diff one render against the
        /// next by position.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // Outermost container; it takes a full-width column on extra-small screens and two of
            // twelve grid columns from the small breakpoint up, and it has no horizontal padding.
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "id", "substance_sidebar_main_div");
            __builder.AddAttribute(2, "aria-label", "Substance Sidebar");
            __builder.AddAttribute(3, "class", "main col col-12 col-sm-2  bg-zenterix-dunkelgrau px-0");
            // Valueless attribute added unchanged to every element and markup fragment this
            // component writes, nested link content included; new elements should carry it too, so
            // they are styled alongside the rest.
            __builder.AddAttribute(4, "b-ayf0v4dkdo");
            __builder.OpenElement(5, "div");
            __builder.AddAttribute(6, "class", "navbar");
            __builder.AddAttribute(7, "b-ayf0v4dkdo");
            __builder.OpenElement(8, "div");
            __builder.AddAttribute(9, "class", "container-fluid");
            __builder.AddAttribute(10, "b-ayf0v4dkdo");
            // Toggler button inside a navbar container; its only content is a menu icon, so the
            // title attribute supplies its accessible name.
            __builder.OpenElement(11, "button");
            __builder.AddAttribute(12, "title", "Substance menu");
            __builder.AddAttribute(13, "type", "button");
            __builder.AddAttribute(14, "class", "navbar-toggler");
            // Wraps ToggleNavMenu in an EventCallback whose receiver is this component, so after
            // the click is handled the component re-renders with the flipped state.
            __builder.AddAttribute<MouseEventArgs>(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, new Action(ToggleNavMenu)));
            __builder.AddAttribute(16, "b-ayf0v4dkdo");
            __builder.AddMarkupContent(17, "<span class=\"oi oi-menu\" b-ayf0v4dkdo></span>");
            // These three closes end the button, the container-fluid div and the navbar div, in
            // that order; the link list that follows is a sibling of the navbar, not a child.
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            // Literal whitespace between the navbar and the link container; it only affects layout
            // spacing in the rendered HTML.
            __builder.AddMarkupContent(18, "\n    ");
            __builder.OpenElement(19, "div");
            // Read fresh on every render. While collapseNavMenu is true this is "collapse", which
            // hides the block under the Bootstrap collapse rule; otherwise the class carries no
            // collapse rule, so the links show.
            __builder.AddAttribute(20, "class", NavMenuCssClass);
            // Same toggle as the button, attached to the whole container, so clicking any link
            // inside it also flips the state; an open menu therefore closes again when the user
            // picks a link.
            __builder.AddAttribute<MouseEventArgs>(21, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, new Action(ToggleNavMenu)));
            __builder.AddAttribute(22, "b-ayf0v4dkdo");
            __builder.OpenElement(23, "nav");
            __builder.AddAttribute(24, "class", "flex-column");
            __builder.AddAttribute(25, "role", "navigation");
            __builder.AddAttribute(26, "b-ayf0v4dkdo");
            __builder.OpenElement(27, "ul");
            // Unordered list with bullets and default padding removed inline, so list items line
            // up with the sidebar edge.
            __builder.AddAttribute(28, "style", "list-style-type: none; padding: 0;");
            __builder.AddAttribute(29, "b-ayf0v4dkdo");
            __builder.OpenElement(30, "li");
            __builder.AddAttribute(31, "class", "nav-item px-1 pt-0");
            __builder.AddAttribute(32, "b-ayf0v4dkdo");
            // First entry links back to the substance list; unlike the other links, it does not
            // depend on SubstanceID.
            __builder.OpenComponent<Microsoft.AspNetCore.Components.Routing.NavLink>(33);
            __builder.AddComponentParameter(34, "class", "nav-link");
            // Written without a leading slash, so the link is resolved relative to the app's base
            // URI rather than the site root.
            __builder.AddComponentParameter(35, "href", "Substance");
            // NavLinkMatch.All makes NavLink add its active class only when the whole current URL
            // matches href, not just a prefix; every link here uses it, so only one entry is
            // highlighted at a time.
            __builder.AddComponentParameter(36, "Match", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.Routing.NavLinkMatch>(Microsoft.AspNetCore.Components.Routing.NavLinkMatch.All));
            // Link content is a RenderFragment run with its own builder; its sequence numbers
            // continue the outer numbering, so no number is ever reused within this method.
            __builder.AddAttribute(37, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.AddMarkupContent(38, "<span class=\"oi oi-arrow-circle-left\" aria-hidden=\"true\" b-ayf0v4dkdo></span> ");
                // The label comes from the localization service by resource key; changing the
                // language changes the text without changing the link.
                __builder2.AddContent(39, Loc.Localize("SD_Sidebar_SubstancesList"));
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(40, "\n            ");
            __builder.OpenElement(41, "li");
            __builder.AddAttribute(42, "class", "nav-item px-1");
            __builder.AddAttribute(43, "b-ayf0v4dkdo");
            // From here on, each list item follows the same pattern: a nav-link NavLink whose href
            // is a fixed route prefix with SubstanceID appended, and whose label is a localized
            // string.
            __builder.OpenComponent<Microsoft.AspNetCore.Components.Routing.NavLink>(44);
            __builder.AddComponentParameter(45, "class", "nav-link");
            // Plain string concatenation: with SubstanceID "42" the target is
            // "/substance/update/42"; with the default empty string, it is "/substance/update/"
            // with no identifier.
            __builder.AddComponentParameter(46, "href", ("/substance/update/" + SubstanceID));
            __builder.AddComponentParameter(47, "Match", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.Routing.NavLinkMatch>(Microsoft.AspNetCore.Components.Routing.NavLinkMatch.All));
            __builder.AddAttribute(48, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.AddContent(49, Loc.Localize("SD_Sidebar_Description"));
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(50, "\n            ");
            __builder.OpenElement(51, "li");
            __builder.AddAttribute(52, "class", "nav-item px-1");
            __builder.AddAttribute(53, "b-ayf0v4dkdo");
            __builder.OpenComponent<Microsoft.AspNetCore.Components.Routing.NavLink>(54);
            __builder.AddComponentParameter(55, "class", "nav-link");
            __builder.AddComponentParameter(56, "href", ("/substance/hphrases/" + SubstanceID));
            __builder.AddComponentParameter(57, "Match", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.Routing.NavLinkMatch>(Microsoft.AspNetCore.Components.Routing.NavLinkMatch.All));
            __builder.AddAttribute(58, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.AddContent(59, Loc.Localize("SD_Sidebar_HPhrase"));
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(60, "\n            ");
            __builder.OpenElement(61, "li");
            __builder.AddAttribute(62, "class", "nav-item px-1");
            __builder.AddAttribute(63, "b-ayf0v4dkdo");
            __builder.OpenComponent<Microsoft.AspNetCore.Components.Routing.NavLink>(64);
            __builder.AddComponentParameter(65, "class", "nav-link");
            __builder.AddComponentParameter(66, "href", ("/substance/prioritylists/" + SubstanceID));
            __builder.AddComponentParameter(67, "Match", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.Routing.NavLinkMatch>(Microsoft.AspNetCore.Components.Routing.NavLinkMatch.All));
            __builder.AddAttribute(68, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.AddContent(69, Loc.Localize("SD_Sidebar_CandidateList"));
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(70, "\n            ");
            __builder.OpenElement(71, "li");
            __builder.AddAttribute(72, "class", "nav-item px-1");
            __builder.AddAttribute(73, "b-ayf0v4dkdo");
            __builder.OpenComponent<Microsoft.AspNetCore.Components.Routing.NavLink>(74);
            __builder.AddComponentParameter(75, "class", "nav-link");
            __builder.AddComponentParameter(76, "href", ("/substance/physicalchemical/" + SubstanceID));
            __builder.AddComponentParameter(77, "Match", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.Routing.NavLinkMatch>(Microsoft.AspNetCore.Components.Routing.NavLinkMatch.All));
            __builder.AddAttribute(78, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.AddContent(79, Loc.Localize("SD_Sidebar_PhysicalChemical"));
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(80, "\n            ");
            __builder.OpenElement(81, "li");
            __builder.AddAttribute(82, "class", "nav-item px-1");
            __builder.AddAttribute(83, "b-ayf0v4dkdo");
            __builder.OpenComponent<Microsoft.AspNetCore.Components.Routing.NavLink>(84);
            __builder.AddComponentParameter(85, "class", "nav-link");
            __builder.AddComponentParameter(86, "href", ("/substance/humanhazard/" + SubstanceID));
            __builder.AddComponentParameter(87, "Match", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.Routing.NavLinkMatch>(Microsoft.AspNetCore.Components.Routing.NavLinkMatch.All));
            __builder.AddAttribute(88, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.AddContent(89, Loc.Localize("SD_Sidebar_Human"));
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(90, "\n            ");
            __builder.OpenElement(91, "li");
            __builder.AddAttribute(92, "class", "nav-item px-1");
            __builder.AddAttribute(93, "b-ayf0v4dkdo");
            __builder.OpenComponent<Microsoft.AspNetCore.Components.Routing.NavLink>(94);
            __builder.AddComponentParameter(95, "class", "nav-link");
            __builder.AddComponentParameter(96, "href", ("/substance/environmentalhazard/" + SubstanceID));
            __builder.AddComponentParameter(97, "Match", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.Routing.NavLinkMatch>(Microsoft.AspNetCore.Components.Routing.NavLinkMatch.All));
            __builder.AddAttribute(98, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.AddContent(99, Loc.Localize("SD_Sidebar_Environment"));
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(100, "\n            ");
            __builder.OpenElement(101, "li");
            __builder.AddAttribute(102, "class", "nav-item px-1");
            __builder.AddAttribute(103, "b-ayf0v4dkdo");
            __builder.OpenComponent<Microsoft.AspNetCore.Components.Routing.NavLink>(104);
            // This link, like the circularity and sustainability links, adds a second class
            // alongside nav-link, setting it apart visually from the neighbouring entries.
            __builder.AddComponentParameter(105, "class", "nav-link fg-zenterix-fuchsia");
            __builder.AddComponentParameter(106, "href", ("/substance/exposition/" + SubstanceID));
            __builder.AddComponentParameter(107, "Match", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.Routing.NavLinkMatch>(Microsoft.AspNetCore.Components.Routing.NavLinkMatch.All));
            __builder.AddAttribute(108, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.AddContent(109, Loc.Localize("SD_Sidebar_Exposition"));
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(110, "\n            ");
            __builder.OpenElement(111, "li");
            __builder.AddAttribute(112, "class", "nav-item px-1");
            __builder.AddAttribute(113, "b-ayf0v4dkdo");
            __builder.OpenComponent<Microsoft.AspNetCore.Components.Routing.NavLink>(114);
            __builder.AddComponentParameter(115, "class", "nav-link");
            __builder.AddComponentParameter(116, "href", ("/substance/climate/" + SubstanceID));
            __builder.AddComponentParameter(117, "Match", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.Routing.NavLinkMatch>(Microsoft.AspNetCore.Components.Routing.NavLinkMatch.All));
            __builder.AddAttribute(118, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.AddContent(119, Loc.Localize("SD_Sidebar_ClimateOzone"));
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(120, "\n            ");
            __builder.OpenElement(121, "li");
            __builder.AddAttribute(122, "class", "nav-item px-1");
            __builder.AddAttribute(123, "b-ayf0v4dkdo");
            __builder.OpenComponent<Microsoft.AspNetCore.Components.Routing.NavLink>(124);
            __builder.AddComponentParameter(125, "class", "nav-link");
            __builder.AddComponentParameter(126, "href", ("/substance/resources/" + SubstanceID));
            __builder.AddComponentParameter(127, "Match", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.Routing.NavLinkMatch>(Microsoft.AspNetCore.Components.Routing.NavLinkMatch.All));
            __builder.AddAttribute(128, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.AddContent(129, Loc.Localize("SD_Sidebar_Resource"));
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(130, "\n            ");
            __builder.OpenElement(131, "li");
            __builder.AddAttribute(132, "class", "nav-item px-1");
            __builder.AddAttribute(133, "b-ayf0v4dkdo");
            __builder.OpenComponent<Microsoft.AspNetCore.Components.Routing.NavLink>(134);
            __builder.AddComponentParameter(135, "class", "nav-link fg-zenterix-fuchsia");
            __builder.AddComponentParameter(136, "href", ("/substance/circularity/" + SubstanceID));
            __builder.AddComponentParameter(137, "Match", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.Routing.NavLinkMatch>(Microsoft.AspNetCore.Components.Routing.NavLinkMatch.All));
            __builder.AddAttribute(138, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.AddContent(139, Loc.Localize("SD_Sidebar_Circularity"));
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(140, "\n            ");
            __builder.OpenElement(141, "li");
            __builder.AddAttribute(142, "class", "nav-item px-1");
            __builder.AddAttribute(143, "b-ayf0v4dkdo");
            __builder.OpenComponent<Microsoft.AspNetCore.Components.Routing.NavLink>(144);
            __builder.AddComponentParameter(145, "class", "nav-link");
            __builder.AddComponentParameter(146, "href", ("/substance/supplychain/" + SubstanceID));
            __builder.AddComponentParameter(147, "Match", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.Routing.NavLinkMatch>(Microsoft.AspNetCore.Components.Routing.NavLinkMatch.All));
            __builder.AddAttribute(148, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.AddContent(149, Loc.Localize("SD_Sidebar_SupplyChain"));
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(150, "\n            ");
            __builder.OpenElement(151, "li");
            __builder.AddAttribute(152, "class", "nav-item px-1");
            __builder.AddAttribute(153, "b-ayf0v4dkdo");
            __builder.OpenComponent<Microsoft.AspNetCore.Components.Routing.NavLink>(154);
            __builder.AddComponentParameter(155, "class", "nav-link fg-zenterix-fuchsia");
            __builder.AddComponentParameter(156, "href", ("/substance/profile/" + SubstanceID));
            __builder.AddComponentParameter(157, "Match", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.Routing.NavLinkMatch>(Microsoft.AspNetCore.Components.Routing.NavLinkMatch.All));
            __builder.AddAttribute(158, "ChildContent", (RenderFragment)((__builder2) => {
                // Only this entry and the substance-list entry carry an icon ahead of their label;
                // the icon is hidden from assistive technology by aria-hidden.
                __builder2.AddMarkupContent(159, "<span class=\"oi oi-target \" aria-hidden=\"true\" b-ayf0v4dkdo></span> ");
                __builder2.AddContent(160, Loc.Localize("SD_Sidebar_Sustainability"));
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(161, "\n            ");
            __builder.OpenElement(162, "li");
            // mt-0 explicitly sets the top margin to zero.
            __builder.AddAttribute(163, "class", "nav-item px-1 mt-0");
            __builder.AddAttribute(164, "b-ayf0v4dkdo");
            __builder.OpenComponent<Microsoft.AspNetCore.Components.Routing.NavLink>(165);
            __builder.AddComponentParameter(166, "class", "nav-link");
            // The comparison route takes no substance identifier, so this link looks the same
            // whichever substance is shown.
            __builder.AddComponentParameter(167, "href", "/substance/selectcomparison");
            __builder.AddComponentParameter(168, "Match", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.Routing.NavLinkMatch>(Microsoft.AspNetCore.Components.Routing.NavLinkMatch.All));
            __builder.AddAttribute(169, "ChildContent", (RenderFragment)((__builder2) => {
                // The label is wrapped in a span with an inline light-yellow colour, which sets
                // this entry apart from the link colour the others inherit.
                __builder2.OpenElement(170, "span");
                __builder2.AddAttribute(171, "style", "color:lightyellow");
                __builder2.AddAttribute(172, "b-ayf0v4dkdo");
                __builder2.AddContent(173, Loc.Localize("SD_Sidebar_Comparison"));
                __builder2.CloseElement();
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(174, "\n            ");
            __builder.OpenElement(175, "li");
            // mt-3 adds a top margin, which separates the substitute link from the list above it.
            __builder.AddAttribute(176, "class", "nav-item px-1 mt-3");
            __builder.AddAttribute(177, "b-ayf0v4dkdo");
            __builder.OpenComponent<Microsoft.AspNetCore.Components.Routing.NavLink>(178);
            __builder.AddComponentParameter(179, "class", "nav-link");
            __builder.AddComponentParameter(180, "href", ("/substance/substitute/" + SubstanceID));
            __builder.AddComponentParameter(181, "Match", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.Routing.NavLinkMatch>(Microsoft.AspNetCore.Components.Routing.NavLinkMatch.All));
            __builder.AddAttribute(182, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.AddContent(183, Loc.Localize("SD_Sidebar_Substitute"));
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
            // Closes the ul, nav, link container and outer div, in that order, balancing the opens
            // above.
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }

        /// <summary>
        /// Supplied by dependency injection when the component is created; every label in
        /// BuildRenderTree goes through it, so rendering needs the service registered.
        /// </summary>
        [Inject]
        private ChemSelectUI.Services.LocService Loc { get; set; }

        /// <summary>
        /// Set by the parent component; the default is an empty string rather than null, so every
        /// concatenated href is still a valid string when no identifier is passed.
        /// </summary>
        [Parameter] public string SubstanceID { get; set; } = string.Empty;

        /// <summary>
        /// Maps the boolean state to the class string used on the link container; it has no setter,
        /// so collapseNavMenu is the only thing that decides it.
        /// </summary>
        private string NavMenuCssClass
        {
            get {
                if (!this.collapseNavMenu)
                    return "null";
                return "collapse";
            }
        }

        /// <summary>
        /// Flips the state; the re-render that follows the EventCallback applies the new
        /// NavMenuCssClass. Two clicks in a row return the menu to where it was.
        /// </summary>
        private void ToggleNavMenu()
        {
            this.collapseNavMenu = !this.collapseNavMenu;
        }

        /// <summary>
        /// Starts as true, so on first render the link container has the collapse class and the
        /// links stay hidden until the toggler is clicked.
        /// </summary>
        private bool collapseNavMenu = true;
    }
}
