/*
 * Page where the user picks which stored mixtures go into a comparison. OnInitializedAsync loads
 * the list from the data service and renders it as checkboxes. Each checkbox change writes
 * IsSelected on the item, then SaveItem either reverts it or persists it through the data service.
 * The PDF button runs the evaluation and ranking on the selected mixtures and streams the
 * generated document to the browser through JavaScript. Error and ErrorMessage are set by the
 * handlers and read during rendering to show an alert.
 */
using System.Globalization;
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using ChemSelectUI.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;

namespace ChemSelectUI.Pages
{
    [Route("/mixture/selectcomparison")]
    public class MixtureComparisonSelect : ComponentBase
    {
        #region Componentparameter

        [Inject]
        private MixtureEvaluation mixtureEvaluation { get; set; }

        [Inject]
        private PdfService PdfService { get; set; }

        [Inject]
        private ILogger<MixtureComparisonSelect> Logger { get; set; }

        [Inject]
        private IJSRuntime JS { get; set; }

        [Inject]
        private NavigationManager Nav { get; set; }

        [Inject]
        private IDataService Data { get; set; }

        [Inject]
        private LocService Loc { get; set; }

        #endregion

        #region Fields

        /// <summary>
        /// Filled by the component reference capture in BuildRenderTree once the EditForm has
        /// rendered.
        /// </summary>
        private EditForm editForm;
        private string ErrorMessage = string.Empty;
        private bool Error;
        public List<MixtureViewModel> Mixtures { get; set; }

        #endregion

        #region Save

        /// <summary>
        /// Called after the checkbox callback has already written the new value into item, so the
        /// count below includes this item.
        /// </summary>
        private async Task SaveItem(MixtureViewModel item)
        {
            int selectedCount = Mixtures.Count(x => x.IsSelected);
            // The cap applies only when ticking; unticking always persists. With five already
            // selected, ticking a sixth gives a count of 6, so the flag is reverted and nothing is
            // stored, leaving at most five selections persisted.
            if (item.IsSelected && selectedCount > 5)
            {
                // Reverting the in-memory flag keeps the list in step with the stored state; the
                // re-render after the event callback shows the box unticked again.
                item.IsSelected = false;
                return;
            }

            await Data.mixtureSetSelected(item.Id, item.IsSelected);
        }

        #endregion

        #region save & navigate

        private async Task SaveAndNavigate()
        {
            try
            {
                // Clears any earlier alert before leaving the page; the NavLink's href points to
                // the same target.
                Error = false;
                Nav.NavigateTo("/mixture/comparison", false);

                await Task.CompletedTask;
            }
            catch (Exception e)
            {
                Error = true;
                ErrorMessage = e.Message;
            }
        }

        #endregion

        #region SaveAsPdf

        /// <summary>
        /// Runs only on the mixtures ticked at click time, sends the file to the browser, and turns
        /// any exception into the shared error alert instead of letting it escape the event
        /// handler.
        /// </summary>
        private async Task SaveAsPdf()
        {
            try
            {
                var mix = Mixtures.Where(x => x.IsSelected).ToList();
                // With nothing selected the method ends quietly, with no error shown and no file
                // produced.
                if (mix.Count == 0)
                {
                    return;
                }

                // Calculations run one mixture at a time and must finish before ranking, because
                // CalculateRanking compares results across the whole list.
                foreach (MixtureViewModel mixItem in mix)
                {
                    await mixtureEvaluation.RunAllCalculations(mixItem);
                }

                mixtureEvaluation.CalculateRanking(mix);
                // The file name ends in the current local date in year-month-day form, so exports
                // from different days get different names.
                string filename = $"{"CS_MixtureComparison"}_{DateTime.Now.ToString("yyyy-MM-dd")}.pdf";

                var mixSelected = Mixtures.Where(x => x.IsSelected).ToList();
                var stream = PdfService.GeneratePdfMixtureComparison(mixSelected);

                // The using declaration disposes the stream reference once the JavaScript download
                // call has returned.
                using var streamRef = new DotNetStreamReference(stream: stream);
                await JS.InvokeVoidAsync("downloadFileFromStream", filename, streamRef);
            }
            catch (Exception e)
            {
                ErrorMessage = "An error occurred while trying to save the comparison as a PDF!";
                // The log text names a different page; only the user-facing ErrorMessage above is
                // shown in the alert.
                Logger.LogError(e, "Error in SaveAsPdf method of the razor page SubstanceComparisonSelect || ", Array.Empty<object>());
                Error = true;
            }
        }

