/*
 * Razor page that loads one substance by route id and shows its resource evaluation: an overall
 * score, sub-scores for energy, water and raw material, and inputs that feed them.
 * OnInitializedAsync reads the substance and a set of picklists, runs the evaluation once, and
 * only then does BuildRenderTree render the EditForm; before that it shows a loading text or the
 * load error. Every input change goes through ChangedThenCalculate, which assigns the new value
 * and calls CalculateResult: re-evaluate, validate the form's EditContext, then SaveIfValid.
 * SaveIfValid uses the Busy and SavePending flags so that saves never overlap and a change made
 * during a running save is saved after it. The render helpers each open a region, so their
 * sequence numbers start again at 0 and only need to be unique inside that helper.
 */
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Linq.Expressions;


namespace ChemSelectUI.Pages;

/// <summary>
/// The Id segment is optional; without it OnInitializedAsync loads nothing, Substance stays null
/// and the page keeps showing the loading text.
/// </summary>
[Route("/substance/resources/{Id?}")]
public class SubstanceResources : ComponentBase
{
    [Inject] private Data.SubstanceEvaluation SubsEvaluation { get; set; }
    [Inject] private NavigationManager Nav { get; set; }
    [Inject] private IDataService Data { get; set; }
    [Inject] private Services.LocService Loc { get; set; }
    /// <summary>
    /// Null until OnInitializedAsync has read it; BuildRenderTree renders no form while it is null,
    /// and every other render helper assumes it is set.
    /// </summary>
    public SubstanceViewModel Substance { get; set; }
    [Parameter] public string Id { get; set; }
    /// <summary>
    /// True while a save and its 1.5 second success banner are running; SaveIfValid uses it to
    /// defer further saves instead of starting a second update.
    /// </summary>
    public bool Busy { get; set; }
    private string ErrorMessage = string.Empty;
    private string Message { get; set; } = string.Empty;

    /// <summary>
    /// Set by the component reference capture in BuildRenderTree once the form has rendered;
    /// CalculateResult, SaveIfValid and the water validation message use its EditContext, so these
    /// need a loaded substance.
    /// </summary>
    private EditForm editForm;
    /// <summary>
    /// Set when loading or saving throws; it switches the loading text to an error box, or adds an
    /// error box inside the form.
    /// </summary>
    private bool Error;
    /// <summary>
    /// Shows the success banner; SaveIfValid sets it after a successful update and clears it again
    /// after the delay.
    /// </summary>
    private bool Success;
    /// <summary>
    /// Marks that a change arrived while Busy; the running save then validates and saves once more
    /// when it finishes.
    /// </summary>
    private bool SavePending;

    /// <summary>
    /// Picklists fetched once in OnInitializedAsync, each by its own code; the first group fills
    /// the select controls, the ...List fields fill the show/hide evaluation tables.
    /// </summary>
    private List<PicklistViewModel> PicklistResourcesEcologicalValue { get; set; }
    private List<PicklistViewModel> PicklistResourcesInternationalStandards { get; set; }
    private List<PicklistViewModel> PicklistResourcesFoodConcurrency { get; set; }
    private List<PicklistViewModel> PicklistResourcesRawMaterialSocial { get; set; }
    private List<PicklistViewModel> PicklistResourcesRawMaterialCritical { get; set; }
    private List<PicklistViewModel> PicklistResourcesEnergy { get; set; }
    private List<PicklistViewModel> PicklistResourcesEnergyList { get; set; }
    private List<PicklistViewModel> PicklistResourcesWater { get; set; }
    private List<PicklistViewModel> PicklistResourcesWaterList { get; set; }
    private List<PicklistViewModel> PicklistResourcesRawMaterialCriticalList { get; set; }
    private List<PicklistViewModel> PicklistResourcesOekoRessList { get; set; }
    private List<PicklistViewModel> PicklistResourcesRenewable { get; set; }
    
    /// <summary>
    /// Show/hide state of the four evaluation tables; each is flipped by its ShowHideList...
    /// method, and the click callback re-renders the page.
    /// </summary>
    private bool ShowListEnergy { get; set; } = false;
    private bool ShowListWater { get; set; } = false;
    private bool ShowListCriticalRawMaterial { get; set; } = false;
    private bool ShowListOekoRess { get; set; } = false;

    //######################################################################################################

