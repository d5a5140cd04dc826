/*
 * A Blazor page for the climate criterion of one mixture. Its markup is built by hand in
 * BuildRenderTree rather than from a template. On initialization it loads the mixture named by the
 * route Id through the data service, runs the climate calculation on it, and stores any exception
 * text in ErrorMessage and Error. Rendering reads Mixture, Error and Success. It shows either the
 * loading text, an error alert, or an edit form with a sidebar, a header with previous and next
 * arrows, an evaluation table and threshold remarks.
 */
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using ChemSelectUI.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using System;
using System.Threading.Tasks;

namespace ChemSelectUI.Pages
{
    /// <summary>
    /// Zeigt und berechnet für ein Mixture/Formulierung die Bewertung im Kriteriumsbereich Klima.
    /// </summary>
    [Route("/mixture/climate/{Id?}")]
    public class MixtureClimate : ComponentBase
    {
        /// <summary>
        /// Scope attribute for CSS isolation. It is written straight into the raw markup strings
        /// and is also added to elements by AddAttribute with no value, so the scoped stylesheet
        /// selectors match this page's elements.
        /// </summary>
        private const string CssScope = "b-09kqmyd1fz";
        private const string InfoColor = "fg-zenterix-dunkelflieder";
        /// <summary>
        /// Raw markup for an empty 8px table row that is hidden from assistive technology. It goes
        /// in front of each sub-criterion block to separate the blocks visually.
        /// </summary>
        private const string SpacerRow = "<tr aria-hidden=\"true\" " + CssScope + "><td style=\"height:8px;\" " + CssScope + "></td></tr>";

        /// <summary>
        /// Its CalculateClimate is run on the loaded mixture in CalculateResult before the form
        /// first renders.
        /// </summary>
        [Inject] private MixtureEvaluation MixEvaluation { get; set; }

        [Inject] private SubstanceEvaluation SubsEvaluation { get; set; }

        [Inject] private NavigationManager Nav { get; set; } = default!;

        /// <summary>
        /// Supplies mixtureById, which OnInitializedAsync awaits with the route Id.
        /// </summary>
        [Inject] private IDataService Data { get; set; } = default!;

        /// <summary>
        /// Localize gives plain text for titles, labels and row texts. LocalizeHtml gives the text
        /// for the info notes.
        /// </summary>
        [Inject] private LocService Loc { get; set; } = default!;
        
        /// <summary>
        /// Stays null until loading succeeds. BuildRenderTree uses null to decide between the
        /// loading text or error alert and the full form.
        /// </summary>
        public MixtureViewModel Mixture { get; set; }

        /// <summary>
        /// Id der aus der URL übernommen wird.
        /// </summary>
        [Parameter]
        public string Id { get; set; }

        public bool Busy { get; set; }

        /// <summary>
        /// Set together with ErrorMessage only in the catch of OnInitializedAsync. Both render
        /// paths read them.
        /// </summary>
        private bool Error;
        private bool Success;
        private string ErrorMessage = string.Empty;

        private string Message { get; set; } = string.Empty;
        /// <summary>
        /// Filled by the reference capture each time the EditForm is rendered.
        /// </summary>
        private EditForm editForm = default!;

        /// <summary>
        /// BuildRenderTree: Seitentitel, Formular mit Bewertungstabelle und Hinweisen.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, Loc.Localize("MD_Climate_PageTitle"))));
            builder.CloseComponent();

            // Mixture is null on the first render, because Blazor renders while OnInitializedAsync
            // awaits the data service, and it stays null after a failed load. If Id is null,
            // nothing is loaded and Error stays false, so the loading text remains.
            if (Mixture == null)
            {
                if (!Error)
                {
                    builder.AddMarkupContent(3, "<p " + CssScope + "><em " + CssScope + ">Loading...</em></p>");
                }
                else
                {
                    builder.OpenElement(3, "div");
                    builder.AddAttribute(4, "class", "alert alert-danger pt-0 pb-0 mb-0");
                    builder.AddContent(5, "Failed to connect or update (");
                    builder.AddContent(6, ErrorMessage);
                    builder.AddContent(7, ").");
                    builder.CloseElement();
                }
                // Returning here keeps the form code from dereferencing a null Mixture.
                return;
            }

