/*
 * Renders the substance list page as a hand-built Blazor render tree, with a free-text search,
 * optional mixture and supplier filters and a virtualized table. OnAfterRenderAsync calls InitData
 * once the account has a user id, and InitData loads the dropdown lists and the unfiltered count.
 * Until that count arrives the page shows only a loading text. The table's Virtualize component
 * asks LoadItems for each slice of rows, and LoadItems chooses its data source from the current
 * filter state. The filter handlers change that state, call RefreshDataAsync on the captured
 * Virtualize reference, and then post a message to the aria-live region.
 */
using ChemSelectLib;
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using ChemSelectUI.Shared;
using CsvHelper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.AspNetCore.Identity.UI.Services;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using PdfSharp;
using System.Data;
using System.Drawing;
using System.Linq.Expressions;



namespace ChemSelectUI.Pages
{

    [Route("/substance")]
    public class Substance : ComponentBase
    {
        [Inject]
        private ILogger<Substance> Logger { get; set; }

        /// <summary>
        /// Supplies UserId; OnAfterRenderAsync loads data only while this is not Guid.Empty.
        /// </summary>
        [Inject]
        AccountService accountService { get; set; }
        [Inject]
        IJSRuntime JsRuntime { get; set; }

        [Inject]
        NavigationManager Nav { get; set; }

        [Inject]
        IDataService DataService { get; set; }

        [Inject]
        LocService Loc { get; set; }

        /// <summary>
        /// Filled from the exception message when InitData fails and shown inside the red alert.
        /// </summary>
        private string ErrorMessage = string.Empty;

        /// <summary>
        /// Rendered into the visually hidden aria-live div at the end of BuildRenderTree, so screen
        /// readers announce filter results and clearing.
        /// </summary>
        private string LiveRegionMessage = String.Empty;

        /// <summary>
        /// Set when InitData throws. Besides showing the alert, it suppresses the loading text so
        /// only the error is visible.
        /// </summary>
        private bool Error = false;

        /// <summary>
        /// Compared with each row's Id string in BuildRow to highlight one row. It is updated when
        /// a row's edit link gets focus.
        /// </summary>
        private string CurrentRowId { get; set; } = "1";

        /// <summary>
        /// Free-text search. LoadItems passes it to the paging query only when it is not null or
        /// whitespace, and only when no mixture or supplier filter is active.
        /// </summary>
        private string Filter=string.Empty;

        /// <summary>
        /// Unfiltered count from InitData. It decides whether the search area and table appear
        /// (above 0) or the "add first substance" hint appears instead (exactly 0).
        /// </summary>
        private int? InitialNumberOfSubstances { get; set; } = 0;

        /// <summary>
        /// Null means data is not loaded yet, and BuildRenderTree stops after the loading text.
        /// After loading, every LoadItems call overwrites it with the total of the current query,
        /// so it follows the active filter.
        /// </summary>
        private int? NumberOfSubstances { get; set; } = null;

        /// <summary>
        /// Opens the mixture/supplier panel. While it is true the text input is disabled, so text
        /// search and the dropdown filters are not used together.
        /// </summary>
        private bool ShowMoreFilter = false;

        /// <summary>
        /// Filled only by the mixture branch of LoadItems, which loads the complete list and then
        /// slices it per request.
        /// </summary>
        private List<SubstanceViewModel> substances = new List<SubstanceViewModel>();
       
        /// <summary>
        /// Source for the mixture dropdown. FilterByMixtureNew also uses it to look up the selected
        /// name for the announcement.
        /// </summary>
        private List<MixtureViewModel> Mixtures = new List<MixtureViewModel>();

        /// <summary>
        /// Source for the supplier dropdown. FilterBySupplierNew also uses it to look up the
        /// selected name for the announcement.
        /// </summary>
        private List<SupplierViewModel> Supplier = new List<SupplierViewModel>();

        /// <summary>
        /// Holds "ALL" or a mixture Id as a string. InitData sets it to "ALL" in the same
        /// synchronous step that makes NumberOfSubstances non-null, so the table first renders with
        /// "ALL" rather than the empty start value.
        /// </summary>
        private string SelectedMixtureID { get; set; } = string.Empty;
        /// <summary>
        /// Holds "ALL" or a supplier Id as a string. LoadItems checks the mixture before the
        /// supplier, so the filter handlers reset the other selection to "ALL" to keep only one
        /// filter active.
        /// </summary>
        private string SelectedSupplierID {get;set;} = string.Empty;


