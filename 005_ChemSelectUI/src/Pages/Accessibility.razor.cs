/*
 * Renders the accessibility statement page, which holds no state and handles no events. It sets a
 * localized tab title, then shows a colored header band followed by five blocks with the ids
 * Chapter1 to Chapter5, each ten grid columns wide. Most headings and paragraphs come from
 * LocService.LocalizeHtml by resource key. Two parts are fixed markup literals instead: a
 * bilingual list of known limitations at the end of Chapter2, and a contact block in Chapter4.
 * Those two read the same whatever culture the localizer serves. Sequence numbers run from 0 to
 * 110 in source order.
 */
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace ChemSelectUI.Pages
{
    /// <summary>
    /// Makes the page reachable at /accessibility, with no route parameters.
    /// </summary>
    [Route("/accessibility")]
    public class Accessibility : ComponentBase
    {
        /// <summary>
        /// Added as a bare attribute to every element built through the builder. The same text is
        /// repeated by hand on every tag inside the two large markup literals, so changing it means
        /// editing all of those occurrences too, or that markup falls outside the page's scoped
        /// styles.
        /// </summary>
        private const string ScopeId = "b-0ps7z7xma5";

        #region Dependeny Injection
        [Inject] private NavigationManager Navigation { get; set; } = null!;
        [Inject] private IJSRuntime JS { get; set; } = null!;
        [Inject] private AccountService Account { get; set; } = null!;
        [Inject] private LocService Loc { get; set; } = null!;
        #endregion

        /// <summary>
        /// Sequence numbers must stay fixed literals that increase in source order for the
        /// renderer's diff to pair frames correctly. Each large literal takes a single number, so
        /// it is diffed as one unit.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            // The tab title text is written inside the PageTitle fragment's own builder, so its
            // sequence number 2 is separate from the outer numbering, which resumes at 3.
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, Loc.Localize("Access_PageTitle"))));
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\n");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "container-fluid");
            builder.AddAttribute(6, ScopeId);

                builder.OpenElement(7, "div");
                // The page div is also a Bootstrap row, so its children are laid out as grid
                // columns. The header column is col-12 and fills the row. Each chapter is col-10,
                // and because two chapters would need 10+10=20 of 12 columns, every chapter wraps
                // onto its own line. The chapters therefore stack vertically, leaving two columns
                // free on the right.
                builder.AddAttribute(8, "class", "page row p-0 m-1");
                builder.AddAttribute(9, "id", "divPageAccessibility");
                builder.AddAttribute(10, "style", "overflow-y: auto;");
                builder.AddAttribute(11, ScopeId);

                    builder.OpenElement(12, "div");
                    builder.AddAttribute(13, "class", "col-12 mx-0 px-1");
                    builder.AddAttribute(14, ScopeId);
                        builder.OpenElement(15, "div");
                        builder.AddAttribute(16, "id", "headerArea");
                        builder.AddAttribute(17, "class", "col col-12 rounded m-1 p-1 bg-zenterix-dunkelblau text-white");
                        builder.AddAttribute(18, ScopeId);
                            builder.OpenElement(19, "h1");
                            builder.AddAttribute(20, "class", "h5 ms-2 mb-0");
                            builder.AddAttribute(21, ScopeId);
                            // Casting to MarkupString inserts the resource value as HTML without
                            // encoding, so the resource text must be well-formed markup. Elements
                            // coming from it do not carry the scope attribute, so scoped styles do
                            // not reach inside it.
                            builder.AddContent(22, (MarkupString)Loc.LocalizeHtml("Access_Header"));
                            builder.CloseElement();
                        builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(23, "\n        ");

                    builder.OpenElement(24, "div");
                    // The Chapter ids give each block a fixed element id that scripts or in-page
                    // links can address.
                    builder.AddAttribute(25, "id", "Chapter1");
                    builder.AddAttribute(26, "class", "col-10");
                    builder.AddAttribute(27, ScopeId);
                        builder.OpenElement(28, "p");
                        builder.AddAttribute(29, ScopeId);
                        builder.AddContent(30, (MarkupString)Loc.LocalizeHtml("Access_TargetInfo"));
                        builder.CloseElement();
                        builder.AddMarkupContent(31, "\n            ");
                        builder.OpenElement(32, "p");
                        builder.AddAttribute(33, ScopeId);
                        builder.AddContent(34, Loc.LocalizeHtml("Access_Intro"));
                        builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(35, "\n        ");

                    builder.OpenElement(36, "div");
                    builder.AddAttribute(37, "id", "Chapter2");
                    builder.AddAttribute(38, "class", "col-10 mt-3");
                    builder.AddAttribute(39, ScopeId);
                        builder.OpenElement(40, "h2");
                        // Chapter headings are h2 elements styled with the h4 size class. This
                        // keeps the document outline under the page's single h1 while choosing the
                        // visual size separately.
                        builder.AddAttribute(41, "class", "h4");
                        builder.AddAttribute(42, ScopeId);
                        builder.AddContent(43, Loc.LocalizeHtml("Access_1_Header"));
                        builder.CloseElement();
                        builder.AddMarkupContent(44, "\n            ");
                        builder.OpenElement(45, "p");
                        builder.AddAttribute(46, ScopeId);
                        builder.AddContent(47, Loc.LocalizeHtml("Access_1_1"));
                        builder.CloseElement();
                        builder.AddMarkupContent(48, "\n            ");
                        builder.OpenElement(49, "p");
                        builder.AddAttribute(50, ScopeId);
                        builder.AddContent(51, Loc.LocalizeHtml("Access_1_2"));
                        builder.CloseElement();
                        builder.AddMarkupContent(52, "\n            ");
                        builder.OpenElement(53, "p");
                        builder.AddAttribute(54, ScopeId);
                        builder.AddContent(55, Loc.LocalizeHtml("Access_1_3"));
                        builder.CloseElement();
                        builder.AddMarkupContent(56, "\n            ");
                        builder.OpenElement(57, "p");
                        builder.AddAttribute(58, ScopeId);
                        builder.AddContent(59, Loc.LocalizeHtml("Access_1_4"));
                        builder.CloseElement();
                        builder.AddMarkupContent(60, "\n            ");
                        // The limitations list is a single markup literal, not localized, so it
                        // reads the same in every culture. Each item is an h3 heading with German
                        // text followed by an English translation. The English parts are marked
                        // lang="en" so assistive technology switches pronunciation. Every tag in
                        // it carries the scope attribute by hand so the page's scoped styles still
                        // apply.
                        builder.AddMarkupContent(61, "<ul b-0ps7z7xma5><li b-0ps7z7xma5><h3 class=\"h6\" b-0ps7z7xma5>Automatischer Umbruch (Reflow, WCAG 1.4.10)</h3>\n                    Die Website passt sich nicht automatisch an verschiedene Bildschirmgrößen und Geräte an.\n                    Diese Fachanwendung dient der Nutzung in einem betrieblichen Umfeld und erfordert eine feste Pixelbreite, um die korrekte Darstellung und Funktionalität sicherzustellen. Die Umstellung auf ein responsives Design würde einen erheblichen technischen Aufwand erfordern, der in keinem Verhältnis zum Nutzen steht. Die Anwendung wurde speziell für die Nutzung auf Desktop-Computern entwickelt und optimiert.\n                    Wir empfehlen die Nutzung der Anwendung auf Desktop-Computern oder anderen Geräten mit einer minimalen Breite von 1140 Pixeln, um die bestmögliche Benutzererfahrung zu gewährleisten.\n                    <br b-0ps7z7xma5>\n                    <span lang=\"en\" b-0ps7z7xma5><em b-0ps7z7xma5>Not all content is implemented responsively.</em></span></li>\n                <li b-0ps7z7xma5><h3 class=\"h6\" b-0ps7z7xma5>Fokus Reihenfolge (WCAG 2.4.3)</h3>\n                    Bei der Anzeige von (System-)Fehlermeldungen im Kopf und Fußbereich treten noch Probleme mit der Fokus-Reihenfolge auf.\n                    <div lang=\"en\" b-0ps7z7xma5><em b-0ps7z7xma5> There are still problems with the focus order when displaying (system) error messages in the header and footer areas.</em></div></li>\n\n                <li b-0ps7z7xma5><h3 class=\"h6\" b-0ps7z7xma5>Zugangswege (WCAG 2.4.5)</h3>\n                    Es sollten mindestens zwei verschiedene Zugangswege zu Informationen angeboten werden.\n                    Die Einrichtung eines zweiten Zugangsweges wird geprüft.\n                    <div lang=\"en\" b-0ps7z7xma5><em b-0ps7z7xma5>\n                            At least two different ways to access information should be offered.\n                            The establishment of a second access route is being examined.\n                        </em></div></li>\n                <li b-0ps7z7xma5><h3 class=\"h6\" b-0ps7z7xma5>Sprache von Teilen (WCAG 3.1.2)</h3>\n                    Zum Teil enthält die Anwendung noch Texte in einer festgelegten Sprache (Englisch), die nicht als solche gekennzeichnet ist.\n                    Dieses Attribut wird eingerichtet.\n                    <div lang=\"en\" b-0ps7z7xma5><em b-0ps7z7xma5>\n                            In some cases the application still contains texts in a specified language (English) that is not marked as such.\n                            This attribute will  be set up.\n                        </em></div></li>\n                <li b-0ps7z7xma5><h3 class=\"h6\" b-0ps7z7xma5>Fehlervermeidung (WCAG 3.3.4)</h3>\n                    ChemSelect verfügt dort, wo es möglich ist, über eine automatische Speicherung von Daten. Laut WCAG-Erfolgskriterium sollen Eingaben jedoch immer reversibel sein.\n                    Die Einrichtung einer solchen Funktion wird geprüft.\n                    <div lang=\"en\" b-0ps7z7xma5><em b-0ps7z7xma5>\n                            ChemSelect has automatic data storage where possible. However, according to the WCAG success criterion, entries should always be reversible.\n                            The establishment of such a function is being examined.\n                        </em></div></li>\n                <li b-0ps7z7xma5><h3 class=\"h6\" b-0ps7z7xma5>Barrierefreie Dokumentation</h3>\n                    Die im Prüfbericht allgemein festgestellten Auffälligkeiten wirken sich auch auf die Dokumentationsseite „Erklärung zur Barrierefreiheit“ aus, wodurch diese nicht alle Anforderungen an die Barrierefreiheit erfüllt\n                    <div lang=\"en\" b-0ps7z7xma5><em b-0ps7z7xma5>The general anomalies identified in the test report also affect the “Declaration of Accessibility” documentation page, which means that it does not meet all accessibility requirements.\n                        </em></div></li>\n                <li b-0ps7z7xma5><h3 class=\"h6\" b-0ps7z7xma5>\n                        Erläuterungen in Gebärdensprache\n                    </h3>Erläuterungen in Gebärdensprache für ChemSelect sind derzeit nicht vorhanden.\n                    <div lang=\"en\" b-0ps7z7xma5><em lang=\"en\" b-0ps7z7xma5>There are no explanations in sign language.</em></div></li></ul>");
                    builder.CloseElement();
                    builder.AddMarkupContent(62, "\n        ");

                    builder.OpenElement(63, "div");
                    builder.AddAttribute(64, "id", "Chapter3");
                    builder.AddAttribute(65, "class", "col-10 mt-3");
                    builder.AddAttribute(66, ScopeId);
                        builder.OpenElement(67, "h2");
                        builder.AddAttribute(68, "class", "h4");
                        builder.AddAttribute(69, ScopeId);
                        builder.AddContent(70, Loc.LocalizeHtml("Access_2_Header"));
                        builder.CloseElement();
                        builder.AddMarkupContent(71, "\n            ");
                        builder.OpenElement(72, "p");
                        builder.AddAttribute(73, ScopeId);
                        builder.AddContent(74, Loc.LocalizeHtml("Access_2_1"));
                        builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(75, "\n        ");

                    builder.OpenElement(76, "div");
                    builder.AddAttribute(77, "id", "Chapter4");
                    builder.AddAttribute(78, "class", "col-10 mt-3");
                    builder.AddAttribute(79, ScopeId);
                        builder.OpenElement(80, "h2");
                        builder.AddAttribute(81, "class", "h4");
                        builder.AddAttribute(82, ScopeId);
                        builder.AddContent(83, Loc.LocalizeHtml("Access_3_Header"));
                        builder.CloseElement();
                        builder.AddMarkupContent(84, "\n            ");
                        builder.OpenElement(85, "p");
                        builder.AddAttribute(86, ScopeId);
                        builder.AddContent(87, Loc.LocalizeHtml("Access_3_1"));
                        builder.CloseElement();
                        builder.AddMarkupContent(88, "\n            ");
                        builder.OpenElement(89, "p");
                        builder.AddAttribute(90, ScopeId);
                        builder.AddContent(91, Loc.LocalizeHtml("Access_3_2"));
                        builder.CloseElement();
                        builder.AddMarkupContent(92, "\n            ");
                        // The contact block is fixed markup, not localized, inserted as one frame.
                        // Changing the contact details means editing this literal; it also
                        // contains a mailto link whose target and visible text are the same
                        // address.
                        builder.AddMarkupContent(93, "<p b-0ps7z7xma5><b b-0ps7z7xma5>Pelvito</b>\n                Fachgebiet Musterbereich<br b-0ps7z7xma5>\n                Musterstraße 1<br b-0ps7z7xma5>\n                00000 Musterstadt<br b-0ps7z7xma5>\n                Telefon: +49(0)000 0000 - 0<br b-0ps7z7xma5>\n                E-Mail: <a href=\"mailto:chemselect@agency.example\" b-0ps7z7xma5>chemselect@agency.example</a></p>");
                    builder.CloseElement();
                    builder.AddMarkupContent(94, "\n        ");

                    builder.OpenElement(95, "div");
                    builder.AddAttribute(96, "id", "Chapter5");
                    // The extra bottom margin on the last chapter keeps its final paragraph from
                    // sitting flush against the end of the scrolling page area.
                    builder.AddAttribute(97, "class", "col-10 mt-3 mb-3");
                    builder.AddAttribute(98, ScopeId);
                        builder.OpenElement(99, "h2");
                        builder.AddAttribute(100, "class", "h4");
                        builder.AddAttribute(101, ScopeId);
                        builder.AddContent(102, Loc.LocalizeHtml("Access_4_Header"));
                        builder.CloseElement();
                        builder.AddMarkupContent(103, "\n            ");
                        builder.OpenElement(104, "p");
                        builder.AddAttribute(105, ScopeId);
                        // Both closing paragraphs of this chapter are cast to MarkupString, so any
                        // links or emphasis written in the resource values render as real
                        // elements. The values are inserted unencoded.
                        builder.AddContent(106, (MarkupString)Loc.LocalizeHtml("Access_4_1"));
                        builder.CloseElement();
                        builder.AddMarkupContent(107, "\n            ");
                        builder.OpenElement(108, "p");
                        builder.AddAttribute(109, ScopeId);
                        builder.AddContent(110, (MarkupString)Loc.LocalizeHtml("Access_4_2"));
                        builder.CloseElement();
                    builder.CloseElement();
                builder.CloseElement();
            builder.CloseElement();
        }
    }
}
