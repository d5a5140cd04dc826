/*
 * Shows and edits the human-hazard evaluation of one substance, chosen by the optional route Id.
 * OnInitializedAsync reads the substance and the endocrine picklist, sorts the substance's
 * H-phrases into four category lists and runs the human-hazard evaluation once. BuildRenderTree
 * then builds the page by hand through BuildForm and its section builders, which read those lists
 * and the Error, Success and Message state. Choosing an endocrine value writes it into the
 * substance, re-runs the evaluation, validates the form and saves through SaveIfValid. In
 * SaveIfValid, the Busy and SavePending flags make sure only one save runs at a time.
 */
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using ChemSelectUI.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

namespace ChemSelectUI.Pages
{
    /// <summary>
    /// The Id segment is optional. Without an Id, OnInitializedAsync loads nothing, so Substance
    /// stays null, Error stays false and the page keeps showing the loading text.
    /// </summary>
    [Route("/substance/humanhazard/{Id?}")]
    public class SubstanceHumanHazard : ComponentBase
    {
        /// <summary>
        /// Substance stays null until loading succeeds. BuildRenderTree checks it before building
        /// the form, and every section builder receives a copy that is not null.
        /// </summary>
        public SubstanceViewModel? Substance { get; set; }
        /// <summary>
        /// These are the options of the endocrine select. While the list is null, the select is
        /// rendered with no options.
        /// </summary>
        private List<PicklistViewModel>? PickListEndocrine { get; set; }
        public EventCallback<bool> ValidationResult { get; set; }
        [Parameter] public string? Id { get; set; }
        /// <summary>
        /// Busy is true while an update is running and for the whole 1500 ms that the success
        /// message is shown.
        /// </summary>
        public bool Busy { get; set; }
        /// <summary>
        /// SavePending holds only one waiting request. A later request made while Busy overwrites
        /// an earlier one.
        /// </summary>
        private bool SavePending;

        /// <summary>
        /// ErrorMessage holds the message of the last caught exception. It is used by both error
        /// alerts, the one before the form exists and the one inside it.
        /// </summary>
        private string ErrorMessage = String.Empty;
        /// <summary>
        /// SubsEvaluation calculates the evaluation fields of the substance and maps an evaluation
        /// value to a CSS color class and to readable text.
        /// </summary>
        [Inject] private SubstanceEvaluation SubsEvaluation { get; set; }
        
        [Inject] private NavigationManager Nav { get; set; }
        [Inject] private IDataService Data { get; set; }
        [Inject] private LocService Loc { get; set; }
        /// <summary>
        /// Message is rendered as a label under the header only when it is not empty.
        /// </summary>
        string Message { get; set; } = string.Empty;
        /// <summary>
        /// The render tree captures this reference. Save dereferences it with !, so Save may only
        /// run after the EditForm has been rendered once.
        /// </summary>
        private EditForm? editForm;
        /// <summary>
        /// Error switches on the red alert. Success shows the saved message in the header.
        /// </summary>
        private bool Error;
        private bool Success;

        /// <summary>
        /// These four lists are filled during initialization. BuildEvaluationTable iterates them
        /// with !, so they must be set whenever Substance is not null.
        /// </summary>
        private List<HPhraseViewModel>? CmrHphrases;
        private List<HPhraseViewModel>? HormoneHphrases;
        private List<HPhraseViewModel>? OtherRiskHphrases;
        private List<HPhraseViewModel>? DermalHphrases;

        /// <summary>
        /// get the name of an evaluation property color
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string EvaluationColor(int? value)
        {
            return SubsEvaluation.EvaluationColor(value);
        }

        private async Task OnInput(string value)
        {
            // The evaluation is recalculated before saving, so the saved substance and the
            // evaluation boxes already reflect the new input.
            await SubsEvaluation.EvaluationHumanHazard(Substance); // re-calculate debatable criteria
            await Save();
        }

