/*
 * Renders a static sitemap page: a titled nav block with an unstyled list of links to the main
 * areas of the application, the information pages and the account management page. BuildRenderTree
 * adds each entry through AddLink, which gives every entry its own render region. All link texts
 * except Home come from the injected localization service.
 */
using Microsoft.AspNetCore.Components;
using static System.Net.WebRequestMethods;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.UI.Services;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ChemSelectUI.Services;
using ChemSelectUI.Data;
using System.Runtime.Intrinsics.Arm;

namespace ChemSelectUI.Pages
{
    /// <summary>
    /// Die Klasse zeigt die Sitemap.
    /// </summary>
    [Route("/sitemap")]
    public class Sitemap : ComponentBase
    {
        /// <summary>
        /// Markup for the caret shown in front of every link; aria-hidden keeps screen readers on
        /// the link text alone.
        /// </summary>
        private const string CaretIcon = "<span class=\"oi oi-caret-right me-1\" aria-hidden=\"true\"></span>";

        #region --layout--

        /// <summary>
        /// Baut die Liste aller Seiten auf
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddComponentParameter(1, "ChildContent",
                (RenderFragment)(title => title.AddContent(0, "Sitemap - ChemSelect")));
            builder.CloseComponent();

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "ms-3 my-2 px-4 py-1 col col-6 rounded rounded-2");
            builder.AddAttribute(4, "style", "background-color: antiquewhite;");

            builder.OpenElement(5, "nav");
            builder.AddAttribute(6, "aria-label", "Sitemap");
            builder.AddMarkupContent(7, "<h1 class=\"h2\">Sitemap</h1>");

            builder.OpenElement(8, "ul");
            builder.AddAttribute(9, "class", "list-unstyled");

            // Each entry gets its own sequence number from 10 to 25 so the regions stay distinct.
            // The ms-2 entries are indented under the entry above them, and mt-2 starts a new
            // group with extra space.
            AddLink(builder, 10, "/", "Home");
            AddLink(builder, 11, "/substance", Loc.Localize("S_Header"));
            AddLink(builder, 12, "/substance/selectcomparison", Loc.Localize("SD_Comparison_Header"), "ms-2");
            AddLink(builder, 13, "/mixture", Loc.Localize("Mixtures"));
            AddLink(builder, 14, "/mixture/selectcomparison", Loc.Localize("MD_Comparison_Header"), "ms-2");
            AddLink(builder, 15, "/supplier", Loc.Localize("SU_Header"));
            AddLink(builder, 16, "/usecase", Loc.Localize("Expo_List_Header"));
            AddLink(builder, 17, "/tips", Loc.Localize("Start_Button_Tipps"));
            AddLink(builder, 18, "/import", Loc.Localize("Import"));
            AddLink(builder, 19, "/export", Loc.Localize("Export"));

            AddLink(builder, 20, "/about", Loc.Localize("AboutChemSelect"), "mt-2");
            AddLink(builder, 21, "/easyread", Loc.Localize("EasyRead"));
            AddLink(builder, 22, "/imprint", Loc.Localize("Imprint"));
            AddLink(builder, 23, "/privacy", Loc.Localize("Privacy"));
            AddLink(builder, 24, "/accessibility", Loc.Localize("Accessibility"));

            AddLink(builder, 25, "/identity/account/manage/index", Loc.Localize("Konto"), "mt-2");

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Ein Listeneintrag mit Pfeilsymbol und Verweis
        /// </summary>
        private static void AddLink(RenderTreeBuilder builder, int sequence, string href, string text, string? cssClass = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "li");
            // When cssClass is null no class attribute is written and sequence 1 is simply
            // skipped, which the diffing allows because the numbers only have to stay fixed in the
            // code.
            if (cssClass != null)
            {
                builder.AddAttribute(1, "class", cssClass);
            }
            builder.OpenElement(2, "a");
            builder.AddAttribute(3, "href", href);
            // The icon is inserted as raw markup, while the link text is added as content and is
            // therefore encoded.
            builder.AddMarkupContent(4, CaretIcon);
            builder.AddContent(5, text);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        #endregion

        #region --functions--


        /// <summary>
        /// Assigned by dependency injection before rendering; its Localize calls supply the entry
        /// texts.
        /// </summary>
        [Inject]
        private LocService Loc { get; set; } = default!;

        #endregion
    }
}