    /// <summary>
    /// Page layout
    /// </summary>
    /// <param name="builder"></param>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The page title is rendered in every state, including loading and load error.
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, Loc.Localize("SD_Resources_PageTitle"))));
        builder.CloseComponent();

        // Until OnInitializedAsync has loaded the substance only the page title and the loading
        // text are rendered. When loading failed the error takes the loading text's place.
        if (this.Substance == null)
        {
            // Error is only set here by a failed load, since no save can run before the form
            // exists.
            if (!Error)
            {
                builder.AddMarkupContent(3, "<p><em>Loading...</em></p>");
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
            return;
        }

        // The form is bound to the substance itself, so the input components write straight into
        // Substance through the ValueChanged callbacks.
        builder.OpenComponent<EditForm>(4);
        builder.AddComponentParameter(5, "Model", this.Substance);
        // The EditContext argument is ignored; BuildFormContent reads everything from the
        // component's own fields.
        builder.AddComponentParameter(6, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
        // The captured reference is what later code uses to reach EditContext for validation.
        builder.AddComponentReferenceCapture(7, form => editForm = (EditForm)form);
        builder.CloseComponent();
    }

    /// <summary>
    /// Content of the edit form
    /// </summary>
    /// <param name="builder"></param>
    private void BuildFormContent(RenderTreeBuilder builder)
    {
        // Puts the data annotation rules of the substance model into the form's EditContext, which
        // CalculateResult validates and the ValidationMessage components display.
        builder.OpenComponent<DataAnnotationsValidator>(0);
        builder.CloseComponent();

        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", "container-fluid col col-12 m-0 pe-1 ps-0");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "row m-0 p-0");

        // The sidebar receives the substance id as a string.
        builder.OpenComponent<SubstanceSidebar>(5);
        builder.AddComponentParameter(6, "SubstanceID", this.Substance.Id.ToString());
        builder.CloseComponent();

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "maincontent col col-12 col-sm-10");

        // The success banner repeats the message: the visible span is aria-hidden and the
        // visually-hidden copy is what screen readers read.
        if (Success)
        {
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

        // The same error text as the load failure, shown here when a save failed after the form
        // existed.
        if (Error)
        {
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

        // Title bar with navigation
        builder.OpenElement(31, "div");
        builder.AddAttribute(32, "class", "row col-12 d-flex align-items-center mx-0 py-0 rounded bg-zenterix-dunkelflieder");
        builder.AddAttribute(33, "style", "color:#303030;");
        builder.OpenElement(34, "h1");
        builder.AddAttribute(35, "id", "h1Resources");
        builder.AddAttribute(36, "tabindex", "-1");
        builder.AddAttribute(37, "class", "h5 mt-1 me-auto ps-2 col col-9 text-white");
        builder.AddContent(38, this.Substance?.SubstanceName);
        builder.CloseElement();
        // Previous and next arrows link to the neighbouring pages of the same substance, built
        // from its id.
        RenderNavArrow(builder, 39, "LinkPreviousPage", $" /substance/climate/{this.Substance.Id}", Loc.Localize("ArrowTitlePrevious"), "oi-arrow-left");
        RenderNavArrow(builder, 40, "LinkNextPage", $" /substance/circularity/{this.Substance.Id}", Loc.Localize("ArrowTitleNext"), "oi-arrow-right");
        builder.CloseElement();

        // Carries the hidden attribute, so the text is in the markup but not displayed.
        builder.AddMarkupContent(41, "<p style=\"color:gray; font-size:xx-small; \" class=\"p-0 m-0\" hidden>Calculation by average method</p>");

        // Sections render in this fixed order; each gets its own sequence number so its region is
        // matched across renders.
        RenderEvaluationSummary(builder, 42);
        RenderEnergySection(builder, 43);
        RenderWaterSection(builder, 44);
        RenderRawMaterialSection(builder, 45);

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Arrow link to the previous/next page
    /// </summary>
    private static void RenderNavArrow(RenderTreeBuilder builder, int sequence, string id, string path, string title, string icon)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<NavArrow>(0);
        builder.AddComponentParameter(1, "id", id);
        builder.AddComponentParameter(2, "NavigationPath", path);
        builder.AddComponentParameter(3, "TitleString", title);
        builder.AddComponentParameter(4, "Oi_Icon", icon);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Table with main evaluation and the evaluations for energy, water and raw material
    /// </summary>
    private void RenderEvaluationSummary(RenderTreeBuilder builder, int sequence)
    {
        // The region lets this helper number its frames from 0 regardless of where it is called.
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "section");
        builder.AddAttribute(1, "class", "row m-0 p-0");
        builder.AddAttribute(2, "aria-label", Loc.Localize("SD_Resources_AreaEvaluation"));
        builder.OpenElement(3, "table");
        builder.AddAttribute(4, "class", "table table-sm table-light table-bordered my-0 ms-0 mt-2");
        builder.AddAttribute(5, "role", "presentation");

        builder.OpenElement(6, "tr");
        builder.OpenElement(7, "td");
        builder.AddAttribute(8, "style", "width:26px;");
        builder.OpenElement(9, "div");
        // The box colour comes from a CSS class chosen by the evaluation, while the number itself
        // is written inside the box.
        builder.AddAttribute(10, "class", "evaluationbox " + SubsEvaluation.EvaluationColorClass(this.Substance.Evaluation_Ress));
        builder.AddAttribute(11, "style", "width:26px;");
        builder.AddAttribute(12, "aria-hidden", "true");
        builder.AddContent(13, this.Substance.Evaluation_Ress.ToString());
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(14, "<td style=\"width:30px;\"></td>");
        builder.OpenElement(15, "td");
        builder.AddAttribute(16, "style", "font-weight:bold; font-size:larger;color:#303030;");
        // The visible heading is hidden from screen readers; the visually-hidden heading below
        // says the same and adds the evaluation as text, so screen readers get the result without
        // the colour.
        builder.OpenElement(17, "h2");
        builder.AddAttribute(18, "class", "h5 p-0 m-0 bg-transparent");
        builder.AddAttribute(19, "aria-hidden", "true");
        builder.AddContent(20, Loc.Localize("SD_Resources_EvaluationMain"));
        builder.CloseElement();
        builder.OpenElement(21, "h2");
        builder.AddAttribute(22, "class", "visually-hidden");
        builder.AddContent(23, Loc.Localize("SD_Resources_EvaluationMain"));
        builder.AddContent(24, " ");
        builder.AddContent(25, SubsEvaluation.EvaluationColorAsText(this.Substance.Evaluation_Ress));
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // One row per sub-evaluation, each under its own sequence number so the three regions stay
        // distinct.
        RenderSubEvaluationRow(builder, 26, this.Substance.Evaluation_Ress_Energy, "SD_Resources_EvaluationSubEnergy");
        RenderSubEvaluationRow(builder, 27, this.Substance.Evaluation_Ress_Water, "SD_Resources_EvaluationSubWater");
        RenderSubEvaluationRow(builder, 28, this.Substance.Evaluation_Ress_RawMaterial, "SD_Resources_EvaluationSubRawMaterial");

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Row of the evaluation table for a sub evaluation
    /// </summary>
    private void RenderSubEvaluationRow(RenderTreeBuilder builder, int sequence, int? evaluation, string textKey)
    {
        // Builds one table row from a nullable evaluation and a localisation key for its label.
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "tr");
        builder.AddMarkupContent(1, "<td class=\"cellBorderLarge\"></td>");
        builder.OpenElement(2, "td");
        builder.AddAttribute(3, "class", "cellBorderLarge");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "evaluationbox " + SubsEvaluation.EvaluationColorClass(evaluation));
        builder.AddAttribute(6, "aria-hidden", "true");
        // A null evaluation renders as empty content inside the coloured box.
        builder.AddContent(7, evaluation);
        builder.CloseElement();
        builder.CloseElement();
        builder.OpenElement(8, "td");
        builder.AddAttribute(9, "class", "cellBorderLarge");
        builder.OpenElement(10, "h3");
        builder.AddAttribute(11, "class", "normal-text");
        builder.AddAttribute(12, "aria-hidden", "true");
        builder.AddContent(13, Loc.Localize(textKey));
        builder.CloseElement();
        // Same screen reader pattern as the main evaluation: visible label aria-hidden, hidden
        // label plus the evaluation as text.
        builder.OpenElement(14, "h3");
        builder.AddAttribute(15, "class", "visually-hidden");
        builder.AddContent(16, Loc.Localize(textKey));
        builder.AddContent(17, " ");
        builder.AddContent(18, SubsEvaluation.EvaluationColorAsText(evaluation));
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Section energy consumption
    /// </summary>
    private void RenderEnergySection(RenderTreeBuilder builder, int sequence)
    {
        // The section is labelled by the id of the header rendered below, so that id and the
        // aria-labelledby value must match.
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "section");
        builder.AddAttribute(1, "class", "p-0");
        builder.AddAttribute(2, "aria-labelledby", "headerEnergyConsumption");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "row m-0 p-0");
        // Energy colours its box through a CSS class; the water and raw material sections pass an
        // inline background colour instead.
        RenderSectionHeader(builder, 5, "headerEnergyConsumption", "evaluationbox " + SubsEvaluation.EvaluationColorClass(this.Substance.Evaluation_Ress_Energy), null, "SD_Resources_HeaderEnergy");
        builder.CloseElement();

        RenderInfoText(builder, 6, "SD_Resources_InputInfoEnergy");
        // Numeric energy value; a change assigns it and runs CalculateResult through
        // RenderNumberInput.
        RenderCustomInput(builder, 7, "col-5", "SD_Resources_InputEnergy", false, "inputEnergyValue", Loc.LocalizeHtml("SD_Resources_InputEnergyHelp"), null, null,
            content => RenderNumberInput(content, 0, "inputEnergyValue", this.Substance.Ress_EnergyConsumption_Value,
                value => this.Substance.Ress_EnergyConsumption_Value = value, () => this.Substance.Ress_EnergyConsumption_Value));
        // Shows the validation messages of the energy value after EditContext.Validate; it relies
        // on the form's cascaded EditContext.
        RenderValidationMessage(builder, 8, "inputEnergyValueErrorMessage", () => this.Substance.Ress_EnergyConsumption_Value);
        // Energy picklist select; its options are rendered as HTML markup because asHtml is true.
        RenderCustomInput(builder, 9, "col-5", "SD_Resources_InputPicklistEnergy", true, "inputEnergy", null, null, false,
            content => RenderSelect(content, 0, "inputEnergy", "form-select form-select-sm col col-3 customdropdown", null, this.Substance.Ress_EnergyConsumption,
                value => this.Substance.Ress_EnergyConsumption = value, () => this.Substance.Ress_EnergyConsumption, SelectOptions(PicklistResourcesEnergy, true)));

        // Exactly one of the two toggle buttons renders; they use different sequence numbers so
        // Blazor treats them as different buttons.
        if (!ShowListEnergy)
        {
            RenderToggleButton(builder, 10, "btn btn-sm btn-link", null, ShowHideListEnergy, "SD_Resources_ListEnergy");
        }
        if (ShowListEnergy)
        {
            RenderToggleButton(builder, 11, "btn btn-sm btn-link", null, ShowHideListEnergy, "SD_Resources_ListEnergyClose");
            // The table lists the evaluation picklist sorted in OnInitializedAsync, with "MJ/kg"
            // as the second column header over each row's Remarks.
            RenderEvaluationList(builder, 12, "SD_Resources_ListEnergyHeader", "MJ/kg", PicklistResourcesEnergyList);
        }

        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Section water consumption
    /// </summary>
    private void RenderWaterSection(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "section");
        builder.AddAttribute(1, "class", "p-0");
        builder.AddAttribute(2, "aria-labelledby", "headerWaterConsumption");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "row m-0 p-0");
        // The inline style string is built from the evaluation colour, so the box gets its colour
        // from the style and not from a class.
        RenderSectionHeader(builder, 5, "headerWaterConsumption", "evaluationbox", "background-color:" + SubsEvaluation.EvaluationColor(this.Substance.Evaluation_Ress_Water), "SD_Resources_HeaderWater");
        builder.CloseElement();

        RenderInfoText(builder, 6, "SD_Resources_InputInfoWater");
        RenderCustomInput(builder, 7, "col-5", "SD_Resources_InputWater", false, "inputWaterValue", Loc.LocalizeHtml("SD_Resources_InputWaterHelp"), null, null,
            content => RenderNumberInput(content, 0, "inputWaterValue", this.Substance.Ress_WaterConsumption_Value,
                value => this.Substance.Ress_WaterConsumption_Value = value, () => this.Substance.Ress_WaterConsumption_Value));
        // This message is handed the form's EditContext explicitly, which needs editForm to be
        // captured by the time this renders.
        RenderValidationMessage(builder, 8, "inputWaterValueErrorMessage", () => this.Substance.Ress_WaterConsumption_Value, editForm.EditContext);
        RenderCustomInput(builder, 9, "col-5", "SD_Resources_InputPicklistWater", true, "inputWater", null, null, false,
            content => RenderSelect(content, 0, "inputWater", "form-select form-select-sm col col-3 customdropdown", null, this.Substance.Ress_WaterConsumption,
                value => this.Substance.Ress_WaterConsumption = value, () => this.Substance.Ress_WaterConsumption, SelectOptions(PicklistResourcesWater, true)));

        if (!ShowListWater)
        {
            RenderToggleButton(builder, 10, "btn btn-sm btn-link", null, ShowHideListWater, "SD_Resources_ListWater");
        }
        if (ShowListWater)
        {
            RenderToggleButton(builder, 11, "btn btn-sm btn-link", null, ShowHideListWater, "SD_Resources_ListWaterClose");
            // The second column header is localised here, unlike the energy table whose header is
            // a literal unit.
            RenderEvaluationList(builder, 12, "SD_Resources_ListWaterHeader", Loc.Localize("SD_Resources_ListWaterHeader2"), PicklistResourcesWaterList);
        }

        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Section raw material consumption
    /// </summary>
    private void RenderRawMaterialSection(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "section");
        builder.AddAttribute(1, "class", "p-0 mb-3");
        builder.AddAttribute(2, "aria-labelledby", "headerRawMaterialConsumption");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "row m-0 p-0 d-flex flex-row");
        // Here the style string ends with a semicolon, unlike the water header.
        RenderSectionHeader(builder, 5, "headerRawMaterialConsumption", "evaluationbox", "background-color:" + SubsEvaluation.EvaluationColor(this.Substance.Evaluation_Ress_RawMaterial) + ";", "SD_Resources_HeaderRawMaterial");
        RenderInfoText(builder, 6, "SD_Resources_InfoRawMaterial");

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "rounded rounded-2 mt-2 border border-2 border-light p-1 mb-2 ps-1");
        builder.AddAttribute(9, "style", "background-color: #FAFAFA;");
        builder.OpenElement(10, "fieldset");
        builder.OpenElement(11, "legend");
        builder.AddAttribute(12, "class", "visually-hidden");
        builder.AddContent(13, Loc.Localize("SD_Resources_LegendRawMaterial"));
        builder.CloseElement();
        // The radio group is typed int?, matching Ress_Renewable_Choice; choosing a radio assigns
        // it and recalculates like every other input.
        builder.OpenComponent<InputRadioGroup<int?>>(14);
        builder.AddComponentParameter(15, "Name", "radioChoice");
        builder.AddComponentParameter(16, "Value", this.Substance.Ress_Renewable_Choice);
        builder.AddComponentParameter(17, "ValueChanged", ChangedThenCalculate<int?>(value => this.Substance.Ress_Renewable_Choice = value));
        builder.AddComponentParameter(18, "ValueExpression", (Expression<Func<int?>>)(() => this.Substance.Ress_Renewable_Choice));
        // The radio buttons are rendered by RenderRenewableChoices as the group's child content so
        // they bind to this group.
        builder.AddComponentParameter(19, "ChildContent", (RenderFragment)RenderRenewableChoices);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        // Which input block appears depends on the chosen radio value: for example 1 shows the
        // renewable inputs, 2 the non-renewable inputs, and null or any other value shows neither.
        if (this.Substance.Ress_Renewable_Choice == 1)
        {
            RenderRenewableInputs(builder, 20);
        }
        if (this.Substance.Ress_Renewable_Choice == 2)
        {
            RenderNonRenewableInputs(builder, 21);
        }

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Radio buttons renewable / non renewable
    /// </summary>
    private void RenderRenewableChoices(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "col col-8");
        // The renewable picklist is null before loading finishes; the check keeps the group empty
        // instead of throwing.
        if (PicklistResourcesRenewable != null)
        {
            foreach (var choice in PicklistResourcesRenewable)
            {
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "form-check ms-2 mb-0");
                // Each radio's value is the item's Evaluation, while its id and label 'for' use
                // the item's Id, so the value written to Ress_Renewable_Choice is the Evaluation
                // number.
                builder.OpenComponent<InputRadio<int>>(6);
                builder.AddAttribute(7, "class", "form-check-input");
                builder.AddComponentParameter(8, "Name", "radioChoice");
                builder.AddAttribute(9, "id", choice.Id.ToString());
                builder.AddComponentParameter(10, "Value", choice.Evaluation);
                builder.CloseComponent();
                builder.OpenElement(11, "label");
                builder.AddAttribute(12, "class", "form-check-label");
                builder.AddAttribute(13, "for", choice.Id.ToString());
                // The label text comes from the item's localisation key.
                builder.AddContent(14, Loc.Localize(choice.IdLocalize));
                builder.CloseElement();
                builder.CloseElement();
            }
        }
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Inputs for renewable raw material
    /// </summary>
    private void RenderRenewableInputs(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "h3");
        builder.AddAttribute(1, "class", " h6 mb-1 fw-bold fg-zenterix-dunkelgrau border-bottom border-2 border-secondary");
        builder.AddContent(2, Loc.Localize("SD_Resources_SubHeaderRenewable"));
        builder.CloseElement();
        builder.OpenElement(3, "fieldset");
        builder.OpenElement(4, "legend");
        builder.AddAttribute(5, "class", "visually-hidden");
        builder.AddContent(6, Loc.Localize("SD_Resources_LegendRenewable"));
        builder.CloseElement();
        RenderInfoText(builder, 7, "SD_Resources_Renewable_InfoA");
        // Three picklists for renewable material, each writing its own substance property and
        // recalculating on change; the help text passed is a literal "...".
        RenderCustomInput(builder, 8, "col-11", "SD_Resources_InputSignificantAreas", true, "inputEcologicalValue", "...", null, true,
            content => RenderSelect(content, 0, "inputEcologicalValue", "form-select form-select-sm customdropdown", null, this.Substance.Ress_SignificantAreas,
                value => this.Substance.Ress_SignificantAreas = value, () => this.Substance.Ress_SignificantAreas, SelectOptions(PicklistResourcesEcologicalValue, false)));
        RenderCustomInput(builder, 9, "col-11", "SD_Resources_InputInternationalStandards", true, "inputInternationalStandards", "...", null, true,
            content => RenderSelect(content, 0, "inputInternationalStandards", "form-select form-select-sm customdropdown", null, this.Substance.Ress_CultivationStandards,
                value => this.Substance.Ress_CultivationStandards = value, () => this.Substance.Ress_CultivationStandards, SelectOptions(PicklistResourcesInternationalStandards, false)));
        RenderCustomInput(builder, 10, "col-11", "SD_Resources_InputConcurrencyGroceries", true, "inputFoodConcurrency", "...", null, true,
            content => RenderSelect(content, 0, "inputFoodConcurrency", "form-select form-select-sm customdropdown", null, this.Substance.Ress_CultivationConcurrency,
                value => this.Substance.Ress_CultivationConcurrency = value, () => this.Substance.Ress_CultivationConcurrency, SelectOptions(PicklistResourcesFoodConcurrency, false)));
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Inputs for non renewable raw material
    /// </summary>
    private void RenderNonRenewableInputs(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "h3");
        builder.AddAttribute(1, "class", " h6 mb-1 fw-bold fg-zenterix-dunkelgrau border-bottom border-2 border-secondary");
        // The sub-header text is picked from the current choice: 2 gives the non-renewable
        // heading, 3 the oil and gas heading, any other value adds empty text.
        builder.AddContent(2, this.Substance.Ress_Renewable_Choice == 2 ? Loc.Localize("SD_Resources_SubHeaderNonRenewable") : "");
        builder.AddContent(3, this.Substance.Ress_Renewable_Choice == 3 ? Loc.Localize("SD_Resources_SubHeaderOilGas") : "");
        builder.CloseElement();
        builder.OpenElement(4, "fieldset");
        builder.OpenElement(5, "legend");
        builder.AddAttribute(6, "class", "visually-hidden");
        builder.AddContent(7, Loc.Localize("SD_Resources_LegendNonRenewable"));
        builder.CloseElement();
        RenderInfoText(builder, 8, "SD_Resources_NonRenewableInfoA");

        RenderCustomInput(builder, 9, "col-11", "SD_Resources_InputSocialEcological", false, "inputRawMaterialSocial", Loc.LocalizeHtml("SD_Resources_InputSocialEcologicalHelp"), "inputRawMaterialSocialHelp", true,
            content =>
            {
                // The select is disabled only when Ress_Renewable_Choice is 3; for other values
                // the attribute is rendered false and the select stays enabled.
                RenderSelect(content, 0, "inputRawMaterialSocial", "form-select form-select-sm customdropdown", this.Substance.Ress_Renewable_Choice == 3, this.Substance.Ress_RawMaterial_SocialEcological,
                    value => this.Substance.Ress_RawMaterial_SocialEcological = value, () => this.Substance.Ress_RawMaterial_SocialEcological, SelectOptions(PicklistResourcesRawMaterialSocial, false));
                // Sequence numbers restart at 0 here because this lambda is its own render
                // fragment, rendered by CustomInputComponent.
                if (!ShowListOekoRess)
                {
                    RenderToggleButton(content, 1, "btn btn-sm btn-link mt-0 p-0", "color:darkblue;", ShowHideListOekoRess, "SD_Resources_ListSocial");
                }
                else
                {
                    RenderToggleButton(content, 2, "btn btn-sm btn-link", "color:darkblue;", ShowHideListOekoRess, "SD_Resources_ListSocialClose");
                    // No second header is passed, so the table shows only the evaluation and name
                    // columns.
                    RenderEvaluationList(content, 3, "SD_Resources_ListSocialHeader", null, PicklistResourcesOekoRessList);
                }
            });

        RenderCustomInput(builder, 10, "col-11", "SD_Resources_InputCritical", false, "inputRawMaterialCritical", Loc.LocalizeHtml("SD_Resources_InputCriticalHelp"), "inputRawMaterialCriticalHelp", true,
            content =>
            {
                RenderSelect(content, 0, "inputRawMaterialCritical", "form-select form-select-sm customdropdown", this.Substance.Ress_Renewable_Choice == 3, this.Substance.Ress_RawMaterial_Critical,
                    value => this.Substance.Ress_RawMaterial_Critical = value, () => this.Substance.Ress_RawMaterial_Critical, SelectOptions(PicklistResourcesRawMaterialCritical, false));
                if (!ShowListCriticalRawMaterial)
                {
                    RenderToggleButton(content, 1, "btn btn-sm btn-link mt-0 p-0", "color:darkblue;", ShowHideListCriticalRawMaterial, "SD_Resources_ListCritical");
                }
                else
                {
                    RenderToggleButton(content, 2, "btn btn-sm btn-link", "color:darkblue;", ShowHideListCriticalRawMaterial, "SD_Resources_ListCriticalClose");
                    // Same layout as the social/ecological block, bound to the critical raw
                    // material property and its own toggle and table.
                    RenderEvaluationList(content, 3, "SD_Resources_ListCriticalHeader", null, PicklistResourcesRawMaterialCriticalList);
                }
            });

        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Header bar of a section with evaluation box
    /// </summary>
    private void RenderSectionHeader(RenderTreeBuilder builder, int sequence, string headerId, string boxClass, string boxStyle, string titleKey)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "col col-12 flex-fill d-flex flex-row  p-1 ps-2 mx-0 my-2 rounded-1 bg-zenterix-dunkelgrau text-white");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", boxClass);
        // Without a style only the class is set; the energy header uses this to colour the box by
        // class.
        if (boxStyle != null)
        {
            builder.AddAttribute(4, "style", boxStyle);
        }
        builder.CloseElement();
        builder.OpenElement(5, "h2");
        // This id is what the section's aria-labelledby points to.
        builder.AddAttribute(6, "id", headerId);
        builder.AddAttribute(7, "class", "h6 mb-0 ms-1 me-auto");
        builder.AddContent(8, Loc.Localize(titleKey));
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Info text above inputs
    /// </summary>
    private void RenderInfoText(RenderTreeBuilder builder, int sequence, string textKey)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<CustomInfoText>(0);
        // The text key is localised before being passed, so CustomInfoText receives ready text.
        builder.AddComponentParameter(1, "Text", Loc.Localize(textKey));
        builder.AddComponentParameter(2, "AdditionalClass", "mb-1");
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Input with label and help
    /// </summary>
    private void RenderCustomInput(RenderTreeBuilder builder, int sequence, string widthClass, string labelKey, bool hideHelpButton, string inputName, string helpText, string labelHelpId, bool? labelFullWidth, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<CustomInputComponent>(0);
        builder.AddComponentParameter(1, "BootstrapWidthClass", widthClass);
        builder.AddComponentParameter(2, "LabelText", Loc.Localize(labelKey));
        builder.AddComponentParameter(3, "HideHelpButton", (bool?)hideHelpButton);
        builder.AddComponentParameter(4, "InputName", inputName);
        // The optional parameters are only passed when given, so CustomInputComponent keeps its
        // own default for any it does not receive.
        if (helpText != null)
        {
            builder.AddComponentParameter(5, "HelpText", helpText);
        }
        if (labelHelpId != null)
        {
            builder.AddComponentParameter(6, "LabelHelpId", labelHelpId);
        }
        if (labelFullWidth.HasValue)
        {
            // A null labelFullWidth leaves the parameter out; true and false are both passed.
            builder.AddComponentParameter(7, "LabelFullWidth", labelFullWidth.Value);
        }
        // The actual input control is supplied as the component's child content and rendered by
        // it.
        builder.AddComponentParameter(8, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Number input, recalculates after change
    /// </summary>
    private void RenderNumberInput(RenderTreeBuilder builder, int sequence, string id, decimal? value, Action<decimal?> assign, Expression<Func<decimal?>> expression)
    {
        builder.OpenRegion(sequence);
        // Value, ValueChanged and ValueExpression together bind the input; the expression tells
        // the EditContext which field it edits, so validation messages land on that field.
        builder.OpenComponent<InputNumber<decimal?>>(0);
        builder.AddAttribute(1, "id", id);
        builder.AddAttribute(2, "class", "col col-3");
        builder.AddComponentParameter(3, "Value", value);
        // Every committed value goes through ChangedThenCalculate, so typing into the number input
        // triggers evaluation, validation and possibly a save.
        builder.AddComponentParameter(4, "ValueChanged", ChangedThenCalculate(assign));
        builder.AddComponentParameter(5, "ValueExpression", expression);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Picklist input, recalculates after change
    /// </summary>
    private void RenderSelect(RenderTreeBuilder builder, int sequence, string id, string cssClass, bool? disabled, int? value, Action<int?> assign, Expression<Func<int?>> expression, RenderFragment options)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<InputSelect<int?>>(0);
        builder.AddAttribute(1, "id", id);
        // Null leaves the disabled attribute out entirely; true or false is passed on to the
        // select.
        if (disabled.HasValue)
        {
            builder.AddAttribute(2, "disabled", disabled.Value);
        }
        builder.AddAttribute(3, "class", cssClass);
        // The select value is the picked option's Id, parsed back into int?.
        builder.AddComponentParameter(4, "Value", value);
        builder.AddComponentParameter(5, "ValueChanged", ChangedThenCalculate(assign));
        builder.AddComponentParameter(6, "ValueExpression", expression);
        builder.AddComponentParameter(7, "ChildContent", options);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Options of a picklist, ordered
    /// </summary>
    private RenderFragment SelectOptions(List<PicklistViewModel> picklist, bool asHtml) => builder =>
    {
        // A picklist that was never loaded yields an empty select instead of an exception.
        if (picklist == null)
        {
            return;
        }
        // Options are sorted by Order_ on every render; the stored list order is not used.
        foreach (var item in picklist.OrderBy(x => x.Order_))
        {
            builder.OpenElement(0, "option");
            // The option value is the item Id; that is what the select writes back into the bound
            // property.
            builder.AddAttribute(1, "value", item.Id);
            if (asHtml)
            {
                // With asHtml the localised text is inserted as raw markup; otherwise it is
                // inserted as text and escaped.
                builder.AddContent(2, (MarkupString)Loc.LocalizeHtml(item.IdLocalize));
            }
            else
            {
                builder.AddContent(3, Loc.Localize(item.IdLocalize));
            }
            builder.CloseElement();
        }
    };

    /// <summary>
    /// Validation message for a number input
    /// </summary>
    private void RenderValidationMessage(RenderTreeBuilder builder, int sequence, string id, Expression<Func<decimal?>> expression, EditContext editContext = null)
    {
        builder.OpenRegion(sequence);
        // The For expression picks the field; the message shows whatever errors the EditContext
        // holds for it after validation.
        builder.OpenComponent<ValidationMessage<decimal?>>(0);
        builder.AddAttribute(1, "class", "alert alert-danger p-0 ps-1 mb-1 small");
        builder.AddAttribute(2, "role", "alert");
        builder.AddAttribute(3, "id", id);
        // The EditContext is added as an extra attribute only when a caller passes one.
        if (editContext != null)
        {
            builder.AddAttribute(4, "EditContext", editContext);
        }
        builder.AddComponentParameter(5, "For", expression);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Button to show/hide a picklist with evaluations
    /// </summary>
    private void RenderToggleButton(RenderTreeBuilder builder, int sequence, string cssClass, string style, Action toggle, string textKey)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "type", "button");
        builder.AddAttribute(2, "class", cssClass);
        if (style != null)
        {
            builder.AddAttribute(3, "style", style);
        }
        // The callback targets this component, so after the toggle runs the page re-renders and
        // the matching table opens or closes.
        builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, toggle));
        builder.AddContent(5, Loc.Localize(textKey));
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Table of a picklist with evaluations
    /// </summary>
    private void RenderEvaluationList(RenderTreeBuilder builder, int sequence, string headerKey, string secondHeader, List<PicklistViewModel> rows)
    {
        builder.OpenRegion(sequence);
        // Rows appear in the list's stored order; the energy and water lists were sorted while
        // loading, the other lists keep the order they were fetched in.
        builder.OpenElement(0, "table");
        builder.AddAttribute(1, "class", "table table-sm fg-zenterix-dunkelgrau  border border-1 border-secondary");
        builder.AddAttribute(2, "style", "background-color:#FCFCFC");
        builder.OpenElement(3, "thead");
        builder.OpenElement(4, "tr");
        builder.AddMarkupContent(5, "<th style=\"width:24px;\"></th>");
        builder.OpenElement(6, "th");
        builder.AddAttribute(7, "style", "width:420px;");
        builder.AddContent(8, Loc.Localize(headerKey));
        builder.CloseElement();
        // When a second header is given, each row also gets a third cell with its Remarks, so
        // header and cells always match.
        if (secondHeader != null)
        {
            builder.OpenElement(9, "th");
            builder.AddContent(10, secondHeader);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.OpenElement(11, "tbody");
        // A null list renders an empty body under the headers.
        if (rows != null)
        {
            foreach (var row in rows)
            {
                builder.OpenElement(12, "tr");
                builder.OpenElement(13, "td");
                builder.OpenElement(14, "div");
                builder.AddAttribute(15, "class", "evaluationboxsmall");
                // The small box takes its colour inline from the evaluation, and the
                // visually-hidden text before the number lets screen readers announce it.
                builder.AddAttribute(16, "style", "background-color:" + SubsEvaluation.EvaluationColor(row.Evaluation) + ";");
                builder.OpenElement(17, "div");
                builder.AddAttribute(18, "style", "margin-top:2px;");
                builder.OpenElement(19, "span");
                builder.AddAttribute(20, "class", "visually-hidden");
                builder.AddContent(21, Loc.Localize("SD_Resources_ColorIs"));
                builder.CloseElement();
                builder.AddContent(22, row.Evaluation.ToString());
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.OpenElement(23, "td");
                builder.AddContent(24, Loc.Localize(row.IdLocalize));
                builder.CloseElement();
                if (secondHeader != null)
                {
                    builder.OpenElement(25, "td");
                    builder.AddContent(26, row.Remarks.ToString());
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Callback that sets the value and recalculates the result.
    /// </summary>
    private EventCallback<T> ChangedThenCalculate<T>(Action<T> assign)
    {
        // Because the handler returns a Task, Blazor re-renders this component after the
        // synchronous part and again when CalculateResult completes.
        return EventCallback.Factory.Create<T>(this, (T value) =>
        {
            // The value must be assigned before CalculateResult so evaluation and validation see
            // the new input.
            assign(value);
            return CalculateResult();
        });
    }

    //######################################################################################################

    /// <summary>
    /// Show/hide picklist with evaluations for energy
    /// </summary>
    private void ShowHideListEnergy()
    {
        // Only flips the flag; the re-render after the click event shows the change.
        this.ShowListEnergy = !this.ShowListEnergy;
    }

    /// <summary>
    /// Show/hide picklist with evaluations for water
    /// </summary>
    private void ShowHideListWater()
    {
        this.ShowListWater = !this.ShowListWater;
    }

    /// <summary>
    /// Show/hide picklist with evaluations for critical raw material
    /// </summary>
    private void ShowHideListCriticalRawMaterial()
    {
        this.ShowListCriticalRawMaterial = !this.ShowListCriticalRawMaterial;
    }

    /// <summary>
    /// Show/hide picklist with evaluations for oekoRess
    /// </summary>
    private void ShowHideListOekoRess()
    {
        this.ShowListOekoRess = !this.ShowListOekoRess;
    }

    //###########################################################

    /// <summary>
    /// Update data. Callback after changing input value.
    /// </summary>
    /// <returns></returns>
    public async Task CalculateResult()
    {
        // The evaluation is awaited before validation, so validation and the save run on the
        // substance as the evaluation leaves it.
        await this.SubsEvaluation.EvaluationRessources(this.Substance);

        // Validate checks every field of the form, not only the one changed, so an invalid field
        // anywhere blocks the save.
        var success = this.editForm.EditContext.Validate();

        await SaveIfValid(success);
    }

    /// <summary>
    /// Update ui. Used if history back is called with blazor render==false.
    /// </summary>
    /// <returns></returns>
    public async Task UpdateUI()
    {
        // Evaluation
        await this.SubsEvaluation.EvaluationRessources(this.Substance);

        // Needed because this method is not called through an event handler, which would have
        // re-rendered on its own.
        StateHasChanged();
    }

    /// <summary>
    /// Save changes if input is valid.
    /// </summary>
    /// <param name="success"></param>
    /// <returns></returns>
    private async Task SaveIfValid(Boolean success)
    {
        // A change made while Busy is still evaluated and validated by CalculateResult. It is
        // marked as pending here and saved once the running save has finished.
        if (this.Busy == true)
        {
            this.SavePending = true;
            return;
        }

        // An invalid form is not saved and both banners are cleared; for example a value failing
        // its validation rule leaves only the validation message shown.
        if (!success)
        {
            Success = false;
            this.Error = false;
            return;
        }

        // Set before the first await, so a change arriving during the update or the delay takes
        // the Busy branch above.
        this.Busy = true;

        // With no substance nothing is saved.
        if (Substance != null)
        {
            try
            {
                // The whole substance is written back, not only the field that changed.
                await this.Data.substanceUpdate(Substance);

                this.Success = true;
                this.Error = false;
                // Renders the banner now, since the method keeps running for the delay below.
                this.StateHasChanged();
                // Keeps the success banner visible for 1.5 seconds. Busy stays true for the whole
                // delay, so edits in that window are saved once the delay ends.
                await Task.Delay(1500);

                this.Success = false;
                this.StateHasChanged();
                // Busy is cleared before the pending check so the repeated call is not deferred
                // again.
                this.Busy = false;

                if (this.SavePending)
                {
                    this.SavePending = false;
                    // The form is validated again because more edits may have arrived since the
                    // pending change; if yet another change comes in during that save, it repeats
                    // once more, each pass with its own 1.5 second delay.
                    await SaveIfValid(this.editForm.EditContext.Validate());
                }
            }
            catch (Exception ex)
            {
                // On failure the error box replaces the banner and Busy is released so the next
                // change can try again; SavePending is left as it was, so a change marked pending
                // before the failure triggers one more save after the next successful one.
                Success = false;
                Error = true;
                ErrorMessage = ex.Message;
                this.Busy = false;
            }
        }

    }

    /// <summary>
    /// Init load
    /// </summary>
    /// <returns></returns>
    protected async override Task OnInitializedAsync()
    {
        // Without an Id nothing is loaded and the loading text stays.
        if (Id != null)
        {
            try
            {
                // Init Success, Error is false here
                this.Success = false;

                // Get data
                Substance = await this.Data.substanceRead(Id);

                // Get Picklist data
                PicklistResourcesEcologicalValue = await this.Data.getPicklist("610");
                // The picklists are fetched one after another by code, each awaited before the
                // next request starts.
                PicklistResourcesInternationalStandards = await this.Data.getPicklist("611");
                PicklistResourcesFoodConcurrency = await this.Data.getPicklist("612");
                PicklistResourcesRawMaterialSocial = await this.Data.getPicklist("613");
                PicklistResourcesRawMaterialCritical = await this.Data.getPicklist("614");

                // Load picklist - Energie
                PicklistResourcesEnergy = await this.Data.getPicklist("620");
                PicklistResourcesEnergyList = await this.Data.getPicklist("900");
                // Sorted by evaluation, then by localised text; for example items with evaluations
                // 3, 1, 1 show the two 1s first, ordered alphabetically by their localised names,
                // then the 3.
                PicklistResourcesEnergyList = PicklistResourcesEnergyList.OrderBy(x => x.Evaluation).ThenBy(x => Loc.LocalizeHtml(x.IdLocalize)).ToList();

                // Load picklist - Wasser
                PicklistResourcesWater = await this.Data.getPicklist("621");
                // The renewable choice picklist drives the radio buttons in the raw material
                // section.
                PicklistResourcesRenewable = await this.Data.getPicklist("622");
                PicklistResourcesWaterList = await this.Data.getPicklist("901");
                // Sorted the same way as the energy list: by evaluation, then by localised text.
                PicklistResourcesWaterList = PicklistResourcesWaterList.OrderBy(x => x.Evaluation).ThenBy(x => Loc.LocalizeHtml(x.IdLocalize)).ToList();

                // Load picklist - critical raw material
                PicklistResourcesRawMaterialCriticalList = await this.Data.getPicklist("903");

                //Load picklist - OekoRess
                PicklistResourcesOekoRessList = await this.Data.getPicklist("902");

                // Evaluation
                await this.SubsEvaluation.EvaluationRessources(this.Substance);

            }
            catch (Exception ex)
            {
                // Any failure during loading is caught here; if the substance itself was read
                // before the failure, the form still renders with the error box inside it,
                // otherwise only the error box shows.
                ErrorMessage = ex.Message;
                Error = true;
            }
        }
    }
}
