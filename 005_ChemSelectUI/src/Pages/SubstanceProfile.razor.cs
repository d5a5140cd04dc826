/*
 * Blazor page that loads one substance by the route id and shows its evaluation profile, with a
 * summary dialog and a PDF download. OnInitializedAsync reads the substance through the data
 * service, runs the evaluation calculations on it, and stores worker, consumer, environment and
 * life-cycle risk values with their text keys in properties. BuildRenderTree shows loading text or
 * an error until the substance is there, then hands off to BuildFormContent. BuildFormContent
 * draws the header, a notice, buttons, the dialog (filled by BuildSummary) and a table of criteria
 * rows. The small Add helpers each open a render region, so their sequence numbers start at zero
 * on every call. SaveAsPdf streams a generated PDF to a browser function.
 */
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using ChemSelectUI.Shared;


using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using System.Globalization;


namespace ChemSelectUI.Pages
{
    /// <summary>
    /// The id segment is optional. When it is absent, OnInitializedAsync loads nothing, so
    /// Substance stays null and the page keeps showing its loading text.
    /// </summary>
    [Route("/substance/profile/{Id?}")]
    public class SubstanceProfile : ComponentBase
    {
        /// <summary>
        /// Used only by SaveAsPdf, to hand the PDF stream to a browser-side download function.
        /// </summary>
        [Inject] IJSRuntime JS { get; set; }
        /// <summary>
        /// Produces the PDF stream for the loaded substance in SaveAsPdf.
        /// </summary>
        [Inject] PdfService PdfService { get; set; }
        [Inject] private ILogger<SubstanceProfile> Logger { get; set; }
        /// <summary>
        /// Supplies the calculations run at load time, the risk reports, the percentage-to-result
        /// conversion, and the colour class and colour text that every evaluation box and
        /// screen-reader heading uses.
        /// </summary>
        [Inject] private SubstanceEvaluation SubsEvaluation { get; set; }
        [Inject] NavigationManager Nav { get; set; }
        [Inject] IDataService Data { get; set; }
        [Inject] LocService Loc { get; set; }

        /// <summary>
        /// The page's scoped stylesheet rules select elements that carry this attribute. Every
        /// element written by hand in this render tree adds it so that those rules apply.
        /// </summary>
        private const string CssScope = "b-kx6c3cq995";

        private EditForm editForm;
        /// <summary>
        /// Holds the exception message when loading fails, or a fixed sentence when the PDF export
        /// fails. Both error banners print it inside parentheses.
        /// </summary>
        private string ErrorMessage = string.Empty;
        private string Message { get; set; } = string.Empty;
        /// <summary>
        /// Set by either failure path and never cleared here. It picks the error branch in
        /// BuildRenderTree when Substance is null, and the banner inside the form when Substance is
        /// set.
        /// </summary>
        private bool Error;
        private bool Success;
        /// <summary>
        /// Null until Data.substanceRead returns. BuildRenderTree checks it before building
        /// anything that dereferences it.
        /// </summary>
        public SubstanceViewModel Substance { get; set; }
        /// <summary>
        /// All four risk values start at -2 and keep that value when no id is given, or when
        /// loading throws before the report lines assign them.
        /// </summary>
        public int RiskWorker { get; set; } = -2;
        public int RiskConsumer { get; set; } = -2;
        public int RiskEnvironment { get; set; } = -2;
        public int RiskImpactLifeCycle { get; set; } = -2;
        /// <summary>
        /// These three strings come from the risk reports. AddRiskRow passes them to Loc.Localize,
        /// so they act as localization keys, not display text.
        /// </summary>
        public string TextbausteinArbeitnehmer { get; set; } = string.Empty;
        public string TextbausteinVerbraucher { get; set; } = string.Empty;
        public string TextbausteinUmwelt { get; set; } = string.Empty;
        /// <summary>
        /// Bound from the optional route segment and passed to the data service as a string,
        /// unchanged.
        /// </summary>
        [Parameter] public string Id { get; set; } //From route
        public bool Busy { get; set; } = false;


        /// <summary>
        /// Called on every render. The title is always emitted. The rest depends on whether
        /// Substance has been loaded, and the first render runs while OnInitializedAsync is still
        /// awaiting the read.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(0, Loc.Localize("SD_Profile_PageTitle"))));
            builder.CloseComponent();

