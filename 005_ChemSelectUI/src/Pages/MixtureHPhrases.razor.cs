/*
 * Shows and edits the H-phrase assignments of one mixture, chosen by the optional Id route
 * segment, through a hand-written render tree. OnInitializedAsync loads the mixture, wraps it in
 * an EditContext and builds the tickable list HPhrasesList. It then sets three flags that decide
 * which per-series buttons appear. Every edit changes Mixture.Mixture_HPhrases in place and then
 * calls Save, which sends the whole mixture to the data service. Assignments arrive in three ways:
 * words typed into the search box, ticks in a modal list, and bulk buttons. The edit methods
 * insert a few fixed ids per series ("-1"/"-2"/"-3", "1"/"2"/"3", "10"/"20"/"30") and remove them
 * again when a regular entry of that series is added.
 */
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using ChemSelectUI.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace ChemSelectUI.Pages
{
    /// <summary>
    /// The optional segment binds to Id. Without it OnInitializedAsync loads nothing, so Mixture
    /// stays null and the page keeps showing the loading text.
    /// </summary>
    [Route("/mixture/hphrases/{Id?}")]


    public class MixtureHPhrases : ComponentBase
    {
        /// <summary>
        /// Used only to call the browser's confirm dialog before the bulk replacements in
        /// NotClassified and NoInformation.
        /// </summary>
        [Inject] private IJSRuntime JsRuntime { get; set; }
        /// <summary>
        /// Supplies EvaluationColorClass, which maps a risk value to a CSS class, and the static
        /// IsTypedCode matcher used by the search.
        /// </summary>
        [Inject] private SubstanceEvaluation SubsEvaluation { get; set; }
        [Inject] NavigationManager Nav { get; set; }
        /// <summary>
        /// Source of the mixture (mixtureById), the full H-phrase index (hPhraseIndex) and the
        /// persistence call (mixtureUpdate).
        /// </summary>
        [Inject] private IDataService Data { get; set; }
        [Inject] private LocService Loc { get; set; }
        [Parameter] public string Id { get; set; }
        /// <summary>
        /// Null until OnInitializedAsync succeeds; BuildRenderTree uses that null to choose between
        /// the loading or error output and the form. All edit methods assume it is set.
        /// </summary>
        public MixtureViewModel Mixture { get; set; }
        /// <summary>
        /// Filled from the exception text when loading or saving fails. It is rendered only in the
        /// banner shown while Mixture is null.
        /// </summary>
        private string ErrorMessage = string.Empty;
        private string InputSearch { get; set; } = string.Empty;
        /// <summary>
        /// Text rendered both visually and for screen readers when non-empty. It holds unrecognised
        /// search words or error text, and GetHPhrasesFiltered overwrites it on each successful
        /// search, so a clean search clears it.
        /// </summary>
        private string Message { get; set; } = string.Empty;  
        /// <summary>
        /// Announced through the role="status" region after a bulk action completes. It is never
        /// shown visibly.
        /// </summary>
        private string HiddenMessage { get; set; } = string.Empty;

        /// <summary>
        /// Built from Mixture in OnInitializedAsync. Save reads its validation messages, so Save
        /// must not run before loading has created it.
        /// </summary>
        private new EditContext? EditContext;
        private bool Error;
        /// <summary>
        /// True while mixtureUpdate is being awaited. A second Save arriving in that window only
        /// sets SavePending instead of starting a parallel update.
        /// </summary>
        private bool Busy;
        /// <summary>
        /// Set by a Save call that found Busy true. The running Save then repeats once; several
        /// such calls during one update collapse into a single repeat.
        /// </summary>
        private bool SavePending;
        /// <summary>
        /// Toggled by the info button to show or hide the help paragraph under the search box.
        /// </summary>
        private bool ShowInputHelp;

        private int HPhraseSelected { get; set; }
        /// <summary>
        /// Set when the modal list is opened, closed or applied.
        /// </summary>
        private bool ShowSelectionList { get; set; }
        /// <summary>
        /// All index entries except id "-11", each with IsSelected matching the mixture's
        /// assignments, and ordered with ticked entries first. UpdateHPhrasesList rebuilds it; the
        /// modal's checkboxes write into it directly.
        /// </summary>
        private List<HPhraseViewModel>? HPhrasesList;
        /// <summary>
        /// Nullable, but compared with == false, so a per-series button renders only for a definite
        /// false. InitializeUI sets these flags; they start false, so all three buttons show until
        /// a mixture with entries is loaded.
        /// </summary>
        private bool? HPhrases200AlreadyIdentified = false;
        private bool? HPhrases300AlreadyIdentified = false;
        private bool? HPhrases400AlreadyIdentified = false;

        /// <summary>
        /// The page title is emitted in every state. Below it comes a loading note when Mixture is
        /// null and no error occurred, the error banner when loading failed, or otherwise the edit
        /// form.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddComponentParameter(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, Loc.Localize("MD_HPhrases_PageTitle"))));
            builder.CloseComponent();
            if (Mixture is null)
            {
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
            }
            else
            {
                builder.OpenComponent<EditForm>(4);
                builder.AddComponentParameter(5, "EditContext", EditContext);
                builder.AddComponentParameter(6, "style", "flex-basis:100%;");
                // The form content ignores the EditContext argument and hands over
                // BuildFormContent as the fragment. The method group converts to RenderFragment
                // because it takes a single RenderTreeBuilder.
                builder.AddComponentParameter(7, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Builds the whole form. This includes the header with navigation arrows, the live
        /// regions, the bulk buttons, the search input, the modal checkbox list, and one group per
        /// series (2, 3, 4) listing the assigned entries. Each button routes to one of the edit
        /// methods below, all of which end in Save.
        /// </summary>
        private void BuildFormContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataAnnotationsValidator>(8);
            builder.CloseComponent();
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "container-fluid m-0 pe-1 ps-0");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "row m-0 p-0");
            builder.OpenComponent<MixtureSidebar>(16);
            builder.AddComponentParameter(17, "MixtureID", Mixture?.Id.ToString());
            builder.CloseComponent();
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "maincontent col col-12  col-sm-10");
            builder.OpenComponent<ValidationSummary>(22);
            builder.AddComponentParameter(23, "class", "mb-0");
            builder.CloseComponent();
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "container-fluid row col col-12 px-0 ms-1 mt-1");
            builder.AddAttribute(27, "style", "font-size:0.9em;");
            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "row m-0 p-0");

            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "row col-12 d-flex align-items-center mx-0 py-0 rounded bg-zenterix-dunkelblau");
            builder.AddAttribute(34, "style", "color:#303030;");
            builder.OpenElement(36, "h1");
            builder.AddAttribute(37, "id", "h1HPhrases");
            builder.AddAttribute(38, "tabindex", "-1");
            builder.AddAttribute(39, "class", "h5 mt-1 me-auto ps-2 col col-9 text-white");
            // The visible heading is the mixture name. The visually hidden span adds the section
            // name for screen readers.
            builder.AddContent(41, Mixture?.MixtureName);
            builder.OpenElement(43, "span");
            builder.AddAttribute(44, "class", "visually-hidden");
            builder.AddContent(46, Loc.Localize("SD_Sidebar_HPhrase"));
            builder.CloseElement();
            builder.CloseElement();
            // Previous and next arrows link to the composition and priority-list pages of the same
            // mixture Id.
            builder.OpenComponent<NavArrow>(48);
            builder.AddComponentParameter(49, "id", "LinkPreviousPage");
            builder.AddComponentParameter(50, "NavigationPath", $" /mixture/composition/{Mixture.Id}");
            builder.AddComponentParameter(51, "TitleString", Loc.Localize("ArrowTitlePrevious"));
            builder.AddComponentParameter(52, "Oi_Icon", "oi-arrow-left");
            builder.CloseComponent();
            builder.OpenComponent<NavArrow>(54);
            builder.AddComponentParameter(55, "id", "LinkNextPage");
            builder.AddComponentParameter(56, "NavigationPath", $" /mixture/prioritylists/{Mixture.Id}");
            builder.AddComponentParameter(57, "TitleString", Loc.Localize("ArrowTitleNext"));
            builder.AddComponentParameter(58, "Oi_Icon", "oi-arrow-right");
            builder.CloseComponent();
            builder.CloseElement();

            // The message is emitted twice. It appears once as a hidden role="alert" paragraph
            // that screen readers announce, and once as an aria-hidden visible info text, so
            // assistive technology reads it only once.
            if (Message.Length > 0)
            {
                builder.OpenElement(59, "p");
                builder.AddAttribute(60, "class", "visually-hidden");
                builder.AddAttribute(61, "role", "alert");
                builder.AddContent(63, Message);
                builder.CloseElement();
                builder.OpenElement(65, "span");
                builder.AddAttribute(66, "aria-hidden", "true");
                builder.OpenComponent<CustomInfoText>(68);
                builder.AddComponentParameter(69, "AdditionalClass", "mt-1");
                builder.AddComponentParameter(70, "Text", Message);
                builder.AddComponentParameter(71, "Icon", "warning");
                builder.AddComponentParameter(72, "Color", "fg-zenterix-dunkelflieder");
                builder.CloseComponent();
                builder.CloseElement();
            }
            // This live region is always present, even when empty. Screen readers then announce
            // changes to HiddenMessage rather than the insertion of a new element.
            builder.OpenElement(73, "div");
            builder.AddAttribute(74, "role", "status");
            builder.AddAttribute(75, "class", "visually-hidden");
            builder.AddContent(77, HiddenMessage);
            builder.CloseElement();

            builder.OpenElement(79, "div");
            builder.AddAttribute(80, "class", "col col-12 p-1 ps-2 mx-0 my-2 rounded-1 bg-zenterix-dunkelgrau text-white");
            builder.OpenElement(82, "h2");
            builder.AddAttribute(83, "class", "h6 mb-0");
            builder.AddContent(85, Loc.Localize("SD_HPhraseClassification"));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(87, "section");
            builder.AddAttribute(88, "class", "m-0 p-0");
            builder.AddAttribute(89, "aria-label", Loc.Localize("SD_HPhraseSectionInput"));
            builder.OpenElement(91, "div");
            builder.AddAttribute(92, "class", "mb-0 ms-0 p-1  row  col col-12 rounded bg-zenterix-hellgrau mb-1");
            // A hidden submit button that cannot be focused. As the form's first submit button, it
            // is the one that an implicit form submission, such as Enter in a text field,
            // activates.
            builder.AddMarkupContent(94, "<button id=\"btnOhneFunktion\" type=\"submit\" aria-hidden=\"true\" class=\"visually-hidden\" tabindex=\"-1\">Ich ziehe nur den Standard-Event auf mich!</button>");
            builder.OpenElement(95, "div");
            builder.AddAttribute(96, "class", "d-flex flex-row justify-content-end mb-1");
            builder.OpenElement(98, "button");
            builder.AddAttribute(99, "id", "ButtonNoInformation");
            builder.AddAttribute(100, "type", "button");
            builder.AddAttribute(101, "class", "btn btn-sm btn-outline-dark standardbutton col-3  me-1  py-0");
            // Asks for confirmation, then replaces all assignments with ids "10", "20" and "30".
            builder.AddAttribute(102, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => NoInformation()));
            builder.AddContent(104, Loc.Localize("SD_HPhraseButtonNoInformation"));
            builder.CloseElement();
            builder.OpenElement(106, "button");
            builder.AddAttribute(107, "id", "ButtonNoClassification");
            builder.AddAttribute(108, "type", "button");
            builder.AddAttribute(109, "class", "btn btn-sm btn-outline-success btn_outline_success_additional standardbutton col-sm-3  me-1 py-0");
            // Replaces all assignments with ids "1", "2" and "3"; it asks for confirmation only
            // when regular entries would be lost.
            builder.AddAttribute(110, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => NotClassified()));
            builder.AddAttribute(111, "title", Loc.Localize("MD_HPhraseButtonNoHazardsTitle"));
            builder.AddContent(113, Loc.Localize("SD_HPhraseButtonNoHazards"));
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(115, "div");
            builder.AddAttribute(116, "class", "d-flex flex-row justify-content-end");
            // Each per-series button is hidden once the loaded mixture holds a non-default entry
            // of that series, as computed by InitializeUI.
            if (HPhrases200AlreadyIdentified == false)
            {
                builder.OpenElement(118, "button");
                builder.AddAttribute(119, "id", "ButtonNoClassificationPhysChem");
                builder.AddAttribute(120, "type", "button");
                builder.AddAttribute(121, "class", "btn btn-sm btn-outline-success btn_outline_success_additional standardbutton col-sm-3  me-1 py-0");
                builder.AddAttribute(122, "title", Loc.Localize("SD_HPhraseButtonNotEnvToxTitle"));
                // The argument is the exact Serie value; NotClassifiedCertainRange both removes
                // entries by it and maps it to the id to insert.
                builder.AddAttribute(123, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => NotClassifiedCertainRange("200")));
                builder.AddContent(125, Loc.Localize("SD_HPhraseButtonNotPC"));
                builder.CloseElement();
            }
            if (HPhrases300AlreadyIdentified == false)
            {
                builder.OpenElement(126, "button");
                builder.AddAttribute(127, "id", "ButtonNoClassificatioHuman");
                builder.AddAttribute(128, "type", "button");
                builder.AddAttribute(129, "class", "btn btn-sm btn-outline-success btn_outline_success_additional standardbutton col-sm-3  me-1 py-0");
                builder.AddAttribute(130, "title", Loc.Localize("SD_HPhraseButtonNotHumantoxTitle"));
                builder.AddAttribute(131, "aria-label", Loc.Localize("SD_HPhraseButtonNotHumantoxTitle"));
                builder.AddAttribute(132, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => NotClassifiedCertainRange("300")));
                builder.AddContent(134, Loc.Localize("SD_HPhraseButtonNotHumantox"));
                builder.CloseElement();
            }
            if (HPhrases400AlreadyIdentified == false)
            {
                builder.OpenElement(135, "button");
                builder.AddAttribute(136, "id", "ButtonNoClassificationEnvironment");
                builder.AddAttribute(137, "type", "button");
                builder.AddAttribute(138, "class", "btn btn-sm btn-outline-success btn_outline_success_additional standardbutton col-sm-3  me-1 py-0");
                builder.AddAttribute(139, "title", Loc.Localize("SD_HPhraseButtonNotEnvToxTitle"));
                builder.AddAttribute(140, "aria-label", Loc.Localize("SD_HPhraseButtonNotEnvToxTitle"));
                builder.AddAttribute(141, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => NotClassifiedCertainRange("400")));
                builder.AddContent(143, Loc.Localize("SD_HPhraseButtonNotEnvTox"));
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(145, "div");
            builder.AddAttribute(146, "class", "mb-0 ms-0 p-1  row  col col-12 rounded bg-zenterix-hellgrau");
            builder.OpenElement(148, "label");
            builder.AddAttribute(149, "id", "labelInputSearch");
            builder.AddAttribute(150, "class", "col-form-label col-form-label-sm col col-4  m-0");
            builder.AddAttribute(151, "for", "inputSearch");
            builder.AddContent(153, Loc.Localize("SD_HPhraseAddHStatement"));
            builder.CloseElement();
            builder.OpenElement(155, "div");
            builder.AddAttribute(156, "class", "col col-5 col-sm-5 ms-0 px-0");
            builder.OpenComponent<InputText>(158);
            builder.AddComponentParameter(159, "id", "inputSearch");
            builder.AddComponentParameter(160, "autocomplete", "off");
            builder.AddComponentParameter(161, "class", "form-control form-control-sm mx-0 py-0 border border-2 border-secondary");
            builder.AddComponentParameter(162, "placeholder", Loc.Localize("SD_HPhraseAddHStatementWatermark"));
            builder.AddComponentParameter(163, "title", Loc.Localize("SD_HPhraseAddHStatementMouseOver"));
            // Pressing Enter in the box runs the search just like the button next to it.
            builder.AddComponentParameter(164, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleKeyDownInputSearch));
            builder.AddComponentParameter(165, "Value", InputSearch);
            builder.AddComponentParameter(166, "ValueChanged", EventCallback.Factory.Create<string>(this, value => InputSearch = value));
            // ValueExpression lets InputText and the validation system identify the bound field,
            // which is InputSearch.
            builder.AddComponentParameter(167, "ValueExpression", (Expression<Func<string>>)(() => InputSearch));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(169, "button");
            builder.AddAttribute(170, "type", "button");
            // Only flips the flag; aria-expanded and the conditional paragraph below follow from
            // it on the next render.
            builder.AddAttribute(171, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowInputHelp = !ShowInputHelp));
            builder.AddAttribute(172, "aria-expanded", ShowInputHelp ? "true" : "false");
            builder.AddAttribute(173, "aria-controls", "HPhraseAddHStatementHelp");
            builder.AddAttribute(174, "aria-describedby", "HPhraseAddHStatementHelp");
            builder.AddAttribute(175, "class", "btn btn-sm col col-1 col-sm-1 lh-1 oi oi-info mb-1 fg-zenterix-fuchsia");
            builder.AddAttribute(176, "style", "width:24px;height:28px;font-size:0.9em;");
            builder.AddAttribute(177, "title", Loc.Localize("ShowHideHelp"));
            builder.AddAttribute(178, "aria-label", Loc.Localize("ShowHideHelp"));
            builder.CloseElement();
            builder.OpenElement(181, "button");
            builder.AddAttribute(182, "type", "button");
            builder.AddAttribute(183, "class", "btn btn-sm btn-outline-danger btn_outline_danger_additional standardbutton col-2 ms-auto me-1 mt-1 mt-sm-0 py-0");
            builder.AddAttribute(184, "style", "height:26px;");
            // Despite its caption, this button starts the search that parses InputSearch and adds
            // the recognised entries.
            builder.AddAttribute(185, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SearchHPhrase()));
            builder.AddContent(187, Loc.Localize("SD_HPhraseButtonSave"));
            builder.CloseElement();
            if (ShowInputHelp)
            {
                builder.OpenElement(188, "p");
                builder.AddAttribute(189, "id", "HPhraseAddHStatementHelp");
                builder.AddAttribute(190, "class", "m-0 p-0 px-2");
                builder.AddAttribute(191, "style", "color:#203030;");
                builder.AddContent(193, Loc.Localize("SD_HPhraseAddHStatementHelp"));
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.OpenElement(195, "div");
            builder.AddAttribute(196, "class", "mb-1 ms-0 p-1  row  col col-12 rounded bg-zenterix-hellgrau mt-1");
            builder.OpenElement(198, "p");
            builder.AddAttribute(199, "class", "col-form-label col-form-label-sm col col-4 m-0");
            builder.AddContent(201, Loc.Localize("SD_HPhraseOptionList"));
            builder.CloseElement();
            builder.OpenElement(203, "button");
            builder.AddAttribute(204, "id", "ButtonShowList");
            builder.AddAttribute(205, "type", "button");
            // Bootstrap's data attributes open the modal in the browser. The onclick only records
            // the state in ShowSelectionList and does not control visibility.
            builder.AddAttribute(206, "data-bs-toggle", "modal");
            builder.AddAttribute(207, "data-bs-target", "#ModalListHstatements");
            builder.AddAttribute(208, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowHideSelectionList(true)));
            builder.AddAttribute(209, "style", "height:26px;");
            builder.AddAttribute(210, "class", "btn btn-sm btn-outline-dark standardbutton col-3 float-start me-1 py-0");
            builder.AddContent(212, Loc.Localize("SD_HPhraseButtonSelect"));
            builder.CloseElement();
            builder.OpenElement(214, "div");
            builder.AddAttribute(215, "class", "modal fade");
            builder.AddAttribute(216, "id", "ModalListHstatements");
            builder.AddAttribute(217, "tabindex", "-1");
            builder.AddAttribute(218, "data-bs-backdrop", "static");
            builder.AddAttribute(219, "aria-hidden", "true");
            builder.AddAttribute(220, "aria-labelledby", "ModalHeader");
            builder.OpenElement(222, "div");
            builder.AddAttribute(223, "class", "modal-dialog modal-dialog-centered modal-xl");
            builder.OpenElement(225, "div");
            builder.AddAttribute(226, "class", "modal-content bg-white");
            builder.OpenElement(228, "div");
            builder.AddAttribute(229, "class", "modal-header py-1");
            builder.OpenElement(231, "h1");
            builder.AddAttribute(232, "class", "modal-title h5 p-0 m-0");
            builder.AddAttribute(233, "id", "ModalHeader");
            builder.AddContent(235, Loc.Localize("SD_HPhraseModalListHeader"));
            builder.CloseElement();
            builder.OpenElement(237, "button");
            builder.AddAttribute(238, "type", "button");
            builder.AddAttribute(239, "class", "btn-close");
            builder.AddAttribute(240, "data-bs-dismiss", "modal");
            builder.AddAttribute(241, "aria-label", Loc.Localize("Schliessen"));
            // Closing the dialog without applying rebuilds HPhrasesList from the mixture's saved
            // assignments.
            builder.AddAttribute(242, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CancelSelectionFromList()));
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(245, "div");
            builder.AddAttribute(246, "class", "modal-body pt-0 pb-0");
            builder.OpenElement(248, "div");
            builder.AddAttribute(249, "class", "col col-12 mt-1 fg-zenterix-dunkelgrau");
            builder.AddAttribute(250, "style", "height:500px; overflow-y:scroll; font-size:13px; background-color:#FBFBFB;");
            builder.OpenElement(252, "fieldset");
            builder.OpenElement(254, "legend");
            builder.AddAttribute(255, "class", "visually-hidden");
            builder.AddContent(257, Loc.Localize("SD_HPhrase_LegendSelectHStatements"));
            builder.CloseElement();
            builder.OpenElement(259, "ul");
            builder.AddAttribute(260, "style", "list-style-type: none; padding: 0;");
            // One checkbox per list entry. Each change first writes IsSelected and then applies
            // the exclusivity rules in SelectItemInHPhraseList, which can untick other entries
            // before the next render.
            foreach (var item in HPhrasesList)
            {
                builder.OpenElement(262, "li");
                builder.OpenElement(264, "label");
                builder.AddAttribute(265, "class", item.IsSelected ? "ps-1 fw-bold fg-zenterix-dunkelflieder" : "ps-1 fw-normal");
                builder.OpenComponent<InputCheckbox>(267);
                builder.AddComponentParameter(268, "Value", item.IsSelected);
                builder.AddComponentParameter(269, "ValueChanged", EventCallback.Factory.Create<bool>(this, value =>
                {
                    item.IsSelected = value;
                    SelectItemInHPhraseList(item);
                }));
                builder.AddComponentParameter(270, "ValueExpression", (Expression<Func<bool>>)(() => item.IsSelected));
                builder.CloseComponent();
                // A non-breaking space keeps the checkbox and its label text apart without
                // allowing a line break between them.
                builder.AddContent(271, "\u00A0");
                builder.AddContent(272, Loc.Localize(item.HSatzTextId));
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(283, "div");
            builder.AddAttribute(284, "class", "modal-footer");
            builder.OpenElement(286, "button");
            builder.AddAttribute(287, "id", "ButtonListCancel1");
            builder.AddAttribute(288, "type", "button");
            builder.AddAttribute(289, "data-bs-dismiss", "modal");
            builder.AddAttribute(290, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CancelSelectionFromList()));
            builder.AddAttribute(291, "class", "btn btn-sm btn-outline-dark col-sm-2 float-start me-1 py-0");
            builder.AddContent(293, Loc.Localize("SD_HPhraseButtonCancelList"));
            builder.CloseElement();
            builder.OpenElement(295, "button");
            builder.AddAttribute(296, "id", "ButtonListOk1");
            builder.AddAttribute(297, "type", "button");
            builder.AddAttribute(298, "data-bs-dismiss", "modal");
            // Applying the dialog replaces every assignment with the ticked entries and reloads
            // the page data.
            builder.AddAttribute(299, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SaveSelectionFromList()));
            builder.AddAttribute(300, "class", "btn btn-sm btn-outline-success btn_outline_success_additional col-sm-3  float-start me-1 py-0");
            builder.AddContent(302, Loc.Localize("SD_HPhraseButtonApplyChangesInList"));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Each group is wrapped in its own region. BuildHPhraseGroup then has its own
            // sequence-number space starting at 0, so the three calls using the same numbers do
            // not collide.
            if (Mixture?.Mixture_HPhrases is not null)
            {
                builder.OpenRegion(303);
                BuildHPhraseGroup(builder, "2", "MD_HPhraseHeaderPhysical", "col col-12 p-1 mt-1 rounded", "", x => x.PcRisk);
                builder.CloseRegion();
                builder.OpenRegion(349);
                BuildHPhraseGroup(builder, "3", "MD_HPhraseHeaderHealth", "col col-12 p-1 mt-2 rounded", "", x => x.HumanRiskGeneral);
                builder.CloseRegion();
                builder.OpenRegion(396);
                // Only the environment group passes "col " as a column prefix, so its row cells
                // get an extra col class.
                BuildHPhraseGroup(builder, "4", "MD_HPhraseHeaderEnvironment", "col col-12 p-1 mt-2 rounded", "col ", x => x.EnvironmentalRiskGeneral);
                builder.CloseRegion();
            }
            builder.CloseElement();

            builder.OpenComponent<CustomInfoText>(443);
            builder.AddComponentParameter(444, "AdditionalClass", "mt-3");
            builder.AddComponentParameter(445, "Text", Loc.Localize("SD_HPhraseInfoCompleteInput"));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders one series group. Entries are selected by whether HPhrase.Serie contains the
        /// serie digit, and the risk selector picks which score of the H phrase is shown and
        /// coloured. Every entry gets a remove button. A group without matches shows the
        /// not-classified text instead. Each assignment must carry its HPhrase object here; entries
        /// with only an HPhraseId would fail on item.HPhrase.Serie.
        /// </summary>
        private void BuildHPhraseGroup(RenderTreeBuilder builder, string serie, string headerKey, string groupClass, string columnPrefix, Func<HPhraseViewModel, int?> risk)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", groupClass);
            builder.OpenElement(2, "h3");
            builder.AddAttribute(3, "class", "normal-text mb-1 fw-bold fg-zenterix-dunkelgrau border-bottom border-2 border-secondary");
            builder.AddContent(4, Loc.Localize(headerKey));
            builder.CloseElement();
            // Any() is checked first so the fallback text appears only when no assignment of the
            // series exists.
            if (Mixture.Mixture_HPhrases.Any(x => x.HPhrase.Serie.Contains(serie)))
            {
                foreach (var item in Mixture.Mixture_HPhrases)
                {
                    if (item.HPhrase.Serie.Contains(serie))
                    {
                        var riskValue = risk(item.HPhrase);
                        builder.OpenElement(5, "div");
                        builder.AddAttribute(6, "class", "mb-1 mx-0 p-0  row col col-12 bg-zenterix-hellgrau rounded-2");
                        builder.OpenElement(7, "div");
                        builder.AddAttribute(8, "class", columnPrefix + "col-2 col-sm-1");
                        builder.OpenElement(9, "div");
                        // The evaluation colour class depends on the selected risk score. For
                        // example, the health group colours by HumanRiskGeneral.
                        builder.AddAttribute(10, "class", "p-0 HPhraseEvaluationField " + SubsEvaluation.EvaluationColorClass(riskValue));
                        builder.OpenElement(11, "span");
                        builder.AddAttribute(12, "title", Loc.Localize("SD_HPhraseHealthTableMouseOverGeneral"));
                        builder.AddAttribute(13, "style", "font-size:1em;");
                        builder.AddContent(14, riskValue);
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.OpenElement(15, "span");
                        builder.AddAttribute(16, "class", columnPrefix + "col-9 col-sm-10");
                        builder.AddAttribute(17, "style", "font-size:1em;");
                        builder.AddContent(18, Loc.Localize(item.HPhrase.HSatzTextId));
                        builder.CloseElement();
                        builder.OpenElement(19, "div");
                        builder.AddAttribute(20, "class", columnPrefix + "col-1");
                        builder.AddAttribute(21, "style", "float:right; width:20px;");
                        builder.OpenElement(22, "button");
                        builder.AddAttribute(23, "class", "btn p-0 standardbutton bg-transparent");
                        // The lambda captures this row's HPhraseId, so each button removes exactly
                        // its own entry.
                        builder.AddAttribute(24, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveHPhraseNew(item.HPhraseId)));
                        builder.AddMarkupContent(25, "<span class=\"oi oi-circle-x fg-zenterix-dunkelgrau\" aria-hidden=\"true\" style=\"font-size:15px;\"></span>");
                        builder.OpenElement(26, "span");
                        builder.AddAttribute(27, "class", "visually-hidden");
                        // Screen readers hear the remove action followed by the statement id,
                        // since the visible icon is aria-hidden.
                        builder.AddContent(28, Loc.Localize("RemoveHStatement"));
                        builder.AddContent(29, " ");
                        builder.AddContent(30, item.HPhraseId);
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                }
            }
            else
            {
                builder.OpenElement(31, "p");
                builder.AddContent(32, Loc.Localize("SD_HPhraseNotClassified"));
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        private void HandleKeyDownInputSearch(KeyboardEventArgs e)
        {
            if (e.Key == "Enter")
            {
                SearchHPhrase();
            }
        }
        /// <summary>
        /// Rebuilds the assignments from the ticked list entries, persists them and reloads
        /// everything. The new assignments are created with only MixtureId and HPhraseId. Running
        /// OnInitializedAsync afterwards fetches the mixture again so each entry gets its HPhrase
        /// object and the series flags are recomputed.
        /// </summary>
        private async Task SaveSelectionFromList()
        {
            List<HPhraseViewModel> allHPhrases = await Data.hPhraseIndex();
            // Clearing first means the result contains exactly the ticked entries; unticked ones
            // disappear from the mixture.
            Mixture.Mixture_HPhrases.Clear();
            foreach (var item in HPhrasesList.Where(x => x.IsSelected).ToList())
            {
                var assignment = new Mixture_HPhraseViewModel() { MixtureId = Mixture.Id, HPhraseId = item.Id };
                Mixture.Mixture_HPhrases.Add(assignment);
            }
            await Save();
            ShowHideSelectionList(false);
            await OnInitializedAsync();
        }
        /// <summary>
        /// Discards the dialog state by rebuilding HPhrasesList from the current Mixture
        /// assignments.
        /// </summary>
        private async Task CancelSelectionFromList()
        {
            ShowHideSelectionList(false);
            await UpdateHPhrasesList();

        }
        /// <summary>
        /// Keeps special ids and regular entries apart in the dialog. The special set always
        /// contains "leer" plus the ids of the item's series. For example, a Serie of "300" adds
        /// "2", "-2" and "20". Ticking a special id unticks every other entry with the same Serie.
        /// Ticking a regular entry unticks all entries whose id is in the special set, whatever
        /// their series. Unticking changes nothing else.
        /// </summary>
        private void SelectItemInHPhraseList(HPhraseViewModel item)
        {

            List<string> specialHPhrases = new List<string>() { "leer" };
            if (item.Serie.Contains("2"))
            {
                specialHPhrases.AddRange(new[] { "1", "-1", "-11", "10" });
            }
            if (item.Serie.Contains("3"))
            {
                specialHPhrases.AddRange(new[] { "2", "-2", "20" });
            }
            if (item.Serie.Contains("4"))
            {
                specialHPhrases.AddRange(new[] { "3", "-3", "30" });
            }
            // Only a tick counts; unticking a special or regular entry never cascades to other
            // items.
            if (specialHPhrases.Contains(item.Id))

            {
                if (item.IsSelected)
                {
                    HPhrasesList.Where(x => x.Serie == item.Serie && x.Id != item.Id).ToList().ForEach(x => x.IsSelected = false);
                }
            }
            else
            if (item.IsSelected)
            {
                HPhrasesList.Where(x => specialHPhrases.Contains(x.Id)).ToList().ForEach(x => x.IsSelected = false);

            }
        }
        private void ShowHideSelectionList(bool showList)
        {
            ShowSelectionList = showList;
        }
        /// <summary>
        /// Removes one assignment and saves. First() throws if the id is not assigned, so the id
        /// must come from a rendered row. After removal, a default entry may be re-added as the
        /// existing comments describe. MixtureId is taken from the removed item. HPhrase is filled
        /// from the index so the new row renders without a reload.
        /// </summary>
        private async Task RemoveHPhraseNew(string hPhraseId)
        {
            var item = Mixture.Mixture_HPhrases.Where(x => x.HPhraseId == hPhraseId).First();
            Mixture.Mixture_HPhrases.Remove(item);
            //wenn eine HPhrase 2xx aus der Liste enfernt wird und keine mehr 2xx in der Liste ist, muss der Standardwert wieder gesetzt werden
            if (item.HPhrase.Serie.Contains("2"))
            {
                // Example: removing the last entry whose Serie contains "2" leaves a count of 0,
                // so entry "-1" is added back.
                if (Mixture.Mixture_HPhrases.Where(x => x.HPhrase.Serie.Contains("2")).Count() == 0)
                {
                    var allHPhrases = await Data.hPhraseIndex();
                    var fixCompleteNA = allHPhrases.Where(x => x.Id == "-1").First();
                    Mixture.Mixture_HPhrases.Add(new Mixture_HPhraseViewModel() { MixtureId = item.MixtureId, HPhraseId = "-1", HPhrase = fixCompleteNA });
                }
            }
            //wenn eine HPhrase 3xx aus der Liste enfernt wird und keine mehr 3xx in der Liste ist, muss der Standardwert wieder gesetzt werden
            if (item.HPhrase.Serie.Contains("3"))
            {
                if (Mixture.Mixture_HPhrases.Where(x => x.HPhrase.Serie.Contains("3")).Count() == 0)
                {
                    var allHPhrases = await Data.hPhraseIndex();
                    var fixCompleteNA = allHPhrases.Where(x => x.Id == "-2").First();
                    Mixture.Mixture_HPhrases.Add(new Mixture_HPhraseViewModel() { MixtureId = item.MixtureId, HPhraseId = "-2", HPhrase = fixCompleteNA });

                }
            }
            //wenn eine HPhrase 4xx aus der Liste enfernt wird und keine mehr 4xx in der Liste ist, muss der Standardwert wieder gesetzt werden
            if (item.HPhrase.Serie.Contains("4"))
            {
                if (Mixture.Mixture_HPhrases.Where(x => x.HPhrase.Serie.Contains("4")).Count() == 0)
                {
                    var allHPhrases = await Data.hPhraseIndex();
                    var fixCompleteNA = allHPhrases.Where(x => x.Id == "-3").First();
                    Mixture.Mixture_HPhrases.Add(new Mixture_HPhraseViewModel() { MixtureId = item.MixtureId, HPhraseId = "-3", HPhrase = fixCompleteNA });
                }
            }
            // The list is rebuilt after saving so the dialog's ticks reflect the removal and any
            // re-added default.
            await Save();
            await UpdateHPhrasesList();
        }
        /// <summary>
        /// Replaces one series with a single fixed entry. Range "200" maps to id "1", "300" to "2"
        /// and "400" to "3"; any other value keeps the initial "1". Removal matches Serie exactly
        /// against Range. The index lookup can add zero entries if no index entry has that id, or
        /// several if the id repeats.
        /// </summary>
        private async Task NotClassifiedCertainRange(string Range)
        {
            string IdForNotClassified = "1";
            switch (Range)
            {
                case "200":
                    IdForNotClassified = "1";
                    break;
                case "300":
                    IdForNotClassified = "2";
                    break;
                case "400":
                    IdForNotClassified = "3";
                    break;
            }
            // Entries are removed before the fixed one is added, so the series ends up holding
            // only that id.
            Mixture.Mixture_HPhrases.RemoveAll(x => x.HPhrase.Serie == Range);
            var allHPhrases = await Data.hPhraseIndex();
         
            allHPhrases = allHPhrases.Where(x => x.Id == IdForNotClassified).ToList();
            foreach (var hPhrase in allHPhrases)
            {
                Mixture.Mixture_HPhrases.Add(new Mixture_HPhraseViewModel() { MixtureId = Mixture.Id, HPhraseId = hPhrase.Id, HPhrase = hPhrase });
            }
            await Save();
            // The confirmation text goes into the hidden status region, so only screen-reader
            // users hear it.
            switch (Range)
            {
                case "200":
                    HiddenMessage = Loc.Localize("SD_HPhraseMessagePcNotClassifiedExecuted");
                    break;
                case "300":
                    HiddenMessage = Loc.Localize("SD_HPhraseMessageHumanNotClassifiedExecuted");
                    break;
                case "400":
                    HiddenMessage = Loc.Localize("SD_HPhraseMessageEnvironmentNotClassifiedExecuted");
                    break;
            }
            InputSearch = string.Empty;
            await UpdateHPhrasesList();
            // Forces a re-render after the awaited steps, so the new assignments, the cleared
            // input and the status text appear.
            StateHasChanged();
        }
        /// <summary>
        /// Replaces every assignment with ids "1", "2" and "3".
        /// </summary>
        private async Task NotClassified()
        {
            // Confirmation is skipped when all current entries are defaults "-1", "-2" or "-3".
            // This includes an empty list, since All() is true for no elements.
            if (!Mixture.Mixture_HPhrases.All(x => x.HPhrase.Id == "-1" || x.HPhrase.Id == "-2" || x.HPhrase.Id == "-3"))                
            {
                var confirmationMessage = Loc.Localize("SD_HPhraseMessageNotClassified");
                var res = await JsRuntime.InvokeAsync<bool>("confirm",confirmationMessage);
                if (!res)
                {
                    return;
                }
            }
                   Mixture.Mixture_HPhrases.Clear();
            var allHPhrases = await Data.hPhraseIndex();
            // The non-short-circuit | gives the same result as || here, just evaluating all three
            // comparisons.
            allHPhrases = allHPhrases.Where(x => (x.Id == "1") | (x.Id == "2") | (x.Id == "3")).ToList(); 
            foreach (var hPhrase in allHPhrases)
            {
                Mixture.Mixture_HPhrases.Add(new Mixture_HPhraseViewModel() { MixtureId = Mixture.Id, HPhraseId = hPhrase.Id, HPhrase = hPhrase });
            }
            await Save();
            HiddenMessage = Loc.Localize("SD_HPhraseMessageNotClassifiedExecuted");
            InputSearch = string.Empty;
            await UpdateHPhrasesList();
            StateHasChanged();
        }
        /// <summary>
        /// Always asks for confirmation, then replaces every assignment with ids "10", "20" and
        /// "30" from the index, saves and refreshes the list.
        /// </summary>
        private async Task NoInformation()
        {
            string confirmationMessage = Loc.Localize("SD_HPhraseMessageNoInformation");
            var res = await JsRuntime.InvokeAsync<bool>("confirm",confirmationMessage);
            if (!res)
            {
                return;
            }
            Mixture.Mixture_HPhrases.Clear();
            var allHPhrases = await Data.hPhraseIndex();
            allHPhrases = allHPhrases.Where(x => (x.Id == "10") | (x.Id == "20") | (x.Id == "30")).ToList();
            foreach (var hPhrase in allHPhrases)
            {
                Mixture.Mixture_HPhrases.Add(new Mixture_HPhraseViewModel() { MixtureId = Mixture.Id, HPhraseId = hPhrase.Id, HPhrase = hPhrase });
            }
            await Save();
            HiddenMessage = Loc.Localize("SD_HPhraseMessageNoInformationExecuted");
            InputSearch = string.Empty;
            await UpdateHPhrasesList();
            StateHasChanged();
        }

        /// <summary>
        /// Adds the statements named in InputSearch. For each match, it removes one default or
        /// fixed entry of the match's series, where present. It adds the match unless already
        /// assigned and ticks it in HPhrasesList. Save runs and the input is cleared even when
        /// nothing matched.
        /// </summary>
        private async void SearchHPhrase()
        {
            List<string> specialHPhrases = new List<string>() { "1", "-1", "10", "-11" };
            var HPhrases = await GetHPhrasesFiltered();
            if ((HPhrases != null))
            {
                if (HPhrases.Count > 0)
                {
                    foreach (var item in HPhrases)
                    {
                        if (Mixture != null)
                        {
                            if (item.Serie.Contains("2"))
                            {
                                try
                                {
                                    // First() throws when no such entry exists; the empty catch
                                    // turns that into "nothing to remove". At most one entry per
                                    // series is removed for each matched item.
                                    Mixture.Mixture_HPhrases.Remove(Mixture.Mixture_HPhrases.Where(x => x.HPhraseId == "1" || x.HPhraseId == "-1" || x.HPhraseId == "10" || x.HPhraseId == "-11").First());
                                }
                                catch (Exception)
                                {

                                }

                            }
                            if (item.Serie.Contains("3"))
                            {
                                try
                                {
                                    Mixture.Mixture_HPhrases.Remove(Mixture.Mixture_HPhrases.Where(x => x.HPhraseId == "2" || x.HPhraseId == "-2" || x.HPhraseId == "20").First());
                                }
                                catch (Exception)
                                {

                                }
                            }
                            if (item.Serie.Contains("4"))
                            {
                                try
                                {
                                    Mixture.Mixture_HPhrases.Remove(Mixture.Mixture_HPhrases.Where(x => x.HPhraseId == "3" || x.HPhraseId == "-3" || x.HPhraseId == "30").First());
                                }
                                catch (Exception)
                                {

                                }
                            }
                            // Guards against duplicates. The same statement can be matched twice
                            // by repeated words, or may already be assigned.
                            if (!Mixture.Mixture_HPhrases.Any(x => x.HPhraseId == item.Id))
                            {
                                Mixture.Mixture_HPhrases.Add(new Mixture_HPhraseViewModel() { MixtureId = Mixture.Id, HPhraseId = item.Id,HPhrase=item });
                            }
                            // Ticking the entry keeps the dialog list in step with the new
                            // assignment without a full rebuild.
                            var listItem = HPhrasesList.Where(x => x.Id == item.Id).FirstOrDefault();
                            if (listItem is not null)
                            {
                                listItem.IsSelected = true;
                            }
                        }
                    }
                }
            }
            await Save();
            InputSearch = string.Empty;
            StateHasChanged();
        }

        /// <summary>
        /// Recomputes the three flags from the loaded assignments. A flag is true when an entry has
        /// exactly that Serie and is not that series' default id ("-1", "-2" or "-3"). For example,
        /// if the only "300" entry is "-2", HPhrases300AlreadyIdentified is false and its button
        /// shows. With an empty assignment list the flags keep their previous values.
        /// </summary>
        private void InitializeUI()
        {
            if (Mixture?.Mixture_HPhrases is not null)
            {
                if (Mixture.Mixture_HPhrases.Any())
                {
                    HPhrases200AlreadyIdentified = Mixture.Mixture_HPhrases.Any(x => x.HPhrase.Serie == "200" && x.HPhrase.Id != "-1");
                }
            }
            if (Mixture?.Mixture_HPhrases is not null)
            {
                if (Mixture.Mixture_HPhrases.Any())
                {
                    HPhrases300AlreadyIdentified = Mixture.Mixture_HPhrases.Any(x => x.HPhrase.Serie == "300" && x.HPhrase.Id != "-2");
                }
            }
            if (Mixture?.Mixture_HPhrases is not null)
            {
                if (Mixture.Mixture_HPhrases.Any())
                {
                    HPhrases400AlreadyIdentified = Mixture.Mixture_HPhrases.Any(x => x.HPhrase.Serie == "400" && x.HPhrase.Id != "-3");
                }
            }
        }
        /// <summary>
        /// Splits InputSearch at single spaces and tries each word of three or more characters
        /// against the index. Shorter words are skipped silently, including the empty words
        /// produced by doubled spaces. Each unmatched word appends a localised note with the word
        /// in quotes to Message. The returned list may repeat an entry if two words name it.
        /// </summary>
        private async Task<List<HPhraseViewModel>> GetHPhrasesFiltered()
        {
            string strMessage = string.Empty;
            var hPhraseList = new List<HPhraseViewModel>();
            try

            {
               List<HPhraseViewModel> allHPhrases = await Data.hPhraseIndex();
             
                string[] words = InputSearch.Split(' ');  //split at each whitespace

                if (allHPhrases is not null)
                {
                    foreach (var word in words)  //search each word alone
                    {
                        if (word.Length > 2)
                        {
                            // A word matches an Id it names whole. The first hit in index order
                            // wins. Only one statement is taken per word.
                            var hPhrase = allHPhrases.Where(x => SubstanceEvaluation.IsTypedCode(x.Id, word)).FirstOrDefault();
                            if (hPhrase is not null)
                            {
                                hPhraseList.Add(hPhrase);
                            }
                            else
                            {
                                strMessage = strMessage + Loc.Localize("SD_HPhraseInputNotRecognized") + " '" + word + "'";
                            }
                        }
                    }
                    // Message is replaced, not appended, so a search in which every word matched
                    // clears an earlier message.
                    Message = strMessage;
                }
           
            }
            catch (Exception ex)
            {
                // On failure the method still returns whatever was collected before the exception,
                // which may be an empty list.
                Message = $"Error in GetHPhrasesFiltered: {ex.Message}";
            }

            return hPhraseList;
        }
        /// <summary>
        /// Persists the whole mixture, but only when the EditContext holds no validation messages;
        /// otherwise the call does nothing.
        /// </summary>
        private async Task Save()
        {
            if (EditContext.GetValidationMessages().Count() == 0)
            {
                // A save that starts while another is still awaiting mixtureUpdate is made once
                // that one has finished.
                if (Busy) { SavePending = true; return; }
                Busy = true;
                if (Mixture is not null)
                {
                    try
                    {
                        await Data.mixtureUpdate(Mixture);
                        Error = false;
                        Busy = false;
                    }
                    catch (Exception ex)
                    {
                        // Message is set as well as Error. Once Mixture is loaded the error banner
                        // is no longer rendered, so Message is what shows the failure in the form.
                        Error = true;
                        ErrorMessage = ex.Message;
                        Message = $"Error in Save: {ex.Message}";
                        Busy = false;
                    }
                    // The pending repeat runs after the update, whether it succeeded or failed.
                    // Busy is already false, so the recursive call starts a real update.
                    if (SavePending)
                    {
                        SavePending = false;
                        await Save();
                    }
                }
            }
        }
        /// <summary>
        /// Fetches the index again, drops id "-11" and ticks each entry assigned to the mixture.
        /// The result is sorted with ticked entries first, then by Serie and by Id as strings. For
        /// example, with ticked "-2" in Serie "300", it comes before any unticked "200" entry.
        /// </summary>
        private async Task UpdateHPhrasesList()
        {
            HPhrasesList = await Data.hPhraseIndex();
            HPhrasesList = HPhrasesList.Where(x => x.Id != "-11").ToList();
            foreach (var item in Mixture.Mixture_HPhrases)
            {
                // FirstOrDefault() returns null for an assigned id that is not in the index or
                // that was filtered out above. Such ids are left without a tick.
                var listItem = HPhrasesList.Where(x => x.Id == item.HPhraseId).FirstOrDefault();
                if (listItem is not null)
                {
                    listItem.IsSelected = true;
                }
            }
            HPhrasesList = HPhrasesList.OrderByDescending(x => x.IsSelected).ThenBy(x => x.Serie).ThenBy(x => x.Id).ToList();
        }
        /// <summary>
        /// Loads the mixture named by Id, creates the EditContext used by Save, builds the dialog
        /// list and sets the series flags, in that order. InitializeUI and UpdateHPhrasesList need
        /// Mixture to be set. SaveSelectionFromList calls this method again to reload after
        /// applying the dialog.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            if (Id is not null)
            {
                try
                {
                    Mixture = await Data.mixtureById(Id);
                    EditContext = new EditContext(Mixture);
                   await UpdateHPhrasesList();
                    InitializeUI();
                    Error = false;
                }
                catch (Exception ex)
                {
                    // If the load fails while Mixture is still null, the error banner with this
                    // text replaces the loading note.
                    ErrorMessage = ex.Message;
                    Error = true;
                }
            }
        }
    }
}
