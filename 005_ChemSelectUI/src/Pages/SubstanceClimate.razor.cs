/*
 * Shows a substance's climate evaluation and lets the user edit its greenhouse, CO2 and
 * ozone-depletion inputs, building all of its markup in code through RenderTreeBuilder.
 * OnInitializedAsync reads the substance, the selection picklists and the reference lists, checks
 * for H-phrase 420 and runs the climate evaluation once. Until Substance is set, only a loading
 * hint or an error is drawn. Every number or selection change goes through the same chain: store
 * the value, re-run the evaluation, validate the captured EditForm's EditContext, and save only a
 * valid form. The Busy and SavePending flags serialise saves, so a change arriving during a save
 * or its confirmation pause is replayed afterwards.
 */
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using ChemSelectUI.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using static ChemSelectUI.Data.SubstanceEvaluation;


namespace ChemSelectUI.Pages
{
    /// <summary>
    /// Page: Substance Properties - Climate
    /// </summary>
    [Route("/substance/climate/{Id?}")]
    public class SubstanceClimate : ComponentBase
    {
        /* -----------------------------------------------------------
        * Variables
        ----------------------------------------------------------- */
        #region "Variables"

        [Inject]
        private SubstanceEvaluation SubsEvaluation { get; set; }

        [Inject]
		private NavigationManager Nav { get; set; }

        /// <summary>
        /// Data service used to read the substance and picklists and to write the substance back;
        /// every call to it sits inside a try block whose exception text becomes ErrorMessage.
        /// </summary>
        [Inject]
		private IDataService Data { get; set; }

        /// <summary>
        /// Every visible label, header and picklist entry on the page is fetched from here by key:
        /// Localize for plain text, LocalizeHtml for help texts and option labels.
        /// </summary>
        [Inject]
		private LocService Loc { get; set; }

        /// <summary>
        /// stores the substance to be displayed and edited on the screen
        /// </summary>
		public SubstanceViewModel Substance
        { get; set; }

        /// <summary>
        /// stores the identifier parameter for the current Substance 
        /// </summary>
        [Parameter]
		public string Id
        { get; set; }

        /// <summary>
        /// True, if reading the database or updating database
        /// </summary>
        public bool Busy
        { get; set; }

        /// <summary>
        /// Exception text from the last failed read or save, shown inside the red alert. It is only
        /// written when Error is set to true and is not cleared by a later successful save; the
        /// alert is hidden then anyway, because that save sets Error to false.
        /// </summary>
        private string ErrorMessage = string.Empty;

        private string Message
        { get; set; } = string.Empty;

        /// <summary>
        /// True, if reading or saving failed
        /// </summary>
        private bool Error;

        /// <summary>
        /// True, while the save confirmation is shown
        /// </summary>
        private bool Success;

        /// <summary>
        /// True, if a change arrived while a save was running
        /// </summary>
        private bool SavePending;

        public bool tempMontreal;

        /// <summary>
        /// True, if the substance has the H-phrase 420
        /// </summary>
        public bool IsH420;

        /// <summary>
        /// Options for the greenhouse selection box. PicklistGreenhouseList below holds the
        /// separate reference table shown when ShowListGreenhouse is true. Both stay null if the
        /// page was opened without an Id.
        /// </summary>
        private List<PicklistViewModel> PicklistGreenhouse
        { get; set; }
        /// <summary>
        /// Rows of the greenhouse reference table, sorted by Content once after loading.
        /// </summary>
        private List<PicklistViewModel> PicklistGreenhouseList
        { get; set; }

        /// <summary>
        /// Starts as false, so the greenhouse reference table stays hidden until its button is
        /// pressed. The value also chooses the button's CSS class.
        /// </summary>
        private bool ShowListGreenhouse
        { get; set; }

        /// <summary>
        /// Options for the CO2 selection box. PicklistCO2List holds the rows of the CO2 class
        /// table, kept in the order the service returns them.
        /// </summary>
        private List<PicklistViewModel> PicklistCO2
        { get; set; }
        /// <summary>
        /// Rows of the CO2 class table. Besides the name and remarks, each row shows its Evaluation
        /// as a coloured box, which the other reference tables do not.
        /// </summary>
        private List<PicklistViewModel> PicklistCO2List
        { get; set; }

        /// <summary>
        /// Toggle state of the CO2 class table; it starts as false and is flipped by its button.
        /// </summary>
        private bool ShowListCO2
        { get; set; }

        /// <summary>
        /// Options for the ozone depletion selection box, which is only rendered when the substance
        /// is neither solid nor flagged by H420 or the Montreal list.
        /// </summary>
        private List<PicklistViewModel> PicklistOzoneDepletion
        { get; set; }
        /// <summary>
        /// Rows of the ozone reference table, shown in service order.
        /// </summary>
        private List<PicklistViewModel> PicklistOzoneDepletionList
        { get; set; }

        /// <summary>
        /// Toggle state of the ozone reference table. The toggle button itself only appears for
        /// substances that are not solid.
        /// </summary>
        private bool ShowListOzoneDepletion
        { get; set; }




        //---------------- EditForm -------------------

        private EditForm editForm;

        #endregion

        /* -----------------------------------------------------------
         * Layout of the page
         * -----------------------------------------------------------
         */
        #region "Layout"

        /// <summary>
        /// Builds the page: title, loading hint or the edit form
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The page title is emitted before the null check, so it appears in the loading and
            // error states as well as with the form.
            builder.OpenComponent<PageTitle>(0);
            builder.AddComponentParameter(1, "ChildContent", (RenderFragment)(title => title.AddContent(0, Loc.Localize("SD_Climate_PageTitle"))));
            builder.CloseComponent();

            // Substance stays null both while loading and after a failed read. Error alone decides
            // whether the loading hint or the error is shown.
            if (Substance is null)
            {
                //still loading, nothing is shown after a failed read
                if (!Error)
                {
                    // The page stays on this hint indefinitely when no Id was given, because
                    // OnInitializedAsync then loads nothing and sets no error.
                    builder.AddMarkupContent(2, "<p><em>Loading...</em></p>");
                }
                else
                {
                    // A failed substance read leaves Substance null, so the error cannot be shown
                    // inside the form; it is drawn here with the same wording as the in-form
                    // alert. Sequence 2 is reused from the loading branch, which is allowed
                    // because only one of the two branches renders in a pass.
                    builder.OpenElement(2, "div");
                    builder.AddAttribute(3, "class", "alert alert-danger pt-0 pb-0 mb-0");
                    builder.AddContent(4, "Failed to connect or update (");
                    builder.AddContent(5, ErrorMessage);
                    builder.AddContent(6, ").");
                    builder.CloseElement();
                }
                // Returning here keeps the form, which dereferences Substance throughout, from
                // being built with a null model.
                return;
            }