            // Until OnInitializedAsync has loaded the substance nothing but the title and the
            // loading text is drawn. If loading failed, Error is set and Substance stays null, so
            // the page shows the error in place of the loading text and the form.
            if (Substance == null)
            {
                if (!Error)
                {
                    builder.AddMarkupContent(2, $"<p {CssScope}><em {CssScope}>Loading...</em></p>");
                }
                else
                {
                    // Error branch: this is reached only when loading threw before Substance was
                    // assigned, so there is no form in which to place the banner.
                    builder.OpenElement(2, "div");
                    builder.AddAttribute(3, "class", "alert alert-danger pt-0 pb-0 mb-0");
                    builder.AddContent(4, "Failed to connect or update (");
                    builder.AddContent(5, ErrorMessage);
                    builder.AddContent(6, ").");
                    builder.CloseElement();
                }
                // Returning here keeps BuildFormContent from running, because it reads
                // Substance.Id and other members with no null check.
                return;
            }

            // The form is bound to the loaded substance so that the validator and the validation
            // summary inside it can check that model.
            builder.OpenComponent<EditForm>(3);
            builder.AddComponentParameter(4, "Model", Substance);
            builder.AddComponentParameter(5, "style", "flex-basis:100%;");
            // The form's EditContext argument is ignored. The lambda only returns
            // BuildFormContent, which reads state from this component directly.
            builder.AddAttribute(6, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
            // Stores the rendered EditForm instance in editForm each time the form is rendered.
            builder.AddComponentReferenceCapture(7, value => editForm = (EditForm)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds everything inside the form: sidebar, banners, header, notice, buttons, summary
        /// dialog and criteria table. It runs only when Substance is non-null, and the four
        /// CloseElement calls at the end match the four divs opened before the header.
        /// </summary>
        private void BuildFormContent(RenderTreeBuilder builder)
        {
            // Registers data-annotation validation on the form's model. Its messages appear in the
            // ValidationSummary added further down.
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "container-fluid col col-12 m-0 pe-1 ps-0");
            builder.AddAttribute(3, CssScope);
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row m-0 p-0");
            builder.AddAttribute(6, CssScope);

            // The sidebar receives the substance id as a string.
            builder.OpenComponent<SubstanceSidebar>(7);
            builder.AddComponentParameter(8, "SubstanceID", Substance.Id.ToString());
            builder.CloseComponent();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "maincontent col col-12 col-sm-10");
            builder.AddAttribute(11, CssScope);

            builder.OpenComponent<ValidationSummary>(12);
            builder.AddComponentParameter(13, "class", "mb-0");
            builder.CloseComponent();

            // Only shows when Success is true. Loading sets it to false and nothing here sets it
            // to true.
            if (Success)
            {
                builder.AddMarkupContent(14, $"<div class=\"oi oi-check alert alert-success pt-0 pb-0 mb-0\" {CssScope}></div>");
            }
            // Inside the form, this banner appears when the read succeeded but a later step failed
            // (calculation or report), or after SaveAsPdf has failed.
            if (Error)
            {
                builder.AddMarkupContent(15, $"<br {CssScope}>");
                builder.OpenElement(16, "div");
                builder.AddAttribute(17, "class", "alert alert-danger pt-0 pb-0 mb-0");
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

            // Header with substance name and back arrow
            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "row m-0 p-0");
            builder.AddAttribute(28, CssScope);
            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "row col-12 d-flex align-items-center mx-0 py-0 rounded bg-zenterix-dunkelflieder");
            builder.AddAttribute(31, "style", "color:#303030;");
            builder.AddAttribute(32, CssScope);
            // tabindex -1 keeps the heading out of the tab order while still letting it receive
            // focus from script.
            builder.OpenElement(33, "h1");
            builder.AddAttribute(34, "id", "h1Profile");
            builder.AddAttribute(35, "tabindex", "-1");
            builder.AddAttribute(36, "class", "h5 mt-1 me-auto ps-2 col col-9 text-white");
            builder.AddAttribute(37, CssScope);
            builder.AddContent(38, Substance?.SubstanceName);
            builder.CloseElement();
            builder.OpenComponent<NavArrow>(39);
            builder.AddComponentParameter(40, "id", "LinkPreviousPage");
            // Back arrow to the supply chain page of the same substance id.
            builder.AddComponentParameter(41, "NavigationPath", $" /substance/supplychain/{Substance.Id}");
            builder.AddComponentParameter(42, "TitleString", Loc.Localize("ArrowTitlePrevious"));
            builder.AddComponentParameter(43, "Oi_Icon", "oi-arrow-left");
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            // Notice and buttons
            builder.OpenElement(44, "div");
            builder.AddAttribute(45, "class", "row m-0 p-0");
            builder.AddAttribute(46, CssScope);
            builder.OpenElement(47, "div");
            builder.AddAttribute(48, "class", "px-0 col-7");
            builder.AddAttribute(49, CssScope);
            // The first matching test wins, so incomplete tox criteria override any colour value.
            // Examples: ToxAreCompleted false with colour 5 gives
            // SD_Profile_InfoCompleteToxCriteria. Completed with 3 gives
            // SD_Profile_NoSubstitutionPriority. Completed with -1 gives
            // SD_Profile_InformationGaps.
            string noticeKey = null;
            if (!Substance.ToxAreCompleted)
                noticeKey = "SD_Profile_InfoCompleteToxCriteria";
            else if (Substance.SubstanceColourCritical == 1 || Substance.SubstanceColourCritical == 3)
                noticeKey = "SD_Profile_NoSubstitutionPriority";
            else if (Substance.SubstanceColourCritical == 5)
                noticeKey = "SD_Profile_SubstitutionCheckRecommended";
            else if (Substance.SubstanceColourCritical == 4 || Substance.SubstanceColourCritical == -1)
                noticeKey = "SD_Profile_InformationGaps";
            // Any other colour value, such as 0 or 2, leaves noticeKey null and no notice is
            // drawn.
            if (noticeKey != null)
            {
                AddInfoText(builder, 50, Loc.Localize(noticeKey), "warning", "fg-zenterix-dunkelflieder", "mt-1");
            }
            builder.CloseElement();

