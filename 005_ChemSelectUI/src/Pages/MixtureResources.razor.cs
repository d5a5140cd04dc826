/*
 * Shows the resource evaluation of one mixture as a Blazor page whose render tree is built by hand
 * in C#. On initialisation the mixture named by the route Id is fetched from the data service, and
 * the mixture evaluation service then computes its resource scores. BuildRenderTree shows a
 * loading note or an error until a mixture is present, then hosts an EditForm whose content comes
 * from BuildFormContent. That content builds a table of one main criterion and three sub-criteria,
 * each with a row per contained substance, followed by threshold warnings. The helper methods wrap
 * their output in regions so they can reuse local sequence numbers.
 */
using Blazored.LocalStorage;
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using ChemSelectUI.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using NLog;

namespace ChemSelectUI.Pages
{
    [Route("/mixture/resources/{Id?}")]
    public class MixtureResources : ComponentBase
    {
        /// <summary>
        /// Receives the rendered EditForm instance through the reference capture in
        /// BuildRenderTree, so it is set only after a mixture has rendered.
        /// </summary>
        private EditForm? editForm = null;

        [Inject]
        private MixtureEvaluation MixEvaluation { get; set; } = null!;

        [Inject]
        private SubstanceEvaluation SubsEvaluation { get; set; } = null!;

        /// <summary>
        /// Stays null until OnInitializedAsync loads it, and the render methods branch on that
        /// null.
        /// </summary>
        public MixtureViewModel Mixture { get; set; } = null!;

        /// <summary>
        /// Holds the text of the exception caught while loading or calculating, shown inside the
        /// error block.
        /// </summary>
        private string ErrorMessage = string.Empty;

        private bool Error;
        private bool Success;
        private string Message { get; set; } = string.Empty;

        [Parameter]
        public string? Id { get; set; }

        public bool Busy { get; set; } = false;

        [Inject]
        private NavigationManager Nav { get; set; } = null!; // Not currently used

        [Inject]
        private IDataService Data { get; set; } = null!;

        [Inject]
        private LocService Loc { get; set; }= null!;

        /// <summary>
        /// Lets the evaluation service fill in the resource scores on the loaded mixture, which the
        /// table rows then read.
        /// </summary>
        void CalculateResult() {
            MixEvaluation.CalculateResources(Mixture);
        }

        protected override async Task OnInitializedAsync()
        {
            // With no Id nothing is loaded, so Mixture stays null, Error stays false and the page
            // keeps showing the loading note.
            if (Id != null)
            {
                try
                {
                    Success = false;
                    Mixture = await Data.mixtureById(Id);
                    // Runs only after the fetch has assigned Mixture, and inside the same try. If
                    // the fetch succeeds but this call throws, Mixture is non-null and Error is
                    // true, so the form renders together with the error block below the validation
                    // summary.
                    CalculateResult();
                }
                catch (Exception e)
                {
                    ErrorMessage = e.Message;
                    Error = true;
                }

            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, Loc.Localize("MD_Resources_PageTitle"))));
            builder.CloseComponent();

            // Mixture stays null until loading succeeds; after a failed load the page shows the
            // error text in place of the loading note.
            if (Mixture == null)
            {
                if (!Error)
                {
                    builder.AddMarkupContent(3, "<p><em>Loading...</em></p>");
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
                return;
            }

            // Reached only with a loaded mixture, which is why the form content can use Mixture
            // without null checks.
            builder.OpenComponent<EditForm>(4);
            builder.AddComponentParameter(5, "Model", Mixture);
            builder.AddComponentParameter(6, "style", "flex-basis: 100%;");
            // The lambda ignores the EditContext and returns BuildFormContent as the fragment, so
            // the form body is rebuilt from component state on every render.
            builder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
            builder.AddComponentReferenceCapture(8, value => editForm = (EditForm)value);
            builder.CloseComponent();
        }

