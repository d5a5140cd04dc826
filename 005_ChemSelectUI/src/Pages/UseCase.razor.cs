/*
 * Lists the current user's use-case records at /usecase and lets the user open one or create a new
 * one. The render tree is built by hand. It shows a page title and an error alert, then a loading
 * note until the list arrives. After that come a header with info texts and a create button, and a
 * scrollable table with one row per record. After each render, OnAfterRenderAsync tries to load
 * the list once a user id is known, and it forces re-renders so that at most four attempts are
 * made. Clicking a row or its link opens /usecase/update/{Id}; CreateUseCase first saves a new
 * record with default values and then opens that same address for it.
 */
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Identity;
using ChemSelectLib;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using ChemSelectLib.ViewModel;

using ChemSelectUI.Shared;

namespace ChemSelectUI.Pages
{
    [Route("/usecase")]
    public class UseCase : ComponentBase
    {
        [Inject] private ILogger<Supplier> Logger { get; set; }
        [Inject] private AccountService accountService { get; set; }
        [Inject] private NavigationManager Nav { get; set; }
        [Inject] private IDataService DataService { get; set; }
        [Inject] private LocService Loc { get; set; }

        /// <summary>
        /// Set when loading the list throws. While true, the alert is shown and the loading note is
        /// hidden. Each new load attempt clears it first.
        /// </summary>
        bool Error;
        private String ErrorMessage = String.Empty;

        /// <summary>
        /// Id string of the highlighted row, compared against each record's Guid text during
        /// rendering. SetCurrentRow changes it when a row's edit link gets focus.
        /// </summary>
        private string CurrentRowId { get; set; } = "1";

        /// <summary>
        /// Stays null until a load succeeds. While null, BuildRenderTree stops before the table.
        /// </summary>
        List<UseCaseViewModel> useCase;

        /// <summary>
        /// Counts after-render calls to limit load attempts. Setting it to 100 marks the load as
        /// done, so no further attempts are made.
        /// </summary>
        private int rendercount;