            builder.OpenElement(51, "div");
            builder.AddAttribute(52, "class", "col-5");
            builder.AddAttribute(53, CssScope);
            // This button has no click handler. The Bootstrap data-bs attributes open the dialog
            // whose Id, ModalAggregation, is set on the CustomModal below.
            builder.OpenElement(54, "button");
            builder.AddAttribute(55, "id", "ButtonShowList");
            builder.AddAttribute(56, "type", "button");
            builder.AddAttribute(57, "data-bs-toggle", "modal");
            builder.AddAttribute(58, "data-bs-target", "#ModalAggregation");
            builder.AddAttribute(59, "class", "btn btn-sm btn-outline-dark standardbutton my-1 py-0 px-2 fw-bold float-end");
            builder.AddAttribute(60, CssScope);
            builder.AddContent(61, Loc.Localize("SD_Profile_ButtonSummary"));
            builder.CloseElement();
            // Link to the substitution page for this substance id.
            builder.OpenComponent<CustomNavLink>(62);
            builder.AddComponentParameter(63, "NavLinkId", "NavLinkSubstitution");
            builder.AddComponentParameter(64, "CaptionString", Loc.Localize("SD_Profile_ButtonSubstitution"));
            builder.AddComponentParameter(65, "Href", $" /substance/substitute/{Substance.Id}");
            builder.AddComponentParameter(66, "AdditionalClass", "btn-outline-dark standardbutton py-0 float-end  my-1 me-2 px-2");
            builder.CloseComponent();
            // The PDF button is left out when the current culture name is exactly ar-EG. For every
            // other culture it is rendered.
            if (CultureInfo.CurrentCulture.Name != "ar-EG")
            {
                builder.OpenElement(67, "button");
                builder.AddAttribute(68, "id", "ButtonSavePdf");
                builder.AddAttribute(69, "type", "button");
                // Creating the callback with this component as receiver makes Blazor re-render it
                // after SaveAsPdf finishes, which is what makes the error banner show after a
                // failed export.
                builder.AddAttribute(70, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveAsPdf));
                builder.AddAttribute(71, "title", Loc.Localize("PdfReportButton_Title"));
                builder.AddAttribute(72, "class", "btn btn-sm btn-outline-dark standardbutton my-1 py-0 px-2 fw-bold float-end");
                builder.AddAttribute(73, CssScope);
                builder.AddContent(74, Loc.Localize("PdfReportButton"));
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();

