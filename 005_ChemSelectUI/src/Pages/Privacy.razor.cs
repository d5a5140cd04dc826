/*
 * Renders the privacy statement page by building a Blazor render tree by hand instead of from
 * Razor markup. The injected localization service supplies the tab title, the page heading and
 * every section heading and paragraph through string keys. Contact details and a few layout
 * strings are fixed markup that stays the same in every language. The output is a Bootstrap grid:
 * a full-width title bar, then a two-thirds-wide column holding six numbered sections made of h2
 * section headings, h3 subsection headings and paragraphs. Every frame carries a literal sequence
 * number, and each OpenElement is matched by a CloseElement in strict nesting order.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace ChemSelectUI.Pages
{
    /// <summary>
    /// Routable at /privacy; there are no parameters, so every visit builds the same tree and only
    /// the strings returned by Loc can differ.
    /// </summary>
    [Route("/privacy")]
    public class Privacy : ComponentBase
    {
        /*-----------------------------------------------------------------------------
        localization
        -----------------------------------------------------------------------------*/
        [Inject]
        private ChemSelectUI.Services.LocService? Loc { get; set; }

        /// <summary>
        /// Sequence numbers run from 0 to 175 without gaps, so inserting any frame means
        /// renumbering everything after it; each call site needs its own unchanging number,
        /// ascending in source order, so the diff can match frames between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            // A lambda has no type of its own, so the cast turns it into the RenderFragment that
            // PageTitle takes as ChildContent; the tab text is the localized word followed by a
            // fixed site suffix.
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title =>
            {
                // Numbers 2 and 3 belong to this fragment's own builder, so they only need to be
                // unique inside the fragment.
                title.AddContent(2, Loc!.Localize("Privacy"));
                title.AddMarkupContent(3, " - ChemSelect\n");
            }));
            builder.CloseComponent();
            // Whitespace-only markup frames like this one reproduce the literal text between tags
            // in Razor output; they show nothing visible but still take a sequence number each.
            builder.AddMarkupContent(4, "\n\n");

            builder.OpenElement(5, "div");
            // The em-based font size shrinks the text inherited inside the container to 80 percent
            // of the surrounding size.
            builder.AddAttribute(6, "class", "container-fluid mx-2 mt-2");
            builder.AddAttribute(7, "style", "font-size:0.8em;");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "row justify-content-md-left");

            builder.OpenElement(10, "div");
            // The title bar spans all 12 grid columns; AddContent HTML-encodes the localized
            // heading, whereas AddMarkupContent inserts its strings as raw HTML.
            builder.AddAttribute(11, "class", "col col-12  rounded bg-zenterix-dunkelblau text-white");
            builder.OpenElement(12, "h1");
            builder.AddAttribute(13, "class", "h5 m-1");
            builder.AddContent(14, Loc!.Localize("Privacy"));
            builder.CloseElement();
            // These two closes end the h1 and then the title-bar column, leaving the row open for
            // the content column.
            builder.CloseElement();
            builder.AddMarkupContent(15, "\n        ");

            builder.OpenElement(16, "div");
            // The content column takes 8 of the 12 grid columns and stays open until the closes at
            // the end of the method.
            builder.AddAttribute(17, "class", "col col-8 legal");

            // 1. responsible body
            builder.OpenElement(18, "h2");
            // In sections 1 to 3 the headings are h2 elements styled with the h3 class, keeping
            // the document outline while using the smaller h3 look.
            builder.AddAttribute(19, "class", "h3");
            builder.AddContent(20, Loc.Localize("Privacy-1-Header"));
            builder.CloseElement();
            builder.AddMarkupContent(21, "\n            ");
            builder.OpenElement(22, "p");
            builder.AddAttribute(23, "class", "card-text");
            // The localized lead-in and the fixed contact lines after it share one paragraph, so
            // the lines follow directly after the translated sentence.
            builder.AddContent(24, Loc.Localize("Privacy-1-p1"));
            // The contact block is a single raw markup frame that does not pass through Loc, so it
            // is identical in every language and any change to it is an edit of HTML text.
            builder.AddMarkupContent(25,
                "<br>\n                Beispielplatz 1,<br>\n" +
                "                00000 Beispielstadt,<br>\n" +
                "                Telefon: +49-000-0000-0000,<br>\n" +
                "                Fax: +49-000-0000-0001,<br>\n" +
                "                service@behoerde.example.\n            ");
            builder.CloseElement();
            builder.AddMarkupContent(26, "\n            ");

            // 2. data protection officer
            builder.OpenElement(27, "h2");
            builder.AddAttribute(28, "class", "h3");
            builder.AddContent(29, Loc.Localize("Privacy-2-Header"));
            builder.CloseElement();
            builder.AddMarkupContent(30, "\n            ");
            // Here even the p element is inside the markup string, so the whole paragraph takes
            // one sequence number and has no localized part.
            builder.AddMarkupContent(31,
                "<p class=\"card-text\">\n                Herr Max Beispiel<br>\n" +
                "                Beispielbehörde<br>\n" +
                "                Beispielplatz 1<br>\n" +
                "                00000 Beispielstadt<br>\n" +
                "                datenschutz[at]behoerde.example<br>\n" +
                "                Tel.: +49 (0)00 - 0000-0002<br></p>\n            ");

            // 3. processing of data
            builder.OpenElement(32, "h2");
            builder.AddAttribute(33, "class", "h3");
            builder.AddContent(34, Loc.Localize("Privacy-3-Header"));
            builder.CloseElement();
            builder.AddMarkupContent(35, "\n            ");
            // Bootstrap's visually-hidden class keeps this fixed German note out of view but in
            // the DOM, where screen readers still reach it.
            builder.AddMarkupContent(36, "<p class=\"visually-hidden\">\n                Kann vom Betreiber anders definiert werden\n            </p>\n            ");
            builder.OpenElement(37, "p");
            builder.AddContent(38, Loc.Localize("Privacy-3-p1"));
            builder.CloseElement();
            builder.AddMarkupContent(39, "\n            ");
            // The five list items use keys Privacy-l1 to Privacy-l5; adding a sixth means
            // renumbering every frame after the list.
            builder.OpenElement(40, "ul");
            builder.OpenElement(41, "li");
            builder.AddContent(42, Loc.Localize("Privacy-l1"));
            builder.CloseElement();
            builder.AddMarkupContent(43, "\n                ");
            builder.OpenElement(44, "li");
            builder.AddContent(45, Loc.Localize("Privacy-l2"));
            builder.CloseElement();
            builder.AddMarkupContent(46, "\n                ");
            builder.OpenElement(47, "li");
            builder.AddContent(48, Loc.Localize("Privacy-l3"));
            builder.CloseElement();
            builder.AddMarkupContent(49, "\n                ");
            builder.OpenElement(50, "li");
            builder.AddContent(51, Loc.Localize("Privacy-l4"));
            builder.CloseElement();
            builder.AddMarkupContent(52, "\n                ");
            builder.OpenElement(53, "li");
            builder.AddContent(54, Loc.Localize("Privacy-l5"));
            builder.CloseElement();
            // The first close ends the fifth li and the second ends the ul.
            builder.CloseElement();
            builder.AddMarkupContent(55, "\n            ");
            builder.OpenElement(56, "p");
            builder.AddContent(57, Loc.Localize("Privacy-3-p2"));
            // The br markup puts the two localized strings on separate lines inside the same
            // paragraph.
            builder.AddMarkupContent(58, "<br>\n                ");
            builder.AddContent(59, Loc.Localize("Privacy-3-p3"));
            builder.CloseElement();
            builder.AddMarkupContent(60, "\n\n            ");

            // Subsections under section 3 use plain h3 elements, one level below its heading, each
            // followed by one localized paragraph.
            builder.OpenElement(61, "h3");
            builder.AddContent(62, Loc.Localize("Privacy-31-Header"));
            builder.CloseElement();
            builder.AddMarkupContent(63, "\n            ");
            builder.OpenElement(64, "p");
            builder.AddContent(65, Loc.Localize("Privacy-31-p1"));
            builder.CloseElement();
            builder.AddMarkupContent(66, "\n            ");
            builder.OpenElement(67, "h3");
            builder.AddContent(68, Loc.Localize("Privacy-32-Header"));
            builder.CloseElement();
            builder.AddMarkupContent(69, "\n            ");
            builder.OpenElement(70, "p");
            builder.AddContent(71, Loc.Localize("Privacy-32-p1"));
            builder.CloseElement();
            builder.AddMarkupContent(72, "\n            ");
            builder.OpenElement(73, "h3");
            builder.AddContent(74, Loc.Localize("Privacy-33-Header"));
            builder.CloseElement();
            builder.AddMarkupContent(75, "\n            ");
            builder.OpenElement(76, "p");
            builder.AddContent(77, Loc.Localize("Privacy-33-p1"));
            builder.CloseElement();
            builder.AddMarkupContent(78, "\n\n            ");

            // 4.
            builder.OpenElement(79, "h2");
            // From section 4 on, the h2 headings carry no class, so they take the stylesheet's
            // default h2 size instead of the h3 look used earlier.
            builder.AddContent(80, Loc.Localize("Privacy-40-Header"));
            builder.CloseElement();
            builder.AddMarkupContent(81, "\n            ");
            builder.OpenElement(82, "p");
            builder.AddContent(83, Loc.Localize("Privacy-40-p1"));
            builder.CloseElement();
            builder.AddMarkupContent(84, "\n            ");
            builder.OpenElement(85, "p");
            builder.AddContent(86, Loc.Localize("Privacy-40-p2"));
            builder.CloseElement();
            builder.AddMarkupContent(87, "\n            ");
            builder.OpenElement(88, "h3");
            builder.AddContent(89, Loc.Localize("Privacy-41-Header"));
            builder.CloseElement();
            builder.AddMarkupContent(90, "\n            ");
            builder.OpenElement(91, "p");
            // The whitespace frames between the three strings collapse to single spaces in the
            // browser, so the strings read as one running paragraph.
            builder.AddContent(92, Loc.Localize("Privacy-41-p1"));
            builder.AddMarkupContent(93, "\n                ");
            builder.AddContent(94, Loc.Localize("Privacy-41-p2"));
            builder.AddMarkupContent(95, "\n                ");
            builder.AddContent(96, Loc.Localize("Privacy-41-p3"));
            builder.CloseElement();
            builder.AddMarkupContent(97, "\n                \n                ");
            builder.OpenElement(98, "h5");
            // Minor headings are h5 elements that Bootstrap utilities restyle as body-size (fs-6)
            // bold text.
            builder.AddAttribute(99, "class", "fs-6 fw-bold");
            builder.AddContent(100, Loc.Localize("Privacy-41-SubHeader1"));
            builder.CloseElement();
            builder.AddMarkupContent(101, "\n            ");
            builder.OpenElement(102, "p");
            builder.AddContent(103, Loc.Localize("Privacy-41-p4"));
            builder.CloseElement();
            builder.AddMarkupContent(104, "\n            ");
            builder.OpenElement(105, "h3");
            builder.AddContent(106, Loc.Localize("Privacy-42-Header"));
            builder.CloseElement();
            builder.AddMarkupContent(107, "\n            ");
            builder.OpenElement(108, "p");
            builder.AddContent(109, Loc.Localize("Privacy-42-p1"));
            // This plain-text space keeps the two strings from touching, unless a translation
            // already starts or ends with a space.
            builder.AddContent(110, " ");
            builder.AddContent(111, Loc.Localize("Privacy-42-p2"));
            builder.CloseElement();
            builder.AddMarkupContent(112, "\n            ");
            builder.OpenElement(113, "h5");
            builder.AddAttribute(114, "class", "fs-6 fw-bold");
            builder.AddContent(115, Loc.Localize("Privacy-42-SubHeader1"));
            builder.CloseElement();
            builder.AddMarkupContent(116, "\n            ");
            builder.OpenElement(117, "p");
            builder.AddContent(118, Loc.Localize("Privacy-42-p3"));
            // Trailing whitespace before the close adds nothing visible; the first paragraph of
            // section 5 ends the same way.
            builder.AddMarkupContent(119, "                \n            ");
            builder.CloseElement();
            builder.AddMarkupContent(120, "\n\n            ");

            // 5.
            builder.OpenElement(121, "h2");
            // Section 5 has seven subsections, keys Privacy-51 to Privacy-57, each an h3 and one
            // paragraph, using sequence numbers 128 to 168.
            builder.AddContent(122, Loc.Localize("Privacy-50-Header"));
            builder.CloseElement();
            builder.AddMarkupContent(123, "\n            ");
            builder.OpenElement(124, "p");
            builder.AddContent(125, Loc.Localize("Privacy-50-p1"));
            builder.AddMarkupContent(126, "            \n            ");
            builder.CloseElement();
            builder.AddMarkupContent(127, "\n            ");
            builder.OpenElement(128, "h3");
            builder.AddContent(129, Loc.Localize("Privacy-51-Header"));
            builder.CloseElement();
            builder.AddMarkupContent(130, "\n            ");
            builder.OpenElement(131, "p");
            builder.AddContent(132, Loc.Localize("Privacy-51-p1"));
            builder.CloseElement();
            builder.AddMarkupContent(133, "\n            ");
            builder.OpenElement(134, "h3");
            builder.AddContent(135, Loc.Localize("Privacy-52-Header"));
            builder.CloseElement();
            builder.AddMarkupContent(136, "\n            ");
            builder.OpenElement(137, "p");
            builder.AddContent(138, Loc.Localize("Privacy-52-p1"));
            builder.CloseElement();
            builder.AddMarkupContent(139, "\n            ");
            builder.OpenElement(140, "h3");
            builder.AddContent(141, Loc.Localize("Privacy-53-Header"));
            builder.CloseElement();
            builder.AddMarkupContent(142, "\n            ");
            builder.OpenElement(143, "p");
            builder.AddContent(144, Loc.Localize("Privacy-53-p1"));
            builder.CloseElement();
            builder.AddMarkupContent(145, "\n            ");
            builder.OpenElement(146, "h3");
            builder.AddContent(147, Loc.Localize("Privacy-54-Header"));
            builder.CloseElement();
            builder.AddMarkupContent(148, "\n            ");
            builder.OpenElement(149, "p");
            builder.AddContent(150, Loc.Localize("Privacy-54-p1"));
            builder.CloseElement();
            builder.AddMarkupContent(151, "\n            ");
            builder.OpenElement(152, "h3");
            builder.AddContent(153, Loc.Localize("Privacy-55-Header"));
            builder.CloseElement();
            builder.AddMarkupContent(154, "\n            ");
            builder.OpenElement(155, "p");
            builder.AddContent(156, Loc.Localize("Privacy-55-p1"));
            builder.CloseElement();
            builder.AddMarkupContent(157, "\n            ");
            builder.OpenElement(158, "h3");
            builder.AddContent(159, Loc.Localize("Privacy-56-Header"));
            builder.CloseElement();
            builder.AddMarkupContent(160, "\n            ");
            builder.OpenElement(161, "p");
            builder.AddContent(162, Loc.Localize("Privacy-56-p1"));
            builder.CloseElement();
            builder.AddMarkupContent(163, "\n            ");
            builder.OpenElement(164, "h3");
            builder.AddContent(165, Loc.Localize("Privacy-57-Header"));
            builder.CloseElement();
            builder.AddMarkupContent(166, "\n            ");
            builder.OpenElement(167, "p");
            builder.AddContent(168, Loc.Localize("Privacy-57-p1"));
            builder.CloseElement();
            builder.AddMarkupContent(169, "\n\n            ");

            // 6.
            builder.OpenElement(170, "h2");
            builder.AddContent(171, Loc.Localize("Privacy-60-Header"));
            builder.CloseElement();
            builder.AddMarkupContent(172, "\n            ");
            builder.OpenElement(173, "p");
            // The mb-5 class leaves a large bottom margin below the last paragraph of the page.
            builder.AddAttribute(174, "class", "mb-5");
            builder.AddContent(175, Loc.Localize("Privacy-60-p1"));
            builder.CloseElement();

            // These three closes end, in order, the content column, the row and the outer
            // container, balancing the opens made before the title bar.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
