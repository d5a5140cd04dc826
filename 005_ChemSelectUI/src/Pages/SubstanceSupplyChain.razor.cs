/*
 * Shows a substance's supply-chain ratings as a routed Blazor page whose render tree is built by
 * hand. On initialisation the substance named by the route Id is read, then its supplier, and only
 * when a supplier comes back is the substance passed to the evaluation service's supply-chain
 * evaluation. BuildRenderTree draws the page title and then a loading note, an error alert, or an
 * EditForm whose content BuildFormContent builds. That content depends on the Substance, Supplier,
 * Message, Success and Error state the reads leave behind. Rendering only reads this state;
 * OnInitializedAsync and GetResult are what set it.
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

namespace ChemSelectUI.Pages
{
    /// <summary>
    /// The Id segment is optional; without it Id stays null, nothing is read, and the page keeps
    /// showing the loading note.
    /// </summary>
    [Route("/substance/supplychain/{Id?}")]
    public class SubstanceSupplyChain : ComponentBase
    {
        /// <summary>
        /// Added as an attribute to every element below so that stylesheet rules isolated to this
        /// component, which select on this attribute, match the generated markup.
        /// </summary>
        private const string Scope = "b-sg0kpizksd";

        [Inject] private SubstanceEvaluation SubsEvaluation { get; set; }
        [Inject] private NavigationManager Nav { get; set; }
        [Inject] private IDataService Data { get; set; }
        [Inject] private LocService Loc { get; set; }

        /// <summary>
        /// Null until the read in OnInitializedAsync returns; rendering switches from the loading
        /// or error view to the form on this value alone.
        /// </summary>
        public SubstanceViewModel Substance { get; set; }
        /// <summary>
        /// Set only by GetResult; stays null when the supplier read throws or returns nothing,
        /// which hides the supplier paragraph.
        /// </summary>
        public SupplierViewModel Supplier { get; set; }

        [Parameter] public string Id { get; set; }
        public bool Busy { get; set; } = false;

        /// <summary>
        /// Holds the exception text from a failed substance read and is shown inside both error
        /// alerts.
        /// </summary>
        string ErrorMessage = string.Empty;
        private bool Error = false;
        private bool Success = false;
		/// <summary>
		/// Non-empty only after GetResult's catch, and then shown as a warning below the rating
		/// table.
		/// </summary>
		string Message { get; set; } = string.Empty;

		EditForm editForm;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            // The title text comes from the localization service, so the browser tab follows the
            // current language.
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, Loc.Localize("SD_SupplyChain_PageTitle"))));
            builder.CloseComponent();

            // Until the substance has been read, only the page title and a loading note render. If
            // the substance read failed, Substance stays null and Error is true, so the title and
            // an error alert render, because the form content is never built in that case.
            if (Substance is null)
            {
                if (!Error)
                {
                    builder.AddMarkupContent(3, "<p " + Scope + "><em " + Scope + ">Loading...</em></p>");
                }
                else
                {
                    // Sequence numbers 211 to 216 lie outside the range used by the form, so every
                    // frame keeps its own fixed sequence number, which the renderer's diffing
                    // relies on.
                    builder.OpenElement(211, "div");
                    builder.AddAttribute(212, "class", "alert alert-danger pt-0 pb-0 mb-0");
                    builder.AddAttribute(213, Scope);
                    builder.AddContent(214, "Failed to connect or update (");
                    builder.AddContent(215, ErrorMessage);
                    builder.AddContent(216, ").");
                    builder.CloseElement();
                }
                return;
            }

            builder.OpenComponent<EditForm>(4);
            // The EditForm builds its EditContext around the substance, which the validator and
            // summary inside the form then work on.
            builder.AddComponentParameter(5, "Model", Substance);
            builder.AddComponentParameter(6, "style", "flex-basis:100%;");
            // The EditContext argument is ignored and the method group BuildFormContent itself
            // becomes the child fragment, so the form body always reads the component's fields
            // directly.
            builder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
            builder.AddComponentReferenceCapture(210, value => editForm = (EditForm)value);
            builder.CloseComponent();
        }

        private void BuildFormContent(RenderTreeBuilder b)
        {
            // Validates the Substance model's data annotations, and the ValidationSummary further
            // down lists any resulting messages.
            b.OpenComponent<DataAnnotationsValidator>(8);
            b.CloseComponent();

            b.OpenElement(10, "div");
            b.AddAttribute(11, "class", "container-fluid col col-12 m-0 pe-1 ps-0");
            b.AddAttribute(12, Scope);
            b.OpenElement(13, "div");
            b.AddAttribute(14, "class", "row m-0 p-0");
            b.AddAttribute(15, Scope);

            // The sidebar receives the substance's Id as a string, not as the raw identifier.
            b.OpenComponent<SubstanceSidebar>(16);
            b.AddComponentParameter(17, "SubstanceID", Substance.Id.ToString());
            b.CloseComponent();

            b.OpenElement(19, "div");
            b.AddAttribute(20, "class", "maincontent col col-12 col-sm-10");
            b.AddAttribute(21, Scope);

            b.OpenComponent<ValidationSummary>(22);
            b.AddComponentParameter(23, "class", "mb-0");
            b.CloseComponent();

            // The visible span is aria-hidden, so screen readers get the same localized text from
            // the visually hidden span instead.
            if (Success)
            {
                b.OpenElement(24, "div");
                b.AddAttribute(25, "class", "alert alert-success pt-0 pb-0 mb-0 d-flex");
                b.AddAttribute(26, "role", "alert");
                b.AddAttribute(27, Scope);
                b.OpenElement(28, "span");
                b.AddAttribute(29, "class", "oi oi-check mb-2");
                b.AddAttribute(30, "aria-hidden", "true");
                b.AddAttribute(31, Scope);
                b.AddContent(32, "\u00A0\u00A0");
                b.AddContent(33, Loc.Localize("SD_HH_HiddenSaveMessage"));
                b.CloseElement();
                b.OpenElement(35, "span");
                b.AddAttribute(36, "class", "visually-hidden");
                b.AddAttribute(37, Scope);
                b.AddContent(38, Loc.Localize("SD_HH_HiddenSaveMessage"));
                b.CloseElement();
                b.CloseElement();
            }

            // Repeats the outer error alert's text for the case where Error is set while a
            // substance has already been loaded.
            if (Error)
            {
                b.AddMarkupContent(39, "<br " + Scope + ">");
                b.OpenElement(40, "div");
                b.AddAttribute(41, "class", "alert alert-danger pt-0 pb-0 mb-0");
                b.AddAttribute(42, Scope);
                b.AddContent(43, "Failed to connect or update (");
                b.AddContent(44, ErrorMessage);
                b.AddContent(45, ").");
                b.CloseElement();
            }

            b.OpenElement(46, "div");
            b.AddAttribute(47, "class", "container-fluid row col col-12 px-0 ms-1 mt-1");
            b.AddAttribute(48, "style", "font-size:0.9em;");
            b.AddAttribute(49, Scope);
            b.OpenElement(50, "div");
            b.AddAttribute(51, "class", "row m-0 p-0");
            b.AddAttribute(52, Scope);

            b.OpenElement(53, "div");
            b.AddAttribute(54, "class", "row col col-12 d-flex align-items-center mx-0 ps-0 py-0 rounded bg-zenterix-dunkelflieder");
            b.AddAttribute(55, "style", "color:#303030;");
            b.AddAttribute(56, Scope);
            b.OpenElement(57, "h1");
            b.AddAttribute(58, "id", "h1SupplyChain");
            // A tabindex of -1 keeps the heading out of the tab order while still letting it
            // receive focus from script.
            b.AddAttribute(59, "tabindex", "-1");
            b.AddAttribute(60, "class", "h5 mt-1 me-auto ps-2 col col-10 text-white");
            b.AddAttribute(61, Scope);
            b.AddContent(62, Substance?.SubstanceName);
            b.CloseElement();

            // The two arrows link to the circularity page (previous) and the profile page (next)
            // of the same substance Id.
            b.OpenComponent<NavArrow>(64);
            b.AddComponentParameter(65, "id", "LinkPreviousPage");
            b.AddComponentParameter(66, "NavigationPath", $" /substance/circularity/{Substance.Id}");
            b.AddComponentParameter(67, "TitleString", Loc.Localize("ArrowTitlePrevious"));
            b.AddComponentParameter(68, "Oi_Icon", "oi-arrow-left");
            b.CloseComponent();

            b.OpenComponent<NavArrow>(70);
            b.AddComponentParameter(71, "id", "LinkNextPage");
            b.AddComponentParameter(72, "NavigationPath", $" /substance/profile/{Substance.Id}");
            b.AddComponentParameter(73, "TitleString", Loc.Localize("ArrowTitleNext"));
            b.AddComponentParameter(74, "Oi_Icon", "oi-arrow-right");
            b.CloseComponent();
            b.CloseElement();

            b.AddMarkupContent(76, "<label style=\"color:gray; font-size:xx-small; \" class=\"p-0 m-0\" hidden " + Scope + ">Calculation by average method</label>");

            b.OpenElement(77, "section");
            b.AddAttribute(78, "class", "col col-12 p-0");
            b.AddAttribute(79, "id", "sectionResult");
            b.AddAttribute(80, "aria-label", Loc.Localize("SD_SupplyChain_SectorResultAria"));
            b.AddAttribute(81, Scope);
            b.OpenElement(82, "table");
            b.AddAttribute(83, "class", "table table-sm table-light table-bordered ms-0 mt-2");
            // Marked as presentation so assistive technology reads the headings in the cells
            // instead of announcing a data table.
            b.AddAttribute(84, "role", "presentation");
            b.AddAttribute(85, Scope);

            // Overall supply chain rating
            b.OpenElement(86, "tr");
            b.AddAttribute(87, Scope);
            b.OpenElement(88, "td");
            b.AddAttribute(89, "aria-hidden", "true");
            b.AddAttribute(90, "style", "width:26px;");
            b.AddAttribute(91, Scope);
            b.OpenElement(92, "div");
            // The box's colour class and its text both come from the same overall supply-chain
            // value, so colour and number always agree.
            b.AddAttribute(93, "class", "evaluationbox " + SubsEvaluation.EvaluationColorClass(Substance.Evaluation_SupplyChain));
            b.AddAttribute(94, Scope);
            b.AddContent(95, Substance.Evaluation_SupplyChain);
            b.CloseElement();
            b.CloseElement();
            // An empty 30px cell and a 3px cell follow the overall box, while each sub-rating row
            // puts an empty cell before its box. This shifts the worker, environment and social
            // boxes one column right, beneath the overall one.
            b.AddMarkupContent(96, "<td style=\"width:30px;\" " + Scope + "></td><td aria-hidden=\"true\" style=\"width:3px;\" " + Scope + "></td>");
            b.OpenElement(97, "td");
            b.AddAttribute(98, "style", "font-weight:bold; font-size:larger;color:#303030;");
            b.AddAttribute(99, Scope);
            b.OpenElement(100, "h2");
            b.AddAttribute(101, "class", "h5 p-0 m-0 bg-transparent");
            b.AddAttribute(102, "aria-hidden", "true");
            b.AddAttribute(103, Scope);
            b.AddContent(104, Loc.Localize("General_MK_SupplyChain"));
            b.CloseElement();
            // The visible heading is aria-hidden; this hidden twin adds the rating in words from
            // EvaluationColorAsText, so screen reader users are not left with colour alone.
            b.OpenElement(106, "h2");
            b.AddAttribute(107, "class", "visually-hidden");
            b.AddAttribute(108, Scope);
            b.AddContent(109, Loc.Localize("General_MK_SupplyChain"));
            b.AddContent(110, " ");
            b.AddContent(111, SubsEvaluation.EvaluationColorAsText(Substance.Evaluation_SupplyChain));
            b.CloseElement();
            b.CloseElement();
            b.CloseElement();

            // Workers
            b.OpenElement(113, "tr");
            b.AddAttribute(114, Scope);
            // Same layout as the two rows after it: an empty indent cell, the coloured box, a
            // spacer, then the paired visible and hidden headings for one sub-rating.
            b.AddMarkupContent(115, "<td class=\"cellBorderLarge\" " + Scope + "></td>");
            b.OpenElement(116, "td");
            b.AddAttribute(117, "class", "cellBorderLarge");
            b.AddAttribute(118, "aria-hidden", "true");
            b.AddAttribute(119, Scope);
            b.OpenElement(120, "div");
            b.AddAttribute(121, "class", "evaluationbox " + SubsEvaluation.EvaluationColorClass(Substance.Evaluation_SupplyChain_Worker));
            b.AddAttribute(122, "aria-hidden", "true");
            b.AddAttribute(123, Scope);
            b.AddContent(124, Substance.Evaluation_SupplyChain_Worker);
            b.CloseElement();
            b.CloseElement();
            b.AddMarkupContent(125, "<td class=\"cellBorderLarge\" " + Scope + "></td>");
            b.OpenElement(126, "td");
            b.AddAttribute(127, "class", "cellBorderLarge");
            b.AddAttribute(128, Scope);
            b.OpenElement(129, "h3");
            b.AddAttribute(130, "class", "normal-text");
            b.AddAttribute(131, "aria-hidden", "true");
            b.AddAttribute(132, Scope);
            b.AddContent(133, Loc.Localize("General_SK_SupplyChainWorker"));
            b.CloseElement();
            b.OpenElement(135, "h3");
            b.AddAttribute(136, "class", "visually-hidden");
            b.AddAttribute(137, Scope);
            b.AddContent(138, Loc.Localize("General_SK_SupplyChainWorker"));
            b.AddContent(139, " ");
            b.AddContent(140, SubsEvaluation.EvaluationColorAsText(Substance.Evaluation_SupplyChain_Worker));
            b.CloseElement();
            b.CloseElement();
            b.CloseElement();

            // Environment
            b.OpenElement(142, "tr");
            b.AddAttribute(143, Scope);
            b.AddMarkupContent(144, "<td class=\"cellBorderLarge\" " + Scope + "></td>");
            b.OpenElement(145, "td");
            b.AddAttribute(146, "class", "cellBorderLarge");
            b.AddAttribute(147, "aria-hidden", "true");
            b.AddAttribute(148, Scope);
            b.OpenElement(149, "div");
            b.AddAttribute(150, "class", "evaluationbox " + SubsEvaluation.EvaluationColorClass(Substance.Evaluation_SupplyChain_Environment));
            b.AddAttribute(151, Scope);
            b.AddContent(152, Substance.Evaluation_SupplyChain_Environment);
            b.CloseElement();
            b.CloseElement();
            b.AddMarkupContent(153, "<td class=\"cellBorderLarge\" " + Scope + "></td>");
            b.OpenElement(154, "td");
            b.AddAttribute(155, "class", "cellBorderLarge");
            b.AddAttribute(156, Scope);
            b.OpenElement(157, "h3");
            b.AddAttribute(158, "class", "normal-text");
            b.AddAttribute(159, "aria-hidden", "true");
            b.AddAttribute(160, Scope);
            b.AddContent(161, Loc.Localize("General_SK_SupplyChainEnvironment"));
            b.CloseElement();
            b.OpenElement(163, "h3");
            b.AddAttribute(164, "class", "visually-hidden");
            b.AddAttribute(165, Scope);
            b.AddContent(166, Loc.Localize("General_SK_SupplyChainEnvironment"));
            b.AddContent(167, " ");
            b.AddContent(168, SubsEvaluation.EvaluationColorAsText(Substance.Evaluation_SupplyChain_Environment));
            b.CloseElement();
            b.CloseElement();
            b.CloseElement();

            // Social
            b.OpenElement(170, "tr");
            b.AddAttribute(171, Scope);
            b.AddMarkupContent(172, "<td class=\"cellBorderLarge\" " + Scope + "></td>");
            b.OpenElement(173, "td");
            b.AddAttribute(174, "class", "cellBorderLarge");
            b.AddAttribute(175, "aria-hidden", "true");
            b.AddAttribute(176, Scope);
            b.OpenElement(177, "div");
            b.AddAttribute(178, "class", "evaluationbox " + SubsEvaluation.EvaluationColorClass(Substance.Evaluation_SupplyChain_Social));
            b.AddAttribute(179, Scope);
            b.AddContent(180, Substance.Evaluation_SupplyChain_Social);
            b.CloseElement();
            b.CloseElement();
            b.AddMarkupContent(181, "<td class=\"cellBorderLarge\" " + Scope + "></td>");
            b.OpenElement(182, "td");
            b.AddAttribute(183, "class", "cellBorderLarge");
            b.AddAttribute(184, Scope);
            b.OpenElement(185, "h3");
            b.AddAttribute(186, "class", "normal-text");
            b.AddAttribute(187, "aria-hidden", "true");
            b.AddAttribute(188, Scope);
            b.AddContent(189, Loc.Localize("General_SK_SupplyChainSocial"));
            b.CloseElement();
            b.OpenElement(191, "h3");
            b.AddAttribute(192, "class", "visually-hidden");
            b.AddAttribute(193, Scope);
            b.AddContent(194, Loc.Localize("General_SK_SupplyChainSocial"));
            b.AddContent(195, " ");
            b.AddContent(196, SubsEvaluation.EvaluationColorAsText(Substance.Evaluation_SupplyChain_Social));
            b.CloseElement();
            b.CloseElement();
            b.CloseElement();

            // Closes the table and then its section, leaving the warning and supplier paragraph
            // inside the same row div as the table.
            b.CloseElement();
            b.CloseElement();

            // Appears only when GetResult caught an exception, shown as a warning in the page's
            // accent colour.
            if (!string.IsNullOrEmpty(Message))
            {
                b.OpenComponent<CustomInfoText>(197);
                b.AddComponentParameter(198, "Text", Message);
                b.AddComponentParameter(199, "Icon", "warning");
                b.AddComponentParameter(200, "Color", "fg-zenterix-dunkelflieder");
                b.AddComponentParameter(201, "AdditionalClass", "my-1");
                b.CloseComponent();
            }

            // Names the supplier whose data the evaluation was run against.
            if (Supplier is not null)
            {
                b.OpenElement(202, "p");
                b.AddAttribute(203, Scope);
                b.AddContent(204, Loc.Localize("SD_SupplyChain_InfoSupplier"));
                b.AddMarkupContent(205, " ");
                b.OpenElement(206, "b");
                b.AddAttribute(207, Scope);
                b.AddContent(208, Supplier.SupplierName);
                b.CloseElement();
                b.AddMarkupContent(209, ".");
                b.CloseElement();
            }

            // Closes the five remaining divs from the inside out: the inner row, the result
            // container, the main content column, the outer row and the outer container.
            b.CloseElement();
            b.CloseElement();
            b.CloseElement();
            b.CloseElement();
            b.CloseElement();
        }

		private async Task GetResult()
        {
            // Needs Substance to be non-null; when it is null the dereference below throws into
            // OnInitializedAsync's catch.
            string supplierId;
            // A missing SupplierId is replaced by Guid.Empty's string form, so supplierRead is
            // called in every case.
            supplierId = (Substance.SupplierId ?? Guid.Empty).ToString();

            try
            {
                // The awaited read lets the framework render between steps, so the result lands in
                // Supplier before the next render.
                Supplier = await Data.supplierRead(supplierId);
                if (Supplier is not null)
                {
                    // Evaluation runs only with a supplier; otherwise the substance keeps the
                    // rating values it was read with.
                    await SubsEvaluation.EvaluationSupplyChain(Substance);
                }
            }
            catch (Exception)
            {
                // This catch covers both the supplier read and the evaluation. If the read throws,
                // Supplier stays null and only the warning shows. If the evaluation throws,
                // Supplier is already set, so the supplier name and the warning show together.
                Message = Loc.Localize("SD_SupplyChain_MessageNoSupplier");
            }
        }


		/// <summary>
		/// Runs once per component instance. The framework renders the loading note while the
		/// awaits are pending and renders again when this method completes. A later change of Id on
		/// a page that stays mounted therefore does not trigger another read.
		/// </summary>
		protected override async Task OnInitializedAsync()
        {
            if (Id is not null)
            {
                try
                {
                    // Clears any earlier success state before the new read starts.
                    Success = false;
                    // If the read returns null, GetResult's first dereference throws a
                    // NullReferenceException, which the catch below turns into the error alert.
                    Substance = await Data.substanceRead(Id);

                    await GetResult();
                }
                catch (Exception e)
                {
                    // Error with a null Substance makes BuildRenderTree show the outer alert
                    // containing this message instead of the loading note.
                    ErrorMessage = e.Message;
                    Error = true;
                }
            }
        }
    }
}