            // Summary dialog
            builder.OpenComponent<CustomModal>(75);
            builder.AddComponentParameter(76, "Id", "ModalAggregation");
            builder.AddComponentParameter(77, "MainDivCssClass", "bg-white");
            builder.AddComponentParameter(78, "HeaderText", Loc.Localize("SD_Profile_Header"));
            // The dialog content is built from BuildSummary on every render of the form, whether
            // or not the dialog is open.
            builder.AddAttribute(79, "ChildContent", (RenderFragment)BuildSummary);
            builder.CloseComponent();

            // Table of all criteria
            builder.OpenElement(80, "table");
            builder.AddAttribute(81, "class", "table table-bordered mt-1 p-0");
            builder.AddAttribute(82, "role", "presentation");
            builder.AddAttribute(83, CssScope);
            AddProfileRow(builder, 84, Loc.Localize("General_MK_Problemstofflisten"), true, Substance.Evaluation_PriorityLists);
            AddProfileRow(builder, 85, Loc.Localize("General_MK_PC"), true, Substance.Evaluation_PC);
            AddProfileRow(builder, 86, Loc.Localize("General_MK_HH"), true, Substance.Evaluation_HH);
            AddProfileRow(builder, 87, Loc.Localize("General_SK_HH_KMR"), false, Substance.Evaluation_HH_CMR);
            AddProfileRow(builder, 88, Loc.Localize("General_SK_HH_Hormon"), false, Substance.Evaluation_HH_Endokrin);
            AddProfileRow(builder, 89, Loc.Localize("General_SK_HH_Haut"), false, Substance.Evaluation_HH_Dermal);
            AddProfileRow(builder, 90, Loc.Localize("General_SK_HH_Sonstige"), false, Substance.Evaluation_HH_OtherRisks);
            AddProfileRow(builder, 91, Loc.Localize("General_MK_Env"), true, Substance.Evaluation_Env);
            AddProfileRow(builder, 92, Loc.Localize("General_SK_Env_Aqua"), false, Substance.Evaluation_Env_AquaTox);
            AddProfileRow(builder, 93, Loc.Localize("General_SK_Env_PBT"), false, Substance.Evaluation_Env_PBT_Fern);
            AddProfileRow(builder, 94, Loc.Localize("General_SK_Env_PMT"), false, Substance.Evaluation_Env_PMT);
            AddProfileRow(builder, 95, Loc.Localize("General_SK_Env_Hormon"), false, Substance.Evaluation_Env_Endokrin);
            AddProfileRow(builder, 96, Loc.Localize("General_MK_Expo_WorkingPlace"), true, Substance.Evaluation_Expo_Worker);
            // Exposure sub-criteria hold percentages rather than results. GetValueOrDefault turns
            // a missing percentage into 0, so a null value is converted exactly as a 0 percent
            // would be.
            AddProfileRow(builder, 97, Loc.Localize("General_SK_Expo_WorkingPlace_Dermal"), false, SubsEvaluation.PercentageToResult(Substance.Evaluation_Expo_Worker_Dermal_Percentage.GetValueOrDefault()));
            AddProfileRow(builder, 98, Loc.Localize("General_SK_Expo_WorkingPlace_Inhalation"), false, SubsEvaluation.PercentageToResult(Substance.Evaluation_Expo_Worker_Inhalation_Percentage.GetValueOrDefault()));
            AddProfileRow(builder, 99, Loc.Localize("General_MK_Expo_Consumer"), true, Substance.Evaluation_Expo_Consumer);
            AddProfileRow(builder, 100, Loc.Localize("General_SK_Expo_Consumer_Dermal"), false, SubsEvaluation.PercentageToResult(Substance.Evaluation_Expo_Consumer_Dermal_Percentage.GetValueOrDefault()));
            AddProfileRow(builder, 101, Loc.Localize("General_SK_Expo_Consumer_Inhalation"), false, SubsEvaluation.PercentageToResult(Substance.Evaluation_Expo_Consumer_Inhalation_Percentage.GetValueOrDefault()));
            AddProfileRow(builder, 102, Loc.Localize("General_SK_Expo_Consumer_Oral"), false, SubsEvaluation.PercentageToResult(Substance.Evaluation_Expo_Consumer_Oral_Percentage.GetValueOrDefault()));
            AddProfileRow(builder, 103, Loc.Localize("General_MK_Expo_Environment"), true, Substance.Evaluation_Expo_Environment);
            AddProfileRow(builder, 104, Loc.Localize("General_SK_Expo_Environment_Wasser"), false, SubsEvaluation.PercentageToResult(Substance.Evaluation_Expo_Environment_Water_Percentage.GetValueOrDefault()));
            AddProfileRow(builder, 105, Loc.Localize("General_SK_Expo_Environment_Luft"), false, SubsEvaluation.PercentageToResult(Substance.Evaluation_Expo_Environment_Air_Percentage.GetValueOrDefault()));
            AddProfileRow(builder, 106, Loc.Localize("General_SK_Expo_Environment_Boden"), false, SubsEvaluation.PercentageToResult(Substance.Evaluation_Expo_Environment_Soil_Percentage.GetValueOrDefault()));
            AddProfileRow(builder, 107, Loc.Localize("General_MK_Climate"), true, Substance.Evaluation_Climate);
            AddProfileRow(builder, 108, Loc.Localize("General_SK_Climate_Greenhouse"), false, Substance.Evaluation_Climate_Greenhouse);
            AddProfileRow(builder, 109, Loc.Localize("General_SK_Climate_CO2"), false, Substance.Evaluation_Climate_CO2);
            AddProfileRow(builder, 110, Loc.Localize("General_SK_Climate_Ozone"), false, Substance.Evaluation_Climate_OzoneDepletion);
            AddProfileRow(builder, 111, Loc.Localize("General_MK_Resources"), true, Substance.Evaluation_Ress);
            AddProfileRow(builder, 112, Loc.Localize("General_SK_ResourcesEnergy"), false, Substance.Evaluation_Ress_Energy);
            AddProfileRow(builder, 113, Loc.Localize("General_SK_ResourcesWater"), false, Substance.Evaluation_Ress_Water);
            AddProfileRow(builder, 114, Loc.Localize("General_SK_ResourcesRawMaterial"), false, Substance.Evaluation_Ress_RawMaterial);
            AddProfileRow(builder, 115, Loc.Localize("General_MK_Circ"), true, Substance.Evaluation_Circ);
            AddProfileRow(builder, 116, Loc.Localize("General_SK_CircRecycling"), false, Substance.Evaluation_Circ_Recycling);
            AddProfileRow(builder, 117, Loc.Localize("General_SK_CircContamination"), false, Substance.Evaluation_Circ_Contamination);
            AddProfileRow(builder, 118, Loc.Localize("General_MK_SupplyChain"), true, Substance.Evaluation_SupplyChain);
            AddProfileRow(builder, 119, Loc.Localize("General_SK_SupplyChainWorker"), false, Substance.Evaluation_SupplyChain_Worker);
            AddProfileRow(builder, 120, Loc.Localize("General_SK_SupplyChainEnvironment"), false, Substance.Evaluation_SupplyChain_Environment);
            AddProfileRow(builder, 121, Loc.Localize("General_SK_SupplyChainSocial"), false, Substance.Evaluation_SupplyChain_Social);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Content of the summary dialog: an info line, then three sections (priority lists, risk
        /// hints, life cycle), and a warning that appears only for one PC value. Sequence numbers 0
        /// to 54 are unique within this fragment.
        /// </summary>
        private void BuildSummary(RenderTreeBuilder builder)
        {
            AddInfoText(builder, 0, Loc.Localize("SD_Profile_Info1"), "info", "fg-zenterix-dunkelblau", "mb-1 mt-0");

            // Priority lists
            builder.OpenElement(1, "section");
            builder.AddAttribute(2, "class", "rounded rounded-2 border border-2 border-light p-1 mb-2");
            builder.AddAttribute(3, "style", "background-color: #FCFCFC;");
            builder.AddAttribute(4, "aria-label", Loc.Localize("SD_Profile_SubHeaderConcern"));
            builder.AddAttribute(5, CssScope);
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "d-flex flex-row border-bottom border-2 border-secondary pb-1");
            builder.AddAttribute(8, CssScope);
            // The priority-list box and the heading next to it both read Evaluation_PriorityLists,
            // so the colour shown and the colour announced match.
            AddEvaluationBox(builder, 9, Substance.Evaluation_PriorityLists, " pt-1");
            builder.OpenElement(10, "span");
            builder.AddAttribute(11, "id", "headerConcern");
            builder.AddAttribute(12, "class", "ms-2");
            builder.AddAttribute(13, CssScope);
            AddHeading(builder, 14, "h2", "h6 p-0 m-0 bg-transparent fw-bold fg-zenterix-dunkelgrau", Loc.Localize("SD_Profile_SubHeaderConcern"), Substance.Evaluation_PriorityLists);
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(15, "p");
            builder.AddAttribute(16, "class", "fst-italic");
            builder.AddAttribute(17, CssScope);
            builder.AddContent(18, Loc.Localize("SD_Profile_PriorityLists"));
            builder.CloseElement();
            builder.CloseElement();

            // Risk hints
            builder.OpenElement(19, "section");
            builder.AddAttribute(20, "class", "rounded rounded-2 border border-2 border-light p-1 mb-2");
            builder.AddAttribute(21, "style", "background-color: #FCFCFC;");
            // The section is labelled by the h2 with id headerRisk that follows. The priority-list
            // section above uses a direct aria-label instead.
            builder.AddAttribute(22, "aria-labelledby", "headerRisk");
            builder.AddAttribute(23, CssScope);
            builder.OpenElement(24, "h2");
            builder.AddAttribute(25, "id", "headerRisk");
            builder.AddAttribute(26, "class", "h6 mb-1 fw-bold fg-zenterix-dunkelgrau border-bottom border-2 border-secondary pb-1");
            builder.AddAttribute(27, CssScope);
            builder.AddMarkupContent(28, "&nbsp;");
            builder.AddContent(29, Loc.Localize("SD_Profile_SubHeaderRiskHints"));
            builder.CloseElement();
            builder.OpenElement(30, "div");
            builder.AddAttribute(31, CssScope);
            // The text returned by CheckMissingExpo for this substance is shown above the three
            // risk rows.
            builder.AddContent(32, SubsEvaluation.CheckMissingExpo(Substance));
            builder.CloseElement();
            // Each row pairs a risk value and a text key filled in by OnInitializedAsync. Both
            // still hold their defaults (-2 and empty) if the reports never ran.
            AddRiskRow(builder, 33, RiskWorker, "SD_Profile_Worker", TextbausteinArbeitnehmer, " pt-1");
            AddRiskRow(builder, 34, RiskConsumer, "SD_Profile_Consumer", TextbausteinVerbraucher, " pt-1");
            AddRiskRow(builder, 35, RiskEnvironment, "SD_Profile_Environment", TextbausteinUmwelt, "  pt-1");
            builder.CloseElement();

            // Life cycle
            builder.OpenElement(36, "section");
            builder.AddAttribute(37, "class", "rounded rounded-2 border border-2 border-light p-1 mb-2");
            builder.AddAttribute(38, "style", "background-color: #FCFCFC;");
            builder.AddAttribute(39, "aria-labelledby", "headerLifeCycle");
            builder.AddAttribute(40, CssScope);
            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "d-flex flex-row border-bottom border-2 border-secondary pb-1");
            builder.AddAttribute(43, CssScope);
            // Unlike the table rows, the life-cycle box shows the value computed by the life-cycle
            // report, not a field read from Substance.
            AddEvaluationBox(builder, 44, RiskImpactLifeCycle, " pt-1");
            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "id", "headerLifeCycle");
            builder.AddAttribute(47, "class", "ms-2 fw-bold");
            builder.AddAttribute(48, CssScope);
            AddHeading(builder, 49, "h2", "h6 p-0 m-0 bg-transparent fw-bold fg-zenterix-dunkelgrau", Loc.Localize("SD_Profile_SubHeaderLifeCycle"), RiskImpactLifeCycle);
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(50, "p");
            builder.AddAttribute(51, "class", "fst-italic");
            builder.AddAttribute(52, CssScope);
            builder.AddContent(53, Loc.Localize("SD_Profile_LifeCycleDetails"));
            builder.CloseElement();
            builder.CloseElement();