        /// <summary>
        /// Captured by AddComponentReferenceCapture in BuildTable and null until the table has
        /// rendered. RefreshDataAsync on it makes Virtualize call LoadItems again from the current
        /// state.
        /// </summary>
        private Virtualize<SubstanceViewModel>? _virtualize;

        /// <summary>
        /// The sequence numbers are fixed per call site so the renderer's diff can match nodes
        /// between renders; they must stay constant. The order is title, error alert, loading early
        /// return, header and buttons, hint or search area, table, then live region.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder =>
            {
                titleBuilder.AddContent(2, Loc.Localize("S_PageTitle"));
            }));
            builder.CloseComponent();

            // The alert is added before the loading check, so a failed load shows the alert even
            // though the rest of the page is not rendered.
            if (Error)
            {
                builder.AddMarkupContent(3, "<br>");
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "alert alert-danger");
                builder.AddContent(7, "Failed to connect (");
                builder.AddContent(8, ErrorMessage);
                builder.AddContent(9, ").");
                builder.CloseElement();
            }

            // The early return also skips the live region, which exists only once data has loaded.
            if (NumberOfSubstances == null)
            {
                if (!Error)
                    builder.AddMarkupContent(10, "<p aria-live=\"polite\"><em>Loading...</em></p>");
                return;
            }

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "mx-1 mt-1 px-1");
            builder.AddAttribute(13, "style", "font-size:0.8em; flex-grow:1; display:flex; flex-direction:column; min-height:0; overflow-x:hidden; overflow-y:auto;");

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "row justify-content-md-left p-2 pt-1");

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "col col-12 rounded bg-zenterix-dunkelflieder");
            builder.OpenElement(21, "h1");
            builder.AddAttribute(22, "class", "h5 m-1 text-white");
            builder.AddContent(24, Loc.Localize("S_Header"));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "col col-12 px-0 d-flex flex-column justify-content-between");

            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "w-100 d-flex justify-content-end");
            builder.OpenComponent<NavLink>(32);
            builder.AddAttribute(33, "class", "btn btn-sm btn-outline-danger btn_outline_danger_additional standardbutton m-1 me-2 fw-bold ms-4");
            builder.AddAttribute(34, "style", "float:left;min-width:140px;");
            builder.AddAttribute(35, "href", "/substance/create");
            builder.AddAttribute(36, "title", Loc.Localize("S_ButtonAddHelp"));
            builder.AddAttribute(37, "ChildContent", (RenderFragment)(linkBuilder =>
            {
                linkBuilder.OpenElement(38, "span");
                linkBuilder.AddContent(40, Loc.Localize("S_Button_New"));
                linkBuilder.CloseElement();
            }));
            builder.CloseComponent();

            // Uses the current, possibly filtered count. For example, a search that yields 0
            // results hides the comparison button until the filter changes.
            if (NumberOfSubstances > 0)
            {
                builder.OpenComponent<CustomNavLink>(41);
                builder.AddAttribute(42, "NavLinkId", "NavLinkComparison");
                builder.AddAttribute(43, "CaptionString", Loc.Localize("S_Button_Comparison"));
                builder.AddAttribute(44, "Href", "/substance/selectcomparison");
                builder.AddAttribute(45, "AdditionalClass", "btn-outline-dark standardbutton me-2");
                builder.AddAttribute(46, "AdditionalStyle", "float:right;");
                builder.CloseComponent();
            }
            builder.CloseElement();

            // Shown only when the user had no substances at load time and the filter panel is
            // closed.
            if (InitialNumberOfSubstances == 0 && !ShowMoreFilter)
            {
                builder.OpenElement(47, "div");
                builder.AddAttribute(48, "class", "m-1 rounded rounded-2 p-3 fw-bold fg-zenterix-dunkelgrau w-100");
                builder.AddAttribute(49, "style", "background-color: antiquewhite;");
                builder.AddContent(51, Loc.Localize("S_Info_AddFirstSubstance"));
                builder.CloseElement();
            }

            // The search area and the table share this condition. When there are no substances the
            // table is never built, and _virtualize stays null.
            if (InitialNumberOfSubstances > 0 && NumberOfSubstances != null)
                BuildSearchArea(builder);

            builder.CloseElement();
            builder.CloseElement();

            if (InitialNumberOfSubstances > 0 && NumberOfSubstances != null)
                BuildTable(builder);

            builder.CloseElement();

            // Placed outside the main container and after it, so the announcement text is
            // independent of the table's scroll area.
            builder.OpenElement(271, "div");
            builder.AddAttribute(272, "id", "liveRegion");
            builder.AddAttribute(273, "class", "visually-hidden");
            builder.AddAttribute(274, "aria-live", "polite");
            builder.AddContent(276, LiveRegionMessage);
            builder.CloseElement();
        }

        /// <summary>
        /// Builds the search bar: magnifier icon, text input, clear button, panel toggle and info
        /// text, followed by the filter panel when it is open.
        /// </summary>
        private void BuildSearchArea(RenderTreeBuilder builder)
        {
            builder.OpenElement(52, "div");
            builder.AddAttribute(53, "role", "search");
            builder.AddAttribute(54, "class", "mt-1 border border-1 border-secondary rounded rounded-1 px-2 mx-3 d-flex flex-column justify-content-between ");

            builder.OpenElement(56, "div");
            builder.AddMarkupContent(58, "<span class=\"oi oi-magnifying-glass magnifier fg-zenterix-dunkelgrau mt-1\" aria-hidden=\"true\"></span>");

            builder.OpenElement(59, "input");
            builder.AddAttribute(60, "id", "inputSearchPhrase");
            builder.AddAttribute(61, "class", "form-control form-control-sm  m-1 me-0 placeholder-custom border-1 border-secondary");
            // While the panel is open the input is disabled. Opening the panel already empties
            // Filter through ClearFilter, so the dropdown filters never run with leftover search
            // text.
            builder.AddAttribute(62, "disabled", ShowMoreFilter || IsInputDisabled);
            builder.AddAttribute(63, "autocomplete", "off");
            // Fires on every keystroke. HandleInput stores the text and refreshes the list
            // immediately, while the onchange binder below writes Filter again when the input is
            // committed.
            builder.AddAttribute(64, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, HandleInput));
            builder.AddAttribute(65, "Placeholder", Loc.Localize("S_SearchCaption"));
            builder.AddAttribute(66, "aria-label", Loc.Localize("S_FilterInfo"));
            builder.AddAttribute(67, "style", "width:300px;float:left;");
            builder.AddAttribute(68, "value", BindConverter.FormatValue(Filter));
            builder.AddAttribute(69, "onchange", EventCallback.Factory.CreateBinder(this, value => Filter = value, Filter));
            // Marks "value" as the attribute kept in sync by the onchange binding, as Blazor's
            // bind does, so the renderer does not overwrite what the user is typing.
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();

            builder.OpenElement(72, "button");
            builder.AddAttribute(73, "id", "clearSearch");
            builder.AddAttribute(74, "class", "btn btn-sm oi oi-x float-start mx-1 mt-1 p-0 py-1 bg-light fg-zenterix-dunkelgrau");
            builder.AddAttribute(75, "title", Loc.Localize("S_SearchClear"));
            builder.AddAttribute(76, "aria-label", Loc.Localize("S_SearchClear"));
            builder.AddAttribute(77, "style", "height:29px;");
            // Empties the text filter and reloads the list, which brings back all rows.
            builder.AddAttribute(78, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearFilter));
            builder.CloseElement();

            builder.OpenElement(81, "button");
            builder.AddAttribute(82, "id", "btnMoreFilter");
            builder.AddAttribute(83, "class", "btn btn-sm btn-outline-dark standardbutton float-start me-5 mt-1 ms-1 p-1 px-2");
            builder.AddAttribute(84, "style", "min-width:140px;");
            // Opening the panel clears the text search, and closing it resets both dropdowns to
            // "ALL".
            builder.AddAttribute(85, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleFilter));
            builder.AddAttribute(86, "title", ShowMoreFilter ? Loc.Localize("S_Filter_End") : Loc.Localize("S_Button_MoreFilter_Title"));
            builder.AddContent(88, !ShowMoreFilter ? Loc.Localize("S_Button_MoreFilter") : Loc.Localize("S_Button_MoreFilterHide"));
            builder.CloseElement();

            builder.OpenComponent<CustomInfoText>(90);
            builder.AddAttribute(91, "Text", Loc.Localize("S_FilterInfo"));
            builder.AddAttribute(92, "AdditionalClass", "ms-1 py-0");
            builder.AddAttribute(93, "Icon", "info");
            builder.CloseComponent();
            builder.CloseElement();

            if (ShowMoreFilter)
                BuildMoreFilter(builder);

            builder.CloseElement();
        }

        /// <summary>
        /// Builds the filter panel with one row per filter, each holding a dropdown and its run
        /// button, plus a reset row. Choosing a dropdown entry only stores the Id; the list reloads
        /// when the matching button is clicked.
        /// </summary>
        private void BuildMoreFilter(RenderTreeBuilder builder)
        {
            builder.OpenElement(94, "div");
            builder.AddAttribute(95, "class", "p-1 mb-1 ms-1 bg-zenterix-hellgrau rounded rounded-1");

            builder.OpenElement(97, "div");
            builder.AddAttribute(98, "class", "d-flex flex-row p-1 m-0  justify-content-start");
            builder.OpenElement(100, "label");
            builder.AddAttribute(101, "for", "mixtureSelect");
            builder.AddAttribute(102, "class", "float-start p-0 ms-1 m-0");
            builder.AddAttribute(103, "style", "width:30%; font-size:0.8rem;");
            builder.AddContent(105, Loc.Localize("S_Filter_InMixture"));
            builder.CloseElement();

            builder.OpenComponent<InputSelect<string>>(107);
            builder.AddAttribute(108, "class", "searchselect float-start m-0 border border-2 border-secondary customdropdown");
            builder.AddAttribute(109, "style", "width:30%;padding: 0px;font-size: 0.8rem;height: 22px;background-color:#FFFFFB;");
            builder.AddAttribute(110, "id", "mixtureSelect");
            builder.AddAttribute(111, "Value", SelectedMixtureID);
            // Only stores the choice. ValueExpression is required by InputSelect to identify the
            // bound field.
            builder.AddAttribute(112, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedMixtureID = value));
            builder.AddAttribute(113, "ValueExpression", (Expression<Func<string>>)(() => SelectedMixtureID));
            builder.AddAttribute(114, "ChildContent", (RenderFragment)(optionBuilder =>
            {
                // "ALL" is the sentinel meaning no mixture filter; the real options carry Id
                // strings and are sorted by name.
                optionBuilder.OpenElement(115, "option");
                optionBuilder.AddAttribute(116, "value", "ALL");
                optionBuilder.AddContent(118, Loc.Localize("S_Dropdown_All"));
                optionBuilder.CloseElement();
                foreach (var mixture in Mixtures.OrderBy(x => x.MixtureName))
                {
                    optionBuilder.OpenElement(119, "option");
                    optionBuilder.AddAttribute(120, "value", mixture.Id.ToString());
                    optionBuilder.AddContent(122, mixture.MixtureName);
                    optionBuilder.CloseElement();
                }
            }));
            builder.CloseComponent();

            builder.OpenElement(124, "button");
            builder.AddAttribute(125, "id", "RunSearchMixture");
            builder.AddAttribute(126, "class", "btn btn-sm btn-outline-dark standardbutton float-start m-0 p-0 px-2 ms-4");
            builder.AddAttribute(127, "style", "height:23px; min-width:220px; font-size:0.8rem;");
            // Applies the selected mixture and resets the supplier selection.
            builder.AddAttribute(128, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, FilterByMixtureNew));
            builder.AddAttribute(129, "title", Loc.Localize("S_Filter_Title1"));
            builder.AddContent(131, Loc.Localize("S_Button_FilterByMixture"));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(133, "div");
            builder.AddAttribute(134, "class", "d-flex flex-row p-1 m-0  justify-content-start");
            builder.OpenElement(136, "label");
            builder.AddAttribute(137, "for", "supplierSelect");
            builder.AddAttribute(138, "class", "float-start p-0 ms-1 m-0");
            builder.AddAttribute(139, "style", "width:30%; font-size:0.8rem;");
            builder.AddContent(141, Loc.Localize("S_Filter_SuppliedBy"));
            builder.CloseElement();

            builder.OpenComponent<InputSelect<string>>(143);
            builder.AddAttribute(144, "class", "searchselect float-start m-0 border border-2 border-secondary customdropdown");
            builder.AddAttribute(145, "style", "width:30%;padding: 0px;font-size: 0.8rem;height: 22px;background-color: #FFFFFB;");
            builder.AddAttribute(146, "id", "supplierSelect");
            builder.AddAttribute(147, "Value", SelectedSupplierID);
            builder.AddAttribute(148, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedSupplierID = value));
            builder.AddAttribute(149, "ValueExpression", (Expression<Func<string>>)(() => SelectedSupplierID));
            builder.AddAttribute(150, "ChildContent", (RenderFragment)(optionBuilder =>
            {
                // Same "ALL" sentinel for suppliers; the options carry supplier Id strings sorted
                // by SupplierName.
                optionBuilder.OpenElement(151, "option");
                optionBuilder.AddAttribute(152, "value", "ALL");
                optionBuilder.AddContent(154, Loc.Localize("S_Dropdown_All"));
                optionBuilder.CloseElement();
                foreach (var supplier in Supplier.OrderBy(x => x.SupplierName))
                {
                    optionBuilder.OpenElement(155, "option");
                    optionBuilder.AddAttribute(156, "value", supplier.Id.ToString());
                    optionBuilder.AddContent(158, supplier.SupplierName);
                    optionBuilder.CloseElement();
                }
            }));
            builder.CloseComponent();

            builder.OpenElement(160, "button");
            builder.AddAttribute(161, "id", "RunSearchSupplier");
            builder.AddAttribute(162, "class", "btn btn-sm btn-outline-dark standardbutton float-start m-0 p-0 px-2 ms-4");
            builder.AddAttribute(163, "style", "height:23px;min-width:220px; font-size:0.8rem;");
            // Applies the selected supplier and resets the mixture selection.
            builder.AddAttribute(164, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, FilterBySupplierNew));
            builder.AddAttribute(165, "title", Loc.Localize("S_Filter_Title1"));
            builder.AddContent(167, Loc.Localize("S_Button_FilterBySupplier"));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(169, "div");
            builder.AddAttribute(170, "class", "d-flex flex-row p-1 m-0  justify-content-start");
            builder.AddMarkupContent(172, "<div class=\"d-block  ms-1\" style=\"width:60%\"></div>");
            builder.OpenElement(173, "button");
            builder.AddAttribute(174, "id", "clearSearch");
            builder.AddAttribute(175, "class", "btn btn-sm btn-outline-danger btn_outline_danger_additional standardbutton float-start m-0 p-0 px-2 ms-4");
            builder.AddAttribute(176, "style", "height:23px; font-size:0.8rem;min-width:220px;");
            // Resets both dropdown filters to "ALL" and reloads, without closing the panel.
            builder.AddAttribute(177, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowAllItems));
            builder.AddContent(179, Loc.Localize("S_Button_FilterSetBack"));
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Builds a scrollable table with a sticky header. The body is a Virtualize component that
        /// renders only the visible rows and fetches them page by page through LoadItems.
        /// </summary>
        private void BuildTable(RenderTreeBuilder builder)
        {
            builder.OpenElement(180, "div");
            builder.AddAttribute(181, "class", "justify-content-md-left p-0 m-0");
            builder.AddAttribute(182, "style", "flex-grow:1; overflow-y:auto; min-height:320px;");

            builder.OpenElement(184, "div");
            builder.AddAttribute(185, "class", "col col-12 m-0 me-1 p-0");
            builder.AddAttribute(186, "style", "width:99%;");

            builder.OpenElement(188, "table");
            builder.AddAttribute(189, "id", "tableSubstances");
            builder.AddAttribute(190, "class", "table table-sm");
            builder.AddAttribute(191, "style", "background-color:#FAFDFC; width:98%;");

            builder.OpenElement(193, "caption");
            builder.AddAttribute(194, "class", "visually-hidden");
            builder.AddAttribute(195, "style", "caption-side: top;");
            builder.AddContent(197, Loc.Localize("S_ListCaption"));
            builder.CloseElement();

            builder.OpenElement(199, "thead");
            builder.AddAttribute(200, "class", "bg-zenterix-hellgrau");
            // The sticky header at top -1px stays visible while the surrounding div scrolls.
            builder.AddAttribute(201, "style", "position: sticky;top: -1px;");
            builder.OpenElement(203, "tr");
            builder.OpenElement(205, "th");
            builder.AddAttribute(206, "scope", "col");
            builder.AddAttribute(207, "style", "width:65%;");
            builder.AddContent(209, Loc.Localize("S_TableHeaderSubstance"));
            builder.CloseElement();
            builder.OpenElement(211, "th");
            builder.AddAttribute(212, "scope", "col");
            builder.AddAttribute(213, "style", "width:15%;");
            builder.AddContent(215, Loc.Localize("S_TableHeaderCAS"));
            builder.CloseElement();
            builder.OpenElement(217, "th");
            builder.AddAttribute(218, "scope", "col");
            builder.AddAttribute(219, "style", "width:15%;");
            builder.AddContent(221, Loc.Localize("S_TableHeaderEC"));
            builder.CloseElement();
            builder.AddMarkupContent(223, "<th scope=\"col\" style=\"width:4%;\"><span class=\"visually-hidden\">Schalter für Anzeige der Details</span></th>");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(225, "tbody");
            // SpacerElement "tr" keeps the placeholder rows valid inside tbody. OverscanCount 105
            // renders and requests that many extra rows beyond the viewport, so each LoadItems
            // call asks for a larger slice.
            builder.OpenComponent<Virtualize<SubstanceViewModel>>(227);
            builder.AddAttribute(228, "ItemsProvider", new ItemsProviderDelegate<SubstanceViewModel>(LoadItems));
            builder.AddAttribute(229, "SpacerElement", "tr");
            builder.AddAttribute(230, "OverscanCount", 105);
            // Each item Virtualize hands over is rendered by BuildRow.
            builder.AddAttribute(231, "ChildContent", (RenderFragment<SubstanceViewModel>)(substance => rowBuilder => BuildRow(rowBuilder, substance)));
            // Stores the Virtualize instance so the filter handlers can call RefreshDataAsync on
            // it.
            builder.AddComponentReferenceCapture(269, value => _virtualize = (Virtualize<SubstanceViewModel>)value);
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders one row with name, CAS and EC, plus an edit link. Both the row click and the
        /// link lead to the update page for this Id.
        /// </summary>
        private void BuildRow(RenderTreeBuilder builder, SubstanceViewModel substance)
        {
            // A null item renders nothing, not even an empty row.
            if (substance == null)
                return;

            string link = "/substance/update/" + substance.Id.ToString();

            builder.OpenElement(232, "tr");
            // Clicking anywhere on the row navigates first and then focuses the
            // LinkSubstanceUpdate element on the target page.
            builder.AddAttribute(233, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => NavigateAndSetFocus(link, "LinkSubstanceUpdate")));
            // The row whose Id matches CurrentRowId is bold with a yellow background; every other
            // row gets a fixed 24px height.
            builder.AddAttribute(234, "style", substance.Id.ToString() == CurrentRowId ? "background-color:lightyellow;--bs-table-bg:lightyellow;font-weight:bold;" : "height:24px;");

            builder.OpenElement(236, "td");
            builder.OpenElement(238, "span");
            // This span's id is the substance Id, and the edit link's aria-describedby points to
            // it, so assistive tools read the name together with the link.
            builder.AddAttribute(239, "id", (object)substance.Id);
            builder.AddContent(241, substance.SubstanceName);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(243, "td");
            builder.AddContent(245, substance.CAS);
            builder.CloseElement();

            builder.OpenElement(247, "td");
            builder.AddContent(249, substance.EC);
            builder.CloseElement();

            builder.OpenElement(251, "td");
            builder.OpenElement(253, "div");
            builder.OpenComponent<NavLink>(255);
            builder.AddAttribute(256, "class", "px-2");
            builder.AddAttribute(257, "href", link);
            builder.AddAttribute(258, "title", Loc.Localize("S_TableButtonEdit"));
            builder.AddAttribute(259, "alt", Loc.Localize("S_TableButtonEdit"));
            // Because the callback is bound to this component, the component re-renders after the
            // handler runs, which moves the highlight to the focused row.
            builder.AddAttribute(260, "onfocus", EventCallback.Factory.Create<FocusEventArgs>(this, (FocusEventArgs e) => SetCurrentRow(substance.Id.ToString())));
            // The NavLink's href performs the navigation; this handler then moves focus to
            // h1Update on the new page.
            builder.AddAttribute(261, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => NavigateAction("h1Update")));
            builder.AddAttribute(262, "aria-describedby", (object)substance.Id);
            builder.AddAttribute(263, "ChildContent", (RenderFragment)(linkBuilder =>
            {
                linkBuilder.OpenElement(264, "span");
                linkBuilder.AddAttribute(265, "class", "visually-hidden");
                linkBuilder.AddContent(267, Loc.Localize("S_ShowDetails"));
                linkBuilder.CloseElement();
                linkBuilder.AddMarkupContent(268, "<span aria-hidden=\"true\" class=\"oi oi-arrow-circle-right fg-zenterix-dunkelblau\"></span>");
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Waits 300 ms so the target page has time to render, then asks the JS function
        /// setFocusToElement to focus the element with the given id.
        /// </summary>
        private async Task NavigateAction(string target)
        {
            await Task.Delay(300);
            await JsRuntime.InvokeVoidAsync("setFocusToElement", target);
        }

        private async Task NavigateAndSetFocus(string target, string fokusTarget)
        {
            // forceLoad false keeps the navigation inside client-side routing instead of reloading
            // the page.
            Nav.NavigateTo(target, false);
            await NavigateAction(fokusTarget);
        }

        /// <summary>
        /// Case-insensitive substring test over name, CAS and EC; an empty filter matches
        /// everything. For example, Filter "acet" matches the name "Acetone", and the check stops
        /// at the first field that matches.
        /// </summary>
        public bool IsVisible(SubstanceViewModel svm)
        {


            //Wenn gar kein Filter vorhanden dann gibt es alle entsprechenden Datensätze
            if (string.IsNullOrEmpty(Filter))
                return true;

            //prüfen ob jeder Filterung läuft, und dann nur die Datensätze auswählen
            if (svm.SubstanceName.Contains(Filter, StringComparison.InvariantCultureIgnoreCase))
                return true;

            if (svm.CAS.Contains(Filter, StringComparison.InvariantCultureIgnoreCase))
                return true;

            if (svm.EC.Contains(Filter, StringComparison.InvariantCultureIgnoreCase))
                return true;

            return false;
        }
        /// <summary>
        /// Reloads through Virtualize only when the table exists.
        /// </summary>
        private async Task SearchByInput()
        {
            if(_virtualize != null)
               await _virtualize.RefreshDataAsync();
        }
        private bool IsInputDisabled = false;
        /// <summary>
        /// Copies the typed text into Filter and reloads. Refreshing runs LoadItems, which updates
        /// NumberOfSubstances before the count goes into the announcement.
        /// </summary>
        private async Task HandleInput(ChangeEventArgs e)
        {
            //Handle input changes for search field   
            if (e != null && e.Value != null)
            {
                Filter = e.Value?.ToString() ?? string.Empty;
            }


            await _virtualize.RefreshDataAsync();

            LiveRegionMessage = String.Format(Loc.Localize("S_SearchMessagePart"), NumberOfSubstances);
            // The component re-renders when this handler's task completes, so the updated message
            // reaches the live region after this delay.
            await Task.Delay(400);
        }

        /// <summary>
        /// Flips the panel state first, so the branch below sees the new state.
        /// </summary>
        private async Task ToggleFilter()
        {
            ShowMoreFilter = !ShowMoreFilter;
            if(!ShowMoreFilter)
                await StopFilter();
            else
                await ClearFilter();

        }
        /// <summary>
        /// Handler for the panel's reset button; it resets and reloads exactly like closing the
        /// panel.
        /// </summary>
        private async Task ShowAllItems()
        {
            await StopFilter();
        }
        /// <summary>
        /// Only the dropdown filters are reset. Filter is not touched here, but it is empty
        /// whenever the panel is open, because opening the panel cleared it.
        /// </summary>
        private async Task StopFilter()
        {
            SelectedSupplierID = "ALL";
            SelectedMixtureID = "ALL";
            await _virtualize.RefreshDataAsync();
        }

        /// <summary>
        /// Leaves the list unchanged when "ALL" is selected. Otherwise it clears the mixture
        /// selection, since LoadItems gives the mixture filter priority, then reloads and announces
        /// the supplier name and the new count.
        /// </summary>
        private async Task FilterBySupplierNew()
        {
            if (SelectedSupplierID == "ALL")
                return;

            SelectedMixtureID = "ALL";
            await _virtualize.RefreshDataAsync();
            // Matches by Id string, the same form the dropdown options use as their values.
            SupplierViewModel supplier = Supplier.Where(x=> x.Id.ToString()==SelectedSupplierID).FirstOrDefault() ;
            LiveRegionMessage = String.Format(Loc.Localize("S_LiveMessage_FilteredBySupplier"), supplier.SupplierName) + String.Format(Loc.Localize("S_SearchMessagePart"), NumberOfSubstances);
        }

        /// <summary>
        /// Mirror of FilterBySupplierNew: it clears the supplier selection, reloads through the
        /// mixture branch of LoadItems, and announces the mixture name and the count.
        /// </summary>
        private async Task FilterByMixtureNew()
        {
            if (SelectedMixtureID == "ALL")
                return;

            SelectedSupplierID = "ALL";
            await _virtualize.RefreshDataAsync();
            MixtureViewModel mixture = Mixtures.Where(x => x.Id.ToString() == SelectedMixtureID).FirstOrDefault();
            LiveRegionMessage = String.Format(Loc.Localize("S_LiveMessage_FilteredByMixture"), mixture.MixtureName) + String.Format(Loc.Localize("S_SearchMessagePart"), NumberOfSubstances);
        }

        /// <summary>
        /// Empties the search text and reloads. StateHasChanged renders the empty value back into
        /// the input, and the announcement follows afterwards.
        /// </summary>
        private async Task ClearFilter()
        {
            Filter = "";
            await _virtualize.RefreshDataAsync();
            StateHasChanged();

            LiveRegionMessage = Loc.Localize("S_LiveMessage_FilterCleared");
        }

        /// <summary>
        /// Stores the Id string that BuildRow compares for highlighting.
        /// </summary>
        private void SetCurrentRow(string id)
        {
            CurrentRowId = id;
        }

        /// <summary>
        /// Asks for confirmation with the browser confirm dialog and deletes only on yes. InitData
        /// runs in both cases, reloading lists and counts and resetting both dropdowns to "ALL".
        /// </summary>
        private async Task RemoveRow(SubstanceViewModel subs)
        {
            var confirmed = await JsRuntime.InvokeAsync<bool>("confirm", Loc.Localize("S_Delete_Confirm"));

            if (confirmed)
            {
                await DataService.substanceDelete(subs);
            }
            await InitData();
        }

        /// <summary>
        /// Data source for Virtualize. Priority is mixture, then supplier, then user paging with
        /// optional text. Each branch writes the total into NumberOfSubstances, and Virtualize uses
        /// the returned total to size the scroll area.
        /// </summary>
        private async ValueTask<ItemsProviderResult<SubstanceViewModel>> LoadItems(ItemsProviderRequest request)
        {
            int resultcount = 0;
            List<SubstanceViewModel>? items = null;

            // The mixture branch loads the full list on every request and slices it locally. For
            // example, StartIndex 40 and Count 20 give Skip(40).Take(20), with the list length
            // reported as the total.
            if (SelectedMixtureID != null && SelectedMixtureID != "ALL")
            {
                //In diesem Fall wird alles komplett geholt!!
                substances = await DataService.substanceIndexByMixture(SelectedMixtureID);
                resultcount = substances.Count();
                NumberOfSubstances = resultcount;

                return new ItemsProviderResult<SubstanceViewModel>(substances.Skip(request.StartIndex).Take(request.Count), substances.Count());
            }

            // The supplier query is paged by the data service, which returns one slice plus the
            // overall totalcount.
            if (SelectedSupplierID != null && SelectedSupplierID != "ALL")
            {
                var result = await DataService.substanceIndexBySupplierPaging(SelectedSupplierID, request.StartIndex, request.Count);
                items = result.items;
                resultcount = result.totalcount;
                NumberOfSubstances = resultcount;
                return new ItemsProviderResult<SubstanceViewModel>(items, resultcount);
            }


            // Whitespace-only text counts as no filter, so null is passed; otherwise the text goes
            // to the paged query.
            if (string.IsNullOrWhiteSpace(Filter))
            {
                var result = await DataService.substanceIndexByUserPaging(request.StartIndex, request.Count,null);
                items = result.items; 
                resultcount = result.totalcount;
            }
            else
            {
                var result = await DataService.substanceIndexByUserPaging(request.StartIndex, request.Count, Filter);
                items = result.items;
                resultcount = result.totalcount;
            }
            NumberOfSubstances = resultcount;
            return new ItemsProviderResult<SubstanceViewModel>(items, resultcount);

        }

        /// <summary>
        /// Counts the render passes used to limit load attempts.
        /// </summary>
        private int rendercount = 0;
        /// <summary>
        /// Retries the initial load after each render until it succeeds or the fourth pass is
        /// reached. Success sets the counter to 100, which skips the block from then on; the
        /// counter only grows, so later renders skip it as well.
        /// </summary>
        protected async override Task OnAfterRenderAsync(bool firstRender)
        {
            //https://learn.microsoft.com/en-us/aspnet/core/blazor/components/lifecycle?view=aspnetcore-7.0

            if (firstRender)
            {
                rendercount = 0;
            }
            rendercount++;

            if (rendercount < 5)
            {
                Logger.LogTrace($"Render {rendercount}");
                // Cleared before each attempt, so a retry that succeeds removes the alert from an
                // earlier failure.
                Error = false;

                // Without a user id, no load is attempted and the pass only re-renders, giving the
                // account a later pass to provide the id.
                if (accountService.UserId != Guid.Empty)
                    try
                    {
                        await InitData();
                        rendercount = 100;
                    }
                    catch (Exception e)
                    {
                        Error = true;
                        ErrorMessage = e.Message;
                    }

                // This re-render triggers the next OnAfterRenderAsync call, so it drives the
                // retries and also shows either the loaded page or the alert.
                StateHasChanged();
            }
        }

        /// <summary>
        /// Loads both dropdown lists, then the unfiltered count (null filter), and copies that
        /// count into InitialNumberOfSubstances. Setting NumberOfSubstances ends the loading state,
        /// and both dropdowns start at "ALL" before the table renders.
        /// </summary>
        private async Task InitData()
        {
            Mixtures = await DataService.mixtureIndex();
            Supplier = await DataService.supplierIndex();

            var count = await DataService.substanceIndexByUserPagingCount(null);
            NumberOfSubstances = count;
            InitialNumberOfSubstances = NumberOfSubstances;

            SelectedMixtureID = "ALL";
            SelectedSupplierID = "ALL";
        }

    }
}
