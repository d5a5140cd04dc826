/*
 * Renders the About page as a fixed tree with no state and no event handling. It sets the browser
 * tab title, then lays out a scrolling page with a heading, a row holding an introductory text
 * column beside two stacked logo images, a feedback section, and a funding section with its own
 * logo. All visible text and image alt texts come from LocService.Localize by resource key, so
 * wording changes belong in the resources. The image paths and whitespace are fixed literals in
 * this class. Each OpenElement or OpenComponent has a matching Close call, and sequence numbers
 * run from 0 to 100 in source order.
 */
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace ChemSelectUI.Pages
{
    /// <summary>
    /// Makes the component reachable at /about; the template has no route parameters, so the page
    /// receives no parameters.
    /// </summary>
    [Route("/about")]
    public class About : ComponentBase
    {
        /// <summary>
        /// Added as a valueless attribute to every element the page emits, so styles scoped to this
        /// page match them. The same text is also written literally inside the br tags in the
        /// markup strings below, so any change here must be repeated there or those breaks lose the
        /// scoped styles.
        /// </summary>
        private const string ScopeId = "b-fo4tci6a1a";

        #region Dependeny Injection
        [Inject] private NavigationManager Navigation { get; set; } = null!;
        [Inject] private AccountService Account { get; set; } = null!;
        /// <summary>
        /// Supplies every displayed string. The container sets it before the first render; the
        /// null! initializer only quiets the nullable checker.
        /// </summary>
        [Inject] private LocService Loc { get; set; } = null!;
        #endregion

        /// <summary>
        /// The renderer diffs successive trees by sequence number, so each number must be a fixed
        /// literal that increases through the source. If you insert a node, shift the numbers after
        /// it rather than reusing one. Otherwise the diff pairs the wrong frames and rebuilds or
        /// mismatches elements.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            // PageTitle takes its text through a ChildContent fragment. The lambda writes into the
            // fragment's own builder, so its sequence number 2 is separate from the outer
            // numbering, which carries on at 3.
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, Loc.Localize("About_PageHeader"))));
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\n\n");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "container-fluid mx-2 mt-2");
            // The attribute has a name but no value and is rendered as a bare attribute, the form
            // that scoped style selectors match.
            builder.AddAttribute(6, ScopeId);

                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "page p-0 m-0");
                builder.AddAttribute(9, "id", "divPage1");
                // With overflow-y set to auto, this div scrolls on its own when the localized text
                // is taller than the space it is given.
                builder.AddAttribute(10, "style", "overflow-y: auto;");
                builder.AddAttribute(11, ScopeId);

                    builder.OpenElement(12, "h1");
                    builder.AddAttribute(13, "class", "h4 fg-zenterix-dunkelgrau ms-0 ps-0");
                    builder.AddAttribute(14, ScopeId);
                    builder.AddContent(15, Loc.Localize("About_Header"));
                    builder.CloseElement();
                    builder.AddMarkupContent(16, "\n        ");

                    builder.OpenElement(17, "div");
                    builder.AddAttribute(18, "class", "row p-0 m-0");
                    builder.AddAttribute(19, "id", "divRow1");
                    builder.AddAttribute(20, ScopeId);

                        builder.OpenElement(21, "div");
                        // Bootstrap grid: the column takes 11 of 12 columns on extra-small screens
                        // and 7 from the sm breakpoint up. Its sibling is col-3 at every size, so
                        // from sm up 7+3=10 fit on one line. On extra-small screens 11+3=14
                        // exceeds 12, and the logos wrap below the text.
                        builder.AddAttribute(22, "class", "col-11 col-sm-7 mx-0 px-1");
                        builder.AddAttribute(23, "style", "background-color: #FEFEFE;");
                        builder.AddAttribute(24, ScopeId);
                            builder.OpenElement(25, "p");
                            builder.AddAttribute(26, ScopeId);
                            builder.AddContent(27, Loc.Localize("About_Chapter1_Text1a"));
                            // Raw markup line break between the three localized parts of the
                            // paragraph. The middle part sits in a bold span, so the paragraph
                            // reads text, highlighted line, text.
                            builder.AddMarkupContent(28, "\n                    <br b-fo4tci6a1a>");
                                builder.OpenElement(29, "span");
                                builder.AddAttribute(30, "class", "fw-bold fg-zenterix-dunkelblau");
                                builder.AddAttribute(31, ScopeId);
                                builder.AddContent(32, Loc.Localize("About_Chapter1_Text1b"));
                                builder.CloseElement();
                            builder.AddMarkupContent(33, "\n                    <br b-fo4tci6a1a>");
                            builder.AddContent(34, Loc.Localize("About_Chapter1_Text1c"));
                            builder.CloseElement();
                        builder.CloseElement();
                        builder.AddMarkupContent(35, "\n        ");

                        builder.OpenElement(36, "div");
                        builder.AddAttribute(37, "class", "col-3 mx-0 ps-3");
                        builder.AddAttribute(38, "style", "background-color: #FEFEFE;");
                        builder.AddAttribute(39, ScopeId);
                            // Both logos are fixed at 210px wide with height auto, which keeps
                            // their aspect ratio and lines them up one under the other in the
                            // narrow column.
                            builder.OpenElement(40, "img");
                            builder.AddAttribute(41, "src", "/Images/ZENTERIX_Logo.jpg");
                            builder.AddAttribute(42, "alt", Loc.Localize("About_LogoZENTERIX_AltText"));
                            builder.AddAttribute(43, "style", "height:auto; width:210px;");
                            builder.AddAttribute(44, ScopeId);
                            builder.CloseElement();
                            builder.AddMarkupContent(45, "\n                ");
                            builder.OpenElement(46, "img");
                            builder.AddAttribute(47, "class", "border border-2 border-secondary mt-2");
                            builder.AddAttribute(48, "src", "/Images/Logo_TELVEDEX_de.png");
                            builder.AddAttribute(49, "alt", Loc.Localize("About_LogoTELVEDEX_AltText"));
                            builder.AddAttribute(50, "style", "height:auto; width:210px;");
                            builder.AddAttribute(51, ScopeId);
                            builder.CloseElement();
                        builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(52, "\n        \n        ");

                    builder.OpenElement(53, "div");
                    builder.AddAttribute(54, "class", "row  p-0 mx-0");
                    builder.AddAttribute(55, "id", "divRow3");
                    builder.AddAttribute(56, "style", "margin-top:26px;");
                    builder.AddAttribute(57, ScopeId);
                        builder.OpenElement(58, "h2");
                        builder.AddAttribute(59, "class", "h5 fg-zenterix-dunkelgrau ms-0 ps-0");
                        builder.AddAttribute(60, ScopeId);
                        builder.AddContent(61, Loc.Localize("About_Header_Feedback"));
                        builder.CloseElement();
                        builder.AddMarkupContent(62, "\n            ");
                        builder.OpenElement(63, "div");
                        builder.AddAttribute(64, "class", "col-7 mx-0 px-1");
                        builder.AddAttribute(65, "style", "background-color: #FEFEFE; float:left;");
                        builder.AddAttribute(66, ScopeId);
                            builder.OpenElement(67, "p");
                            builder.AddAttribute(68, ScopeId);
                            builder.AddContent(69, Loc.Localize("About_Feedback_Text1"));
                            builder.AddMarkupContent(70, "\n            ");
                            builder.CloseElement();
                        builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(71, "\n\n    ");

                    builder.OpenElement(72, "div");
                    builder.AddAttribute(73, "class", "row  p-0 mx-0");
                    builder.AddAttribute(74, "id", "divRow3");
                    builder.AddAttribute(75, "style", "margin-top:90px;");
                    builder.AddAttribute(76, ScopeId);
                        builder.OpenElement(77, "h2");
                        builder.AddAttribute(78, "class", "h5 ms-0 ps-0 fg-zenterix-dunkelgrau");
                        builder.AddAttribute(79, ScopeId);
                        builder.AddContent(80, Loc.Localize("About_Header_EULife"));
                        builder.CloseElement();
                        builder.AddMarkupContent(81, "\n        ");
                        builder.OpenElement(82, "div");
                        builder.AddAttribute(83, "class", "col-7 mx-0 px-1 mt-1");
                        builder.AddAttribute(84, "style", "background-color: #FEFEFE;");
                        builder.AddAttribute(85, ScopeId);
                            builder.OpenElement(86, "p");
                            builder.AddAttribute(87, "class", "p-fontsmaller");
                            builder.AddAttribute(88, ScopeId);
                            builder.AddContent(89, Loc.Localize("About_EULife_Text1"));
                            builder.AddMarkupContent(90, "                \n            ");
                            builder.CloseElement();
                        builder.CloseElement();
                        builder.AddMarkupContent(91, "\n        ");
                        builder.OpenElement(92, "div");
                        builder.AddAttribute(93, "class", "col-3 mx-0 ps-2");
                        builder.AddAttribute(94, "style", "background-color: #FEFEFE;");
                        builder.AddAttribute(95, ScopeId);
                            builder.OpenElement(96, "img");
                            builder.AddAttribute(97, "src", "/Images/LifeLogo.png");
                            // Here the height is fixed at 100px and the width follows the image's
                            // aspect ratio, the reverse of the two logos above.
                            builder.AddAttribute(98, "style", "height:100px; width:auto;");
                            builder.AddAttribute(99, "alt", Loc.Localize("About_LogoEuLife_AltText"));
                            builder.AddAttribute(100, ScopeId);
                            builder.CloseElement();
                        builder.CloseElement();
                    builder.CloseElement();
                // Closes divPage1 and then the outer container, in reverse order of opening.
                builder.CloseElement();
            builder.CloseElement();
        }
    }
}