        private void BuildFormContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "container-fluid col col-12 m-0 pe-1 ps-0");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "row col col-12 m-0 p-0");

            builder.OpenComponent<MixtureSidebar>(5);
            // The sidebar gets the mixture Id as a string.
            builder.AddComponentParameter(6, "MixtureID", Mixture.Id.ToString());
            builder.CloseComponent();

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "maincontent col col-12 col-sm-10");

            builder.OpenComponent<ValidationSummary>(9);
            builder.AddComponentParameter(10, "class", "mb-0");
            builder.CloseComponent();

            // The success tick and the error block can both appear, since each flag is tested on
            // its own.
            if (Success)
            {
                builder.AddMarkupContent(11, "<div class=\"oi oi-check alert alert-success pt-0 pb-0 mb-0\"></div>");
            }
            if (Error)
            {
                builder.AddMarkupContent(12, "<br>");
                builder.OpenElement(13, "div");
                builder.AddAttribute(14, "class", "alert alert-danger pt-0 pb-0 mb-0");
                builder.AddContent(15, "Failed to connect or update (");
                builder.AddContent(16, ErrorMessage);
                builder.AddContent(17, ").");
                builder.CloseElement();
            }

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "container-fluid row col col-12 px-0 ms-1 mt-1");
            builder.AddAttribute(20, "style", "font-size:0.9em;");
            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "row m-0 p-0");

            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "row col-12 d-flex align-items-center mx-0 py-0 rounded bg-zenterix-dunkelblau");
            builder.AddAttribute(25, "style", "color:#303030;");
            builder.OpenElement(26, "h1");
            builder.AddAttribute(27, "id", "h1Resources");
            builder.AddAttribute(28, "tabindex", "-1");
            builder.AddAttribute(29, "class", "h5 mt-1 me-auto ps-2 col col-9 text-white");
            builder.AddContent(30, Mixture?.MixtureName);
            builder.OpenElement(31, "span");
            builder.AddAttribute(32, "class", "visually-hidden");
            builder.AddContent(33, Loc.Localize("SD_Sidebar_Resource"));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<NavArrow>(34);
            builder.AddComponentParameter(35, "id", "LinkPreviousPage");
            // The Id is built into the paths of the previous (climate) and next (circularity)
            // pages. The null-forgiving operator is sound here because BuildRenderTree returns
            // early while Mixture is null.
            builder.AddComponentParameter(36, "NavigationPath", $" /mixture/climate/{Mixture!.Id}");
            builder.AddComponentParameter(37, "TitleString", Loc.Localize("ArrowTitlePrevious"));
            builder.AddComponentParameter(38, "Oi_Icon", "oi-arrow-left");
            builder.CloseComponent();

            builder.OpenComponent<NavArrow>(39);
            builder.AddComponentParameter(40, "id", "LinkNextPage");
            builder.AddComponentParameter(41, "NavigationPath", $" /mixture/circularity/{Mixture.Id}");
            builder.AddComponentParameter(42, "TitleString", Loc.Localize("ArrowTitleNext"));
            builder.AddComponentParameter(43, "Oi_Icon", "oi-arrow-right");
            builder.CloseComponent();
            builder.CloseElement();

            // The span carries the hidden attribute, so it stays in the markup but is not
            // displayed.
            builder.AddMarkupContent(44, "<span style=\"font-size:9px; color:gray;\" hidden>Unterkriterien: Mittelwert-Bildung / Hauptkriterium: Mittelwert-Bildung</span>");

            builder.OpenElement(45, "table");
            builder.AddAttribute(46, "class", "table table-bordered mt-2");
            builder.AddAttribute(47, "style", "background-color:#FAFAFA; font-size:0.9em;");
            builder.AddAttribute(48, "role", "presentation");

            builder.OpenComponent<CustomSubstanceProfileRow>(49);
            builder.AddComponentParameter(50, "Text", Loc.Localize("General_MK_Resources"));
            builder.AddComponentParameter(51, "IsMainCriterion", true);
            builder.AddComponentParameter(52, "OverallClass", "fs-6");
            // The main resources criterion row shows the mixture's overall resource score.
            builder.AddComponentParameter(53, "EvaluationNumber", (int?)Mixture.Evaluation_Ress);
            builder.CloseComponent();

            // Each call adds the mixture's score for one sub-criterion, then the same score for
            // every substance, taken from that substance by the selector. The distinct sequence
            // numbers 54 to 56 separate the three regions.
            AddSubCriterion(builder, 54, "General_SK_ResourcesEnergy", Mixture.Evaluation_Ress_Energy, ms => ms.Substance.Evaluation_Ress_Energy);
            AddSubCriterion(builder, 55, "General_SK_ResourcesWater", Mixture.Evaluation_Ress_Water, ms => ms.Substance.Evaluation_Ress_Water);
            AddSubCriterion(builder, 56, "General_SK_ResourcesRawMaterial", Mixture.Evaluation_Ress_RawMaterial, ms => ms.Substance.Evaluation_Ress_RawMaterial);

            builder.CloseElement();
            builder.CloseElement();

            // Each flag that is false adds its own warning. For example, if only energy is false,
            // the energy warning appears, followed by the general threshold note from the check
            // below.
            if (!Mixture.Above25PercentThresholdEnergy)
            {
                AddWarning(builder, 57, "MD_Resources_InfoThresholdEnergy");
            }
            if (!Mixture.Above25PercentThresholdWater)
            {
                AddWarning(builder, 58, "MD_Resources_InfoThresholdWater");
            }
            if (!Mixture.Above25PercentThresholdRawMaterial)
            {
                AddWarning(builder, 59, "MD_Resources_InfoThresholdRawMaterial");
            }
            // Exactly one summary note is added: the not-reached note if any of the three flags is
            // false, otherwise the reached note.
            if (!Mixture.Above25PercentThresholdEnergy || !Mixture.Above25PercentThresholdWater || !Mixture.Above25PercentThresholdRawMaterial)
            {
                AddWarning(builder, 60, "MD_InfoThreshold25");
            }
            else
            {
                AddWarning(builder, 61, "MD_InfoThreshold25Reached");
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Opening a region gives this method its own sequence numbering from zero, so calling it
        /// several times with different outer sequence numbers keeps the render tree diff stable.
        /// </summary>
        private void AddSubCriterion(RenderTreeBuilder builder, int sequence, string textKey, int? evaluation, Func<MixtureSubstanceViewModel, int?> substanceEvaluation)
        {
            builder.OpenRegion(sequence);
            // Empty spacer row hidden from assistive technology that separates sub-criterion
            // blocks in the table.
            builder.AddMarkupContent(0, "<tr aria-hidden=\"true\"><td style=\"height:8px;\"></td></tr>");

            builder.OpenComponent<CustomSubstanceProfileRow>(1);
            builder.AddComponentParameter(2, "Text", Loc.Localize(textKey));
            builder.AddComponentParameter(3, "IsMainCriterion", true);
            // The sub-criterion header is marked as a main criterion but shown with an h3 header,
            // unlike the top-level resources row.
            builder.AddComponentParameter(4, "HeaderIsH3", true);
            builder.AddComponentParameter(5, "EvaluationNumber", evaluation);
            builder.CloseComponent();

            // Every substance row shares sequence 6, so rows are matched by position when the list
            // changes.
            foreach (var mixtureSubstance in Mixture.MixtureSubstances)
            {
                builder.OpenComponent<CustomSubstanceProfileRow>(6);
                // A missing concentration becomes 0 and shows as "0.00". The format keeps two to
                // four decimals, so 12.5 gives "12.50" and 3.14159 gives "3.1416", followed by "
                // %".
                builder.AddComponentParameter(7, "Text", mixtureSubstance.Substance.SubstanceName + " | " + mixtureSubstance.ConcentrationFixOrAverage.GetValueOrDefault().ToString("0.00##") + " %");
                builder.AddComponentParameter(8, "IsMainCriterion", false);
                builder.AddComponentParameter(9, "EvaluationNumber", substanceEvaluation(mixtureSubstance));
                builder.CloseComponent();
            }
            builder.CloseRegion();
        }

        private void AddWarning(RenderTreeBuilder builder, int sequence, string textKey)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<CustomInfoText>(0);
            // Warning texts come through LocalizeHtml rather than the plain Localize used for
            // labels, and each warning is wrapped in its own region like the sub-criteria.
            builder.AddComponentParameter(1, "Text", Loc.LocalizeHtml(textKey));
            builder.AddComponentParameter(2, "Color", "fg-zenterix-dunkelflieder");
            builder.AddComponentParameter(3, "Icon", "warning");
            builder.CloseComponent();
            builder.CloseRegion();
        }

    }
}
