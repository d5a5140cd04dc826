/*
 * A Blazor page that shows the physical-chemical evaluation of one substance, taken from the
 * optional route Id. OnInitializedAsync reads the substance through IDataService, keeps only its
 * H-phrases of series "200", and then has SubstanceEvaluation save the physical-chemical
 * criterion. Any exception is stored in ErrorMessage and Error. The markup is built by hand with
 * RenderTreeBuilder: BuildRenderTree shows a loading or error state until Substance is set, then
 * an EditForm whose content RenderForm builds from RenderHeader, RenderEvaluationRow and one
 * RenderHPhraseRow per kept phrase.
 */
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using ChemSelectLib.ViewModel;
using ChemSelectUI.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Options;
using NLog;
using System.Linq;

namespace ChemSelectUI.Pages
{
    /// <summary>
    /// Id is optional. Without it OnInitializedAsync loads nothing, so Substance stays null, Error
    /// stays false, and the page keeps showing "Loading...".
    /// </summary>
    [Route("/substance/physicalchemical/{Id?}")]
    public class SubstancePhysicalChemical : ComponentBase
    {
        #region Services
        [Inject]
        private SubstanceEvaluation SubsEvaluation { get; set; } = default!;
        [Inject]
        private NavigationManager Nav { get; set; } = default!;
        [Inject]
        private IDataService Data { get; set; } = default!;
        [Inject]
        private LocService Loc { get; set; } = default!;
        #endregion
        #region Properties
        /// <summary>
        /// Stays null until the read succeeds. BuildRenderTree uses it to choose between the
        /// loading or error view and the form.
        /// </summary>
        public SubstanceViewModel? Substance { get; set; }
        [Parameter] public string? Id { get; set; }
        /// <summary>
        /// Holds the exception message, which either of the two error alerts shows.
        /// </summary>
        private string ErrorMessage = string.Empty;
        private string Message { get; set; } = string.Empty;
        public bool Busy { get; set; }
        /// <summary>
        /// Assigned by the component reference capture in BuildRenderTree after the EditForm is
        /// rendered.
        /// </summary>
        private EditForm? editForm;
        /// <summary>
        /// Where the error appears depends on Substance. If Substance was already assigned when the
        /// exception hit, the alert shows inside the form (RenderForm). Otherwise BuildRenderTree
        /// shows the standalone alert.
        /// </summary>
        private bool Error;

        /// <summary>
        /// Starts empty, so if the read or the filter throws, the table gets no phrase rows.
        /// </summary>
        private List<HPhraseViewModel> PhysChemHphrases = new List<HPhraseViewModel>();

        /// <summary>
        /// Added as a valueless attribute on most elements and inline markup, so that the
        /// component's scoped stylesheet selectors match elements built outside a .razor template.
        /// </summary>
        private const string CssScope = "b-uovzajqjy0";
        #endregion
        #region Rendering
        /// <summary>
        /// Sequence numbers are fixed constants at each call site. The helper methods use separate
        /// ranges (30–49, 60–67, 70–95, 100–123, 200–202) so they don't overlap inside the form's
        /// builder.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, Loc.Localize("SD_PC_PageTitle"))));
            builder.CloseComponent();

            // Until the load finishes, the page shows only the title and a loading hint. If the
            // load fails before Substance is set, it shows the title and the error.
            if (Substance == null)
            {
                if (!Error)
                {
                    builder.AddMarkupContent(3, $"<p {CssScope}><em {CssScope}>Loading...</em></p>");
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
                // Returning here keeps the code below from dereferencing a null Substance.
                return;
            }

            builder.OpenComponent<EditForm>(4);
            builder.AddComponentParameter(5, "Model", Substance);
            builder.AddComponentParameter(6, "style", "flex-basis:100%;");
            // The lambda ignores the EditContext and returns the RenderForm method group as the
            // fragment. The form's content therefore depends only on component state.
            builder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(context => RenderForm));
            builder.AddComponentReferenceCapture(8, value => editForm = (EditForm)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Reached only through the EditForm branch, so Substance is non-null here, which the
        /// null-forgiving operators rely on.
        /// </summary>
        private void RenderForm(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "container-fluid col col-12 m-0 pe-1 ps-0");
            builder.AddAttribute(3, CssScope);
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row m-0 p-0");
            builder.AddAttribute(6, CssScope);

            builder.OpenComponent<SubstanceSidebar>(7);
            builder.AddComponentParameter(8, "SubstanceID", Substance!.Id.ToString());
            builder.CloseComponent();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "maincontent col col-12 col-sm-10");
            builder.AddAttribute(11, CssScope);