            // The PC warning appears only when Evaluation_PC is exactly 5. A null or any other
            // value adds nothing.
            if (Substance.Evaluation_PC == 5)
            {
                AddInfoText(builder, 54, Loc.Localize("SD_Profile_InfoPC"), "warning", "fg-zenterix-dunkelflieder", "mt-1");
            }
        }

        /// <summary>
        /// Draws one risk line: a coloured box, a heading that announces the colour, and the
        /// localized text for textKey. The region gives it local sequence numbers, so all three
        /// calls can share the same ones.
        /// </summary>
        private void AddRiskRow(RenderTreeBuilder builder, int sequence, int risk, string captionKey, string textKey, string boxClassSuffix)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex flex-row");
            builder.AddAttribute(2, CssScope);
            AddEvaluationBox(builder, 3, risk, boxClassSuffix);
            builder.OpenElement(4, "span");
            builder.AddAttribute(5, "class", "ms-2");
            builder.AddAttribute(6, CssScope);
            AddHeading(builder, 7, "h3", "h6 p-0 m-0 bg-transparent", Loc.Localize(captionKey), risk);
            builder.CloseElement();
            builder.OpenElement(8, "span");
            builder.AddAttribute(9, "class", "ms-auto fst-italic small ms-2");
            builder.AddAttribute(10, "style", "width:640px;");
            builder.AddAttribute(11, CssScope);
            // textKey is localized here, so an empty key from an unfilled report is what gets
            // passed to Loc.Localize.
            builder.AddContent(12, Loc.Localize(textKey));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Coloured square for one evaluation. Screen readers hear only the colour text, and
        /// sighted users see only the number.
        /// </summary>
        private void AddEvaluationBox(RenderTreeBuilder builder, int sequence, int? evaluation, string classSuffix)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            // classSuffix is concatenated directly onto the colour class, so it must start with a
            // space. For example, " pt-1" gives "evaluationbox <colour class> pt-1".
            builder.AddAttribute(1, "class", "evaluationbox " + SubsEvaluation.EvaluationColorClass(evaluation) + classSuffix);
            builder.AddAttribute(2, "style", "width:36px;");
            builder.AddAttribute(3, CssScope);
            builder.OpenElement(4, "span");
            builder.AddAttribute(5, "class", "visually-hidden");
            builder.AddAttribute(6, CssScope);
            builder.AddContent(7, SubsEvaluation.EvaluationColorAsText(evaluation));
            builder.CloseElement();
            builder.OpenElement(8, "span");
            builder.AddAttribute(9, "aria-hidden", "true");
            builder.AddAttribute(10, CssScope);
            // The nullable value goes through the object overload of AddContent, so a null
            // evaluation shows an empty box with no number.
            builder.AddContent(11, evaluation);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Visible heading plus a screen reader variant that also names the rating colour.
        /// </summary>
        private void AddHeading(RenderTreeBuilder builder, int sequence, string tag, string cssClass, string caption, int? evaluation)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, tag);
            builder.AddAttribute(1, "class", cssClass);
            // Hiding the visible copy from assistive technology means the heading is announced
            // once, through the hidden copy that also includes the colour.
            builder.AddAttribute(2, "aria-hidden", "true");
            builder.AddAttribute(3, CssScope);
            builder.AddContent(4, caption);
            builder.CloseElement();
            builder.OpenElement(5, tag);
            builder.AddAttribute(6, "class", "visually-hidden");
            builder.AddAttribute(7, CssScope);
            builder.AddContent(8, caption);
            builder.AddContent(9, " ");
            builder.AddContent(10, SubsEvaluation.EvaluationColorAsText(evaluation));
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Static and free of page state. It only forwards its four strings to CustomInfoText
        /// inside its own region.
        /// </summary>
        private static void AddInfoText(RenderTreeBuilder builder, int sequence, string text, string icon, string color, string additionalClass)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<CustomInfoText>(0);
            builder.AddComponentParameter(1, "Text", text);
            builder.AddComponentParameter(2, "Icon", icon);
            builder.AddComponentParameter(3, "Color", color);
            builder.AddComponentParameter(4, "AdditionalClass", additionalClass);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Static wrapper that passes one criterion's caption, its main or sub flag and its
        /// evaluation value to CustomSubstanceProfileRow.
        /// </summary>
        private static void AddProfileRow(RenderTreeBuilder builder, int sequence, string text, bool isMainCriterion, int? evaluationNumber)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<CustomSubstanceProfileRow>(0);
            builder.AddComponentParameter(1, "Text", text);
            builder.AddComponentParameter(2, "IsMainCriterion", (bool?)isMainCriterion);
            builder.AddComponentParameter(3, "EvaluationNumber", evaluationNumber);
            builder.CloseComponent();
            builder.CloseRegion();
        }


        /// <summary>
        /// https://learn.microsoft.com/en-us/aspnet/core/blazor/javascript-interoperability/call-dotnet-from-javascript?view=aspnetcore-8.0#pass-a-byte-array-to-javascript
        /// </summary>
        private async Task SaveAsPdf()
        {
            // Builds a file name, gets the PDF stream and passes it to the browser by reference.
            // Any exception in these steps is caught and shown as the fixed error sentence.
            try
            {
                //Dateiname setzen
                string substName = Substance.SubstanceName.Length > 20 ? Substance.SubstanceName.Substring(0, 20) : Substance.SubstanceName;
                // Example: "Sodium chloride (NaCl)" is cut to its first 20 characters, "Sodium
                // chloride (NaC". It then becomes "Sodium_chloride_(NaC", and the filter below
                // removes the parenthesis to give "Sodium_chloride_NaC".
                substName = substName.Replace(" ", "_");
                // Keeps only Unicode letters, decimal digits and underscores, so punctuation and
                // other symbols never reach the file name.
                substName = System.Text.RegularExpressions.Regex.Replace(substName, @"[^\p{L}\p{Nd}_]", "");
                // The current local date is added in year-month-day form, so exports of the same
                // substance on different days get different names.
                var fileName = $"CS_SubstanceProfile_{substName}_{DateTime.Now:yyyy-MM-dd}.pdf";
                using var stream = await PdfService.GeneratePdf(Substance);
                // With leaveOpen set, disposing the reference does not close the stream. The using
                // on the stream closes it when the method exits, after the browser call has
                // finished.
                using var streamRef = new DotNetStreamReference(stream:stream, leaveOpen:true);
                // The browser must define a global function with this exact name that accepts a
                // file name and a stream reference. Otherwise the call throws and the catch block
                // shows the error.
                await JS.InvokeVoidAsync("downloadFileFromStream", fileName, streamRef);
            }
            catch(Exception e)
            {
                // A fixed sentence is shown instead of the exception message. The exception itself
                // is written only to the log.
                ErrorMessage = $"An error occurred while trying to save the profile as a PDF!";
                Logger.LogError(e, $"Error in SaveAsPdf method of the razor page SubstanceProfile || ");
                Error = true;
            }
        }


        /// <summary>
        /// Runs once when the page is created. The first render happens while the read is awaited,
        /// which is why BuildRenderTree handles a null Substance.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // With no id, nothing is assigned, and the risk values keep their -2 defaults.
            if (Id != null)
            {
                try
                {
                    Success = false;
                    Substance = await Data.substanceRead(Id);
                    // Awaited before the report calls so that they, and the table, see the
                    // substance as it stands after the calculations.
                    await SubsEvaluation.RunAllCalculations(Substance); //Display current result

                    (RiskWorker, TextbausteinArbeitnehmer) = SubsEvaluation.EvaluationManagerReport(Substance, "Worker");
                    (RiskConsumer, TextbausteinVerbraucher) = SubsEvaluation.EvaluationManagerReport(Substance, "Consumer");
                    (RiskEnvironment, TextbausteinUmwelt) = SubsEvaluation.EvaluationManagerReport(Substance, "Environment");
                    // The life-cycle report returns only a number, so no text key is stored for
                    // it.
                    RiskImpactLifeCycle = SubsEvaluation.EvaluationManagerReportLifeCycle(Substance);
                }
                catch (Exception e)
                {
                    // The raw exception message is shown to the user. If the read itself threw,
                    // Substance is still null and the top-level error branch renders.
                    ErrorMessage = e.Message;
                    Logger.LogError(e, $" Error in calculations in OnInitializedAsync of the razor page SubstanceProfile || ");
                    Error = true;
                }
            }
        }
    }
}