            // Substance is the form's model, so validation runs over SubstanceViewModel's data
            // annotations through the DataAnnotationsValidator added in RenderForm.
            builder.OpenComponent<EditForm>(3);
            builder.AddComponentParameter(4, "Model", Substance);
            // The EditContext argument is ignored. The method group RenderForm is itself the
            // RenderFragment, and it reads the component's own fields instead.
            builder.AddComponentParameter(5, "ChildContent", (RenderFragment<EditContext>)(context => RenderForm));
            // Captures the EditForm instance after rendering. CalculateResult reads
            // editForm.EditContext to validate; this works because the inputs that call it only
            // exist after the form has rendered and this capture has run.
            builder.AddComponentReferenceCapture(6, form => editForm = (EditForm)form);
            builder.CloseComponent();
        }//BuildRenderTree

        /// <summary>
        /// Content of the edit form: sidebar, messages and the sections
        /// </summary>
        private void RenderForm(RenderTreeBuilder builder)
        {
            // Hooks data-annotation validation into the form's EditContext. Without it, Validate
            // in CalculateResult finds no rules and the ValidationMessage components stay empty.
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "container-fluid col col-12 m-0 pe-1 ps-0");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "row m-0 p-0");

            // The sidebar receives the substance Id converted to a string.
            builder.OpenComponent<SubstanceSidebar>(5);
            builder.AddComponentParameter(6, "SubstanceID", Substance.Id.ToString());
            builder.CloseComponent();

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "maincontent col col-12 col-sm-10");

            //save confirmation
            if (Success)
            {
                // Shown while Success is true, which SaveIfValid keeps true for 1.5 seconds after
                // a save. The message is written twice: visibly inside the aria-hidden icon span,
                // and again in a visually-hidden span for screen readers.
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "alert alert-success alertCS pt-0 pb-0 mb-0 d-flex");
                builder.AddAttribute(11, "role", "alert");
                builder.OpenElement(12, "span");
                builder.AddAttribute(13, "class", "oi oi-check mb-2");
                builder.AddAttribute(14, "aria-hidden", "true");
                builder.AddContent(15, "\u00A0\u00A0");
                builder.AddContent(16, Loc.Localize("SD_HH_HiddenSaveMessage"));
                builder.CloseElement();
                builder.OpenElement(17, "span");
                builder.AddAttribute(18, "class", "visually-hidden");
                builder.AddContent(19, Loc.Localize("SD_HH_HiddenSaveMessage"));
                builder.CloseElement();
                builder.CloseElement();
            }

            //error message
            if (Error)
            {
                // This alert appears when a picklist load or a save failed while the substance
                // itself is loaded. A failed substance read is handled earlier, in
                // BuildRenderTree.
                builder.AddMarkupContent(20, "<br>");
                builder.OpenElement(21, "div");
                builder.AddAttribute(22, "class", "alert alert-danger pt-0 pb-0 mb-0");
                builder.AddContent(23, "Failed to connect or update (");
                builder.AddContent(24, ErrorMessage);
                builder.AddContent(25, ").");
                builder.CloseElement();
            }

            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "container-fluid row col col-12 px-0 ms-1 mt-1");
            builder.AddAttribute(28, "style", "font-size:0.9em;");
            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "row m-0 p-0");

            // Each helper is wrapped in its own region so it can number its frames from 0 without
            // clashing with the sequence numbers used here, and Blazor diffs each helper's frames
            // separately.
            builder.OpenRegion(31);
            RenderHeader(builder);
            builder.CloseRegion();

            builder.AddMarkupContent(32, "<p style=\"color:gray; font-size:xx-small; \" class=\"p-0 m-0\" hidden>Calculation by average method</p>");

            builder.OpenRegion(33);
            RenderResult(builder);
            builder.CloseRegion();

            builder.OpenRegion(34);
            RenderGreenhouse(builder);
            builder.CloseRegion();

            builder.OpenRegion(35);
            RenderCO2(builder);
            builder.CloseRegion();

            builder.OpenRegion(36);
            RenderOzone(builder);
            builder.CloseRegion();

            // These five closes end, innermost first, the inner row, the section container, the
            // main content column, the outer row and the container-fluid opened at the top of this
            // method.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }//RenderForm

        /// <summary>
        /// Header with the substance name and the navigation arrows
        /// </summary>
        private void RenderHeader(RenderTreeBuilder builder)
        {
            // Header bar with the substance name as h1, a visually-hidden page name for screen
            // readers, and arrows to the neighbouring pages.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row col-12 d-flex align-items-center mx-0 py-0 rounded bg-zenterix-dunkelflieder");
            builder.AddAttribute(2, "style", "color:#303030;");

            // tabindex -1 lets the heading receive focus from code without putting it into the tab
            // order.
            builder.OpenElement(3, "h1");
            builder.AddAttribute(4, "id", "h1Climate");
            builder.AddAttribute(5, "tabindex", "-1");
            builder.AddAttribute(6, "class", "h5 mt-1 me-auto ps-2 col col-9 text-white");
            builder.AddContent(7, Substance?.SubstanceName);
            builder.OpenElement(8, "span");
            builder.AddAttribute(9, "class", "visually-hidden");
            builder.AddContent(10, Loc.Localize("SD_Sidebar_ClimateOzone"));
            builder.CloseElement();
            builder.CloseElement();

            // Both arrows build their paths from Substance.Id, so the same substance stays
            // selected when moving to the exposition or resources page.
            builder.OpenComponent<NavArrow>(11);
            builder.AddComponentParameter(12, "id", "LinkPreviousPage");
            builder.AddComponentParameter(13, "NavigationPath", $" /substance/exposition/{Substance.Id}");
            builder.AddComponentParameter(14, "TitleString", Loc.Localize("ArrowTitlePrevious"));
            builder.AddComponentParameter(15, "Oi_Icon", "oi-arrow-left");
            builder.CloseComponent();

            builder.OpenComponent<NavArrow>(16);
            builder.AddComponentParameter(17, "id", "LinkNextPage");
            builder.AddComponentParameter(18, "NavigationPath", $" /substance/resources/{Substance.Id}");
            builder.AddComponentParameter(19, "TitleString", Loc.Localize("ArrowTitleNext"));
            builder.AddComponentParameter(20, "Oi_Icon", "oi-arrow-right");
            builder.CloseComponent();

            builder.CloseElement();
        }//RenderHeader

        /// <summary>
        /// Result table: overall evaluation and the three partial evaluations
        /// </summary>
        private void RenderResult(RenderTreeBuilder builder)
        {
            // Result table: one summary row for Evaluation_Climate, followed by one row per
            // partial evaluation.
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "id", "sectionResult");
            builder.AddAttribute(2, "class", "m-0 p-0");
            builder.AddAttribute(3, "aria-label", Loc.Localize("SD_Climate_SectionResult"));

            builder.OpenElement(4, "table");
            builder.AddAttribute(5, "class", "table table-sm table-light my-0 ms-0 mt-2");
            builder.AddAttribute(6, "role", "presentation");

            //overall evaluation
            builder.OpenElement(7, "tr");
            // The colour is given twice: as visually-hidden text for screen readers, and as an
            // aria-hidden box whose CSS class comes from EvaluationColorClass and whose content is
            // the number itself.
            builder.OpenElement(8, "td");
            builder.AddAttribute(9, "style", "width:26px;");
            builder.OpenElement(10, "span");
            builder.AddAttribute(11, "class", "visually-hidden");
            builder.AddContent(12, SubsEvaluation.EvaluationColorAsText(Substance.Evaluation_Climate));
            builder.CloseElement();
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "evaluationbox " + SubsEvaluation.EvaluationColorClass(Substance.Evaluation_Climate));
            builder.AddAttribute(15, "aria-hidden", "true");
            builder.AddContent(16, Substance.Evaluation_Climate);
            builder.CloseElement();
            builder.CloseElement();
            // These two cells give the summary row the same four columns as the partial rows.
            // Because the partial rows start with an empty cell, their boxes sit one column
            // further right and appear indented.
            builder.AddMarkupContent(17, "<td style=\"width:26px;\"></td><td style=\"width:3px;\" aria-hidden=\"true\"></td>");
            builder.OpenElement(18, "td");
            builder.AddAttribute(19, "style", "font-weight:bold; font-size:larger;color:#303030;");
            // The header is also given twice: an aria-hidden visual copy, and a visually-hidden
            // copy that appends the colour text so screen readers hear the name and the result
            // together.
            builder.OpenElement(20, "h2");
            builder.AddAttribute(21, "class", "h5 p-0 m-0 bg-transparent");
            builder.AddAttribute(22, "aria-hidden", "true");
            builder.AddContent(23, Loc.Localize("SD_Climate_ResultHeaderMain"));
            builder.CloseElement();
            builder.OpenElement(24, "h2");
            builder.AddAttribute(25, "class", "visually-hidden");
            builder.AddContent(26, Loc.Localize("SD_Climate_ResultHeaderMain"));
            builder.AddContent(27, " ");
            builder.AddContent(28, SubsEvaluation.EvaluationColorAsText(Substance.Evaluation_Climate));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            //partial evaluations
            builder.OpenRegion(29);
            // Each partial row gets its own region, so RenderResultRow can reuse its sequence
            // numbers 0 to 24 three times in this table.
            RenderResultRow(builder, "SD_Climate_ResultHeaderSub1", Substance.Evaluation_Climate_Greenhouse);
            builder.CloseRegion();

            builder.OpenRegion(30);
            RenderResultRow(builder, "SD_Climate_ResultHeaderSub2", Substance.Evaluation_Climate_CO2);
            builder.CloseRegion();

            builder.OpenRegion(31);
            RenderResultRow(builder, "SD_Climate_ResultHeaderSub3", Substance.Evaluation_Climate_OzoneDepletion);
            builder.CloseRegion();

            builder.CloseElement();
            builder.CloseElement();
        }//RenderResult

        /// <summary>
        /// One row of a partial evaluation in the result table
        /// </summary>
        private void RenderResultRow(RenderTreeBuilder builder, string headerKey, int? evaluation)
        {
            // Builds one four-cell row: an empty indent cell, a coloured box whose hidden text is
            // prefixed by AriaColorPrefix, an aria-hidden spacer, and an h3 header given twice
            // like the summary row. The nullable evaluation is passed unchanged to the
            // SubsEvaluation colour helpers.
            builder.OpenElement(0, "tr");
            builder.AddMarkupContent(1, "<td class=\"cellBorderLarge\"></td>");
            builder.OpenElement(2, "td");
            builder.AddAttribute(3, "class", "cellBorderLarge");
            builder.OpenElement(4, "span");
            builder.AddAttribute(5, "class", "visually-hidden");
            builder.AddContent(6, Loc.Localize("AriaColorPrefix"));
            builder.AddContent(7, " ");
            builder.AddContent(8, SubsEvaluation.EvaluationColorAsText(evaluation));
            builder.CloseElement();
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "evaluationbox " + SubsEvaluation.EvaluationColorClass(evaluation));
            builder.AddAttribute(11, "aria-hidden", "true");
            builder.AddContent(12, evaluation);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(13, "<td class=\"cellBorderLarge\" aria-hidden=\"true\"></td>");
            builder.OpenElement(14, "td");
            builder.AddAttribute(15, "class", "cellBorderLarge");
            builder.OpenElement(16, "h3");
            builder.AddAttribute(17, "class", "normal-text");
            builder.AddAttribute(18, "aria-hidden", "true");
            builder.AddContent(19, Loc.Localize(headerKey));
            builder.CloseElement();
            builder.OpenElement(20, "h3");
            builder.AddAttribute(21, "class", "visually-hidden");
            builder.AddContent(22, Loc.Localize(headerKey));
            builder.AddContent(23, " ");
            builder.AddContent(24, SubsEvaluation.EvaluationColorAsText(evaluation));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }//RenderResultRow

        /// <summary>
        /// Section: greenhouse potential
        /// </summary>
        private void RenderGreenhouse(RenderTreeBuilder builder)
        {
            // The section is labelled by the h2 id that RenderSectionHeader writes, so the
            // headerId passed below must match this aria-labelledby value.
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "p-0 mt-1");
            builder.AddAttribute(2, "id", "sectionIntrinsischesPotenzial");
            builder.AddAttribute(3, "aria-labelledby", "headerTreibhauspotenzial");

            builder.OpenRegion(4);
            RenderSectionHeader(builder, "headerTreibhauspotenzial", "SD_Climate_GreenhouseHeader");
            builder.CloseRegion();

            // Only one branch applies, checked in this order: solid, then KyotoList, then the
            // inputs. A solid substance that is also on the list therefore gets only the solids
            // notice, and neither notice branch shows inputs or the reference list.
            if (Substance.IsSolid)
            {
                builder.OpenComponent<CustomInfoText>(5);
                builder.AddComponentParameter(6, "Text", Loc.Localize("SD_Cimate_GreenhouseSolids"));
                builder.AddComponentParameter(7, "Icon", "warning");
                builder.AddComponentParameter(8, "Color", "fg-zenterix-dunkelflieder");
                builder.CloseComponent();
            }
            else if (Substance.KyotoList)
            {
                // A substance on the list gets only this notice, without inputs or a reference
                // list.
                builder.OpenComponent<CustomInfoText>(9);
                builder.AddComponentParameter(10, "Text", "Dieser Stoff ist auf einer Problemstoffliste als Stoff mit hohem Treibhauspotenzial identifiziert.");
                builder.AddComponentParameter(11, "Icon", "warning");
                builder.AddComponentParameter(12, "Color", "fg-zenterix-dunkelflieder");
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(13, "div");
                builder.AddAttribute(14, "class", "mb-2");

                builder.OpenComponent<CustomInfoText>(15);
                builder.AddComponentParameter(16, "Text", Loc.Localize("SD_Climate_GreenhouseInputInfo"));
                builder.AddComponentParameter(17, "AdditionalClass", "mb-1");
                builder.CloseComponent();

                builder.OpenElement(18, "fieldset");
                builder.OpenElement(19, "legend");
                builder.AddAttribute(20, "class", "visually-hidden");
                builder.AddContent(21, Loc.Localize("SD_Climate_GreenhouseHeader"));
                builder.CloseElement();

                //value of the greenhouse potential
                builder.OpenComponent<CustomInputComponent>(22);
                // The number input's ChildContent is the InputNumber fragment from NumberInput.
                // Its change callback writes Climate_Greenhouse_Value and then runs
                // CalculateResult.
                builder.AddComponentParameter(23, "BootstrapWidthClass", "col-5");
                builder.AddComponentParameter(24, "LabelText", Loc.Localize("SD_Climate_GreenhouseInput"));
                builder.AddComponentParameter(25, "HideHelpButton", (bool?)false);
                builder.AddComponentParameter(26, "InputName", "inputGreenhouse");
                builder.AddComponentParameter(27, "HelpText", Loc.LocalizeHtml("SD_Climate_GreenhouseInputHelp"));
                builder.AddComponentParameter(28, "LabelHelpId", "inputGreenhouseHelp");
                builder.AddComponentParameter(29, "ChildContent", NumberInput("inputGreenhouse", Substance.Climate_Greenhouse_Value,
                    value => Substance.Climate_Greenhouse_Value = value, () => Substance.Climate_Greenhouse_Value));
                builder.CloseComponent();

                builder.OpenRegion(30);
                // The field expression points at the same property as the input's ValueExpression,
                // so the messages that validation records for that field appear here.
                RenderValidationMessage(builder, "inputGreenhouseValueErrorMessage", () => Substance.Climate_Greenhouse_Value);
                builder.CloseRegion();

                //selection of the greenhouse potential
                builder.OpenComponent<CustomInputComponent>(31);
                // The selection box follows the same callback pattern with an int? value: the
                // chosen option's Id becomes Climate_Greenhouse, and the evaluation is rerun.
                builder.AddComponentParameter(32, "LabelFullWidth", false);
                builder.AddComponentParameter(33, "BootstrapWidthClass", "col-5");
                builder.AddComponentParameter(34, "HideHelpButton", (bool?)true);
                builder.AddComponentParameter(35, "InputName", "InputTreibhaus");
                builder.AddComponentParameter(36, "LabelText", Loc.Localize("SD_Climate_GreenhouseInputSelect"));
                builder.AddComponentParameter(37, "ChildContent", SelectInput("InputTreibhaus", Substance.Climate_Greenhouse,
                    value => Substance.Climate_Greenhouse = value, () => Substance.Climate_Greenhouse, PicklistGreenhouse));
                builder.CloseComponent();

                // Closes the fieldset. The surrounding mb-2 div stays open, so the list toggle and
                // the table sit inside it.
                builder.CloseElement();

                //list of substances with greenhouse potential
                builder.OpenRegion(38);
                // The button class depends on the toggle state: while the list is shown, the
                // margin classes are dropped.
                RenderListToggle(builder, ShowListGreenhouse,
                    ShowListGreenhouse ? "btn btn-sm btn-link" : "btn btn-sm btn-link m-0 ms-1",
                    () => ShowListGreenhouse = !ShowListGreenhouse);
                builder.CloseRegion();

                if (ShowListGreenhouse)
                {
                    builder.OpenRegion(39);
                    // The greenhouse rows were already sorted by Content during loading.
                    RenderValueList(builder, "SD_Climate_GreenhouseListHeader", "SD_Climate_GreenhouseListHeader2",
                        "width:420px;padding-left:10px;", PicklistGreenhouseList);
                    builder.CloseRegion();
                }

                builder.CloseElement();
            }

            builder.CloseElement();
        }//RenderGreenhouse

        /// <summary>
        /// Section: CO2 emissions
        /// </summary>
        private void RenderCO2(RenderTreeBuilder builder)
        {
            // Unlike the greenhouse and ozone sections, this one has no solid or list checks: the
            // CO2 inputs and the list toggle are always rendered.
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "p-0");
            builder.AddAttribute(2, "id", "sectionCO2emissions");
            builder.AddAttribute(3, "aria-labelledby", "headerCO2Emissionen");

            builder.OpenRegion(4);
            RenderSectionHeader(builder, "headerCO2Emissionen", "SD_Climate_CO2Header");
            builder.CloseRegion();

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "mb-2");

            builder.OpenComponent<CustomInfoText>(7);
            builder.AddComponentParameter(8, "Text", Loc.Localize("SD_Climate_CO2InputInfo"));
            builder.AddComponentParameter(9, "AdditionalClass", "mb-1");
            builder.CloseComponent();

            builder.OpenElement(10, "fieldset");
            builder.OpenElement(11, "legend");
            builder.AddAttribute(12, "class", "visually-hidden");
            builder.AddContent(13, Loc.Localize("SD_Climate_CO2Header"));
            builder.CloseElement();

            //value of the CO2 emissions
            builder.OpenComponent<CustomInputComponent>(14);
            builder.AddComponentParameter(15, "BootstrapWidthClass", "col-5");
            builder.AddComponentParameter(16, "LabelText", Loc.Localize("SD_Climate_CO2Input"));
            builder.AddComponentParameter(17, "HideHelpButton", (bool?)false);
            builder.AddComponentParameter(18, "InputName", "inputCO2");
            builder.AddComponentParameter(19, "HelpText", Loc.LocalizeHtml("SD_Climate_CO2InputHelp"));
            // Writes Climate_CO2_Value and reevaluates on every change, like the other number
            // inputs.
            builder.AddComponentParameter(20, "ChildContent", NumberInput("inputCO2", Substance.Climate_CO2_Value,
                value => Substance.Climate_CO2_Value = value, () => Substance.Climate_CO2_Value));
            builder.CloseComponent();

            builder.OpenRegion(21);
            RenderValidationMessage(builder, "inputCO2ValueErrorMessage", () => Substance.Climate_CO2_Value);
            builder.CloseRegion();

            //selection of the CO2 emissions
            builder.OpenComponent<CustomInputComponent>(22);
            builder.AddComponentParameter(23, "InputName", "InputCO2");
            builder.AddComponentParameter(24, "BootstrapWidthClass", "col-5");
            builder.AddComponentParameter(25, "HideHelpButton", (bool?)true);
            builder.AddComponentParameter(26, "LabelText", Loc.Localize("SD_Climate_CO2InputSelect"));
            builder.AddComponentParameter(27, "ChildContent", SelectInput("InputCO2", Substance.Climate_CO2,
                value => Substance.Climate_CO2 = value, () => Substance.Climate_CO2, PicklistCO2));
            builder.CloseComponent();

            // Closes both the fieldset and the mb-2 div, so here the toggle and the table sit
            // outside that div, directly in the section.
            builder.CloseElement();
            builder.CloseElement();

            //list of CO2 emission classes
            builder.OpenRegion(28);
            RenderListToggle(builder, ShowListCO2, "btn btn-sm btn-link m-0 ms-1", () => ShowListCO2 = !ShowListCO2);
            builder.CloseRegion();

            if (ShowListCO2)
            {
                builder.OpenRegion(29);
                // Uses its own table builder because CO2 rows carry an evaluation colour that
                // RenderValueList does not show.
                RenderCO2List(builder);
                builder.CloseRegion();
            }

            builder.CloseElement();
        }//RenderCO2

        /// <summary>
        /// Table of the CO2 emission classes with their evaluation
        /// </summary>
        private void RenderCO2List(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "table");
            builder.AddAttribute(1, "class", "table table-sm fg-zenterix-dunkelgrau  border border-1 border-secondary");
            builder.AddAttribute(2, "style", "background-color:#FCFCFC");

            builder.OpenElement(3, "thead");
            builder.OpenElement(4, "tr");
            // The two leading header cells line up with the empty cell and the colour box of each
            // row; the second contains only visually-hidden header text.
            builder.AddMarkupContent(5, "<th style=\"width:12px;\" aria-hidden=\"true\"></th><th style=\"width:24px;\"><span class=\"visually-hidden\">Einstufung</span></th>");
            builder.OpenElement(6, "th");
            builder.AddAttribute(7, "scope", "col");
            builder.AddAttribute(8, "style", "width:420px;");
            builder.AddContent(9, Loc.Localize("SD_Climate_CO2ListHeader"));
            builder.CloseElement();
            builder.OpenElement(10, "th");
            builder.AddContent(11, Loc.Localize("SD_Climate_CO2ListHeader2"));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(12, "tbody");
            // A null list renders an empty tbody. Every row reuses sequences 13 to 30, as loop
            // bodies in render builders do.
            if (PicklistCO2List != null)
            {
                foreach (var entry in PicklistCO2List)
                {
                    builder.OpenElement(13, "tr");
                    builder.AddMarkupContent(14, "<td aria-hidden=\"true\"></td>");
                    builder.OpenElement(15, "td");
                    builder.OpenElement(16, "div");
                    builder.AddAttribute(17, "class", "evaluationboxsmall");
                    // The background colour is set inline from EvaluationColor, unlike the result
                    // table, which uses a CSS class from EvaluationColorClass.
                    builder.AddAttribute(18, "style", "background-color:" + SubsEvaluation.EvaluationColor(entry.Evaluation));
                    builder.OpenElement(19, "div");
                    builder.AddAttribute(20, "style", "margin-top:2px;");
                    builder.OpenElement(21, "span");
                    builder.AddAttribute(22, "class", "visually-hidden");
                    builder.AddContent(23, SubsEvaluation.EvaluationColorAsText(entry.Evaluation));
                    builder.CloseElement();
                    builder.OpenElement(24, "span");
                    builder.AddAttribute(25, "aria-hidden", "true");
                    builder.AddContent(26, entry.Evaluation.ToString());
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.OpenElement(27, "td");
                    builder.AddContent(28, Loc.Localize(entry.IdLocalize));
                    builder.CloseElement();
                    builder.OpenElement(29, "td");
                    builder.AddContent(30, entry.Remarks.ToString());
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }
            builder.CloseElement();

            builder.CloseElement();
        }//RenderCO2List

        /// <summary>
        /// Section: ozone depletion
        /// </summary>
        private void RenderOzone(RenderTreeBuilder builder)
        {
            // The section is labelled through the headerOzon id written by RenderSectionHeader.
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "p-0");
            builder.AddAttribute(2, "id", "sectionOzone");
            builder.AddAttribute(3, "aria-labelledby", "headerOzon");

            builder.OpenRegion(4);
            RenderSectionHeader(builder, "headerOzon", "SD_ClimateOzoneHeader");
            builder.CloseRegion();

            // Solids get only a notice: no checked items, no inputs and no reference list toggle.
            if (Substance.IsSolid)
            {
                builder.OpenComponent<CustomInfoText>(5);
                builder.AddComponentParameter(6, "Text", Loc.Localize("SD_Climate_OzoneSolids"));
                builder.AddComponentParameter(7, "Icon", "warning");
                builder.AddComponentParameter(8, "Color", "fg-zenterix-dunkelflieder");
                builder.CloseComponent();
            }
            else
            {
                //H-phrase 420
                if (IsH420)
                {
                    // Shown as a checked item only when IsH420 is true, so IsChecked is always
                    // true here. The value comes from CheckForH420 at load and does not change
                    // while the page is open.
                    builder.OpenComponent<CustomCheckedItem>(9);
                    builder.AddComponentParameter(10, "LabelText", Loc.Localize("SD_ClimateOzoneCheck420"));
                    builder.AddComponentParameter(11, "LabelHelpId", "LabelH420Help");
                    builder.AddComponentParameter(12, "IsChecked", (bool?)IsH420);
                    builder.AddComponentParameter(13, "HelpText", "...");
                    builder.AddComponentParameter(14, "HideHelpButton", (bool?)true);
                    builder.AddComponentParameter(15, "CssStyle", "min-height:28px;margin-bottom:2px;");
                    builder.CloseComponent();
                }

                //Montreal list
                if (Substance.MontrealList)
                {
                    // Likewise, IsChecked is always true inside this branch, since the item only
                    // renders when MontrealList is set.
                    builder.OpenComponent<CustomCheckedItem>(16);
                    builder.AddComponentParameter(17, "LabelText", Loc.Localize("SD_ClimateOzoneCheckMontreal"));
                    builder.AddComponentParameter(18, "LabelHelpId", "LabelMontrealHelp");
                    builder.AddComponentParameter(19, "IsChecked", (bool?)Substance.MontrealList);
                    builder.AddComponentParameter(20, "HelpText", "...");
                    builder.AddComponentParameter(21, "HideHelpButton", (bool?)true);
                    builder.AddComponentParameter(22, "CssStyle", "min-height:28px;");
                    builder.CloseComponent();
                }

                //inputs only when neither H420 nor Montreal list apply
                if (!IsH420 && !Substance.MontrealList)
                {
                    // Example: IsH420 true and MontrealList false gives one checked item and no
                    // inputs, yet the reference list toggle below still shows.
                    builder.OpenElement(23, "div");
                    builder.AddAttribute(24, "class", "mb-2");

                    builder.OpenComponent<CustomInfoText>(25);
                    builder.AddComponentParameter(26, "Text", Loc.Localize("SD_ClimateOzoneInputInfo"));
                    builder.AddComponentParameter(27, "Icon", "warning");
                    builder.AddComponentParameter(28, "Color", "fg-zenterix-dunkelflieder");
                    builder.AddComponentParameter(29, "AdditionalClass", "mb-1");
                    builder.CloseComponent();

                    builder.OpenElement(30, "fieldset");
                    builder.OpenElement(31, "legend");
                    builder.AddAttribute(32, "class", "visually-hidden");
                    builder.AddContent(33, Loc.Localize("SD_ClimateOzoneHeader"));
                    builder.CloseElement();

                    //value of the ozone depletion potential
                    builder.OpenComponent<CustomInputComponent>(34);
                    builder.AddComponentParameter(35, "BootstrapWidthClass", "col-5");
                    builder.AddComponentParameter(36, "LabelText", Loc.Localize("SD_ClimateOzoneInput"));
                    builder.AddComponentParameter(37, "HideHelpButton", (bool?)false);
                    builder.AddComponentParameter(38, "InputName", "inputOzoneDepletion");
                    builder.AddComponentParameter(39, "HelpText", Loc.LocalizeHtml("SD_ClimateOzoneInputHelp"));
                    builder.AddComponentParameter(40, "LabelHelpId", "inputOzoneDepletionHelp");
                    builder.AddComponentParameter(41, "ChildContent", NumberInput("inputOzoneDepletion", Substance.Climate_OzoneDepletion_Value,
                        value => Substance.Climate_OzoneDepletion_Value = value, () => Substance.Climate_OzoneDepletion_Value));
                    builder.CloseComponent();

                    builder.OpenRegion(42);
                    RenderValidationMessage(builder, "inputOzoneValueErrorMessage", () => Substance.Climate_OzoneDepletion_Value);
                    builder.CloseRegion();

                    //selection of the ozone depletion potential
                    builder.OpenComponent<CustomInputComponent>(43);
                    builder.AddComponentParameter(44, "BootstrapWidthClass", "col-5");
                    builder.AddComponentParameter(45, "HideHelpButton", (bool?)true);
                    builder.AddComponentParameter(46, "InputName", "InputOzon");
                    builder.AddComponentParameter(47, "LabelText", Loc.Localize("SD_ClimateOzoneInputSelectHelp"));
                    builder.AddComponentParameter(48, "ChildContent", SelectInput("InputOzon", Substance.Climate_OzoneDepletion,
                        value => Substance.Climate_OzoneDepletion = value, () => Substance.Climate_OzoneDepletion, PicklistOzoneDepletion));
                    builder.CloseComponent();

                    // Closes the fieldset and then the mb-2 div.
                    builder.CloseElement();
                    builder.CloseElement();
                }

                //list of ozone depleting substances
                builder.OpenRegion(49);
                // The toggle sits outside the input condition, so the ozone reference list stays
                // reachable for substances with H420 or on the Montreal list.
                RenderListToggle(builder, ShowListOzoneDepletion, "btn btn-sm btn-link",
                    () => ShowListOzoneDepletion = !ShowListOzoneDepletion);
                builder.CloseRegion();

                if (ShowListOzoneDepletion)
                {
                    builder.OpenRegion(50);
                    // The second column header reuses the label key of the ozone number input.
                    RenderValueList(builder, "SD_Climate_OzoneListHeader", "SD_ClimateOzoneInput",
                        "width:420px; padding-left:10px;", PicklistOzoneDepletionList);
                    builder.CloseRegion();
                }
            }

            builder.CloseElement();
        }//RenderOzone

        /// <summary>
        /// Grey header bar of a section
        /// </summary>
        private void RenderSectionHeader(RenderTreeBuilder builder, string headerId, string headerKey)
        {
            // Writes headerId on the h2, which the calling section names in aria-labelledby; the
            // two ids must match for the section to get its accessible name.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col col-12 flex-fill d-flex flex-row py-1 ps-2 mx-0 my-1 rounded-1 bg-zenterix-dunkelgrau text-white");
            builder.OpenElement(2, "h2");
            builder.AddAttribute(3, "id", headerId);
            builder.AddAttribute(4, "class", "h6 mb-0 me-auto");
            builder.AddContent(5, Loc.Localize(headerKey));
            builder.CloseElement();
            builder.CloseElement();
        }//RenderSectionHeader

        /// <summary>
        /// Number input bound to a value, recalculating after each change
        /// </summary>
        private RenderFragment NumberInput(string inputId, decimal? value, Action<decimal?> setValue, Expression<Func<decimal?>> valueExpression) => builder =>
        {
            // Returns a fragment instead of rendering directly, so it can be passed as a
            // component's ChildContent. The arguments are captured when the parent renders, and
            // each parent render builds a new fragment with fresh values.
            builder.OpenComponent<InputNumber<decimal?>>(0);
            builder.AddAttribute(1, "id", inputId);
            builder.AddAttribute(2, "class", "col col-3");
            // Value, ValueChanged and ValueExpression together form the manual equivalent of
            // @bind-Value. InputNumber requires ValueExpression to know which model field it
            // edits, for validation and for its CSS state.
            builder.AddComponentParameter(3, "Value", value);
            // The callback is created with this component as receiver, so Blazor rerenders the
            // page after it completes. The new value is written to Substance before
            // CalculateResult runs, because the evaluation and validation read the model, not the
            // input.
            builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, async newValue =>
            {
                setValue(newValue);
                // CalculateResult runs EvaluationClimate on Substance, then
                // editForm.EditContext.Validate(), then SaveIfValid with that result. An invalid
                // form is therefore evaluated and shown, but not saved.
                await CalculateResult();
            }));
            builder.AddComponentParameter(5, "ValueExpression", valueExpression);
            builder.CloseComponent();
        };

        /// <summary>
        /// Selection from a picklist bound to a value, recalculating after each change
        /// </summary>
        private RenderFragment SelectInput(string inputId, int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression, List<PicklistViewModel> options) => builder =>
        {
            // Same binding pattern as NumberInput, for nullable integers. Option values are
            // PicklistViewModel.Id, and the select converts the chosen value back to int?.
            builder.OpenComponent<InputSelect<int?>>(0);
            builder.AddAttribute(1, "id", inputId);
            builder.AddAttribute(2, "class", "form-select form-select-sm col col-3");
            builder.AddComponentParameter(3, "Value", value);
            builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<int?>(this, async newValue =>
            {
                setValue(newValue);
                await CalculateResult();
            }));
            builder.AddComponentParameter(5, "ValueExpression", valueExpression);
            // Options are built in a nested fragment passed as the select's ChildContent; a null
            // options list yields a select with no entries.
            builder.AddComponentParameter(6, "ChildContent", (RenderFragment)(optionBuilder =>
            {
                if (options != null)
                {
                    foreach (var option in options)
                    {
                        optionBuilder.OpenElement(0, "option");
                        optionBuilder.AddAttribute(1, "value", option.Id);
                        // The localised text is cast to MarkupString and inserted as raw HTML, so
                        // option labels can contain markup from the localisation source.
                        optionBuilder.AddContent(2, (MarkupString)Loc.LocalizeHtml(option.IdLocalize));
                        optionBuilder.CloseElement();
                    }
                }
            }));
            builder.CloseComponent();
        };

        /// <summary>
        /// Validation message of an input
        /// </summary>
        private void RenderValidationMessage(RenderTreeBuilder builder, string messageId, Expression<Func<decimal?>> field)
        {
            // Renders the messages stored in the EditContext for the field named by field; they
            // are refreshed whenever CalculateResult calls Validate. The decimal? type parameter
            // matches the numeric fields it is used for.
            builder.OpenComponent<ValidationMessage<decimal?>>(0);
            builder.AddAttribute(1, "class", "alert alert-danger p-0 ps-1 my-1 small");
            builder.AddAttribute(2, "role", "alert");
            builder.AddAttribute(3, "id", messageId);
            builder.AddComponentParameter(4, "For", field);
            builder.CloseComponent();
        }//RenderValidationMessage

        /// <summary>
        /// Button to show or hide a reference list
        /// </summary>
        private void RenderListToggle(RenderTreeBuilder builder, bool shown, string cssClass, Action toggle)
        {
            // type button keeps the click from submitting the surrounding EditForm.
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "type", "button");
            builder.AddAttribute(2, "class", cssClass);
            // aria-expanded tells assistive technology whether the related table is open; both it
            // and the label text follow shown.
            builder.AddAttribute(3, "aria-expanded", shown ? "true" : "false");
            // toggle only flips the page's flag. Because the callback's receiver is this
            // component, Blazor rerenders it afterwards, and the table appears or disappears.
            builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, toggle));
            builder.AddContent(5, Loc.Localize(shown ? "SD_Climate_HideList" : "SD_Climate_ShowList"));
            builder.CloseElement();
        }//RenderListToggle

        /// <summary>
        /// Reference list with a name and a value column
        /// </summary>
        private void RenderValueList(RenderTreeBuilder builder, string headerKey, string header2Key, string headerStyle, List<PicklistViewModel> list)
        {
            // Shared by the greenhouse and ozone reference lists: two columns, a localised name
            // from IdLocalize and Remarks as text. headerStyle lets each caller set the width and
            // padding of the first column.
            builder.OpenElement(0, "table");
            builder.AddAttribute(1, "class", "table table-sm fg-zenterix-dunkelgrau  border border-1 border-secondary");
            builder.AddAttribute(2, "style", "background-color:#FCFCFC");

            builder.OpenElement(3, "thead");
            builder.OpenElement(4, "tr");
            builder.OpenElement(5, "th");
            builder.AddAttribute(6, "style", headerStyle);
            builder.AddContent(7, Loc.Localize(headerKey));
            builder.CloseElement();
            builder.OpenElement(8, "th");
            builder.AddContent(9, Loc.Localize(header2Key));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(10, "tbody");
            // A null list gives only the header row with an empty body.
            if (list != null)
            {
                foreach (var entry in list)
                {
                    builder.OpenElement(11, "tr");
                    builder.OpenElement(12, "td");
                    builder.AddAttribute(13, "style", "padding-left:10px;");
                    builder.AddContent(14, Loc.Localize(entry.IdLocalize));
                    builder.CloseElement();
                    builder.OpenElement(15, "td");
                    builder.AddContent(16, entry.Remarks.ToString());
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }
            builder.CloseElement();

            builder.CloseElement();
        }//RenderValueList

        #endregion

		/* -----------------------------------------------------------
		* Calculation of the evaluation
		* triggered with any change in the input boxes
		* -----------------------------------------------------------
        */
        #region "Calculation"

        /// <summary>
		/// Method when one of the inputs of the evaluation changes
		/// Calculate the evaluation, display it and save the substance
        /// </summary>
        /// <returns></returns>
		public async Task CalculateResult()
        {
            //Calculate the evaluation results
            await SubsEvaluation.EvaluationClimate(Substance);

            //Validate the Form - valid = true if valid
            var valid = editForm.EditContext.Validate();

            //Save the Substance, if form is valid
            await SaveIfValid(valid);

        }//CalculateResult

        /// <summary>
        /// Check if the substance has the H-phrase 420
        /// </summary>
        /// <returns></returns>
        private bool CheckForH420()
        {
            // HPhraseId is compared with the string "420", so an exact text match is required; a
            // substance with no H-phrases gets false.
            return Substance.Substance_HPhrases.Any(x => x.HPhraseId == "420");
        }//CheckForH420

        #endregion

        /* -----------------------------------------------------------
         *      Save the Substance 
         * -----------------------------------------------------------
         */
        #region "Save"
        /// <summary>
		/// Save the substance in the database
		/// when no error on the form
		///   called from CalculateResult
        /// </summary>
        /// <returns></returns>
        private async Task SaveIfValid(bool success)
        {
            // A save already in progress, including its 1.5 second confirmation pause, marks
            // the change as pending. It is validated and saved once the running save finishes.
            if (Busy)
            {
                // Example: a value changes, the save starts and Busy is true. A second change
                // within the next 1.5 seconds runs the evaluation, reaches this point and only
                // sets this flag. When the first save finishes, the flag triggers one new
                // CalculateResult that validates and saves the latest model state, so any number
                // of changes in that window cause just one extra save.
                SavePending = true;
                return;
            }

            // An invalid form also clears both banners, so no earlier success or error message
            // stays next to fields that show validation errors.
            if (!success)
            {
                Success = false;
                Error = false;
                return;
            }

            // Set before the first await, so a change raised while substanceUpdate is still
            // running is queued instead of starting a second update.
            Busy = true;

            // Substance is only null before loading or after a failed read, and then no inputs
            // exist that could call this method.
            if (Substance is not null)
            {
                try
                {
                    //write to database
                    await Data.substanceUpdate(Substance);

                    // Success drives the confirmation alert in RenderForm; clearing Error hides an
                    // earlier failure message.
                    Success = true;
                    Error = false;

                    //refresh screen
                    StateHasChanged();

                    // The confirmation stays visible for 1.5 seconds while Busy remains true.
                    // Changes made in that window are saved after it.
                    await Task.Delay(1500);
                    // The explicit refreshes around the pause make the confirmation appear and
                    // disappear while this task is still running.
                    Success = false;
                    //refresh screen
                    StateHasChanged();

                    // Cleared before the pending check because the replayed CalculateResult
                    // reaches SaveIfValid again, and with Busy still true it would only set
                    // SavePending once more.
                    Busy = false;

                    if (SavePending)
                    {
                        // Reset before the replay, so a change during the replayed save can set it
                        // afresh.
                        SavePending = false;
                        // Recursive through CalculateResult: each level waits for a full save plus
                        // the confirmation pause, and the chain ends once no change arrives during
                        // a pause.
                        await CalculateResult();
                    }
                }
                catch (Exception ex)
                {
                    // On a failed update, the success banner is dropped, the exception text is
                    // shown, and Busy is released so the next change tries again. A SavePending
                    // flag set during this attempt is left as it is and is not replayed here.
                    Success = false;
                    Error = true;
                    ErrorMessage = ex.Message;
                    Busy = false;
                }
            }

        }//SaveIfValid

        #endregion

		/* -----------------------------------------------------------
         * (a) On Initialized
         *      Read the substance, when a valid Id is supplied
		 *      Calculate the evaluation and display it
         * -----------------------------------------------------------
         */
		#region "On Initialized"

		/// <summary>
		/// On Initialized
		///   - reads the substance
		///   - calculate evaluation
		/// </summary>
		/// <returns></returns>
		protected async override Task OnInitializedAsync()
        {
            //when id is set
            if (Id is not null)
            {
                // One try block covers the substance read and every picklist load, so the first
                // failure skips the remaining loads, the IsH420 check and the initial evaluation.
                try
                {
                    Success = false;

                    //read substance, including substance-classifications, picklists
                    Substance = await Data.substanceRead(Id);

                    //Picklist Greenhouse
                    PicklistGreenhouse = await Data.getPicklist("550");

                    //Picklist CO2
                    PicklistCO2 = await Data.getPicklist("551");
                    // Each getPicklist call takes a picklist key; the selection boxes and the
                    // reference tables use different keys, and all lists are awaited one after
                    // another.
                    PicklistCO2List = await Data.getPicklist("906");

                    //Picklist Ozon Depletion
                    PicklistOzoneDepletion = await Data.getPicklist("552");

                    //Picklist all Substances Greenhouse
                    PicklistGreenhouseList = await Data.getPicklist("905");
                    // Sorting only runs on a non-null result. The other lists are used unsorted,
                    // and their null cases are handled where they render.
                    if (PicklistGreenhouseList != null)
                    {
                        // Sorted by Content, so the greenhouse table does not depend on the order
                        // the service returns. OrderBy is stable, so entries with equal Content
                        // keep their relative order.
                        PicklistGreenhouseList = PicklistGreenhouseList.OrderBy(x => x.Content).ToList();
                    }

                    PicklistOzoneDepletionList = await Data.getPicklist("904");

                    //H420
                    IsH420 = CheckForH420();

                    //calculate and display evaluation voting
                    await SubsEvaluation.EvaluationClimate(Substance);

                }
                catch (Exception e)
                {
                    // If substanceRead itself failed, Substance stays null and BuildRenderTree
                    // shows this message instead of the form. If a later load failed, the form
                    // appears with the same message above its sections, but with the remaining
                    // lists unloaded, IsH420 left false and no initial evaluation.
                    ErrorMessage = e.Message;
                    Error = true;
                }

            }
        }//OnInitialized
		#endregion

	}//class
}//namespace
