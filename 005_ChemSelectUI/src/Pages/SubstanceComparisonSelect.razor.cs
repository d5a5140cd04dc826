/*
 * Blazor page that loads the substance list from the data service, shows it as checkboxes and lets
 * the user pick substances for a comparison. Until OnInitializedAsync has filled Substances,
 * BuildRenderTree shows only a loading text; afterwards BuildFormContent renders the list, the
 * buttons and the alerts driven by the shared fields Error, ErrorMessage and Message. Ticking a
 * box saves that one item at once through SaveItem. The comparison button runs SaveAndNavigate,
 * which checks the limit of five, saves the selected items and then navigates. The PDF button runs
 * SaveAsPdf, which ranks the selection, builds a PDF and hands it to a JavaScript download
 * function.
 */
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using ChemSelectUI.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.JSInterop;
using System.Globalization;
using System.Linq.Expressions;

namespace ChemSelectUI.Pages
{
    [Route("/substance/selectcomparison")]
    public class SubstanceComparisonSelect : ComponentBase
    {
        /// <summary>
        /// Filled by the reference capture in BuildRenderTree each time the EditForm is rendered.
        /// </summary>
        private EditForm? editForm;
        /// <summary>
        /// Shown inside the danger alert only while Error is true; SaveItem, SaveAndNavigate and
        /// SaveAsPdf each assign it.
        /// </summary>
        private string ErrorMessage = string.Empty;

        [Inject] private SubstanceEvaluation? substanceEvaluation { get; set; }
        [Inject] private PdfService? PdfService { get; set; } = null!;
        [Inject] private ILogger<SubstanceComparisonSelect> Logger { get; set; } = null!;
        [Inject] private IJSRuntime JS { get; set; } = null!;
        [Inject] private NavigationManager Nav { get; set; } = null!;
        [Inject] private IDataService? Data { get; set; } = null!;
        [Inject] private LocService? Loc { get; set; } = null!;



        /// <summary>
        /// Only SaveAndNavigate assigns this, with the localized limit text; any non-empty value is
        /// rendered as an alert under the header.
        /// </summary>
        private string Message = string.Empty;
        /// <summary>
        /// Set to true by every failed save or PDF attempt; only SaveAndNavigate resets it to
        /// false, so a failure from SaveItem or SaveAsPdf keeps the alert visible until then.
        /// </summary>
        private bool Error;

        /// <summary>
        /// Contains the enumeration of Substances which are possible for a Comparison
        /// </summary>
        public List<SubstanceViewModel>? Substances { get; set; } = null;

