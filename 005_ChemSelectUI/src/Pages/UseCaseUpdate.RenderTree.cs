/*
 * Builds the whole page for viewing and editing one use case in a hand-written Blazor render tree.
 * BuildRenderTree shows a title, then a loading or error note until UseCase is set, and otherwise
 * wraps everything in an EditForm bound to UseCase. BuildFormContent lays out status alerts, a
 * header and four Bootstrap tab panes; each pane has its own Build method, and the conditions pane
 * splits into three more. Small helpers emit the repeated markup and work with fixed sequence
 * offsets or with regions. Every select and radio change writes into UseCase and then awaits
 * CalculateFactors, while a name change awaits SubmitForm.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using ChemSelectLib.ViewModel;
using ChemSelectUI.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace ChemSelectUI.Pages;

public partial class UseCaseUpdate : ComponentBase
{
    /// <summary>
    /// Attribute name added with no value to each element this component emits, and also written
    /// into the raw markup strings, so the scoped stylesheet rules match. Any new element or markup
    /// literal needs it too, or scoped styles will not apply to it.
    /// </summary>
    private const string CssScope = "b-xtny8crdwa";
    /// <summary>
    /// Default class list for picklist selects. AddConditionField takes it as an optional default,
    /// and the service-life field passes its own variant instead.
    /// </summary>
    private const string SelectClass = "form-select form-select-sm customdropdown";

    /// <summary>
    /// The title is always rendered. The form is rendered only once UseCase is non-null, so every
    /// later method can read UseCase members without a null check.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // PageTitle gets a RenderFragment as ChildContent rather than a plain string, so the
        // localized title is built as child content at sequence 2.
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder =>
        {
            titleBuilder.AddContent(2, Loc.Localize("Expo_PageTitle"));
        }));
        builder.CloseComponent();

        // Until UseCase is loaded only the title is rendered. A "Loading" note shows when no
        // error occurred, the error when the load failed.
        if (UseCase == null)
        {
            // Error and ErrorMessage are read here before any form exists. The same red alert is
            // built again inside the form, so a load failure and a later save failure look the
            // same.
            if (!Error)
            {
                builder.AddMarkupContent(3, "<p b-xtny8crdwa><em b-xtny8crdwa>Loading...</em></p>");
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

        // The EditForm is bound to UseCase itself, so DataAnnotationsValidator and
        // ValidationSummary inside it validate that object and the ValueExpression lambdas passed
        // to the inputs must point at UseCase properties.
        builder.OpenComponent<Microsoft.AspNetCore.Components.Forms.EditForm>(4);
        builder.AddComponentParameter(5, "Model", UseCase);
        builder.AddComponentParameter(6, "style", "flex-basis:100%;");
        // The EditContext argument is not used. The fragment just calls BuildFormContent, which
        // reads UseCase and the page state directly each time the form re-renders.
        builder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder => BuildFormContent(formBuilder)));
        // Stores the rendered EditForm instance in the EditForm member each time it renders, so
        // other code of the page can reach the form and its context after the first render.
        builder.AddComponentReferenceCapture(1349, value => EditForm = (Microsoft.AspNetCore.Components.Forms.EditForm)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds everything inside the form in document order. It opens four wrapper divs (sequences
    /// 10, 13, 16 and 48) that stay open across all the tab sections and are closed together at the
    /// end. The sequence numbers climb across the helper calls so that each position in the tree
    /// keeps a stable number for Blazor's diffing.
    /// </summary>
    private void BuildFormContent(RenderTreeBuilder builder)
    {
        // Adds data-annotation validation to the EditContext. It must sit inside the EditForm so
        // it can attach to the cascaded context.
        builder.OpenComponent<DataAnnotationsValidator>(8);
        builder.CloseComponent();
        builder.AddMarkupContent(9, "\n");
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "container-fluid col col-12 m-0 px-1");
        builder.AddAttribute(12, CssScope);
        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "row m-0 p-0");
        builder.AddAttribute(15, CssScope);
        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "class", "col col-12 p-0");
        builder.AddAttribute(18, CssScope);
        // Lists every validation message of the form at the top, above the success and error
        // alerts.
        builder.OpenComponent<ValidationSummary>(19);
        builder.AddComponentParameter(20, "class", "mb-0");
        builder.CloseComponent();

        // Success, Error and Message are independent flags, so a success note, an error alert and
        // a message alert can all show at once.
        if (Success)
        {
            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "alert alert-success alertCS pt-0 pb-0 mb-0 d-flex");
            builder.AddAttribute(23, "role", "alert");
            builder.AddAttribute(24, CssScope);
            // The visible span is hidden from assistive technology with aria-hidden, so the icon
            // and the two leading non-breaking spaces are not read out. The visually-hidden span
            // that follows carries the same localized text for screen readers.
            builder.OpenElement(25, "span");
            builder.AddAttribute(26, "class", "oi oi-check mb-2");
            builder.AddAttribute(27, "aria-hidden", "true");
            builder.AddAttribute(28, CssScope);
            builder.AddContent(29, "\u00A0\u00A0");
            builder.AddContent(30, Loc.Localize("SD_HH_HiddenSaveMessage"));
            builder.CloseElement();
            builder.AddMarkupContent(31, "\n");
            builder.OpenElement(32, "span");
            builder.AddAttribute(33, "class", "visually-hidden");
            builder.AddAttribute(34, CssScope);
            builder.AddContent(35, Loc.Localize("SD_HH_HiddenSaveMessage"));
            builder.CloseElement();
            builder.CloseElement();
        }

        // The br and the markup string hold the scope attribute inline because raw markup bypasses
        // AddAttribute.
        if (Error)
        {
            builder.AddMarkupContent(36, "<br b-xtny8crdwa>\n");
            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "class", "alert alert-danger pt-0 pb-0 mb-0");
            builder.AddAttribute(39, CssScope);
            builder.AddContent(40, "Failed to connect or update (");
            builder.AddContent(41, ErrorMessage);
            builder.AddContent(42, ").");
            builder.CloseElement();
        }

        // Message is read through Length, so it must never be null when the form renders. An empty
        // string hides the alert, and aria-live polite makes screen readers announce new text
        // without stealing focus.
        if (Message.Length > 0)
        {
            builder.OpenElement(43, "div");
            builder.AddAttribute(44, "aria-live", "polite");
            builder.AddAttribute(45, "class", "alert alert-danger pt-0 pb-0 mb-0");
            builder.AddAttribute(46, CssScope);
            builder.AddContent(47, Message);
            builder.CloseElement();
        }

        builder.OpenElement(48, "div");
        builder.AddAttribute(49, "class", "container-fluid row col col-12 px-0  ms-0  mt-1");
        builder.AddAttribute(50, "style", "font-size:0.9em;");
        builder.AddAttribute(51, CssScope);
        builder.OpenElement(52, "div");
        builder.AddAttribute(53, "class", "row m-0 p-0 mb-1");
        builder.AddAttribute(54, CssScope);
        builder.OpenElement(55, "div");
        builder.AddAttribute(56, "class", "row col-12 d-flex align-items-center mx-0 py-0 rounded bg-zenterix-dunkelgruen");
        builder.AddAttribute(57, "style", "color:#303030;");
        builder.AddAttribute(58, CssScope);
        builder.OpenElement(59, "h1");
        builder.AddAttribute(60, "class", "h5 mt-1 me-auto ps-2 col col-9 text-white");
        builder.AddAttribute(61, CssScope);
        builder.AddContent(62, Loc.Localize("Expo_Header"));
        builder.AddMarkupContent(63, "\n");
        // The localized heading and the current name share one h1, split by a newline, so the
        // heading shows the name as it stands in UseCase. After an edit the form re-renders and
        // the heading follows.
        builder.AddContent(64, UseCase.UseCaseName);
        builder.CloseElement();
        builder.AddMarkupContent(65, "\n");
        // Arrow link back to the use case list. The parameters are passed as given, including the
        // leading space in the path.
        builder.OpenComponent<NavArrow>(66);
        builder.AddComponentParameter(67, "id", "LinkPreviousPage");
        builder.AddComponentParameter(68, "NavigationPath", " /usecase");
        builder.AddComponentParameter(69, "TitleString", Loc.Localize("ArrowTitlePrevious"));
        builder.AddComponentParameter(70, "Oi_Icon", "oi-arrow-left");
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(71, "\n\n");
        // Main tab strip. Each button's target id must match the id of a section below:
        // sectionDescription, sectionLifeCycle, sectionConditionsOfUse and sectionFactors.
        // Bootstrap's tab script then switches the panes on the client without a server round
        // trip.
        builder.OpenElement(72, "nav");
        builder.AddAttribute(73, "class", "mt-1");
        builder.AddAttribute(74, CssScope);
        builder.OpenElement(75, "div");
        builder.AddAttribute(76, "class", "nav nav-tabs");
        builder.AddAttribute(77, "id", "nav-tabMain");
        builder.AddAttribute(78, "role", "tablist");
        builder.AddAttribute(79, CssScope);
        // AddTabButton wraps its markup in a region, so it uses only the one outer sequence number
        // it is given. The gaps between 80, 92, 104 and 116 leave room and do not have to match
        // its inner count.
        AddTabButton(builder, 80, "nav-link active standardbutton", "nav-description-tab", "sectionDescription", true, "Expo_Button_Description");
        builder.AddMarkupContent(91, "\n");
        AddTabButton(builder, 92, "nav-link standardbutton", "nav-cycle-tab", "sectionLifeCycle", false, "Expo_Button_Cycle");
        builder.AddMarkupContent(103, "\n");
        AddTabButton(builder, 104, "nav-link standardbutton", "nav-condition-tab", "sectionConditionsOfUse", false, "Expo_Button_Conditions");
        builder.AddMarkupContent(115, "\n");
        AddTabButton(builder, 116, "nav-link standardbutton", "nav-factors-tab", "sectionFactors", false, "Expo_Button_Factors");
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(127, "\n\n");
        // The four sections are siblings inside one tab-content div. Each Build method uses its
        // own block of sequence numbers (133 to 193, 195 to 227, 229 to 1267, 1269 to 1341), and
        // the newline markup between them takes the numbers that fall between the blocks.
        builder.OpenElement(128, "div");
        builder.AddAttribute(129, "class", "tab-content");
        builder.AddAttribute(130, "id", "nav-tabContent");
        builder.AddAttribute(131, "style", "min-height:400px;");
        builder.AddAttribute(132, CssScope);
        BuildDescriptionSection(builder);
        builder.AddMarkupContent(194, "\n\n");
        BuildLifeCycleSection(builder);
        builder.AddMarkupContent(228, "\n\n");
        BuildConditionsSection(builder);
        builder.AddMarkupContent(1268, "\n\n");
        BuildFactorsSection(builder);
        builder.CloseElement();

        // The results block appears only when currentSection equals 5. It sits outside the
        // tab-content div, so it shows below whichever tab is active rather than as a tab of its
        // own.
        if (currentSection == 5)
        {
            builder.OpenElement(1342, "section");
            builder.AddAttribute(1343, "id", "sectionResult");
            builder.AddAttribute(1344, "class", "mb-2 p-0");
            builder.AddAttribute(1345, CssScope);
            // The heading text is fixed in this markup literal and is not localized like the other
            // headings.
            builder.AddMarkupContent(1346, "<div class=\"col col-12 flex-fill d-flex flex-row p-1 ps-2 mx-0 rounded-1 bg-zenterix-dunkelgrau text-white\" b-xtny8crdwa><h2 id=\"headerUmwelt\" class=\"h6 mb-0 me-auto\" b-xtny8crdwa>\n                                        Ergebnisse\n                                    </h2></div>\n\n");
            builder.OpenComponent<UseCaseResult>(1347);
            builder.AddComponentParameter(1348, "ExpoResultList", UseCase.ExpositionResults);
            builder.CloseComponent();
            builder.CloseElement();
        }

        // Closes, from the inside out, the divs opened at sequences 48, 16, 13 and 10. If one more
        // wrapper is added above, one more CloseElement is needed here.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Description tab, the one marked active on first render. It holds the name input, a delete
    /// button and an info text that can expand into a longer collapsible text.
    /// </summary>
    private void BuildDescriptionSection(RenderTreeBuilder builder)
    {
        builder.OpenElement(133, "section");
        builder.AddAttribute(134, "id", "sectionDescription");
        builder.AddAttribute(135, "role", "tabpanel");
        builder.AddAttribute(136, "tabindex", "0");
        builder.AddAttribute(137, "aria-describedby", "nav-description-tab");
        builder.AddAttribute(138, "class", "tab-pane fade show active small pt-2 px-1 rounded rounded-2 border border-1 border-secondary");
        builder.AddAttribute(139, "style", "margin-top:-1px;");
        builder.AddAttribute(140, CssScope);

        builder.OpenComponent<CustomInputComponent>(141);
        builder.AddComponentParameter(142, "BootstrapWidthClass", "col col-11");
        builder.AddComponentParameter(143, "HelpText", Loc.LocalizeHtml("Expo_SzenarioNameHelp"));
        builder.AddComponentParameter(144, "HideHelpButton", false);
        builder.AddComponentParameter(145, "LabelText", Loc.Localize("Expo_SzenarioName"));
        builder.AddComponentParameter(146, "InputName", "inputUseCaseName");
        builder.AddComponentParameter(147, "LabelFullWidth", true);
        builder.AddComponentParameter(148, "LabelHelpId", "UseCaseNameHelp");
        // CustomInputComponent supplies the label and help. The real input arrives as
        // ChildContent, which reads UseCase.UseCaseName each time the fragment runs.
        builder.AddAttribute(149, "ChildContent", (RenderFragment)(inputBuilder =>
        {
            inputBuilder.OpenComponent<InputText>(150);
            inputBuilder.AddComponentParameter(151, "class", "form-control form-control-sm m-0 fw-bold mb-2");
            inputBuilder.AddComponentParameter(152, "id", "inputUseCaseName");
            inputBuilder.AddComponentParameter(153, "Value", UseCase.UseCaseName);
            // On each committed change the new name is written into UseCase first and SubmitForm
            // is awaited second, so the save sees the new value. Because the callback is created
            // with this as receiver, the page re-renders once the handler finishes.
            inputBuilder.AddComponentParameter(154, "ValueChanged", EventCallback.Factory.Create<string>(this, async (string newValue) =>
            {
                UseCase.UseCaseName = newValue;
                await SubmitForm();
            }));
            // Gives the EditForm the field identity of UseCase.UseCaseName, so its validation
            // messages attach to this input.
            inputBuilder.AddComponentParameter(155, "ValueExpression", (Expression<Func<string>>)(() => UseCase.UseCaseName));
            inputBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.AddMarkupContent(156, "\n");
        builder.OpenElement(157, "button");
        // While Busy is true the delete button is disabled. A false value leaves the attribute
        // off, since Blazor omits boolean attributes that are false.
        builder.AddAttribute(158, "disabled", Busy);
        builder.AddAttribute(159, "type", "button");
        builder.AddAttribute(160, "class", "btn btn-outline-danger btn_outline_danger_additional ms-1 fw-bold");
        builder.AddAttribute(161, "style", "width: fit-content;");
        // DeleteUseCaseAsync is bound through EventCallback with this as receiver, so the page
        // re-renders after it completes.
        builder.AddAttribute(162, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteUseCaseAsync));
        builder.AddAttribute(163, CssScope);
        builder.AddContent(164, Loc.Localize("Expo_Button_DeleteSzenario"));
        builder.CloseElement();

        builder.AddMarkupContent(165, "\n");
        builder.OpenElement(166, "div");
        builder.AddAttribute(167, "class", "d-flex flex-row m-0 mt-2 p-0");
        builder.AddAttribute(168, CssScope);
        builder.OpenComponent<CustomInfoText>(169);
        builder.AddComponentParameter(170, "Text", Loc.Localize("Expo_InfoA"));
        builder.AddComponentParameter(171, "Icon", "info");
        builder.AddComponentParameter(172, "Color", "fg_zenterix_dunkelblau");
        builder.CloseComponent();
        builder.AddMarkupContent(173, "\n");
        // Client-side collapse toggle. data-bs-target and aria-controls must match the id
        // collapseExample of the div below, or the button opens nothing.
        builder.OpenElement(174, "button");
        builder.AddAttribute(175, "class", "btn btn-sm btn-outline-dark standardbutton float-start py-0 ms-2 mt-1 small fst-italic");
        builder.AddAttribute(176, "style", "width:80px; height:24px;font-size:11px;");
        builder.AddAttribute(177, "type", "button");
        builder.AddAttribute(178, "data-bs-toggle", "collapse");
        builder.AddAttribute(179, "data-bs-target", "#collapseExample");
        builder.AddAttribute(180, "aria-expanded", "false");
        builder.AddAttribute(181, "aria-controls", "collapseExample");
        builder.AddAttribute(182, CssScope);
        builder.AddContent(183, Loc.Localize("Expo_Button_MoreInfo"));
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(184, "\n");
        // Starts collapsed because of the collapse class and holds the longer HTML info text,
        // shown or hidden only by Bootstrap.
        builder.OpenElement(185, "div");
        builder.AddAttribute(186, "class", "collapse");
        builder.AddAttribute(187, "id", "collapseExample");
        builder.AddAttribute(188, CssScope);
        builder.OpenComponent<CustomInfoText>(189);
        builder.AddComponentParameter(190, "Text", Loc.LocalizeHtml("Expo_InfoB"));
        builder.AddComponentParameter(191, "Icon", "info");
        builder.AddComponentParameter(192, "Color", "fg_zenterix_dunkelblau");
        builder.AddComponentParameter(193, "AdditionalClass", "mt-1");
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Life cycle tab. It shows a heading, a popup image chosen by culture and the UseCaseLifeCycle
    /// child, which gets the page as Parent.
    /// </summary>
    private void BuildLifeCycleSection(RenderTreeBuilder builder)
    {
        builder.OpenElement(195, "section");
        builder.AddAttribute(196, "id", "sectionLifeCycle");
        builder.AddAttribute(197, "role", "tabpanel");
        builder.AddAttribute(198, "tabindex", "0");
        builder.AddAttribute(199, "aria-describedby", "nav-cycle-tab");
        builder.AddAttribute(200, "class", "tab-pane fade show pt-2 px-2  rounded rounded-2 border border-1 border-secondary");
        builder.AddAttribute(201, "style", "margin-top:-1px;");
        builder.AddAttribute(202, "aria-label", Loc.Localize("Expo_Header_Relevance"));
        builder.AddAttribute(203, CssScope);
        builder.OpenElement(204, "div");
        builder.AddAttribute(205, "class", "col col-12 flex-fill d-flex flex-row p-1 ps-2 mx-0 rounded-1 bg-zenterix-dunkelgrau text-white");
        builder.AddAttribute(206, CssScope);
        builder.OpenElement(207, "h2");
        builder.AddAttribute(208, "id", "headerLifeCycle");
        builder.AddAttribute(209, "class", "h6 mb-0 me-auto");
        builder.AddAttribute(210, CssScope);
        builder.AddContent(211, Loc.Localize("Expo_Header_Relevance"));
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(212, "\n");
        builder.OpenElement(213, "div");
        builder.AddAttribute(214, "class", "ms-2 mt-1 mb-2");
        builder.AddAttribute(215, CssScope);
        // Matches the culture name exactly, so only de-DE gets the German image and modal id.
        // Every other culture, other German ones included, gets the English image. Each branch has
        // its own sequence numbers (216 and 220) so the diff treats them as different components.
        if (System.Globalization.CultureInfo.CurrentCulture.Name == "de-DE")
        {
            builder.OpenComponent<PopupImageLifecycle>(216);
            builder.AddComponentParameter(217, "ModalId", "LifeCycleIdGerman");
            builder.AddComponentParameter(218, "AlternativeText", Loc.Localize("ImageLifeCycleStages"));
            builder.AddComponentParameter(219, "ImageUrl", "Images/Lebenszyklusstufen.svg");
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<PopupImageLifecycle>(220);
            builder.AddComponentParameter(221, "ModalId", "LifeCycleIdEnglish");
            builder.AddComponentParameter(222, "AlternativeText", Loc.Localize("ImageLifeCycleStages"));
            builder.AddComponentParameter(223, "ImageUrl", "Images/Lebenszyklusstufen_en.svg");
            builder.CloseComponent();
        }
        builder.CloseElement();

        builder.AddMarkupContent(224, "\n<br b-xtny8crdwa>\n");
        // The child gets the same UseCase object and this page as Parent, so edits it makes there
        // land in the object this form is bound to.
        builder.OpenComponent<UseCaseLifeCycle>(225);
        builder.AddComponentParameter(226, "UseCase", UseCase);
        builder.AddComponentParameter(227, "Parent", this);
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Conditions-of-use tab with its own inner tab strip for the workplace, consumer and
    /// environment panes. The inner ids (nav-workingplace, nav-profile, nav-contact) must match the
    /// pane ids built by the three pane methods.
    /// </summary>
    private void BuildConditionsSection(RenderTreeBuilder builder)
    {
        builder.OpenElement(229, "section");
        builder.AddAttribute(230, "id", "sectionConditionsOfUse");
        builder.AddAttribute(231, "role", "tabpanel");
        builder.AddAttribute(232, "tabindex", "0");
        builder.AddAttribute(233, "aria-describedby", "nav-condition-tab");
        builder.AddAttribute(234, "class", "tab-pane fade pt-2 px-2  rounded rounded-2 border border-1 border-secondary");
        builder.AddAttribute(235, "style", "margin-top:-1px;");
        builder.AddAttribute(236, "aria-labelledby", "headerConditionsOfUse");
        builder.AddAttribute(237, CssScope);
        builder.OpenElement(238, "div");
        builder.AddAttribute(239, "class", "col col-12 flex-fill d-flex flex-row p-1 ps-2 mx-0  rounded-1 bg-zenterix-dunkelgrau text-white");
        builder.AddAttribute(240, CssScope);
        builder.OpenElement(241, "h2");
        builder.AddAttribute(242, "id", "headerConditionsOfUse");
        builder.AddAttribute(243, "class", "h6 mb-0 me-auto");
        builder.AddAttribute(244, CssScope);
        builder.AddContent(245, Loc.Localize("Expo_HeaderConditions"));
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(246, "\n");
        builder.OpenComponent<CustomInfoText>(247);
        builder.AddComponentParameter(248, "Text", Loc.Localize("Expo_Conditions_Instruction"));
        builder.AddComponentParameter(249, "AdditionalClass", "mt-1");
        builder.CloseComponent();

        builder.AddMarkupContent(250, "\n");
        builder.OpenElement(251, "nav");
        builder.AddAttribute(252, "class", "mt-1 mx-2");
        builder.AddAttribute(253, CssScope);
        builder.OpenElement(254, "div");
        builder.AddAttribute(255, "class", "nav nav-tabs");
        builder.AddAttribute(256, "id", "nav-tab");
        builder.AddAttribute(257, "role", "tablist");
        builder.AddAttribute(258, CssScope);
        // Only the first inner tab is passed true for selected. It matches BuildWorkplacePane's
        // pane, the only one carrying show active.
        AddTabButton(builder, 259, "nav-link active standardbutton", "nav-workingplace-tab", "nav-workingplace", true, "Expo_Button_Conditions_WorkingPlace");
        builder.AddMarkupContent(270, "\n");
        AddTabButton(builder, 271, "nav-link standardbutton", "nav-profile-tab", "nav-profile", false, "Expo_Button_Conditions_Consumer");
        builder.AddMarkupContent(282, "\n");
        // Only the environment tab has a server-side click handler. Bootstrap still switches the
        // pane on the client, and SetStepsEnvironment runs on the server on the same click.
        AddTabButton(builder, 283, "nav-link standardbutton", "nav-contact-tab", "nav-contact", false, "Expo_Button_Conditions_Environment", () => SetStepsEnvironment());
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(295, "\n");
        // The three panes use sequence blocks 301 to 936, 938 to 1060 and 1062 to 1267. The
        // newline markup between them takes 937 and 1061.
        builder.OpenElement(296, "div");
        builder.AddAttribute(297, "class", "tab-content mx-2");
        builder.AddAttribute(298, "id", "nav-tabConditions");
        builder.AddAttribute(299, "style", "min-height:400px;");
        builder.AddAttribute(300, CssScope);
        BuildWorkplacePane(builder);
        builder.AddMarkupContent(937, "\n");
        BuildConsumerPane(builder);
        builder.AddMarkupContent(1061, "\n");
        BuildEnvironmentPane(builder);
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Workplace pane. It holds the laboratory select and, depending on UseCase values, five worker
    /// condition boxes for formulation, use, processing, service life and waste.
    /// </summary>
    private void BuildWorkplacePane(RenderTreeBuilder builder)
    {
        builder.OpenElement(301, "div");
        builder.AddAttribute(302, "class", "tab-pane fade show active");
        builder.AddAttribute(303, "id", "nav-workingplace");
        builder.AddAttribute(304, "role", "tabpanel");
        builder.AddAttribute(305, "tabindex", "0");
        builder.AddAttribute(306, "aria-labelledby", "nav-workingplace-tab");
        builder.AddAttribute(307, CssScope);
        builder.OpenElement(308, "div");
        builder.AddAttribute(309, "class", "p-1 rounded rounded-2 border border-1 border-secondary");
        builder.AddAttribute(310, "style", "min-height: 300px;margin-top:-1px;");
        builder.AddAttribute(311, CssScope);

        // An Expo_Relevance_CommercialConsumer of 2 replaces the whole workplace content with a
        // note. Any other value renders the laboratory select.
        if (UseCase.Expo_Relevance_CommercialConsumer == 2)
        {
            builder.OpenElement(312, "p");
            builder.AddAttribute(313, "class", "fg-zenterix-dunkelfuchsia m-0 ms-1");
            builder.AddAttribute(314, CssScope);
            builder.AddContent(315, Loc.Localize("Expo_Info_NoUseWorkingPlace"));
            builder.CloseElement();
        }
        else
        {
            builder.OpenComponent<CustomInputComponent>(316);
            builder.AddComponentParameter(317, "BootstrapWidthClass", "col-6");
            builder.AddComponentParameter(318, "HelpText", Loc.LocalizeHtml("Expo_LaboratoryHelp"));
            builder.AddComponentParameter(319, "LabelText", Loc.Localize("Expo_Laboratory"));
            builder.AddComponentParameter(320, "HideHelpButton", false);
            builder.AddComponentParameter(321, "HideBorder", false);
            builder.AddComponentParameter(322, "InputName", "selectWorkerLaboratory");
            // Passes true as skipMissingList, so a null PickListLaboratory gives an empty select
            // instead of a loop over null.
            builder.AddAttribute(323, "ChildContent", (RenderFragment)(inputBuilder =>
                AddPicklistSelect(inputBuilder, 324, "selectWorkerLaboratory", SelectClass,
                    UseCase.Expo_Worker_Laboratory,
                    value => UseCase.Expo_Worker_Laboratory = value,
                    () => UseCase.Expo_Worker_Laboratory,
                    PickListLaboratory, true)));
            builder.CloseComponent();

            // Any laboratory value other than 418002, an unset one included, shows the five worker
            // boxes. Choosing 418002 hides them on the next render, which the change callback
            // triggers.
            if (UseCase.Expo_Worker_Laboratory != 418002)
            {
                BuildWorkerFormulation(builder);
                builder.AddMarkupContent(467, "\n");
                BuildWorkerUsage(builder);
                builder.AddMarkupContent(596, "\n");
                BuildWorkerProcessing(builder);
                builder.AddMarkupContent(725, "\n");
                BuildWorkerServiceLife(builder);
                builder.AddMarkupContent(802, "\n");
                BuildWorkerWaste(builder);
            }
        }

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Formulation box. Conditions are fields only when Expo_Formulation is true, otherwise a
    /// not-relevant note. The other four worker boxes follow the same shape.
    /// </summary>
    private void BuildWorkerFormulation(RenderTreeBuilder builder)
    {
        // Opens the box div and uses sequences 335 to 338, so the subheader starts at 339. The div
        // stays open until the CloseElement at the end of this method.
        OpenConditionBox(builder, 335);
        AddSubHeader(builder, 339, "Expo_Conditions_SubHeader_Formulation");
        if (UseCase.Expo_Formulation)
        {
            // Opens a fieldset with a hidden legend (sequences 343 to 348) and leaves the fieldset
            // open for the fields. The first CloseElement after the fields closes it.
            OpenFieldsetWithLegend(builder, 343, "Expo_Conditions_SubHeader_Formulation");
            builder.AddMarkupContent(349, "\n");
            // Each field passes three views of the same property: a getter for the current value,
            // a setter for changes and an expression for validation. All three must point at the
            // same UseCase member, or the select shows one value, writes another and validates a
            // third.
            AddConditionField(builder, 350, "Expo_Conditions_ClosedProcess", "Expo_Conditions_ClosedProcessHelp", "selectWorkerFormulationClosedProcess", null,
                () => UseCase.Expo_Worker_Formulation_ClosedProcess, value => UseCase.Expo_Worker_Formulation_ClosedProcess = value, () => UseCase.Expo_Worker_Formulation_ClosedProcess, PickListClosedProcess);
            builder.AddMarkupContent(371, "\n");
            AddConditionField(builder, 372, "Expo_Conditions_Manual", "Expo_Conditions_ManualHelp", "selectWorkerFormulationManual", "selectWorkerFormulationManualHelp",
                () => UseCase.Expo_Worker_Formulation_Manual, value => UseCase.Expo_Worker_Formulation_Manual = value, () => UseCase.Expo_Worker_Formulation_Manual, PickListManualProcess);
            builder.AddMarkupContent(394, "\n");
            AddConditionField(builder, 395, "Expo_Conditions_Temperature", "Expo_Conditions_TemperatureHelp", "selectWorkerFormulationTemperature", "selectWorkerFormulationTemperatureHelp",
                () => UseCase.Expo_Worker_Formulation_Temperature, value => UseCase.Expo_Worker_Formulation_Temperature = value, () => UseCase.Expo_Worker_Formulation_Temperature, PickListTemperature);
            builder.AddMarkupContent(417, "\n");
            AddConditionField(builder, 418, "Expo_Conditions_Mechanical", "Expo_Conditions_MechanicalHelp", "selectWorkerFormulationMechanical", "selectWorkerFormulationMechanicalHelp",
                () => UseCase.Expo_Worker_Formulation_Mechanical, value => UseCase.Expo_Worker_Formulation_Mechanical = value, () => UseCase.Expo_Worker_Formulation_Mechanical, PickListMechanical);
            builder.AddMarkupContent(440, "\n");
            AddConditionField(builder, 441, "Expo_Conditions_Dust", "Expo_Conditions_DustHelp", "selectWorkerFormulationAerosol", "selectWorkerFormulationAerosolHelp",
                () => UseCase.Expo_Worker_Formulation_Aerosol, value => UseCase.Expo_Worker_Formulation_Aerosol = value, () => UseCase.Expo_Worker_Formulation_Aerosol, PickListAerosolDust);
            // Closes the fieldset from OpenFieldsetWithLegend. The box itself is closed after the
            // if or else.
            builder.CloseElement();
        }
        else
        {
            AddNotRelevantNote(builder, 463);
        }
        // Closes the box div from OpenConditionBox on both branches.
        builder.CloseElement();
    }

    /// <summary>
    /// The usage box is shown when either Expo_Use or Expo_UseIntegration is set, so a use-case
    /// with only integrated use still gets these worker fields.
    /// </summary>
    private void BuildWorkerUsage(RenderTreeBuilder builder)
    {
        OpenConditionBox(builder, 468);
        AddSubHeader(builder, 472, "Expo_Conditions_SubHeader_Use");
        if (UseCase.Expo_Use || UseCase.Expo_UseIntegration)
        {
            OpenFieldsetWithLegend(builder, 476, "Expo_Conditions_SubHeader_Use");
            builder.AddMarkupContent(482, "\n");
            AddConditionField(builder, 483, "Expo_Conditions_ClosedProcess", "Expo_Conditions_ClosedProcessHelp", "selectWorkerUsageClosedProcess", null,
                () => UseCase.Expo_Worker_Usage_ClosedProcess, value => UseCase.Expo_Worker_Usage_ClosedProcess = value, () => UseCase.Expo_Worker_Usage_ClosedProcess, PickListClosedProcess);
            builder.AddMarkupContent(504, "\n");
            AddConditionField(builder, 505, "Expo_Conditions_Manual", "Expo_Conditions_ManualHelp", "selectWorkerUsageManual", null,
                () => UseCase.Expo_Worker_Usage_Manual, value => UseCase.Expo_Worker_Usage_Manual = value, () => UseCase.Expo_Worker_Usage_Manual, PickListManualProcess);
            builder.AddMarkupContent(526, "\n");
            AddConditionField(builder, 527, "Expo_Conditions_Temperature", "Expo_Conditions_TemperatureHelp", "selectWorkerUsageTemperature", null,
                () => UseCase.Expo_Worker_Usage_Temperature, value => UseCase.Expo_Worker_Usage_Temperature = value, () => UseCase.Expo_Worker_Usage_Temperature, PickListTemperature);
            builder.AddMarkupContent(548, "\n");
            AddConditionField(builder, 549, "Expo_Conditions_Mechanical", "Expo_Conditions_MechanicalHelp", "selectWorkerUsageMechanical", null,
                () => UseCase.Expo_Worker_Usage_Mechanical, value => UseCase.Expo_Worker_Usage_Mechanical = value, () => UseCase.Expo_Worker_Usage_Mechanical, PickListMechanical);
            builder.AddMarkupContent(570, "\n");
            AddConditionField(builder, 571, "Expo_Conditions_Dust", "Expo_Conditions_DustHelp", "selectWorkerUsageAerosol", null,
                () => UseCase.Expo_Worker_Usage_Aerosol, value => UseCase.Expo_Worker_Usage_Aerosol = value, () => UseCase.Expo_Worker_Usage_Aerosol, PickListAerosolDust);
            builder.CloseElement();
        }
        else
        {
            AddNotRelevantNote(builder, 592);
        }
        builder.CloseElement();
    }

    /// <summary>
    /// Processing box, gated on Expo_Processing alone. It has the same five fields as formulation,
    /// but with no label help ids.
    /// </summary>
    private void BuildWorkerProcessing(RenderTreeBuilder builder)
    {
        OpenConditionBox(builder, 597);
        AddSubHeader(builder, 601, "Expo_Conditions_SubHeader_Processing");
        if (UseCase.Expo_Processing)
        {
            OpenFieldsetWithLegend(builder, 605, "Expo_Conditions_SubHeader_Processing");
            builder.AddMarkupContent(611, "\n");
            AddConditionField(builder, 612, "Expo_Conditions_ClosedProcess", "Expo_Conditions_ClosedProcessHelp", "selectWorkerProcessingClosedProcess", null,
                () => UseCase.Expo_Worker_Processing_ClosedProcess, value => UseCase.Expo_Worker_Processing_ClosedProcess = value, () => UseCase.Expo_Worker_Processing_ClosedProcess, PickListClosedProcess);
            builder.AddMarkupContent(633, "\n");
            AddConditionField(builder, 634, "Expo_Conditions_Manual", "Expo_Conditions_ManualHelp", "selectWorkerProcessingManual", null,
                () => UseCase.Expo_Worker_Processing_Manual, value => UseCase.Expo_Worker_Processing_Manual = value, () => UseCase.Expo_Worker_Processing_Manual, PickListManualProcess);
            builder.AddMarkupContent(655, "\n");
            AddConditionField(builder, 656, "Expo_Conditions_Temperature", "Expo_Conditions_TemperatureHelp", "selectWorkerProcessingTemperature", null,
                () => UseCase.Expo_Worker_Processing_Temperature, value => UseCase.Expo_Worker_Processing_Temperature = value, () => UseCase.Expo_Worker_Processing_Temperature, PickListTemperature);
            builder.AddMarkupContent(677, "\n");
            AddConditionField(builder, 678, "Expo_Conditions_Mechanical", "Expo_Conditions_MechanicalHelp", "selectWorkerProcessingMechanical", null,
                () => UseCase.Expo_Worker_Processing_Mechanical, value => UseCase.Expo_Worker_Processing_Mechanical = value, () => UseCase.Expo_Worker_Processing_Mechanical, PickListMechanical);
            builder.AddMarkupContent(699, "\n");
            AddConditionField(builder, 700, "Expo_Conditions_Dust", "Expo_Conditions_DustHelp", "selectWorkerProcessingAerosol", null,
                () => UseCase.Expo_Worker_Processing_Aerosol, value => UseCase.Expo_Worker_Processing_Aerosol = value, () => UseCase.Expo_Worker_Processing_Aerosol, PickListAerosolDust);
            builder.CloseElement();
        }
        else
        {
            AddNotRelevantNote(builder, 721);
        }
        builder.CloseElement();
    }

    /// <summary>
    /// Service-life box. It has one field, an optional read-only scenario display with a button,
    /// and a modal holding the scenario radio list. None of it sits in a fieldset at this level.
    /// </summary>
    private void BuildWorkerServiceLife(RenderTreeBuilder builder)
    {
        OpenConditionBox(builder, 726);
        AddSubHeader(builder, 730, "Expo_Conditions_SubHeader_ServiceLife");
        if (UseCase.Expo_Service)
        {
            // Passes its own select class, which overrides the SelectClass default of
            // AddConditionField.
            AddConditionField(builder, 734, "Expo_Conditions_ServiceLife_CommercialUse", "Expo_Conditions_ServiceLife_CommercialUseHelp", "selectWorkerServiceLife", null,
                () => UseCase.Expo_Worker_Service_UseAsConsumer, value => UseCase.Expo_Worker_Service_UseAsConsumer = value, () => UseCase.Expo_Worker_Service_UseAsConsumer, PickListWorkerServiceLife,
                "form-select form-select-sm  customdropdown");

            // Only when the commercial-use answer is 425005 are the chosen scenario and the button
            // that opens the scenario modal shown.
            if (UseCase.Expo_Worker_Service_UseAsConsumer == 425005)
            {
                builder.OpenComponent<CustomInputComponent>(755);
                builder.AddComponentParameter(756, "BootstrapWidthClass", "col-6");
                builder.AddComponentParameter(757, "LabelText", Loc.Localize("Expo_Conditions_ServiceLife_SzenarioWhenCommercial"));
                builder.AddComponentParameter(758, "HideHelpButton", true);
                builder.AddComponentParameter(759, "HideBorder", true);
                builder.AddAttribute(760, "ChildContent", (RenderFragment)(spanBuilder =>
                {
                    spanBuilder.OpenElement(761, "span");
                    spanBuilder.AddAttribute(762, "class", "col-6 fg-zenterix-dunkelflieder");
                    spanBuilder.AddAttribute(763, CssScope);
                    // An unset scenario gives 0 through GetValueOrDefault, and that 0 is what
                    // GetValueFromPicklist receives.
                    spanBuilder.AddContent(764, GetValueFromPicklist(PickListWorkerServiceLifeScenario, UseCase.Expo_Worker_Service_Szenario.GetValueOrDefault()));
                    spanBuilder.CloseElement();
                }));
                builder.CloseComponent();
                builder.AddMarkupContent(765, "\n");
                // Targets ModalWorkerService, which must equal the Id given to the CustomModal
                // below. AddModalButton uses 766 to 772, so the modal starts at 773.
                AddModalButton(builder, 766, "btn btn-sm btn-outline-dark standardbutton fw-bold py-0 ms-2", "ModalWorkerService", "Expo_Conditions_SelectSzenario");
            }

            // The modal is rendered whenever Expo_Service is true, even when the button that opens
            // it is hidden. It stays in the DOM so the button can open it as soon as it appears.
            builder.OpenComponent<CustomModal>(773);
            builder.AddComponentParameter(774, "Id", "ModalWorkerService");
            builder.AddComponentParameter(775, "HeaderText", Loc.Localize("Expo_Conditions_ServiceLife_ModalHeader"));
            builder.AddAttribute(776, "ChildContent", (RenderFragment)(modalBuilder =>
            {
                OpenFieldsetWithLegend(modalBuilder, 777, "Expo_Conditions_Consumer_ServiceLife_Legend");
                modalBuilder.AddMarkupContent(783, "\n");
                // A pick here sets Expo_Worker_Service_Szenario and recalculates, and the
                // re-render updates the read-only span above.
                AddRadioGroup(modalBuilder, 784, "rgExpoWorkerServiceSzenario", "ExpoWorkerServiceSzenario",
                    UseCase.Expo_Worker_Service_Szenario,
                    value => UseCase.Expo_Worker_Service_Szenario = value,
                    () => UseCase.Expo_Worker_Service_Szenario,
                    PickListWorkerServiceLifeScenario);
                modalBuilder.CloseElement();
            }));
            builder.CloseComponent();
        }
        else
        {
            AddNotRelevantNote(builder, 798);
        }
        builder.CloseElement();
    }

    /// <summary>
    /// Waste box. Unlike the other boxes, its info text is shown whether or not Expo_Waste is set,
    /// and only the fields depend on the flag.
    /// </summary>
    private void BuildWorkerWaste(RenderTreeBuilder builder)
    {
        OpenConditionBox(builder, 803);
        AddSubHeader(builder, 807, "Expo_Conditions_WasteHeader");
        builder.AddMarkupContent(811, "\n");
        builder.OpenComponent<CustomInfoText>(812);
        builder.AddComponentParameter(813, "Text", Loc.Localize("Expo_Conditions_WasteHeaderInfo"));
        builder.AddComponentParameter(814, "Icon", "info");
        builder.AddComponentParameter(815, "AdditionalClass", "my-1");
        builder.CloseComponent();
        if (UseCase.Expo_Waste)
        {
            OpenFieldsetWithLegend(builder, 816, "Expo_Conditions_WasteHeader");
            builder.AddMarkupContent(822, "\n");
            AddConditionField(builder, 823, "Expo_Conditions_Waste_ClosedProcess", "Expo_Conditions_Waste_ClosedProcessHelp", "selectWorkerWasteClosedProcess", null,
                () => UseCase.Expo_Worker_Waste_ClosedProcess, value => UseCase.Expo_Worker_Waste_ClosedProcess = value, () => UseCase.Expo_Worker_Waste_ClosedProcess, PickListClosedProcess);
            builder.AddMarkupContent(844, "\n");
            AddConditionField(builder, 845, "Expo_Conditions_Waste_Manual", "Expo_Conditions_Waste_ManualHelp", "selectWorkerWasteManual", null,
                () => UseCase.Expo_Worker_Waste_Manual, value => UseCase.Expo_Worker_Waste_Manual = value, () => UseCase.Expo_Worker_Waste_Manual, PickListManualProcess);
            builder.AddMarkupContent(866, "\n");
            AddConditionField(builder, 867, "Expo_Conditions_Waste_Temperature", "Expo_Conditions_Waste_TemperatureHelp", "selectWorkerWasteTemperature", "selectWorkerWasteTemperatureHelp",
                () => UseCase.Expo_Worker_Waste_Temperature, value => UseCase.Expo_Worker_Waste_Temperature = value, () => UseCase.Expo_Worker_Waste_Temperature, PickListTemperature);
            builder.AddMarkupContent(889, "\n");
            // Mechanical stress for waste uses PickListMechanicalWaste, not the PickListMechanical
            // of the other boxes.
            AddConditionField(builder, 890, "Expo_Conditions_Waste_Mechanical", "Expo_Conditions_Waste_MechanicalHelp", "selectWorkerWasteMechanical", null,
                () => UseCase.Expo_Worker_Waste_Mechanical, value => UseCase.Expo_Worker_Waste_Mechanical = value, () => UseCase.Expo_Worker_Waste_Mechanical, PickListMechanicalWaste);
            builder.AddMarkupContent(911, "\n");
            AddConditionField(builder, 912, "Expo_Conditions_Waste_Dust", "Expo_Conditions_Waste_DustHelp", "selectWorkerWasteAerosol", null,
                () => UseCase.Expo_Worker_Waste_Aerosol, value => UseCase.Expo_Worker_Waste_Aerosol = value, () => UseCase.Expo_Worker_Waste_Aerosol, PickListAerosolDust);
            builder.CloseElement();
        }
        else
        {
            AddNotRelevantNote(builder, 933);
        }
        builder.CloseElement();
    }

    /// <summary>
    /// Consumer pane. It has a use box that depends on relevance and use flags, and a service-life
    /// box that is always present. Each box shows the chosen value read-only and a button that
    /// opens a modal with the choices.
    /// </summary>
    private void BuildConsumerPane(RenderTreeBuilder builder)
    {
        builder.OpenElement(938, "div");
        builder.AddAttribute(939, "class", "tab-pane fade");
        builder.AddAttribute(940, "id", "nav-profile");
        builder.AddAttribute(941, "role", "tabpanel");
        builder.AddAttribute(942, "tabindex", "0");
        builder.AddAttribute(943, "aria-labelledby", "nav-profile-tab");
        builder.AddAttribute(944, CssScope);
        builder.OpenElement(945, "div");
        builder.AddAttribute(946, "class", "p-1 rounded rounded-2 border border-1 border-secondary");
        builder.AddAttribute(947, "style", "min-height: 300px;");
        builder.AddAttribute(948, CssScope);

        // An Expo_Relevance_CommercialConsumer of 1 drops the use box. Any other value, 2
        // included, keeps it.
        if (UseCase.Expo_Relevance_CommercialConsumer != 1)
        {
            OpenConditionBox(builder, 949);
            builder.OpenElement(953, "span");
            builder.AddAttribute(954, "class", "ms-1 fw-bold fg-zenterix-dunkelblau");
            builder.AddAttribute(955, CssScope);
            builder.AddContent(956, Loc.Localize("Expo_Conditions_Consumer_Use_SubHeader"));
            builder.CloseElement();
            builder.AddMarkupContent(957, "  <br b-xtny8crdwa>");
            // Either use flag brings the scenario display, button and modal. Otherwise the box
            // holds only the not-relevant note.
            if (UseCase.Expo_UseIntegration || UseCase.Expo_Use)
            {
                builder.OpenComponent<CustomInputComponent>(958);
                builder.AddComponentParameter(959, "BootstrapWidthClass", "col-6");
                builder.AddComponentParameter(960, "LabelText", Loc.Localize("Expo_Conditions_Consumer_Use"));
                builder.AddComponentParameter(961, "HideHelpButton", true);
                builder.AddComponentParameter(962, "HideBorder", true);
                builder.AddComponentParameter(963, "InputName", "spanUserScenario");
                builder.AddAttribute(964, "ChildContent", (RenderFragment)(spanBuilder =>
                {
                    spanBuilder.OpenElement(965, "span");
                    spanBuilder.AddAttribute(966, "id", "spanUserScenario");
                    spanBuilder.AddAttribute(967, "class", "col-6 fg-zenterix-dunkelflieder");
                    spanBuilder.AddAttribute(968, CssScope);
                    spanBuilder.AddContent(969, GetValueFromPicklist(PickListConsumerUsageSubstance, UseCase.Expo_Consumer_UsageWithIntegration_Properties.GetValueOrDefault()));
                    spanBuilder.CloseElement();
                }));
                builder.CloseComponent();
                builder.AddMarkupContent(970, "\n");
                AddModalButton(builder, 971, "btn btn-sm btn-outline-dark standardbutton py-0", "ModalConsumerUsage", "Expo_Conditions_Consumer_Use_Button");
                builder.AddMarkupContent(978, "\n");
                builder.OpenComponent<CustomModal>(979);
                builder.AddComponentParameter(980, "Id", "ModalConsumerUsage");
                builder.AddComponentParameter(981, "HeaderText", Loc.Localize("Expo_Conditions_Consumer_Use_ModalHeader"));
                builder.AddComponentParameter(982, "MainText", Loc.Localize("Expo_Conditions_Consumer_Use_ModalText"));
                builder.AddAttribute(983, "ChildContent", (RenderFragment)(modalBuilder =>
                {
                    modalBuilder.OpenElement(984, "fieldset");
                    modalBuilder.AddAttribute(985, CssScope);
                    // The hidden legend here is fixed text in markup, not a localized key like the
                    // legends built by OpenFieldsetWithLegend.
                    modalBuilder.AddMarkupContent(986, "<legend class=\"visually-hidden\" b-xtny8crdwa>Auswahl eines Freisetzungs- und Kontaktszenarios</legend>\n");
                    AddRadioGroup(modalBuilder, 987, "rgExpoConsumerUsageSubstance", "ConsumerUsageSubstance",
                        UseCase.Expo_Consumer_UsageWithIntegration_Properties,
                        value => UseCase.Expo_Consumer_UsageWithIntegration_Properties = value,
                        () => UseCase.Expo_Consumer_UsageWithIntegration_Properties,
                        PickListConsumerUsageSubstance);
                    modalBuilder.CloseElement();
                }));
                builder.CloseComponent();
            }
            else
            {
                AddNotRelevantNote(builder, 1001);
            }
            // Closes the use box opened at 949 inside the relevance check, so the open and the
            // close always pair up.
            builder.CloseElement();
        }

        // The service-life box is rendered whatever the relevance value is. Only Expo_Service
        // decides between the fields and the not-relevant note.
        OpenConditionBox(builder, 1005);
        builder.OpenElement(1009, "span");
        builder.AddAttribute(1010, "class", "ms-1 fw-bold fg-zenterix-dunkelblau");
        builder.AddAttribute(1011, CssScope);
        builder.AddContent(1012, Loc.Localize("Expo_Conditions_Consumer_ServiceLife_SubHeader"));
        builder.CloseElement();
        builder.AddMarkupContent(1013, "  <br b-xtny8crdwa>");
        if (UseCase.Expo_Service)
        {
            builder.OpenComponent<CustomInputComponent>(1014);
            builder.AddComponentParameter(1015, "BootstrapWidthClass", "col-6");
            builder.AddComponentParameter(1016, "LabelText", Loc.Localize("Expo_Conditions_Consumer_ServiceLife"));
            builder.AddComponentParameter(1017, "HideHelpButton", true);
            builder.AddComponentParameter(1018, "HideBorder", true);
            builder.AddComponentParameter(1019, "InputName", "spanConditionsConsumerServicelife");
            builder.AddAttribute(1020, "ChildContent", (RenderFragment)(spanBuilder =>
            {
                spanBuilder.OpenElement(1021, "span");
                spanBuilder.AddAttribute(1022, "id", "spanConditionsConsumerServicelife");
                spanBuilder.AddAttribute(1023, "class", "col-6 fg-zenterix-dunkelflieder");
                spanBuilder.AddAttribute(1024, CssScope);
                spanBuilder.AddContent(1025, GetValueFromPicklist(PickListConsumerServiceLife, UseCase.Expo_Consumer_Service_Properties.GetValueOrDefault()));
                spanBuilder.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(1026, "\n");
            AddModalButton(builder, 1027, "btn btn-sm btn-outline-dark standardbutton py-0", "ModalConsumerProducts", "Expo_Conditions_Consumer_ServiceLife_Button");
            builder.AddMarkupContent(1034, "\n");
            builder.OpenComponent<CustomModal>(1035);
            builder.AddComponentParameter(1036, "Id", "ModalConsumerProducts");
            builder.AddComponentParameter(1037, "HeaderText", Loc.Localize("Expo_Conditions_Consumer_ServiceLife_ModalHeader"));
            builder.AddComponentParameter(1038, "MainText", Loc.Localize("Expo_Conditions_Consumer_ServiceLife_ModalText"));
            builder.AddAttribute(1039, "ChildContent", (RenderFragment)(modalBuilder =>
            {
                modalBuilder.OpenElement(1040, "fieldset");
                modalBuilder.AddAttribute(1041, CssScope);
                modalBuilder.AddMarkupContent(1042, "<legend class=\"visually-hidden\" b-xtny8crdwa>Auswahl eines Freisetzungs- und Kontaktszenarios</legend>\n");
                AddRadioGroup(modalBuilder, 1043, "rgUseOfProducts", "ConsumerServiceLife",
                    UseCase.Expo_Consumer_Service_Properties,
                    value => UseCase.Expo_Consumer_Service_Properties = value,
                    () => UseCase.Expo_Consumer_Service_Properties,
                    PickListConsumerServiceLife);
                modalBuilder.CloseElement();
            }));
            builder.CloseComponent();
        }
        else
        {
            AddNotRelevantNote(builder, 1057);
        }
        // Closes the service-life box. The next two closes end the bordered div and the tab pane.
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Environment pane. It shows a popup component and then six groups of exposure answers, each
    /// with an optional bold header over a fixed list of answer items.
    /// </summary>
    private void BuildEnvironmentPane(RenderTreeBuilder builder)
    {
        builder.OpenElement(1062, "div");
        builder.AddAttribute(1063, "class", "tab-pane fade");
        builder.AddAttribute(1064, "id", "nav-contact");
        builder.AddAttribute(1065, "role", "tabpanel");
        builder.AddAttribute(1066, "tabindex", "0");
        builder.AddAttribute(1067, "aria-labelledby", "nav-contact-tab");
        builder.AddAttribute(1068, CssScope);
        builder.OpenElement(1069, "div");
        builder.AddAttribute(1070, "class", "p-1 pb-3 d-flex flex-column rounded rounded-2 border border-1 border-secondary");
        builder.AddAttribute(1071, "style", "min-height: 300px;");
        builder.AddAttribute(1072, CssScope);
        builder.OpenElement(1073, "div");
        builder.AddAttribute(1074, "class", "col col-12");
        builder.AddAttribute(1075, CssScope);
        // The popup gets this page as Parent, the same way UseCaseLifeCycle does.
        builder.OpenComponent<UseCasePopupEnvironment>(1076);
        builder.AddComponentParameter(1077, "Parent", this);
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(1078, "\n");
        builder.OpenElement(1079, "div");
        builder.AddAttribute(1080, "class", "mt-2");
        builder.AddAttribute(1081, CssScope);

        // Each header appears only when its flag is set and, for most groups, a lead answer has a
        // value. The items below are rendered whatever the header does, so answers show even
        // without their header.
        if (UseCase.Expo_Formulation && UseCase.Expo_Env_1900_Professional.HasValue)
        {
            AddBoldHeader(builder, 1082, "span", "Expo_Conditions_Environment_HeaderFormulation");
        }
        // The header takes four sequences (1082 to 1085), so the items region starts at 1086. Each
        // group gets its own region so lists of different lengths do not clash.
        AddExpositionItems(builder, 1086,
            (UseCase.Expo_Env_1900_Professional, "Expo_Verwendung_1900"),
            (UseCase.Expo_Env_1910_Water, "Expo_Verwendung_1910"),
            (UseCase.Expo_Env_1920_Water, "Expo_Verwendung_1920"));

        if (UseCase.Expo_Use)
        {
            AddBoldHeader(builder, 1097, "div", "Expo_Conditions_Environment_HeaderUseWithoutIntegration");
        }
        AddExpositionItems(builder, 1101,
            (UseCase.Expo_Env_2000_Environment, "Expo_Verwendung_2000"),
            (UseCase.Expo_Env_2010_WasteWater, "Expo_Verwendung_2010"),
            (UseCase.Expo_Env_2011_ReleaseAir, "Expo_Verwendung_2011"),
            (UseCase.Expo_Env_2020_Environment, "Expo_Verwendung_2020"),
            (UseCase.Expo_Env_2030_ProfessionalUser, "Expo_Verwendung_2030"),
            (UseCase.Expo_Env_2040_Water, "Expo_Verwendung_2040"),
            (UseCase.Expo_Env_2050_ClosedProcess, "Expo_Verwendung_2050"),
            (UseCase.Expo_Env_2060_Water, "Expo_Verwendung_2060"),
            (UseCase.Expo_Env_2070_ClosedProcess, "Expo_Verwendung_2070"));

        // The integration header needs Expo_UseIntegration and a value for either 3010 or 3040.
        // The use-without-integration header above needs only Expo_Use.
        if (UseCase.Expo_UseIntegration && (UseCase.Expo_Env_3010_Inside.HasValue || UseCase.Expo_Env_3040_ProfessionalUser.HasValue))
        {
            AddBoldHeader(builder, 1136, "span", "Expo_Conditions_Environment_HeaderUseWithIntegration");
        }
        AddExpositionItems(builder, 1140,
            (UseCase.Expo_Env_3010_Inside, "Expo_Verwendung_3010"),
            (UseCase.Expo_Env_3020_Water, "Expo_Verwendung_3020"),
            (UseCase.Expo_Env_3025_WasteWater, "Expo_Verwendung_3025"),
            (UseCase.Expo_Env_3030_Environment, "Expo_Verwendung_3030"),
            (UseCase.Expo_Env_3040_ProfessionalUser, "Expo_Verwendung_3040"),
            (UseCase.Expo_Env_3050_Water, "Expo_Verwendung_3050"),
            (UseCase.Expo_Env_3060_ClosedProcess, "Expo_Verwendung_3060"),
            (UseCase.Expo_Env_3070_Temperature, "Expo_Verwendung_3070"),
            (UseCase.Expo_Env_3080_Water, "Expo_Verwendung_3080"),
            (UseCase.Expo_Env_3090_ClosedProcess, "Expo_Verwendung_3090"),
            (UseCase.Expo_Env_3100_Temperature, "Expo_Verwendung_3100"));

        if (UseCase.Expo_Processing && UseCase.Expo_Env_4002_ProfessionalUse.HasValue)
        {
            AddBoldHeader(builder, 1183, "span", "Expo_Conditions_Environment_Processing");
        }
        AddExpositionItems(builder, 1187,
            (UseCase.Expo_Env_4002_ProfessionalUse, "Expo_Verwendung_4002"),
            (UseCase.Expo_Env_4010_Water, "Expo_Verwendung_4010"),
            (UseCase.Expo_Env_4020_Temperature, "Expo_Verwendung_4020"),
            (UseCase.Expo_Env_4030_Water, "Expo_Verwendung_4030"),
            (UseCase.Expo_Env_4040_ClosedProcess, "Expo_Verwendung_4040"),
            (UseCase.Expo_Env_4050_DustTemperature, "Expo_Verwendung_4050"));

        // The service-life header depends on Expo_Service and 5002. The waste header below accepts
        // a value in either 6002 or 6020.
        if (UseCase.Expo_Service && UseCase.Expo_Env_5002_Environment.HasValue)
        {
            AddBoldHeader(builder, 1210, "span", "Expo_Conditions_Environment_ServiceLife");
        }
        AddExpositionItems(builder, 1214,
            (UseCase.Expo_Env_5002_Environment, "Expo_Verwendung_5002"),
            (UseCase.Expo_Env_5010_Interior, "Expo_Verwendung_5010"),
            (UseCase.Expo_Env_5020_Bound, "Expo_Verwendung_5020"),
            (UseCase.Expo_Env_5030_WaterIntensive, "Expo_Verwendung_5030"),
            (UseCase.Expo_Env_5040_WaterTemporarily, "Expo_Verwendung_5040"),
            (UseCase.Expo_Env_5050_Bound, "Expo_Verwendung_5050"),
            (UseCase.Expo_Env_5060_WaterIntensive, "Expo_Verwendung_5060"));

        if (UseCase.Expo_Waste && (UseCase.Expo_Env_6002_Reuse.HasValue || UseCase.Expo_Env_6020_Recycling.HasValue))
        {
            AddBoldHeader(builder, 1241, "span", "Expo_Conditions_Environment_Waste");
        }
        AddExpositionItems(builder, 1245,
            (UseCase.Expo_Env_6002_Reuse, "Expo_Verwendung_6002"),
            (UseCase.Expo_Env_6010_DangerousWaste, "Expo_Verwendung_6010"),
            (UseCase.Expo_Env_6020_Recycling, "Expo_Verwendung_6020"),
            (UseCase.Expo_Env_6030_DisposalChannel, "Expo_Verwendung_6030"),
            (UseCase.Expo_Env_6040_Paper, "Expo_Verwendung_6040"),
            (UseCase.Expo_Env_6050_GlasMetal, "Expo_Verwendung_6050"));

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Factors tab. It holds a frequency box with worker and consumer frequency selects shown
    /// according to Expo_Relevance_CommercialConsumer.
    /// </summary>
    private void BuildFactorsSection(RenderTreeBuilder builder)
    {
        builder.OpenElement(1269, "section");
        builder.AddAttribute(1270, "id", "sectionFactors");
        builder.AddAttribute(1271, "role", "tabpanel");
        builder.AddAttribute(1272, "tabindex", "0");
        builder.AddAttribute(1273, "aria-describedby", "nav-factors-tab");
        builder.AddAttribute(1274, "class", "tab-pane fade pt-2 px-2  rounded rounded-2 border border-1 border-secondary");
        builder.AddAttribute(1275, "style", "margin-top:-1px;");
        builder.AddAttribute(1276, "aria-labelledby", "headerFactors");
        builder.AddAttribute(1277, CssScope);
        builder.OpenElement(1278, "div");
        builder.AddAttribute(1279, "class", "col col-12 flex-fill d-flex flex-row p-1 ps-2 mx-0 rounded-1 bg-zenterix-dunkelgrau text-white");
        builder.AddAttribute(1280, CssScope);
        builder.OpenElement(1281, "h2");
        builder.AddAttribute(1282, "id", "headerFactors");
        builder.AddAttribute(1283, "class", "h6 mb-0 me-auto");
        builder.AddAttribute(1284, CssScope);
        builder.AddContent(1285, Loc.Localize("Expo_Factors_Header"));
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(1286, "\n\n");
        builder.OpenElement(1287, "div");
        builder.AddAttribute(1288, "class", "rounded rounded-2 mt-2 border border-2 border-light p-1 mb-2");
        builder.AddAttribute(1289, "style", "background-color: #CFCFCF;");
        builder.AddAttribute(1290, CssScope);
        builder.OpenElement(1291, "h2");
        builder.AddAttribute(1292, "class", "h6 ms-2");
        builder.AddAttribute(1293, CssScope);
        builder.AddContent(1294, Loc.Localize("Expo_Factors_SubHeader_Frequency"));
        builder.CloseElement();

        // The relevance value decides which frequency selects appear. A value of 2 shows only the
        // consumer select, 1 shows only the worker select, and any other value shows both.
        if (UseCase.Expo_Relevance_CommercialConsumer != 2)
        {
            AddFrequencyField(builder, 1295, "Expo_Factors_FrequencyWorker", "Expo_Factors_FrequencyWorkerHelp", "Expo_Factors_FrequencyWorkerInfo",
                "selectFrequencyWorker", "selectFrequencyWorkerHelp",
                () => UseCase.Expo_WorkerFrequencyOfUsage, value => UseCase.Expo_WorkerFrequencyOfUsage = value, () => UseCase.Expo_WorkerFrequencyOfUsage,
                PickListFrequencyWorker);
        }

        if (UseCase.Expo_Relevance_CommercialConsumer != 1)
        {
            AddFrequencyField(builder, 1319, "Expo_Factors_FrequencyConsumer", "Expo_Factors_FrequencyConsumerHelp", "Expo_Factors_FrequencyConsumerInfo",
                "selectFrequency", null,
                () => UseCase.Expo_ConsumerFrequencyOfUsage, value => UseCase.Expo_ConsumerFrequencyOfUsage = value, () => UseCase.Expo_ConsumerFrequencyOfUsage,
                PickListFrequency);
        }

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Builds one Bootstrap tab button inside its own region, so inner sequences restart at 0 and
    /// the caller spends one outer number. A non-null onClick adds a server click handler next to
    /// the client-side tab switching.
    /// </summary>
    private void AddTabButton(RenderTreeBuilder builder, int sequence, string cssClass, string id, string target, bool selected, string textKey, Func<Task>? onClick = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "class", cssClass);
        builder.AddAttribute(2, "id", id);
        builder.AddAttribute(3, "data-bs-toggle", "tab");
        builder.AddAttribute(4, "data-bs-target", "#" + target);
        builder.AddAttribute(5, "type", "button");
        builder.AddAttribute(6, "role", "tab");
        builder.AddAttribute(7, "aria-controls", target);
        // aria-selected must be the string true or false. Passing the bool would make Blazor drop
        // the attribute when it is false.
        builder.AddAttribute(8, "aria-selected", selected ? "true" : "false");
        // When onClick is null, sequence 9 is skipped. Skipping a sequence is allowed, since it
        // only has to increase inside the region.
        if (onClick != null)
        {
            builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        }
        builder.AddAttribute(10, CssScope);
        builder.AddContent(11, Loc.Localize(textKey));
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Emits a Bootstrap modal trigger button at sequences sequence to sequence+6 without a region.
    /// Callers must leave seven numbers, as 971 and then 978 for the next content.
    /// </summary>
    private void AddModalButton(RenderTreeBuilder builder, int sequence, string cssClass, string modalId, string textKey)
    {
        builder.OpenElement(sequence, "button");
        builder.AddAttribute(sequence + 1, "type", "button");
        builder.AddAttribute(sequence + 2, "class", cssClass);
        builder.AddAttribute(sequence + 3, "data-bs-toggle", "modal");
        builder.AddAttribute(sequence + 4, "data-bs-target", "#" + modalId);
        builder.AddAttribute(sequence + 5, CssScope);
        builder.AddContent(sequence + 6, Loc.Localize(textKey));
        builder.CloseElement();
    }

    /// <summary>
    /// Opens a styled box div at sequences sequence to sequence+3 and leaves it open. The caller
    /// adds the content and must close it with a matching CloseElement. For example, 949 here means
    /// the next number is 953.
    /// </summary>
    private static void OpenConditionBox(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenElement(sequence, "div");
        builder.AddAttribute(sequence + 1, "class", "rounded rounded-2 mt-2 border border-2 border-light p-1 mb-2");
        builder.AddAttribute(sequence + 2, "style", "background-color: #FAFAFA;");
        builder.AddAttribute(sequence + 3, CssScope);
    }

    /// <summary>
    /// Bold subheader paragraph at sequence to sequence+3. AddBoldHeader below uses the same
    /// four-number layout but lets the caller choose the element name.
    /// </summary>
    private void AddSubHeader(RenderTreeBuilder builder, int sequence, string textKey)
    {
        builder.OpenElement(sequence, "p");
        builder.AddAttribute(sequence + 1, "class", " p-0 m-0 ms-1 fw-bold fg-zenterix-dunkelblau");
        builder.AddAttribute(sequence + 2, CssScope);
        builder.AddContent(sequence + 3, Loc.Localize(textKey));
        builder.CloseElement();
    }

    private void AddBoldHeader(RenderTreeBuilder builder, int sequence, string elementName, string textKey)
    {
        builder.OpenElement(sequence, elementName);
        builder.AddAttribute(sequence + 1, "class", "fw-bold");
        builder.AddAttribute(sequence + 2, CssScope);
        builder.AddContent(sequence + 3, Loc.Localize(textKey));
        builder.CloseElement();
    }

    /// <summary>
    /// Opens a fieldset, adds a complete hidden legend and leaves the fieldset open, using six
    /// numbers, so callers continue at sequence+6 (343 leads to 349). The caller must close the
    /// fieldset.
    /// </summary>
    private void OpenFieldsetWithLegend(RenderTreeBuilder builder, int sequence, string legendKey)
    {
        builder.OpenElement(sequence, "fieldset");
        builder.AddAttribute(sequence + 1, CssScope);
        builder.OpenElement(sequence + 2, "legend");
        builder.AddAttribute(sequence + 3, "class", "visually-hidden");
        builder.AddAttribute(sequence + 4, CssScope);
        builder.AddContent(sequence + 5, Loc.Localize(legendKey));
        builder.CloseElement();
    }

    /// <summary>
    /// Not-relevant paragraph at sequence to sequence+3, the fallback for every box whose flag is
    /// off.
    /// </summary>
    private void AddNotRelevantNote(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenElement(sequence, "p");
        builder.AddAttribute(sequence + 1, "class", "fg-zenterix-dunkelfuchsia m-0");
        builder.AddAttribute(sequence + 2, CssScope);
        builder.AddContent(sequence + 3, Loc.Localize("Expo_Conditions_NotRelevant"));
        builder.CloseElement();
    }

    /// <summary>
    /// Labelled picklist select inside a region, so its inner sequences are fixed. getValue is
    /// called inside the child fragment, so each render reads the live property value rather than
    /// one captured when the field was first built.
    /// </summary>
    private void AddConditionField(RenderTreeBuilder builder, int sequence, string labelKey, string helpKey, string inputName, string? labelHelpId,
        Func<int?> getValue, Action<int?> setValue, Expression<Func<int?>> valueExpression, IEnumerable<PicklistViewModel> picklist,
        string selectClass = SelectClass)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<CustomInputComponent>(0);
        builder.AddComponentParameter(1, "BootstrapWidthClass", "col-6");
        builder.AddComponentParameter(2, "HelpText", Loc.LocalizeHtml(helpKey));
        builder.AddComponentParameter(3, "LabelText", Loc.Localize(labelKey));
        // Without a labelHelpId, LabelHelpId is left out and CustomInputComponent keeps its own
        // default for that parameter.
        if (labelHelpId != null)
        {
            builder.AddComponentParameter(4, "LabelHelpId", labelHelpId);
        }
        builder.AddComponentParameter(5, "HideHelpButton", false);
        builder.AddComponentParameter(6, "HideBorder", true);
        builder.AddComponentParameter(7, "InputName", inputName);
        // Passes false as skipMissingList, so these condition fields must receive a non-null
        // picklist.
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(inputBuilder =>
            AddPicklistSelect(inputBuilder, 9, inputName, selectClass, getValue(), setValue, valueExpression, picklist, false)));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Like AddConditionField but wider, with the border left at its default and an italic info
    /// line under the select. Its picklist may be null, and a null picklist renders an empty
    /// select.
    /// </summary>
    private void AddFrequencyField(RenderTreeBuilder builder, int sequence, string labelKey, string helpKey, string infoKey, string inputName, string? labelHelpId,
        Func<int?> getValue, Action<int?> setValue, Expression<Func<int?>> valueExpression, IEnumerable<PicklistViewModel>? picklist)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<CustomInputComponent>(0);
        builder.AddComponentParameter(1, "BootstrapWidthClass", "col-7");
        builder.AddComponentParameter(2, "LabelText", Loc.Localize(labelKey));
        builder.AddComponentParameter(3, "HelpText", Loc.LocalizeHtml(helpKey));
        if (labelHelpId != null)
        {
            builder.AddComponentParameter(4, "LabelHelpId", labelHelpId);
        }
        builder.AddComponentParameter(5, "HideHelpButton", false);
        builder.AddComponentParameter(6, "InputName", inputName);
        // The select and the info paragraph share one ChildContent, so the info text sits inside
        // the labelled input area.
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(inputBuilder =>
        {
            AddPicklistSelect(inputBuilder, 8, inputName, SelectClass, getValue(), setValue, valueExpression, picklist, true);
            inputBuilder.AddMarkupContent(9, "\n");
            inputBuilder.OpenElement(10, "p");
            inputBuilder.AddAttribute(11, "class", "m-0 mt-1 p-0 fst-italic small");
            inputBuilder.AddAttribute(12, CssScope);
            inputBuilder.AddContent(13, Loc.Localize(infoKey));
            inputBuilder.CloseElement();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Builds an InputSelect over int? inside a region. Options are sorted by Order_, take the item
    /// Id as value and show the localized IdLocalize text. With skipMissingList true, a null
    /// picklist gives a select with no options; with false, the list must not be null.
    /// </summary>
    private void AddPicklistSelect(RenderTreeBuilder builder, int sequence, string inputName, string cssClass, int? value,
        Action<int?> setValue, Expression<Func<int?>> valueExpression, IEnumerable<PicklistViewModel>? picklist, bool skipMissingList)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<InputSelect<int?>>(0);
        builder.AddComponentParameter(1, "id", inputName);
        builder.AddComponentParameter(2, "class", cssClass);
        builder.AddComponentParameter(3, "Value", value);
        // Changes go through the recalculating callback, so every select built here sets its
        // property and then awaits CalculateFactors.
        builder.AddComponentParameter(4, "ValueChanged", CreateRecalculatingCallback(setValue));
        builder.AddComponentParameter(5, "ValueExpression", valueExpression);
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(optionsBuilder =>
        {
            // Returning early leaves the select with no option children.
            if (skipMissingList && picklist == null)
            {
                return;
            }
            if (!skipMissingList)
            {
                optionsBuilder.AddMarkupContent(7, "\n{\n");
            }
            // Every option uses sequence 8, as loops in a render tree do. Blazor then matches
            // options by position within this loop on each render.
            foreach (var item in picklist!.OrderBy(x => x.Order_))
            {
                optionsBuilder.OpenElement(8, "option");
                optionsBuilder.AddAttribute(9, "value", item.Id);
                optionsBuilder.AddAttribute(10, CssScope);
                optionsBuilder.AddContent(11, Loc.Localize(item.IdLocalize));
                optionsBuilder.CloseElement();
            }
            if (!skipMissingList)
            {
                optionsBuilder.AddMarkupContent(12, "}\n");
            }
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Builds a radio group bound to an int? value, with one CustomInputRadioItem per picklist
    /// entry in the list's own order, unsorted, unlike the select. Changes go through the same
    /// set-then-recalculate callback.
    /// </summary>
    private void AddRadioGroup(RenderTreeBuilder builder, int sequence, string groupName, string itemIdPrefix, int? value,
        Action<int?> setValue, Expression<Func<int?>> valueExpression, IEnumerable<PicklistViewModel> picklist)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<InputRadioGroup<int?>>(0);
        builder.AddComponentParameter(1, "Name", groupName);
        builder.AddComponentParameter(2, "Value", value);
        builder.AddComponentParameter(3, "ValueChanged", CreateRecalculatingCallback(setValue));
        builder.AddComponentParameter(4, "ValueExpression", valueExpression);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(groupBuilder =>
        {
            groupBuilder.OpenElement(6, "div");
            groupBuilder.AddAttribute(7, "class", "mt-1 d-flex flex-column align-items-start justify-content-start");
            groupBuilder.AddAttribute(8, CssScope);
            foreach (var item in picklist)
            {
                groupBuilder.OpenComponent<CustomInputRadioItem>(9);
                // Each radio id is the prefix followed by the item Id. For example, an Id of 3
                // with prefix ConsumerServiceLife gives ConsumerServiceLife3, so prefixes must
                // differ between groups on the page.
                groupBuilder.AddComponentParameter(10, "Id", itemIdPrefix + item.Id.ToString());
                // The Id is cast to int? so the item value has the same type as the group's int?
                // value.
                groupBuilder.AddComponentParameter(11, "RadioItemValue", (int?)item.Id);
                groupBuilder.AddComponentParameter(12, "RadioItemText", Loc.Localize(item.IdLocalize));
                groupBuilder.AddComponentParameter(13, "RadioItemName", groupName);
                groupBuilder.CloseComponent();
            }
            groupBuilder.CloseElement();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Renders one SubstanceExpositionListItem per answer and question pair, in order, inside one
    /// region. Each nullable answer is passed on as it is, null included. An empty list renders
    /// nothing.
    /// </summary>
    private static void AddExpositionItems(RenderTreeBuilder builder, int sequence, params (bool? Answer, string Question)[] items)
    {
        builder.OpenRegion(sequence);
        for (var i = 0; i < items.Length; i++)
        {
            // A newline goes between items but not before the first, so three items get two
            // separators.
            if (i > 0)
            {
                builder.AddMarkupContent(0, "\n");
            }
            builder.OpenComponent<SubstanceExpositionListItem>(1);
            builder.AddComponentParameter(2, "Answer", items[i].Answer);
            builder.AddComponentParameter(3, "Question", items[i].Question);
            builder.CloseComponent();
        }
        builder.CloseRegion();
    }

    /// <summary>
    /// Wraps a property setter in an EventCallback that writes the new value first and then awaits
    /// CalculateFactors, so the calculation sees the updated UseCase. With this as receiver, the
    /// page re-renders once the calculation completes.
    /// </summary>
    private EventCallback<int?> CreateRecalculatingCallback(Action<int?> setValue)
    {
        return EventCallback.Factory.Create<int?>(this, async (int? newValue) =>
        {
            setValue(newValue);
            await CalculateFactors();
        });
    }
}
