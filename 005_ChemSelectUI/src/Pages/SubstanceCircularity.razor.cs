/*
 * Renders and edits a substance's circularity assessment as a Blazor page whose markup is built by
 * hand in BuildRenderTree. OnInitializedAsync loads the substance and the option list for each
 * dropdown. For a non-gas substance it also reads the linked use case, whose relevance details set
 * four flags, and then runs CalculateResult once. Each dropdown change writes the chosen option id
 * into the substance, and CalculateResult asks CalculateCirc for a recycling rating and a
 * contamination rating, merges them into Evaluation_Circ, validates the form and saves through
 * SaveIfValid. The relevance flags and the chosen material decide both which dropdowns are drawn
 * and which rating rules apply, so the rendering methods and CalculateCirc must stay in step.
 */
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ChemSelectUI.Shared;
using System.Linq.Expressions;

namespace ChemSelectUI.Pages
{
    /// <summary>
    /// Table view for page recyclability information
    /// </summary>
    [Route("/substance/circularity/{Id?}")]
    public class SubstanceCircularity : ComponentBase
    {
        /// <summary>
        /// CSS classes for the bold underlined heading that AddMaterialHeader places above each
        /// material's follow-up inputs.
        /// </summary>
        private const string MaterialHeaderClass = "h7 mb-1 fw-bold fg-zenterix-dunkelgrau border-bottom border-2 border-secondary";
        /// <summary>
        /// CSS classes for the small info buttons in AddEvaluationRow that show or hide each
        /// rating's help text.
        /// </summary>
        private const string InfoButtonClass = "btn btn-sm lh-1 oi oi-info m-0 mb-1 me-2 p-0 fg-zenterix-fuchsia border-1 border-dark";

        /// <summary>
        /// Set by the component reference capture in BuildRenderTree once the EditForm has
        /// rendered. It stays null during the first calculation in OnInitializedAsync, which runs
        /// before any render; CalculateResult then saves without validating.
        /// </summary>
        private EditForm editForm;
        /// <summary>
        /// Set when loading or saving throws. Before the substance loads it replaces the loading
        /// note, and afterwards it adds an error banner above the form.
        /// </summary>
        private bool Error;
        /// <summary>
        /// True only while the success banner from SaveIfValid is on screen.
        /// </summary>
        private bool Success;

        /// <summary>
        /// Result of substance
        /// </summary>
        public SubstanceViewModel Substance { get; set; }

        /// <summary>
        /// Substance ID Parameter
        /// </summary>
        [Parameter]
        public string Id { get; set; }

        ///<summary> Gets or sets Busy </summary>
        public bool Busy { get; set; } = false;

        /// <summary>
        /// Dropdown option lists, loaded once in OnInitializedAsync under the same picklist codes
        /// ("500" to "516") that CalculateCirc passes to GetColorFromPicklist when it turns a
        /// selected option into a rating.
        /// </summary>
        private List<PicklistViewModel> PicklistRecycling { get; set; }
        private List<PicklistViewModel> PicklistMixedWithOtherSubstances { get; set; }
        private List<PicklistViewModel> PicklistSeparation { get; set; }
        private List<PicklistViewModel> PicklistSelectMaterial { get; set; }
        private List<PicklistViewModel> PicklistKeramik { get; set; }
        private List<PicklistViewModel> PicklistGlas { get; set; }
        private List<PicklistViewModel> PicklistGlasKontamination { get; set; }
        private List<PicklistViewModel> PicklistMetallKontamination { get; set; }
        private List<PicklistViewModel> PicklistPapierRecycling { get; set; }
        private List<PicklistViewModel> PicklistPapierKontamination { get; set; }
        private List<PicklistViewModel> PicklistKunststoffRecycling { get; set; }
        private List<PicklistViewModel> PicklistKunststoffKontaminationKreislauf { get; set; }
        private List<PicklistViewModel> PicklistKunststoffKontaminationBindung { get; set; }
        private List<PicklistViewModel> PicklistFasernTextilienRecycling { get; set; }
        private List<PicklistViewModel> PicklistFasernTextilienKontamination { get; set; }
        private List<PicklistViewModel> PicklistPolymerGummi { get; set; }
        /// <summary>
        /// The four relevance flags are copied from the linked use case in OnInitializedAsync and
        /// stay false when there is none. They pick between the process-aid inputs, the material
        /// inputs and a not-relevant note, and they steer the rules in CalculateCirc.
        /// </summary>
        private bool Expo_Relevance_IsProcessAid { get; set; } = false;
        private bool Expo_Relevance_Coating { get; set; } = false;
        private bool Expo_Relevance_BecomesMaterial { get; set; } = false;
        private bool Expo_Relevance_None { get; set; } = false;