        /// <summary>
        /// save only if all input parameter are valid
        /// </summary>
        /// <param name="success"></param>
        /// <returns></returns>
        private async Task SaveIfValid(bool success)
        {
            // A save that starts while another is still running, or while the success message is
            // still showing, is remembered and made once that save has finished.
            if (Busy) { SavePending = success; return; }
            // The Busy check runs first, so a failed request made during a save is stored as a
            // pending false. Example: a valid change followed by an invalid one while Busy leaves
            // SavePending false, and no follow-up save runs. Outside Busy, clearing both flags
            // removes a stale success or error alert.
            if (!success)
            {
                Success = Error = false;
                return;
            }
            // Busy is set before the first await. A second call that arrives while the update is
            // running is then queued instead of running in parallel.
            Busy = true;

            if (Substance != null)
            {
                try
                {
                    // The whole view model, including the evaluation fields just recalculated, is
                    // sent in one update.
                    await Data.substanceUpdate(Substance);
                    Success = true;
                    Error = false;

                    // The success message is rendered first, kept on screen for 1500 ms and then
                    // hidden. Busy stays true for the whole delay, so a second change made inside
                    // that window is saved after it.
                    StateHasChanged();
                    await Task.Delay(1500);
                    Success = false;
                    StateHasChanged();
                    Busy = false;
                }
                catch (Exception e)
                {
                    Success = false;
                    Error = true;
                    // The exception text is shown in the red alert inside the form.
                    ErrorMessage = e.Message;
                    // Busy is also reset on failure, so the next change can be saved. There is no
                    // delay here. The error alert stays until a later save succeeds or a failed
                    // validation clears it.
                    Busy = false;
                }
                // A queued request is replayed once the current save is done, and it uses the
                // current state of Substance. Example: a change at 0 s starts a save, a second
                // change at 0.5 s sets SavePending, and when Busy drops after the 1500 ms delay,
                // the second save runs. The replayed call can itself pick up a further pending
                // request.
                if (SavePending)
                {
                    SavePending = false;
                    await SaveIfValid(true);
                }
            }
        }

        protected override async Task OnInitializedAsync()
        {
            if (Id != null)
            {
                try
                {
                    // Success is cleared so that no save message is shown for a freshly loaded
                    // substance.
                    Success = false;
                    // The substance is read by its route Id string. The picklist is loaded only
                    // after the substance has been read.
                    Substance = await Data.substanceRead(Id); // get substance
                    PickListEndocrine = await Data.getPicklist("101"); // get picklist for Endocrine
                    // Each list keeps the phrases whose score in its category is above 1, so one
                    // phrase can appear in several lists. Example: a phrase with HumanRisk_CMR 2
                    // and HumanRisk_Dermal 3 appears in CmrHphrases and DermalHphrases, while a
                    // phrase with every score at 1 or below appears in none.
                    CmrHphrases = Substance.Substance_HPhrases!.Where(x => x.HPhrase.HumanRisk_CMR > 1).Select(x => x.HPhrase).ToList();
                    HormoneHphrases = Substance.Substance_HPhrases!.Where(x => x.HPhrase.HumanRisk_Hormone > 1).Select(x => x.HPhrase).ToList();
                    OtherRiskHphrases = Substance.Substance_HPhrases!.Where(x => x.HPhrase.HumanRisk_Other > 1).Select(x => x.HPhrase).ToList();
                    DermalHphrases = Substance.Substance_HPhrases!.Where(x => x.HPhrase.HumanRisk_Dermal > 1).Select(x => x.HPhrase).ToList();

                    // calculate evaluation for human risk
                    await SubsEvaluation.EvaluationHumanHazard(Substance);
                    // Error is cleared only after loading, filtering and evaluation have all
                    // succeeded.
                    Error = false;
                }
                catch (Exception e)
                {
                    // If loading fails, Substance can stay null. The page then renders the title
                    // and the error alert.
                    ErrorMessage = e.Message;
                    Error = true;
                }
            }
        }


        /// <summary>
        /// Save is reached from OnInput after an endocrine selection. If the form is invalid,
        /// nothing is saved and the Success and Error flags are left as they are, while the
        /// ValidationSummary shows the messages.
        /// </summary>
        private async Task Save()
        {
            // Validate runs the DataAnnotations rules registered by the DataAnnotationsValidator
            // inside the form against Substance.
            var isValid = editForm!.EditContext.Validate();
            if (isValid)
            {
                await SaveIfValid(true);
            }
        }

        /// <summary>
        /// The title is always rendered first. The rest of the page depends on whether Substance
        /// has loaded.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, Loc.Localize("SD_HH_PageTitle"))));
            builder.CloseComponent();

            // While Substance is null, only the title is rendered with the loading text, or with
            // the error once one has occurred.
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
                return;
            }