            builder.OpenComponent<ValidationSummary>(12);
            builder.AddComponentParameter(13, "class", "mb-0");
            builder.CloseComponent();

            // This alert covers failures after Substance was assigned, for example in the filter
            // or in SaveCriteriumPC. The form still renders above it and the table below it.
            if (Error)
            {
                builder.AddMarkupContent(14, $"<br {CssScope}>");
                builder.OpenElement(15, "div");
                builder.AddAttribute(16, "class", "alert alert-danger pt-0 pb-0 mb-0");
                builder.AddAttribute(17, "role", "alert");
                builder.AddAttribute(18, CssScope);
                builder.AddContent(19, "Failed to connect or update (");
                builder.AddContent(20, ErrorMessage);
                builder.AddContent(21, ").");
                builder.CloseElement();
            }

            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "container-fluid row col col-12 px-0 ms-1 mt-1");
            builder.AddAttribute(24, "style", "font-size:0.9em;");
            builder.AddAttribute(25, CssScope);
            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "row m-0 p-0");
            builder.AddAttribute(28, CssScope);

            RenderHeader(builder);

            builder.OpenElement(60, "section");
            builder.AddAttribute(61, "class", "row m-0 p-0");
            builder.AddAttribute(62, "aria-label", Loc.Localize("SD_PC_SectionAria"));
            builder.AddAttribute(63, CssScope);
            builder.OpenElement(64, "table");
            builder.AddAttribute(65, "class", "table table-sm table-light table-bordered ms-0 mt-2");
            builder.AddAttribute(66, "role", "presentation");
            builder.AddAttribute(67, CssScope);

            RenderEvaluationRow(builder);
            // Each filtered phrase gives one table row, in the order of Substance_HPhrases.
            // Repeated sequence numbers across iterations are fine because every row has the same
            // structure.
            foreach (HPhraseViewModel e in PhysChemHphrases)
            {
                RenderHPhraseRow(builder, e);
            }

            builder.CloseElement();

            builder.OpenComponent<CustomInfoText>(200);
            builder.AddComponentParameter(201, "Text", Loc.Localize("SD_PC_InfoText"));
            builder.AddComponentParameter(202, "AdditionalClass", "mt-3");
            builder.CloseComponent();

            // The six closes end, in order, the section, the two inner row divs, the maincontent
            // div, the outer row div and the container div. The table was already closed above, so
            // the count and order must match the opens.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds the colored title bar: the substance name as a focusable h1, then arrows to the
        /// previous page (priority lists) and the next page (human hazard). Both paths carry the
        /// same substance Id.
        /// </summary>
        private void RenderHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "row col-12 d-flex align-items-center mx-0 py-0 rounded bg-zenterix-dunkelflieder");
            builder.AddAttribute(32, "style", "color:#303030;");
            builder.AddAttribute(33, CssScope);

            builder.OpenElement(34, "h1");
            builder.AddAttribute(35, "id", "h1Physical");
            builder.AddAttribute(36, "tabindex", "-1");
            builder.AddAttribute(37, "class", "h5 mt-1 me-auto ps-2 col col-9 text-white");
            builder.AddAttribute(38, CssScope);
            builder.AddContent(39, Substance?.SubstanceName);
            builder.CloseElement();

            builder.OpenComponent<NavArrow>(40);
            builder.AddComponentParameter(41, "id", "LinkPreviousPage");
            builder.AddComponentParameter(42, "NavigationPath", $" /substance/prioritylists/{Substance!.Id}");
            builder.AddComponentParameter(43, "TitleString", Loc.Localize("ArrowTitlePrevious"));
            builder.AddComponentParameter(44, "Oi_Icon", "oi-arrow-left");
            builder.CloseComponent();

            builder.OpenComponent<NavArrow>(45);
            builder.AddComponentParameter(46, "id", "LinkNextPage");
            builder.AddComponentParameter(47, "NavigationPath", $" /substance/humanhazard/{Substance.Id}");
            builder.AddComponentParameter(48, "TitleString", Loc.Localize("ArrowTitleNext"));
            builder.AddComponentParameter(49, "Oi_Icon", "oi-arrow-right");
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// The first table row shows the overall physical-chemical evaluation. EvaluationColorClass
        /// picks the CSS class for the colored box, which also holds the raw Evaluation_PC value.
        /// </summary>
        private void RenderEvaluationRow(RenderTreeBuilder builder)
        {
            builder.OpenElement(70, "tr");
            builder.AddAttribute(71, CssScope);

            builder.OpenElement(72, "td");
            builder.AddAttribute(73, "style", "width:26px;");
            builder.AddAttribute(74, "aria-hidden", "true");
            builder.AddAttribute(75, CssScope);
            builder.OpenElement(76, "div");
            builder.AddAttribute(77, "class", "evaluationbox " + SubsEvaluation.EvaluationColorClass(Substance!.Evaluation_PC));
            builder.AddAttribute(78, "aria-hidden", "true");
            builder.AddAttribute(79, CssScope);
            builder.AddContent(80, Substance.Evaluation_PC);
            builder.CloseElement();
            builder.CloseElement();

            // An empty spacer cell the same width as the box cell, which lines this row's heading
            // up with the phrase text column in the rows below.
            builder.AddMarkupContent(81, $"<td style=\"width:26px;\" aria-hidden=\"true\" {CssScope}></td>");

            builder.OpenElement(82, "td");
            builder.AddAttribute(83, "style", "font-weight:bold; font-size:larger;color:#303030;");
            builder.AddAttribute(84, CssScope);
            // The visible heading is hidden from assistive technology. The visually hidden h2 that
            // follows repeats it and adds EvaluationColorAsText, so screen readers get the rating
            // as words rather than only as a color.
            builder.OpenElement(85, "h2");
            builder.AddAttribute(86, "class", "h5 p-0 m-0 bg-transparent");
            builder.AddAttribute(87, "aria-hidden", "true");
            builder.AddAttribute(88, CssScope);
            builder.AddContent(89, Loc.Localize("General_MK_PC"));
            builder.CloseElement();
            builder.OpenElement(90, "h2");
            builder.AddAttribute(91, "class", "visually-hidden");
            builder.AddAttribute(92, CssScope);
            builder.AddContent(93, Loc.Localize("General_MK_PC"));
            builder.AddContent(94, " ");
            builder.AddContent(95, SubsEvaluation.EvaluationColorAsText(Substance.Evaluation_PC));
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Renders one phrase row: an empty first cell, a colored box for PcRisk, and the phrase
        /// text localized from HSatzTextId. The text uses the same pattern of a visible span plus a
        /// screen-reader span that adds the risk as text.
        /// </summary>
        private void RenderHPhraseRow(RenderTreeBuilder builder, HPhraseViewModel e)
        {
            builder.OpenElement(100, "tr");
            builder.AddAttribute(101, CssScope);
            builder.AddMarkupContent(102, $"<td {CssScope}></td>");

            builder.OpenElement(103, "td");
            builder.AddAttribute(104, CssScope);
            builder.OpenElement(105, "div");
            builder.AddAttribute(106, "class", "evaluationbox " + SubsEvaluation.EvaluationColorClass(e.PcRisk));
            builder.AddAttribute(107, "aria-hidden", "true");
            builder.AddAttribute(108, "style", "padding:4px;");
            builder.AddAttribute(109, CssScope);
            builder.AddContent(110, e.PcRisk);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(111, "td");
            builder.AddAttribute(112, "style", "font-style:italic; padding:4px;");
            builder.AddAttribute(113, CssScope);
            builder.OpenElement(114, "span");
            builder.AddAttribute(115, "aria-hidden", "true");
            builder.AddAttribute(116, CssScope);
            builder.AddContent(117, Loc.Localize(e.HSatzTextId));
            builder.CloseElement();
            builder.OpenElement(118, "span");
            builder.AddAttribute(119, "class", "visually-hidden");
            builder.AddAttribute(120, CssScope);
            builder.AddContent(121, Loc.Localize(e.HSatzTextId));
            builder.AddContent(122, " ");
            builder.AddContent(123, SubsEvaluation.EvaluationColorAsText(e.PcRisk));
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }
        #endregion
        #region Eventhandling
        /// <summary>
        /// Runs once when the component initializes. The order matters: Substance is assigned
        /// before the filter and the save, so a failure in either still renders the form with an
        /// inline error.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {

            if (Id != null)
            {
                try
                {
                    // If the read yields null, the next line throws, the catch records it, and the
                    // page shows the standalone error because Substance is null.
                    Substance = await Data.substanceRead(Id) ?? null;
                    // Keeps only phrases whose HPhrase.Serie equals the string "200" and projects
                    // each entry to its HPhrase. For example, entries with series "200" and "300"
                    // leave one row.
                    PhysChemHphrases = Substance!.Substance_HPhrases.Where(x => x.HPhrase.Serie == "200").Select(x => x.HPhrase).ToList();
                    // The save runs only after both the read and the filter have succeeded, and it
                    // gets the same Substance instance that is displayed.
                    await SubsEvaluation.SaveCriteriumPC(Substance);
                }
                catch (Exception e)
                {
                    // Only the message is kept, and the next render shows it inside "Failed to
                    // connect or update (…)".
                    ErrorMessage = e.Message;
                    Error = true;
                }
            }
        }
        #endregion
    }
}
