/*
 * Renders the edit and add form for one substance as a hand-built Blazor render tree and turns
 * every committed field change into an immediate evaluation step. Each bound input goes through
 * BindAndSubmit, which writes the value into the Substance view model and then runs SubmitForm. In
 * edit mode SubmitForm recomputes derived values, may take hazard statements from the CLP list and
 * reports the validation result to the parent; in add mode it only refreshes the CLP lookup shown
 * below the fields. Saving, deleting, duplicating and closing are left to the parent through
 * ValidationResult and the request callbacks, while Busy, Success and SupplierList flow back in.
 * The EditForm reference captured during rendering is shared by every submit path, each of which
 * calls its EditContext.Validate().
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;

#nullable disable

namespace ChemSelectUI.Shared;

/// <summary>
/// The whole tree is written by hand in BuildRenderTree, so the integer sequence numbers passed to
/// the builder act as template positions. They must stay constant per call site for Blazor's
/// diffing to match old and new frames.
/// </summary>
public class SubstanceForm : ComponentBase
{
    #region Inject

    /// <summary>
    /// Supplies the derived-value calculation (SubstanceSetParameters), the CLP list lookup and the
    /// step that writes CLP hazard statements into the substance.
    /// </summary>
    [Inject] private SubstanceEvaluation SubsEvaluation { get; set; } = null!;
    [Inject] private AccountService Account { get; set; } = null!;
    /// <summary>
    /// Used for the hazard statement index lookup and for creating and re-reading suppliers.
    /// </summary>
    [Inject] private IDataService Data { get; set; } = null!;
    /// <summary>
    /// Labels and help texts come from this localizer; the Message texts set in SubmitForm and
    /// AddSupplierAsync are fixed strings instead.
    /// </summary>
    [Inject] private LocService Loc { get; set; } = null!;


    #endregion 
		
    #region private Variables
    /// <summary>
    /// Filled by the reference capture in BuildRenderTree, so it is null until the first render;
    /// the submit paths read its EditContext and are reached only from rendered controls.
    /// </summary>
    private EditForm EditForm;
    /// <summary>
    /// Bound to the new-supplier text box in add mode; AddSupplierAsync empties it on every click,
    /// whether or not the name was accepted.
    /// </summary>
    private string NewSupplierName { get; set; } = string.Empty;
    /// <summary>
    /// Display string of the last CLP lookup. When non-empty, the add form shows the CLP section
    /// with the switch, and SubmitForm compares it with the next lookup to tell whether the result
    /// changed.
    /// </summary>
    private string HPhrasesOnClpList { get; set; } = string.Empty;
    private string InputSearch { get; set; } = string.Empty;
    private bool CloseForm { get; set; }
    /// <summary>
    /// Hazard statement codes from the last CLP lookup; null until SubmitForm has run a lookup.
    /// </summary>
    private string[] ArrayClpHPhrases { get; set; }
    /// <summary>
    /// State of the CLP switch; when true, both save buttons write the CLP statements into the
    /// substance before validating.
    /// </summary>
    private bool UpdateHphraseOn { get; set; }
    /// <summary>
    /// Warning shown under the page header while non-empty. It starts empty and is only ever
    /// assigned string literals, so the Length check in the layout never sees null.
    /// </summary>
    private string Message { get; set; } = string.Empty;
    #endregion private Variables
		
    #region Parameter
    /// <summary>
    /// Receives (isValid, closeForm) from HandleSubmitAsync; the parent decides from this pair
    /// whether to save and whether to leave the form.
    /// </summary>
    [Parameter] public EventCallback<(bool, bool)> ValidationResult { get; set; }
    [Parameter] public EventCallback CancelRequest { get; set; }
    [Parameter] public EventCallback<string> AddSupplierRequest { get; set; }
    [Parameter] public EventCallback DuplicateRequest { get; set; }
    [Parameter] public EventCallback DeleteRequest { get; set; }
    [Parameter] public EventCallback ShorttrackRequest { get; set; }
    /// <summary>
    /// The model bound to the EditForm; every input writes straight into it, and nothing renders
    /// while it is null.
    /// </summary>
    [Parameter] public SubstanceViewModel Substance { get; set; }

    /// <summary>
    /// Chooses between the add layout (new-supplier box, CLP switch, save buttons) and the edit
    /// layout (sidebar, header, remarks, state checkboxes, delete/duplicate/shortcut buttons).
    /// new() yields false.
    /// </summary>
    [Parameter] public bool IsAdd { get; set; } = new();
    /// <summary>
    /// While true, every action button is rendered disabled.
    /// </summary>
    [Parameter] public bool Busy { get; set; } = new();
    /// <summary>
    /// Shows the save confirmation in the edit header and the success alert under the add buttons.
    /// </summary>
    [Parameter] public bool Success { get; set; }
    /// <summary>
    /// Substituted for the xxx placeholder in the add-mode success message.
    /// </summary>
    [Parameter] public string LastSubstanceName { get; set; } = null;
    /// <summary>
    /// Supplies the supplier options. AddSupplierAsync also replaces it locally with a fresh index,
    /// but a value passed by the parent on a later re-render overwrites it again.
    /// </summary>
    [Parameter] public List<SupplierViewModel> SupplierList { get; set; }
    /// <summary>
    /// In edit mode this disables the delete button and shows a notice below the buttons.
    /// </summary>
    [Parameter] public bool IsPartOfMixture { get; set; }
    #endregion Parameter

    #region Layout

    /// <summary>
    /// Opens an EditForm over Substance and hands it BuildFormContent as child content. The
    /// fragment's EditContext argument is not used, because the inputs bind to Substance directly
    /// and validation goes through the captured EditForm.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // With no model there is no form at all, so EditForm stays null and none of the submit
        // handlers can be reached.
        if (Substance == null)
            return;

        builder.OpenComponent<EditForm>(0);
        builder.AddComponentParameter(1, "Model", Substance);
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
        // Stores the EditForm instance after it renders; SubmitForm and both save handlers call
        // EditForm.EditContext.Validate() on it.
        builder.AddComponentReferenceCapture(438, component => EditForm = (EditForm)component);
        builder.CloseComponent();
    }

    /// <summary>
    /// Lays out the form top to bottom: validator, optional sidebar, header with navigation, the
    /// data fields, then an action area that differs between add and edit mode. Open and close
    /// calls must stay balanced in every IsAdd branch, because the three trailing CloseElement
    /// calls end elements opened at the top.
    /// </summary>
    private void BuildFormContent(RenderTreeBuilder builder)
    {
        // Makes the EditContext apply the data annotation rules of the view model, which is what
        // Validate() checks and what the ValidationMessage spans display.
        builder.OpenComponent<DataAnnotationsValidator>(3);
        builder.CloseComponent();

        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "container-fluid m-0 pe-1 ps-0");
        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "row m-0 p-0");
        // The sidebar is given the substance Id, so it appears only for a substance being edited,
        // not for one being added.
        if (!IsAdd)
        {
            builder.OpenComponent<SubstanceSidebar>(11);
            builder.AddComponentParameter(12, "SubstanceID", Substance?.Id.ToString());
            builder.CloseComponent();
        }
        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "col col-12 col-sm-10");
        builder.AddAttribute(15, "style", "height: calc(100vh - 6rem); overflow-y: auto;");
        builder.OpenElement(17, "div");
        builder.AddAttribute(18, "class", "container-fluid row col col-12  col-xl-12 px-0 ms-1");
        builder.AddAttribute(19, "style", "font-size:0.9em;");

        // Page header
        builder.OpenElement(21, "div");
        builder.AddAttribute(22, "id", "sectionPageHeader");
        builder.AddAttribute(23, "class", "row m-0 p-0  mt-1");
        // Header with title, save confirmation and navigation arrows exists only in edit mode; add
        // mode shows only the Message warning here.
        if (!IsAdd)
        {
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "row col-12 d-flex align-items-center mx-0 py-0 rounded bg-zenterix-dunkelflieder text-white");
            builder.AddAttribute(27, "style", "color:#303030;min-height:32px;");
            builder.OpenElement(29, "h1");
            builder.AddAttribute(30, "id", "h1Update");
            builder.AddAttribute(31, "class", "h5 mt-1 ps-2 col col-9 me-auto");
            builder.AddAttribute(32, "tabindex", "-1");
            builder.AddContent(34, Substance?.SubstanceName);
            builder.OpenElement(36, "span");
            builder.AddAttribute(37, "class", "visually-hidden");
            builder.AddContent(39, Loc.Localize("SD_Sidebar_Description"));
            builder.CloseElement();
            builder.CloseElement();
            if (Success)
            {
                builder.OpenElement(40, "div");
                builder.AddAttribute(41, "class", "alert alert-success alertCS pt-0 pb-0 mb-0 d-flex");
                builder.AddAttribute(42, "role", "alert");
                builder.OpenElement(44, "span");
                builder.AddAttribute(45, "class", "oi oi-check mb-2");
                builder.AddAttribute(46, "aria-hidden", "true");
                // Two non-breaking spaces separate the check icon from the text; the same text is
                // repeated in the visually-hidden span below.
                builder.AddContent(48, "\u00A0\u00A0");
                builder.AddContent(49, Loc.Localize("SD_HH_HiddenSaveMessage"));
                builder.CloseElement();
                builder.OpenElement(51, "span");
                builder.AddAttribute(52, "class", "visually-hidden");
                builder.AddContent(54, Loc.Localize("SD_HH_HiddenSaveMessage"));
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.OpenComponent<NavArrow>(55);
            builder.AddComponentParameter(56, "id", "LinkPreviousPage");
            builder.AddComponentParameter(57, "NavigationPath", " /substance");
            builder.AddComponentParameter(58, "Oi_Icon", "oi-arrow-left");
            builder.AddComponentParameter(59, "TitleString", Loc.Localize("ArrowTitlePrevious"));
            builder.CloseComponent();
            builder.OpenComponent<NavArrow>(61);
            builder.AddComponentParameter(62, "id", "LinkNextPage");
            // The next arrow leads to the hazard statement page of this substance's Id.
            builder.AddComponentParameter(63, "NavigationPath", $" /substance/hphrases/{Substance.Id}");
            builder.AddComponentParameter(64, "Oi_Icon", "oi-arrow-right");
            builder.AddComponentParameter(65, "TitleString", Loc.Localize("ArrowTitleNext"));
            builder.CloseComponent();
            builder.CloseElement();
        }
        if (Message.Length > 0)
        {
            builder.OpenComponent<CustomInfoText>(66);
            builder.AddComponentParameter(67, "Text", Message);
            builder.AddComponentParameter(68, "icon", "warning");
            builder.AddComponentParameter(69, "color", "fg-zenterix-dunkelflieder");
            builder.CloseComponent();
        }
        builder.CloseElement();

        // Data entry
        builder.OpenElement(71, "div");
        builder.AddAttribute(72, "id", "sectionEnterData");
        builder.AddAttribute(73, "class", "p-0");
        builder.OpenElement(75, "fieldset");
        builder.OpenElement(77, "legend");
        builder.AddAttribute(78, "class", "visually-hidden");
        builder.AddContent(80, Loc.Localize("SD_UpdateLegend"));
        builder.CloseElement();
        builder.OpenElement(82, "div");
        builder.AddAttribute(83, "class", "row m-0 p-0");
        builder.OpenElement(85, "div");
        builder.AddAttribute(86, "class", "col col-12  p-1 ps-2 mx-0 my-2 rounded-1 bg-zenterix-dunkelgrau text-white");
        builder.OpenElement(88, "h2");
        builder.AddAttribute(89, "id", "headerDescriptionOfSubstance");
        builder.AddAttribute(90, "class", "h6 mb-0");
        builder.AddContent(92, Loc.Localize("SD_Description"));
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // Substance name
        builder.OpenComponent<CustomInputComponent>(94);
        builder.AddComponentParameter(95, "InputName", "inputStoff");
        builder.AddComponentParameter(96, "BootstrapWidthClass", "col-11 col-md-8");
        builder.AddComponentParameter(97, "LabelText", $"{Loc.Localize("SD_Name")}<br />({Loc.Localize("MandatoryField")})");
        builder.AddComponentParameter(98, "ChildContent", (RenderFragment)(inner =>
        {
            inner.OpenComponent<InputTextArea>(99);
            inner.AddComponentParameter(100, "id", "inputStoff");
            inner.AddComponentParameter(101, "required", true);
            inner.AddComponentParameter(102, "class", "form-control form-control-sm m-0 border border-2 border-secondary");
            inner.AddComponentParameter(103, "Value", Substance.SubstanceName);
            // Each committed change to the name runs SubmitForm with the default tag, so in edit
            // mode it recomputes, revalidates and reports to the parent.
            inner.AddComponentParameter(104, "ValueChanged", BindAndSubmit<string>(value => Substance.SubstanceName = value));
            inner.AddComponentParameter(105, "ValueExpression", (Expression<Func<string>>)(() => Substance.SubstanceName));
            inner.CloseComponent();
        }));
        builder.CloseComponent();
        // The helper wraps its frames in a region, so its internal sequence numbers 0 to 6 do not
        // collide with the numbers around this call.
        BuildValidationMessage(builder, 107, "inputStoffErrorMessage", () => Substance.SubstanceName);

        // CAS number
        builder.OpenComponent<CustomInputComponent>(116);
        builder.AddComponentParameter(117, "HideHelpButton", (bool?)false);
        builder.AddComponentParameter(118, "HelpText", Loc.LocalizeHtml("SD_CASHelp"));
        builder.AddComponentParameter(119, "LabelHelpId", "lblInfoCAS");
        builder.AddComponentParameter(120, "InputName", "inputCAS");
        builder.AddComponentParameter(121, "BootstrapWidthClass", "col-11 col-md-2");
        builder.AddComponentParameter(122, "LabelText", Loc.Localize("SD_CAS"));
        builder.AddComponentParameter(123, "ChildContent", (RenderFragment)(inner =>
        {
            inner.OpenComponent<InputText>(124);
            inner.AddComponentParameter(125, "id", "inputCAS");
            inner.AddComponentParameter(126, "class", "form-control form-control-sm m-0 border border-2 border-secondary");
            inner.AddComponentParameter(127, "autocomplete", "off");
            inner.AddComponentParameter(128, "Value", Substance.CAS);
            // Only this binding tags the call with "CAS", the one tag that lets SubmitForm in edit
            // mode run the CLP lookup and take over its statements.
            inner.AddComponentParameter(129, "ValueChanged", BindAndSubmit<string>(value => Substance.CAS = value, "CAS"));
            inner.AddComponentParameter(130, "ValueExpression", (Expression<Func<string>>)(() => Substance.CAS));
            inner.CloseComponent();
        }));
        builder.CloseComponent();
        BuildValidationMessage(builder, 132, "inputCASErrorMessage", () => Substance.CAS);

        // EC number
        builder.OpenComponent<CustomInputComponent>(141);
        builder.AddComponentParameter(142, "LabelText", Loc.Localize("SD_EG"));
        builder.AddComponentParameter(143, "InputName", "inputEC");
        builder.AddComponentParameter(144, "BootstrapWidthClass", "col-11 col-md-2");
        builder.AddComponentParameter(145, "LabelHelpId", "lblInfoEC");
        builder.AddComponentParameter(146, "HideHelpButton", (bool?)false);
        builder.AddComponentParameter(147, "HelpText", Loc.Localize("SD_EGHelp"));
        builder.AddComponentParameter(148, "ChildContent", (RenderFragment)(inner =>
        {
            inner.OpenComponent<InputText>(149);
            inner.AddComponentParameter(150, "id", "inputEC");
            inner.AddComponentParameter(151, "class", "form-control form-control-sm m-0 border border-2 border-secondary");
            inner.AddComponentParameter(152, "Value", Substance.EC);
            // In edit mode an EC change goes through SubmitForm without the CLP lookup; in add
            // mode any bound change repeats the lookup with both CAS and EC.
            inner.AddComponentParameter(153, "ValueChanged", BindAndSubmit<string>(value => Substance.EC = value));
            inner.AddComponentParameter(154, "ValueExpression", (Expression<Func<string>>)(() => Substance.EC));
            inner.CloseComponent();
        }));
        builder.CloseComponent();
        BuildValidationMessage(builder, 156, "inputECErrorMessage", () => Substance.EC);

        // Supplier
        builder.OpenElement(165, "div");
        builder.AddAttribute(166, "class", "mt-2 p-0");
        builder.OpenComponent<CustomInputComponent>(168);
        builder.AddComponentParameter(169, "LabelText", Loc.Localize("SD_Supplier"));
        builder.AddComponentParameter(170, "InputName", "selectSupplier1");
        builder.AddComponentParameter(171, "BootstrapWidthClass", "col-11 col-md-6");
        builder.AddComponentParameter(172, "LabelHelpId", "lblInfoSupplier");
        builder.AddComponentParameter(173, "HideHelpButton", (bool?)false);
        builder.AddComponentParameter(174, "HelpText", Loc.LocalizeHtml("SD_SupplierHelp"));
        builder.AddComponentParameter(175, "ChildContent", (RenderFragment)(inner =>
        {
            // Guid? lets the "not selected" option bind as null instead of an empty Guid.
            inner.OpenComponent<InputSelect<Guid?>>(176);
            inner.AddComponentParameter(177, "id", "selectSupplier1");
            inner.AddComponentParameter(178, "class", "form-select form-select-sm border border-2 border-secondary customdropdown");
            inner.AddComponentParameter(179, "Value", Substance.SupplierId);
            inner.AddComponentParameter(180, "ValueChanged", BindAndSubmit<Guid?>(value => Substance.SupplierId = value));
            inner.AddComponentParameter(181, "ValueExpression", (Expression<Func<Guid?>>)(() => Substance.SupplierId));
            inner.AddComponentParameter(182, "ChildContent", (RenderFragment)(options =>
            {
                options.OpenElement(183, "option");
                // The empty value attribute makes this first option bind SupplierId to null.
                options.AddAttribute(184, "value");
                options.AddContent(186, Loc.Localize("SD_DropdownNotSelected"));
                options.CloseElement();
                // Options are rebuilt from SupplierList on each render, so a supplier added
                // through AddSupplierAsync appears once the component re-renders.
                foreach (var supplier in SupplierList)
                {
                    options.OpenElement(187, "option");
                    options.AddAttribute(188, "value", supplier.Id);
                    options.AddContent(190, supplier.SupplierName);
                    options.CloseElement();
                }
            }));
            inner.CloseComponent();
        }));
        builder.CloseComponent();
        // Remarks are editable only for an existing substance.
        if (!IsAdd)
        {
            builder.OpenComponent<CustomInputComponent>(191);
            builder.AddComponentParameter(192, "BootstrapWidthClass", "col-11 col-md-8");
            builder.AddComponentParameter(193, "HideHelpButton", (bool?)true);
            builder.AddComponentParameter(194, "InputName", "inputRemarks");
            builder.AddComponentParameter(195, "LabelText", Loc.Localize("SD_Remarks"));
            builder.AddComponentParameter(196, "ChildContent", (RenderFragment)(inner =>
            {
                inner.OpenComponent<InputTextArea>(197);
                inner.AddComponentParameter(198, "id", "inputRemarks");
                inner.AddComponentParameter(199, "class", "form-control form-control-sm m-0 fg-zenterix-dunkelblau border border-2 border-secondary");
                inner.AddComponentParameter(200, "style", "min-height:90px;");
                inner.AddComponentParameter(201, "Value", Substance.Remarks);
                inner.AddComponentParameter(202, "ValueChanged", BindAndSubmit<string>(value => Substance.Remarks = value));
                inner.AddComponentParameter(203, "ValueExpression", (Expression<Func<string>>)(() => Substance.Remarks));
                inner.CloseComponent();
            }));
            builder.CloseComponent();
        }
        // Suppliers can be created inline only while adding a substance.
        if (IsAdd)
        {
            builder.OpenComponent<CustomInputComponent>(204);
            builder.AddComponentParameter(205, "BootstrapWidthClass", "col-11 col-md-6");
            builder.AddComponentParameter(206, "HelpText", Loc.Localize("SD_SupplierAddHelp"));
            builder.AddComponentParameter(207, "LabelHelpId", "lblInfoNewSupplier");
            builder.AddComponentParameter(208, "HideHelpButton", (bool?)false);
            builder.AddComponentParameter(209, "InputName", "inputNewSupplier");
            builder.AddComponentParameter(210, "LabelText", Loc.Localize("SD_ButtonSupplierNew"));
            builder.AddComponentParameter(211, "ChildContent", (RenderFragment)(inner =>
            {
                inner.OpenComponent<InputText>(212);
                inner.AddComponentParameter(213, "id", "inputNewSupplier");
                inner.AddComponentParameter(214, "class", "form-control form-control-sm m-0 border border-2 border-secondary");
                inner.AddComponentParameter(215, "Value", NewSupplierName);
                // A plain callback instead of BindAndSubmit: typing a supplier name does not
                // trigger SubmitForm.
                inner.AddComponentParameter(216, "ValueChanged", EventCallback.Factory.Create<string>(this, value => NewSupplierName = value));
                inner.AddComponentParameter(217, "ValueExpression", (Expression<Func<string>>)(() => NewSupplierName));
                inner.CloseComponent();
                inner.AddMarkupContent(218, " ");
                inner.OpenElement(219, "button");
                inner.AddAttribute(220, "disabled", Busy);
                inner.AddAttribute(221, "id", "buttonAddSupplier");
                inner.AddAttribute(222, "type", "button");
                // The button is disabled while Busy; clicking it runs AddSupplierAsync, which
                // validates the name length and reloads the list.
                inner.AddAttribute(223, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddSupplierAsync));
                inner.AddAttribute(224, "class", "btn btn-sm btn-outline-dark p-0 px-3 ms-1 my-1");
                inner.AddContent(226, Loc.Localize("SD_SupplierAdd"));
                inner.CloseElement();
            }));
            builder.CloseComponent();
        }
        builder.CloseElement();

        // Physical state
        if (!IsAdd)
        {
            // State checkboxes exist only in edit mode. Each goes through BindAndSubmit, so
            // ticking solid at once reruns SubmitForm, which then sets the fixed climate and
            // vapour pressure values.
            builder.OpenElement(227, "div");
            builder.AddAttribute(228, "class", "mt-4 p-0");

            builder.OpenComponent<CustomInputComponent>(230);
            builder.AddComponentParameter(231, "LabelText", "");
            builder.AddComponentParameter(232, "InputName", "inputSolid");
            builder.AddComponentParameter(233, "LabelFullWidth", true);
            builder.AddComponentParameter(234, "BootstrapWidthClass", "");
            builder.AddComponentParameter(235, "LabelHelpId", "lblInfoSolid");
            builder.AddComponentParameter(236, "HideHelpButton", (bool?)true);
            builder.AddComponentParameter(237, "ChildContent", (RenderFragment)(inner =>
                BuildCheckboxRow(inner, "inputSolid", "row form-check  m-0 mt-1", "form-check-input custom-control-input",
                    "border:2px solid #505050; height:17px;width:17px;", false,
                    Substance.IsSolid, value => Substance.IsSolid = value, () => Substance.IsSolid,
                    Loc.Localize("SD_CheckboxSolid"))));
            builder.CloseComponent();

            builder.OpenComponent<CustomInputComponent>(262);
            builder.AddComponentParameter(263, "LabelText", "");
            builder.AddComponentParameter(264, "InputName", "inputGas");
            builder.AddComponentParameter(265, "LabelFullWidth", true);
            builder.AddComponentParameter(266, "BootstrapWidthClass", "");
            builder.AddComponentParameter(267, "HideHelpButton", (bool?)true);
            builder.AddComponentParameter(268, "ChildContent", (RenderFragment)(inner =>
                BuildCheckboxRow(inner, "inputGas", "row form-check m-0 mt-1", "form-check-input",
                    "border:2px solid #505050;height:17px;width:17px;", false,
                    Substance.IsGas, value => Substance.IsGas = value, () => Substance.IsGas,
                    Loc.Localize("SD_CheckboxGas"))));
            builder.CloseComponent();

            builder.OpenComponent<CustomInputComponent>(293);
            builder.AddComponentParameter(294, "LabelText", "");
            builder.AddComponentParameter(295, "InputName", "inputAnorganic");
            builder.AddComponentParameter(296, "LabelFullWidth", true);
            builder.AddComponentParameter(297, "BootstrapWidthClass", "");
            builder.AddComponentParameter(298, "HideHelpButton", (bool?)true);
            // Unlike the two rows above, this row passes labelFor = true, so its label gets a for
            // attribute pointing at inputAnorganic.
            builder.AddComponentParameter(299, "ChildContent", (RenderFragment)(inner =>
                BuildCheckboxRow(inner, "inputAnorganic", "row form-check  m-0 mt-1", "form-check-input",
                    "border:2px solid #505050; height:17px;width:17px;", true,
                    Substance.Env_IsAnorganic, value => Substance.Env_IsAnorganic = value, () => Substance.Env_IsAnorganic,
                    Loc.Localize("SD_CheckboxAnorganic"))));
            builder.CloseComponent();

            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        if (!IsAdd)
        {
            // Actions when editing a substance
            builder.OpenElement(324, "div");
            builder.AddAttribute(325, "id", "sectionRunTasksWhenUpdate");
            builder.AddAttribute(326, "class", "d-flex flex-column");
            builder.OpenElement(328, "div");
            builder.AddAttribute(329, "class", "d-flex flex-row  mt-1");
            builder.OpenElement(331, "button");
            // Deletion is blocked while the substance belongs to a mixture as well as while the
            // parent is busy.
            builder.AddAttribute(332, "disabled", Busy || IsPartOfMixture);
            builder.AddAttribute(333, "type", "button");
            builder.AddAttribute(334, "class", "btn btn-outline-danger btn_outline_danger_additional standardbutton ms-1");
            builder.AddAttribute(335, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteAsync));
            builder.AddContent(337, Loc.Localize("SD_ButtonDelete"));
            builder.CloseElement();
            builder.OpenElement(339, "button");
            builder.AddAttribute(340, "disabled", Busy);
            builder.AddAttribute(341, "type", "button");
            builder.AddAttribute(342, "class", "btn btn-outline-dark standardbutton ms-3");
            builder.AddAttribute(343, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DuplicateAsync));
            builder.AddContent(345, Loc.Localize("SD_ButtonDuplicate"));
            builder.CloseElement();
            builder.OpenElement(347, "button");
            builder.AddAttribute(348, "id", "btnShorttrack");
            builder.AddAttribute(349, "disabled", Busy);
            builder.AddAttribute(350, "type", "button");
            builder.AddAttribute(351, "class", "btn btn-outline-dark standardbutton ms-3 bg-zenterix-ocker");
            builder.AddAttribute(352, "title", Loc.Localize("SD_ButtonShorttrackTitle"));
            builder.AddAttribute(353, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShorttrackAsync));
            builder.AddContent(355, Loc.Localize("SD_ButtonShorttrack"));
            builder.CloseElement();
            builder.CloseElement();
            if (IsPartOfMixture)
            {
                builder.OpenComponent<CustomInfoText>(356);
                builder.AddComponentParameter(357, "Text", Loc.Localize("SD_InfoPartOfMixture"));
                builder.AddComponentParameter(358, "AdditionalClass", "mt-2");
                builder.AddComponentParameter(359, "Icon", "warning");
                builder.AddComponentParameter(360, "Color", "fg-zenterix-dunkelfuchsia");
                builder.CloseComponent();
            }
            builder.CloseElement();
        }
        else
        {
            // Actions when adding a substance
            if (HPhrasesOnClpList.Length > 0)
            {
                // The CLP section appears only after a lookup in SubmitForm returned a non-empty
                // description, which in add mode happens after any bound field change.
                builder.OpenElement(361, "section");
                builder.AddAttribute(362, "class", "mt-2 ms-1");
                builder.AddAttribute(363, "style", "font-size:0.9em;");
                builder.AddAttribute(364, "aria-label", "CLP-Gefahrensätze / CLP-Risk statements");
                builder.OpenComponent<CustomInputComponent>(366);
                builder.AddComponentParameter(367, "LabelText", "");
                builder.AddComponentParameter(368, "InputName", "checkboxCLP");
                builder.AddComponentParameter(369, "LabelFullWidth", true);
                builder.AddComponentParameter(370, "BootstrapWidthClass", "col-10");
                builder.AddComponentParameter(371, "LabelHelpId", "checkboxCLPHelp");
                builder.AddComponentParameter(372, "HelpText", Loc.Localize("SD_CLP_Help"));
                builder.AddComponentParameter(373, "HideHelpButton", (bool?)false);
                builder.AddComponentParameter(374, "ChildContent", (RenderFragment)(inner =>
                {
                    inner.OpenElement(375, "p");
                    inner.AddAttribute(376, "class", "m-0 ms-1 p-0");
                    inner.AddContent(378, Loc.Localize("SD_CLP_LabelShowPhrases"));
                    inner.AddMarkupContent(379, " ");
                    inner.OpenElement(380, "b");
                    // Shows the lookup description in bold so the user sees which statements the
                    // switch would take over.
                    inner.AddContent(382, HPhrasesOnClpList);
                    inner.CloseElement();
                    inner.AddMarkupContent(383, "<br>");
                    inner.CloseElement();
                    inner.OpenElement(385, "div");
                    inner.AddAttribute(386, "class", "row form-check form-switch m-0 mt-1");
                    inner.OpenComponent<InputCheckbox>(388);
                    inner.AddComponentParameter(389, "class", "form-check-input");
                    inner.AddComponentParameter(390, "id", "inputCLP");
                    inner.AddComponentParameter(391, "role", "switch");
                    inner.AddComponentParameter(392, "aria-checked", UpdateHphraseOn);
                    inner.AddComponentParameter(393, "Value", UpdateHphraseOn);
                    // Toggling only stores the choice; nothing is written to the substance until a
                    // save button runs.
                    inner.AddComponentParameter(394, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => UpdateHphraseOn = value));
                    inner.AddComponentParameter(395, "ValueExpression", (Expression<Func<bool>>)(() => UpdateHphraseOn));
                    inner.CloseComponent();
                    inner.OpenElement(397, "label");
                    inner.AddAttribute(398, "class", "form-check-label  ms-1");
                    inner.AddAttribute(399, "for", "inputCLP");
                    inner.AddContent(401, Loc.Localize("SD_CLP_CheckboxLabel"));
                    inner.CloseElement();
                    inner.CloseElement();
                }));
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.OpenElement(402, "section");
            builder.AddAttribute(403, "id", "sectionRunTasksWhenNew");
            builder.AddAttribute(404, "class", "p-0 m-0 col col-12");
            builder.AddAttribute(405, "aria-label", Loc.Localize("StorageActions_Section"));
            builder.OpenElement(407, "div");
            builder.AddAttribute(408, "class", "d-flex flex-row-reverse mt-1");
            builder.OpenElement(410, "button");
            builder.AddAttribute(411, "disabled", Busy);
            // This button keeps the form open (closeForm false) while the next one closes it; both
            // first apply the CLP statements if the switch is on.
            builder.AddAttribute(412, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SubmitFormAndKeepOpen));
            builder.AddAttribute(413, "class", "btn btn-outline-success fg-zenterix-dunkelgruen standardbutton fw-bold");
            builder.AddContent(415, Loc.Localize("SD_ButtonSave"));
            builder.CloseElement();
            builder.OpenElement(417, "button");
            builder.AddAttribute(418, "disabled", Busy);
            builder.AddAttribute(419, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SubmitFormAndClose));
            builder.AddAttribute(420, "class", "btn btn-outline-success fg-zenterix-dunkelgruen standardbutton fw-bold me-3");
            builder.AddContent(422, Loc.Localize("SD_ButtonSaveAndBack"));
            builder.CloseElement();
            builder.OpenElement(424, "button");
            builder.AddAttribute(425, "disabled", Busy);
            builder.AddAttribute(426, "class", "btn btn-outline-dark standardbutton fw-bold me-3");
            // Cancel skips validation and CLP handling and goes straight to HandleSubmitAsync.
            builder.AddAttribute(427, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelAsync));
            builder.AddContent(429, Loc.Localize("SD_ButtonCancel"));
            builder.CloseElement();
            builder.CloseElement();
            if (Success)
            {
                builder.OpenElement(430, "div");
                builder.AddAttribute(431, "class", "alert alert-success mt-1");
                // The localizer result is turned into a string and its xxx placeholder replaced;
                // with LastSubstanceName "Acetone" the message names "Acetone".
                builder.AddContent(433, Loc.Localize("SD_MessageSuccessWithPlaceholder").ToString().Replace("xxx", LastSubstanceName));
                builder.CloseElement();
            }
            builder.CloseElement();
            // A hint always shown at the bottom of the add form.
            builder.OpenComponent<CustomInfoText>(434);
            builder.AddComponentParameter(435, "Icon", "info");
            builder.AddComponentParameter(436, "AdditionalClass", "mt-3");
            builder.AddComponentParameter(437, "Text", Loc.Localize("SD_HintImportFunction"));
            builder.CloseComponent();
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Wraps a ValidationMessage for the given field in a span marked lang="en". The region gives
    /// the helper its own sequence space, so each caller reserves only one number (107, 132, 156).
    /// </summary>
    private void BuildValidationMessage(RenderTreeBuilder builder, int sequence, string id, Expression<Func<string>> forField)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "span");
        builder.AddAttribute(1, "lang", "en");
        builder.OpenComponent<ValidationMessage<string>>(2);
        builder.AddComponentParameter(3, "id", id);
        builder.AddComponentParameter(4, "class", "alert alert-danger p-0 ps-1 mb-1 small");
        builder.AddComponentParameter(5, "role", "alert");
        builder.AddComponentParameter(6, "For", forField);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Builds one labelled InputCheckbox inside a shifted column layout (an empty col-4 before a
    /// col-8). Current value, setter and expression are passed separately because InputCheckbox
    /// needs a value, a change callback and an expression naming the model property. Region 0 is
    /// usable because each call runs inside its own ChildContent fragment builder.
    /// </summary>
    private void BuildCheckboxRow(RenderTreeBuilder builder, string inputId, string rowClass, string checkboxClass,
        string style, bool labelFor, bool value, Action<bool> setter, Expression<Func<bool>> valueExpression, string text)
    {
        builder.OpenRegion(0);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row");
        builder.AddMarkupContent(2, "<div class=\"col col-4\"></div>");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "col col-8");
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", rowClass);
        builder.OpenElement(7, "label");
        builder.AddAttribute(8, "class", "form-check-label  ms-0 ps-0");
        // The for attribute is added only when labelFor is true; the checkbox sits inside the
        // label either way, so clicking the text toggles it.
        if (labelFor)
            builder.AddAttribute(9, "for", inputId);
        builder.OpenComponent<InputCheckbox>(10);
        builder.AddComponentParameter(11, "class", checkboxClass);
        builder.AddComponentParameter(12, "id", inputId);
        builder.AddComponentParameter(13, "style", style);
        builder.AddComponentParameter(14, "aria-checked", value);
        builder.AddComponentParameter(15, "Value", value);
        // Goes through BindAndSubmit without a tag, so checkbox changes take the default path in
        // SubmitForm.
        builder.AddComponentParameter(16, "ValueChanged", BindAndSubmit(setter));
        builder.AddComponentParameter(17, "ValueExpression", valueExpression);
        builder.CloseComponent();
        builder.AddMarkupContent(18, " ");
        builder.AddContent(19, text);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Wraps a model setter in an EventCallback that first writes the value and then awaits
    /// SubmitForm with the given tag. Because the receiver is this component, it re-renders once
    /// the whole async chain completes. Only the literal "CAS" changes SubmitForm's behaviour;
    /// every other tag, the default included, is handled the same way.
    /// </summary>
    private EventCallback<T> BindAndSubmit<T>(Action<T> setter, string callingInput = "optional")
        => EventCallback.Factory.Create<T>(this, async (T value) =>
        {
            setter(value);
            await SubmitForm(callingInput);
        });

    #endregion Layout

    #region Application Logic


    /// <summary>
    /// Rebuilds the substance's hazard statement links from ArrayClpHPhrases against the hazard
    /// statement index, then adds one placeholder link for each series that got no match.
    /// </summary>
    private async Task AddHPhrasesFromClp()      
    {
        var hphrasetrimmed = "";
        // The index is fetched before the null check, so it is loaded even when there is nothing
        // to match.
        var hphrases = await Data.hPhraseIndex();
        var zaehler1 = 0;
        var zaehler2 = 0;
        var zaehler3 = 0;
        
        // Cleared before the null check, so with no lookup result the substance ends up with no
        // statements at all, not even placeholders.
        Substance.Substance_HPhrases.Clear();
        
        if (ArrayClpHPhrases == null)
                return;

        // The CLP hphrase array is looped, each hphrase is looked up in the hphrase index and added to the substance.
        // If no hphrase of series 2, 3 or 4 is found, a placeholder statement is added for that series.
        foreach (var e in ArrayClpHPhrases)
        {
            // "***" is removed before "**" so a triple mark leaves no stray asterisk. Example:
            // "H318 **" becomes "H318", and "EUH029 contt. with water" keeps only "EUH029" after
            // the split below.
            hphrasetrimmed = e.Replace("***", "").Replace("**", "").Trim();
            // hphrasetrimmed can have a text (for example EUH029 contt. with water)
            // just get the value until the first blank
            string[] ArrayHPhrase = hphrasetrimmed.Split(' ');
            hphrasetrimmed = ArrayHPhrase[0];
            // Exact, case-sensitive match on the HSatz code; only the first hit is used.
            var hphrase = hphrases
                .Where(x => string.Equals(x.HSatz, hphrasetrimmed, StringComparison.Ordinal))
                .FirstOrDefault();
            // When no index entry matches, hphrasetrimmed still holds the raw code, so that code
            // itself is stored as HPhraseId and no series counter moves.
            if (hphrase != null)
            {
                hphrasetrimmed = hphrase.Id;   //hphraseid
                // Serie is tested with Contains for each digit, so a series text containing
                // several of these digits counts toward each of them.
                if (hphrase.Serie.Contains("2")) zaehler1 = zaehler1 + 1; //Physikalisch
                if (hphrase.Serie.Contains("3")) zaehler2 = zaehler2 + 1; //Gesundheit
                if (hphrase.Serie.Contains("4")) zaehler3 = zaehler3 + 1; //Umwelt
            }
            var sgstoff = new Substance_HPhraseViewModel()
            {
                HPhraseId = hphrasetrimmed,
                SubstanceId = Substance.Id
            };
            Substance.Substance_HPhrases.Add(sgstoff);
        }
        // Example: a list whose only match is in series 2 leaves zaehler2 and zaehler3 at zero, so
        // ids "2" and "3" are appended for the other two series.
        if (zaehler1 == 0)
            Substance.Substance_HPhrases.Add(new Substance_HPhraseViewModel { SubstanceId = Substance.Id, HPhraseId  = "1" });
        if (zaehler2 == 0)
            Substance.Substance_HPhrases.Add(new Substance_HPhraseViewModel { SubstanceId = Substance.Id, HPhraseId  = "2" });
        if (zaehler3 == 0)
            Substance.Substance_HPhrases.Add(new Substance_HPhraseViewModel { SubstanceId = Substance.Id, HPhraseId  = "3" });
    }

    /// <summary>
    /// Runs after every bound field change, with the tag from BindAndSubmit. Edit mode recomputes,
    /// may take over CLP statements, validates and reports (isValid, false); add mode only
    /// refreshes the CLP lookup and neither validates nor notifies the parent.
    /// </summary>
    private async Task SubmitForm(string CallingInput = "optional")
    {
        if (IsAdd == false)
        {
            // First, the settings calculates the important numbers
            await SubsEvaluation.SubstanceSetParameters(Substance);
            // IF the substance is solid (smoke) assign 1 for greenhouseeffect
            // If the substance is solid (smoke) assign 401008 for vapour pressure
            if (Substance.IsSolid)
            {
                // Set after SubstanceSetParameters so these fixed values replace whatever it
                // computed for the two fields.
                Substance.Evaluation_Climate_Greenhouse = 1;
                Substance.Expo_VapourPressure = 401008;
            }
            
            // Check if substance is found in CLP-list and if yes update the H statements
            if (CallingInput == "CAS" && Substance.CAS.Length > 4) {
                // The User wants to check if the substance is on the CLP-list
                var (clplist, clphphrase) = await SubsEvaluation.CheckClpList(Substance.CAS, Substance.EC);
                ArrayClpHPhrases = clplist;
                HPhrasesOnClpList = clphphrase;
                // An empty result leaves the existing statements untouched; a non-empty one writes
                // them through SubstanceEvaluation, turns the switch on and sets the warning.
                if (ArrayClpHPhrases.Length != 0)
                {
                    UpdateHphraseOn = true;
                    await SubsEvaluation.AddHPhrasesFromClp(Substance, ArrayClpHPhrases);
                    Message = "Substance was found on CLP list and H statements are updated!";
                }
            }

            // Validation runs after derived values and CLP statements are set, so the parent gets
            // the result for the final model state; closeForm is false because field edits never
            // leave the form.
            var isValid = EditForm.EditContext.Validate();
            await HandleSubmitAsync(isValid, false);
        }
        
        if (IsAdd == true)
        {
            // Pass the array and the string with the CLP substances (H-Phrases)
            // After the substance is saved the H-Phases will be added automatically.
            var (clplist, clphphrase) = await SubsEvaluation.CheckClpList(Substance.CAS, Substance.EC);
            // Compared before HPhrasesOnClpList is overwritten; in the reverse order the result
            // would never look changed.
            var clpResultChanged = clphphrase != HPhrasesOnClpList;
            ArrayClpHPhrases = clplist;
            HPhrasesOnClpList = clphphrase;
            // The switch defaults to on whenever a changed list result has entries. The user can
            // turn it off before saving to skip taking over the statements.
            if (clpResultChanged)
                UpdateHphraseOn = ArrayClpHPhrases.Length != 0;
        }
    }

    /// <summary>
    /// Save-and-close path: applies CLP statements if the switch is on, validates, and reports
    /// closeForm true, leaving the save decision to the parent.
    /// </summary>
    private async Task SubmitFormAndClose()
    {
        if (UpdateHphraseOn)
        {
            await SubsEvaluation.AddHPhrasesFromClp(Substance, ArrayClpHPhrases);
        }
        var isValid = EditForm.EditContext.Validate();
        await HandleSubmitAsync(isValid, true);
    }
    
    /// <summary>
    /// Same as SubmitFormAndClose except that closeForm is false, so the parent can keep the form
    /// open for the next entry.
    /// </summary>
    private async Task SubmitFormAndKeepOpen()
    {
        if (UpdateHphraseOn)
        {
            await SubsEvaluation.AddHPhrasesFromClp(Substance, ArrayClpHPhrases);
        }
        var isValid = EditForm.EditContext.Validate();
        await HandleSubmitAsync(isValid, false);
    }
    
    private string Mode => !IsAdd ? "Edit substance" : "Add substance";

    /// <summary>
    /// Reports isValid false with closeForm true, so the parent gets a close request that carries
    /// no valid result.
    /// </summary>
    private Task CancelAsync() => HandleSubmitAsync(false, true);

    /// <summary>
    /// Delete, duplicate and the shortcut button only forward to the parent; no local state
    /// changes.
    /// </summary>
    private Task DeleteAsync() => DeleteRequest.InvokeAsync();
    
    private Task DuplicateAsync() => DuplicateRequest.InvokeAsync();

    private Task ShorttrackAsync() => ShorttrackRequest.InvokeAsync();

    /// <summary>
    /// Adds a supplier from the text box. txt.Length &gt; 3 requires at least four characters:
    /// "ABC" sets the error message, "ABCD" is created. The box is cleared before the check, so a
    /// rejected name has to be retyped.
    /// </summary>
    private async Task AddSupplierAsync()
    {
        Message = "";
        var txt = NewSupplierName;
        NewSupplierName = "";
        // The Id is generated here, before the data service sees the supplier.
        var id = Guid.NewGuid();
        if (txt.Length > 3)
        {
            var supplier = new SupplierViewModel
            {
                Id = id,
                SupplierName = txt,
                UserId = Account.UserId,
                ResponsibilityEnvironment = -1,
                ResponsibilityWorker = -1,
                ResponsibilitySocial = -1
            };

            // The supplier is stored first and the whole list is then read again, so the dropdown
            // shows whatever names and order the data service returns.
            await Data.supplierCreate(supplier);

            SupplierList = await Data.supplierIndex();
            // Re-renders straight after the reload; the click callback also triggers a render when
            // this method completes.
            StateHasChanged();

        }
        else
        {
            Message = "Die Bezeichnung eines Lieferanten muss mindestens 4 Zeichen lang sein!";
        }
    }
    
    private void BackToListAsync()
    {
    
    }

    /// <summary>
    /// Single exit to the parent: every validate and cancel path ends here with its (isValid,
    /// closeForm) pair.
    /// </summary>
    private Task HandleSubmitAsync(bool isValid, bool closeForm) => ValidationResult.InvokeAsync((isValid, closeForm));

    #endregion Application Logic
}
