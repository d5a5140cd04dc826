/*
 * Loads the mixture named by the route id, runs the environmental evaluation on it and shows the
 * result as a table, all built in code through a render tree. OnInitializedAsync fetches the
 * mixture and then calls CalculateResult; the fields it sets (Mixture, Error, ErrorMessage,
 * Success, strInfo) are what BuildRenderTree reads afterwards. BuildRenderTree shows a loading
 * text, an error alert or an EditForm. The EditForm's content comes from RenderForm, which lays
 * out the sidebar, the messages, a header with navigation arrows and the table. RenderForm
 * delegates each environmental sub criterion to RenderCriterion.
 */
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace ChemSelectUI.Pages
{
    /// <summary>
    /// The id is optional; without it OnInitializedAsync loads nothing, so Mixture stays null and
    /// the page keeps showing the loading text.
    /// </summary>
    [Route("/mixture/environmentalhazard/{Id?}")]
    public class MixtureEnvironmentalHazard : ComponentBase
    {
        [Inject]
        ChemSelectUI.Data.MixtureEvaluation MixEvaluation { get; set; }
        [Inject]
        ChemSelectUI.Data.SubstanceEvaluation SubsEvaluation { get; set; }

        [Inject]
        private NavigationManager Nav { set; get; }

        /// <summary>
        /// Source of the mixture loaded in OnInitializedAsync.
        /// </summary>
        [Inject]
        private IDataService Data { get; set; }
        [Inject]
        ChemSelectUI.Services.LocService Loc { get; set; }
        private string ErrorMessage = string.Empty;

        /// <summary>
        /// Fixed markup placed before each sub criterion block to space the table rows; aria-hidden
        /// keeps screen readers from announcing the empty row.
        /// </summary>
        private const string SpacerRow = "<tr aria-hidden=\"true\"><td style=\"height:8px;\"></td></tr>";

        /// <summary>
        /// EditForm instance
        /// </summary>
        private EditForm? editForm;

        /// <summary>
        /// Mixture whose environmental hazard is shown
        /// </summary>
        public MixtureViewModel Mixture { set; get; } = null!;



        public bool Busy { get; set; } = false;
        /// <summary>
        /// Set when loading or evaluating throws; depending on whether Mixture was already
        /// assigned, it is shown either alone or inside the form.
        /// </summary>
        private bool Error = false;
        private bool Success = false;
        private string Message { get; set; } = string.Empty;

        /// <summary>
        /// Two localized texts joined by a line break, passed to the info box under the table.
        /// </summary>
        private string strInfo { get; set; } = string.Empty;
        [Parameter]
        public string? Id { set; get; }

        /// <summary>
        /// Must run after Mixture is assigned, because it is handed the loaded mixture and the
        /// table then reads the mixture's Evaluation_Env values.
        /// </summary>
        private void CalculateResult()
        {
            MixEvaluation.CalculateEnvironmentalHealth(Mixture);
        }

        /// <summary>
        /// Loads a MixtureSpecification if an id has been mentioned.
        /// </summary>
        /// <returns></returns>
        protected override async Task OnInitializedAsync()
        {
            // Nothing is loaded without an id.
            if (Id != null)
            {
                try
                {
                    // Built before the load, so it is already set when the form renders.
                    strInfo = Loc.Localize("MD_Envtox_InfoEvaluationA") + "<br />" + Loc.Localize("MD_Envtox_InfoEvaluationB");
                    Success = false;
                    // A failure here leaves Mixture null, so the page shows its title and an error
                    // alert instead of the form.
                    Mixture = await Data.mixtureById(Id);

                    // If the evaluation throws, Mixture is already assigned, so the form still
                    // renders and shows the error alert inside it rather than the bare alert.
                    CalculateResult();
                }
                catch (Exception E)
                {
                    // Only the exception message is kept, for display in the alert.
                    ErrorMessage = E.Message;
                    Error = true;
                }
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Blazor compares render trees by these sequence numbers, so each call site keeps its
            // own fixed number; the title is emitted in every state.
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, Loc.Localize("MD_Envtox_PageTitle"))));
            builder.CloseComponent();

            // Mixture is null until loading completes; it stays null when the load fails, and then
            // only the title and the error alert are rendered because RenderForm would dereference it.
            if (Mixture == null)
            {
                // Distinguishes a load still in progress from one that failed; both leave Mixture
                // null.
                if (!Error)
                {
                    builder.AddMarkupContent(3, "<p><em>Loading...</em></p>");
                }
                else
                {
                    // These sequence numbers differ from those in the form branch, so the two
                    // branches never share a number.
                    builder.OpenElement(9, "div");
                    builder.AddAttribute(10, "class", "alert alert-danger pt-0 pb-0 mb-0");
                    builder.AddContent(11, "Failed to connect or update (");
                    builder.AddContent(12, ErrorMessage);
                    builder.AddContent(13, ").");
                    builder.CloseElement();
                }
                return;
            }

            // The mixture is the form model, so DataAnnotationsValidator inside RenderForm
            // validates its annotated properties.
            builder.OpenComponent<EditForm>(4);
            builder.AddComponentParameter(5, "Model", Mixture);
            builder.AddComponentParameter(6, "style", "flex-basis: 100%;");
            // The EditContext argument is ignored; the lambda returns the RenderForm method as the
            // fragment that fills the form.
            builder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(_ => RenderForm));
            // Stores the rendered EditForm instance in editForm once the component is created.
            builder.AddComponentReferenceCapture(8, value => editForm = (EditForm)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Content of the edit form: sidebar, messages, header with navigation and the evaluation table.
        /// </summary>
        private void RenderForm(RenderTreeBuilder builder)
        {
            // Supplies the data annotation errors that the ValidationSummary further down lists.
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "container-fluid col col-12 m-0 pe-1 ps-0");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "row col col-12 m-0 p-0");

            builder.OpenComponent<MixtureSidebar>(5);
            // The sidebar receives the mixture id as a string.
            builder.AddComponentParameter(6, "MixtureID", Mixture.Id.ToString());
            builder.CloseComponent();

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "maincontent col col-12 col-sm-10");

            builder.OpenComponent<ValidationSummary>(9);
            builder.AddComponentParameter(10, "class", "mb-0");
            builder.CloseComponent();

            // Both the success mark and the error alert can appear at once; each is tied to its
            // own flag.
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

            // header with the mixture name and the navigation arrows
            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "row col-12 d-flex align-items-center mx-0 py-0 rounded bg-zenterix-dunkelblau");
            builder.AddAttribute(25, "style", "color:#303030;");
            builder.OpenElement(26, "h1");
            builder.AddAttribute(27, "id", "h1Environment");
            builder.AddAttribute(28, "tabindex", "-1");
            builder.AddAttribute(29, "class", "h5 mt-1 me-auto ps-2 col col-9 text-white");
            builder.AddContent(30, Mixture?.MixtureName);
            builder.OpenElement(31, "span");
            builder.AddAttribute(32, "class", "visually-hidden");
            builder.AddContent(33, Loc.Localize("SD_Sidebar_Environment"));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<NavArrow>(34);
            builder.AddComponentParameter(35, "id", "LinkPreviousPage");
            // The arrows link to the neighbouring mixture pages (human hazard before, exposition
            // after), both keyed by the same mixture id.
            builder.AddComponentParameter(36, "NavigationPath", $" /mixture/humanhazard/{Mixture.Id}");
            builder.AddComponentParameter(37, "TitleString", Loc.Localize("ArrowTitlePrevious"));
            builder.AddComponentParameter(38, "Oi_Icon", "oi-arrow-left");
            builder.CloseComponent();

            builder.OpenComponent<NavArrow>(39);
            builder.AddComponentParameter(40, "id", "LinkNextPage");
            builder.AddComponentParameter(41, "NavigationPath", $" /mixture/exposition/{Mixture.Id}");
            builder.AddComponentParameter(42, "TitleString", Loc.Localize("ArrowTitleNext"));
            builder.AddComponentParameter(43, "Oi_Icon", "oi-arrow-right");
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(44, "<span style=\"font-size:9px; color:gray;\" hidden>Vorrang von Rot</span>");

            builder.OpenComponent<CustomInfoText>(45);
            builder.AddComponentParameter(46, "Text", Loc.Localize("MD_Envtox_InfoConcentration"));
            builder.AddComponentParameter(47, "AdditionalClass", "mt-2");
            builder.CloseComponent();

            // evaluation table
            builder.OpenElement(48, "table");
            builder.AddAttribute(49, "class", "table table-bordered mt-1 caption-top");
            builder.AddAttribute(50, "style", "background-color:#FAFAFA; font-size:0.9em;");
            builder.AddAttribute(51, "role", "presentation");

            // Top row with the overall environmental evaluation; the sub criteria follow below it.
            builder.OpenComponent<CustomSubstanceProfileRow>(52);
            builder.AddComponentParameter(53, "Text", Loc.Localize("General_MK_Env"));
            builder.AddComponentParameter(54, "IsMainCriterion", (bool?)true);
            builder.AddComponentParameter(55, "OverallClass", "fs-6");
            builder.AddComponentParameter(56, "EvaluationNumber", Mixture.Evaluation_Env);
            builder.CloseComponent();

            // Each RenderCriterion call restarts its sequence numbers at 0, so every call is
            // wrapped in its own region to keep the four calls apart when Blazor compares trees.
            builder.OpenRegion(57);
            // Aquatic toxicity passes null for the substance selector, so it lists matching
            // H-phrases but no per-substance rows; the other three criteria list every substance.
            RenderCriterion(builder, "General_SK_Env_Aqua", Mixture.Evaluation_Env_AquaTox,
                x => x.HPhrase.EnvRisk_AquaToxAndOzone, null);
            builder.CloseRegion();

            builder.OpenRegion(58);
            RenderCriterion(builder, "General_SK_Env_PBT", Mixture.Evaluation_Env_PBT_Fern,
                x => x.HPhrase.EnvRisk_PBTAndLongRangeTransport, s => s.Substance.Evaluation_Env_PBT_Fern);
            builder.CloseRegion();

            builder.OpenRegion(59);
            RenderCriterion(builder, "General_SK_Env_PMT", Mixture.Evaluation_Env_PMT,
                x => x.HPhrase.EnvRisk_PMT, s => s.Substance.Evaluation_Env_PMT);
            builder.CloseRegion();

            builder.OpenRegion(60);
            RenderCriterion(builder, "General_SK_Env_Hormon", Mixture.Evaluation_Env_Endokrin,
                x => x.HPhrase.EnvRisk_Hormone, s => s.Substance.Evaluation_Env_Endokrin);
            builder.CloseRegion();

            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<CustomInfoText>(61);
            builder.AddComponentParameter(62, "Text", strInfo);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders one sub criterion: a spacer, the criterion row, the relevant H-phrases and,
        /// if requested, one row per substance of the mixture.
        /// </summary>
        private void RenderCriterion(RenderTreeBuilder builder, string textKey, int? evaluation,
            Func<Mixture_HPhraseViewModel, int?> phraseRisk,
            Func<MixtureSubstanceViewModel, int?>? substanceEvaluation)
        {
            // Sequence numbers here start at 0 again, so this method must be called inside a
            // region.
            builder.AddMarkupContent(0, SpacerRow);

            builder.OpenComponent<CustomSubstanceProfileRow>(1);
            builder.AddComponentParameter(2, "Text", Loc.Localize(textKey));
            builder.AddComponentParameter(3, "IsMainCriterion", (bool?)true);
            builder.AddComponentParameter(4, "HeaderIsH3", (bool?)true);
            builder.AddComponentParameter(5, "EvaluationNumber", evaluation);
            builder.CloseComponent();

            // Only phrases whose risk for this criterion is above 1 are listed; a risk of 1 or a
            // null risk is skipped, because the lifted comparison of null with 1 is false.
            // Example: risks 2, 1 and null show just the first phrase.
            foreach (var phrase in Mixture.Mixture_HPhrases.Where(x => phraseRisk(x) > 1))
            {
                builder.OpenElement(6, "tr");
                // Two empty cells move the phrase text into the third column, under the criterion
                // text.
                builder.AddMarkupContent(7, "<td></td><td></td>");
                builder.OpenElement(8, "td");
                builder.AddAttribute(9, "class", "ps-1");
                builder.AddContent(10, Loc.Localize(phrase.HPhrase.HSatzTextId));
                builder.CloseElement();
                builder.CloseElement();
            }

            if (substanceEvaluation != null)
            {
                foreach (var substance in Mixture.MixtureSubstances)
                {
                    builder.OpenComponent<CustomSubstanceProfileRow>(11);
                    // A missing concentration prints as 0; the format gives two to four decimals
                    // in the current culture, e.g. 12.5 becomes "12.50" and 3.14159 becomes
                    // "3.1416", giving "Name | 12.50 %".
                    builder.AddComponentParameter(12, "Text", substance.Substance.SubstanceName + " | " + substance.ConcentrationFixOrMax.GetValueOrDefault().ToString("0.00##") + " %");
                    builder.AddComponentParameter(13, "IsMainCriterion", (bool?)false);
                    // The selector picks the substance's own value for this criterion, e.g. its
                    // Evaluation_Env_PMT for the PMT block.
                    builder.AddComponentParameter(14, "EvaluationNumber", substanceEvaluation(substance));
                    builder.CloseComponent();
                }
            }
        }
    }
}