        #endregion

        #region on Initialized
        protected override async Task OnInitializedAsync()
        {
            // Until this await completes, Mixtures is null and the render shows the loading
            // placeholder.
            Mixtures = await Data.mixtureIndex();
            // Ordering by the bool descending puts selected mixtures first, and LINQ ordering is
            // stable, so each group keeps the order the service returned.
            Mixtures = Mixtures.OrderByDescending(x => x.IsSelected).ToList();
        }

        #endregion

        #region Render

        /// <summary>
        /// Sequence numbers here and in RenderFormContent are hard-coded, so the diffing algorithm
        /// can match elements across renders; each RenderFragment lambda has its own numbering.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title =>
                title.AddContent(2, Loc.Localize("MD_ComparisonSelect_PageTitle"))));
            builder.CloseComponent();

            // Blazor renders once before the async initialisation finishes, so this null check is
            // what prevents iterating a missing list.
            if (Mixtures == null)
            {
                builder.AddMarkupContent(3, "<p><em>Loading...</em></p>");
                return;
            }

            builder.OpenComponent<EditForm>(4);
            builder.AddAttribute(5, "Model", Mixtures);
            builder.AddAttribute(6, "style", "flex-basis: 98%;");
            // The EditContext argument is ignored; the form body is always drawn by
            // RenderFormContent against this component's fields.
            builder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(context => RenderFormContent));
            builder.AddComponentReferenceCapture(8, form => editForm = (EditForm)form);
            builder.CloseComponent();
        }

        private void RenderFormContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container-fluid mx-0 mt-2 px-1");
            builder.AddAttribute(2, "style", "font-size:0.9em;");

            // The alert wraps ErrorMessage in a fixed "Failed to connect or update (...)" text, so
            // the PDF failure message also appears inside it.
            if (Error)
            {
                builder.AddMarkupContent(3, "<br>");
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "alert alert-danger pt-0 pb-0 mb-0");
                builder.AddContent(6, "Failed to connect or update (");
                builder.AddContent(7, ErrorMessage);
                builder.AddContent(8, ").");
                builder.CloseElement();
            }

            // header row
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "row mx-0 px-0");

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "row col-12 ms-0 d-flex align-items-center rounded bg-zenterix-dunkelblau");
            builder.OpenElement(14, "h1");
            builder.AddAttribute(15, "class", "h5 text-white me-auto ps-2 col col-9");
            builder.AddContent(16, Loc.Localize("MD_ComparisonSelect_Header"));
            builder.CloseElement();
            builder.OpenComponent<NavArrow>(17);
            builder.AddAttribute(18, "id", "LinkPreviousPage");
            builder.AddAttribute(19, "NavigationPath", " /mixture");
            builder.AddAttribute(20, "TitleString", Loc.Localize("ArrowTitlePrevious"));
            builder.AddAttribute(21, "Oi_Icon", "oi-arrow-left");
            builder.CloseComponent();
            builder.CloseElement();

            // info text and buttons
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "d-flex flex-row px-1");

            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "me-auto mt-1");
            builder.OpenComponent<CustomInfoText>(26);
            builder.AddAttribute(27, "Text", Loc.Localize("MD_ComparisonSelect_Info"));
            builder.AddAttribute(28, "AdditionalClass", "mt-1");
            builder.AddAttribute(29, "Color", "fg-zenterix-dunkelblau");
            builder.AddAttribute(30, "Icon", "info");
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "me-0");
            // The PDF button is left out entirely when the current culture is ar-EG; the
            // comparison link is still rendered.
            if (CultureInfo.CurrentCulture.Name != "ar-EG")
            {
                builder.OpenElement(33, "button");
                builder.AddAttribute(34, "id", "ButtonSavePdf");
                builder.AddAttribute(35, "type", "button");
                builder.AddAttribute(36, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveAsPdf));
                builder.AddAttribute(37, "title", Loc.Localize("PdfReportButton_Title"));
                builder.AddAttribute(38, "class", "btn btn-sm btn-outline-dark standardbutton my-1 py-1 px-2 fw-bold float-start");
                builder.AddAttribute(39, "style", "float:left; font-size:13px; min-width:160px;");
                builder.AddContent(40, Loc.Localize("PdfReportButton"));
                builder.CloseElement();
            }
            builder.OpenComponent<NavLink>(41);
            builder.AddAttribute(42, "class", "btn btn-sm btn-outline-danger btn_outline_danger_additional standardbutton m-1 me-0 py-1 px-2 fw-bold");
            builder.AddAttribute(43, "style", "float:left; font-size:13px; min-width:220px;");
            // The click handler runs alongside the NavLink's own href navigation, and both lead to
            // the comparison page.
            builder.AddAttribute(44, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveAndNavigate));
            builder.AddAttribute(45, "href", "/mixture/comparison");
            builder.AddAttribute(46, "ChildContent", (RenderFragment)(link =>
            {
                link.OpenElement(47, "span");
                link.AddContent(48, Loc.Localize("MD_ComparisonSelect_ButtonShow"));
                link.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();

            // mixture list
            builder.OpenElement(50, "div");
            builder.AddAttribute(51, "class", "table-container mt-1");
            builder.OpenElement(52, "fieldset");
            // Visually hidden legend that gives the checkbox group an accessible name for screen
            // readers.
            builder.AddMarkupContent(53, "<legend class=\"visually-hidden\">Auswahl der Gemische für den Nachhaltigkeitsvergleich</legend>");
            builder.OpenElement(54, "ul");
            builder.AddAttribute(55, "class", "ms-0 ps-0");
            builder.AddAttribute(56, "style", "list-style-type: none;");

            foreach (MixtureViewModel item in Mixtures)
            {
                builder.OpenElement(57, "li");
                builder.AddAttribute(58, "style", "border-bottom: 1px solid #707070;padding: 1px 0;");

                builder.OpenElement(59, "label");
                // Selected rows are drawn bold and coloured, and because the list was sorted on
                // load they start out at the top.
                builder.AddAttribute(60, "class", item.IsSelected
                    ? "p-0 ps-1 m-0 fw-bold fg-zenterix-dunkelflieder"
                    : "p-0 ps-1 fw-normal");

                builder.OpenComponent<InputCheckbox>(61);
                builder.AddAttribute(62, "Value", item.IsSelected);
                // Binding is wired by hand: the lambda writes the new value first, then SaveItem
                // may revert and persist it.
                builder.AddAttribute(63, "ValueChanged", EventCallback.Factory.Create<bool>(this, async (bool value) =>
                {
                    item.IsSelected = value;
                    await SaveItem(item);
                }));
                // InputCheckbox, like other InputBase components, requires a ValueExpression to
                // identify the bound field and throws without one.
                builder.AddAttribute(64, "ValueExpression", (System.Linq.Expressions.Expression<Func<bool>>)(() => item.IsSelected));
                builder.CloseComponent();

                builder.OpenElement(65, "span");
                builder.AddContent(66, item.MixtureName);
                builder.CloseElement();

                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // These last two closes end the header row div and the outer container; the three
            // before them close the list, fieldset and table container.
            builder.CloseElement();
            builder.CloseElement();
        }

        #endregion
    }
}