            // The lambdas capture this local copy, so the form content works on the instance that
            // was checked for null.
            var substance = Substance;
            builder.OpenComponent<EditForm>(4);
            builder.AddAttribute(5, "Model", substance);
            builder.AddAttribute(6, "style", "flex-basis: 100%;");
            // The EditContext argument is not needed here. BuildForm writes the whole form body
            // into the fragment's builder.
            builder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(context => form => BuildForm(form, substance)));
            // Capturing the EditForm instance gives Save access to its EditContext for validation.
            builder.AddComponentReferenceCapture(8, component => editForm = (EditForm)component);
            builder.CloseComponent();
        }

        /// <summary>
        /// content of the edit form
        /// </summary>
        private void BuildForm(RenderTreeBuilder b, SubstanceViewModel substance)
        {
            // The validator attaches the data annotation rules of the model to the form's
            // EditContext. Save relies on it when it calls Validate.
            b.OpenComponent<DataAnnotationsValidator>(0);
            b.CloseComponent();
            b.OpenElement(1, "div");
            b.AddAttribute(2, "class", "container-fluid m-0 pe-1 ps-0");
            b.OpenElement(3, "div");
            b.AddAttribute(4, "class", "row m-0 p-0");
            b.OpenComponent<SubstanceSidebar>(5);
            b.AddAttribute(6, "SubstanceID", substance.Id.ToString());
            b.CloseComponent();
            b.OpenElement(7, "div");
            b.AddAttribute(8, "class", "maincontent col col-12 col-sm-10");
            b.OpenComponent<ValidationSummary>(9);
            b.AddAttribute(10, "class", "mb-0");
            b.CloseComponent();
            if (Error)
            {
                b.AddMarkupContent(11, "<br>");
                b.OpenElement(12, "div");
                b.AddAttribute(13, "class", "alert alert-danger pt-0 pb-0 mb-0");
                b.AddAttribute(14, "lang", "en");
                b.AddContent(15, "Failed to connect or update (");
                b.AddContent(16, ErrorMessage);
                b.AddContent(17, ").");
                b.CloseElement();
            }
            b.OpenElement(18, "div");
            b.AddAttribute(19, "class", "container-fluid row col col-12 px-0 ms-1 mt-1");
            b.AddAttribute(20, "style", "font-size:0.9em;");

            // Each helper is wrapped in its own region, so it can number its frames from 0 without
            // clashing with the sequence numbers used here.
            b.OpenRegion(21);
            BuildHeader(b, substance);
            b.CloseRegion();

            b.OpenRegion(22);
            BuildEvaluationTable(b, substance);
            b.CloseRegion();

            b.OpenRegion(23);
            BuildGeneralInformation(b, substance);
            b.CloseRegion();

            // The endocrine input is rendered only when HH_IsEndocrine_By_Lists is false.
            // BuildGeneralInformation uses the same flag to choose its text.
            if (!substance.HH_IsEndocrine_By_Lists)
            {
                b.OpenRegion(24);
                BuildEndocrineSection(b, substance);
                b.CloseRegion();
            }

            // These four calls close the divs opened at sequence numbers 1, 3, 7 and 18, in
            // reverse order.
            b.CloseElement();
            b.CloseElement();
            b.CloseElement();
            b.CloseElement();
        }

        /// <summary>
        /// title bar with substance name, save message and navigation arrows
        /// </summary>
        private void BuildHeader(RenderTreeBuilder b, SubstanceViewModel substance)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "row m-0 p-0");
            b.OpenElement(2, "div");
            b.AddAttribute(3, "class", "row col-12 d-flex align-items-center mx-0 py-0 rounded bg-zenterix-dunkelflieder");
            b.AddAttribute(4, "style", "color:#303030;");
            b.OpenElement(5, "h1");
            b.AddAttribute(6, "id", "h1Human");
            b.AddAttribute(7, "tabindex", "-1");
            b.AddAttribute(8, "class", "h5 mt-1 me-auto ps-2 col col-9 text-white");
            // The heading shows the substance name with a visually hidden section name after it,
            // so screen readers hear which page this is.
            b.AddContent(9, substance.SubstanceName);
            b.OpenElement(10, "span");
            b.AddAttribute(11, "class", "visually-hidden");
            b.AddContent(12, Loc.Localize("SD_Sidebar_Human"));
            b.CloseElement();
            b.CloseElement();

            // The save text is shown twice. The visible copy sits inside an aria-hidden span
            // together with the check icon, and screen readers read the visually hidden copy.
            if (Success)
            {
                b.OpenElement(13, "div");
                b.AddAttribute(14, "class", "alert alert-success alertCS pt-0 pb-0 mb-0 d-flex");
                b.AddAttribute(15, "role", "alert");
                b.OpenElement(16, "span");
                b.AddAttribute(17, "class", "oi oi-check mb-2");
                b.AddAttribute(18, "aria-hidden", "true");
                b.AddContent(19, "\u00A0\u00A0");
                b.AddContent(20, Loc.Localize("SD_HH_HiddenSaveMessage"));
                b.CloseElement();
                b.OpenElement(21, "span");
                b.AddAttribute(22, "class", "visually-hidden");
                b.AddContent(23, Loc.Localize("SD_HH_HiddenSaveMessage"));
                b.CloseElement();
                b.CloseElement();
            }

            // The two arrows link to the physical-chemical page and the environmental-hazard page
            // of the same substance Id.
            b.OpenComponent<NavArrow>(24);
            b.AddAttribute(25, "id", "LinkPreviousPage");
            b.AddAttribute(26, "NavigationPath", $" /substance/physicalchemical/{substance.Id}");
            b.AddAttribute(27, "TitleString", Loc.Localize("ArrowTitlePrevious"));
            b.AddAttribute(28, "Oi_Icon", "oi-arrow-left");
            b.CloseComponent();
            b.OpenComponent<NavArrow>(29);
            b.AddAttribute(30, "id", "LinkNextPage");
            b.AddAttribute(31, "NavigationPath", $" /substance/environmentalhazard/{substance.Id}");
            b.AddAttribute(32, "TitleString", Loc.Localize("ArrowTitleNext"));
            b.AddAttribute(33, "Oi_Icon", "oi-arrow-right");
            b.CloseComponent();
            b.CloseElement();

            if (!string.IsNullOrEmpty(Message))
            {
                b.OpenElement(34, "label");
                b.AddContent(35, Message);
                b.CloseElement();
            }
            b.CloseElement();
        }

        /// <summary>
        /// table with the overall evaluation and the evaluation of each human hazard category
        /// </summary>
        private void BuildEvaluationTable(RenderTreeBuilder b, SubstanceViewModel substance)
        {
            // The table is marked as presentation. Each category is read out through its h2 or h3
            // headings, which carry the color as text.
            b.OpenElement(0, "section");
            b.AddAttribute(1, "class", "row m-0 p-0");
            b.AddAttribute(2, "aria-label", Loc.Localize("SD_HH_Evaluation_SectionName_Aria"));
            b.OpenElement(3, "table");
            b.AddAttribute(4, "class", "table table-sm table-bordered table-light ms-0 mt-2 rounded rounded-1");
            b.AddAttribute(5, "role", "presentation");

            // overall evaluation
            b.OpenElement(6, "tr");
            b.OpenElement(7, "td");
            b.AddAttribute(8, "aria-hidden", "true");
            b.AddAttribute(9, "style", "width:26px;");
            b.OpenElement(10, "div");
            // The box takes its color class from Evaluation_HH and shows the raw number, which is
            // hidden from screen readers. The visually hidden h2 speaks the color text instead.
            b.AddAttribute(11, "class", "evaluationbox " + SubsEvaluation.EvaluationColorClass(substance.Evaluation_HH));
            b.AddAttribute(12, "aria-hidden", "true");
            b.AddContent(13, substance.Evaluation_HH);
            b.CloseElement();
            b.CloseElement();
            b.AddMarkupContent(14, "<td style=\"width:24px;\"></td><td aria-hidden=\"true\" style=\"width:3px;\"></td>");
            b.OpenElement(15, "td");
            b.AddAttribute(16, "style", "font-weight:bold; font-size:larger;color:#303030;");
            b.OpenElement(17, "h2");
            b.AddAttribute(18, "class", "h5 p-0 m-0 bg-transparent");
            b.AddAttribute(19, "aria-hidden", "true");
            b.AddContent(20, Loc.Localize("SD_HH_Evaluation_Header"));
            b.CloseElement();
            b.OpenElement(21, "h2");
            b.AddAttribute(22, "class", "visually-hidden");
            b.AddContent(23, Loc.Localize("SD_HH_Evaluation_Header"));
            b.AddContent(24, " ");
            b.AddContent(25, SubsEvaluation.EvaluationColorAsText(substance.Evaluation_HH));
            b.CloseElement();
            b.CloseElement();
            b.CloseElement();

            // CMR
            b.OpenRegion(26);
            // The CMR, dermal and other-risk rows have no feedback component. Only the endocrine
            // row has one, and only the other-risk row puts the color text before the box.
            BuildEvaluationRow(b, substance.Evaluation_HH_CMR, "SD_HH_Evaluation_CMR", false, false);
            b.CloseRegion();
            // The general CMR notice comes first in upright text. The matching H-phrases follow in
            // italics.
            if (substance.CMR)
            {
                b.OpenRegion(27);
                BuildInfoRow(b, Loc.Localize("SD_HH_InfoCMR"), false);
                b.CloseRegion();
            }
            // Each iteration opens a region with the same sequence number, which keeps the frame
            // numbers of every phrase row apart.
            foreach (var phrase in CmrHphrases!)
            {
                b.OpenRegion(28);
                BuildInfoRow(b, Loc.Localize(phrase.HSatzTextId), true);
                b.CloseRegion();
            }

            // endocrine
            b.OpenRegion(29);
            BuildEvaluationRow(b, substance.Evaluation_HH_Endokrin, "SD_HH_Evaluation_Endocrine", true, false);
            b.CloseRegion();
            foreach (var phrase in HormoneHphrases!)
            {
                b.OpenRegion(30);
                BuildInfoRow(b, Loc.Localize(phrase.HSatzTextId), true);
                b.CloseRegion();
            }
            // Each list flag adds an upright notice row after the endocrine phrases, and only when
            // the flag is true.
            if (substance.HH_Endokrin_CandidateList == true)
            {
                b.OpenRegion(31);
                BuildInfoRow(b, Loc.Localize("SD_HH_Endocrine_OnCandidateList"), false);
                b.CloseRegion();
            }
            if (substance.HH_Endokrin_SinList == true)
            {
                b.OpenRegion(32);
                BuildInfoRow(b, Loc.Localize("SD_HH_Endocrine_OnSinList"), false);
                b.CloseRegion();
            }
            if (substance.HH_Endokrin_TedxColborn_List == true)
            {
                b.OpenRegion(33);
                BuildInfoRow(b, Loc.Localize("SD_EH_Endocrine_TEDX"), false);
                b.CloseRegion();
            }
            // Any positive value of HH_Endokrin_Ed_List shows the ED notice. Zero or a negative
            // value hides it.
            if (substance.HH_Endokrin_Ed_List > 0)
            {
                b.OpenRegion(34);
                BuildInfoRow(b, Loc.Localize("SD_EH_Endocrine_ED"), false);
                b.CloseRegion();
            }

            // dermal
            b.OpenRegion(35);
            BuildEvaluationRow(b, substance.Evaluation_HH_Dermal, "SD_HH_Evaluation_Dermal", false, false);
            b.CloseRegion();
            foreach (var phrase in DermalHphrases!)
            {
                b.OpenRegion(36);
                BuildInfoRow(b, Loc.Localize(phrase.HSatzTextId), true);
                b.CloseRegion();
            }

            // other risks
            b.OpenRegion(37);
            BuildEvaluationRow(b, substance.Evaluation_HH_OtherRisks, "SD_HH_Evaluation_Other", false, true);
            b.CloseRegion();
            foreach (var phrase in OtherRiskHphrases!)
            {
                b.OpenRegion(38);
                BuildInfoRow(b, Loc.Localize(phrase.HSatzTextId), true);
                b.CloseRegion();
            }

            b.CloseElement();
            b.CloseElement();
        }

        /// <summary>
        /// table row with the evaluation box and the header of a hazard category
        /// </summary>
        private void BuildEvaluationRow(RenderTreeBuilder b, int? value, string headerKey, bool withFeedback, bool hiddenTextFirst)
        {
            // Each row has four cells: an empty cell, the evaluation box, a spacer and the header.
            // BuildInfoRow leaves the first three cells empty, so its text lines up under the
            // header. When withFeedback is true, a CustomFeedbackColorChange is placed inside the
            // box and is given the header key and the value.
            b.OpenElement(0, "tr");
            b.AddMarkupContent(1, "<td class=\"cellBorderLarge\"></td>");
            b.OpenElement(2, "td");
            b.AddAttribute(3, "class", "cellBorderLarge");
            b.AddAttribute(4, "aria-hidden", "true");
            if (hiddenTextFirst)
            {
                b.OpenElement(5, "span");
                b.AddAttribute(6, "class", "visually-hidden");
                b.AddContent(7, SubsEvaluation.EvaluationColorAsText(value));
                b.CloseElement();
            }
            b.OpenElement(8, "div");
            // The color class comes from EvaluationColorClass(value), and the number itself is
            // written into the box. The same value is also turned into text for the hidden h3.
            b.AddAttribute(9, "class", "evaluationbox " + SubsEvaluation.EvaluationColorClass(value));
            b.AddAttribute(10, "aria-hidden", "true");
            b.AddContent(11, value);
            if (withFeedback)
            {
                b.OpenComponent<CustomFeedbackColorChange>(12);
                b.AddAttribute(13, "PropertyTextPlaceholder", headerKey);
                b.AddAttribute(14, "PropertyColor", value);
                b.CloseComponent();
            }
            b.CloseElement();
            b.CloseElement();
            b.AddMarkupContent(15, "<td aria-hidden=\"true\" class=\"cellBorderLarge\"></td>");
            b.OpenElement(16, "td");
            b.AddAttribute(17, "class", "cellBorderLarge");
            b.OpenElement(18, "h3");
            b.AddAttribute(19, "class", "normal-text");
            b.AddAttribute(20, "aria-hidden", "true");
            // The visible h3 is hidden from screen readers. The visually hidden h3 repeats the
            // header and adds the color text, so the category and its result are read together.
            b.AddContent(21, Loc.Localize(headerKey));
            b.CloseElement();
            b.OpenElement(22, "h3");
            b.AddAttribute(23, "class", "visually-hidden");
            b.AddContent(24, Loc.Localize(headerKey));
            b.AddContent(25, " ");
            b.AddContent(26, SubsEvaluation.EvaluationColorAsText(value));
            b.CloseElement();
            b.CloseElement();
            b.CloseElement();
        }

        /// <summary>
        /// table row with an additional information text
        /// </summary>
        private void BuildInfoRow(RenderTreeBuilder b, string text, bool italic)
        {
            b.OpenElement(0, "tr");
            b.AddMarkupContent(1, "<td></td><td></td><td aria-hidden=\"true\"></td>");
            b.OpenElement(2, "td");
            // Italic marks H-phrase texts. Notices about lists and CMR status stay upright.
            if (italic)
            {
                b.AddAttribute(3, "style", "font-style:italic;");
            }
            b.AddContent(4, text);
            b.CloseElement();
            b.CloseElement();
        }

        /// <summary>
        /// general information texts
        /// </summary>
        private void BuildGeneralInformation(RenderTreeBuilder b, SubstanceViewModel substance)
        {
            b.OpenElement(0, "section");
            b.AddAttribute(1, "class", "row m-0 p-0");
            // This aria-label is fixed in both languages instead of being localized.
            b.AddAttribute(2, "aria-label", "Allgemeine Information / General information");
            b.OpenComponent<CustomInfoText>(3);
            b.AddAttribute(4, "Text", Loc.Localize("SD_HH_InfoEchaDatabase"));
            b.AddAttribute(5, "AdditionalClass", "mt-1");
            b.AddAttribute(6, "LinkElement", (RenderFragment)(link => link.AddMarkupContent(7,
                "<a href=\"https://echa.europa.eu/de/information-on-chemicals \" target=\"_blank\" rel=\"noopener noreferrer\">https://echa.europa.eu/de/information-on-chemicals </a>")));
            b.CloseComponent();
            // Without list-based endocrine status, the hormone sentence is added to the general
            // text, because the endocrine input is also shown then.
            if (!substance.HH_IsEndocrine_By_Lists)
            {
                b.OpenComponent<CustomInfoText>(8);
                b.AddAttribute(9, "Text", Loc.Localize("SD_HH_InfoGeneral") + " " + Loc.Localize("SD_HH_InfoGeneralHormone"));
                b.AddAttribute(10, "AdditionalClass", "mt-2");
                b.CloseComponent();
            }
            else
            {
                b.OpenComponent<CustomInfoText>(11);
                b.AddAttribute(12, "Text", Loc.Localize("SD_HH_InfoGeneral"));
                b.AddAttribute(13, "AdditionalClass", "mt-2");
                b.CloseComponent();
            }
            b.CloseElement();
        }

        /// <summary>
        /// input of the endocrine property
        /// </summary>
        private void BuildEndocrineSection(RenderTreeBuilder b, SubstanceViewModel substance)
        {
            b.OpenElement(0, "section");
            b.AddAttribute(1, "class", "m-0 p-0");
            b.AddAttribute(2, "aria-labelledby", "headerEndokrin");
            b.OpenElement(3, "div");
            b.AddAttribute(4, "class", "row m-0 p-0");
            b.OpenElement(5, "div");
            b.AddAttribute(6, "class", "col col-12  p-1 ps-2 mx-0 my-2 rounded-1 bg-zenterix-dunkelgrau text-white");
            b.OpenElement(7, "h2");
            b.AddAttribute(8, "id", "headerEndokrin");
            b.AddAttribute(9, "class", "h6 mb-0");
            b.AddContent(10, Loc.Localize("SD_HH_Endocrine_Header"));
            b.CloseElement();
            b.CloseElement();
            b.CloseElement();

            b.OpenComponent<CustomInputComponent>(11);
            b.AddAttribute(12, "BootstrapWidthClass", "col-11 col-sm-7");
            b.AddAttribute(13, "HelpText", Loc.Localize("SD_HH_EndocrineInputHelp"));
            b.AddAttribute(14, "HideHelpButton", false);
            b.AddAttribute(15, "InputName", "selectEndocrine");
            b.AddAttribute(16, "LabelHelpId", "lblEndocrine");
            b.AddAttribute(17, "LabelText", Loc.Localize("SD_HH_Endocrine_Select_Label"));
            b.AddAttribute(18, "ChildContent", (RenderFragment)(input =>
            {
                // InputSelect<int?> binds the nullable endocrine value. ValueExpression names
                // HH_Endokrin_Properties as the field, so validation messages and the field state
                // refer to it.
                input.OpenComponent<InputSelect<int?>>(19);
                input.AddAttribute(20, "id", "selectEndocrine");
                input.AddAttribute(21, "class", "form-select form-select-sm border border-2 border-secondary customdropdown");
                // A change of selection writes the value, then recalculates and saves.
                input.AddAttribute(23, "Value", substance.HH_Endokrin_Properties);
                // The new value is written before OnInput runs, so the evaluation and the save
                // both see the selection.
                input.AddAttribute(24, "ValueChanged", EventCallback.Factory.Create<int?>(this, async value => { substance.HH_Endokrin_Properties = value; await OnInput(value?.ToString() ?? string.Empty); }));
                input.AddAttribute(25, "ValueExpression", (Expression<Func<int?>>)(() => Substance!.HH_Endokrin_Properties));
                input.AddAttribute(26, "ChildContent", (RenderFragment)(options =>
                {
                    if (PickListEndocrine != null)
                    {
                        // Options are sorted by Order_. Each option uses the item Id as its value
                        // and the localized IdLocalize text as its label.
                        foreach (var item in PickListEndocrine.OrderBy(x => x.Order_))
                        {
                            options.OpenElement(27, "option");
                            options.AddAttribute(28, "value", item.Id);
                            options.AddContent(29, Loc.Localize(item.IdLocalize));
                            options.CloseElement();
                        }
                    }
                }));
                input.CloseComponent();
            }));
            b.CloseComponent();

            // An info text with a link follows the select and closes the endocrine section.
            b.OpenComponent<CustomInfoText>(30);
            b.AddAttribute(31, "Text", Loc.Localize("SD_HH_EndocrineInfo1"));
            b.AddAttribute(32, "AdditionalClass", "mt-2");
            b.AddAttribute(33, "LinkElement", (RenderFragment)(link => link.AddMarkupContent(34,
                "<a href=\"https://echa.europa.eu/de/ed-assessment\" target=\"_blank\" rel=\"noopener noreferrer\">https://echa.europa.eu/de/ed-assessment</a>")));
            b.CloseComponent();
            b.CloseElement();
        }
    }
}
