/*
 * Lists the current user's mixtures on the /mixture page, with a text filter, a button to create a
 * mixture, a link to the comparison page and per-row links to each mixture's edit page. The render
 * tree is built by hand: BuildRenderTree draws the title, error, loading state and live region,
 * and calls RenderHeader, RenderSearch, RenderTable and RenderRow for the rest. The list is
 * fetched in OnAfterRenderAsync, which keeps re-rendering to retry until the fetch succeeds or the
 * attempts run out. Filter, CurrentRowId and LiveRegionMessage are shared between the event
 * handlers and the render methods, so an event changes them and the next render reflects them.
 */
using Blazored.LocalStorage;
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using ChemSelectUI.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace ChemSelectUI.Pages
{
    [Route("/mixture")]
    public class Mixture : ComponentBase
    {

        #region parameters

        /// <summary>
        /// Used only for the trace line written on each load attempt in OnAfterRenderAsync.
        /// </summary>
        [Inject]
        private ILogger<Supplier> Logger { get; set; }

        /// <summary>
        /// Its UserId must be non-empty before OnAfterRenderAsync asks DataService for the list.
        /// </summary>
        [Inject]
        private AccountService accountService { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; } = default!;
        [Inject]
        private NavigationManager Nav { get; set; }
        [Inject]
        private IDataService DataService { get; set; }
        [Inject]
        private LocService Loc { get; set; }

        /// <summary>
        /// Cleared at the start of every load attempt and set again only when the fetch throws.
        /// </summary>
        private bool Error;
        private string ErrorMessage = string.Empty;
        /// <summary>
        /// Text of the aria-live region; HandleInput and ClearFilter overwrite it so screen readers
        /// announce filter results.
        /// </summary>
        private string LiveRegionMessage = string.Empty;
        /// <summary>
        /// Compared with each mixture's Id as a string to pick the highlighted row; the start value
        /// "1" highlights a mixture whose Id prints as 1 before any row has taken focus.
        /// </summary>
        private string CurrentRowId { set; get; } = "1";
        /// <summary>
        /// An empty value makes IsVisible accept every mixture.
        /// </summary>
        private string Filter = string.Empty;
        /// <summary>
        /// Stays null until a fetch succeeds; null makes BuildRenderTree show only the loading text
        /// or the error.
        /// </summary>
        private List<MixtureViewModel> mixtures;
        /// <summary>
        /// Counts OnAfterRenderAsync calls: values below 5 start a load attempt, and a successful
        /// load jumps it to 100 so no attempt follows.
        /// </summary>
        private int rendercount;

        /// <summary>
        /// Added as an attribute to every element so CSS-isolated selectors scoped to this value
        /// match; it must equal the scope attribute in the page's stylesheet.
        /// </summary>
        private const string CssScope = "b-9a1v1f8oho";

        #endregion

        #region markup

        /// <summary>
        /// Sequence numbers are constant per call site, so Blazor's diff can match elements between
        /// renders; the helpers use 15 to 148, and the live region below continues at 149, so new
        /// elements need unused numbers.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, Loc.Localize("M_PageTitle"))));
            builder.CloseComponent();

            if (Error)
            {
                builder.AddMarkupContent(3, $"<br {CssScope}>\n    ");
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "alert alert-danger");
                builder.AddAttribute(6, CssScope);
                builder.AddContent(7, "Failed to connect (");
                builder.AddContent(8, ErrorMessage);
                builder.AddContent(9, ").");
                builder.CloseElement();
            }

            // Returns early while nothing is loaded, so neither the list nor the live region is
            // rendered; the loading text is hidden when an error is already shown.
            if (mixtures == null)
            {
                if (!Error)
                    builder.AddMarkupContent(10, $"<p {CssScope}><em {CssScope}>Loading...</em></p>");
                return;
            }

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "mx-1 mt-1 px-1");
            builder.AddAttribute(13, "style", "font-size:0.8em; flex-grow:1; display:flex; flex-direction:column; min-height:0; overflow-x:hidden;");
            builder.AddAttribute(14, CssScope);
            RenderHeader(builder);
            // With an empty list no table is drawn; RenderHeader shows a hint to add the first
            // mixture instead.
            if (mixtures.Count > 0)
                RenderTable(builder);
            builder.CloseElement();

            // Rendered after the list so it exists whenever mixtures is loaded; its text changes
            // as LiveRegionMessage is updated by the filter handlers.
            builder.AddMarkupContent(149, "\n    ");
            builder.OpenElement(150, "div");
            builder.AddAttribute(151, "id", "liveRegion");
            builder.AddAttribute(152, "class", "visually-hidden");
            builder.AddAttribute(153, "aria-live", "polite");
            builder.AddAttribute(154, CssScope);
            builder.AddContent(155, LiveRegionMessage);
            builder.CloseElement();
        }

        /// <summary>
        /// Draws the title bar and a toolbar with the always-present "new" link; the comparison
        /// link and the search box appear only when at least one mixture exists. The elements
        /// opened here, including those RenderSearch adds inside the toolbar column, are all closed
        /// before returning, so BuildRenderTree can close its own container next.
        /// </summary>
        private void RenderHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "row justify-content-md-left mb-1 px-2");
            builder.AddAttribute(17, CssScope);

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "col col-12  rounded bg-zenterix-dunkelblau text-white");
            builder.AddAttribute(20, CssScope);
            builder.OpenElement(21, "h1");
            builder.AddAttribute(22, "class", "h5 m-1");
            builder.AddAttribute(23, CssScope);
            builder.AddContent(24, Loc.Localize("M_Header"));
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(25, "\n            ");
            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "col col-12");
            builder.AddAttribute(28, CssScope);

            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "col col-12 px-0 d-flex flex-column justify-content-between");
            builder.AddAttribute(31, CssScope);

            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "w-100 d-flex justify-content-end");
            builder.AddAttribute(34, CssScope);
            builder.OpenComponent<NavLink>(35);
            builder.AddComponentParameter(36, "class", "btn btn-sm btn-outline-danger btn_outline_danger_additional standardbutton m-1 me-2 fw-bold");
            builder.AddComponentParameter(37, "style", "float:left; min-width:140px;");
            builder.AddComponentParameter(38, "href", "/mixture/create");
            builder.AddAttribute(39, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(40, "span");
                content.AddAttribute(41, CssScope);
                content.AddContent(42, Loc.Localize("M_ButtonNew"));
                content.CloseElement();
            }));
            builder.CloseComponent();
            // Comparing needs existing mixtures, so the link is left out for an empty list.
            if (mixtures.Count > 0)
            {
                builder.OpenComponent<CustomNavLink>(43);
                builder.AddComponentParameter(44, "NavLinkId", "NavLinkComparison");
                builder.AddComponentParameter(45, "CaptionString", Loc.Localize("M_ButtonComparison"));
                builder.AddComponentParameter(46, "Href", "/mixture/selectcomparison");
                builder.AddComponentParameter(47, "AdditionalClass", "btn-outline-dark standardbutton");
                builder.AddComponentParameter(48, "AdditionalStyle", "float:right;");
                builder.CloseComponent();
            }
            builder.CloseElement();

            if (mixtures.Count > 0)
                RenderSearch(builder);
            builder.CloseElement();

            if (mixtures.Count == 0)
            {
                builder.OpenElement(72, "div");
                builder.AddAttribute(73, "class", "m-1 rounded rounded-2 p-3 fw-bold fg-zenterix-dunkelgrau");
                builder.AddAttribute(74, "style", "background-color: antiquewhite;");
                builder.AddAttribute(75, CssScope);
                builder.AddContent(76, Loc.Localize("M_Info_AddFirstMixture"));
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Rendered inside the toolbar column opened by RenderHeader and must close every element
        /// it opens.
        /// </summary>
        private void RenderSearch(RenderTreeBuilder builder)
        {
            builder.OpenElement(49, "div");
            builder.AddAttribute(50, "role", "search");
            builder.AddAttribute(51, "class", "mt-1 border border-1 border-secondary rounded rounded-1 px-2 mx-1");
            builder.AddAttribute(52, CssScope);
            builder.AddMarkupContent(53, $"<span class=\"oi oi-magnifying-glass magnifier fg-zenterix-dunkelgrau mt-1\" aria-hidden=\"true\" {CssScope}></span>\n                            ");

            builder.OpenElement(54, "input");
            builder.AddAttribute(55, "class", "form-control form-control-sm  m-1 me-1 placeholder-custom");
            builder.AddAttribute(56, "aria-label", Loc.Localize("S_SearchCaption"));
            // Runs on every keystroke, so Filter and the announced count follow the typing; the
            // onchange binder below only writes the final value when the field loses focus.
            builder.AddAttribute(57, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, new Func<ChangeEventArgs, Task>(HandleInput)));
            builder.AddAttribute(58, "Placeholder", Loc.Localize("S_SearchCaption"));
            builder.AddAttribute(59, "style", "width:300px;float:left;");
            builder.AddAttribute(60, "value", BindConverter.FormatValue(Filter));
            builder.AddAttribute(61, "onchange", EventCallback.Factory.CreateBinder(this, value => Filter = value, Filter));
            // Marks "value" as an attribute the browser changes by itself, so the renderer keeps
            // the field in step with Filter, as @bind-generated code does.
            builder.SetUpdatesAttributeName("value");
            builder.AddAttribute(62, CssScope);
            builder.CloseElement();

            builder.AddMarkupContent(63, "\n                            ");
            builder.OpenElement(64, "button");
            builder.AddAttribute(65, "id", "clearSearch");
            builder.AddAttribute(66, "class", "btn btn-sm oi oi-x float-start mx-1 mt-1 p-0 py-1 bg-light fg-zenterix-dunkelgrau");
            builder.AddAttribute(67, "title", Loc.Localize("S_SearchClear"));
            builder.AddAttribute(68, "aria-label", Loc.Localize("S_SearchClear"));
            builder.AddAttribute(69, "style", "height:29px;");
            // Empties the filter and announces it; see ClearFilter.
            builder.AddAttribute(70, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearFilter));
            builder.AddAttribute(71, CssScope);
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Builds a scrolling table with a sticky header; rows are emitted only for mixtures
        /// IsVisible accepts, so filtering needs just a re-render, not a new fetch.
        /// </summary>
        private void RenderTable(RenderTreeBuilder builder)
        {
            builder.OpenElement(77, "div");
            builder.AddAttribute(78, "class", "justify-content-md-left p-0 m-0");
            builder.AddAttribute(79, "style", "flex-grow:1; overflow-y:auto; min-height:320px;");
            builder.AddAttribute(80, CssScope);

            builder.OpenElement(81, "div");
            builder.AddAttribute(82, "class", "col col-12 m-0 me-1 p-0");
            builder.AddAttribute(83, "style", "width:99%;");
            builder.AddAttribute(84, CssScope);

            builder.OpenElement(85, "table");
            builder.AddAttribute(86, "class", "table table-sm p-0 mx-0");
            builder.AddAttribute(87, "style", "background-color:#FAFDFC; width:98%;");
            builder.AddAttribute(88, CssScope);

            builder.OpenElement(89, "caption");
            builder.AddAttribute(90, "class", "visually-hidden");
            builder.AddAttribute(91, "style", "caption-side: top;");
            builder.AddAttribute(92, CssScope);
            builder.AddContent(93, Loc.Localize("M_ListCaption"));
            builder.CloseElement();

            builder.AddMarkupContent(94, "\n                        ");
            builder.OpenElement(95, "thead");
            builder.AddAttribute(96, "class", "bg-zenterix-hellgrau");
            builder.AddAttribute(97, "style", "position: sticky;top: -1px;");
            builder.AddAttribute(98, CssScope);
            builder.OpenElement(99, "tr");
            builder.AddAttribute(100, CssScope);
            builder.OpenElement(101, "th");
            builder.AddAttribute(102, "scope", "col");
            builder.AddAttribute(103, "style", "width:65%;");
            builder.AddAttribute(104, CssScope);
            builder.AddContent(105, Loc.Localize("M_HeaderForName"));
            builder.CloseElement();
            builder.AddMarkupContent(106, "\n                                ");
            builder.OpenElement(107, "th");
            builder.AddAttribute(108, "scope", "col");
            builder.AddAttribute(109, "style", "width:30%;");
            builder.AddAttribute(110, CssScope);
            builder.AddContent(111, Loc.Localize("M_HeaderForInternalName"));
            builder.CloseElement();
            builder.AddMarkupContent(112, "\n\n                                ");
            // The third column holds the details link; its header carries only visually hidden
            // text for screen readers.
            builder.AddMarkupContent(113, $"<th scope=\"col\" style=\"width:4%;\" {CssScope}><span class=\"visually-hidden\" {CssScope}>Schalter für Anzeige der Details</span></th>");
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(114, "\n                        ");
            builder.OpenElement(115, "tbody");
            builder.AddAttribute(116, CssScope);
            foreach (MixtureViewModel mixture in mixtures)
            {
                if (IsVisible(mixture))
                    RenderRow(builder, mixture);
            }
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Emits one table row whose click and whose details link both lead to the mixture's edit
        /// page.
        /// </summary>
        private void RenderRow(RenderTreeBuilder builder, MixtureViewModel mixture)
        {
            // For a mixture whose Id prints as 42 this gives "/Mixture/Update/42".
            string link = "/Mixture/Update/" + mixture.Id.ToString();

            builder.OpenElement(117, "tr");
            // A click anywhere on the row navigates and then moves focus to the element with id
            // "LinkMixtureUpdate".
            builder.AddAttribute(118, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => NavigateAndSetFocus(link, "LinkMixtureUpdate")));
            builder.AddAttribute(119, "style", mixture.Id.ToString() == CurrentRowId ? "background-color:lightyellow;--bs-table-bg: lightyellow;font-weight:bold;" : "");
            builder.AddAttribute(120, CssScope);

            builder.OpenElement(121, "td");
            builder.AddAttribute(122, CssScope);
            builder.OpenElement(123, "span");
            // The span's id is the mixture Id, which the details link below references through
            // aria-describedby, so the link is described by the mixture name.
            builder.AddAttribute(124, "id", (object)mixture.Id);
            builder.AddAttribute(125, CssScope);
            builder.AddContent(126, mixture.MixtureName);
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(127, "\n                                    ");
            builder.OpenElement(128, "td");
            builder.AddAttribute(129, CssScope);
            builder.AddContent(130, mixture.ArticleNumber);
            builder.CloseElement();

            builder.AddMarkupContent(131, "\n                                    ");
            builder.OpenElement(132, "td");
            builder.AddAttribute(133, CssScope);
            builder.OpenElement(134, "div");
            builder.AddAttribute(135, CssScope);
            builder.OpenComponent<NavLink>(136);
            builder.AddComponentParameter(137, "class", "px-2");
            builder.AddComponentParameter(138, "href", link);
            builder.AddComponentParameter(139, "title", Loc.Localize("M_ButtonEdit"));
            builder.AddComponentParameter(140, "alt", Loc.Localize("M_ButtonEdit"));
            // Focusing the link records this row as current; the callback's receiver is this page,
            // so Blazor re-renders it afterwards and the highlight moves.
            builder.AddComponentParameter(141, "onfocus", EventCallback.Factory.Create<FocusEventArgs>(this, e => SetCurrentRow(mixture.Id.ToString())));
            builder.AddComponentParameter(142, "aria-describedby", (object)mixture.Id);
            builder.AddAttribute(143, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(144, "span");
                content.AddAttribute(145, "class", "visually-hidden");
                content.AddAttribute(146, CssScope);
                content.AddContent(147, Loc.Localize("M_ButtonDetails"));
                content.CloseElement();
                content.AddMarkupContent(148, $"\n                                                <span aria-hidden=\"true\" class=\"oi oi-arrow-circle-right fg-zenterix-dunkelblau\" {CssScope}></span>");
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        #endregion

        #region rendering

        /// <summary>
        /// Waits 300 ms before calling the JavaScript function setFocusToElement with the element
        /// id, which gives the page reached by navigation time to render that element.
        /// </summary>
        private async Task NavigateAction(string target )
        {
            await Task.Delay(300);
            await JsRuntime.InvokeVoidAsync("setFocusToElement", target);
        }
        /// <summary>
        /// Navigation is started first and focus is set only after NavigateAction's delay.
        /// </summary>
        private async Task NavigateAndSetFocus(string target,string fokusTarget)
        {
            Nav.NavigateTo(target);
            await NavigateAction(fokusTarget);            
        }
        /// <summary>
        /// Matches the filter case-insensitively against the name first, then the article number.
        /// Example: with Filter "12", a mixture named "Ethanol" with article number "A-1234" fails
        /// the name test and passes the article test. A null article number ends the check with
        /// false once the name has failed.
        /// </summary>
        public bool IsVisible(MixtureViewModel mvm)
        {
            if (string.IsNullOrEmpty(Filter))
                return true;

            if (mvm.MixtureName.Contains(Filter, StringComparison.InvariantCultureIgnoreCase))
                return true;
            if (mvm.ArticleNumber == null)
                return false;
            if (mvm.ArticleNumber.Contains(Filter, StringComparison.InvariantCultureIgnoreCase))
                return true;

            return false;
        }

        /// <summary>
        /// Takes the typed text into Filter, counts the mixtures IsVisible accepts and formats that
        /// count into the localized search message. Example: 3 of 10 mixtures match, so "3" fills
        /// the message's placeholder. The page re-renders after the callback, which applies the
        /// filter to the table.
        /// </summary>
        private async Task HandleInput(ChangeEventArgs? e)
        {
            if (e != null && e.Value != null)
            {
                Filter = e.Value?.ToString() ?? string.Empty;
            }
            string sAnz = mixtures.Count(x => IsVisible(x)).ToString();
            LiveRegionMessage = string.Format(Loc.Localize("M_SearchMessagePart"), sAnz);
            // The one-millisecond await makes the method yield once before it completes.
            await Task.Delay(1);
        }
        /// <summary>
        /// The message set after StateHasChanged still reaches the page, because the event callback
        /// triggers another render once the handler returns.
        /// </summary>
        private void ClearFilter()
        {
            Filter = "";
            this.StateHasChanged();
            LiveRegionMessage = Loc.Localize("S_LiveMessage_FilterCleared");
        }

        /// <summary>
        /// Runs from the details link's focus event; the re-render that follows the callback shows
        /// the new highlight.
        /// </summary>
        private void SetCurrentRow(string id)
        {
            CurrentRowId = id;
        }
        /// <summary>
        /// Loads the list after rendering, and on any failure or missing user simply triggers
        /// another render to try again. Trace: render 1 sets the count to 1 and tries;
        /// StateHasChanged causes render 2, which tries again, and so on; at count 5 the attempts
        /// stop. So at most four fetches happen. If UserId stays empty, all four attempts skip the
        /// fetch and "Loading..." remains. A successful fetch sets the count to 100, so later
        /// renders only increment it and never fetch again.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                rendercount = 0;
            }
            rendercount++;
            if (rendercount < 5)
            {
                Logger.LogTrace($"Render {rendercount}", []);

                // Reset before each attempt so a previous failure is not shown after a success.
                Error = false;
                Guid userId = accountService.UserId;
                if (userId != Guid.Empty)
                {
                    try
                    {
                        mixtures = await DataService.mixtureIndex();
                        rendercount = 100; // Set to a high value to stop further rendering attempts
                    }
                    catch (Exception ex)
                    {
                        Error = true;
                        ErrorMessage = ex.Message;
                    }
                }
                // Called on both success and failure, which either shows the loaded list or starts
                // the next render that retries.
                this.StateHasChanged();
            }
        }
        #endregion

    }
}