            builder.OpenComponent<EditForm>(4);
            builder.AddComponentParameter(5, "Model", Mixture);
            builder.AddComponentParameter(6, "style", "flex-basis: 100%;");
            // The lambda ignores the EditContext and returns BuildFormContent as a RenderFragment,
            // so the form body is built by that method.
            builder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
            builder.AddComponentReferenceCapture(8, value => editForm = (EditForm)value);
            builder.CloseComponent();
        } // BuildRenderTree

        /// <summary>
        /// BuildFormContent: Inhalt des Formulars mit Seitenleiste, Kopfzeile, Bewertung und Hinweisen.
        /// </summary>
        private void BuildFormContent(RenderTreeBuilder builder)
        {
            // Validates the Mixture model by its data annotations. The ValidationSummary below
            // lists any messages.
            builder.OpenComponent<DataAnnotationsValidator>(10);
            builder.CloseComponent();

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "container-fluid col col-12 m-0 pe-1 ps-0");
            builder.AddAttribute(13, CssScope);
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "row col col-12 m-0 p-0");
            builder.AddAttribute(16, CssScope);

            builder.OpenComponent<MixtureSidebar>(17);
            builder.AddComponentParameter(18, "MixtureID", Mixture.Id.ToString());
            builder.CloseComponent();

            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "maincontent col col-12 col-sm-10");
            builder.AddAttribute(21, CssScope);

            builder.OpenComponent<ValidationSummary>(22);
            builder.AddComponentParameter(23, "class", "mb-0");
            builder.CloseComponent();

            if (Success)
            {
                builder.AddMarkupContent(24, "<div class=\"oi oi-check alert alert-success pt-0 pb-0 mb-0\" " + CssScope + "></div>");
            }

            // With a loaded Mixture, this can only be true if CalculateResult threw after the
            // assignment. For example, mixtureById succeeds but CalculateClimate fails: the form
            // still renders, with this alert above the table.
            if (Error)
            {
                builder.AddMarkupContent(25, "<br " + CssScope + ">");
                builder.OpenElement(26, "div");
                builder.AddAttribute(27, "class", "alert alert-danger pt-0 pb-0 mb-0");
                builder.AddAttribute(28, CssScope);
                builder.AddContent(29, "Failed to connect or update (");
                builder.AddContent(30, ErrorMessage);
                builder.AddContent(31, ").");
                builder.CloseElement();
            }

            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "container-fluid row col col-12 px-0 ms-1 mt-1");
            builder.AddAttribute(34, "style", "font-size:0.9em;");
            builder.AddAttribute(35, CssScope);

            builder.OpenElement(36, "div");
            builder.AddAttribute(37, "class", "row m-0 p-0");
            builder.AddAttribute(38, CssScope);

            // Kopfzeile mit Name und Navigationspfeilen
            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "id", "h1Climate");
            builder.AddAttribute(41, "tabindex", "-1");
            builder.AddAttribute(42, "class", "row col-12 d-flex align-items-center mx-0 py-0 rounded bg-zenterix-dunkelblau");
            builder.AddAttribute(43, "style", "color:#303030;");
            builder.AddAttribute(44, CssScope);
            builder.OpenElement(45, "h1");
            builder.AddAttribute(46, "id", "h1Climate");
            builder.AddAttribute(47, "tabindex", "-1");
            builder.AddAttribute(48, "class", "h5 mt-1 me-auto ps-2 col col-9 text-white");
            builder.AddAttribute(49, CssScope);
            // Builds the heading from the mixture name plus a visually hidden label that screen
            // readers read as part of the heading.
            builder.AddContent(50, Mixture?.MixtureName);
            builder.AddContent(51, " ");
            builder.OpenElement(52, "span");
            builder.AddAttribute(53, "class", "visually-hidden");
            builder.AddAttribute(54, CssScope);
            builder.AddContent(55, Loc.Localize("SD_Sidebar_ClimateOzone"));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<NavArrow>(56);
            builder.AddComponentParameter(57, "id", "LinkPreviousPage");
            // Both arrows build their paths from the mixture Id: back to the exposition page,
            // forward to the resources page.
            builder.AddComponentParameter(58, "NavigationPath", $" /mixture/exposition/{Mixture.Id}");
            builder.AddComponentParameter(59, "TitleString", Loc.Localize("ArrowTitlePrevious"));
            builder.AddComponentParameter(60, "Oi_Icon", "oi-arrow-left");
            builder.CloseComponent();

            builder.OpenComponent<NavArrow>(61);
            builder.AddComponentParameter(62, "id", "LinkNextPage");
            builder.AddComponentParameter(63, "NavigationPath", $" /mixture/resources/{Mixture.Id}");
            builder.AddComponentParameter(64, "TitleString", Loc.Localize("ArrowTitleNext"));
            builder.AddComponentParameter(65, "Oi_Icon", "oi-arrow-right");
            builder.CloseComponent();
            builder.CloseElement();

            // Bewertung
            builder.OpenElement(66, "section");
            builder.AddAttribute(67, "id", "sectionEvaluation");
            builder.AddAttribute(68, "class", "p-0 m-0");
            builder.AddAttribute(69, "aria-label", Loc.Localize("MD_Climate_Sector_Evaluation"));
            builder.AddAttribute(70, CssScope);
            // Carries the hidden and aria-hidden attributes, so the note is in the markup but is
            // not displayed.
            builder.AddMarkupContent(71, "<span style=\"font-size:9px; color:gray;\" hidden aria-hidden=\"true\" " + CssScope + ">Unterkriterien: Mittelwert-Bildung / Hauptkriterium: Mittelwert-Bildung</span>");

            builder.OpenElement(72, "table");
            builder.AddAttribute(73, "class", "table table-bordered mt-2");
            builder.AddAttribute(74, "style", "background-color:#FAFAFA; font-size:0.9em;");
            builder.AddAttribute(75, "role", "presentation");
            builder.AddAttribute(76, CssScope);

            // First table row: the overall climate evaluation of the mixture, styled as a main
            // criterion.
            builder.OpenComponent<CustomSubstanceProfileRow>(77);
            builder.AddComponentParameter(78, "Text", Loc.Localize("General_MK_Climate"));
            builder.AddComponentParameter(79, "IsMainCriterion", (bool?)true);
            builder.AddComponentParameter(80, "OverallClass", "fs-6");
            builder.AddComponentParameter(81, "EvaluationNumber", Mixture.Evaluation_Climate);
            builder.CloseComponent();

            // Each call gets its own outer sequence number (82, 83, 84) and opens a region, so its
            // inner numbers 0 to 9 restart safely. The lambda picks the per-substance value that
            // matches the sub-criterion.
            RenderSubCriterion(builder, 82, "General_SK_Climate_Greenhouse", Mixture.Evaluation_Climate_Greenhouse,
                m => m.Substance.Evaluation_Climate_Greenhouse);
            RenderSubCriterion(builder, 83, "General_SK_Climate_CO2", Mixture.Evaluation_Climate_CO2,
                m => m.Substance.Evaluation_Climate_CO2);
            RenderSubCriterion(builder, 84, "General_SK_Climate_Ozone", Mixture.Evaluation_Climate_OzoneDepletion,
                m => m.Substance.Evaluation_Climate_OzoneDepletion);

            builder.CloseElement(); // table
            builder.CloseElement(); // section
            builder.CloseElement(); // row

            // Hinweise
            builder.OpenElement(85, "section");
            builder.AddAttribute(86, "id", "sectionRemarks");
            builder.AddAttribute(87, "class", "p-0 m-0");
            builder.AddAttribute(88, "aria-label", Loc.Localize("MD_Climate_Sector_Remarks"));
            builder.AddAttribute(89, CssScope);

            // One warning appears for each sub-criterion whose Above25PercentThreshold flag is
            // false.
            if (!Mixture.Above25PercentThresholdGreenhouse)
            {
                RenderInfoText(builder, 90, "MD_Climate_InfoThresholdGreenhouse");
            }
            if (!Mixture.Above25PercentThresholdCO2)
            {
                RenderInfoText(builder, 91, "MD_Climate_InfoThresholdCO2");
            }
            if (!Mixture.Above25PercentThresholdOzoneDepletion)
            {
                RenderInfoText(builder, 92, "MD_Climate_InfoThresholdOzone");
            }
            // Example: Greenhouse true, CO2 false, Ozone true shows the CO2 note (91) and
            // MD_InfoThreshold25 (93). Only when all three flags are true does
            // MD_InfoThreshold25Reached (94) appear instead.
            if (!Mixture.Above25PercentThresholdGreenhouse || !Mixture.Above25PercentThresholdCO2 || !Mixture.Above25PercentThresholdOzoneDepletion)
            {
                RenderInfoText(builder, 93, "MD_InfoThreshold25");
            }
            else
            {
                RenderInfoText(builder, 94, "MD_InfoThreshold25Reached");
            }

            builder.CloseElement(); // section
            // These close, in order, the font-size container opened at 32, the maincontent column,
            // the row and the outer container, matching the elements opened at the start of this
            // method.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        } // BuildFormContent

        /// <summary>
        /// RenderSubCriterion: Leerzeile, Unterkriterium und je Stoff eine Zeile mit Anteil und Bewertung.
        /// </summary>
        private void RenderSubCriterion(RenderTreeBuilder builder, int sequence, string textKey, int? evaluation,
            Func<MixtureSubstanceViewModel, int?> substanceEvaluation)
        {
            // The region gives this call its own sequence space, so the fixed numbers below do not
            // clash across the three calls.
            builder.OpenRegion(sequence);
            builder.AddMarkupContent(0, SpacerRow);

            // Sub-criterion header row. It is flagged as a main criterion and rendered with an h3
            // header, and it carries the mixture-level evaluation.
            builder.OpenComponent<CustomSubstanceProfileRow>(1);
            builder.AddComponentParameter(2, "Text", Loc.Localize(textKey));
            builder.AddComponentParameter(3, "IsMainCriterion", (bool?)true);
            builder.AddComponentParameter(4, "HeaderIsH3", (bool?)true);
            builder.AddComponentParameter(5, "EvaluationNumber", evaluation);
            builder.CloseComponent();

            // Adds one row per substance, in the order of MixtureSubstances. If the list is empty,
            // only the header row appears.
            foreach (MixtureSubstanceViewModel mixtureSubstance in Mixture.MixtureSubstances)
            {
                builder.OpenComponent<CustomSubstanceProfileRow>(6);
                // A missing concentration is shown as 0. The format gives two to four decimals
                // (12.5 gives "12.50", 3.14159 gives "3.1416"), using the current culture's
                // decimal separator.
                builder.AddComponentParameter(7, "Text", mixtureSubstance.Substance.SubstanceName + " | "
                    + mixtureSubstance.ConcentrationFixOrAverage.GetValueOrDefault().ToString("0.00##") + " %");
                builder.AddComponentParameter(8, "IsMainCriterion", (bool?)false);
                // The delegate selects this substance's evaluation for the current sub-criterion,
                // such as Evaluation_Climate_CO2.
                builder.AddComponentParameter(9, "EvaluationNumber", substanceEvaluation(mixtureSubstance));
                builder.CloseComponent();
            }

            builder.CloseRegion();
        } // RenderSubCriterion

        /// <summary>
        /// RenderInfoText: Hinweistext mit Warnsymbol.
        /// </summary>
        private void RenderInfoText(RenderTreeBuilder builder, int sequence, string textKey)
        {
            // Wrapped in a region so each caller's sequence number (90 to 94) isolates the inner
            // numbers 0 to 3.
            builder.OpenRegion(sequence);
            builder.OpenComponent<CustomInfoText>(0);
            // Uses LocalizeHtml rather than Localize, so the note text comes from the HTML
            // localizer.
            builder.AddComponentParameter(1, "Text", Loc.LocalizeHtml(textKey));
            builder.AddComponentParameter(2, "Color", InfoColor);
            builder.AddComponentParameter(3, "Icon", "warning");
            builder.CloseComponent();
            builder.CloseRegion();
        } // RenderInfoText

        /// <summary>
        /// CalculateResult: fuehrt eine Neubewertung im Bereich Klima durch.
        /// </summary>
        private void CalculateResult()
        {
            // Runs synchronously right after the mixture is assigned. The render that follows the
            // await therefore shows the values as they stand after this call.
            MixEvaluation.CalculateClimate(Mixture);
            return;
        } // CalculateResult

        /// <summary>
        /// OnInitializedAsync: asynchrones Initialisieren
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Without an Id, nothing is loaded and Mixture stays null.
            if (Id != null)
            {
                try
                {
                    // Cleared before loading so the success check mark is not shown for the newly
                    // loaded mixture.
                    Success = false;
                    Mixture = await Data.mixtureById(Id);
                    // If this throws, Mixture is already set, so the catch leads to the form with
                    // an error alert rather than the bare error alert.
                    CalculateResult();
                }
                catch (Exception e)
                {
                    // Setting Error while Mixture may still be null shows the error alert in place
                    // of the loading text.
                    ErrorMessage = e.Message;
                    Error = true;
                }
            }

            return;
        } // OnInitializedAsync
    }
} // Namespace
