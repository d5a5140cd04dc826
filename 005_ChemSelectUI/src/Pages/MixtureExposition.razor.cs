/*
 * Blazor page that loads one mixture by the route Id along with the use-case list, runs an
 * exposure calculation on it and renders the result through a hand-built render tree.
 * OnInitializedAsync fetches both lists through IDataService and then starts CalculateResult
 * without awaiting it; CalculateResult awaits MixtureEvaluation and calls StateHasChanged so the
 * page redraws when the calculation ends. BuildRenderTree shows a loading hint or an error while
 * Mixture is null. Otherwise it wraps RenderFormContent in an EditForm bound to Mixture. Error and
 * ErrorMessage are shared by loading and calculation, so a failure in either shows in whichever
 * branch is rendering.
 */
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace ChemSelectUI.Pages
{
    /// <summary>
    /// Id is optional in the route. Without it OnInitializedAsync loads nothing, Mixture stays
    /// null, Error stays false, and the page keeps showing the loading hint.
    /// </summary>
    [Route("/mixture/exposition/{Id?}")]
    public class MixtureExposition : ComponentBase
    {       
        /// <summary>
        /// Null until the load in OnInitializedAsync succeeds. BuildRenderTree uses this null check
        /// to choose between the loading or error output and the full form.
        /// </summary>
        public ChemSelectLib.ViewModel.MixtureViewModel? Mixture { set; get; }
        /// <summary>
        /// Filled by the component reference capture in BuildRenderTree each time the EditForm is
        /// rendered.
        /// </summary>
        private EditForm? editForm;
        /// <summary>
        /// Set by either the load or the calculation. Both render branches read it, so the message
        /// appears whether or not Mixture loaded.
        /// </summary>
        private bool Error = false;
        private bool Success = false;
        private string ErrorMessage = string.Empty;

        [Parameter]
        public string? Id { get; set; }

        public bool Busy { get; set; }

        /// <summary>
        /// Stays null until usecaseIndex returns. GetSzenarioById tolerates that through the
        /// null-conditional lookup.
        /// </summary>
        private List<ChemSelectLib.ViewModel.UseCaseViewModel> useCaseList { get; set; }


        /// <summary>
        /// Finds the first use case whose Id matches and returns its name. It returns the dash
        /// placeholder when the list is null or nothing matches. For example, if the mixture loaded
        /// but usecaseIndex threw, every non-gas substance row shows the dashes.
        /// </summary>
        public string GetSzenarioById(Guid? id)
        {
            var useCases = useCaseList?.Where(x => x.Id == id).FirstOrDefault();
            if (useCases != null)
                return useCases.UseCaseName;
            return "- - - - - -";
        }

        /// <summary>
        /// Called without await from OnInitializedAsync, so initialization finishes before the
        /// calculation does. Exceptions are caught here and never reach the caller's catch block.
        /// </summary>
        private async void CalculateResult()
        {
            try
            {
                await MixEvaluation.CalculateExposition(Mixture);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                Error = true;
            }
            // Runs after both success and failure. This redraws the page with whatever Mixture now
            // holds and with any error, because nothing else triggers a render once the un-awaited
            // calculation finishes.
            StateHasChanged();
        }

        private void GotoSubstanceExposition(string substanceId)
        {
            Nav.NavigateTo("/Substance/Exposition/" + substanceId, false);
        }

        protected async override Task OnInitializedAsync()
        {
            if (Id != null)
            {
                try
                {
                    // Any exception from either load ends up in ErrorMessage and sets Error. If
                    // the mixture load fails, Mixture stays null and the title and the error render.
                    Success = false;
                    // The mixture load comes first. If it throws, the use cases are never
                    // requested and no calculation starts.
                    Mixture = await Data.mixtureById(Id);
                    useCaseList = await Data.usecaseIndex();
                    // Runs only after both loads succeed, so the scenario names are available by
                    // the time the calculation's re-render happens.
                    CalculateResult();

                }
                catch (Exception ex)
                {
                    ErrorMessage = ex.Message;
                    Error = true;
                }
            }
        }

        [Inject]
        private UseCaseEvaluation UseCaseEvaluation { get; set; }

        [Inject]
        private MixtureEvaluation MixEvaluation { get; set; }

        [Inject]
        private SubstanceEvaluation SubsEvaluation { get; set; }

        [Inject]
        private NavigationManager Nav { get; set; }

        [Inject]
        private IDataService Data { get; set; }

        [Inject]
        private ChemSelectUI.Services.LocService Loc { get; set; }

        private string Message { get; set; } = string.Empty;

        /// <summary>
        /// Sequence numbers must stay fixed per source position so Blazor can diff renders. The
        /// early return keeps the form branch from running while Mixture is null.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, Loc.Localize("MD_Expo_PageTitle"))));
            builder.CloseComponent();

            // While Mixture is null, the loading hint shows only if no error occurred. After a
            // failed load the error shows below the title.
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

            builder.OpenComponent<EditForm>(4);
            builder.AddComponentParameter(5, "Model", Mixture);
            builder.AddComponentParameter(6, "style", "flex-basis: 100%;");
            // The EditContext argument is ignored. The method group RenderFormContent is returned
            // as the fragment, so the form body is drawn by that method.
            builder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(context => RenderFormContent));
            // Stores the rendered EditForm instance in editForm after each render.
            builder.AddComponentReferenceCapture(8, value => editForm = (EditForm)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Mixture is only used inside the EditForm branch, which BuildRenderTree reaches only when
        /// Mixture is non-null. That is why the null-forgiving operator is used here.
        /// </summary>
        private void RenderFormContent(RenderTreeBuilder builder)
        {
            var mixture = Mixture!;

            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "container-fluid col col-12 m-0 pe-1 ps-0");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "row col col-12 m-0 p-0");

            builder.OpenComponent<MixtureSidebar>(5);
            // The sidebar receives the mixture id as a string.
            builder.AddComponentParameter(6, "MixtureID", mixture.Id.ToString());
            builder.CloseComponent();

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "maincontent col col-12 col-sm-10");

            builder.OpenComponent<ValidationSummary>(9);
            builder.AddComponentParameter(10, "class", "mb-0");
            builder.CloseComponent();

            if (Success)
                builder.AddMarkupContent(11, "<div class=\"oi oi-check alert alert-success pt-0 pb-0 mb-0\"></div>");

            // This shows an error when Mixture did load but the use-case load or the calculation
            // failed.
            if (Error)
            {
                builder.AddMarkupContent(12, "<br>");
                builder.OpenElement(13, "div");
                builder.AddAttribute(14, "class", "alert alert-danger pt-0 pb-0 mb-0");
                builder.AddContent(15, $"Failed to connect or update ({ErrorMessage}).");
                builder.CloseElement();
            }

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "container-fluid row col col-12 px-0 ms-1 mt-1");
            builder.AddAttribute(18, "style", "font-size:0.9em;");
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "row m-0 p-0");

            // Each helper starts numbering its own elements from 0. The surrounding region gives
            // those numbers a separate sequence space, so they don't clash with the numbers used
            // here.
            builder.OpenRegion(21);
            RenderHeader(builder, mixture);
            builder.CloseRegion();

            // The span is both hidden and aria-hidden, so it is neither displayed nor read by
            // assistive technology.
            builder.AddMarkupContent(22, "<span style=\"font-size:9px; color:gray;\" aria-hidden=\"true\" hidden>Unterkriterien: Durchschnitt der Expo-Prozentwerte aller enthaltenen Stoffe / Hauptkriterium: Vorrang von Rot</span>");

            builder.OpenRegion(23);
            RenderEvaluationSection(builder, mixture);
            builder.CloseRegion();

            builder.OpenRegion(24);
            RenderSubstanceSection(builder, mixture);
            builder.CloseRegion();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderHeader(RenderTreeBuilder builder, MixtureViewModel mixture)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row col-12 d-flex align-items-center mx-0 py-0 rounded bg-zenterix-dunkelblau");
            builder.AddAttribute(2, "style", "color:#303030;");

            builder.OpenElement(3, "h1");
            builder.AddAttribute(4, "id", "h1Exposition");
            builder.AddAttribute(5, "tabindex", "-1");
            builder.AddAttribute(6, "class", "h5 mt-1 me-auto ps-2 col col-9 text-white");
            builder.AddContent(7, mixture.MixtureName);
            builder.AddMarkupContent(8, " ");
            builder.OpenElement(9, "span");
            builder.AddAttribute(10, "class", "visually-hidden");
            builder.AddContent(11, Loc.Localize("SD_Sidebar_Exposition"));
            builder.CloseElement();
            builder.CloseElement();

            // The previous arrow targets the environmental-hazard page for the same mixture id,
            // and the next arrow targets the climate page.
            builder.OpenComponent<NavArrow>(12);
            builder.AddComponentParameter(13, "id", "LinkPreviousPage");
            builder.AddComponentParameter(14, "NavigationPath", $" /mixture/environmentalhazard/{mixture.Id}");
            builder.AddComponentParameter(15, "TitleString", Loc.Localize("ArrowTitlePrevious"));
            builder.AddComponentParameter(16, "Oi_Icon", "oi-arrow-left");
            builder.CloseComponent();

            builder.OpenComponent<NavArrow>(17);
            builder.AddComponentParameter(18, "id", "LinkNextPage");
            builder.AddComponentParameter(19, "NavigationPath", $" /mixture/climate/{mixture.Id}");
            builder.AddComponentParameter(20, "TitleString", Loc.Localize("ArrowTitleNext"));
            builder.AddComponentParameter(21, "Oi_Icon", "oi-arrow-right");
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// The section is built as three groups of profile rows: worker, consumer and environment.
        /// Each group starts with a main-criterion row styled "fs-6" and is followed by its
        /// sub-rows, and spacer rows separate the groups. The outer sequence numbers 10–22 skip 13
        /// and 18, which the spacers use.
        /// </summary>
        private void RenderEvaluationSection(RenderTreeBuilder builder, MixtureViewModel mixture)
        {
            const string spacerRow = "<tr aria-hidden=\"true\"><td style=\"height:8px;\"></td></tr>";

            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "id", "sectionEvaluation");
            builder.AddAttribute(2, "class", "p-0 m-0");
            builder.AddAttribute(3, "aria-label", Loc.Localize("MD_Expo_Sector_Evaluation"));

            builder.OpenElement(4, "table");
            builder.AddAttribute(5, "class", "table table-bordered mt-2");
            builder.AddAttribute(6, "style", "background-color:#FAFAFA; font-size:0.9em;");
            builder.AddAttribute(7, "role", "presentation");

            AddProfileRow(builder, 10, Loc.Localize("General_MK_Expo_WorkingPlace"), mixture.Evaluation_Expo_Worker, false, "fs-6");
            AddProfileRow(builder, 11, Loc.Localize("General_SK_Expo_WorkingPlace_Dermal"), mixture.Evaluation_Expo_Worker_Dermal, true, null);
            AddProfileRow(builder, 12, Loc.Localize("General_SK_Expo_WorkingPlace_Inhalation"), mixture.Evaluation_Expo_Worker_Inhalation, true, null);

            builder.AddMarkupContent(13, spacerRow);

            AddProfileRow(builder, 14, Loc.Localize("General_MK_Expo_Consumer"), mixture.Evaluation_Expo_Consumer, false, "fs-6");
            AddProfileRow(builder, 15, Loc.Localize("General_SK_Expo_Consumer_Dermal"), mixture.Evaluation_Expo_Consumer_Dermal, true, null);
            AddProfileRow(builder, 16, Loc.Localize("General_SK_Expo_Consumer_Inhalation"), mixture.Evaluation_Expo_Consumer_Inhalation, true, null);
            AddProfileRow(builder, 17, Loc.Localize("General_SK_Expo_Consumer_Oral"), mixture.Evaluation_Expo_Consumer_Oral, true, null);

            builder.AddMarkupContent(18, spacerRow);

            AddProfileRow(builder, 19, Loc.Localize("General_MK_Expo_Environment"), mixture.Evaluation_Expo_Environment, false, "fs-6");
            AddProfileRow(builder, 20, Loc.Localize("General_SK_Expo_Environment_Wasser"), mixture.Evaluation_Expo_Environment_Water, true, "text-nowrap");
            AddProfileRow(builder, 21, Loc.Localize("General_SK_Expo_Environment_Luft"), mixture.Evaluation_Expo_Environment_Air, true, null);
            AddProfileRow(builder, 22, Loc.Localize("General_SK_Expo_Environment_Boden"), mixture.Evaluation_Expo_Environment_Soil, true, null);

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Each row is wrapped in a region keyed by the caller's sequence number, so every call can
        /// reuse inner numbers 0–5. IsMainCriterion is always passed as true. HeaderIsH3 and
        /// OverallClass are added only when they are true or non-null; otherwise the parameter is
        /// left out and the row component keeps its own default.
        /// </summary>
        private static void AddProfileRow(RenderTreeBuilder builder, int sequence, string text, int? evaluationNumber, bool headerIsH3, string? overallClass)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<CustomSubstanceProfileRow>(0);
            builder.AddComponentParameter(1, "Text", text);
            builder.AddComponentParameter(2, "IsMainCriterion", (bool?)true);
            if (headerIsH3)
                builder.AddComponentParameter(3, "HeaderIsH3", (bool?)true);
            if (overallClass != null)
                builder.AddComponentParameter(4, "OverallClass", overallClass);
            // The value may be null and is passed through unchanged for the row component to
            // display.
            builder.AddComponentParameter(5, "EvaluationNumber", evaluationNumber);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds a table with one row per entry in MixtureSubstances. Each row shows the substance
        /// name, a scenario column and a button leading to that substance's exposure page. The loop
        /// reuses the same sequence numbers on every pass, which is allowed because each pass
        /// builds the same structure.
        /// </summary>
        private void RenderSubstanceSection(RenderTreeBuilder builder, MixtureViewModel mixture)
        {
            const string cellStyle = "padding: 0px;padding-left: 4px;";

            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "id", "sectionSubstances");
            builder.AddAttribute(2, "class", "p-0 m-0 mt-1");
            builder.AddAttribute(3, "aria-label", Loc.Localize("MD_Expo_Sector_OverviewSubstances"));

            builder.OpenElement(4, "p");
            builder.AddAttribute(5, "class", "m-0 ms-2 p-0");
            builder.AddContent(6, Loc.Localize("MD_Expo_InfoA"));
            builder.CloseElement();

            builder.OpenElement(7, "table");
            builder.AddAttribute(8, "class", "table table-sm");
            builder.AddAttribute(9, "style", "background-color:#FAFAFA; font-size:0.9em;");

            builder.OpenElement(10, "thead");
            builder.OpenElement(11, "tr");
            builder.OpenElement(12, "th");
            builder.AddAttribute(13, "scope", "col");
            builder.AddContent(14, Loc.Localize("MD_Expo_TableHeaderSubstance"));
            builder.CloseElement();
            builder.OpenElement(15, "th");
            builder.AddAttribute(16, "scope", "col");
            builder.AddContent(17, Loc.Localize("MD_Expo_TableHeaderSzenario"));
            builder.CloseElement();
            builder.AddMarkupContent(18, "<th scope=\"col\" style=\"width:22%;\"><span class=\"visually-hidden\">Schalter zum Öffnen des Expositionspotenzial des Stoffes</span></th>");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(19, "tbody");
            foreach (var mixtureSubstance in mixture.MixtureSubstances)
            {
                // Declared inside the loop, so each button's click lambda captures its own
                // substance id and not the one from the last pass.
                string substanceId = mixtureSubstance.Substance.Id.ToString();

                builder.OpenElement(20, "tr");

                builder.OpenElement(21, "td");
                builder.AddAttribute(22, "style", cellStyle);
                builder.AddContent(23, mixtureSubstance.Substance.SubstanceName);
                builder.CloseElement();

                builder.OpenElement(24, "td");
                builder.AddAttribute(25, "style", cellStyle);
                // Gas substances show a bracketed localized exposure-time label instead of a
                // scenario name looked up by UseCaseId.
                if (mixtureSubstance.Substance.IsGas)
                    builder.AddContent(26, "(" + Loc.Localize("SD_Expo_GasTimeOfExposure") + ")");
                else
                    builder.AddContent(27, GetSzenarioById(mixtureSubstance.Substance.UseCaseId));
                builder.CloseElement();

                builder.OpenElement(28, "td");
                builder.AddAttribute(29, "style", "padding: 0px;padding-left: 2px;");
                builder.OpenElement(30, "button");
                builder.AddAttribute(31, "class", "btn btn-outline-dark standardbutton py-0 px-3 my-0");
                builder.AddAttribute(32, "style", "font-size:smaller;");
                // Creating the callback with this as receiver makes Blazor re-render this
                // component after the click handler runs. The handler navigates to
                // "/Substance/Exposition/" followed by the captured id.
                builder.AddAttribute(33, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GotoSubstanceExposition(substanceId)));
                builder.AddContent(34, Loc.Localize("MD_Expo_ButtonEditSubstance"));
                builder.CloseElement();
                builder.CloseElement();

                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
