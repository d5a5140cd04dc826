/*
 * A Blazor page that shows and edits the exposure inputs of one substance, shows its worker,
 * consumer and environment evaluations, and writes every change back at once. OnInitializedAsync
 * reads the substance, the numbered picklists that fill the selects and the use-case list, then
 * picks a starting section and computes the first results. BuildRenderTree draws a result table, a
 * tab bar and one input section chosen by currentSection: gas substances get sections 5, 6 and 4,
 * and all others get 1 to 4. Every select stores its value in Substance and calls
 * CalculateFactors, which recomputes results and visibility flags and then calls SaveIfValid.
 * SaveIfValid serializes writes through Busy and SavePending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using ChemSelectUI.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Globalization;
using System.Threading.Tasks;
using static ChemSelectUI.Data.IDataService;

namespace ChemSelectUI.Pages
{
    /// <summary>
    /// The optional Id segment binds to the Id parameter. The route also matches
    /// "/substance/exposition" with no Id; in that case OnInitializedAsync reads nothing and the
    /// page never leaves its loading state.
    /// </summary>
    [Route("/substance/exposition/{Id?}")]
    public class SubstanceExposition : ComponentBase
    {
        #region Injection

        /// <summary>
        /// Holds ExpoWorker, ExpoConsumer and ExpoEnvironment. The result section prints these as
        /// percentages below the result list, but only for non-gas substances and only when
        /// ShowFactors is true.
        /// </summary>
        [Inject] UseCaseEvaluation UseCaseEvaluation { get; set; }
        /// <summary>
        /// Serves both rendering and calculation. Rendering uses the color class and color text of
        /// each evaluation box. Calculation uses CalculateExpositionForSubstances,
        /// CalculateFactorsForGas and GetColorFromPicklist in CalculateFactors and
        /// OnInitializedAsync.
        /// </summary>
        [Inject] SubstanceEvaluation SubsEvaluation { get; set; }
        [Inject] NavigationManager Nav { get; set; }

        /// <summary>
        /// Supplies the substance (substanceRead), the numbered picklists (getPicklist) and the use
        /// cases (usecaseIndex). SaveIfValid writes the substance back through substanceUpdate.
        /// Every call is awaited and may throw; the callers catch the exception and show its
        /// message.
        /// </summary>
        [Inject] IDataService Data { get; set; }
        /// <summary>
        /// Localize turns a resource key into display text. The results of LocalizeHtml are passed
        /// to CustomInputComponent and CustomInfoText as help and info text, and they are cast to
        /// MarkupString when used as option content.
        /// </summary>
        [Inject] LocService Loc { get; set; }
        #endregion

        #region Properties

        /// <summary>
        /// While this is null, BuildRenderTree renders only the title and either the loading text
        /// or the error, so every Substance access in the form depends on this null check.
        /// </summary>
        public SubstanceViewModel Substance { get; set; }
        UseCaseViewModel uc { get; set; }
        /// <summary>
        /// Loaded from usecaseIndex. The scenario select in section 1 lists these sorted by
        /// UseCaseName, after an empty "not selected" entry. Each option value is a use case Id,
        /// which goes into Substance.UseCaseId.
        /// </summary>
        List<UseCaseViewModel> PicklistUseCases { get; set; }
        /// <summary>
        /// Each picklist field holds the entries of one numbered list loaded in OnInitializedAsync.
        /// An entry's Id becomes the option value stored in the bound Substance property, and its
        /// IdLocalize is the resource key of the visible text. A list that is still null renders
        /// its select with no options, because every option loop checks for null first.
        /// </summary>
        List<PicklistViewModel> PickListDust { get; set; }
        List<PicklistViewModel> PickListVaporPressure { get; set; }
        List<PicklistViewModel> PickListWaterSolubility { get; set; }
        List<PicklistViewModel> PickListDegradability { get; set; }
        List<PicklistViewModel> PickListStabilityAir { get; set; }
        /// <summary>
        /// The mixture and product concentration lists render in the order the data service returns
        /// them. Most other lists are sorted by Order_ each time they render.
        /// </summary>
        List<PicklistViewModel> PickListConcentrationMixture { get; set; }
        List<PicklistViewModel> PickListConcentrationProduct { get; set; }
        List<PicklistViewModel> PickListAmountWorkingPlace { get; set; }
        List<PicklistViewModel> PickListAmountConsumer { get; set; }
        List<PicklistViewModel> PickListAmountEnvironmentFormulation { get; set; }
        List<PicklistViewModel> PickListAmountEnvironmentUseEmissionReduction { get; set; }
        List<PicklistViewModel> PickListAmountEnvironmentProcessing { get; set; }
        List<PicklistViewModel> PickListAmountEnvironmentProcessingConsumerProduct { get; set; }
        List<PicklistViewModel> PickListAmountReachRegistration { get; set; }
        /// <summary>
        /// Entries of list "415". Their Ids are the values of Substance.Expo_GasRelease that
        /// section 6 compares against to decide which amount inputs appear.
        /// </summary>
        List<PicklistViewModel> PickListGasRelease { get; set; }

        /// <summary>
        /// Assigned by the component reference capture at the end of BuildRenderTree. It is set
        /// each time the EditForm renders and stays null while Substance is null, because the form
        /// is not rendered then.
        /// </summary>
        private EditForm editForm;

        [Parameter] public string? Id { get; set; }
        /// <summary>
        /// True from the start of a database write in SaveIfValid until the 1.5 second success
        /// display ends or the write fails. While it is set, SaveIfValid only records a pending
        /// request and returns.
        /// </summary>
        public bool Busy { get; set; }
        /// <summary>
        /// Set when a save is requested during a running one. Any number of such requests collapse
        /// into one follow-up save, which SaveIfValid runs after the current one finishes.
        /// </summary>
        private bool SavePending = false;
        /// <summary>
        /// Error and ErrorMessage drive the red banner. While Substance is null the banner shows
        /// alone; once Substance is loaded it shows above the form. The catch blocks of
        /// OnInitializedAsync, CalculateFactors and SaveIfValid set it, and a successful write
        /// clears it.
        /// </summary>
        private bool Error = false;
        private string ErrorMessage = String.Empty;
        private string Message { get; set; } = string.Empty;
        /// <summary>
        /// Controls the green "saved" banner. SaveIfValid sets it after a successful write and
        /// clears it 1.5 seconds later. A failed calculation or write also clears it.
        /// </summary>
        private bool Success = false;

        public bool ShowLifeCycle = false;
        public bool ShowConditionOfUse = false;
        public bool ShowConditionOfUseWorkingPlace = false;
        public bool ShowConditionOfUseCustomer = false;
        public bool ShowConditionOfUseEnvironment = false;
        /// <summary>
        /// Starts false. The percentage lines under the result list in section 4 render only when
        /// this is true and the substance is not a gas.
        /// </summary>
        public bool ShowFactors = false;

        public List<string> ListCycle { get; set; } = new List<string>();
        /// <summary>
        /// The four flags below start true, so section 2 shows every input until CalculateFactors
        /// replaces them with values from the computed use case. When that calculation returns
        /// null, or the substance is a gas, the flags keep their previous values.
        /// </summary>
        private bool IsUseCaseFormulation = true;//|| Env 1: Zubereitung/Recycling
        private bool IsUseCaseUse = true;
        private bool IsWorkerRelevance = true;
        private bool IsConsumerRelevance = true;

        //Section 1: Eingabemaske Freisetzungsszenario und Stoffkonzentration
        //Section 2: Anwendungsmenge
        //Section 3: Physikalisch-chemische Parameter
        //Section 4: Ergebnis
        //Section 5: Eingabemaske Freisetzungsszenario und Stoffkonzentration für Gas
        //Section 6: Anwendungsmenge für Gas
        private int currentSection = 1;



        #region Factors
        /// <summary>
        /// A plain pair of strings. Both default to empty, so a new Factor never holds null in
        /// either property.
        /// </summary>
        public class Factor
        {
            public string Item { get; set; } = String.Empty;
            public string Value { get; set; } = String.Empty;
        }

        /// <summary>
        /// Starts false, so the product concentration select in section 1 stays disabled until
        /// CalculateFactors gets a use case that is not a process aid. While this is false, each
        /// non-gas run of CalculateFactors also writes entry 410001 of list "410" into
        /// Expo_ConcentrationProduct.
        /// </summary>
        private bool IsUseCaseProduct = false;



        public List<Factor> Factors { get; set; } = new List<Factor>();


        public int FreisetzungsszenarioAnsicht { get; set; }

        #endregion

        /// <summary>
        /// The result rows passed to UseCaseResult in section 4. The list starts empty, so section
        /// 4 can render before any calculation. CalculateFactors replaces it as a whole: non-gas
        /// substances take the use case's ExpositionResults, and gas substances take the result of
        /// CalculateFactorsForGas. For non-gas substances, rows with SchutzgutId 3 and PfadId 12
        /// then get their Ft adjusted in place.
        /// </summary>
        public List<ChemSelectLib.ViewModel.ExpositionResultViewModel> ExpoResultList { get; set; } = new();

        #endregion

        #region BuildPage
        /// <summary>
        /// Builds the page directly with RenderTreeBuilder. Every Open/Add call carries a sequence
        /// number, which the renderer uses to match frames between renders, so each number must
        /// stay with its call site. Branches that never render together, such as the loading text
        /// and the error div, may share numbers. Every Open needs a matching Close in the same
        /// order, or the tree is malformed.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            {
                // PageTitle sets the document title from a localized key. It renders in both
                // states, before and after Substance is loaded.
                __builder.OpenComponent<PageTitle>(0);
                __builder.AddAttribute(1, "ChildContent", (RenderFragment)((__builder2) =>
                {
                    __builder2.AddContent(2, Loc.Localize("SD_Expo_PageTitle"));
                }
                ));
                __builder.CloseComponent();
                // Everything in the else branch uses Substance without further null guards, so
                // this test must come first. Substance is null before OnInitializedAsync has read
                // it, when no Id was given, or when substanceRead threw.
                if (Substance == null)
                {
                    // When the read failed, Error is true and ErrorMessage holds the exception
                    // text. Otherwise the loading text stays until Substance is assigned and the
                    // component renders again.
                    if (!Error)
                    {
                        __builder.AddMarkupContent(4, "<p><em>Loading...</em></p>");
                    }
                    else
                    {
                        __builder.OpenElement(4, "div");
                        __builder.AddAttribute(5, "class", "alert alert-danger pt-0 pb-0 mb-0");
                        __builder.AddContent(6, "Failed to connect or update (");
                        __builder.AddContent(7, ErrorMessage);
                        __builder.AddContent(8, ").");
                        __builder.CloseElement();
                    }
                }
                else
                {
                    // EditForm with a Model creates an EditContext over Substance. Every
                    // InputSelect below registers its field with that context through its
                    // ValueExpression. The ChildContent lambda receives the context as its
                    // argument, but nothing inside reads it.
                    __builder.OpenComponent<EditForm>(5);
                    __builder.AddComponentParameter(6, "Model", Substance);
                    __builder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)((context) => (__builder2) =>
                    {
                        // Validates Substance against its data annotations as fields change. The
                        // ValidationSummary further down lists any resulting messages above the
                        // page content.
                        __builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.DataAnnotationsValidator>(8);
                        __builder2.CloseComponent();
                        // Whitespace-only text nodes like this one only keep spacing between
                        // inline elements in the output. They carry no data and change nothing but
                        // layout.
                        __builder2.AddContent(9, "\r\n        ");
                        __builder2.OpenElement(10, "div");
                        __builder2.AddAttribute(11, "class", "container-fluid col col-12 m-0 pe-1 ps-0");

                        /*############################## SIDEBAR ######################*/

                        __builder2.OpenElement(13, "div");
                        __builder2.AddAttribute(14, "class", "row m-0 p-0");

                        // The sidebar gets the substance Id as a string. Substance is known to be
                        // non-null here because of the outer check.
                        __builder2.OpenComponent<ChemSelectUI.Shared.SubstanceSidebar>(17);
                        __builder2.AddComponentParameter(18, "SubstanceID", Substance.Id.ToString());
                        __builder2.CloseComponent();
                        __builder2.AddContent(19, "\r\n\r\n                \r\n                ");
                        __builder2.OpenElement(20, "div");
                        __builder2.AddAttribute(21, "class", "maincontent col col-12 col-sm-10");
                        // Lists the validation messages of the EditContext. It renders above the
                        // success and error banners in the main content column.
                        __builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.ValidationSummary>(22);
                        __builder2.AddComponentParameter(23, "class", "mb-0");
                        __builder2.CloseComponent();
                        // The success banner has a visible span and a visually-hidden copy of the
                        // same localized message, so screen readers announce the save too. It
                        // disappears when SaveIfValid clears Success after 1.5 seconds.
                        if (Success)
                        {
                            __builder2.OpenElement(25, "div");
                            __builder2.AddAttribute(26, "class", "alert alert-success alertCS pt-0 pb-0 mb-0 d-flex");
                            __builder2.AddAttribute(27, "role", "alert");
                            __builder2.OpenElement(28, "span");
                            __builder2.AddAttribute(29, "class", "oi oi-check mb-2");
                            __builder2.AddAttribute(30, "aria-hidden", "true");
                            __builder2.AddContent(31, "\u00A0\u00A0");
                            __builder2.AddContent(32, Loc.Localize("SD_HH_HiddenSaveMessage"));
                            __builder2.CloseElement();
                            __builder2.AddContent(33, "\r\n                            ");
                            __builder2.OpenElement(34, "span");
                            __builder2.AddAttribute(35, "class", "visually-hidden");
                            __builder2.AddContent(36, Loc.Localize("SD_HH_HiddenSaveMessage"));
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                        }
                        // An error banner inside the loaded form. It appears when a later
                        // calculation or save failed, while the inputs stay usable, so the user
                        // can change a value and trigger another attempt.
                        if (Error)
                        {
                            __builder2.AddMarkupContent(37, "<br>\r\n                        ");
                            __builder2.OpenElement(38, "div");
                            __builder2.AddAttribute(39, "class", "alert alert-danger pt-0 pb-0 mb-0");
                            __builder2.AddContent(40, "Failed to connect or update (");
                            __builder2.AddContent(41, ErrorMessage);
                            __builder2.AddContent(42, ").");
                            __builder2.CloseElement();
                        }
                        __builder2.OpenElement(43, "div");
                        __builder2.AddAttribute(44, "class", "container-fluid row col col-12 px-0 ms-1 mt-1");
                        __builder2.AddAttribute(45, "style", "font-size:0.9em;");

                        __builder2.OpenElement(47, "div");
                        __builder2.AddAttribute(48, "class", "row m-0 p-0");

                        __builder2.OpenElement(50, "div");
                        __builder2.AddAttribute(51, "class", "row col-12 d-flex align-items-center mx-0 py-0 rounded bg-zenterix-dunkelflieder");
                        __builder2.AddAttribute(52, "style", "color:#303030;");

                        // The h1 has tabindex -1, so script can focus it without adding it to the
                        // tab order. The visually-hidden span appends the localized page name for
                        // screen readers.
                        __builder2.OpenElement(54, "h1");
                        __builder2.AddAttribute(55, "id", "h1Exposition");
                        __builder2.AddAttribute(56, "tabindex", "-1");
                        __builder2.AddAttribute(57, "class", "h5 mt-1 me-auto ps-2 col col-9 text-white");
                        // The null-conditional is not needed to avoid an exception here, because
                        // Substance is already non-null in this branch. With a null SubstanceName
                        // the heading shows only the hidden page name.
                        __builder2.AddContent(58, Substance?.SubstanceName);
                        __builder2.AddContent(59, "\r\n                                    ");
                        __builder2.OpenElement(60, "span");
                        __builder2.AddAttribute(61, "class", "visually-hidden");
                        __builder2.AddContent(62, Loc.Localize("SD_Sidebar_Exposition"));
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.AddContent(63, "\r\n                                ");
                        // Left arrow: points to the environmental hazard page of the same
                        // substance Id. The Id is built into the path with string interpolation,
                        // so its default ToString form is used.
                        __builder2.OpenComponent<ChemSelectUI.Shared.NavArrow>(64);
                        __builder2.AddComponentParameter(65, "id", "LinkPreviousPage");
                        __builder2.AddComponentParameter(66, "NavigationPath", $" /substance/environmentalhazard/{Substance.Id}");
                        __builder2.AddComponentParameter(67, "TitleString", Loc.Localize("ArrowTitlePrevious"));
                        __builder2.AddComponentParameter(68, "Oi_Icon", "oi-arrow-left");
                        __builder2.CloseComponent();
                        __builder2.AddContent(69, "\r\n                                ");
                        __builder2.OpenComponent<ChemSelectUI.Shared.NavArrow>(70);
                        __builder2.AddComponentParameter(71, "id", "LinkNextPage");
                        // Right arrow: points to the climate page of the same substance, built the
                        // same way as the left arrow.
                        __builder2.AddComponentParameter(72, "NavigationPath", $" /substance/climate/{Substance.Id}");
                        __builder2.AddComponentParameter(73, "TitleString", Loc.Localize("ArrowTitleNext"));
                        __builder2.AddComponentParameter(74, "Oi_Icon", "oi-arrow-right");

                        __builder2.CloseComponent();
                        __builder2.CloseElement();
                        __builder2.AddContent(75, "\r\n                            ");
                        // Shows whatever Message holds. It starts as an empty string, so by
                        // default the label renders with no text.
                        __builder2.OpenElement(76, "label");
                        __builder2.AddContent(77, Message);
                        __builder2.CloseElement();
                        __builder2.AddContent(78, "\r\n                            ");
                        __builder2.OpenElement(79, "section");
                        __builder2.AddAttribute(80, "class", "m-0 p-0");
                        __builder2.AddAttribute(81, "id", "sectionResult");
                        __builder2.AddAttribute(82, "aria-label", Loc.Localize("SD_Expo_ResultAria"));
                        // The result table has three rows: worker, consumer and environment. Each
                        // row has a colored box holding the evaluation value, an empty spacer cell
                        // and a heading. Empty 3px rows hidden from assistive technology separate
                        // the rows. Role presentation keeps screen readers from reading this
                        // layout table as a data table.
                        __builder2.OpenElement(83, "table");
                        __builder2.AddAttribute(84, "id", "tblHauptkriterien");
                        __builder2.AddAttribute(85, "role", "presentation");
                        __builder2.AddAttribute(86, "class", "tableHauptkriterien table table-sm table-light table-bordered ms-0 mt-2");
                        __builder2.AddAttribute(87, "style", "border-spacing:6px;");
                        __builder2.OpenElement(88, "tr");
                        __builder2.OpenElement(89, "td");
                        __builder2.AddAttribute(90, "style", "width:48px;");
                        __builder2.OpenElement(91, "div");
                        // The box class is "evaluationbox " followed by the class
                        // EvaluationColorClass returns for Evaluation_Expo_Worker. The raw value
                        // is drawn inside the box but hidden from screen readers; they get the
                        // color as text in the heading instead.
                        __builder2.AddAttribute(92, "class", ("evaluationbox " + (SubsEvaluation.EvaluationColorClass(Substance.Evaluation_Expo_Worker))));
                        __builder2.AddAttribute(93, "aria-hidden", "true");
                        __builder2.AddContent(94, Substance.Evaluation_Expo_Worker);
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.AddContent(95, "\r\n\r\n                                        ");
                        // The spacer cell is added as raw markup, not element calls, because it
                        // has no dynamic parts. aria-hidden keeps it out of the accessibility
                        // tree.
                        __builder2.AddMarkupContent(96, "<td aria-hidden=\"true\" style=\"width:30px;\"></td>\r\n                                        ");
                        __builder2.OpenElement(97, "td");
                        __builder2.AddAttribute(98, "style", "font-weight:bold; font-size:larger;color:#303030;");
                        // Each row has two headings. The visible one is aria-hidden. The
                        // visually-hidden one repeats the label and appends EvaluationColorAsText,
                        // so assistive technology hears the evaluation as words rather than as a
                        // color.
                        __builder2.OpenElement(99, "h2");
                        __builder2.AddAttribute(100, "class", "h5 p-0 m-0 bg-transparent");
                        __builder2.AddAttribute(101, "aria-hidden", "true");
                        __builder2.AddContent(102, Loc.Localize("SD_Expo_ResultWorker"));
                        __builder2.CloseElement();
                        __builder2.AddContent(103, "\r\n                                            ");
                        __builder2.OpenElement(104, "h2");
                        __builder2.AddAttribute(105, "class", "visually-hidden");
                        __builder2.AddContent(106, Loc.Localize("SD_Expo_ResultWorker"));
                        __builder2.AddContent(107, " ");
                        __builder2.AddContent(108, SubsEvaluation.EvaluationColorAsText(Substance.Evaluation_Expo_Worker));
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.AddContent(109, "\r\n                                    ");
                        __builder2.AddMarkupContent(110, "<tr aria-hidden=\"true\" style=\"height:3px;\"></tr>\r\n                                    ");
                        __builder2.OpenElement(111, "tr");
                        __builder2.OpenElement(112, "td");
                        __builder2.AddAttribute(113, "class", "cellBorderLarge");
                        __builder2.AddAttribute(114, "style", "width:48px;");
                        __builder2.OpenElement(115, "div");
                        // The consumer row follows the same pattern, using
                        // Evaluation_Expo_Consumer. The cellBorderLarge class on its cells gives
                        // the rows after the first their heavier border.
                        __builder2.AddAttribute(116, "class", ("evaluationbox " + (SubsEvaluation.EvaluationColorClass(Substance.Evaluation_Expo_Consumer))));
                        __builder2.AddAttribute(117, "aria-hidden", "true");
                        __builder2.AddContent(118, Substance.Evaluation_Expo_Consumer);
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.AddContent(119, "\r\n\r\n                                        ");
                        __builder2.AddMarkupContent(120, "<td aria-hidden=\"true\" class=\"cellBorderLarge\" style=\"width:30px;\"></td>\r\n                                        ");
                        __builder2.OpenElement(121, "td");
                        __builder2.AddAttribute(122, "class", "cellBorderLarge");
                        __builder2.AddAttribute(123, "style", "font-weight:bold; font-size:larger;color:#303030;");
                        __builder2.OpenElement(124, "h2");
                        __builder2.AddAttribute(125, "class", "h5 p-0 m-0 bg-transparent");
                        __builder2.AddAttribute(126, "aria-hidden", "true");
                        __builder2.AddContent(127, Loc.Localize("SD_Expo_ResultConsumer"));
                        __builder2.CloseElement();
                        __builder2.AddContent(128, "\r\n                                            ");
                        __builder2.OpenElement(129, "h2");
                        __builder2.AddAttribute(130, "class", "visually-hidden");
                        __builder2.AddContent(131, Loc.Localize("SD_Expo_ResultConsumer"));
                        __builder2.AddContent(132, " ");
                        __builder2.AddContent(133, SubsEvaluation.EvaluationColorAsText(Substance.Evaluation_Expo_Consumer));
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.AddContent(134, "\r\n                                    ");
                        __builder2.AddMarkupContent(135, "<tr aria-hidden=\"true\" style=\"height:3px;\"></tr>\r\n                                    ");
                        __builder2.OpenElement(136, "tr");
                        __builder2.OpenElement(137, "td");
                        __builder2.AddAttribute(138, "class", "cellBorderLarge");
                        __builder2.AddAttribute(139, "style", "width:48px;");
                        __builder2.OpenElement(140, "div");
                        // The environment row follows the same pattern, using
                        // Evaluation_Expo_Environment. Its closing calls also close the table and
                        // the result section.
                        __builder2.AddAttribute(141, "class", ("evaluationbox " + (SubsEvaluation.EvaluationColorClass(Substance.Evaluation_Expo_Environment))));
                        __builder2.AddAttribute(142, "aria-hidden", "true");
                        __builder2.AddContent(143, Substance.Evaluation_Expo_Environment);
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.AddContent(144, "\r\n\r\n                                        ");
                        __builder2.AddMarkupContent(145, "<td aria-hidden=\"true\" class=\"cellBorderLarge\" style=\"width:30px;\"></td>\r\n                                        ");
                        __builder2.OpenElement(146, "td");
                        __builder2.AddAttribute(147, "class", "cellBorderLarge");
                        __builder2.AddAttribute(148, "style", "font-weight:bold; font-size:larger;color:#303030;");
                        __builder2.OpenElement(149, "h2");
                        __builder2.AddAttribute(150, "class", "h5 p-0 m-0 bg-transparent");
                        __builder2.AddAttribute(151, "aria-hidden", "true");
                        __builder2.AddContent(152, Loc.Localize("SD_Expo_ResultEnvironment"));
                        __builder2.CloseElement();
                        __builder2.AddContent(153, "\r\n                                            ");
                        __builder2.OpenElement(154, "h2");
                        __builder2.AddAttribute(155, "class", "visually-hidden");
                        __builder2.AddContent(156, Loc.Localize("SD_Expo_ResultEnvironment"));
                        __builder2.AddContent(157, " ");
                        __builder2.AddContent(158, SubsEvaluation.EvaluationColorAsText(Substance.Evaluation_Expo_Environment));
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.AddContent(159, "\r\n                            ");
                        // The data-entry section holds the info text, the tab bar, and then at
                        // most one input section, chosen by currentSection together with IsGas.
                        __builder2.OpenElement(160, "section");
                        __builder2.AddAttribute(161, "class", "m-0 p-0");
                        __builder2.AddAttribute(162, "id", "sectionDataInput");
                        __builder2.AddAttribute(163, "aria-label", Loc.Localize("Dateneingabe"));
                        // A general info box at the top of the input area. It renders on every tab
                        // because it sits outside the section switches.
                        __builder2.OpenComponent<ChemSelectUI.Shared.CustomInfoText>(164);
                        __builder2.AddComponentParameter(165, "Icon", "info");
                        __builder2.AddComponentParameter(166, "Text", Loc.LocalizeHtml("SD_Expo_InfoPossibleHighExposition"));
                        __builder2.CloseComponent();

                        __builder2.AddContent(167, "\r\n\r\n                                ");
                        __builder2.OpenElement(168, "div");
                        __builder2.AddAttribute(169, "class", "p-0 m-0");
                        // The tab bar. Gas substances get buttons for sections 5 and 6; all others
                        // get buttons for sections 1, 2 and 3. Every substance gets the section 4
                        // button. A button gets the "active current" classes and aria-expanded
                        // "true" only when its number equals currentSection.
                        __builder2.OpenElement(170, "nav");
                        __builder2.AddAttribute(171, "class", "nav nav-pills nav-justified p-1 m-0 mb-1");
                        //##### Freisetzungsszenario und Stoffkonzentration - Gas #######
                        {
                            if (Substance.IsGas)
                            {
                                __builder2.OpenElement(172, "button");
                                __builder2.AddAttribute(173, "id", "buttonSzenarioGas");
                                // The class string is the fixed button classes plus "active
                                // current" when section 5 is showing. Otherwise an empty string is
                                // appended, and the trailing spaces are harmless.
                                __builder2.AddAttribute(174, "class", "btn btn-sm btn-outline-dark usecasemenubutton standardbutton   " + (currentSection == 5 ? "active current" : ""));
                                __builder2.AddAttribute(175, "aria-expanded", currentSection == 5 ? "true" : "false");
                                // The EventCallback is created with this component as receiver.
                                // After the lambda runs, the component renders again, and that is
                                // what makes the new section appear, because ShowSection itself
                                // does not call StateHasChanged.
                                __builder2.AddAttribute(176, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                                        {
                                            ShowSection(5);
                                        }));
                                __builder2.AddContent(177, Loc.Localize("Expo_Button_SzenarioGas"));
                                __builder2.CloseElement();
                                __builder2.AddContent(178, "\r\n                                            ");
                                __builder2.OpenElement(179, "button");
                                __builder2.AddAttribute(180, "id", "buttonAmountGas");
                                __builder2.AddAttribute(181, "class", "btn btn-sm btn-outline-dark usecasemenubutton standardbutton   " + (currentSection == 6 ? "active current" : ""));
                                __builder2.AddAttribute(182, "aria-expanded", currentSection == 6 ? "true" : "false");
                                __builder2.AddAttribute(183, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                                        {
                                            ShowSection(6);
                                        }));
                                __builder2.AddContent(184, Loc.Localize("Expo_Button_AmountGas"));
                                __builder2.CloseElement();
                            }
                        }



                        //##### Freisetzungsszenario und Stoffkonzentration #######
                        {
                            if (!Substance.IsGas)
                            {
                                __builder2.OpenElement(185, "button");
                                __builder2.AddAttribute(186, "id", "buttonSzenario");
                                __builder2.AddAttribute(187, "class", "btn btn-sm btn-outline-dark usecasemenubutton standardbutton   " + (currentSection == 1 ? "active current" : ""));
                                __builder2.AddAttribute(188, "aria-expanded", currentSection == 1 ? "true" : "false");
                                __builder2.AddAttribute(189, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                                        {
                                            ShowSection(1);
                                        }));
                                __builder2.AddContent(190, Loc.Localize("SD_Expo_ButtonSzenario"));
                                __builder2.CloseElement();
                            }
                        }

                        //##### Anwendungsmenge #######
                        {
                            if (!Substance.IsGas)
                            {
                                __builder2.OpenElement(191, "button");
                                __builder2.AddAttribute(192, "id", "buttonAmount");
                                __builder2.AddAttribute(193, "class", "btn btn-sm btn-outline-dark usecasemenubutton standardbutton   " + (currentSection == 2 ? "active current" : ""));
                                __builder2.AddAttribute(194, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                                        {
                                            ShowSection(2);
                                        }));
                                __builder2.AddAttribute(195, "aria-expanded", currentSection == 2 ? "true" : "false");
                                __builder2.AddContent(196, Loc.Localize("SD_Expo_ButtonAmount"));
                                __builder2.CloseElement();
                            }
                        }

                        //##### Parameter #######
                        {
                            if (!Substance.IsGas)
                            {
                                __builder2.OpenElement(197, "button");
                                __builder2.AddAttribute(198, "id", "buttonParameter");
                                __builder2.AddAttribute(199, "class", "btn btn-sm btn-outline-dark usecasemenubutton standardbutton   " + (currentSection == 3 ? "active current" : ""));
                                __builder2.AddAttribute(200, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                                        {
                                            ShowSection(3);
                                        }));
                                __builder2.AddAttribute(201, "aria-expanded", currentSection == 3 ? "true" : "false");
                                __builder2.AddContent(202, Loc.Localize("SD_Expo_ButtonParamenter"));
                                __builder2.CloseElement();
                            }
                        }

                        //##### Expositionsbewertung #######
                        {
                            __builder2.OpenElement(203, "button");
                            __builder2.AddAttribute(204, "id", "buttonEvaluation");
                            __builder2.AddAttribute(205, "class", "btn btn-sm btn-outline-dark usecasemenubutton standardbutton   " + (currentSection == 4 ? "active current" : ""));
                            __builder2.AddAttribute(206, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                                    {
                                        ShowSection(4);
                                    }));
                            __builder2.AddAttribute(207, "aria-expanded", currentSection == 4 ? "true" : "false");
                            __builder2.AddContent(208, Loc.Localize("SD_Expo_ButtonEvalution"));
                            __builder2.CloseElement();
                        }


                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        //##### Freisetzungsszenario und Stoffkonzentration - Gas ######
                        {
                            // Section 5 (gas) has four inputs: release type, mixture
                            // concentration, product concentration and degradability. Each select
                            // stores its value in Substance and calls CalculateFactors, which for
                            // gases recomputes the results through CalculateFactorsForGas and
                            // saves.
                            if (currentSection == 5 && Substance.IsGas)
                            {
                                __builder2.OpenElement(210, "fieldset");
                                // The fieldset's legend holds a visually-hidden h2 with fixed
                                // English text, so screen readers get a group name that is not
                                // localized.
                                __builder2.AddMarkupContent(211, "<legend><h2 class=\"visually-hidden\">Gas Parameter</h2></legend>\r\n                                        ");
                                __builder2.OpenComponent<ChemSelectUI.Shared.CustomInputComponent>(212);
                                __builder2.AddComponentParameter(213, "BootstrapWidthClass", "col-7");
                                __builder2.AddComponentParameter(214, "LabelText", Loc.Localize("SD_Expo_GasTimeOfExposure"));
                                __builder2.AddComponentParameter(215, "HideHelpButton", true);
                                __builder2.AddComponentParameter(216, "InputName", "selectGasRelease");
                                __builder2.AddComponentParameter(217, "LabelBold", true);
                                // The InputSelect is handed to CustomInputComponent as
                                // ChildContent. The wrapper receives the label, width class, help
                                // settings and input name as parameters.
                                __builder2.AddAttribute(218, "ChildContent", (RenderFragment)((__builder3) =>
                                {
                                    {
                                        // The binding pattern used by every select: Value supplies
                                        // the current value, ValueChanged stores the new value in
                                        // Substance and starts CalculateFactors, and
                                        // ValueExpression names the bound property so the
                                        // EditContext can identify the field. InputSelect<int?>
                                        // parses the chosen option's value string back into an
                                        // int?.
                                        __builder3.OpenComponent<InputSelect<int?>>(219);
                                        __builder3.AddComponentParameter(220, "id", "selectGasRelease");
                                        __builder3.AddComponentParameter(221, "class", "form-select form-select-sm");
                                        // Inside section 5 IsGas is true, so this disabled value
                                        // is false and the select stays enabled. Blazor leaves a
                                        // false boolean attribute out of the markup entirely.
                                        __builder3.AddComponentParameter(222, "disabled", !Substance.IsGas);
                                        __builder3.AddComponentParameter(223, "Value", Substance.Expo_GasRelease);
                                        // Changing the release type also changes which inputs
                                        // section 6 shows, since that section branches on
                                        // Expo_GasRelease. CalculateFactors is async void, so the
                                        // handler returns at its first await. The re-render after
                                        // the click may therefore show old results until
                                        // SaveIfValid calls StateHasChanged.
                                        __builder3.AddComponentParameter(224, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<System.Int32>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => { Substance.Expo_GasRelease = __value; CalculateFactors(); }, Substance.Expo_GasRelease)));
                                        __builder3.AddComponentParameter(225, "ValueExpression", (Expression<Func<int?>>)(() => Substance.Expo_GasRelease));
                                        __builder3.AddComponentParameter(226, "ChildContent", (RenderFragment)((__builder4) =>
                                        {
                                            // Release options come from list "415" in loaded
                                            // order, with plain localized text. There is no empty
                                            // option, so a null Expo_GasRelease matches none of
                                            // the options.
                                            if (PickListGasRelease != null)
                                            {
                                                foreach (PicklistViewModel item in PickListGasRelease)
                                                {
                                                    __builder4.OpenElement(227, "option");
                                                    __builder4.AddAttribute(228, "value", item.Id);
                                                    __builder4.AddContent(229, Loc.Localize(item.IdLocalize));
                                                    __builder4.CloseElement();
                                                }
                                            }
                                        }
                                        ));
                                        __builder3.CloseComponent();
                                    }
                                }
                                ));
                                __builder2.CloseComponent();
                                __builder2.AddContent(230, "\r\n                                        ");
                                __builder2.OpenComponent<ChemSelectUI.Shared.CustomInputComponent>(231);
                                __builder2.AddComponentParameter(232, "BootstrapWidthClass", "col-7");
                                __builder2.AddComponentParameter(233, "LabelText", Loc.Localize("SD_Expo_InputConcentrationInMixture"));
                                __builder2.AddComponentParameter(234, "HideHelpButton", false);
                                __builder2.AddComponentParameter(235, "InputName", "selectConcentrationInMixtureGas");
                                __builder2.AddComponentParameter(236, "HelpText", Loc.LocalizeHtml("SD_Expo_InputConcentrationInMixtureHelp"));
                                __builder2.AddAttribute(237, "ChildContent", (RenderFragment)((__builder3) =>
                                {
                                    {
                                        // Mixture concentration options come from list "409" in
                                        // loaded order. Their text is taken as HTML markup from
                                        // LocalizeHtml.
                                        __builder3.OpenComponent<InputSelect<int?>>(238);
                                        __builder3.AddComponentParameter(239, "id", "selectConcentrationInmixtureGas");
                                        __builder3.AddComponentParameter(240, "class", "form-select form-select-sm");
                                        __builder3.AddComponentParameter(241, "Value", Substance.Expo_ConcentrationMixture);
                                        // Expo_ConcentrationMixture is the same property the
                                        // non-gas section 1 binds, so both sections edit one
                                        // stored value.
                                        __builder3.AddComponentParameter(242, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<System.Int32>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => { Substance.Expo_ConcentrationMixture = __value; CalculateFactors(); }, Substance.Expo_ConcentrationMixture)));
                                        __builder3.AddComponentParameter(243, "ValueExpression", (Expression<Func<int?>>)(() => Substance.Expo_ConcentrationMixture));
                                        __builder3.AddComponentParameter(244, "ChildContent", (RenderFragment)((__builder4) =>
                                        {
                                            if (PickListConcentrationMixture != null)
                                            {
                                                foreach (PicklistViewModel item in PickListConcentrationMixture)
                                                {
                                                    __builder4.OpenElement(245, "option");
                                                    __builder4.AddAttribute(246, "value", item.Id);
                                                    __builder4.AddContent(247, (MarkupString)Loc.LocalizeHtml(item.IdLocalize));
                                                    __builder4.CloseElement();
                                                }
                                            }
                                        }
                                        ));
                                        __builder3.CloseComponent();
                                    }
                                }
                                ));
                                __builder2.CloseComponent();
                                __builder2.AddContent(248, "\r\n                                        ");
                                __builder2.OpenComponent<ChemSelectUI.Shared.CustomInputComponent>(249);
                                __builder2.AddComponentParameter(250, "BootstrapWidthClass", "col-7");
                                __builder2.AddComponentParameter(251, "LabelText", Loc.Localize("SD_Expo_InputConcentrationInProduct"));
                                __builder2.AddComponentParameter(252, "HideHelpButton", false);
                                __builder2.AddComponentParameter(253, "InputName", "selectConcentrationInProductGas");
                                __builder2.AddComponentParameter(254, "LabelHelpId", "labelConcentrationInProductHelpGas");
                                __builder2.AddComponentParameter(255, "HelpText", Loc.LocalizeHtml("SD_Expo_InputConcentrationInProductHelp"));
                                __builder2.AddAttribute(256, "ChildContent", (RenderFragment)((__builder3) =>
                                {
                                    {
                                        // Product concentration comes from list "410", unsorted,
                                        // with markup text and a small remark span below the
                                        // select. Unlike its section 1 counterpart, this select
                                        // receives no disabled parameter.
                                        __builder3.OpenComponent<InputSelect<int?>>(257);
                                        __builder3.AddComponentParameter(258, "id", "selectConcentrationInProductGas");
                                        __builder3.AddComponentParameter(259, "aria-describedby", "labelConcentrationInProductHelpGas");
                                        __builder3.AddComponentParameter(260, "class", "form-select form-select-sm");
                                        __builder3.AddComponentParameter(261, "Value", Substance.Expo_ConcentrationProduct);
                                        // For gases, CalculateFactors returns early and never
                                        // applies the 410001 override, so a value chosen here is
                                        // kept.
                                        __builder3.AddComponentParameter(262, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<System.Int32>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => { Substance.Expo_ConcentrationProduct = __value; CalculateFactors(); }, Substance.Expo_ConcentrationProduct)));
                                        __builder3.AddComponentParameter(263, "ValueExpression", (Expression<Func<int?>>)(() => Substance.Expo_ConcentrationProduct));
                                        __builder3.AddComponentParameter(264, "ChildContent", (RenderFragment)((__builder4) =>
                                        {
                                            if (PickListConcentrationProduct != null)
                                            {
                                                foreach (PicklistViewModel item in PickListConcentrationProduct)
                                                {
                                                    __builder4.OpenElement(265, "option");
                                                    __builder4.AddAttribute(266, "value", item.Id);
                                                    __builder4.AddContent(267, (MarkupString)Loc.LocalizeHtml(item.IdLocalize));
                                                    __builder4.CloseElement();
                                                }
                                            }
                                        }
                                        ));
                                        __builder3.CloseComponent();
                                        __builder3.AddContent(268, "\r\n                                            ");
                                        __builder3.OpenElement(269, "span");
                                        __builder3.AddAttribute(270, "style", "font-size:x-small; color:darkred;");
                                        __builder3.AddContent(271, Loc.Localize("SD_Expo_InputConcentrationInProductInfo"));
                                        __builder3.CloseElement();
                                    }
                                }
                                ));
                                __builder2.CloseComponent();
                                __builder2.AddContent(272, "\r\n                                        ");
                                //ParameterInputDegradability
                                __builder2.OpenComponent<ChemSelectUI.Shared.CustomInputComponent>(273);
                                // The B-suffixed ids keep this degradability input separate in the
                                // page from the one in section 3. Both bind Env_PBT_Degradability
                                // and use list "305" sorted by Order_, so they edit the same
                                // value.
                                __builder2.AddComponentParameter(274, "BootstrapWidthClass", "col-7");
                                __builder2.AddComponentParameter(275, "LabelText", Loc.Localize("SD_Expo_ParameterInputDegradability"));
                                __builder2.AddComponentParameter(276, "HideHelpButton", false);
                                __builder2.AddComponentParameter(277, "InputName", "selectDegradabilityB");
                                __builder2.AddComponentParameter(278, "LabelHelpId", "labelDegradabilityHelpB");
                                __builder2.AddComponentParameter(279, "HelpText", Loc.LocalizeHtml("SD_Expo_ParameterInputDegradabilityHelp"));
                                __builder2.AddAttribute(280, "ChildContent", (RenderFragment)((__builder3) =>
                                {
                                    {
                                        // The select is disabled while Env_IsAnorganic is set, and
                                        // the remark below switches text on the same flag.
                                        __builder3.OpenComponent<InputSelect<int?>>(281);
                                        __builder3.AddComponentParameter(282, "id", "selectDegradabilityB");
                                        __builder3.AddComponentParameter(283, "disabled", Substance.Env_IsAnorganic);
                                        __builder3.AddComponentParameter(284, "aria-describedby", "labelDegradabilityHelpB");
                                        __builder3.AddComponentParameter(285, "class", "form-select form-select-sm");
                                        __builder3.AddComponentParameter(286, "Value", Substance.Env_PBT_Degradability);
                                        // Writing Env_PBT_Degradability also starts a
                                        // recalculation and save, like every other input on the
                                        // page.
                                        __builder3.AddComponentParameter(287, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<System.Int32>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => { Substance.Env_PBT_Degradability = __value; CalculateFactors(); }, Substance.Env_PBT_Degradability)));
                                        __builder3.AddComponentParameter(288, "ValueExpression", (Expression<Func<int?>>)(() => Substance.Env_PBT_Degradability));
                                        __builder3.AddComponentParameter(289, "ChildContent", (RenderFragment)((__builder4) =>
                                        {
                                            if (PickListDegradability != null)
                                            {
                                                // OrderBy runs on every render, and ToList copies
                                                // the sorted entries before the loop. Entries with
                                                // equal Order_ keep their loaded order, because
                                                // OrderBy is stable.
                                                foreach (PicklistViewModel item in PickListDegradability.OrderBy(x => x.Order_).ToList())
                                                {
                                                    __builder4.OpenElement(290, "option");
                                                    __builder4.AddAttribute(291, "value", item.Id);
                                                    __builder4.AddContent(292, Loc.Localize(item.IdLocalize));
                                                    __builder4.CloseElement();
                                                }
                                            }
                                        }
                                        ));
                                        __builder3.CloseComponent();
                                        if (Substance.Env_IsAnorganic)
                                        {
                                            __builder3.OpenElement(293, "p");
                                            __builder3.AddAttribute(294, "class", "p-0 m-0 ms-1 small");
                                            __builder3.AddContent(295, Loc.Localize("SD_Expo_ParameterInputDegradabilityRemark Anorganic"));
                                            __builder3.CloseElement();
                                        }
                                        else
                                        {
                                            __builder3.OpenElement(296, "span");
                                            __builder3.AddAttribute(297, "style", "font-size:smaller;");
                                            __builder3.AddAttribute(298, "class", "fg-zenterix-dunkelfuchsia");
                                            __builder3.AddContent(299, Loc.Localize("SD_Expo_ParameterInputDegradabilityRemark"));
                                            __builder3.CloseElement();
                                        }
                                    }
                                }
                                ));
                                __builder2.CloseComponent();

                                __builder2.CloseElement();
                            }
                        }


                        //##### Anwendungsmenge #######
                        {
                            // Section 6 (gas amounts). Which inputs follow the header depends only
                            // on Expo_GasRelease. Value 415002 gives the two formulation selects.
                            // Values 415003, 415004, 415005, 415009 and 415010 give some
                            // combination of the workplace, consumer and environment-use inputs.
                            // Values 415006, 415007 and 415008 give the environment processing
                            // select. Any other value, including null, shows only the header.
                            if (currentSection == 6 && Substance.IsGas)
                            {
                                __builder2.OpenElement(300, "div");
                                __builder2.AddAttribute(301, "class", "col col-12 flex-fill d-flex flex-row p-1 ps-2 mx-0 my-2 rounded-1 bg-zenterix-dunkelgrau text-white");
                                __builder2.OpenElement(302, "h2");
                                __builder2.AddAttribute(303, "id", "headerAmount2");
                                __builder2.AddAttribute(304, "class", "h6 mb-0 me-auto");
                                __builder2.AddContent(305, Loc.Localize("SD_Expo_AmountHeader"));
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                                // For 415002, both selects bind the formulation properties:
                                // Expo_AmountWorkingPlaceFormulation with list "404" and
                                // Expo_AmountEnvironmentFormulation with list "413". These are the
                                // same properties that non-gas section 2 binds when
                                // IsUseCaseFormulation is true.
                                if (Substance.Expo_GasRelease == 415002)//3.a. Risiko im Umkreis (1..3m) des Arbeitszentrums während des Einatmens erfasst werden
                                {
                                    __builder2.OpenElement(306, "h3");
                                    __builder2.AddAttribute(307, "class", "mx-1 my-0 fw-bold fg-zenterix-dunkelgrau border-bottom border-2 border-secondary col-11");
                                    __builder2.AddAttribute(308, "style", "font-size:initial;");
                                    __builder2.AddContent(309, Loc.Localize("SD_Expo_AmountWorkingPlaceHeader"));
                                    __builder2.CloseElement();
                                    __builder2.AddContent(310, "\r\n                                        ");
                                    __builder2.OpenComponent<ChemSelectUI.Shared.CustomInputComponent>(311);
                                    __builder2.AddComponentParameter(312, "BootstrapWidthClass", "col-5");
                                    __builder2.AddComponentParameter(313, "LabelText", Loc.Localize("SD_Expo_AmountWorkingPlaceInputFormulation"));
                                    __builder2.AddComponentParameter(314, "HideHelpButton", false);
                                    __builder2.AddComponentParameter(315, "InputName", "selectAmountWorkingPlaceFormulationGas");
                                    __builder2.AddComponentParameter(316, "HelpText", Loc.LocalizeHtml("SD_Expo_AmountWorkingPlaceInputFormulationHelp"));
                                    __builder2.AddAttribute(317, "ChildContent", (RenderFragment)((__builder3) =>
                                    {
                                        {
                                            __builder3.OpenComponent<InputSelect<int?>>(318);
                                            __builder3.AddComponentParameter(319, "id", "selectAmountWorkingPlaceFormulationGas");
                                            __builder3.AddComponentParameter(320, "class", "form-select form-select-sm");
                                            __builder3.AddComponentParameter(321, "Value", Substance.Expo_AmountWorkingPlaceFormulation);
                                            // Stores the workplace formulation amount and
                                            // recalculates. The gas calculation then reads it from
                                            // Substance inside CalculateFactorsForGas.
                                            __builder3.AddComponentParameter(322, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<System.Int32>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => { Substance.Expo_AmountWorkingPlaceFormulation = __value; CalculateFactors(); }, Substance.Expo_AmountWorkingPlaceFormulation)));
                                            __builder3.AddComponentParameter(323, "ValueExpression", (Expression<Func<int?>>)(() => Substance.Expo_AmountWorkingPlaceFormulation));
                                            __builder3.AddComponentParameter(324, "ChildContent", (RenderFragment)((__builder4) =>
                                            {
                                                if (PickListAmountWorkingPlace != null)
                                                {
                                                    foreach (PicklistViewModel item in PickListAmountWorkingPlace.OrderBy(x => x.Order_).ToList())
                                                    {
                                                        __builder4.OpenElement(325, "option");
                                                        __builder4.AddAttribute(326, "value", item.Id);
                                                        __builder4.AddContent(327, Loc.Localize(item.IdLocalize));
                                                        __builder4.CloseElement();
                                                    }
                                                }
                                            }
                                            ));
                                            __builder3.CloseComponent();
                                        }
                                    }
                                    ));
                                    __builder2.CloseComponent();
                                    __builder2.AddContent(328, "\r\n                                        ");
                                    __builder2.OpenElement(329, "h3");
                                    __builder2.AddAttribute(330, "class", "mx-1 my-1 fw-bold fg-zenterix-dunkelgrau border-bottom border-2 border-secondary col-11");
                                    __builder2.AddAttribute(331, "style", "font-size:initial;");
                                    __builder2.AddContent(332, Loc.Localize("SD_Expo_AmountEnvironmentHeader"));
                                    __builder2.CloseElement();
                                    __builder2.AddContent(333, "\r\n                                        ");
                                    __builder2.OpenComponent<ChemSelectUI.Shared.CustomInputComponent>(334);
                                    __builder2.AddComponentParameter(335, "BootstrapWidthClass", "col-5");
                                    __builder2.AddComponentParameter(336, "LabelText", Loc.Localize("SD_Expo_AmountEnvironmentInputFormulation"));
                                    __builder2.AddComponentParameter(337, "HideHelpButton", false);
                                    __builder2.AddComponentParameter(338, "InputName", "selectAmountEnvironmentFormulationGas");
                                    __builder2.AddComponentParameter(339, "HelpText", Loc.LocalizeHtml("SD_Expo_AmountEnvironmentFormulationInputHelp"));
                                    __builder2.AddAttribute(340, "ChildContent", (RenderFragment)((__builder3) =>
                                    {
                                        {
                                            __builder3.OpenComponent<InputSelect<int?>>(341);
                                            __builder3.AddComponentParameter(342, "id", "selectAmountEnvironmentFormulationGas");
                                            __builder3.AddComponentParameter(343, "class", "form-select form-select-sm");
                                            __builder3.AddComponentParameter(344, "Value", Substance.Expo_AmountEnvironmentFormulation);
                                            // Environment formulation amount for 415002. Its
                                            // options are list "413" sorted by Order_.
                                            __builder3.AddComponentParameter(345, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<System.Int32>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => { Substance.Expo_AmountEnvironmentFormulation = __value; CalculateFactors(); }, Substance.Expo_AmountEnvironmentFormulation)));
                                            __builder3.AddComponentParameter(346, "ValueExpression", (Expression<Func<int?>>)(() => Substance.Expo_AmountEnvironmentFormulation));
                                            __builder3.AddComponentParameter(347, "ChildContent", (RenderFragment)((__builder4) =>
                                            {
                                                if (PickListAmountEnvironmentFormulation != null)
                                                {
                                                    foreach (PicklistViewModel item in PickListAmountEnvironmentFormulation.OrderBy(x => x.Order_).ToList())
                                                    {
                                                        __builder4.OpenElement(348, "option");
                                                        __builder4.AddAttribute(349, "value", item.Id);
                                                        __builder4.AddContent(350, Loc.Localize(item.IdLocalize));
                                                        __builder4.CloseElement();
                                                    }
                                                }
                                            }
                                            ));
                                            __builder3.CloseComponent();
                                        }
                                    }
                                    ));
                                    __builder2.CloseComponent();
                                }
                                // Worked cases for this branch: 415003, 415009 and 415010 show the
                                // workplace and environment inputs; 415004 shows the consumer and
                                // environment inputs; 415005 shows all three. The environment-use
                                // input always appears inside this branch.
                                if (Substance.Expo_GasRelease == 415003
                                    || Substance.Expo_GasRelease == 415004
                                    || Substance.Expo_GasRelease == 415005
                                    || Substance.Expo_GasRelease == 415009
                                    || Substance.Expo_GasRelease == 415010
                                    ) // 1. Gase mit Verdünnung|| 2. Gase ohne Verdünnung|| 3. Anwendung als Brenngas oder Treibmittel|| 4. Gase mit der Notwendigkeit der Reduzierung der Atemluft|| 5. Gase mit der Notwendigkeit der Reduzierung der Atemluft und Gas wird als Verdünnung verwendet
                                {
                                    //##### für Arbeitsplatz
                                    if (Substance.Expo_GasRelease != 415004)
                                    {
                                        // The workplace amount is hidden within this branch only
                                        // for 415004. It binds Expo_AmountWorkingPlace with list
                                        // "404".
                                        __builder2.OpenElement(351, "h3");
                                        __builder2.AddAttribute(352, "class", "mx-1 my-1 fw-bold fg-zenterix-dunkelgrau border-bottom border-2 border-secondary col-11");
                                        __builder2.AddAttribute(353, "style", "font-size:initial;");
                                        __builder2.AddContent(354, Loc.Localize("SD_Expo_AmountWorkingPlaceHeader"));
                                        __builder2.CloseElement();
                                        __builder2.AddContent(355, "\r\n                                            ");
                                        __builder2.OpenComponent<ChemSelectUI.Shared.CustomInputComponent>(356);
                                        __builder2.AddComponentParameter(357, "BootstrapWidthClass", "col-5");
                                        __builder2.AddComponentParameter(358, "LabelText", Loc.Localize("SD_Expo_AmountWorkingPlaceInput"));
                                        __builder2.AddComponentParameter(359, "HideHelpButton", false);
                                        __builder2.AddComponentParameter(360, "InputName", "selectAmountWorkingPlaceGas");
                                        __builder2.AddComponentParameter(361, "HelpText", Loc.LocalizeHtml("SD_Expo_AmountWorkingPlaceInputHelp"));
                                        __builder2.AddAttribute(362, "ChildContent", (RenderFragment)((__builder3) =>
                                        {
                                            {
                                                __builder3.OpenComponent<InputSelect<int?>>(363);
                                                __builder3.AddComponentParameter(364, "id", "selectAmountWorkingPlaceGas");
                                                __builder3.AddComponentParameter(365, "class", "form-select form-select-sm");
                                                __builder3.AddComponentParameter(366, "Value", Substance.Expo_AmountWorkingPlace);
                                                // Same property as the workplace input of non-gas
                                                // section 2, so a value chosen here carries over if
                                                // the substance is later treated as a non-gas.
                                                __builder3.AddComponentParameter(367, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<System.Int32>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => { Substance.Expo_AmountWorkingPlace = __value; CalculateFactors(); }, Substance.Expo_AmountWorkingPlace)));
                                                __builder3.AddComponentParameter(368, "ValueExpression", (Expression<Func<int?>>)(() => Substance.Expo_AmountWorkingPlace));
                                                __builder3.AddComponentParameter(369, "ChildContent", (RenderFragment)((__builder4) =>
                                                {
                                                    if (PickListAmountWorkingPlace != null)
                                                    {
                                                        foreach (PicklistViewModel item in PickListAmountWorkingPlace.OrderBy(x => x.Order_).ToList())
                                                        {
                                                            __builder4.OpenElement(370, "option");
                                                            __builder4.AddAttribute(371, "value", item.Id);
                                                            __builder4.AddContent(372, Loc.Localize(item.IdLocalize));
                                                            __builder4.CloseElement();
                                                        }
                                                    }
                                                }
                                                ));
                                                __builder3.CloseComponent();
                                            }
                                        }
                                        ));
                                        __builder2.CloseComponent();
                                    }

                                    //##### für Verbraucher
                                    if (Substance.Expo_GasRelease != 415003 && Substance.Expo_GasRelease != 415009 && Substance.Expo_GasRelease != 415010)
                                    {
                                        // The consumer amount shows only for 415004 and 415005,
                                        // because the other three Ids of this branch are excluded.
                                        // It binds Expo_AmountConsumer with list "405".
                                        __builder2.OpenElement(373, "h3");
                                        __builder2.AddAttribute(374, "class", "mx-1 my-1 fw-bold fg-zenterix-dunkelgrau border-bottom border-2 border-secondary col-11");
                                        __builder2.AddAttribute(375, "style", "font-size:initial;");
                                        __builder2.AddContent(376, Loc.Localize("SD_Expo_AmountConsumerHeader"));
                                        __builder2.CloseElement();
                                        __builder2.AddContent(377, "\r\n                                            ");
                                        __builder2.OpenComponent<ChemSelectUI.Shared.CustomInputComponent>(378);
                                        __builder2.AddComponentParameter(379, "BootstrapWidthClass", "col-5");
                                        __builder2.AddComponentParameter(380, "LabelText", Loc.Localize("SD_Expo_AmountConsumerInput"));
                                        __builder2.AddComponentParameter(381, "HideHelpButton", false);
                                        __builder2.AddComponentParameter(382, "InputName", "selectAmountConsumerGas");
                                        __builder2.AddComponentParameter(383, "HelpText", Loc.LocalizeHtml("SD_Expo_AmountConsumerInputHelp"));
                                        __builder2.AddAttribute(384, "ChildContent", (RenderFragment)((__builder3) =>
                                        {
                                            {
                                                __builder3.OpenComponent<InputSelect<int?>>(385);
                                                __builder3.AddComponentParameter(386, "id", "selectAmountConsumerGas");
                                                __builder3.AddComponentParameter(387, "class", "form-select form-select-sm");
                                                __builder3.AddComponentParameter(388, "Value", Substance.Expo_AmountConsumer);
                                                // Stores the consumer amount and recalculates, like
                                                // the other section 6 selects.
                                                __builder3.AddComponentParameter(389, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<System.Int32>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => { Substance.Expo_AmountConsumer = __value; CalculateFactors(); }, Substance.Expo_AmountConsumer)));
                                                __builder3.AddComponentParameter(390, "ValueExpression", (Expression<Func<int?>>)(() => Substance.Expo_AmountConsumer));
                                                __builder3.AddComponentParameter(391, "ChildContent", (RenderFragment)((__builder4) =>
                                                {
                                                    if (PickListAmountConsumer != null)
                                                    {
                                                        foreach (PicklistViewModel item in PickListAmountConsumer.OrderBy(x => x.Order_).ToList())
                                                        {
                                                            __builder4.OpenElement(392, "option");
                                                            __builder4.AddAttribute(393, "value", item.Id);
                                                            __builder4.AddContent(394, Loc.Localize(item.IdLocalize));
                                                            __builder4.CloseElement();
                                                        }
                                                    }
                                                }
                                                ));
                                                __builder3.CloseComponent();
                                            }
                                        }
                                        ));
                                        __builder2.CloseComponent();
                                    }

                                    //##### Auswahl Umwelt
                                    __builder2.OpenElement(395, "h3");
                                    // The environment-use input binds Expo_AmountEnvironmentUse
                                    // but takes its options from list "413", the same list as the
                                    // formulation inputs. HideHelpButton is true here, and the
                                    // HelpText is a fixed string, not a localized key.
                                    __builder2.AddAttribute(396, "class", "mx-1 my-1 fw-bold fg-zenterix-dunkelgrau border-bottom border-2 border-secondary col-11");
                                    __builder2.AddAttribute(397, "style", "font-size:initial;");
                                    __builder2.AddContent(398, Loc.Localize("SD_Expo_AmountEnvironmentHeader"));
                                    __builder2.CloseElement();
                                    __builder2.AddContent(399, "\r\n                                        ");
                                    __builder2.OpenComponent<ChemSelectUI.Shared.CustomInputComponent>(400);
                                    __builder2.AddComponentParameter(401, "BootstrapWidthClass", "col-5");
                                    __builder2.AddComponentParameter(402, "LabelText", Loc.Localize("SD_Expo_AmountEnvironmentInputCustomer"));
                                    __builder2.AddComponentParameter(403, "HideHelpButton", true);
                                    __builder2.AddComponentParameter(404, "InputName", "selectAmountEnvironmentUseNoIntegrationGas");
                                    __builder2.AddComponentParameter(405, "HelpText", "| B1 |");
                                    __builder2.AddAttribute(406, "ChildContent", (RenderFragment)((__builder3) =>
                                    {
                                        {
                                            __builder3.OpenComponent<InputSelect<int?>>(407);
                                            __builder3.AddComponentParameter(408, "id", "selectAmountEnvironmentUseNoIntegrationGas");
                                            __builder3.AddComponentParameter(409, "class", "form-select form-select-sm");
                                            __builder3.AddComponentParameter(410, "Value", Substance.Expo_AmountEnvironmentUse);
                                            // The same property as case 2 of non-gas section 2,
                                            // which uses the same list "413".
                                            __builder3.AddComponentParameter(411, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<System.Int32>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => { Substance.Expo_AmountEnvironmentUse = __value; CalculateFactors(); }, Substance.Expo_AmountEnvironmentUse)));
                                            __builder3.AddComponentParameter(412, "ValueExpression", (Expression<Func<int?>>)(() => Substance.Expo_AmountEnvironmentUse));
                                            __builder3.AddComponentParameter(413, "ChildContent", (RenderFragment)((__builder4) =>
                                            {
                                                if (PickListAmountEnvironmentFormulation != null)
                                                {
                                                    foreach (PicklistViewModel item in PickListAmountEnvironmentFormulation.OrderBy(x => x.Order_).ToList())
                                                    {
                                                        __builder4.OpenElement(414, "option");
                                                        __builder4.AddAttribute(415, "value", item.Id);
                                                        __builder4.AddContent(416, Loc.Localize(item.IdLocalize));
                                                        __builder4.CloseElement();
                                                    }
                                                }
                                            }
                                            ));
                                            __builder3.CloseComponent();
                                        }
                                    }
                                    ));
                                    __builder2.CloseComponent();
                                }
                                // These three Ids share one input: the environment processing
                                // amount, bound to Expo_AmountEnvironmentProcessing with list
                                // "414". The same property appears in case 3 of non-gas section 2.
                                if (Substance.Expo_GasRelease == 415006// 6. Formulierung einzelner Fertiggase
                                    || Substance.Expo_GasRelease == 415007//7. Fertiggas - Inhalt des Druckbehälters wird am Verbraucherort vollständig verwendet (Hochdruckmengenregler); Inhaltsmassenflüsse > 100 g/Minute
                                    || Substance.Expo_GasRelease == 415008 //8. Fertiggas - Inhalt des Druckbehälters wird am Arbeitszentrum vollständig verwendet (Hochdruckmengenregler); Inhaltsmassenflüsse > 100 g/Minute
                                    )
                                {
                                    //##### für Umwelt eingabe
                                    __builder2.OpenElement(421, "h3");
                                    __builder2.AddAttribute(422, "class", "mx-1 my-1 fw-bold fg-zenterix-dunkelgrau border-bottom border-2 border-secondary col-11");
                                    __builder2.AddAttribute(423, "style", "font-size:initial;");
                                    __builder2.AddContent(424, Loc.Localize("SD_Expo_AmountEnvironmentHeader"));
                                    __builder2.CloseElement();
                                    __builder2.AddContent(425, "\r\n                                            ");
                                    __builder2.OpenComponent<ChemSelectUI.Shared.CustomInputComponent>(426);
                                    __builder2.AddComponentParameter(427, "BootstrapWidthClass", "col-5");
                                    __builder2.AddComponentParameter(428, "LabelText", Loc.Localize("SD_Expo_AmountEnvironmentInputUserProduct"));
                                    __builder2.AddComponentParameter(429, "HideHelpButton", false);
                                    __builder2.AddComponentParameter(430, "InputName", "selectAmountEnvironmentProcessingGas");
                                    __builder2.AddComponentParameter(431, "HelpText", Loc.LocalizeHtml("SD_Expo_AmountEnvironmentInputUserProductHelp"));
                                    __builder2.AddAttribute(432, "ChildContent", (RenderFragment)((__builder3) =>
                                    {
                                        {
                                            __builder3.OpenComponent<InputSelect<int?>>(433);
                                            __builder3.AddComponentParameter(434, "id", "selectAmountEnvironmentProcessingGas");
                                            __builder3.AddComponentParameter(435, "class", "form-select form-select-sm");
                                            __builder3.AddComponentParameter(436, "Value", Substance.Expo_AmountEnvironmentProcessing);
                                            // Stores the processing amount and recalculates the
                                            // gas results.
                                            __builder3.AddComponentParameter(437, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<System.Int32>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => { Substance.Expo_AmountEnvironmentProcessing = __value; CalculateFactors(); }, Substance.Expo_AmountEnvironmentProcessing)));
                                            __builder3.AddComponentParameter(438, "ValueExpression", (Expression<Func<int?>>)(() => Substance.Expo_AmountEnvironmentProcessing));
                                            __builder3.AddComponentParameter(439, "ChildContent", (RenderFragment)((__builder4) =>
                                            {
                                                if (PickListAmountEnvironmentProcessing != null)
                                                {
                                                    foreach (PicklistViewModel item in PickListAmountEnvironmentProcessing.OrderBy(x => x.Order_).ToList())
                                                    {
                                                        __builder4.OpenElement(440, "option");
                                                        __builder4.AddAttribute(441, "value", item.Id);
                                                        __builder4.AddContent(442, Loc.Localize(item.IdLocalize));
                                                        __builder4.CloseElement();
                                                    }
                                                }
                                            }
                                            ));
                                            __builder3.CloseComponent();
                                        }
                                    }
                                    ));
                                    __builder2.CloseComponent();
                                }

                            }
                        }

                        //##### Freisetzungsszenario und Stoffkonzentration ######
                        {
                            // Section 1 (non-gas): scenario, mixture concentration, product
                            // concentration, then a hidden button to section 2. The scenario
                            // drives the use-case calculation: a changed UseCaseId goes through
                            // CalculateFactors, and the use case it returns sets the section 2
                            // flags and IsUseCaseProduct.
                            if (currentSection == 1 && !Substance.IsGas)
                            {
                                __builder2.OpenElement(465, "fieldset");
                                __builder2.AddMarkupContent(466, "<legend><h2 class=\"visually-hidden\">Szenario and concentration of substance</h2></legend>\r\n                                        ");
                                __builder2.OpenComponent<ChemSelectUI.Shared.CustomInputComponent>(467);
                                __builder2.AddComponentParameter(468, "BootstrapWidthClass", "col-7");
                                __builder2.AddComponentParameter(469, "LabelText", Loc.Localize("SD_Expo_SelectSzenario"));
                                __builder2.AddComponentParameter(470, "LabelBold", true);
                                __builder2.AddComponentParameter(471, "HideHelpButton", false);
                                __builder2.AddComponentParameter(472, "InputName", "selectUseCase");
                                __builder2.AddComponentParameter(473, "HelpText", Loc.LocalizeHtml("SD_Expo_SelectSzenarioHelp"));
                                __builder2.AddComponentParameter(474, "LabelHelpId", "selectUseCaseHelp");
                                __builder2.AddAttribute(475, "ChildContent", (RenderFragment)((__builder3) =>
                                {
                                    {
                                        // Guid? select. The first option has value "", which
                                        // parses to null, so choosing it clears UseCaseId. The
                                        // other options carry use case Ids and are sorted by name
                                        // on every render.
                                        __builder3.OpenComponent<InputSelect<Guid?>>(476);
                                        __builder3.AddComponentParameter(477, "id", "selectUseCase");
                                        __builder3.AddComponentParameter(478, "class", "form-select form-select-sm");
                                        __builder3.AddComponentParameter(479, "Value", Substance.UseCaseId);
                                        // Stores the chosen use case Id before CalculateFactors
                                        // runs, so CalculateExpositionForSubstances sees the new
                                        // scenario.
                                        __builder3.AddComponentParameter(480, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<System.Guid>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => { Substance.UseCaseId = __value; CalculateFactors(); }, Substance.UseCaseId)));
                                        __builder3.AddComponentParameter(481, "ValueExpression", (Expression<Func<Guid?>>)(() => Substance.UseCaseId));
                                        __builder3.AddComponentParameter(482, "ChildContent", (RenderFragment)((__builder4) =>
                                        {
                                            // The "not selected" option is added only when the
                                            // use-case list has loaded. With a null list the
                                            // select has no options at all.
                                            if (PicklistUseCases != null)
                                            {
                                                __builder4.OpenElement(483, "option");
                                                __builder4.AddAttribute(484, "value", "");
                                                __builder4.AddContent(485, Loc.Localize("SD_Expo_DropdownNotSelected"));
                                                __builder4.CloseElement();
                                                foreach (UseCaseViewModel item in PicklistUseCases.OrderBy(x => x.UseCaseName).ToList())
                                                {
                                                    __builder4.OpenElement(486, "option");
                                                    __builder4.AddAttribute(487, "value", item.Id);
                                                    __builder4.AddContent(488, item.UseCaseName);
                                                    __builder4.CloseElement();
                                                }
                                            }
                                        }
                                        ));
                                        __builder3.CloseComponent();
                                    }
                                }
                                ));
                                __builder2.CloseComponent();
                                __builder2.AddMarkupContent(489, "\r\n                                        <div style=\"height:12px;\"></div>\r\n                                        ");
                                __builder2.OpenComponent<ChemSelectUI.Shared.CustomInputComponent>(490);
                                __builder2.AddComponentParameter(491, "BootstrapWidthClass", "col-7");
                                __builder2.AddComponentParameter(492, "LabelText", Loc.Localize("SD_Expo_InputConcentrationInMixture"));
                                __builder2.AddComponentParameter(493, "HideHelpButton", false);
                                __builder2.AddComponentParameter(494, "InputName", "inputConcentrationInMixture");
                                __builder2.AddComponentParameter(495, "HelpText", Loc.LocalizeHtml("SD_Expo_InputConcentrationInMixtureHelp"));
                                __builder2.AddAttribute(496, "ChildContent", (RenderFragment)((__builder3) =>
                                {
                                    {
                                        __builder3.OpenComponent<InputSelect<int?>>(497);
                                        __builder3.AddComponentParameter(498, "id", "selectConcentrationInmixture");
                                        __builder3.AddComponentParameter(499, "class", "form-select form-select-sm");
                                        __builder3.AddComponentParameter(500, "Value", Substance.Expo_ConcentrationMixture);
                                        // The same property as the gas mixture input in section 5,
                                        // with the same unsorted list "409".
                                        __builder3.AddComponentParameter(501, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<System.Int32>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => { Substance.Expo_ConcentrationMixture = __value; CalculateFactors(); }, Substance.Expo_ConcentrationMixture)));
                                        __builder3.AddComponentParameter(502, "ValueExpression", (Expression<Func<int?>>)(() => Substance.Expo_ConcentrationMixture));
                                        __builder3.AddComponentParameter(503, "ChildContent", (RenderFragment)((__builder4) =>
                                        {
                                            if (PickListConcentrationMixture != null)
                                            {
                                                foreach (PicklistViewModel item in PickListConcentrationMixture)
                                                {
                                                    __builder4.OpenElement(504, "option");
                                                    __builder4.AddAttribute(505, "value", item.Id);
                                                    __builder4.AddContent(506, (MarkupString)Loc.LocalizeHtml(item.IdLocalize));
                                                    __builder4.CloseElement();
                                                }
                                            }
                                        }
                                        ));
                                        __builder3.CloseComponent();
                                    }
                                }
                                ));
                                __builder2.CloseComponent();
                                __builder2.AddContent(507, "\r\n                                        ");
                                __builder2.OpenComponent<ChemSelectUI.Shared.CustomInputComponent>(508);
                                __builder2.AddComponentParameter(509, "BootstrapWidthClass", "col-7");
                                __builder2.AddComponentParameter(510, "LabelText", Loc.Localize("SD_Expo_InputConcentrationInProduct"));
                                __builder2.AddComponentParameter(511, "HideHelpButton", false);
                                __builder2.AddComponentParameter(512, "InputName", "selectConcentrationInProduct");
                                __builder2.AddComponentParameter(513, "LabelHelpId", "labelConcentrationInProductHelp");
                                __builder2.AddComponentParameter(514, "HelpText", Loc.LocalizeHtml("SD_Expo_InputConcentrationInProductHelp"));
                                __builder2.AddAttribute(515, "ChildContent", (RenderFragment)((__builder3) =>
                                {
                                    {
                                        // Disabled while IsUseCaseProduct is false. In that state
                                        // each non-gas CalculateFactors run writes 410001 into
                                        // Expo_ConcentrationProduct, so the disabled select shows
                                        // that forced value.
                                        __builder3.OpenComponent<InputSelect<int?>>(516);
                                        __builder3.AddComponentParameter(517, "id", "selectConcentrationInProduct");
                                        __builder3.AddComponentParameter(518, "disabled", !IsUseCaseProduct);
                                        __builder3.AddComponentParameter(519, "class", "form-select form-select-sm");
                                        __builder3.AddComponentParameter(520, "Value", Substance.Expo_ConcentrationProduct);
                                        // When the select is enabled, a chosen value is kept,
                                        // because the override in CalculateFactors runs only while
                                        // IsUseCaseProduct is false.
                                        __builder3.AddComponentParameter(521, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<System.Int32>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => { Substance.Expo_ConcentrationProduct = __value; CalculateFactors(); }, Substance.Expo_ConcentrationProduct)));
                                        __builder3.AddComponentParameter(522, "ValueExpression", (Expression<Func<int?>>)(() => Substance.Expo_ConcentrationProduct));
                                        __builder3.AddComponentParameter(523, "ChildContent", (RenderFragment)((__builder4) =>
                                        {
                                            if (PickListConcentrationProduct != null)
                                            {
                                                foreach (PicklistViewModel item in PickListConcentrationProduct)
                                                {
                                                    __builder4.OpenElement(524, "option");
                                                    __builder4.AddAttribute(525, "value", item.Id);
                                                    __builder4.AddContent(526, (MarkupString)Loc.LocalizeHtml(item.IdLocalize));
                                                    __builder4.CloseElement();
                                                }
                                            }
                                        }
                                        ));
                                        __builder3.CloseComponent();
                                        __builder3.AddContent(527, "\r\n                                            ");
                                        __builder3.OpenElement(528, "span");
                                        __builder3.AddAttribute(529, "style", "font-size:x-small; color:darkred;");
                                        __builder3.AddContent(530, Loc.Localize("SD_Expo_InputConcentrationInProductInfo"));
                                        __builder3.CloseElement();
                                    }
                                }
                                ));
                                __builder2.CloseComponent();
                                __builder2.CloseElement();
                                // A visually-hidden button that switches to section 2, so keyboard
                                // and screen-reader users can move on without going back to the
                                // tab bar. Its label is fixed text, not a localized key.
                                __builder2.OpenElement(531, "button");
                                __builder2.AddAttribute(532, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                                {
                                    ShowSection(2); //naviagate to Anwendungsmengen -Section
                                }));
                                __builder2.AddAttribute(533, "class", "link-dark visually-hidden");
                                __builder2.AddContent(534, "Weiter zu Fragen zu Anwendungsmengen");
                                __builder2.CloseElement();
                            }
                        }
                        //##### Anwendungsmenge #######
                        {
                            // Section 2 (non-gas amounts). Four flags set by CalculateFactors
                            // decide what shows: IsUseCaseFormulation, IsWorkerRelevance,
                            // IsConsumerRelevance and IsUseCaseUse. Where a flag hides an input, a
                            // short localized note takes its place, so the user sees why the field
                            // is missing.
                            if (currentSection == 2 && !Substance.IsGas)
                            {
                                __builder2.OpenElement(535, "div");
                                __builder2.AddAttribute(536, "class", "col col-12 flex-fill d-flex flex-row p-1 ps-2 mx-0 my-2 rounded-1 bg-zenterix-dunkelgrau text-white");
                                __builder2.OpenElement(537, "h2");
                                __builder2.AddAttribute(538, "id", "headerPC");
                                __builder2.AddAttribute(539, "class", "h6 mb-0 me-auto");
                                __builder2.AddContent(540, Loc.Localize("SD_Expo_AmountHeader"));
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                                __builder2.AddContent(541, "\r\n                                    ");
                                __builder2.OpenElement(542, "h3");
                                __builder2.AddAttribute(543, "class", "mx-1 my-0 fw-bold fg-zenterix-dunkelgrau border-bottom border-2 border-secondary col-11");
                                __builder2.AddAttribute(544, "style", "font-size:initial;");
                                __builder2.AddContent(545, Loc.Localize("SD_Expo_AmountWorkingPlaceHeader"));
                                __builder2.CloseElement();
                                //FORMULATION
                                {
                                    // Example: a use case with Expo_Formulation false sets
                                    // IsUseCaseFormulation to false. This select then gives way to
                                    // the no-formulation note, and the environment block below
                                    // drops its formulation select as well.
                                    if (IsUseCaseFormulation)
                                    {
                                        //##### Auswahl Ort der Formulierung
                                        __builder2.OpenComponent<ChemSelectUI.Shared.CustomInputComponent>(546);
                                        __builder2.AddComponentParameter(547, "BootstrapWidthClass", "col-5");
                                        __builder2.AddComponentParameter(548, "LabelText", Loc.Localize("SD_Expo_AmountWorkingPlaceInputFormulation"));
                                        __builder2.AddComponentParameter(549, "HideHelpButton", false);
                                        __builder2.AddComponentParameter(550, "InputName", "selectAmountWorkingPlaceFormulation");
                                        __builder2.AddComponentParameter(551, "HelpText", Loc.LocalizeHtml("SD_Expo_AmountWorkingPlaceInputFormulationHelp"));
                                        __builder2.AddAttribute(552, "ChildContent", (RenderFragment)((__builder3) =>
                                        {
                                            {
                                                __builder3.OpenComponent<InputSelect<int?>>(553);
                                                __builder3.AddComponentParameter(554, "id", "selectAmountWorkingPlaceFormulation");
                                                __builder3.AddComponentParameter(555, "class", "form-select form-select-sm");
                                                __builder3.AddComponentParameter(556, "Value", Substance.Expo_AmountWorkingPlaceFormulation);
                                                // Stores the formulation amount and recalculates.
                                                // The new use case may change the flags and so the
                                                // layout of this section.
                                                __builder3.AddComponentParameter(557, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<System.Int32>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => { Substance.Expo_AmountWorkingPlaceFormulation = __value; CalculateFactors(); }, Substance.Expo_AmountWorkingPlaceFormulation)));
                                                __builder3.AddComponentParameter(558, "ValueExpression", (Expression<Func<int?>>)(() => Substance.Expo_AmountWorkingPlaceFormulation));
                                                __builder3.AddComponentParameter(559, "ChildContent", (RenderFragment)((__builder4) =>
                                                {
                                                    if (PickListAmountWorkingPlace != null)
                                                    {
                                                        foreach (PicklistViewModel item in PickListAmountWorkingPlace.OrderBy(x => x.Order_).ToList())
                                                        {
                                                            __builder4.OpenElement(560, "option");
                                                            __builder4.AddAttribute(561, "value", item.Id);
                                                            __builder4.AddContent(562, Loc.Localize(item.IdLocalize));
                                                            __builder4.CloseElement();
                                                        }
                                                    }
                                                }
                                                ));
                                                __builder3.CloseComponent();
                                            }
                                        }
                                        ));
                                        __builder2.CloseComponent();
                                    }
                                    else
                                    {
                                        __builder2.OpenElement(563, "p");
                                        __builder2.AddAttribute(564, "class", "fg-zenterix-dunkelflieder m-0 ms-2");
                                        __builder2.AddContent(565, Loc.Localize("SD_Expo_AmountWorkingPlaceNoFormulation"));
                                        __builder2.CloseElement();
                                    }

                                    //WORKING PLACE
                                    if (IsWorkerRelevance)
                                    {
                                        // Shown when the use case's
                                        // Expo_Relevance_CommercialConsumer is anything but 2; for
                                        // 2, the no-worker note replaces it. Binds
                                        // Expo_AmountWorkingPlace with list "404", the same list
                                        // as the formulation select above.
                                        __builder2.OpenComponent<ChemSelectUI.Shared.CustomInputComponent>(566);
                                        __builder2.AddComponentParameter(567, "BootstrapWidthClass", "col-5");
                                        __builder2.AddComponentParameter(568, "LabelText", Loc.Localize("SD_Expo_AmountWorkingPlaceInput"));
                                        __builder2.AddComponentParameter(569, "HideHelpButton", false);
                                        __builder2.AddComponentParameter(570, "InputName", "selectAmountWorkingPlace");
                                        __builder2.AddComponentParameter(571, "HelpText", Loc.LocalizeHtml("SD_Expo_AmountWorkingPlaceInputHelp"));
                                        __builder2.AddAttribute(572, "ChildContent", (RenderFragment)((__builder3) =>
                                        {
                                            {
                                                __builder3.OpenComponent<InputSelect<int?>>(573);
                                                __builder3.AddComponentParameter(574, "id", "selectAmountWorkingPlace");
                                                __builder3.AddComponentParameter(575, "class", "form-select form-select-sm");
                                                __builder3.AddComponentParameter(576, "Value", Substance.Expo_AmountWorkingPlace);
                                                // Stores the workplace amount before recalculating,
                                                // so the computed use case reflects it.
                                                __builder3.AddComponentParameter(577, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<System.Int32>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => { Substance.Expo_AmountWorkingPlace = __value; CalculateFactors(); }, Substance.Expo_AmountWorkingPlace)));
                                                __builder3.AddComponentParameter(578, "ValueExpression", (Expression<Func<int?>>)(() => Substance.Expo_AmountWorkingPlace));
                                                __builder3.AddComponentParameter(579, "ChildContent", (RenderFragment)((__builder4) =>
                                                {
                                                    if (PickListAmountWorkingPlace != null)
                                                    {
                                                        foreach (PicklistViewModel item in PickListAmountWorkingPlace.OrderBy(x => x.Order_).ToList())
                                                        {
                                                            __builder4.OpenElement(580, "option");
                                                            __builder4.AddAttribute(581, "value", item.Id);
                                                            __builder4.AddContent(582, Loc.Localize(item.IdLocalize));
                                                            __builder4.CloseElement();
                                                        }
                                                    }
                                                }
                                                ));
                                                __builder3.CloseComponent();
                                            }
                                        }
                                        ));
                                        __builder2.CloseComponent();
                                    }
                                    else
                                    {
                                        __builder2.OpenElement(583, "p");
                                        __builder2.AddAttribute(584, "class", "fg-zenterix-dunkelflieder m-0 ms-2");
                                        __builder2.AddContent(585, Loc.Localize("SD_Expo_AmountWorkingPlaceNoWorker"));
                                        __builder2.CloseElement();
                                    }

                                    //##### Auswahl Verbraucher
                                    __builder2.OpenElement(586, "h3");
                                    __builder2.AddAttribute(587, "class", "mx-1 my-1 fw-bold fg-zenterix-dunkelgrau border-bottom border-2 border-secondary col-11");
                                    __builder2.AddAttribute(588, "style", "font-size:initial;");
                                    __builder2.AddContent(589, Loc.Localize("SD_Expo_AmountConsumerHeader"));
                                    __builder2.CloseElement();
                                    // Consumer relevance is the mirror case: the input is hidden
                                    // only when Expo_Relevance_CommercialConsumer is 1. Values 1
                                    // and 2 each hide one group, and any other value shows both.
                                    if (IsConsumerRelevance)
                                    {
                                        __builder2.OpenComponent<ChemSelectUI.Shared.CustomInputComponent>(590);
                                        __builder2.AddComponentParameter(591, "BootstrapWidthClass", "col-5");
                                        __builder2.AddComponentParameter(592, "LabelText", Loc.Localize("SD_Expo_AmountConsumerInput"));
                                        __builder2.AddComponentParameter(593, "HideHelpButton", false);
                                        __builder2.AddComponentParameter(594, "InputName", "selectAmountConsumer");
                                        __builder2.AddComponentParameter(595, "HelpText", Loc.LocalizeHtml("SD_Expo_AmountConsumerInputHelp"));
                                        __builder2.AddAttribute(596, "ChildContent", (RenderFragment)((__builder3) =>
                                        {
                                            {
                                                __builder3.OpenComponent<InputSelect<int?>>(597);
                                                __builder3.AddComponentParameter(598, "id", "selectAmountConsumer");
                                                __builder3.AddComponentParameter(599, "class", "form-select form-select-sm");
                                                __builder3.AddComponentParameter(600, "Value", Substance.Expo_AmountConsumer);
                                                // Stores the consumer amount (list "405", sorted by
                                                // Order_) and recalculates.
                                                __builder3.AddComponentParameter(601, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<System.Int32>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => { Substance.Expo_AmountConsumer = __value; CalculateFactors(); }, Substance.Expo_AmountConsumer)));
                                                __builder3.AddComponentParameter(602, "ValueExpression", (Expression<Func<int?>>)(() => Substance.Expo_AmountConsumer));
                                                __builder3.AddComponentParameter(603, "ChildContent", (RenderFragment)((__builder4) =>
                                                {
                                                    if (PickListAmountConsumer != null)
                                                    {
                                                        foreach (PicklistViewModel item in PickListAmountConsumer.OrderBy(x => x.Order_).ToList())
                                                        {
                                                            __builder4.OpenElement(604, "option");
                                                            __builder4.AddAttribute(605, "value", item.Id);
                                                            __builder4.AddContent(606, Loc.Localize(item.IdLocalize));
                                                            __builder4.CloseElement();
                                                        }
                                                    }
                                                }
                                                ));
                                                __builder3.CloseComponent();
                                            }
                                        }
                                        ));
                                        __builder2.CloseComponent();
                                    }
                                    else
                                    {
                                        __builder2.OpenElement(607, "p");
                                        __builder2.AddAttribute(608, "class", "fg-zenterix-dunkelflieder m-0 ms-2");
                                        __builder2.AddContent(609, Loc.Localize("SD_Expo_AmountConsumerNoConsumer"));
                                        __builder2.CloseElement();
                                    }

                                    //##### Auswahl Umwelt
                                    __builder2.OpenElement(610, "h3");
                                    __builder2.AddAttribute(611, "class", "mx-1 my-1 fw-bold fg-zenterix-dunkelgrau border-bottom border-2 border-secondary col-11");
                                    __builder2.AddAttribute(612, "style", "font-size:initial;");
                                    __builder2.AddContent(613, Loc.Localize("SD_Expo_AmountEnvironmentHeader"));
                                    __builder2.CloseElement();
                                    //CASE 1: FORMULIERUNG
                                    if (IsUseCaseFormulation)
                                    {
                                        // In the environment block exactly one of three cases
                                        // renders, chosen by IsUseCaseFormulation and
                                        // IsUseCaseUse. Formulation shows this select. Use without
                                        // formulation shows the use amount plus emission
                                        // reduction. Neither shows a note plus the processing and
                                        // consumer-product selects.
                                        __builder2.OpenComponent<ChemSelectUI.Shared.CustomInputComponent>(614);
                                        __builder2.AddComponentParameter(615, "BootstrapWidthClass", "col-5");
                                        __builder2.AddComponentParameter(616, "LabelText", Loc.Localize("SD_Expo_AmountEnvironmentInputFormulation"));
                                        __builder2.AddComponentParameter(617, "HideHelpButton", false);
                                        __builder2.AddComponentParameter(618, "InputName", "selectAmountEnvironmentFormulation");
                                        __builder2.AddComponentParameter(619, "HelpText", Loc.LocalizeHtml("SD_Expo_AmountEnvironmentFormulationInputHelp"));
                                        __builder2.AddAttribute(620, "ChildContent", (RenderFragment)((__builder3) =>
                                        {
                                            {
                                                __builder3.OpenComponent<InputSelect<int?>>(621);
                                                __builder3.AddComponentParameter(622, "id", "selectAmountEnvironmentFormulation");
                                                __builder3.AddComponentParameter(623, "class", "form-select form-select-sm");
                                                __builder3.AddComponentParameter(624, "Value", Substance.Expo_AmountEnvironmentFormulation);
                                                // Stores the environment formulation amount (list
                                                // "413") and recalculates.
                                                __builder3.AddComponentParameter(625, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<System.Int32>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => { Substance.Expo_AmountEnvironmentFormulation = __value; CalculateFactors(); }, Substance.Expo_AmountEnvironmentFormulation)));
                                                __builder3.AddComponentParameter(626, "ValueExpression", (Expression<Func<int?>>)(() => Substance.Expo_AmountEnvironmentFormulation));
                                                __builder3.AddComponentParameter(627, "ChildContent", (RenderFragment)((__builder4) =>
                                                {
                                                    if (PickListAmountEnvironmentFormulation != null)
                                                    {
                                                        foreach (PicklistViewModel item in PickListAmountEnvironmentFormulation.OrderBy(x => x.Order_).ToList())
                                                        {
                                                            __builder4.OpenElement(628, "option");
                                                            __builder4.AddAttribute(629, "value", item.Id);
                                                            __builder4.AddContent(630, Loc.Localize(item.IdLocalize));
                                                            __builder4.CloseElement();
                                                        }
                                                    }
                                                }
                                                ));
                                                __builder3.CloseComponent();
                                            }
                                        }
                                        ));
                                        __builder2.CloseComponent();
                                    }
                                    else
                                    {
                                        __builder2.OpenElement(631, "p");
                                        __builder2.AddAttribute(632, "class", "fg-zenterix-dunkelflieder m-0 ms-2");
                                        __builder2.AddContent(633, Loc.Localize("SD_Expo_AmountEnvironmentNoFormulation"));
                                        __builder2.CloseElement();
                                    }

                                    //CASE 2: CUSTOM USE & NO Formulation
                                    if (!IsUseCaseFormulation && IsUseCaseUse)
                                    {
                                        //5a; if not PC1 (no Formulation) and if Entsorgung is given
                                        __builder2.OpenComponent<ChemSelectUI.Shared.CustomInputComponent>(634);
                                        // Case 2 use amount: bound to Expo_AmountEnvironmentUse
                                        // with options from list "413", followed by a remark span
                                        // inside the same wrapper. The help button is hidden.
                                        __builder2.AddComponentParameter(635, "BootstrapWidthClass", "col-5");
                                        __builder2.AddComponentParameter(636, "LabelText", Loc.Localize("SD_Expo_AmountEnvironmentInputCustomer"));
                                        __builder2.AddComponentParameter(637, "HideHelpButton", true);
                                        __builder2.AddComponentParameter(638, "InputName", "selectAmountEnvironmentUseNoIntegration");
                                        __builder2.AddComponentParameter(639, "HelpText", "| B1 |");
                                        __builder2.AddAttribute(640, "ChildContent", (RenderFragment)((__builder3) =>
                                        {
                                            {
                                                __builder3.OpenComponent<InputSelect<int?>>(641);
                                                __builder3.AddComponentParameter(642, "id", "selectAmountEnvironmentUseNoIntegration");
                                                __builder3.AddComponentParameter(643, "class", "form-select form-select-sm");
                                                __builder3.AddComponentParameter(644, "Value", Substance.Expo_AmountEnvironmentUse);
                                                // The same property as the gas environment-use input
                                                // in section 6.
                                                __builder3.AddComponentParameter(645, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<System.Int32>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => { Substance.Expo_AmountEnvironmentUse = __value; CalculateFactors(); }, Substance.Expo_AmountEnvironmentUse)));
                                                __builder3.AddComponentParameter(646, "ValueExpression", (Expression<Func<int?>>)(() => Substance.Expo_AmountEnvironmentUse));
                                                __builder3.AddComponentParameter(647, "ChildContent", (RenderFragment)((__builder4) =>
                                                {
                                                    if (PickListAmountEnvironmentFormulation != null)
                                                    {
                                                        foreach (PicklistViewModel item in PickListAmountEnvironmentFormulation.OrderBy(x => x.Order_).ToList())
                                                        {
                                                            __builder4.OpenElement(648, "option");
                                                            __builder4.AddAttribute(649, "value", item.Id);
                                                            __builder4.AddContent(650, Loc.Localize(item.IdLocalize));
                                                            __builder4.CloseElement();
                                                        }
                                                    }
                                                }
                                                ));
                                                __builder3.CloseComponent();
                                                __builder3.AddContent(651, "\r\n                                            ");
                                                __builder3.OpenElement(652, "span");
                                                __builder3.AddAttribute(653, "class", "fg-zenterix-dunkelfuchsia");
                                                __builder3.AddContent(654, Loc.Localize("SD_Expo_AmountEnvironmentInputCustomerRemark"));
                                                __builder3.CloseElement();
                                            }
                                        }
                                        ));
                                        __builder2.CloseComponent();
                                        __builder2.AddContent(655, "\r\n                                        ");
                                        // The emission reduction select binds
                                        // Expo_AmountEnvironmentUseEmissionReduction with list
                                        // "417". It appears only together with the use amount
                                        // above and has no help text.
                                        __builder2.OpenComponent<ChemSelectUI.Shared.CustomInputComponent>(656);
                                        __builder2.AddComponentParameter(657, "BootstrapWidthClass", "col-5");
                                        __builder2.AddComponentParameter(658, "LabelText", Loc.Localize("SD_Expo_AmountEnvironmentInputEmissionReduction"));
                                        __builder2.AddComponentParameter(659, "HideHelpButton", true);
                                        __builder2.AddComponentParameter(660, "InputName", "selectB1EmissionReduction");
                                        __builder2.AddAttribute(661, "ChildContent", (RenderFragment)((__builder3) =>
                                        {
                                            {
                                                __builder3.OpenComponent<InputSelect<int?>>(662);
                                                __builder3.AddComponentParameter(663, "id", "selectB1EmissionReduction");
                                                __builder3.AddComponentParameter(664, "class", "form-select form-select-sm");
                                                __builder3.AddComponentParameter(665, "Value", Substance.Expo_AmountEnvironmentUseEmissionReduction);
                                                // Stores the reduction choice and recalculates like
                                                // every other select.
                                                __builder3.AddComponentParameter(666, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<System.Int32>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => { Substance.Expo_AmountEnvironmentUseEmissionReduction = __value; CalculateFactors(); }, Substance.Expo_AmountEnvironmentUseEmissionReduction)));
                                                __builder3.AddComponentParameter(667, "ValueExpression", (Expression<Func<int?>>)(() => Substance.Expo_AmountEnvironmentUseEmissionReduction));
                                                __builder3.AddComponentParameter(668, "ChildContent", (RenderFragment)((__builder4) =>
                                            {
                                                if (PickListAmountEnvironmentUseEmissionReduction != null)
                                                {
                                                    foreach (PicklistViewModel item in PickListAmountEnvironmentUseEmissionReduction.OrderBy(x => x.Order_).ToList())
                                                    {
                                                        __builder4.OpenElement(669, "option");
                                                        __builder4.AddAttribute(670, "value", item.Id);
                                                        __builder4.AddContent(671, Loc.Localize(item.IdLocalize));
                                                        __builder4.CloseElement();
                                                    }
                                                }
                                            }
                                            ));
                                                __builder3.CloseComponent();
                                        }
                                    }
                                    ));
                                        __builder2.CloseComponent();
                                    }

                                    // Case 3, neither formulation nor use: a note replaces the use
                                    // input, then the processing amount (list "414") and the
                                    // consumer-product choice (list "416") follow.
                                    if (!IsUseCaseFormulation && !IsUseCaseUse)
                                    {
                                        // CASE 3: NO Formulation no Use
                                        __builder2.OpenElement(672, "p");
                                        __builder2.AddAttribute(673, "class", "fg-zenterix-dunkelflieder m-0 ms-2");
                                        __builder2.AddContent(674, Loc.Localize("SD_Expo_AmountEnvironmentInputCustomerNoB1"));
                                        __builder2.CloseElement();
                                        __builder2.AddContent(675, "\r\n                                        ");
                                        __builder2.OpenComponent<ChemSelectUI.Shared.CustomInputComponent>(676);
                                        __builder2.AddComponentParameter(677, "BootstrapWidthClass", "col-5");
                                        __builder2.AddComponentParameter(678, "LabelText", Loc.Localize("SD_Expo_AmountEnvironmentInputUserProduct"));
                                        __builder2.AddComponentParameter(679, "HideHelpButton", false);
                                        __builder2.AddComponentParameter(680, "LabelHelpId", "selectAmountEnvironmentalProcessingHelp");
                                        __builder2.AddComponentParameter(681, "InputName", "selectAmountEnvironmentProcessing");
                                        __builder2.AddComponentParameter(682, "HelpText", Loc.LocalizeHtml("SD_Expo_AmountEnvironmentInputUserProductHelp"));
                                        __builder2.AddAttribute(683, "ChildContent", (RenderFragment)((__builder3) =>
                                        {
                                            {
                                                __builder3.OpenComponent<InputSelect<int?>>(684);
                                                __builder3.AddComponentParameter(685, "id", "selectAmountEnvironmentProcessing");
                                                __builder3.AddComponentParameter(686, "aria-describedby", "selectAmountEnvironmentalProcessingHelp");
                                                __builder3.AddComponentParameter(687, "class", "form-select form-select-sm");
                                                __builder3.AddComponentParameter(688, "Value", Substance.Expo_AmountEnvironmentProcessing);
                                                // Stores the processing amount. The same property is
                                                // bound in section 6 for the gas Ids 415006 to
                                                // 415008.
                                                __builder3.AddComponentParameter(689, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<System.Int32>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => { Substance.Expo_AmountEnvironmentProcessing = __value; CalculateFactors(); }, Substance.Expo_AmountEnvironmentProcessing)));
                                                __builder3.AddComponentParameter(690, "ValueExpression", (Expression<Func<int?>>)(() => Substance.Expo_AmountEnvironmentProcessing));
                                                __builder3.AddComponentParameter(691, "ChildContent", (RenderFragment)((__builder4) =>
                                            {
                                                if (PickListAmountEnvironmentProcessing != null)
                                                {
                                                    foreach (PicklistViewModel item in PickListAmountEnvironmentProcessing.OrderBy(x => x.Order_).ToList())
                                                    {
                                                        __builder4.OpenElement(692, "option");
                                                        __builder4.AddAttribute(693, "value", item.Id);
                                                        __builder4.AddContent(694, Loc.Localize(item.IdLocalize));
                                                        __builder4.CloseElement();
                                                    }
                                                }
                                            }
                                            ));
                                                __builder3.CloseComponent();
                                        }
                                    }
                                    ));
                                        __builder2.CloseComponent();
                                        __builder2.AddContent(695, "\r\n                                        ");
                                        // The consumer-product select binds
                                        // Expo_AmountEnvironmentProcessingConsumerProduct.
                                        // HideHelpButton is true and no HelpText is passed.
                                        __builder2.OpenComponent<ChemSelectUI.Shared.CustomInputComponent>(696);
                                        __builder2.AddComponentParameter(697, "BootstrapWidthClass", "col-5");
                                        __builder2.AddComponentParameter(698, "LabelText", Loc.Localize("SD_Expo_AmountEnvironmentInputConsumerProduct"));
                                        __builder2.AddComponentParameter(699, "HideHelpButton", true);
                                        __builder2.AddComponentParameter(700, "InputName", "selectB2IsConsumerProduct");
                                        __builder2.AddAttribute(701, "ChildContent", (RenderFragment)((__builder3) =>
                                        {
                                            {
                                                __builder3.OpenComponent<InputSelect<int?>>(702);
                                                __builder3.AddComponentParameter(703, "id", "selectB2IsConsumerProduct");
                                                __builder3.AddComponentParameter(704, "class", "form-select form-select-sm");
                                                __builder3.AddComponentParameter(705, "Value", Substance.Expo_AmountEnvironmentProcessingConsumerProduct);
                                                // Stores the consumer-product choice and
                                                // recalculates.
                                                __builder3.AddComponentParameter(706, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<System.Int32>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => { Substance.Expo_AmountEnvironmentProcessingConsumerProduct = __value; CalculateFactors(); }, Substance.Expo_AmountEnvironmentProcessingConsumerProduct)));
                                                __builder3.AddComponentParameter(707, "ValueExpression", (Expression<Func<int?>>)(() => Substance.Expo_AmountEnvironmentProcessingConsumerProduct));
                                                __builder3.AddComponentParameter(708, "ChildContent", (RenderFragment)((__builder4) =>
                                            {
                                                if (PickListAmountEnvironmentProcessingConsumerProduct != null)
                                                {
                                                    foreach (PicklistViewModel item in PickListAmountEnvironmentProcessingConsumerProduct.OrderBy(x => x.Order_).ToList())
                                                    {
                                                        __builder4.OpenElement(709, "option");
                                                        __builder4.AddAttribute(710, "value", item.Id);
                                                        __builder4.AddContent(711, Loc.Localize(item.IdLocalize));
                                                        __builder4.CloseElement();
                                                    }
                                                }
                                            }
                                            ));
                                                __builder3.CloseComponent();
                                        }
                                    }
                                    ));
                                        __builder2.CloseComponent();
                                    }
                                }
                            }
                        }
                        {
                            // Section 3 (non-gas): vapour pressure, dustiness, water solubility
                            // and degradability, each a select that saves through
                            // CalculateFactors. This section renders only when IsGas is false, so
                            // the IsGas parts of the disabled conditions below are false here.
                            if (currentSection == 3 && !Substance.IsGas)
                            {
                                //DRITTER BUTTON; Physikalisch-chemische Parameter
                                __builder2.OpenElement(712, "section");
                                __builder2.AddAttribute(713, "class", "p-0");
                                __builder2.AddAttribute(714, "id", "sectionPhysicalChemicalParameters");
                                __builder2.OpenElement(715, "div");
                                __builder2.AddAttribute(716, "class", "col col-12 flex-fill d-flex flex-row p-1 ps-2 mx-0 my-2 rounded-1 bg-zenterix-dunkelgrau text-white");
                                __builder2.OpenElement(717, "h2");
                                __builder2.AddAttribute(718, "id", "headerPC");
                                __builder2.AddAttribute(719, "class", "h6 mb-0 me-auto");
                                __builder2.AddContent(720, Loc.Localize("SD_Expo_ParameterHeader"));
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                                __builder2.AddContent(721, "\r\n                                        ");
                                __builder2.OpenElement(722, "fieldset");
                                __builder2.OpenElement(723, "legend");
                                __builder2.AddAttribute(724, "class", "visually-hidden");
                                __builder2.AddContent(725, Loc.Localize("SD_Expo_ParameterHeader"));
                                __builder2.CloseElement();
                                __builder2.AddContent(726, "\r\n                                            ");

                                //VAPOR PRESSURE
                                __builder2.OpenComponent<ChemSelectUI.Shared.CustomInputComponent>(727);
                                __builder2.AddComponentParameter(728, "BootstrapWidthClass", "col-7");
                                __builder2.AddComponentParameter(729, "LabelText", Loc.Localize("SD_Expo_ParameterInputVapourPressure"));
                                __builder2.AddComponentParameter(730, "HideHelpButton", false);
                                __builder2.AddComponentParameter(731, "InputName", "selectVapourPressure1");
                                __builder2.AddComponentParameter(732, "HelpText", Loc.LocalizeHtml("SD_Expo_ParameterInputVapourPressureHelp"));
                                __builder2.AddAttribute(733, "ChildContent", (RenderFragment)((__builder3) =>
                                {
                                    {
                                        // The select is disabled for solids and gases. For solids a
                                        // remark is added below the select.
                                        __builder3.OpenComponent<InputSelect<int?>>(734);
                                        __builder3.AddComponentParameter(735, "id", "selectVapourPressure1");
                                        __builder3.AddComponentParameter(736, "disabled", Substance.IsSolid || Substance.IsGas);
                                        __builder3.AddComponentParameter(737, "class", "form-select form-select-sm select-border");
                                        __builder3.AddComponentParameter(738, "Value", Substance.Expo_VapourPressure);
                                        // Stores the vapour pressure (list "401", sorted by
                                        // Order_) and recalculates. A disabled select keeps
                                        // whatever value Substance already holds.
                                        __builder3.AddComponentParameter(739, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<System.Int32>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => { Substance.Expo_VapourPressure = __value; CalculateFactors(); }, Substance.Expo_VapourPressure)));
                                        __builder3.AddComponentParameter(740, "ValueExpression", (Expression<Func<int?>>)(() => Substance.Expo_VapourPressure));
                                        __builder3.AddComponentParameter(741, "ChildContent", (RenderFragment)((__builder4) =>
                                        {
                                            if (PickListVaporPressure != null)
                                            {
                                                foreach (PicklistViewModel item in PickListVaporPressure.OrderBy(x => x.Order_).ToList())
                                                {
                                                    __builder4.OpenElement(742, "option");
                                                    __builder4.AddAttribute(743, "value", item.Id);
                                                    __builder4.AddContent(744, Loc.Localize(item.IdLocalize));
                                                    __builder4.CloseElement();
                                                }
                                            }
                                        }
                                        ));
                                        __builder3.CloseComponent();
                                        if (Substance.IsSolid)
                                        {
                                            __builder3.OpenElement(745, "p");
                                            __builder3.AddAttribute(746, "class", "small p-0 m-0 ms-1");
                                            __builder3.AddContent(747, Loc.Localize("SD_Expo_ParameterSubstanceIsSolid"));
                                            __builder3.CloseElement();
                                        }
                                    }
                                }
                                ));
                                __builder2.CloseComponent();

                                //DUSTINESS
                                __builder2.AddContent(748, "\r\n                                            ");
                                // Dustiness comes from list "402", sorted by Order_, with option
                                // text rendered as markup.
                                __builder2.OpenComponent<ChemSelectUI.Shared.CustomInputComponent>(749);
                                __builder2.AddComponentParameter(750, "BootstrapWidthClass", "col-7");
                                __builder2.AddComponentParameter(751, "LabelText", Loc.Localize("SD_Expo_ParameterInputDustiness"));
                                __builder2.AddComponentParameter(752, "HideHelpButton", false);
                                __builder2.AddComponentParameter(753, "InputName", "selectDust");
                                __builder2.AddComponentParameter(754, "HelpText", Loc.LocalizeHtml("SD_Expo_ParameterInputDustinessHelp"));
                                __builder2.AddAttribute(755, "ChildContent", (RenderFragment)((__builder3) =>
                                {
                                    {
                                        __builder3.OpenComponent<InputSelect<int?>>(756);
                                        __builder3.AddComponentParameter(757, "id", "selectdust");
                                        __builder3.AddComponentParameter(758, "disabled", Substance.IsGas);
                                        __builder3.AddComponentParameter(759, "class", "form-select form-select-sm");
                                        __builder3.AddComponentParameter(760, "Value", Substance.Expo_Dustiness);
                                        // Stores the dustiness and recalculates.
                                        __builder3.AddComponentParameter(761, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<System.Int32>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => { Substance.Expo_Dustiness = __value; CalculateFactors(); }, Substance.Expo_Dustiness)));
                                        __builder3.AddComponentParameter(762, "ValueExpression", (Expression<Func<int?>>)(() => Substance.Expo_Dustiness));
                                        __builder3.AddComponentParameter(763, "ChildContent", (RenderFragment)((__builder4) =>
                                        {
                                            if (PickListDust != null)
                                            {
                                                foreach (PicklistViewModel item in PickListDust.OrderBy(x => x.Order_).ToList())
                                                {
                                                    __builder4.OpenElement(764, "option");
                                                    __builder4.AddAttribute(765, "value", item.Id);
                                                    __builder4.AddContent(766, (MarkupString)Loc.LocalizeHtml(item.IdLocalize));
                                                    __builder4.CloseElement();
                                                }
                                            }
                                        }
                                        ));
                                        __builder3.CloseComponent();
                                    }
                                }
                                ));
                                __builder2.CloseComponent();

                                //WATERSOLUBILITY
                                __builder2.AddContent(767, "\r\n                                            ");
                                // Water solubility comes from list "403". Unlike vapour pressure
                                // and dustiness, it has no disabled condition.
                                __builder2.OpenComponent<ChemSelectUI.Shared.CustomInputComponent>(768);
                                __builder2.AddComponentParameter(769, "BootstrapWidthClass", "col-7");
                                __builder2.AddComponentParameter(770, "LabelText", Loc.Localize("SD_Expo_ParameterInputWaterSolubility"));
                                __builder2.AddComponentParameter(771, "HideHelpButton", false);
                                __builder2.AddComponentParameter(772, "InputName", "selectSolubility");
                                __builder2.AddComponentParameter(773, "HelpText", Loc.LocalizeHtml("SD_Expo_ParameterInputWaterSolubilityHelp"));
                                __builder2.AddAttribute(774, "ChildContent", (RenderFragment)((__builder3) =>
                                {
                                    {
                                        __builder3.OpenComponent<InputSelect<int?>>(775);
                                        __builder3.AddComponentParameter(776, "id", "selectSolubility");
                                        __builder3.AddComponentParameter(777, "class", "form-select form-select-sm");
                                        __builder3.AddComponentParameter(778, "Value", Substance.Expo_WaterSolubility);
                                        // Stores the water solubility and recalculates.
                                        __builder3.AddComponentParameter(779, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<System.Int32>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => { Substance.Expo_WaterSolubility = __value; CalculateFactors(); }, Substance.Expo_WaterSolubility)));
                                        __builder3.AddComponentParameter(780, "ValueExpression", (Expression<Func<int?>>)(() => Substance.Expo_WaterSolubility));
                                        __builder3.AddComponentParameter(781, "ChildContent", (RenderFragment)((__builder4) =>
                                        {
                                            if (PickListWaterSolubility != null)
                                            {
                                                foreach (PicklistViewModel item in PickListWaterSolubility.OrderBy(x => x.Order_).ToList())
                                                {
                                                    __builder4.OpenElement(782, "option");
                                                    __builder4.AddAttribute(783, "value", item.Id);
                                                    __builder4.AddContent(784, (MarkupString)Loc.LocalizeHtml(item.IdLocalize));
                                                    __builder4.CloseElement();
                                                }
                                            }
                                        }
                                        ));
                                        __builder3.CloseComponent();
                                    }
                                }
                                ));
                                __builder2.CloseComponent();

                                //DEGRADABILITY
                                __builder2.AddContent(785, "\r\n                                            ");
                                // Same binding and list as the degradability input in gas section
                                // 5, but with unsuffixed ids and markup option text.
                                __builder2.OpenComponent<ChemSelectUI.Shared.CustomInputComponent>(786);
                                __builder2.AddComponentParameter(787, "BootstrapWidthClass", "col-7");
                                __builder2.AddComponentParameter(788, "LabelText", Loc.Localize("SD_Expo_ParameterInputDegradability"));
                                __builder2.AddComponentParameter(789, "HideHelpButton", false);
                                __builder2.AddComponentParameter(790, "InputName", "selectDegradability");
                                __builder2.AddComponentParameter(791, "LabelHelpId", "labelDegradabilityHelp");
                                __builder2.AddComponentParameter(792, "HelpText", Loc.LocalizeHtml("SD_Expo_ParameterInputDegradabilityHelp"));
                                __builder2.AddAttribute(793, "ChildContent", (RenderFragment)((__builder3) =>
                                {
                                    {
                                        __builder3.OpenComponent<InputSelect<int?>>(794);
                                        __builder3.AddComponentParameter(795, "id", "selectDegradability");
                                        __builder3.AddComponentParameter(796, "disabled", Substance.Env_IsAnorganic);
                                        __builder3.AddComponentParameter(797, "aria-describedby", "labelDegradabilityHelp");
                                        __builder3.AddComponentParameter(798, "class", "form-select form-select-sm");
                                        __builder3.AddComponentParameter(799, "Value", Substance.Env_PBT_Degradability);
                                        // Stores Env_PBT_Degradability and recalculates. The value
                                        // may also be read outside this page, since it sits on the
                                        // shared Substance model.
                                        __builder3.AddComponentParameter(800, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<System.Int32>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => { Substance.Env_PBT_Degradability = __value; CalculateFactors(); }, Substance.Env_PBT_Degradability)));
                                        __builder3.AddComponentParameter(801, "ValueExpression", (Expression<Func<int?>>)(() => Substance.Env_PBT_Degradability));
                                        __builder3.AddComponentParameter(802, "ChildContent", (RenderFragment)((__builder4) =>
                                        {
                                            if (PickListDegradability != null)
                                            {
                                                foreach (PicklistViewModel item in PickListDegradability.OrderBy(x => x.Order_).ToList())
                                                {
                                                    __builder4.OpenElement(803, "option");
                                                    __builder4.AddAttribute(804, "value", item.Id);
                                                    __builder4.AddContent(805, (MarkupString)Loc.LocalizeHtml(item.IdLocalize));
                                                    __builder4.CloseElement();
                                                }
                                            }
                                        }
                                        ));
                                        __builder3.CloseComponent();
                                        if (Substance.Env_IsAnorganic)
                                        {
                                            __builder3.OpenElement(806, "p");
                                            __builder3.AddAttribute(807, "class", "p-0 m-0 ms-1 small");
                                            __builder3.AddContent(808, Loc.Localize("SD_Expo_ParameterInputDegradabilityRemark Anorganic"));
                                            __builder3.CloseElement();
                                        }
                                        else
                                        {
                                            __builder3.OpenElement(809, "span");
                                            __builder3.AddAttribute(810, "style", "font-size:smaller;");
                                            __builder3.AddAttribute(811, "class", "fg-zenterix-dunkelfuchsia");
                                            __builder3.AddContent(812, Loc.Localize("SD_Expo_ParameterInputDegradabilityRemark"));
                                            __builder3.CloseElement();
                                        }
                                    }
                                }
                                ));
                                __builder2.CloseComponent();

                                __builder2.CloseElement();
                                __builder2.AddContent(813, "\r\n                                        ");
                                // A UVCB remark, placed after the fieldset but inside this
                                // section, so it shows only on the parameter tab.
                                __builder2.OpenComponent<ChemSelectUI.Shared.CustomInfoText>(814);
                                __builder2.AddComponentParameter(815, "Text", Loc.Localize("SD_Expo_ParameterRemarksUVCB"));
                                __builder2.AddComponentParameter(816, "Icon", "info");
                                __builder2.CloseComponent();
                                __builder2.CloseElement();
                            }
                        }
                        {
                            // Section 4 renders for gas and non-gas substances alike and shows
                            // ExpoResultList through UseCaseResult. aria-live polite lets screen
                            // readers announce changes when the list is recomputed while this tab
                            // is open.
                            if (currentSection == 4)
                            {//ERGEBNIS
                                __builder2.OpenElement(817, "section");
                                __builder2.AddAttribute(818, "id", "sectionResult");
                                __builder2.AddAttribute(819, "aria-labelledby", "headerUmwelt");
                                __builder2.AddAttribute(820, "aria-live", "polite");
                                __builder2.AddAttribute(821, "class", "mb-2 p-0");
                                __builder2.OpenElement(822, "div");
                                __builder2.AddAttribute(823, "class", "col col-12 flex-fill d-flex flex-row p-1 ps-2 mx-0 my-2 rounded-1 bg-zenterix-dunkelgrau text-white");
                                __builder2.OpenElement(824, "h2");
                                __builder2.AddAttribute(825, "id", "headerUmwelt");
                                __builder2.AddAttribute(826, "class", "h6 mb-0 me-auto");
                                __builder2.AddContent(827, Loc.Localize("SD_Expo_ResultHeader"));
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                                __builder2.AddContent(828, "\r\n                                        ");
                                __builder2.OpenComponent<ChemSelectUI.Shared.UseCaseResult>(829);
                                // The list instance is passed as it is. CalculateFactors replaces
                                // it or changes its rows in place, and the next render hands
                                // UseCaseResult the current state.
                                __builder2.AddComponentParameter(830, "ExpoResultList", ExpoResultList);
                                __builder2.CloseComponent();
                                {
                                    // The percentage lines read ExpoWorker, ExpoConsumer and
                                    // ExpoEnvironment from the injected UseCaseEvaluation through
                                    // ToString, so number formatting follows the current culture.
                                    if (!Substance.IsGas && ShowFactors)
                                    {
                                        __builder2.OpenElement(831, "span");
                                        __builder2.AddContent(832, Loc.Localize("SD_Expo_ResultInfoBottomWorker"));
                                        __builder2.AddContent(833, "\r\n                                                ");
                                        __builder2.AddContent(834, UseCaseEvaluation.ExpoWorker.ToString());
                                        __builder2.AddContent(835, "\r\n                                                ");
                                        __builder2.AddContent(836, " %");
                                        __builder2.CloseElement();
                                        __builder2.AddContent(837, "\r\n                                            ");
                                        __builder2.OpenElement(838, "span");
                                        __builder2.AddContent(839, Loc.Localize("SD_Expo_ResultInfoBottomConsumer"));
                                        __builder2.AddContent(840, "\r\n                                                ");
                                        __builder2.AddContent(841, UseCaseEvaluation.ExpoConsumer.ToString());
                                        __builder2.AddContent(842, "\r\n                                                ");
                                        __builder2.AddContent(843, " %");
                                        __builder2.CloseElement();
                                        __builder2.AddContent(844, "\r\n                                            ");
                                        __builder2.OpenElement(845, "span");
                                        __builder2.AddContent(846, Loc.Localize("SD_Expo_ResultInfoBottomEnvironment"));
                                        __builder2.AddContent(847, "\r\n                                                ");
                                        __builder2.AddContent(848, UseCaseEvaluation.ExpoEnvironment.ToString());
                                        __builder2.AddContent(849, "\r\n                                                ");
                                        __builder2.AddContent(850, " %");
                                        __builder2.CloseElement();
                                    }
                                }
                                __builder2.CloseElement();
                            }
                        }

                        // These six closes pair, in reverse order, with the elements still open:
                        // the data-entry section, the inner row, the outer container, the main
                        // content column, the sidebar row and the fluid container.
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                    }
                    ));
                    // Stores the EditForm instance in editForm after it is rendered. The capture
                    // must come after the component's attributes and before CloseComponent.
                    __builder.AddComponentReferenceCapture(851, (__value) => {
                        editForm = (Microsoft.AspNetCore.Components.Forms.EditForm)__value;
                    }
                    );
                    __builder.CloseComponent();
                }
            }
        }
        #endregion


        #region Function

        /// <summary>
        /// Hilfsfunktion zum Umschalten zwischen den Sections
        /// </summary>
        /// <param name="section">der Identifier der anzuzeigenden Section</param>
        private void ShowSection(int section)
        {
            // Only assigns the number; the re-render comes from the click EventCallback. There is
            // no range check, so a number outside 1 to 6 would show no input section and no active
            // tab.
            currentSection = section;
        }
        /// <summary>
        /// This is async void, so callers cannot await it; it shows its own exceptions in the
        /// error banner. Rapid changes can overlap. SaveIfValid then defers any save that starts
        /// while an earlier one is still Busy, including the 1.5 second display delay, and runs
        /// it once that save has finished.
        /// </summary>
        private async void CalculateFactors()
        {
            try
            {
                // Gas path: no use case is involved, so the section 2 flags and IsUseCaseProduct
                // stay unchanged. The results come from CalculateFactorsForGas, and the method
                // returns after saving, skipping the product override and the Ft step below.
                if (Substance.IsGas)
                {
                    // A null release type is looked up as 415001, the same default
                    // OnInitializedAsync uses for its first gas calculation.
                    int? colorValue = await SubsEvaluation.GetColorFromPicklist("415", Substance.Expo_GasRelease ?? 415001);
                    ExpoResultList = await SubsEvaluation.CalculateFactorsForGas(Substance);
                    await SaveIfValid(true);
                    return;
                }

                // The use case computed from the current substance inputs. It supplies the section
                // 2 flags, the result rows and whether product concentration applies. When it is
                // null, all of these keep their previous values.
                ChemSelectLib.ViewModel.UseCaseViewModel? tempUc = await SubsEvaluation.CalculateExpositionForSubstances(Substance);
                if (tempUc != null)
                {
                    // The flags change only here, so section 2's layout follows the latest
                    // successful calculation.
                    IsUseCaseFormulation = tempUc.Expo_Formulation;
                    IsUseCaseUse = tempUc.Expo_Use;
                    // Example: Expo_Relevance_CommercialConsumer 1 gives worker true and consumer
                    // false; 2 gives worker false and consumer true; 0 or any other value gives
                    // both true.
                    IsWorkerRelevance = tempUc.Expo_Relevance_CommercialConsumer != 2;
                    IsConsumerRelevance = tempUc.Expo_Relevance_CommercialConsumer != 1;
                    // The rows come from the use case object. The Ft loop below changes them in
                    // place.
                    ExpoResultList = tempUc.ExpositionResults;
                    IsUseCaseProduct = !tempUc.Expo_Relevance_2_IsProcessAid;
                }
                // This runs even when tempUc is null, using IsUseCaseProduct from an earlier run
                // or its initial false. The value is forced before SaveIfValid, so the write
                // stores it.
                if (!IsUseCaseProduct)
                {
                    Substance.Expo_ConcentrationProduct = 410001;//100% Gehalt
                }



                // Ft for the selected rows starts at 1. It becomes 0.15 if any of the three
                // evaluations equals 5, and 0.25 if all three equal 1. The two conditions cannot
                // both hold. Example: 5, 3, 1 gives 0.15; 1, 1, 1 gives 0.25; 2, 3, 4 keeps 1.
                decimal temp = 1M;
                if (Substance.Evaluation_Env_PBT_Fern == 5 || Substance.Evaluation_Env_PMT == 5 || Substance.Evaluation_Climate_OzoneDepletion == 5)
                {
                    temp = 0.15M;
                }
                if (Substance.Evaluation_Env_PBT_Fern == 1 && Substance.Evaluation_Env_PMT == 1 && Substance.Evaluation_Climate_OzoneDepletion == 1)
                {
                    temp = 0.25M;
                }
                // Applies only to rows with SchutzgutId 3 and PfadId 12, changed in place. If
                // ExpositionResults was null, Where throws and the catch reports the message in
                // the banner.
                foreach (var item in ExpoResultList.Where(x => x.SchutzgutId == 3 && x.PfadId == 12))
                {
                    item.Ft = temp;
                }
                // Saves after every recalculation, including the one OnInitializedAsync starts.
                // Opening a non-gas substance therefore writes it back once the calculation
                // succeeds.
                await SaveIfValid(true);
                return;
            }
            catch (Exception e)
            {
                // Clearing Success hides any saved banner. StateHasChanged is needed because this
                // code runs after awaits, outside the event handling that would otherwise
                // re-render.
                Success = false;
                Error = true;
                ErrorMessage = e.Message;
                StateHasChanged();
            }
        }
        /// <summary>
        /// Liefert die Farbe für das Bewertungskästchen im Faktorenbereich unten
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        String FactorColor(decimal value)
        {
            // Example: 0 gives "Gray", while 0.15 or -1 gives "White". Any nonzero value, negative
            // included, counts as set.
            String color = "Gray";
            if (value != 0)
            {
                color = "White";
            }
            return color;
        }
        /// <summary>
        /// Liefert die Farbe für das Bewertungskästchen der Umweltschutzgüter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        String EvaluationColor(int? value)
        {
            // Delegates to SubsEvaluation.EvaluationColor, which receives the nullable value
            // unchanged, null included.
            return SubsEvaluation.EvaluationColor(value);
        }
        /// <summary>
        /// Konvertiert einen String in ein Decimal, wobei das Komma wie im Deutschen benutzt wird
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private static decimal ConvertToDecimalUsingComma(string s)
        {
            // In de-DE the comma is the decimal separator and the dot groups thousands. "1,5"
            // gives 1.5 and "1.500" gives 1500. A null string gives 0, and text in another format
            // throws FormatException. A new CultureInfo is created on each call.
            CultureInfo cultureDE = new CultureInfo("de-DE");
            return Convert.ToDecimal(s, cultureDE);
        }
        /// <summary>
        /// Save to database is valid expression
        /// </summary>
        /// <param name="success">True if validation was successfull</param>
        private async Task SaveIfValid(bool success)
        {
            // While a save or its success display is running, further save requests are remembered
            // and run once after it has finished.
            if (Busy == true) { SavePending = true; return; }
            // A false argument clears both banners and saves nothing. It leaves SavePending
            // untouched, so a queued save still runs after the current one.
            if (success == false)
            {
                Success = false;
                Error = false;
                return;
            }
            // Busy is set before the first await, so requests that arrive during the write are
            // turned into SavePending instead of starting a parallel write.
            Busy = true;
            if (Substance != null)
            {
                try
                {
                    // substanceUpdate receives the whole Substance object as it stands at this
                    // moment. Edits made during the write change the same object and reach the
                    // database through the pending follow-up save.
                    await Data.substanceUpdate(Substance);
                    Success = true;
                    Error = false;
                    StateHasChanged();
                    // Keeps Busy true for 1.5 seconds after a successful write, so requests in
                    // that window also become pending. Example: a change at 0 s writes and shows
                    // the banner; a change at 0.8 s recalculates, finds Busy and sets SavePending;
                    // after the delay Busy clears and the follow-up save runs.
                    await Task.Delay(1500);
                    Success = false;
                    StateHasChanged();
                    Busy = false;
                }
                catch (Exception e)
                {
                    // A failed write clears Busy at once, without the delay, so the pending check
                    // below can retry with the latest data right away.
                    Success = false;
                    Error = true;
                    ErrorMessage = e.Message;
                    Busy = false;
                }
                // The follow-up save is awaited recursively. It runs once however many requests
                // arrived, and it can queue one more if further changes come in during it.
                if (SavePending)
                {
                    SavePending = false;
                    await SaveIfValid(true);
                }
            }
        }

        private void GetSzenarioDetails()
        {
            // ToString on a null Guid? gives an empty string. A null Substance would throw here
            // instead.
            string test = Substance.UseCaseId.ToString();
        }

        protected override async Task OnInitializedAsync()
        {
            // Without an Id nothing is read, so Substance stays null and the page keeps showing
            // the loading text.
            if (Id != null)
            {
                try
                {
                    Success = false;

                    // All loads run one after another, and the first exception stops the rest. If
                    // substanceRead succeeded and a later load threw, the form renders with the
                    // error banner, and selects whose list is still null show no options.
                    Substance = await Data.substanceRead(Id);
                    PickListVaporPressure = await Data.getPicklist("401"); // Dampfdruck
                    PickListDust = await Data.getPicklist("402"); // Staubergiebigkeit
                    PickListWaterSolubility = await Data.getPicklist("403"); // Wasserlöslichkeit
                    PickListDegradability = await Data.getPicklist("305"); // Abbaubarkeit
                    PickListStabilityAir = await Data.getPicklist("412"); // Stabilität Luft
                    PickListConcentrationMixture = await Data.getPicklist("409"); //409 = Stoffkonzentration im Gemisch
                    PickListConcentrationProduct = await Data.getPicklist("410"); //410 = Stoffkonzentration im Endprodukt
                    PickListAmountWorkingPlace = await Data.getPicklist("404"); // Anwendungsintensität Arbeitsplatz
                    PickListAmountConsumer = await Data.getPicklist("405"); // Anwendungsintensität Konsumenten
                    PickListAmountReachRegistration = await Data.getPicklist("406"); // Registrierung Anwendungsmenge
                    PickListAmountEnvironmentFormulation = await Data.getPicklist("413"); // 413 = Anwendungsintensität Umwelt Formulierung
                    PickListAmountEnvironmentProcessing = await Data.getPicklist("414"); // 414 = in bearbeitetem Produkt enthalten
                    PickListGasRelease = await Data.getPicklist("415"); // 415 = Anwendungsintensität Gas
                    PickListAmountEnvironmentProcessingConsumerProduct = await Data.getPicklist("416"); // 416 = Verbraucherprodukt
                    PickListAmountEnvironmentUseEmissionReduction = await Data.getPicklist("417"); // 417 = Reduktion Emissionswert pro Sicherheitszusatzmassnahme

                    // Use cases for the scenario select in section 1. They are loaded after all
                    // picklists, so a failure here leaves the picklists filled but this list null.
                    PicklistUseCases = await Data.usecaseIndex();

                    // Gas substances open on section 5, the first of their tabs. All others keep
                    // the default section 1.
                    if (Substance.IsGas)
                    {
                        currentSection = 5;
                        // Gas results are computed only when the color lookup does not return -1.
                        // Unlike CalculateFactors, nothing is saved here, so opening a gas
                        // substance writes nothing.
                        int? colorValue = await SubsEvaluation.GetColorFromPicklist("415", Substance.Expo_GasRelease ?? 415001);
                        if (colorValue != -1)
                        {
                            ExpoResultList = await SubsEvaluation.CalculateFactorsForGas(Substance);
                        }
                    }
                    else
                    {
                        // Called without await. OnInitializedAsync returns, and the first render
                        // runs while the calculation and its save are still in progress. Their
                        // results reach the page through the StateHasChanged calls in SaveIfValid
                        // or in CalculateFactors' catch.
                        CalculateFactors();
                    }
                }
                catch (Exception e)
                {
                    // When substanceRead itself failed, Substance is null and only the top-level
                    // error div renders. Otherwise the banner appears inside the loaded form.
                    ErrorMessage = e.Message;
                    Error = true;

                }
            }

        }

        #endregion
    }
}
