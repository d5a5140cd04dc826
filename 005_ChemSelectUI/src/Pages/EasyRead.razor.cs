/*
 * Renders the easy-language page from a fixed tree with no event handling. It sets a literal tab
 * title, then shows one full-width white column with three headed sections. All headings and
 * paragraphs come from LocService.LocalizeHtml and are inserted as markup. Resource keys follow
 * the pattern Simple_Header_n and Simple_Chapter_n_mm, with paragraph suffixes stepping by ten: 10
 * to 60 in section 1, 10 and 20 in section 2, and 10 in section 3. A visually hidden span at the
 * end shows the current user id, read from AccountService each time the tree is built.
 */
using System;
using System.Threading.Tasks;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using CsvHelper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace ChemSelectUI.Pages
{
    /// <summary>
    /// Makes the page reachable at /easyread, with no route parameters.
    /// </summary>
    [Route("/easyread")]
    public class EasyRead : ComponentBase
    {
        /// <summary>
        /// Added as a bare attribute to each element built here. None of this page's markup
        /// literals contain tags, so this constant is the only place the id appears.
        /// </summary>
        private const string ScopeId = "b-6xl2n1k2uj";

        #region Dependeny Injection
        [Inject] private NavigationManager Navigation { get; set; } = null!;
        [Inject] private IJSRuntime JS { get; set; } = null!;
        [Inject] private SubstanceEvaluation SubsEvaluation { get; set; } = null!;
        [Inject] private AccountService Account { get; set; } = null!;
        [Inject] private LocService Loc { get; set; } = null!;
        #endregion

        #region Private fields
        private bool ShowAdminArea { get; set; } = false;
        #endregion

        /// <summary>
        /// Sequence numbers run from 0 to 78 in source order. They must stay fixed literals that
        /// increase, because the renderer diffs by sequence number.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            // The title is a literal string, not looked up through Loc, so the browser tab shows
            // the same text in every culture.
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Leichte Sprache")));
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\n\n");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "container-fluid mx-2 mt-2");
            builder.AddAttribute(6, ScopeId);

                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "page row bg-zenterix-blau p-0 m-0");
                builder.AddAttribute(9, "id", "divPageHints");
                builder.AddAttribute(10, "style", "overflow-y: auto;");
                builder.AddAttribute(11, ScopeId);

                    builder.OpenElement(12, "div");
                    builder.AddAttribute(13, "class", "col col-12 mx-0 px-1");
                    // The inline white background on the full-width column covers the row's
                    // colored background class, so that color only shows outside the column's
                    // area.
                    builder.AddAttribute(14, "style", "background-color: #FEFEFE;");
                    builder.AddAttribute(15, ScopeId);

                        builder.OpenElement(16, "div");
                        builder.AddAttribute(17, "class", "col-12");
                        builder.AddAttribute(18, ScopeId);
                            builder.OpenElement(19, "h1");
                            builder.AddAttribute(20, "class", "h5");
                            builder.AddAttribute(21, ScopeId);
                            // Casting to MarkupString inserts the resource value as raw HTML, so
                            // every Simple_ resource must be well-formed markup. Elements from the
                            // resource do not receive the scope attribute, so scoped styles cannot
                            // target them.
                            builder.AddContent(22, (MarkupString)Loc.LocalizeHtml("Simple_Header_1"));
                            builder.CloseElement();
                            builder.AddMarkupContent(23, "\n                ");
                            builder.OpenElement(24, "p");
                            builder.AddAttribute(25, ScopeId);
                            builder.AddContent(26, (MarkupString)Loc.LocalizeHtml("Simple_Chapter_1_10"));
                            builder.CloseElement();
                            builder.AddMarkupContent(27, "\n                ");
                            builder.OpenElement(28, "p");
                            builder.AddAttribute(29, ScopeId);
                            builder.AddContent(30, (MarkupString)Loc.LocalizeHtml("Simple_Chapter_1_20"));
                            builder.CloseElement();
                            builder.AddMarkupContent(31, "\n                ");
                            builder.OpenElement(32, "p");
                            builder.AddAttribute(33, ScopeId);
                            builder.AddContent(34, (MarkupString)Loc.LocalizeHtml("Simple_Chapter_1_30"));
                            builder.CloseElement();
                            builder.AddMarkupContent(35, "\n                ");
                            builder.OpenElement(36, "p");
                            builder.AddAttribute(37, ScopeId);
                            builder.AddContent(38, (MarkupString)Loc.LocalizeHtml("Simple_Chapter_1_40"));
                            builder.CloseElement();
                            builder.AddMarkupContent(39, "\n                ");
                            builder.OpenElement(40, "p");
                            builder.AddAttribute(41, ScopeId);
                            builder.AddContent(42, (MarkupString)Loc.LocalizeHtml("Simple_Chapter_1_50"));
                            builder.CloseElement();
                            builder.AddMarkupContent(43, "\n                ");
                            builder.OpenElement(44, "p");
                            builder.AddAttribute(45, ScopeId);
                            builder.AddContent(46, (MarkupString)Loc.LocalizeHtml("Simple_Chapter_1_60"));
                            builder.CloseElement();
                            builder.AddMarkupContent(47, "\n                ");
                            // All three section headings are h1 elements styled with the h5 size
                            // class, so each section starts a top-level heading while appearing
                            // small.
                            builder.OpenElement(48, "h1");
                            builder.AddAttribute(49, "class", "h5");
                            builder.AddAttribute(50, ScopeId);
                            builder.AddContent(51, (MarkupString)Loc.LocalizeHtml("Simple_Header_2"));
                            builder.CloseElement();
                            builder.AddMarkupContent(52, "\n                ");
                            builder.OpenElement(53, "p");
                            builder.AddAttribute(54, ScopeId);
                            builder.AddContent(55, (MarkupString)Loc.LocalizeHtml("Simple_Chapter_2_10"));
                            builder.CloseElement();
                            builder.AddMarkupContent(56, "\n                ");
                            builder.OpenElement(57, "p");
                            builder.AddAttribute(58, ScopeId);
                            builder.AddContent(59, (MarkupString)Loc.LocalizeHtml("Simple_Chapter_2_20"));
                            builder.CloseElement();
                            builder.AddMarkupContent(60, "\n                ");
                            builder.OpenElement(61, "h1");
                            builder.AddAttribute(62, "class", "h5");
                            builder.AddAttribute(63, ScopeId);
                            builder.AddContent(64, (MarkupString)Loc.LocalizeHtml("Simple_Header_3"));
                            builder.CloseElement();
                            builder.AddMarkupContent(65, "\n                ");
                            builder.OpenElement(66, "p");
                            builder.AddAttribute(67, ScopeId);
                            builder.AddContent(68, (MarkupString)Loc.LocalizeHtml("Simple_Chapter_3_10"));
                            builder.CloseElement();
                        builder.CloseElement();
                        builder.AddMarkupContent(69, "\n\n\n\n            ");

                        builder.OpenElement(70, "div");
                        builder.AddAttribute(71, "class", "col-12");
                        builder.AddAttribute(72, ScopeId);
                            builder.OpenElement(73, "span");
                            // The visually-hidden class keeps the span off screen, and aria-hidden
                            // keeps it out of the accessibility tree. The label and user id are
                            // therefore present only in the page's DOM.
                            builder.AddAttribute(74, "class", "small visually-hidden");
                            builder.AddAttribute(75, "aria-hidden", "true");
                            builder.AddAttribute(76, ScopeId);
                            builder.AddContent(77, "Aktuelle User-Id: ");
                            // The label and the id use separate sequence numbers. A change in
                            // Account.UserId between renders therefore updates only this text
                            // frame. AddContent with a string writes it as encoded text, not
                            // markup.
                            builder.AddContent(78, Account.UserId);
                            builder.CloseElement();
                        builder.CloseElement();
                    builder.CloseElement();
                builder.CloseElement();
            builder.CloseElement();
        }

        #region Private methods
        private async Task ScrollToSection(string sectionId, string headerId)
        {
            await JS.InvokeVoidAsync("setFocusToElement", headerId);
            await JS.InvokeVoidAsync("scrollToHeader", sectionId, "divPageHints");
        }

        private async Task ScrollToTop()
        {
            await JS.InvokeVoidAsync("setFocusToElement", "TippsTricksHeader");
        }
        #endregion
    }
}