        /// <summary>
        /// The page title is always rendered; the form follows only once the list is loaded.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title =>
                title.AddContent(2, Loc!.Localize("SD_Comparison_Select_PageTitle"))));
            builder.CloseComponent();

            // Blazor renders once before OnInitializedAsync completes, so Substances is still null
            // on that first pass.
            if (Substances == null)
            {
                builder.AddMarkupContent(3, "<p b-cveq1gjq1s><em b-cveq1gjq1s>Loading...</em></p>");
                return;
            }

            builder.OpenComponent<EditForm>(4);
            // The list itself is the form model; EditForm needs a non-null model, which the early
            // return above guarantees.
            builder.AddAttribute(5, "Model", (object)Substances);
            builder.AddAttribute(6, "style", "flex-basis: 98%;");
            // The EditContext argument is not used; all form content comes from BuildFormContent.
            builder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
            builder.AddComponentReferenceCapture(8, form => editForm = (EditForm)form);
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds the form body in this order: error alert, header with back arrow, limit message,
        /// info text with buttons, and the checkbox list. The sequence numbers are fixed per code
        /// position, and the loop reuses 73 to 86 for every item, which is how Blazor matches
        /// repeated rows between renders.
        /// </summary>
        private void BuildFormContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container-fluid mx-0 mt-2 px-1");
            builder.AddAttribute(2, "style", "font-size:0.9em;");
            builder.AddAttribute(3, "b-cveq1gjq1s");

            // Visible after any failed save or PDF export, with the exception text or the fixed
            // PDF message.
            if (Error)
            {
                builder.AddMarkupContent(4, "<br b-cveq1gjq1s>");
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "alert alert-danger pt-0 pb-0 mb-0");
                builder.AddAttribute(7, "b-cveq1gjq1s");
                builder.AddContent(8, "Failed to connect or update (");
                builder.AddContent(9, ErrorMessage);
                builder.AddContent(10, ").");
                builder.CloseElement();
            }

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "row mx-0 px-0");
            builder.AddAttribute(13, "b-cveq1gjq1s");

            // header with title and back arrow
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "row col-12 ms-0 d-flex align-items-center rounded bg-zenterix-dunkelflieder");
            builder.AddAttribute(16, "style", "color:#303030;");
            builder.AddAttribute(17, "b-cveq1gjq1s");
            builder.OpenElement(18, "h1");
            builder.AddAttribute(19, "class", "h5 mt-1 me-auto ps-2 col col-9 text-white");
            builder.AddAttribute(20, "b-cveq1gjq1s");
            builder.AddContent(21, Loc!.Localize("SD_Comparison_Select_Header"));
            builder.CloseElement();
            builder.OpenComponent<NavArrow>(22);
            builder.AddAttribute(23, "id", "LinkPreviousPage");
            builder.AddAttribute(24, "NavigationPath", " /substance");
            builder.AddAttribute(25, "TitleString", Loc!.Localize("ArrowTitlePrevious"));
            builder.AddAttribute(26, "Oi_Icon", "oi-arrow-left");
            builder.CloseComponent();
            builder.CloseElement();

            if (Message.Length > 0)
            {
                builder.OpenElement(27, "div");
                builder.AddAttribute(28, "class", "alert alert-danger p-1 mb-1");
                builder.AddAttribute(29, "b-cveq1gjq1s");
                builder.AddContent(30, Message);
                builder.CloseElement();
            }

            // info text and buttons
            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "d-flex flex-row px-1");
            builder.AddAttribute(33, "b-cveq1gjq1s");

            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "me-auto mt-1");
            builder.AddAttribute(36, "b-cveq1gjq1s");
            builder.OpenComponent<CustomInfoText>(37);
            builder.AddAttribute(38, "Text", Loc!.Localize("SD_Comparison_Select_Info"));
            builder.AddAttribute(39, "AdditionalClass", "mt-1");
            builder.AddAttribute(40, "Icon", "info");
            builder.AddAttribute(41, "Color", "fg-zenterix-dunkelblau");
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "class", "me-0");
            builder.AddAttribute(44, "b-cveq1gjq1s");
            // The PDF button is left out when the current culture is ar-EG; the comparison button
            // is shown for every culture.
            if (CultureInfo.CurrentCulture.Name != "ar-EG")
            {
                builder.OpenElement(45, "button");
                builder.AddAttribute(46, "id", "ButtonSavePdf");
                builder.AddAttribute(47, "type", "button");
                builder.AddAttribute(48, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveAsPdf));
                builder.AddAttribute(49, "title", Loc!.Localize("PdfReportButton_Title"));
                builder.AddAttribute(50, "class", "btn btn-sm btn-outline-dark standardbutton my-1 py-1 px-2 fw-bold float-start");
                builder.AddAttribute(51, "style", "float:left; font-size:13px; min-width:160px;");
                builder.AddAttribute(52, "b-cveq1gjq1s");
                builder.AddContent(53, Loc!.Localize("PdfReportButton"));
                builder.CloseElement();
            }
            // No href is given to this NavLink; the page change is done by SaveAndNavigate, and
            // only after all saves succeed.
            builder.OpenComponent<NavLink>(54);
            builder.AddAttribute(55, "id", "ButtonShowComparison");
            builder.AddAttribute(56, "class", "btn btn-sm btn-outline-danger btn_outline_danger_additional standardbutton m-1 me-0 py-1 px-2 fw-bold");
            builder.AddAttribute(57, "style", "float:left; font-size:13px; min-width:220px;");
            builder.AddAttribute(58, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveAndNavigate));
            builder.AddAttribute(59, "ChildContent", (RenderFragment)(link =>
            {
                link.OpenElement(60, "span");
                link.AddAttribute(61, "b-cveq1gjq1s");
                link.AddContent(62, Loc!.Localize("SD_Comparison_Select_Button_ShowComparison"));
                link.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();

            // list of substances to select
            builder.OpenElement(63, "div");
            builder.AddAttribute(64, "class", "table-container mt-1");
            builder.AddAttribute(65, "b-cveq1gjq1s");
            builder.OpenElement(66, "fieldset");
            builder.AddAttribute(67, "b-cveq1gjq1s");
            builder.AddMarkupContent(68, "<legend class=\"visually-hidden\" b-cveq1gjq1s>Auswahl der Stoffe für den Nachhaltigkeitsvergleich</legend>");
            builder.OpenElement(69, "ul");
            builder.AddAttribute(70, "class", "ms-0 ps-0");
            builder.AddAttribute(71, "style", "list-style-type: none;");
            builder.AddAttribute(72, "b-cveq1gjq1s");

            // Safe to dereference here because BuildRenderTree returns before building the form
            // while Substances is null.
            foreach (var item in Substances!)
            {
                builder.OpenElement(73, "li");
                builder.AddAttribute(74, "style", "border-bottom: 1px solid #707070;padding: 1px 0;");
                builder.AddAttribute(75, "b-cveq1gjq1s");
                builder.OpenElement(76, "label");
                // Selected rows are shown bold and colored so the current choice stands out.
                builder.AddAttribute(77, "class", item.IsSelected
                    ? "p-0 ps-1 m-0 fw-bold fg-zenterix-dunkelflieder"
                    : "p-0 ps-1 fw-normal");
                builder.AddAttribute(78, "b-cveq1gjq1s");
                builder.OpenComponent<InputCheckbox>(79);
                builder.AddAttribute(80, "Value", item.IsSelected);
                // Each tick sets IsSelected and saves that single item at once. An exception from
                // substanceUpdate here is caught in SaveItem, which sets Error and ErrorMessage.
                builder.AddAttribute(81, "ValueChanged", EventCallback.Factory.Create<bool>(this, async (bool value) =>
                {
                    item.IsSelected = value;
                    await SaveItem(item);
                }));
                // The expression lets InputCheckbox identify the bound field within the form's
                // EditContext.
                builder.AddAttribute(82, "ValueExpression", (Expression<Func<bool>>)(() => item.IsSelected));
                builder.CloseComponent();
                builder.AddMarkupContent(83, " ");
                builder.OpenElement(84, "span");
                builder.AddAttribute(85, "b-cveq1gjq1s");
                builder.AddContent(86, item.SubstanceName);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Saves one item and turns any exception into the error alert instead of letting it escape
        /// the event handler; it never clears Error on success.
        /// </summary>
        private async Task SaveItem(SubstanceViewModel item)
        {
            try
            {
                await Data!.substanceUpdate(item);
            }
            catch (Exception ex)
            {
                Error = true;
                ErrorMessage = ex.Message;
            }
        }

        private async Task SaveAndNavigate()
        {
            //check if there are more than 5 substances selected
            if (Substances!.Count(x => x.IsSelected) > 5)
            {
                Message = Loc?.Localize("SD_Comparison_Select_LimitFive") ?? "";
                return;
            }

            try
            {
                // Clears an earlier failure so that the alert goes away if this attempt succeeds.
                Error = false;

                foreach (var item in Substances!.Where(x => x.IsSelected))
                {
                    // Items are saved one after another; the first exception stops the loop and
                    // the navigation, while items saved before it stay saved. Unticked items are
                    // not saved here because the checkbox handler already saved them.
                    await Data!.substanceUpdate(item);
                }
                // Client-side navigation without a forced reload and without replacing the history
                // entry.
                Nav.NavigateTo("/substance/comparison", false, false);
            }
            catch (Exception ex)
            {
                Error = true;
                ErrorMessage = ex.Message;
            }
        }

        private async Task SaveAsPdf()
        {
            try
            {
                // Takes a list of the selected items so that ranking and PDF work on the same set.
                var sub = Substances!.Where(x => x.IsSelected).ToList();
                // With nothing selected the click does nothing and shows no message.
                if (sub.Count == 0)
                    return;

                // Ranking has to run before the PDF is built, because the PDF is generated from
                // these same items.
                await substanceEvaluation!.CalculateRanking(sub);

                // The name is the fixed prefix plus the local date formatted as yyyy-MM-dd.
                string fileName = "CS_SubstanceComparison" + "_" + DateTime.Now.ToString("yyyy-MM-dd") + ".pdf";
                var ms = PdfService!.GeneratePdfSubstanceComparison(sub);

                // The stream reference lets the JavaScript side read the PDF stream; the using
                // block disposes the reference once the call has finished.
                using (var streamRef = new DotNetStreamReference(stream: ms))
                {
                    // downloadFileFromStream must exist as a global JavaScript function on the
                    // page, taking the file name and the stream reference.
                    await JS.InvokeVoidAsync("downloadFileFromStream", fileName, streamRef);
                }
            }
            catch (Exception ex)
            {
                // Handle the exception
                ErrorMessage = "An error occurred while trying to save the comparison as a PDF!";
                // The full exception goes to the log while the user sees only the fixed message
                // above.
                Logger.LogError(ex, "Error in SaveAsPdf method of the razor page SubstanceComparisonSelect || ");
                Error = true;
            }
        }

        /// <summary>
        /// Loads all substances and then sorts them so that selected ones come first.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            Substances = await Data!.substanceIndex();
            // Sorting descending on a bool puts true before false; LINQ ordering is stable, so
            // each group keeps the order from substanceIndex.
            Substances = Substances.OrderByDescending(x => x.IsSelected).ToList();
        }
    }
}