        /// <summary>
        /// page layout
        /// </summary>
        /// <param name="builder"></param>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The browser title is set in every state, including while loading; LocalPageTitle
            // falls back to the bare localized title when the name cannot be used.
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, LocalPageTitle())));
            builder.CloseComponent();

            // While Substance is null, only the title and a loading note are rendered. After a
            // failed load, Error is true and the error shows in place of the loading note.
            if (Substance == null)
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
                // Nothing else is rendered until a substance exists. FormContent reads
                // Substance.Id and other members without null checks, so this early return is what
                // keeps them safe.
                return;
            }

            // EditForm binds to the substance so that the DataAnnotationsValidator inside
            // FormContent can check it. The captured reference later gives CalculateResult access
            // to the EditContext for validation.
            builder.OpenComponent<EditForm>(4);
            builder.AddAttribute(5, "Model", Substance);
            builder.AddAttribute(6, "ChildContent", (RenderFragment<EditContext>)FormContent);
            builder.AddComponentReferenceCapture(7, value => editForm = (EditForm)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds the form body: sidebar, validation summary, save or error banner, title bar,
        /// result table, then either the gas note or the input sections. The five CloseElement
        /// calls at the end match the five divs opened here, so any extra element needs its own
        /// close.
        /// </summary>
        private RenderFragment FormContent(EditContext context) => builder =>
        {
            // Registers data-annotation validation on the form's EditContext. Without it, the
            // Validate call in CalculateResult would find no annotation rules to check.
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "container-fluid  m-0 pe-1 ps-0");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "row m-0 p-0");
            builder.OpenComponent<SubstanceSidebar>(5);
            builder.AddAttribute(6, "SubstanceID", Substance.Id.ToString());
            builder.CloseComponent();
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "maincontent col col-12 col-sm-10");
            builder.OpenComponent<ValidationSummary>(9);
            builder.AddAttribute(10, "aria-live", "assertive");
            builder.AddAttribute(11, "class", "mb-0");
            builder.CloseComponent();

            // Success and Error can both be shown. SaveIfValid clears the opposite flag on each
            // outcome, so normally only one of them is set.
            if (Success)
            {
                AddSaveMessage(builder, 12);
            }
            if (Error)
            {
                AddErrorMessage(builder, 13);
            }

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "container-fluid row col col-12 px-0 ms-1 mt-1");
            builder.AddAttribute(16, "style", "font-size:0.9em;");
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "row m-0 p-0");

            AddTitleBar(builder, 19);
            // This markup has the hidden attribute, so it takes part in the render tree but is not
            // displayed.
            builder.AddMarkupContent(20, "<p style=\"color:gray; font-size:xx-small;\" class=\"p-0 m-0\" hidden>Calculation by average method</p>");

            // CalculateCirc resets Message on every run and may set it to a hint about ending
            // input. OnInitializedAsync sets it when no scenario id is available.
            if (Message.Length > 0)
            {
                AddInfoText(builder, 21, Message, "mt-1", "warning", "fg-zenterix-dunkelflieder");
            }

            AddResultSection(builder, 22);

            // A gas gets no inputs. Its ratings come from EvaluationCircularityWhenGas during
            // loading, and the note joins two localized texts around the release time looked up
            // there.
            if (Substance.IsGas)
            {
                AddInfoText(builder, 23, Loc.Localize("SD_Circ_Gas_InfoA") + TimeOfGasRelease + "<br/>" + Loc.Localize("SD_Circ_Gas_InfoB"), "mt-2", "warning", "fg-zenterix-dunkelflieder");
            }
            else
            {
                AddInputSections(builder, 24);
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        };

        /// <summary>
        /// Each helper opens a region so that its sequence numbers can start at zero without
        /// clashing with the caller's. The caller's sequence argument must stay constant for that
        /// call site so Blazor's diff can match elements between renders.
        /// </summary>
        private void AddSaveMessage(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "alert alert-success alertCS pt-0 pb-0 mb-0 d-flex");
            builder.AddAttribute(2, "role", "alert");
            builder.OpenElement(3, "span");
            builder.AddAttribute(4, "class", "oi oi-check mb-2");
            builder.AddAttribute(5, "aria-hidden", "true");
            // Two non-breaking spaces separate the check icon from the message text inside the
            // same span.
            builder.AddContent(6, "\u00A0\u00A0");
            builder.AddContent(7, Loc.Localize("SD_HH_HiddenSaveMessage"));
            builder.CloseElement();
            // The same message is written again in a visually hidden span, for screen readers.
            builder.OpenElement(8, "span");
            builder.AddAttribute(9, "class", "visually-hidden");
            builder.AddContent(10, Loc.Localize("SD_HH_HiddenSaveMessage"));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Matches the load-failure alert in BuildRenderTree, with a line break before it because
        /// here it sits inside the form.
        /// </summary>
        private void AddErrorMessage(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.AddMarkupContent(0, "<br>");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "alert alert-danger pt-0 pb-0 mb-0");
            builder.AddContent(3, "Failed to connect or update (");
            builder.AddContent(4, ErrorMessage);
            builder.AddContent(5, ").");
            builder.CloseElement();
            builder.CloseRegion();
        }

        private void AddTitleBar(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row col-12 d-flex align-items-center mx-0 py-0 rounded bg-zenterix-dunkelflieder");
            builder.AddAttribute(2, "style", "color:#303030;");

            builder.OpenElement(3, "h1");
            builder.AddAttribute(4, "id", "h1Circularity");
            builder.AddAttribute(5, "tabindex", "-1");
            builder.AddAttribute(6, "class", "h5 mt-1 me-auto ps-2 col col-9 text-white");
            // The null-conditional is not needed here, because FormContent runs only after
            // BuildRenderTree has checked that Substance is set.
            builder.AddContent(7, Substance?.SubstanceName);
            // A visually hidden span appends the page name, so the heading read aloud says which
            // section of the substance is shown.
            builder.OpenElement(8, "span");
            builder.AddAttribute(9, "class", "visually-hidden");
            builder.AddContent(10, Loc.Localize("SD_Sidebar_Circularity"));
            builder.CloseElement();
            builder.CloseElement();

            // The two arrows link to the neighbouring substance pages by the same id, previous
            // page first and next page second.
            builder.OpenComponent<NavArrow>(11);
            builder.AddAttribute(12, "id", "LinkPreviousPage");
            builder.AddAttribute(13, "NavigationPath", $" /substance/resources/{Substance.Id}");
            builder.AddAttribute(14, "TitleString", Loc.Localize("ArrowTitlePrevious"));
            builder.AddAttribute(15, "Oi_Icon", "oi-arrow-left");
            builder.CloseComponent();

            builder.OpenComponent<NavArrow>(16);
            builder.AddAttribute(17, "id", "LinkNextPage");
            builder.AddAttribute(18, "NavigationPath", $" /substance/supplychain/{Substance.Id}");
            builder.AddAttribute(19, "TitleString", Loc.Localize("ArrowTitleNext"));
            builder.AddAttribute(20, "Oi_Icon", "oi-arrow-right");
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The table has one summary row for the overall rating and one row each for recycling and
        /// contamination. The help texts for the two lower rows are placed after the table and
        /// appear only when their toggle has been opened.
        /// </summary>
        private void AddResultSection(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "id", "sectionResult");
            builder.AddAttribute(2, "class", "p-0");
            builder.AddAttribute(3, "aria-label", "Darstellung der Ergebnisse");

            builder.OpenElement(4, "table");
            builder.AddAttribute(5, "class", "table table-sm table-light ms-0 mt-2");
            builder.AddAttribute(6, "role", "presentation");

            builder.OpenElement(7, "tr");
            builder.OpenElement(8, "td");
            builder.AddAttribute(9, "style", "width:30px;");
            // The same evaluation value drives the coloured box and the screen-reader text below
            // it; the visible h2 is hidden from assistive technology so it is not read twice.
            AddEvaluationBox(builder, 10, Substance.Evaluation_Circ);
            builder.CloseElement();
            // Spacer cells keep the summary row's columns aligned with the indented rows below,
            // which have an empty first cell.
            builder.AddMarkupContent(11, "<td style=\"width:30px;\"></td>\n<td style=\"width:3px;\" aria-hidden=\"true\"></td>");
            builder.OpenElement(12, "td");
            builder.AddAttribute(13, "style", "font-weight:bold; font-size:larger;color:#303030;");
            builder.OpenElement(14, "h2");
            builder.AddAttribute(15, "class", "h5 p-0 m-0 bg-transparent");
            builder.AddAttribute(16, "aria-hidden", "true");
            builder.AddContent(17, Loc.Localize("General_MK_Circ"));
            builder.CloseElement();
            builder.OpenElement(18, "h2");
            builder.AddAttribute(19, "class", "visually-hidden");
            builder.AddContent(20, Loc.Localize("General_MK_Circ"));
            builder.AddContent(21, " ");
            builder.AddContent(22, SubsEvaluation.EvaluationColorAsText(Substance.Evaluation_Circ));
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(23, "<td style=\"width:26px;\"></td>");
            builder.CloseElement();

            // The lambdas flip HideInfo or HideInfoContamination. Because the callbacks are
            // created with this component as receiver, Blazor re-renders afterwards and the help
            // text appears or disappears. The expanded value is the inverse of the hide flag, so
            // aria-expanded reports the visible state.
            AddEvaluationRow(builder, 24, Substance.Evaluation_Circ_Recycling, Loc.Localize("General_SK_CircRecycling"), !HideInfo, () => HideInfo = !HideInfo);
            AddEvaluationRow(builder, 25, Substance.Evaluation_Circ_Contamination, Loc.Localize("General_SK_CircContamination"), !HideInfoContamination, () => HideInfoContamination = !HideInfoContamination);

            builder.CloseElement();

            if (!HideInfo)
            {
                AddInfoText(builder, 26, Loc.Localize("SD_Circ_InfoRecycling"), "mt-1", "info", "fg-zenterix-dunkelblau");
            }
            if (!HideInfoContamination)
            {
                AddInfoText(builder, 27, Loc.Localize("SD_Circ_InfoContamination"), "mt-1", "info", "fg-zenterix-dunkelblau");
            }

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders one rating row: an empty indent cell, a coloured box, a spacer, a label that
        /// sighted users and screen readers get in two separate headings, and a help toggle button.
        /// </summary>
        private void AddEvaluationRow(RenderTreeBuilder builder, int sequence, int? evaluation, string label, bool expanded, Action toggleInfo)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "tr");
            builder.AddMarkupContent(1, "<td class=\"cellBorderLarge\"></td>");
            builder.OpenElement(2, "td");
            builder.AddAttribute(3, "class", "cellBorderLarge");
            AddEvaluationBox(builder, 4, evaluation);
            builder.CloseElement();
            builder.AddMarkupContent(5, "<td aria-hidden=\"true\" class=\"cellBorderLarge\"></td>");

            builder.OpenElement(6, "td");
            builder.AddAttribute(7, "class", "cellBorderLarge");
            builder.OpenElement(8, "h3");
            builder.AddAttribute(9, "class", "normal-text");
            builder.AddAttribute(10, "aria-hidden", "true");
            builder.AddContent(11, label);
            builder.CloseElement();
            builder.OpenElement(12, "h3");
            builder.AddAttribute(13, "class", "visually-hidden");
            builder.AddContent(14, label);
            builder.AddContent(15, " ");
            builder.AddContent(16, SubsEvaluation.EvaluationColorAsText(evaluation));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(17, "td");
            builder.AddAttribute(18, "class", "cellBorderLarge");
            builder.OpenElement(19, "button");
            builder.AddAttribute(20, "type", "button");
            // Wrapping the Action with EventCallback.Factory binds it to this component, so the
            // component re-renders once the toggle has run.
            builder.AddAttribute(21, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, toggleInfo));
            // Blazor writes a boolean attribute value of true as the bare attribute and leaves the
            // attribute out when the value is false.
            builder.AddAttribute(22, "aria-expanded", expanded);
            builder.AddAttribute(23, "class", InfoButtonClass);
            builder.AddAttribute(24, "style", "width:24px;height:20px;font-size:1em;");
            builder.AddAttribute(25, "title", Loc.Localize("ShowHideHelp"));
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The box shows the raw numeric rating with a colour class derived from it. It is hidden
        /// from screen readers, so callers must supply the spoken text separately.
        /// </summary>
        private void AddEvaluationBox(RenderTreeBuilder builder, int sequence, int? evaluation)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "evaluationbox " + SubsEvaluation.EvaluationColorClass(evaluation));
            builder.AddAttribute(2, "aria-hidden", "true");
            // A null rating adds empty content, so the box stays blank with whatever class
            // EvaluationColorClass returns for null.
            builder.AddContent(3, evaluation);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Shows the scenario name and then one of three bodies chosen by the relevance flags.
        /// Expo_Relevance_None wins over the other flags, and IsProcessAid wins over the material
        /// inputs. The same order is used in CalculateCirc.
        /// </summary>
        private void AddInputSections(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "p-0");
            builder.AddAttribute(2, "id", "sectionRelevant");
            builder.AddAttribute(3, "aria-label", Loc.Localize("SD_Circ_HeaderScenario"));
            AddSectionHeader(builder, 4, "my-1", "headerScenario", Loc.Localize("SD_Circ_HeaderScenario"));
            AddInfoText(builder, 5, Loc.Localize("SD_Circ_InfoSzenario"), "my-1");

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "flex-fill d-flex flex-column mb-2 p-1 bg-light");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "ms-1 bg-light fg-zenterix-dunkelflieder fs-6 fw-bold");
            // Names of zero or one character count as no scenario, and the not-selected text is
            // shown instead.
            if (SzenarioName.Length > 1)
            {
                builder.AddContent(10, SzenarioName);
            }
            else
            {
                builder.OpenElement(11, "span");
                builder.AddContent(12, Loc.Localize("SD_Circ_SzenarioNotSelected"));
                builder.CloseElement();
            }
            builder.CloseElement();
            // The process-aid note sits inside the scenario box, under the name.
            if (Expo_Relevance_IsProcessAid)
            {
                builder.OpenElement(13, "div");
                builder.AddAttribute(14, "class", "small fg-zenterix-dunkelflieder ms-1");
                builder.AddContent(15, Loc.Localize("SD_Circ_InfoProcessHelper"));
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();

            // These sections are added after the scenario section closes, as its siblings, not
            // inside it.
            if (!Expo_Relevance_None)
            {
                if (Expo_Relevance_IsProcessAid)
                {
                    AddProcessAidSection(builder, 16);
                }
                else
                {
                    AddMaterialSection(builder, 17);
                }
            }
            else
            {
                AddInfoText(builder, 18, Loc.Localize("SD_Circ_InfoNotRelevant"), null, "warning", "fg-zenterix-dunkelflieder");
            }
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders up to three process-aid dropdowns in a cascade. The mixing question appears only
        /// when the recycling answer is not option 500004, and the separation question only when
        /// the mixing answer is option 501002. CalculateCirc follows a related cascade on the
        /// resulting ratings.
        /// </summary>
        private void AddProcessAidSection(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "id", "sectionNoMaterialOrProduct");
            AddSectionHeader(builder, 2, "my-2", "headerNoMaterialOrProduct", Loc.Localize("SD_Circ_HeaderNoMaterialOrProduct"));

            // This is the only dropdown that passes localizeHtml as true, so its option texts are
            // rendered as HTML markup.
            AddPicklistSelect(builder, 3, "col-4", Loc.Localize("SD_Circ_LabelShareRecycling"), false, "selectReuse", "selectReuseHelp",
                Loc.Localize("SD_Circ_LabelShareRecyclingHelp"), Substance.Circ_ProcessAid_Recycling,
                value => Substance.Circ_ProcessAid_Recycling = value, () => Substance.Circ_ProcessAid_Recycling, PicklistRecycling, true);

            // This condition reads the value saved in the substance, which setValue has already
            // updated before the re-render that follows a change. The dependent dropdowns
            // therefore appear or disappear right away.
            if (Substance.Circ_ProcessAid_Recycling != 500004)
            {
                AddPicklistSelect(builder, 4, "col-4", Loc.Localize("SD_Circ_LabelMixed"), false, "selectMixedWithOtherSubstances", "selectMixedWithOtherSubstancesHelp",
                    Loc.Localize("SD_Circ_LabelMixedHelp"), Substance.Circ_ProcessAid_MixedWithOtherSubstances,
                    value => Substance.Circ_ProcessAid_MixedWithOtherSubstances = value, () => Substance.Circ_ProcessAid_MixedWithOtherSubstances, PicklistMixedWithOtherSubstances);

                if (Substance.Circ_ProcessAid_MixedWithOtherSubstances == 501002)
                {
                    AddPicklistSelect(builder, 5, "col-4", Loc.Localize("SD_Circ_LabelSeparationPossible"), false, "selectSeparation", null,
                        Loc.Localize("SD_Circ_LabelSeparationPossibleHelp"), Substance.Circ_ProcessAid_Separation,
                        value => Substance.Circ_ProcessAid_Separation = value, () => Substance.Circ_ProcessAid_Separation, PicklistSeparation);
                }
            }
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders the material dropdown and then the follow-up inputs for the chosen material. The
        /// case values and their labels match those in CalculateCirc. The first case value there,
        /// 503001, has no case here and, like 503012 and unknown ids, falls to default, so only the
        /// material dropdown is shown.
        /// </summary>
        private void AddMaterialSection(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "p-0");
            builder.AddAttribute(2, "id", "sectionIntegrationInMaterialOrProduct");
            builder.AddAttribute(3, "aria-label", Loc.Localize("SD_Circ_HeaderIntegratedChemicalsAria"));
            AddSectionHeader(builder, 4, "my-2", "headerIntegrationInMaterialOrProduct", Loc.Localize("SD_Circ_HeaderIntegratedChemicals"));

            // Expo_Relevance_Coating only adds a notice here. Its effect on ratings, forcing
            // recycling to 5 and setting Circ_Recycling_NotPossible, happens in CalculateCirc.
            if (Expo_Relevance_Coating)
            {
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "h6 fg-zenterix-dunkelflieder");
                builder.AddContent(7, Loc.Localize("SD_Circ_InfoCoating"));
                builder.CloseElement();
            }

            AddPicklistSelect(builder, 8, "col-10", Loc.Localize("SD_Circ_SelectMaterial"), false, "selectMaterial", null,
                Loc.Localize("SD_Circ_SelectMaterialHelp"), Substance.Circ_Integrated_Materials,
                value => Substance.Circ_Integrated_Materials = value, () => Substance.Circ_Integrated_Materials, PicklistSelectMaterial);

            // Each case uses its own sequence numbers because each call sits at a different source
            // position, so switching material lets Blazor replace one block of inputs with another
            // cleanly.
            switch (Substance.Circ_Integrated_Materials)
            {
                case 503002: //Ceramic
                    AddMaterialHeader(builder, 9, Loc.Localize("SD_Circ_CeramicHeader"));
                    AddPicklistSelect(builder, 10, "col-10", Loc.Localize("SD_Circ_CeramicLabel"), true, "selectKeramik", null,
                        "...", Substance.Circ_Integrated_Ceramic,
                        value => Substance.Circ_Integrated_Ceramic = value, () => Substance.Circ_Integrated_Ceramic, PicklistKeramik);
                    break;
                case 503003: //Glass
                    AddMaterialHeader(builder, 11, Loc.Localize("SD_Circ_GlassHeader"));
                    // Circ_Recycling_NotPossible is set by CalculateCirc from the coating flag.
                    // Because OnInitializedAsync runs CalculateCirc before the first render, it is
                    // current when this is drawn.
                    if (!Substance.Circ_Recycling_NotPossible)
                    {
                        AddPicklistSelect(builder, 12, "col-10", Loc.Localize("SD_Circ_GlassLabel"), false, "selectGlas", null,
                            Loc.Localize("SD_Circ_GlassLabelHelp"), Substance.Circ_Integrated_Glass,
                            value => Substance.Circ_Integrated_Glass = value, () => Substance.Circ_Integrated_Glass, PicklistGlas);
                    }
                    else
                    {
                        // When recycling is ruled out, a text replaces the glass recycling
                        // dropdown, and only the contamination question is left.
                        builder.OpenElement(13, "span");
                        builder.AddContent(14, Loc.Localize("SD_Circ_GlassRecycling"));
                        builder.CloseElement();
                    }
                    AddPicklistSelect(builder, 15, "col-10", Loc.Localize("SD_Circ_GlassInfoContainerGlass"), false, "selectGlasKontamination", null,
                        "..", Substance.Circ_Integrated_GlassContamination,
                        value => Substance.Circ_Integrated_GlassContamination = value, () => Substance.Circ_Integrated_GlassContamination, PicklistGlasKontamination);
                    break;
                case 503004: //Metal
                    AddMaterialHeader(builder, 16, Loc.Localize("SD_Circ_MetalHeader"));
                    AddPicklistSelect(builder, 17, "col-10", Loc.Localize("SD_Circ_MetalLabel"), false, "selectMetallKontamination", null,
                        "..", Substance.Circ_Integrated_MetalContamination,
                        value => Substance.Circ_Integrated_MetalContamination = value, () => Substance.Circ_Integrated_MetalContamination, PicklistMetallKontamination);
                    break;
                case 503005: //Paper
                    AddMaterialHeader(builder, 18, Loc.Localize("SD_Circ_PaperHeader"));
                    AddPicklistSelect(builder, 19, "col-10", Loc.Localize("SD_Circ_PaperLabel"), false, "selectPapierKontamination", null,
                        Loc.Localize("SD_Circ_PaperLabelHelp"), Substance.Circ_Integrated_PaperContamination,
                        value => Substance.Circ_Integrated_PaperContamination = value, () => Substance.Circ_Integrated_PaperContamination, PicklistPapierKontamination);
                    break;
                case 503006: //Leather
                    // Leather, wood and composite have no inputs; the second text tells the user
                    // why, and CalculateCirc assigns their ratings directly.
                    AddMaterialHeader(builder, 20, Loc.Localize("SD_Circ_LeatherHeader"), Loc.Localize("SD_Circ_LeatherInfo"));
                    break;
                case 503007: //Wood
                    AddMaterialHeader(builder, 21, Loc.Localize("SD_Circ_WoodHeader"), Loc.Localize("SD_Circ_WoodInfo"));
                    break;
                case 503008: //Plastic
                    AddMaterialHeader(builder, 22, Loc.Localize("SD_Circ_PlasticHeader"));
                    // For plastic only the recycling dropdown is hidden when recycling is ruled
                    // out. Both contamination dropdowns are always shown, because CalculateCirc
                    // reads them whatever the coating state.
                    if (!Substance.Circ_Recycling_NotPossible)
                    {
                        AddPicklistSelect(builder, 23, "col-11", Loc.Localize("SD_Circ_PlasticLabelRecycling"), false, "selectKunststoffRecycling", null,
                            "..", Substance.Circ_Integrated_PlasticRecycling,
                            value => Substance.Circ_Integrated_PlasticRecycling = value, () => Substance.Circ_Integrated_PlasticRecycling, PicklistKunststoffRecycling);
                    }
                    // The rating from this first contamination answer decides in CalculateCirc
                    // whether the binding answer below is used at all.
                    AddPicklistSelect(builder, 24, "col-4", Loc.Localize("SD_Circ_PlasticLabelCollection"), true, "selectKunststoffKontaminationKreislauf", null,
                        "..", Substance.Circ_Integrated_PlasticContaminationSpecificRecycling,
                        value => Substance.Circ_Integrated_PlasticContaminationSpecificRecycling = value, () => Substance.Circ_Integrated_PlasticContaminationSpecificRecycling, PicklistKunststoffKontaminationKreislauf);
                    AddPicklistSelect(builder, 25, "col-11", Loc.Localize("SD_Circ_PlasticLabelBound"), true, "selectKunststoffKontaminationBindung", null,
                        "..", Substance.Circ_Integrated_PlasticContaminationBinding,
                        value => Substance.Circ_Integrated_PlasticContaminationBinding = value, () => Substance.Circ_Integrated_PlasticContaminationBinding, PicklistKunststoffKontaminationBindung);
                    break;
                case 503009: //Polymer Rubber
                    AddMaterialHeader(builder, 26, Loc.Localize("SD_Circ_PolymerRubberHeader"));
                    // Polymer rubber and textiles likewise hide only their recycling dropdown when
                    // recycling is ruled out.
                    if (!Substance.Circ_Recycling_NotPossible)
                    {
                        AddPicklistSelect(builder, 27, "col-4", Loc.Localize("SD_Circ_PolymerRubberRecycling"), false, "selectPolymerGummi", null,
                            Loc.Localize("SD_Circ_PolymerRubberRecyclingHelp"), Substance.Circ_Integrated_PolymerRubber,
                            value => Substance.Circ_Integrated_PolymerRubber = value, () => Substance.Circ_Integrated_PolymerRubber, PicklistPolymerGummi);
                    }
                    break;
                case 503010: //Fibers Textiles
                    AddMaterialHeader(builder, 28, Loc.Localize("SD_Circ_TextilesHeader"));
                    if (!Substance.Circ_Recycling_NotPossible)
                    {
                        AddPicklistSelect(builder, 29, "col-5", Loc.Localize("SD_Circ_TextilesLabelMixed"), false, "selectFasernTextilienRecycling", null,
                            "..", Substance.Circ_Integrated_FibersTextilesRecycling,
                            value => Substance.Circ_Integrated_FibersTextilesRecycling = value, () => Substance.Circ_Integrated_FibersTextilesRecycling, PicklistFasernTextilienRecycling);
                    }
                    AddPicklistSelect(builder, 30, "col-11", Loc.Localize("SD_Circ_TextilesLabelBound"), false, "selectFasernTextilienKontamination", null,
                        "..", Substance.Circ_Integrated_FibersTextilesContamination,
                        value => Substance.Circ_Integrated_FibersTextilesContamination = value, () => Substance.Circ_Integrated_FibersTextilesContamination, PicklistFasernTextilienKontamination);
                    break;
                case 503011: //Composite
                    AddMaterialHeader(builder, 31, Loc.Localize("SD_Circ_CompositeHeader"), Loc.Localize("SD_Circ_CompositeNoFurtherInput"));
                    break;
                default:
                    break;
            }

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Static helpers such as this one use only their arguments, apart from the shared class
        /// constant, so they can be reused for any section.
        /// </summary>
        private static void AddSectionHeader(RenderTreeBuilder builder, int sequence, string margin, string headerId, string text)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", $"col col-12 flex-fill d-flex flex-row p-1 ps-2 mx-0 {margin} rounded-1 bg-zenterix-dunkelgrau text-white");
            builder.OpenElement(2, "h2");
            builder.AddAttribute(3, "id", headerId);
            builder.AddAttribute(4, "class", "h6 mb-0 me-auto");
            builder.AddContent(5, text);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The info paragraph is added only when info is passed, so materials without extra text
        /// get just the header.
        /// </summary>
        private static void AddMaterialHeader(RenderTreeBuilder builder, int sequence, string header, string info = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "p");
            builder.AddAttribute(1, "class", MaterialHeaderClass);
            builder.AddContent(2, header);
            builder.CloseElement();
            if (info != null)
            {
                builder.OpenElement(3, "p");
                builder.AddContent(4, info);
                builder.CloseElement();
            }
            builder.CloseRegion();
        }

        /// <summary>
        /// Each optional attribute is passed only when the caller gives a non-null value. When a
        /// value is missing, CustomInfoText receives no parameter for it rather than a null.
        /// </summary>
        private static void AddInfoText(RenderTreeBuilder builder, int sequence, string text, string additionalClass, string icon = null, string color = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<CustomInfoText>(0);
            if (icon != null)
            {
                builder.AddAttribute(1, "Icon", icon);
            }
            if (color != null)
            {
                builder.AddAttribute(2, "Color", color);
            }
            builder.AddAttribute(3, "Text", text);
            if (additionalClass != null)
            {
                builder.AddAttribute(4, "AdditionalClass", additionalClass);
            }
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Wraps an InputSelect of int in the shared labelled input component. value is the current
        /// selection captured at render time, setValue writes a new selection back into the
        /// substance, and valueExpression names that same property. A selection change calls
        /// setValue and then CalculateResult, so every choice triggers a full recalculation and a
        /// save attempt.
        /// </summary>
        private void AddPicklistSelect(RenderTreeBuilder builder, int sequence, string widthClass, string labelText, bool hideHelpButton,
            string inputName, string labelHelpId, string helpText, int value, Action<int> setValue,
            Expression<Func<int>> valueExpression, List<PicklistViewModel> picklist, bool localizeHtml = false)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<CustomInputComponent>(0);
            builder.AddAttribute(1, "BootstrapWidthClass", widthClass);
            builder.AddAttribute(2, "LabelFullWidth", true);
            builder.AddAttribute(3, "LabelText", labelText);
            // HideHelpButton is passed as a nullable bool.
            builder.AddAttribute(4, "HideHelpButton", (bool?)hideHelpButton);
            builder.AddAttribute(5, "InputName", inputName);
            // The help id is added only when given, so CustomInputComponent receives no parameter
            // for it otherwise.
            if (labelHelpId != null)
            {
                builder.AddAttribute(6, "LabelHelpId", labelHelpId);
            }
            builder.AddAttribute(7, "HelpText", helpText);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(select =>
            {
                select.OpenComponent<InputSelect<int>>(0);
                select.AddAttribute(1, "id", inputName);
                select.AddAttribute(2, "class", "form-select form-select-sm customdropdown");
                // Value must come from the same property that valueExpression refers to, otherwise
                // the shown selection and the validated field would disagree.
                select.AddAttribute(3, "Value", value);
                // setValue has to run before CalculateResult, because the calculation reads the
                // new selection from the substance, not from this callback's argument.
                select.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<int>(this, async newValue =>
                {
                    setValue(newValue);
                    await CalculateResult();
                }));
                // InputSelect, like every InputBase, needs ValueExpression to build the field
                // identifier that validation messages use; it throws when the expression is
                // missing.
                select.AddAttribute(5, "ValueExpression", valueExpression);
                select.AddAttribute(6, "ChildContent", (RenderFragment)(options => AddPicklistOptions(options, picklist, localizeHtml)));
                select.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Writes one option per picklist entry, sorted by Order_. A null list leaves the dropdown
        /// with no options.
        /// </summary>
        private void AddPicklistOptions(RenderTreeBuilder builder, List<PicklistViewModel> picklist, bool localizeHtml)
        {
            if (picklist == null)
            {
                return;
            }
            // Fixed sequence numbers inside the loop follow Blazor's normal pattern for repeated
            // content; entries are matched by position between renders.
            foreach (var entry in picklist.OrderBy(x => x.Order_))
            {
                builder.OpenElement(0, "option");
                // The option value is the entry id, which InputSelect of int parses back into the
                // int that is stored in the substance.
                builder.AddAttribute(1, "value", entry.Id);
                if (localizeHtml)
                {
                    // LocalizeHtml returns markup that is written unescaped; the other branch adds
                    // escaped plain text.
                    builder.AddContent(2, (MarkupString)Loc.LocalizeHtml(entry.IdLocalize));
                }
                else
                {
                    builder.AddContent(3, Loc.Localize(entry.IdLocalize));
                }
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Builds the browser title from the localized page name and at most the first 100
        /// characters of the substance name; for example, a 250-character name is cut to 100.
        /// </summary>
        private string LocalPageTitle()
        {
            try
            {
                // While Substance is null the null-conditional skips the slice, and the result is
                // the title followed by a space. A null SubstanceName throws inside the slice, and
                // the catch returns the bare title.
                var newTitle = Loc.Localize("SD_Circ_PageTitle") + " " + Substance?.SubstanceName[..Math.Min(100, Substance.SubstanceName.Length)];
                return newTitle;
            }
            catch (System.Exception)
            {
                return Loc.Localize("SD_Circ_PageTitle");
            }
        }

        /// <summary>
        /// Single entry point after any input change and after loading. Both sub-ratings are
        /// recomputed first, then merged, then the form is validated and the result saved.
        /// </summary>
        public async Task CalculateResult()
        {
            await CalculateCirc();
            int[] valueList;

            // A missing sub-rating is passed as -1. For example, ratings 1 and null give the array
            // [1, -1], and CalculateResultingColorByAverage decides how that -1 counts.
            valueList = [Substance.Evaluation_Circ_Recycling ?? -1, Substance.Evaluation_Circ_Contamination ?? -1];
            Substance.Evaluation_Circ = SubsEvaluation.CalculateResultingColorByAverage(valueList);

            // The EditForm reference exists only after the first render. The first run from
            // OnInitializedAsync happens before that, so it skips validation and requests a save
            // directly.
            if (editForm != null)
            {
                var context = editForm.EditContext;
                var success = context.Validate();
                await SaveIfValid(success);
            }
            else
            {
                await SaveIfValid(true);
            }
        }

        private void ChangeUseCase()
        {

        }


        /// <summary>
        /// calculate
        /// </summary>
        /// <returns></returns>
        public async Task CalculateCirc()
        {
            // Message is cleared on each run, so a hint from an earlier calculation disappears
            // once it no longer applies.
            Message = "";

            // Not relevant sets both ratings to -2 and skips everything else, including the
            // coating logic, so Circ_Recycling_NotPossible keeps its previous value.
            if (Expo_Relevance_None)
            {
                Substance.Evaluation_Circ_Recycling = -2;
                Substance.Evaluation_Circ_Contamination = -2;
                return;
            }

            // A process aid is rated in a cascade. If the recycling rating is 5 it stops, with
            // contamination at -2. If the mixing rating is 1 it stops with an end-of-input
            // message. If the mixing rating is 5, the separation rating replaces it and the method
            // stops. Any other mixing rating falls through to the coating and material steps
            // below.
            if (Expo_Relevance_IsProcessAid)
            {
                Substance.Evaluation_Circ_Recycling = await SubsEvaluation.GetColorFromPicklist("500", Substance.Circ_ProcessAid_Recycling);
                if (Substance.Evaluation_Circ_Recycling == 5)
                {
                    Substance.Evaluation_Circ_Contamination = -2;
                    Message = Loc.Localize("SD_Circ_NoFurtherInput");
                    return; //no further input is possible
                }
                // The separation picklist "502" is read only when the mixing rating is 5, which
                // matches the dropdown cascade in AddProcessAidSection.
                Substance.Evaluation_Circ_Contamination = await SubsEvaluation.GetColorFromPicklist("501", Substance.Circ_ProcessAid_MixedWithOtherSubstances);

                if (Substance.Evaluation_Circ_Contamination == 1)
                {
                    Message = Loc.Localize("SD_Circ_EditEnd");
                    return;
                }
                if (Substance.Evaluation_Circ_Contamination == 5)
                {
                    Substance.Evaluation_Circ_Contamination = await SubsEvaluation.GetColorFromPicklist("502", Substance.Circ_ProcessAid_Separation);
                    return;
                }
            }

            // Zero means no override. A positive value replaces the recycling rating after the
            // material switch, whatever rating the material produced.
            int overwriteRecyclingColor = 0;

            //Special handling if substance used as Coating (this information is coming from Exposition Registry)
            if (Expo_Relevance_Coating)
            {
                // Circ_Recycling_NotPossible is reset on every run that reaches this point, so
                // removing the coating flag makes the hidden recycling dropdowns appear again.
                Message = Loc.Localize("SD_Circ_InfoWhenSubstanceIsCoating");
                overwriteRecyclingColor = 5; //recyling is not possible
                Substance.Circ_Recycling_NotPossible = true; //this info is needed later for special preocessing of plastics
            }
            else
            {
                Substance.Circ_Recycling_NotPossible = false; //this info is needed later for special preocessing of plastics
            }

            // Each case sets both ratings, from a fixed number or from a picklist lookup of the
            // stored selection. Ids without a case, including an unset material, leave the ratings
            // as they were before this run.
            switch (Substance.Circ_Integrated_Materials)
            {
                case 503001: //value is not relevant so do not show an circularity information
                    Substance.Evaluation_Circ_Recycling = -1;
                    Substance.Evaluation_Circ_Contamination = -1;
                    break;
                case 503002: //Ceramic
                    Substance.Evaluation_Circ_Recycling = 5;
                    Substance.Evaluation_Circ_Contamination = await SubsEvaluation.GetColorFromPicklist("505", Substance.Circ_Integrated_Ceramic);
                    break;
                case 503003: //Glass
                    Substance.Evaluation_Circ_Recycling = await SubsEvaluation.GetColorFromPicklist("506", Substance.Circ_Integrated_Glass);
                    // Glass options 506003 and 506004 force the contamination rating to 3, and the
                    // contamination answer is ignored; any other glass option looks up picklist
                    // "507".
                    if (Substance.Circ_Integrated_Glass == 506003 || Substance.Circ_Integrated_Glass == 506004)
                    {
                        Substance.Evaluation_Circ_Contamination = 3;
                    }
                    else
                    {
                        Substance.Evaluation_Circ_Contamination = await SubsEvaluation.GetColorFromPicklist("507", Substance.Circ_Integrated_GlassContamination);
                    }
                    break;
                case 503004: //Metal
                    Substance.Evaluation_Circ_Recycling = 1;
                    Substance.Evaluation_Circ_Contamination = await SubsEvaluation.GetColorFromPicklist("508", Substance.Circ_Integrated_MetalContamination);
                    break;
                case 503005: //Paper
                    // Paper recycling depends only on the BecomesMaterial flag, 1 when set and 5
                    // otherwise. The paper recycling list loaded in OnInitializedAsync is not
                    // consulted here.
                    if (Expo_Relevance_BecomesMaterial)
                    {
                        Substance.Evaluation_Circ_Recycling = 1;
                    }
                    else
                    {
                        Substance.Evaluation_Circ_Recycling = 5;
                    }
                    Substance.Evaluation_Circ_Contamination = await SubsEvaluation.GetColorFromPicklist("510", Substance.Circ_Integrated_PaperContamination);
                    break;
                case 503006: //Leather
                    Substance.Evaluation_Circ_Recycling = 1;
                    Substance.Evaluation_Circ_Contamination = 3;
                    break;
                case 503007: //Wood
                    Substance.Evaluation_Circ_Recycling = -2;
                    Substance.Evaluation_Circ_Contamination = 3;
                    break;
                case 503008: //Plastic
                    Substance.Evaluation_Circ_Recycling = await SubsEvaluation.GetColorFromPicklist("511", Substance.Circ_Integrated_PlasticRecycling);

                    var colorPlastik = await SubsEvaluation.GetColorFromPicklist("512", Substance.Circ_Integrated_PlasticContaminationSpecificRecycling);
                    // When the collection answer rates 1, contamination is 1 and the binding
                    // answer is not read. Any other rating, such as 3, is replaced by the binding
                    // answer's rating from "513".
                    if (colorPlastik == 1)
                    {
                        Substance.Evaluation_Circ_Contamination = 1;
                    }
                    else
                    {
                        Substance.Evaluation_Circ_Contamination = await SubsEvaluation.GetColorFromPicklist("513", Substance.Circ_Integrated_PlasticContaminationBinding);
                    }

                    break;
                case 503009: //Polymer Rubber
                    Substance.Evaluation_Circ_Recycling = await SubsEvaluation.GetColorFromPicklist("516", Substance.Circ_Integrated_PolymerRubber);
                    Substance.Evaluation_Circ_Contamination = 3;
                    break;
                case 503010: //Fibers Textiles
                    Substance.Evaluation_Circ_Recycling = await SubsEvaluation.GetColorFromPicklist("514", Substance.Circ_Integrated_FibersTextilesRecycling);
                    Substance.Evaluation_Circ_Contamination = await SubsEvaluation.GetColorFromPicklist("515", Substance.Circ_Integrated_FibersTextilesContamination);
                    break;
                case 503011: //Composite
                    Substance.Evaluation_Circ_Recycling = 5;
                    Substance.Evaluation_Circ_Contamination = -2;  // kein Wert ausgefüllt!
                    break;
                case 503012: //Other
                    Substance.Evaluation_Circ_Recycling = 0; // not specified but red is not expressive
                    Substance.Evaluation_Circ_Contamination = 0; // not specified but red is not expressive
                    break;
                default:
                    break;
            }

            // Example: a coated substance in metal first gets a recycling rating of 1 from the
            // switch, which is then replaced by 5. The override applies even when the material is
            // 503001, where the switch had set -1.
            if (overwriteRecyclingColor > 0)
            {
                Substance.Evaluation_Circ_Recycling = overwriteRecyclingColor;
            }
        }

        /// <summary>
        /// save to database
        /// </summary>
        /// <param name="success"></param>
        /// <returns></returns>
        private async Task SaveIfValid(bool success)
        {
            // While a save or its 1.5-second confirmation is running, a further save request is
            // remembered and carried out once Busy clears.
            if (Busy) { SavePending = success; return; } //no multiple starts
            // A failed validation clears both banners without saving; the ValidationSummary
            // already shows what is wrong.
            if (!success)
            {
                Success = false;
                Error = false;
                return;
            }

            // Busy is set before the awaited update, so any input change made during the save or
            // the banner delay is queued and not started alongside it.
            Busy = true;
            if (Substance != null)
            {
                try
                {
                    await Data.substanceUpdate(Substance);
                    Success = true;
                    Error = false;
                    // StateHasChanged is needed because this method also runs from
                    // OnInitializedAsync and from chained calls, outside a normal event handler
                    // render.
                    StateHasChanged();

                    // Busy stays true while the success banner is visible, so changes made in
                    // these 1.5 seconds are saved afterwards.
                    await Task.Delay(1500);
                    Success = false;
                    StateHasChanged();

                    Busy = false;
                }
                catch (System.Exception ex)
                {
                    Success = false;
                    Error = true;
                    ErrorMessage = ex.Message;
                    // Busy is cleared on failure too, so later changes can try to save again while
                    // the error banner stays visible.
                    Busy = false;
                }
                // Only one pending save is kept. For example, three changes during the delay lead
                // to a single follow-up save of the current substance, which by then holds all
                // three changes.
                if (SavePending)
                {
                    SavePending = false;
                    // The recursive call passes true because the pending flag is only true when
                    // the queued request had validated.
                    await SaveIfValid(true);
                }
            }
        }


        /// <summary>
        /// initialized
        /// </summary>
        /// <returns></returns>
        protected override async Task OnInitializedAsync()
        {
            if (Id != null)
            {
                try
                {
                    Success = false;
                    // The substance is read before the picklists, so if any step throws, Substance
                    // may already be set; the form then renders with some lists still null and
                    // with the error banner.
                    Substance = await Data.substanceRead(Id);
                    PicklistRecycling = await Data.getPicklist("500");
                    PicklistMixedWithOtherSubstances = await Data.getPicklist("501");
                    PicklistSeparation = await Data.getPicklist("502");
                    PicklistSelectMaterial = await Data.getPicklist("503");
                    PicklistKeramik = await Data.getPicklist("505");
                    PicklistGlas = await Data.getPicklist("506");
                    PicklistGlasKontamination = await Data.getPicklist("507");
                    PicklistMetallKontamination = await Data.getPicklist("508");
                    PicklistPapierRecycling = await Data.getPicklist("509");
                    PicklistPapierKontamination = await Data.getPicklist("510");
                    PicklistKunststoffRecycling = await Data.getPicklist("511");
                    PicklistKunststoffKontaminationKreislauf = await Data.getPicklist("512");
                    PicklistKunststoffKontaminationBindung = await Data.getPicklist("513");
                    PicklistFasernTextilienRecycling = await Data.getPicklist("514");
                    PicklistFasernTextilienKontamination = await Data.getPicklist("515");
                    PicklistPolymerGummi = await Data.getPicklist("516");

                    if (Substance.IsGas)
                    {
                        var expoPicklist = await Data.getPicklist("415"); //Picklist for gas release time
                        // An Expo_GasRelease of null is looked up as option 415001. When no entry
                        // matches, TimeOfGasRelease stays empty and the gas note shows the two
                        // texts with nothing between them.
                        if (expoPicklist != null && Substance != null)
                        {
                            var result = expoPicklist.Where(x => x.Id == (Substance.Expo_GasRelease ?? 415001)).FirstOrDefault();
                            if (result != null)
                            {
                                TimeOfGasRelease = Loc.Localize(result.IdLocalize.ToString());
                            }
                        }
                        await SubsEvaluation.EvaluationCircularityWhenGas(Substance);
                    }
                    else
                    {
                        // When the use-case id converts to an empty string, the lookup is skipped
                        // and the user is asked to choose a scenario. When a non-empty id finds no
                        // use case, nothing is calculated and no message is set.
                        var id = Substance.UseCaseId.ToString();
                        if (id != null && id.Length > 0)
                        {
                            var useCase = await Data.usecaseById(id);
                            if (useCase != null)
                            {
                                SzenarioName = useCase.UseCaseName;

                                // Relevance details 1 to 4 mark the scenario as not relevant. A
                                // null detail is treated as 5, which is not in the set, so the
                                // flag stays false.
                                if (new int[] { 1, 2, 3, 4 }.Contains(useCase.Expo_Relevance_21_Details ?? 5))
                                {
                                    Expo_Relevance_None = true;
                                }

                                // The flags are set before CalculateResult because CalculateCirc
                                // reads all four.
                                Expo_Relevance_IsProcessAid = useCase.Expo_Relevance_2_IsProcessAid;
                                // Detail value 3 marks a coating and 1 marks a substance that
                                // becomes material; other values leave both flags false.
                                Expo_Relevance_Coating = (useCase.Expo_Relevance_22_Details == 3);
                                Expo_Relevance_BecomesMaterial = (useCase.Expo_Relevance_22_Details == 1);
                                // The early return skips nothing after it in this method. Loading
                                // errors, including a failed first save, reach the catch below and
                                // show in the error banner.
                                await CalculateResult();
                                return;
                            }
                        }
                        else
                        {
                            Message = Loc.Localize("SD_Cirs_MessageSelectSzenario");
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // Setting Error without a Substance leads BuildRenderTree to show the
                    // load-failure alert in place of the loading note.
                    this.ErrorMessage = ex.Message;
                    this.Error = true;
                }
            }
        }

        /// <summary>
        /// Injected services: SubsEvaluation turns selections into ratings, Data reads and updates
        /// substances, picklists and use cases, and Loc supplies every visible text.
        /// </summary>
        [Inject]
        private SubstanceEvaluation SubsEvaluation { get; set; }
        [Inject]
        private NavigationManager Nav { get; set; } = default!;
        [Inject]
        private IDataService Data { get; set; } = default!;
        [Inject]
        private LocService Loc { get; set; }
        // Error message string.
        private string ErrorMessage = string.Empty;
        // A save requested while another was running.
        private bool SavePending;

        /// <summary>
        /// Warning hint shown above the results, set by CalculateCirc or by OnInitializedAsync.
        /// </summary>
        private string Message { get; set; } = string.Empty;

        /// <summary>
        /// Use-case name shown in the scenario box. Empty until a use case is found, which makes
        /// AddInputSections show the not-selected text.
        /// </summary>
        private string SzenarioName { get; set; } = "";

        /// <summary>
        /// Both help texts start hidden; each info toggle in the result table flips one of these.
        /// </summary>
        private bool HideInfo { get; set; } = true;
        private bool HideInfoContamination { get; set; } = true;

        /// <summary>
        /// Localized gas release time, inserted into the gas note by FormContent.
        /// </summary>
        private string TimeOfGasRelease { get; set; } = string.Empty;
    }
}