        /// <summary>
        /// Sequence numbers are fixed per source position so the renderer can match frames between
        /// renders. Inside the foreach, every row reuses the same numbers, so rows are matched by
        /// position because no key is set.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title =>
            {
                title.AddContent(2, Loc.Localize("Expo_List_PageTitle"));
            }));
            builder.CloseComponent();

            if (Error)
            {
                builder.AddMarkupContent(3, "<br>\n    ");
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "alert alert-danger");
                builder.AddContent(7, "Failed to connect (");
                builder.AddContent(8, ErrorMessage);
                builder.AddContent(9, ").");
                builder.CloseElement();
            }

            // Returning here skips the whole header and table until the list exists. If an error
            // occurred, only the alert remains, without the loading note.
            if (useCase == null)
            {
                if (!Error)
                {
                    builder.AddMarkupContent(10, "<p><em>Loading...</em></p>");
                }
                return;
            }

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "container-fluid mx-2 mt-2");
            builder.AddAttribute(13, "style", "font-size:0.8em;");

            // header row with title, info texts and the button for a new scenario
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "row justify-content-md-left");

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "col col-12 rounded bg-zenterix-dunkelgruen");
            builder.OpenElement(21, "h1");
            builder.AddAttribute(22, "class", "h5 m-1 text-white");
            builder.AddContent(24, Loc.Localize("Expo_List_Header"));
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(25, "\n            ");

            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "col col-12");
            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "d-flex flex-row justify-content-between mx-0 px-0");

            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "ms-0");
            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "d-flex flex-row m-0 mt-2 p-0");
            builder.OpenComponent<CustomInfoText>(38);
            builder.AddComponentParameter(39, "Text", Loc.Localize("Expo_List_Info"));
            builder.AddComponentParameter(40, "AdditionalClass", "mb-1");
            builder.AddComponentParameter(41, "Icon", "info");
            builder.CloseComponent();
            builder.AddMarkupContent(42, "\n                            ");
            builder.OpenElement(43, "button");
            builder.AddAttribute(44, "class", "btn btn-sm btn-outline-dark standardbutton float-start py-0 ms-2 mt-1 small fst-italic");
            builder.AddAttribute(45, "style", "width:90px; height:20px;font-size:11px;");
            builder.AddAttribute(46, "type", "button");
            // Bootstrap collapse attributes: this button shows or hides the element with id
            // collapseExample defined below, with no C# state involved.
            builder.AddAttribute(47, "data-bs-toggle", "collapse");
            builder.AddAttribute(48, "data-bs-target", "#collapseExample");
            builder.AddAttribute(49, "aria-expanded", "false");
            builder.AddAttribute(50, "aria-controls", "collapseExample");
            builder.AddContent(52, Loc.Localize("Expo_List_Button_MoreInfo"));
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(53, "\n                        ");
            builder.OpenElement(54, "div");
            builder.AddAttribute(55, "class", "collapse");
            builder.AddAttribute(56, "id", "collapseExample");
            builder.OpenComponent<CustomInfoText>(58);
            builder.AddComponentParameter(59, "Text", Loc.Localize("Expo_InfoB"));
            builder.AddComponentParameter(60, "AdditionalClass", "mb-1");
            builder.AddComponentParameter(61, "Icon", "info");
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(62, "\n                    ");

            builder.OpenElement(63, "button");
            builder.AddAttribute(64, "class", "btn btn-sm btn-outline-danger btn_outline_danger_additional standardbutton m-1 me-0");
            builder.AddAttribute(65, "style", "float:right; height:30px; min-width:200px");
            // The EventCallback targets this component, so the async CreateUseCase is awaited by
            // the renderer and the component re-renders afterwards.
            builder.AddAttribute(66, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CreateUseCase()));
            builder.AddAttribute(67, "title", Loc.Localize("Expo_List_Button_NewTooltip"));
            builder.OpenElement(69, "span");
            builder.AddContent(71, Loc.Localize("Expo_List_Button_New"));
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(72, "\n        ");

            // table of the user's scenarios
            builder.OpenElement(73, "div");
            builder.AddAttribute(74, "class", "row justify-content-md-left");
            builder.OpenElement(76, "div");
            builder.AddAttribute(77, "class", "col col-12 p-0");
            // The table area is capped relative to the viewport height, so long lists scroll
            // inside it instead of the page.
            builder.AddAttribute(78, "style", "max-height: calc(100vh - 12rem); overflow:auto;");
            builder.OpenElement(80, "table");
            builder.AddAttribute(81, "class", "table table-sm p-0 m-0");
            builder.AddAttribute(82, "style", "background-color:#FAFDFC;");

            builder.OpenElement(84, "thead");
            builder.AddAttribute(85, "class", "bg-zenterix-hellgrau");
            builder.OpenElement(87, "tr");
            builder.OpenElement(89, "th");
            builder.AddAttribute(90, "scope", "col");
            builder.AddContent(92, Loc.Localize("Expo_List_TableHeaderSzenario"));
            builder.CloseElement();
            builder.AddMarkupContent(93, "\n                            <th scope=\"col\" aria-label=\"Schalter für Anzeige der Details\"></th>");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(94, "\n                    ");

            builder.OpenElement(95, "tbody");
            // An empty list renders the header and an empty tbody with no placeholder row.
            foreach (var uc in useCase)
            {
                // The link and uc are declared inside the loop body, so each row's click and focus
                // lambdas capture that row's own values.
                var link = "/usecase/update/" + uc.Id.ToString();
                builder.OpenElement(97, "tr");
                builder.AddAttribute(98, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Nav.NavigateTo(link, forceLoad: false)));
                // Only the row whose id text equals CurrentRowId gets the bold yellow style; all
                // other rows get an empty style.
                builder.AddAttribute(99, "style", uc.Id.ToString() == CurrentRowId ? "background-color:lightyellow;font-weight:bold;" : "");

                builder.OpenElement(101, "td");
                builder.OpenElement(103, "span");
                builder.AddAttribute(104, "id", uc.Id.ToString());
                builder.AddContent(106, uc.UseCaseName);
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(107, "\n                                ");

                builder.OpenElement(108, "td");
                builder.OpenElement(110, "div");
                builder.OpenComponent<NavLink>(112);
                builder.AddComponentParameter(113, "class", "px-2");
                builder.AddComponentParameter(114, "href", link);
                builder.AddComponentParameter(115, "title", Loc.Localize("S_TableButtonEdit"));
                builder.AddComponentParameter(116, "alt", Loc.Localize("S_TableButtonEdit"));
                // Focusing the edit link, for example by tabbing, calls SetCurrentRow with this
                // row's id. Because the callback targets this component, the table re-renders and
                // the highlight moves to the focused row.
                builder.AddComponentParameter(117, "onfocus", EventCallback.Factory.Create<FocusEventArgs>(this, (FocusEventArgs e) => SetCurrentRow(uc.Id.ToString())));
                builder.AddComponentParameter(118, "aria-describedby", uc.Id.ToString());
                // The link text is hidden visually but kept for screen readers, while the arrow
                // icon is hidden from them, so the link is announced by text only.
                builder.AddAttribute(119, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenElement(120, "span");
                    content.AddAttribute(121, "class", "visually-hidden");
                    content.AddContent(123, Loc.Localize("S_ShowDetails"));
                    content.CloseElement();
                    content.AddMarkupContent(124, "\n                                            <span aria-hidden=\"true\" class=\"oi oi-arrow-circle-right fg-zenterix-dunkelblau\"></span>");
                }));
                builder.CloseComponent();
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
        /// Only updates the field; the re-render that shows the new highlight comes from the
        /// EventCallback that calls this method.
        /// </summary>
        void SetCurrentRow(string id)
        {
            CurrentRowId = id;
        }


        /// <summary>
        /// Builds a record with a new Guid, the current user's id, a "+"-prefixed localized
        /// placeholder name, false flags, zero details and fixed numeric defaults for the worker
        /// and frequency fields. It saves the record and then navigates to its edit address.
        /// </summary>
        private async Task CreateUseCase()
        {
            var newUseCase = new UseCaseViewModel
            {
                Id = Guid.NewGuid(),
                UserId = accountService.UserId,
                UseCaseName = "+" + @Loc.Localize("Expo_List_TableHeaderPlaceholder"),
                Expo_Formulation = false,
                Expo_Relevance_1_Formulation = false,
                Expo_Use = false,
                Expo_UseIntegration = false,
                Expo_Processing = false,
                Expo_Service = false,
                Expo_Waste = false,
                Expo_Relevance_21_Details = 0,
                Expo_Relevance_22_Details = 0,
                Expo_Relevance_2_IsProcessAid = true,
                Expo_Relevance_CommercialConsumer = 0,
                Expo_Worker_Laboratory = 418001,
                Expo_Worker_Formulation_ClosedProcess = 420001,
                Expo_Worker_UsageWithIntegration_ClosedProcess = 420001,
                Expo_Worker_Usage_ClosedProcess = 420001,
                Expo_Worker_Formulation_Aerosol = 424001,
                Expo_Worker_UsageWithIntegration_Aerosol = 424001,
                Expo_Worker_Usage_Aerosol = 424001,
                Expo_Worker_Formulation_Mechanical = 423001,
                Expo_Worker_UsageWithIntegration_Mechanical = 423001,
                Expo_Worker_Usage_Mechanical = 423001,
                Expo_Worker_Formulation_Manual = 421001,
                Expo_Worker_UsageWithIntegration_Manual = 421001,
                Expo_Worker_Usage_Manual = 421001,
                Expo_Worker_Formulation_Temperature = 422001,
                Expo_Worker_UsageWithIntegration_Temperature = 422001,
                Expo_Worker_Usage_Temperature = 422001,
                Expo_ConsumerFrequencyOfUsage = 407001,
                Expo_WorkerFrequencyOfUsage = 408001
        };
            // The save is awaited before navigating, so the write has finished before the edit
            // page for this Id is opened. If it throws, no navigation happens.
            await DataService.usecaseUpdate(newUseCase);
            var link = "/usecase/update/" + newUseCase.Id.ToString();
            Nav.NavigateTo(link, forceLoad: false);
        }


        /// <summary>
        /// The first render resets the counter. Each later render adds one, so renders 1 through 4
        /// attempt a load and the fifth and later ones do nothing.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                rendercount = 0;
            }
            rendercount = rendercount + 1;
            if (rendercount < 5) // limit rendering, else unnecessary error-message during login
            {
                Logger.LogTrace($"Render {rendercount}");
                Error = false;
                var userId = accountService.UserId;
                // While UserId is Guid.Empty no load is tried, but the call to StateHasChanged
                // below still triggers another render and uses up one of the four attempts.
                if (userId != Guid.Empty)
                {
                    try
                    {
                        useCase = await DataService.usecaseIndex();
                        // Jumping to 100 puts the counter past the limit, so the re-render caused
                        // by StateHasChanged below, and every later render, skips loading.
                        rendercount = 100;
                    }
                    catch (Exception e)
                    {
                        // The counter is not raised on failure, so the next forced render retries
                        // the load. After the fourth failed attempt, Error stays true and the
                        // alert remains.
                        Error = true;
                        ErrorMessage = e.Message;
                    }
                }
                // OnAfterRenderAsync does not re-render by itself. This call shows the loaded list
                // or the error, and the render it causes runs this method again. That is what
                // makes the retry loop, which ends at 100 or at the fifth render.
                this.StateHasChanged();
            }
        }

    }
}
