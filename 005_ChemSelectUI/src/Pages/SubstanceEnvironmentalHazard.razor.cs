/*
 * Loads one substance, lets the user enter its environmental hazard data and shows the evaluated
 * ratings for aquatic toxicity, PBT/vPvB with long-range transport, PMT and endocrine properties.
 * OnInitializedAsync reads the substance and six picklists through the data service, then runs the
 * whole SubsEvaluation chain so the page opens with current results. The render tree is built by
 * hand: BuildRenderTree wraps everything in an EditForm, and each section helper opens a region so
 * it can number its own frames from zero. Every number and select input comes from NumberInput or
 * SelectInput, whose change callback writes into the shared Substance view model and calls
 * CalculateResult with an Areas value that picks which evaluations rerun before the main
 * criterion. The Success, Error and Busy flags are shared by saving, recalculating and rendering,
 * and they drive the banners.
 */
using System.Linq.Expressions;
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using ChemSelectUI.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;

namespace ChemSelectUI.Pages;

/// <summary>
///     Handles the environmental hazard assessment of a 
///     substance for the CHEMSELECT.
/// </summary>
[Route("/substance/environmentalhazard/{Id?}")]
public class SubstanceEnvironmentalHazard : ComponentBase
{
    /// <summary>
    ///     Form holding the substance data.
    /// </summary>
    private EditForm editForm = null!;

    /// <summary>
    ///     Error flag.
    /// </summary>
    private bool Error;
    
    /// <summary>
    ///     Flag to disable the picklist on the substances having the EUH
    ///     statement or being on the candidate list.
    /// </summary>
    private bool IsPBTSelectDisabled;
    
    /// <summary>
    ///     Success flag.
    /// </summary>
    private bool Success;
    
    /// <summary>
    ///     View model of the substance data.
    /// </summary>
    public ChemSelectLib.ViewModel.SubstanceViewModel? Substance { get; set; }
    
    /// <summary>
    ///     Id of the substance to load.
    /// </summary>
    [Parameter]
    public string? Id { get; set; }
    
    /// <summary>
    ///     Flag indicating that a save is in progress.
    /// </summary>
    public bool Busy { get; set; }
    /// <summary>
    /// Holds the validity of a submit that arrived while a save was Busy. Only the latest one
    /// counts, so a later invalid submit (false) cancels an earlier valid one that was waiting.
    /// SaveIfValid reads it after its own save ends and runs itself once more with true.
    /// </summary>
    private bool SavePending;



    /// <summary>
    /// Options of the dropdown menus
    /// </summary>
    private List<ChemSelectLib.ViewModel.PicklistViewModel>? PickListPbtProperties { get; set; }
    /// <summary>
    /// Half-life options from picklist "304". GetValueFromPicklist also uses it to show the chosen
    /// text in the PBT measurement table. It is null until loading finishes, and SelectInput then
    /// renders no options.
    /// </summary>
    private List<ChemSelectLib.ViewModel.PicklistViewModel>? PickListPbtHalflife { get; set; }
    /// <summary>
    /// Degradability options from picklist "305". Like the half-life list, it feeds both the modal
    /// select and the measurement table text.
    /// </summary>
    private List<ChemSelectLib.ViewModel.PicklistViewModel>? PickListPbtDegradability { get; set; }
    /// <summary>
    /// PMT property options from picklist "310". Entry 310002 is filtered out right after loading,
    /// so it can never be offered in the select.
    /// </summary>
    private List<ChemSelectLib.ViewModel.PicklistViewModel>? PickListPmtProperties { get; set; }
    /// <summary>
    /// Long-range transport model options from picklist "306". They are used only when the
    /// substance is not a gas, not anorganic and not on the POP list.
    /// </summary>
    private List<ChemSelectLib.ViewModel.PicklistViewModel>? PickListTransport { get; set; }
    /// <summary>
    /// Endocrine property options from picklist "313". They are shown only when the list flags have
    /// not already decided the endocrine status.
    /// </summary>
    private List<ChemSelectLib.ViewModel.PicklistViewModel>? PickListEndocrineProperties { get; set; }


    /// <summary>
    ///     Retrieves the corresponding text of a given value from a
    ///     dropdown picklist.
    /// </summary>
    /// <param name="picklist"> List of all values of one dropdown.</param>
    /// <param name="value"> Specific value to be retrieved.</param>
    /// <returns>
    ///     The text of the dropdown value on success, or a notification message.
    /// </returns>
    private string GetValueFromPicklist(List<ChemSelectLib.ViewModel.PicklistViewModel>? picklist, int? value)
    {
        // Falls back to the not-recorded text in three cases: no value, no picklist, or no entry
        // whose Id matches. For example, value 7 with a list lacking Id 7 gives the not-recorded
        // text. A null value gives the same text without looking at the list. A matching entry
        // gives the localized text of its IdLocalize key.
        return !value.HasValue
            ? Loc.Localize("SD_EH_NotRecorded")
            : picklist?.Where(x => x.Id == value).FirstOrDefault() is{ } x
                ? Loc.Localize(x.IdLocalize)
                : Loc.Localize("SD_EH_NotRecorded");
    }
    
    /// <summary>
    /// A failed save appends its message here, so messages from several failed saves run together.
    /// A load failure replaces the whole text instead.
    /// </summary>
    private string? ErrorMessage = string.Empty;
    
    /// <summary>
    /// Rendered in the label below the page header by AddOverview.
    /// </summary>
    private string Message { get; set; } = string.Empty;
    
    /// <summary>
    /// Content of the visually hidden status region built in BuildFormContent. SaveIfValid switches
    /// it between two texts on each successful save, so the region content changes every time, even
    /// when the wording is the same.
    /// </summary>
    private string HiddenMessage = string.Empty;

    
    
    /// <summary>
    ///     Saves the environmental hazard assessment upon clicking the respective button.
    /// </summary>
    /// <param name="success"> Checks result from Blazor validation service. </param>
    private async Task SaveIfValid(bool success)
    {
        // A save that is already running, including its 1.5 second banner pause, remembers any
        // further submit and makes it once it has finished.
        if (Busy)
        {
            // Stores the flag instead of starting a second update. Storing false here clears a
            // replay queued by an earlier valid submit.
            SavePending = success;
            return;
        }

        // An invalid form clears both banners and saves nothing. The ValidationSummary and
        // ValidationMessage components show the reasons.
        if (!success)
        {
            Success = false;
            Error = false;
            
            return;
        }

        // Set before the awaited update, so a submit that arrives during the network call takes
        // the deferred path above.
        Busy = true;

        if (Substance is not null)
        {
            try
            {
                // Persists the whole view model. Any exception here skips the success steps and
                // lands in the catch block.
                await Data.substanceUpdate(Substance);

                Success = true;
                // Trace: after the first save the text is the saved text. The second save finds it
                // equal and appends "!". The third save finds it unequal and goes back to the
                // plain text, and so on.
                HiddenMessage = HiddenMessage == Loc.Localize("SD_EH_Saved") ? Loc.Localize("SD_EH_Saved") + "!" : Loc.Localize("SD_EH_Saved");
                Error = false;
                
                // Renders the success banner and the new hidden status text before the pause
                // starts.
                StateHasChanged();
                // The success banner stays up for 1.5 seconds. Busy stays true for that time, so
                // clicks during the pause cannot start a second update at once.
                await Task.Delay(1500);
                // Hides the banner again. The explicit StateHasChanged is needed because this runs
                // after the awaited delay, not at the end of an event handler.
                Success = false;
                StateHasChanged();

                Busy = false;
            }
            catch (Exception ex)
            {
                Success = false;
                // Error shows the danger alert with ErrorMessage inside the form, or in place of
                // it if no substance is loaded.
                Error = true;
                ErrorMessage += ex.Message;
                // Busy is cleared on failure as well, so later submits can retry.
                Busy = false;
            }
            // Checked after both success and failure, so a submit made during a failed save still
            // gets one more attempt.
            if (SavePending)
            {
                SavePending = false;
                // The nested call starts with Busy false and SavePending already cleared. Only
                // submits that arrive during that nested save can chain another one.
                await SaveIfValid(true);
            }
        }
    }


    /// <summary>
    /// Chooses which evaluations CalculateResult reruns after an input changes. Each input passes
    /// the area its value belongs to.
    /// </summary>
    public enum Areas
    {
        Relevance,
        Aquatox,
        Persistence,
        Toxicity,
        PBT,
        PMT,
        Endocrine
    }
    
    /// <summary>
    /// Validates the whole form first. If any field is invalid, nothing is recalculated and no
    /// banner appears. Otherwise it reruns the evaluations for the given area and always finishes
    /// with the main criterion, so the overall rating reflects the new partial results. It then
    /// shows the success banner for 1.5 seconds. Substance is changed in place. editForm must
    /// already be captured, which holds because only inputs inside the rendered form call this
    /// method.
    /// </summary>
    public async Task CalculateResult(Areas area)
    {
        // Validate also makes the DataAnnotationsValidator publish messages, so invalid fields
        // show their errors even though nothing is recalculated.
        if (editForm.EditContext.Validate())
        {
            if (area == Areas.Relevance)
            {
                // Simple determinations which lead into other calculations;
                // has to be calculated before calculation of relevant areas PBT/PMT
                await SubsEvaluation.EvaluationEnvSetValuesWhenAnorganic(Substance);
                
                // The anorganic checkbox, the only caller that sends Relevance, affects both the
                // PBT and PMT sections, so both are recomputed after the preset step.
                await SubsEvaluation.EvaluationEnvPBT(Substance);
                await SubsEvaluation.EvaluationEnvPMT(Substance);
            }

            if (area == Areas.Aquatox)
            {
                // Aquatic toxicity is evaluated synchronously. Nothing besides the main criterion
                // is rerun after it here.
                SubsEvaluation.EvaluationEnvAquaTox(Substance);
            }
            
            if (area == Areas.Endocrine)
            {
                await SubsEvaluation.EvaluationEnvEndocrine(Substance);
            }
            
            if (area == Areas.Persistence)
            {
                SubsEvaluation.EvaluationEnvPersistence(Substance);
                // PBT is rerun right after persistence, so it sees the new persistence result.
                await SubsEvaluation.EvaluationEnvPBT(Substance);
            }
            
            if (area == Areas.Toxicity)
            {
                SubsEvaluation.EvaluationEnvToxicity(Substance);
                // Same pattern as persistence: toxicity first, then PBT with the new toxicity
                // result.
                await SubsEvaluation.EvaluationEnvPBT(Substance);
            }

            if (area == Areas.PBT)
            {
                await SubsEvaluation.EvaluationEnvPBT(Substance);
            }
            
            if (area == Areas.PMT)
            {
                await SubsEvaluation.EvaluationEnvPMT(Substance);
            }

            // Runs for every area, so the overall rating in the overview table is refreshed after
            // any input.
            await SubsEvaluation.EvaluationEnvMainCriterion(Substance);

            // Shares the Success flag, and so the same banner text, with SaveIfValid. A
            // recalculation shows the same banner as a save.
            Success = true;
            StateHasChanged();
            await Task.Delay(1500);
            Success = false;
            StateHasChanged();
        }
    }
    
    /// <summary>
    ///     The method retrieves for the substance the environmental hazard
    ///     assessment data and performs the calculations to give an environmental
    ///     identification.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        // Without an Id nothing is loaded. Substance stays null and Error stays false, so
        // BuildRenderTree keeps showing the loading text.
        if (Id is not null)
        {
            try
            {
                // Retrieve substance data
                Substance = await Data.substanceRead(Id);
                // Substance has Env_PBT_Has_EUH or Env_PBT_CandidateList 
                // so evaluation of PBT must be with category "not PBT"
                if (Substance.Env_PBT_Has_EUH || Substance.Env_PBT_CandidateList)
                {
                    // The fixed value is written into the model before any evaluation runs, so the
                    // PBT calculation below starts from it. The flag set next makes SelectInput
                    // render the PBT select as disabled.
                    Substance.Env_PBT_Properties = 301001;
                    IsPBTSelectDisabled = true; // Disable select
                }

                // Collect options for the dropdown menus
                PickListPbtProperties = await Data.getPicklist("301");
                // Picklists are fetched one after another. If any fetch throws, the lists after it
                // stay null and the catch sets Error while Substance is already assigned.
                PickListPbtHalflife = await Data.getPicklist("304");
                PickListPbtDegradability = await Data.getPicklist("305");
                PickListTransport = await Data.getPicklist("306");
                PickListPmtProperties = await Data.getPicklist("310");
                // The null check comes before filtering, because Where on a null list would throw.
                if (PickListPmtProperties is not null)
                    PickListPmtProperties = PickListPmtProperties.Where(x => x.Id != 310002).ToList(); // hidden option
                PickListEndocrineProperties = await Data.getPicklist("313");
                
                // Calculate results for environmental data
                SubsEvaluation.EvaluationEnvAquaTox(Substance);
                // Persistence and toxicity run before PBT, matching CalculateResult, where PBT is
                // rerun after each of them.
                SubsEvaluation.EvaluationEnvPersistence(Substance);
                SubsEvaluation.EvaluationEnvToxicity(Substance);
                await SubsEvaluation.EvaluationEnvPBT(Substance);
                await SubsEvaluation.EvaluationEnvPMT(Substance);
                await SubsEvaluation.EvaluationEnvEndocrine(Substance);
                // The main criterion comes last, after all partial evaluations, as in
                // CalculateResult.
                await SubsEvaluation.EvaluationEnvMainCriterion(Substance);
                Error = false;
            }
            catch (Exception e)
            {
                // Replaces any earlier message. If Substance was never assigned, the error
                // replaces the loading text; otherwise it appears inside the form.
                ErrorMessage = e.Message;
                Logger.LogError(e, $" Error in calculations in OnInitializedAsync of Substance.EnvironmentalHazard || ");
                Error = true;
            }
        }
    }

    /// <summary>
    ///     Renders the page.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The page title is set on every render, whether or not a substance is loaded.
        builder.OpenComponent<PageTitle>(0);
        builder.AddComponentParameter(1, "ChildContent", (RenderFragment)(b => b.AddContent(0, Loc.Localize("SD_EH_PageTitle"))));
        builder.CloseComponent();

        // Substance is null while loading and after a load that failed before the read returned.
        if (Substance is null)
        {
            if (!Error)
            {
                builder.AddMarkupContent(2, "<p><em>Loading...</em></p>");
            }
            else
            {
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "alert alert-danger pt-0 pb-0 mb-0");
                builder.AddContent(4, "Failed to connect or update (");
                builder.AddContent(5, ErrorMessage);
                builder.AddContent(6, ").");
                builder.CloseElement();
            }
            // Returning here keeps the EditForm out of the tree, so editForm stays unassigned
            // until a substance exists.
            return;
        }

        builder.OpenComponent<EditForm>(3);
        // The form binds to Substance, so its EditContext validates the same object that the
        // inputs and evaluations change.
        builder.AddComponentParameter(4, "Model", Substance);
        // The EditContext argument is ignored. BuildFormContent reads Substance and the page flags
        // directly.
        builder.AddComponentParameter(5, "ChildContent", (RenderFragment<EditContext>)(_ => BuildFormContent));
        // Captures the EditForm instance once it renders. CalculateResult reaches its EditContext
        // through this field.
        builder.AddComponentReferenceCapture(6, component => editForm = (EditForm)component);
        builder.CloseComponent();
    }

    private void BuildFormContent(RenderTreeBuilder b)
    {
        // Not null here, because BuildRenderTree renders the form only after its null check.
        var substance = Substance!;

        // Turns on data-annotation validation for the model. Both the Validate call in
        // CalculateResult and the ValidationMessage components depend on it.
        b.OpenComponent<DataAnnotationsValidator>(0);
        b.CloseComponent();
        b.OpenElement(1, "div");
        b.AddAttribute(2, "class", "container-fluid m-0 pe-1 ps-0");
        b.OpenElement(3, "div");
        b.AddAttribute(4, "class", "row m-0 p-0");
        b.OpenComponent<SubstanceSidebar>(5);
        // The sidebar receives the substance Id as a string.
        b.AddComponentParameter(6, "SubstanceID", substance.Id.ToString());
        b.CloseComponent();
        b.OpenElement(7, "div");
        b.AddAttribute(8, "class", "maincontent col col-12 col-sm-10");
        b.OpenComponent<ValidationSummary>(9);
        b.AddComponentParameter(10, "aria-live", "assertive");
        b.AddComponentParameter(11, "class", "mb-0");
        b.CloseComponent();

        // Shown during the 1.5 second pause of a save or recalculation.
        if (Success)
        {
            b.OpenElement(12, "div");
            b.AddAttribute(13, "class", "alert alert-success alertCS pt-0 pb-0 mb-0 d-flex");
            b.AddAttribute(14, "role", "alert");
            b.OpenElement(15, "span");
            b.AddAttribute(16, "class", "oi oi-check mb-2");
            b.AddAttribute(17, "aria-hidden", "true");
            // The visible copy sits in an aria-hidden span. The visually hidden span after it
            // repeats the text for screen readers.
            b.AddContent(18, "\u00A0\u00A0" + Loc.Localize("SD_HH_HiddenSaveMessage"));
            b.CloseElement();
            b.OpenElement(19, "span");
            b.AddAttribute(20, "class", "visually-hidden");
            b.AddContent(21, Loc.Localize("SD_HH_HiddenSaveMessage"));
            b.CloseElement();
            b.CloseElement();
        }

        // Status role region whose text HiddenMessage changes on each save. The text is visually
        // hidden but still present on the page.
        b.OpenElement(22, "div");
        b.AddAttribute(23, "role", "status");
        b.AddAttribute(24, "class", "visually-hidden");
        b.AddAttribute(25, "style", "font-size:x-small");
        b.AddContent(26, HiddenMessage);
        b.CloseElement();

        // Error banner inside the form, used once a substance is loaded.
        if (Error)
        {
            b.OpenElement(27, "div");
            b.AddAttribute(28, "class", "alert alert-danger pt-0 pb-0 mb-0 mt-1");
            b.AddContent(29, $"Failed to connect or update ({ErrorMessage}).");
            b.CloseElement();
        }

        b.OpenElement(30, "div");
        b.AddAttribute(31, "class", "container-fluid row col col-12 px-0 ms-1 mt-1");
        b.AddAttribute(32, "style", "font-size:0.9em;");
        // Each helper gets a single sequence number and opens its own region, so its inner
        // numbering can start at 0 without clashing with this method's numbers.
        AddOverview(b, 33, substance);
        AddAnorganicCheckbox(b, 34, substance);
        // A single modal holds all measurement inputs. Both measurement buttons open it through
        // the target "#ModalAggregation", which matches this Id.
        b.OpenComponent<CustomModal>(35);
        b.AddComponentParameter(36, "Id", "ModalAggregation");
        b.AddComponentParameter(37, "MainDivCssClass", "bg-white");
        b.AddComponentParameter(38, "HeaderText", Loc.Localize("SD_EH_HeaderMeasurements"));
        // The modal body is a lambda, so it is rebuilt from the current substance values each time
        // the page renders.
        b.AddComponentParameter(39, "ChildContent", (RenderFragment)(mb => BuildMeasurementModal(mb, substance)));
        b.CloseComponent();
        AddAquaToxSection(b, 40, substance);
        AddPbtSection(b, 41, substance);
        AddPmtSection(b, 42, substance);
        AddEndocrineSection(b, 43, substance);
        b.CloseElement();
        b.CloseElement();
        b.CloseElement();
        b.CloseElement();
    }

    private void AddOverview(RenderTreeBuilder b, int seq, SubstanceViewModel substance)
    {
        // The region isolates the overview's own sequence numbers, 0 to 40, from the caller's.
        b.OpenRegion(seq);
        b.OpenElement(0, "div");
        b.AddAttribute(1, "class", "row m-0 p-0");
        b.OpenElement(2, "div");
        b.AddAttribute(3, "class", "row col-12 d-flex align-items-center mx-0 py-0 rounded bg-zenterix-dunkelflieder");
        b.AddAttribute(4, "style", "color:#303030;");
        b.OpenElement(5, "h1");
        b.AddAttribute(6, "id", "h1Environment");
        b.AddAttribute(7, "tabindex", "-1");
        b.AddAttribute(8, "class", "h5 mt-1 me-auto ps-2 col col-9 text-white");
        b.AddContent(9, substance.SubstanceName);
        b.OpenElement(10, "span");
        b.AddAttribute(11, "class", "visually-hidden");
        b.AddContent(12, Loc.Localize("SD_Sidebar_Environment"));
        b.CloseElement();
        b.CloseElement();
        // Links to the human hazard page before this one and the exposition page after it, both
        // for the same substance Id.
        AddNavArrow(b, 13, "LinkPreviousPage", $" /substance/humanhazard/{substance.Id}", "ArrowTitlePrevious", "oi-arrow-left");
        AddNavArrow(b, 14, "LinkNextPage", $" /substance/exposition/{substance.Id}", "ArrowTitleNext", "oi-arrow-right");
        b.CloseElement();
        b.OpenElement(15, "label");
        b.AddContent(16, Message);
        b.CloseElement();
        b.CloseElement();

        b.OpenElement(17, "div");
        b.AddAttribute(18, "class", "row m-0 p-0");
        b.OpenElement(19, "table");
        b.AddAttribute(20, "class", "table table-sm table-light table-bordered ms-0 mb-1 mt-2 rounded rounded-1");
        b.AddAttribute(21, "role", "presentation");
        b.OpenElement(22, "tr");
        b.OpenElement(23, "td");
        b.AddAttribute(24, "style", "width:26px;");
        // The unwrapped box writes the overall value directly into the box, while section headers
        // use the wrapped form.
        AddEvaluationBox(b, 25, substance.Evaluation_Env, false);
        b.CloseElement();
        b.AddMarkupContent(26, "<td style=\"width:26px;\"></td>");
        b.OpenElement(27, "td");
        b.AddAttribute(28, "style", "font-weight:bold; font-size:larger;color:#303030;");
        b.OpenElement(29, "h2");
        b.AddAttribute(30, "class", "h5 p-0 m-0 bg-transparent");
        b.AddAttribute(31, "aria-hidden", "true");
        // The visible heading is hidden from assistive technology. The next heading gives them the
        // same text plus the rating colour as words.
        b.AddContent(32, Loc.Localize("General_MK_Env"));
        b.CloseElement();
        b.OpenElement(33, "h2");
        b.AddAttribute(34, "class", "visually-hidden");
        b.AddContent(35, Loc.Localize("General_MK_Env") + " " + SubsEvaluation.EvaluationColorAsText(substance.Evaluation_Env));
        b.CloseElement();
        b.CloseElement();
        b.CloseElement();
        // Only the PBT row passes feedbackFirst false, so its number comes before the feedback
        // component; the other three rows place it after.
        AddOverviewRow(b, 36, substance.Evaluation_Env_AquaTox, "General_SK_Env_Aqua", true);
        AddOverviewRow(b, 37, substance.Evaluation_Env_PBT_Fern, "General_SK_Env_PBT", false);
        AddOverviewRow(b, 38, substance.Evaluation_Env_PMT, "General_SK_Env_PMT", true);
        AddOverviewRow(b, 39, substance.Evaluation_Env_Endokrin, "General_SK_Env_Hormon", true);
        b.CloseElement();
        AddInfoText(b, 40, Loc.Localize("SD_EH_InfoGeneral"));
        b.CloseElement();
        b.CloseRegion();
    }

    private void AddAnorganicCheckbox(RenderTreeBuilder b, int seq, SubstanceViewModel substance)
    {
        b.OpenRegion(seq);
        b.OpenElement(0, "div");
        b.AddAttribute(1, "class", "p-0 mt-1 mx-0");
        // The label text is empty because the checkbox label is rendered inside the child content,
        // next to the checkbox.
        AddInputComponent(b, 2, "col-11", "", false, null, "checkboxNotOrganicHelp", Loc.LocalizeHtml("SD_EH_CheckboxAnorganicHelp"), cb =>
        {
            cb.OpenComponent<InputCheckbox>(0);
            cb.AddComponentParameter(1, "id", "checkboxNotOrganic");
            cb.AddComponentParameter(2, "Value", substance.Env_IsAnorganic);
            // Changing the flag reruns the Relevance chain: anorganic preset, PBT, PMT, then the
            // main criterion.
            cb.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<bool>(this, async value =>
            {
                substance.Env_IsAnorganic = value;
                await CalculateResult(Areas.Relevance);
            }));
            // InputCheckbox needs ValueExpression to identify the bound field for validation.
            cb.AddComponentParameter(4, "ValueExpression", (Expression<Func<bool>>)(() => substance.Env_IsAnorganic));
            cb.CloseComponent();
            cb.OpenElement(5, "label");
            cb.AddAttribute(6, "for", "checkboxNotOrganic");
            cb.AddAttribute(7, "class", "fs-6 mt-1");
            cb.AddContent(8, Loc.Localize("SD_EH_CheckboxAnorganic"));
            cb.CloseElement();
        });
        b.CloseElement();
        b.CloseRegion();
    }

    private void BuildMeasurementModal(RenderTreeBuilder b, SubstanceViewModel substance)
    {
        // Persistence
        b.OpenElement(0, "div");
        b.AddAttribute(1, "class", "rounded rounded-2  mb-2 p-1 mx-0");
        b.OpenElement(2, "fieldset");
        AddLegend(b, 3, "SD_EH_Persistence_SubHeader");
        // Both the half-life select and its value input send the Persistence area, which also
        // reruns PBT.
        AddInputComponent(b, 4, "col-5", Loc.Localize("SD_EH_Persistence_InputHalflife"), true, "selectPBT_Halflife", null, null, hb =>
        {
            hb.AddContent(0, SelectInput("selectPBT_Halflife", "form-select form-select-sm border border-2 border-secondary customdropdown",
                substance.Env_PBT_Halflife, v => substance.Env_PBT_Halflife = v, () => substance.Env_PBT_Halflife,
                Areas.Persistence, PickListPbtHalflife));
            hb.OpenElement(1, "label");
            // The label points to the number input through its id, inputHalflife.
            hb.AddAttribute(2, "for", "inputHalflife");
            hb.AddAttribute(3, "class", "col-form-label col-form-label-sm col-11 col-md-3 col-xl-4 m-0 ");
            hb.AddContent(4, Loc.Localize("SD_EH_Persistence_InputValueHalflife"));
            hb.CloseElement();
            hb.AddContent(5, NumberInput("inputHalflife", substance.Env_PBT_Halflife_ValueDec,
                v => substance.Env_PBT_Halflife_ValueDec = v, () => substance.Env_PBT_Halflife_ValueDec, Areas.Persistence));
        });
        // The validation message sits outside the input component and finds its field through the
        // same property expression.
        AddValidationMessage(b, 5, "inputHalflife_Validation", () => substance.Env_PBT_Halflife_ValueDec);
        AddInputComponent(b, 6, "col-5", Loc.Localize("SD_EH_Persistence_InputDegradability"), true, "selectPBT_Degradability", null, null,
            SelectInput("selectPBT_Degradability", "form-select form-select-sm border border-2 border-secondary customdropdown",
                substance.Env_PBT_Degradability, v => substance.Env_PBT_Degradability = v, () => substance.Env_PBT_Degradability,
                Areas.Persistence, PickListPbtDegradability));
        b.CloseElement();
        // Very persistent is checked first, so at most one persistence note appears. The two
        // branches use distinct sequence numbers.
        if (substance.Env_IsVeryPersistent)
            AddResultNote(b, 7, "SD_EH_Persistence_IsVP");
        else if (substance.Env_IsPersistent)
            AddResultNote(b, 8, "SD_EH_Persistence_IsP");
        b.CloseElement();

        // Bioaccumulation
        b.OpenElement(10, "div");
        b.AddAttribute(11, "class", "rounded rounded-2  mb-2 p-1 mx-0");
        b.OpenElement(12, "fieldset");
        AddLegend(b, 13, "SD_EH_PBT_SubHeader_Bioakkumulation");
        // BCF and log Kow both send the PBT area, so only PBT and the main criterion are
        // recomputed.
        AddInputComponent(b, 14, "col-5", Loc.Localize("SD_EH_PBT_InputBCF"), false, "inputPBT_BCF2", "inputPBT_BCF2Help", Loc.LocalizeHtml("SD_EH_PBT_InputBCFHelp"),
            NumberInput("inputPBT_BCF2", substance.Env_PBT_BCF_Value, v => substance.Env_PBT_BCF_Value = v, () => substance.Env_PBT_BCF_Value, Areas.PBT));
        AddValidationMessage(b, 15, "inputPBT_BCF2_Validation", () => substance.Env_PBT_BCF_Value);
        AddInputComponent(b, 16, "col-5", Loc.Localize("SD_EH_PBT_InputLogKow"), false, "inputPBT_LogKow2", "inputPBT_LogKow2Help", Loc.LocalizeHtml("SD_EH_PBT_InputLogKowHelp"),
            NumberInput("inputPBT_LogKow2", substance.Env_PBT_LogKow_Value, v => substance.Env_PBT_LogKow_Value = v, () => substance.Env_PBT_LogKow_Value, Areas.PBT));
        AddValidationMessage(b, 17, "inputPBT_LogKow2_Validation", () => substance.Env_PBT_LogKow_Value);
        b.CloseElement();
        // As with persistence, the stronger result is checked first and only one note is shown.
        if (substance.Env_PBT_IsVeryBioaccumulative)
            AddResultNote(b, 18, "SD_EH_IsVeryBioaccumulative");
        else if (substance.Env_PBT_IsBioaccumulative)
            AddResultNote(b, 19, "SD_EH_IsBioaccumulative");
        b.CloseElement();

        // Toxicity
        b.OpenElement(20, "div");
        b.AddAttribute(21, "class", "rounded rounded-2  mb-2 p-1 mx-0");
        b.OpenElement(22, "fieldset");
        AddLegend(b, 23, "SD_EH_Toxicity_SubHeader");
        // The note appears when the human-hazard CMR rating equals 5 and the substance is rated
        // toxic here.
        if (substance.Evaluation_HH_CMR == 5 && substance.Env_PBT_IsToxic)
            AddResultNote(b, 24, "SD_EH_AlreadyToxicInHumantox");
        // When an H phrase already decides toxicity, the number input is replaced by a checked
        // note rendered as a paragraph.
        if (substance.Env_Toxic_Has_HPhrase)
        {
            AddCheckedNote(b, 25, "SD_EH_Toxicity_ByHPhrases", "p");
        }
        else
        {
            AddInputComponent(b, 26, "col-5", Loc.Localize("SD_EH_Toxicity_InputOekotox"), false, "inputPBT_Toxicity", "inputPBT_ToxicityHelp", Loc.LocalizeHtml("SD_EH_Toxicity_InputOekotoxHelp"), tb =>
            {
                // Edits the same Env_Aquatox_Chronic_Value as the chronic input in the aquatic
                // section. Here it recalculates the Toxicity area (toxicity, then PBT) instead of
                // Aquatox.
                tb.AddContent(0, NumberInput("inputPBT_Toxicity", substance.Env_Aquatox_Chronic_Value,
                    v => substance.Env_Aquatox_Chronic_Value = v, () => substance.Env_Aquatox_Chronic_Value,
                    Areas.Toxicity, describedBy: "InputOekotoxRemark"));
                tb.OpenElement(1, "p");
                tb.AddAttribute(2, "id", "InputOekotoxRemark");
                tb.AddAttribute(3, "class", "p-0 m-0 small");
                tb.AddContent(4, Loc.Localize("SD_EH_Toxicity_InputOekotoxRemark"));
                tb.CloseElement();
            });
            AddValidationMessage(b, 27, "inputPBT_Toxicity_Validation", () => substance.Env_Aquatox_Chronic_Value);
        }
        if (substance.Env_PBT_IsToxic)
            AddResultNote(b, 28, "SD_EH_Toxicity_IsT");
        b.CloseElement();
        b.CloseElement();

        // Mobility
        b.OpenElement(30, "div");
        b.AddAttribute(31, "class", "rounded rounded-2  mb-2 p-1 mx-0");
        b.OpenElement(32, "fieldset");
        AddLegend(b, 33, "SD_EH_Mobility_Header");
        b.OpenElement(34, "div");
        b.AddAttribute(35, "class", "flex-fill d-flex flex-row bg-zenterix-hellgrau rounded-2 col-12 mb-0");
        b.OpenElement(36, "ul");
        b.AddAttribute(37, "class", "pe-3 mb-0");
        b.AddAttribute(38, "style", "font-size:small;");
        b.OpenElement(39, "li");
        b.AddContent(40, Loc.Localize("SD_EH_Mobility_InfoNotIonizable"));
        b.CloseElement();
        b.OpenElement(41, "li");
        b.AddContent(42, Loc.Localize("SD_EH_Mobility_InfoIonizable"));
        b.CloseElement();
        b.CloseElement();
        b.CloseElement();
        // Log Koc sends the PMT area. Browser autocomplete is switched off for this field.
        AddInputComponent(b, 43, "col-5", Loc.Localize("SD_EH_Mobility_Input_LogKoc"), false, "inputLogKoc", "InputLogKocHelp", Loc.LocalizeHtml("SD_EH_Mobility_Input_LogKocInfo"),
            NumberInput("inputLogKoc", substance.Env_Mobility_LogKoc, v => substance.Env_Mobility_LogKoc = v, () => substance.Env_Mobility_LogKoc,
                Areas.PMT, autocomplete: "off"));
        // The mobility note depends on Env_IsMobile, which the evaluation service sets.
        if (substance.Env_IsMobile)
            AddResultNote(b, 44, "SD_EH_IsMobile");
        b.CloseElement();
        b.CloseElement();
    }

    private void AddAquaToxSection(RenderTreeBuilder b, int seq, SubstanceViewModel substance)
    {
        b.OpenRegion(seq);
        b.OpenElement(0, "div");
        b.AddAttribute(1, "class", "p-0");
        AddSectionHeader(b, 2, "row m-0 mt-4 p-0",
            "col col-12 flex-fill d-flex flex-row  p-1 ps-2 mx-0 mb-1 rounded-1 bg-zenterix-dunkelgrau text-white",
            substance.Evaluation_Env_AquaTox, "headerAquaTox", "h6 mb-0 ms-1 me-auto", "SD_EH_Aquat_Header");
        AddInfoText(b, 3, Loc.Localize("SD_EH_Aquat_Explanation"), "mb-1 mt-0");

        b.OpenElement(4, "div");
        b.AddAttribute(5, "class", "flex-fill d-flex flex-row bg-zenterix-hellgrau rounded-2 col-12 mb-1 py-1");
        b.OpenElement(6, "span");
        b.AddAttribute(7, "class", "ms-2");
        b.AddContent(8, Loc.Localize("SD_EH_Aquat_RelevantHPhrases"));
        b.AddMarkupContent(9, " &nbsp;");
        b.CloseElement();
        // Lists only phrases whose EnvRisk_AquaToxAndOzone is above 1. The same test decides the
        // none text and which info text follows. Repeated sequence numbers inside the loop are
        // allowed, and Blazor matches the items by position.
        foreach (var substanceHPhrase in substance.Substance_HPhrases)
        {
            if (substanceHPhrase.HPhrase.EnvRisk_AquaToxAndOzone > 1)
            {
                b.OpenElement(10, "span");
                b.AddAttribute(11, "class", "ms-2");
                b.AddContent(12, substanceHPhrase.HPhrase.HSatz);
                b.CloseElement();
            }
        }
        if (!substance.Substance_HPhrases.Any(x => x.HPhrase.EnvRisk_AquaToxAndOzone > 1))
        {
            b.OpenElement(13, "p");
            b.AddAttribute(14, "class", "p-0 m-0");
            b.AddContent(15, Loc.Localize("SD_EH_Aquat_None"));
            b.CloseElement();
        }
        // This note depends only on the phrase Ids "-3" and "30", not on the risk test above, so
        // it can appear together with listed phrases.
        if (substance.Substance_HPhrases.Any(x => x.HPhrase.Id == "-3" || x.HPhrase.Id == "30"))
        {
            b.OpenElement(16, "span");
            b.AddAttribute(17, "class", "ms-2 fg-zenterix-dunkelfuchsia");
            b.AddContent(18, Loc.Localize("SD_EH_Aquat_HPhrasesNone"));
            b.CloseElement();
        }
        b.CloseElement();

        // Both branches use the same test as the loop. With relevant phrases the already-evaluated
        // hint appears; otherwise the user is asked for study data.
        if (substance.Substance_HPhrases.Any(x => x.HPhrase.EnvRisk_AquaToxAndOzone > 1))
            AddInfoText(b, 19, Loc.Localize("SD_EH_Aquat_InfoAlreadyEvaluated"), "mb-1", "warning", "fg-zenterix-dunkelflieder");
        else
            AddInfoText(b, 20, Loc.Localize("SD_EH_Aquat_InfoAddDataFromStudies"), "mb-1", "warning", "fg-zenterix-dunkelflieder");

        // The acute and chronic inputs both send the Aquatox area.
        AddInputComponent(b, 21, "col-5", Loc.Localize("SD_EH_Aquat_Input_AcuteToxicity"), false, "inputAquatLC50", "inputAquatLC50Help", Loc.LocalizeHtml("SD_EH_Aquat_Input_AcuteToxicityHelp"),
            NumberInput("inputAquatLC50", substance.Env_Aquatox_Acute_Value, v => substance.Env_Aquatox_Acute_Value = v, () => substance.Env_Aquatox_Acute_Value, Areas.Aquatox));
        AddValidationMessage(b, 22, "inputAquatLC50_Validation", () => substance.Env_Aquatox_Acute_Value);
        AddInputComponent(b, 23, "col-5", Loc.Localize("SD_EH_Aquat_Input_ChronicToxicity"), false, "inputAquatNoec", "inputAquatNoecHelp", Loc.LocalizeHtml("SD_EH_Aquat_Input_ChronicToxicityHelp"),
            NumberInput("inputAquatNoec", substance.Env_Aquatox_Chronic_Value, v => substance.Env_Aquatox_Chronic_Value = v, () => substance.Env_Aquatox_Chronic_Value, Areas.Aquatox));
        AddValidationMessage(b, 24, "inputAquatNoec_Validation", () => substance.Env_Aquatox_Chronic_Value);
        b.CloseElement();
        b.CloseRegion();
    }

    private void AddPbtSection(RenderTreeBuilder b, int seq, SubstanceViewModel substance)
    {
        b.OpenRegion(seq);
        b.OpenElement(0, "div");
        b.AddAttribute(1, "class", "p-0 mb-3");
        AddSectionHeader(b, 2, "row m-0 p-0",
            "col col-12 flex-fill d-flex flex-row  p-1 ps-2 mx-0 mt-4 mb-2 rounded-1 bg-zenterix-dunkelgrau text-white",
            substance.Evaluation_Env_PBT_Fern, "headerPBT", "h6 mb-0 ms-1", "SD_EH_Evaluation_PBT");
        b.OpenElement(3, "div");
        b.AddAttribute(4, "class", "flex-fill d-flex flex-row mt-1 ms-1");
        // This box shows Evaluation_Env_PBT, while the section header above shows
        // Evaluation_Env_PBT_Fern.
        AddEvaluationBox(b, 5, substance.Evaluation_Env_PBT, true);
        b.AddMarkupContent(6, "<h4 id=\"headerPBT1\" class=\"me-auto my-1 ms-1\" style=\"font-size:1.1em; font-weight: bold\">PBT/vPvB</h4>");
        b.CloseElement();

        // For anorganic substances only an info line is shown, and all PBT inputs, the table and
        // the button are left out.
        if (substance.Env_IsAnorganic)
        {
            AddBoldInfo(b, 7, "SD_EH_PBT_InfoAnorganic");
        }
        else
        {
            if (substance.Env_PBT_Has_EUH)
                AddCheckedNote(b, 8, "SD_EH_PBT_EUH440");
            if (substance.Env_PBT_CandidateList)
                AddCheckedNote(b, 9, "SD_EH_PBT_CandidateList");
            if (substance.Env_PBT_SinList)
                AddInfoText(b, 10, "Substance is PBT/vPvB on the SIN list.", "my-1", "info");
            // IsPBTSelectDisabled is a plain bool, so SelectInput always adds the disabled
            // attribute here, with true or false.
            AddInputComponent(b, 11, "col-7", Loc.Localize("SD_EH_PBT_Properties"), false, "selectPBT1", "selectPBT1Help", Loc.LocalizeHtml("SD_EH_PBT_PropertiesHelp"),
                SelectInput("selectPBT1", "form-select form-select-sm border border-2 border-secondary  customdropdown",
                    substance.Env_PBT_Properties, v => substance.Env_PBT_Properties = v, () => substance.Env_PBT_Properties,
                    Areas.PBT, PickListPbtProperties, IsPBTSelectDisabled));
            // Summarizes the values entered in the modal. The button below opens the modal to edit
            // them.
            AddPbtMeasurementTable(b, 12, substance);
            AddMeasurementButton(b, 13, "ButtonShowList", "btn btn-sm btn-outline-dark standardbutton col-3 float-start me-1 my-0 py-0 ms-3 mb-1", "SD_EH_Button_Measurement");
        }

        b.OpenElement(14, "div");
        b.AddAttribute(15, "class", "flex-fill d-flex flex-row mt-5 ms-1 mb-1 col col-12");
        AddEvaluationBox(b, 16, substance.Evaluation_Env_LongRangeTransport, true);
        b.OpenElement(17, "h4");
        b.AddAttribute(18, "id", "headerFerntransport");
        b.AddAttribute(19, "class", "me-auto ms-1");
        b.AddAttribute(20, "style", "font-size:1.1em; font-weight: bold");
        b.AddContent(21, Loc.Localize("SD_EH_LongDistance_Header"));
        b.CloseElement();
        b.CloseElement();

        // Precedence: gas, then anorganic, then POP list. Only when none applies is the transport
        // model select shown.
        if (substance.IsGas)
        {
            AddBoldInfo(b, 22, "SD_EH_Info_MobilityGas");
        }
        else if (substance.Env_IsAnorganic)
        {
            AddBoldInfo(b, 23, "SD_EH_Info_MobilityAnorganic");
        }
        else if (substance.PopList)
        {
            b.OpenElement(24, "p");
            b.AddAttribute(25, "class", "p-0 m-0 ms-2 mb-2 fg-zenterix-dunkelflieder");
            b.AddContent(26, Loc.Localize("SD_EH_Info_MobilityPopList"));
            b.CloseElement();
        }
        else
        {
            // The transport model select sends the PBT area, so the PBT evaluation reads the
            // chosen model.
            AddInputComponent(b, 27, "col-7", Loc.Localize("SD_EH_LongDistance_InputModel"), false, "selectLongRange", "selectLongRangeHelp", Loc.LocalizeHtml("SD_EH_LongDistance_InputModelHelp"),
                SelectInput("selectLongRange", "form-select form-select-sm border border-2 border-secondary customdropdown",
                    substance.Env_LongRangeTransport_Proof_Model, v => substance.Env_LongRangeTransport_Proof_Model = v,
                    () => substance.Env_LongRangeTransport_Proof_Model, Areas.PBT, PickListTransport));
            // The half-life input appears only for this model Id. Each select change reruns
            // CalculateResult and re-renders, so the input appears or disappears right after
            // selection.
            if (substance.Env_LongRangeTransport_Proof_Model == 306006)
            {
                AddInputComponent(b, 28, "col-7", Loc.Localize("SD_EH_LongDistance_InputHalflife"), false, "inputLongRangeHalftime", "inputLongRangeHalftimeHelp", Loc.LocalizeHtml("SD_EH_LongDistance_InputHalflifeHelp"),
                    NumberInput("inputLongRangeHalftime", substance.Env_LongRangeTransport_Halflife_Value,
                        v => substance.Env_LongRangeTransport_Halflife_Value = v, () => substance.Env_LongRangeTransport_Halflife_Value, Areas.PBT));
            }
        }
        b.CloseElement();
        b.CloseRegion();
    }

    private void AddPbtMeasurementTable(RenderTreeBuilder b, int seq, SubstanceViewModel substance)
    {
        b.OpenRegion(seq);
        // OpenMeasurementTable uses this region's numbers 0 to 3 for the table and its attributes,
        // so the caption starts at 4.
        OpenMeasurementTable(b, 0);
        b.OpenElement(4, "caption");
        b.AddAttribute(5, "style", "caption-side:top; margin-bottom:0; padding-bottom:0;");
        b.OpenElement(6, "h5");
        b.AddAttribute(7, "class", "normal-text fw-bold my-0 py-0 border-bottom border-1 border-secondary");
        b.AddContent(8, Loc.Localize("SD_EH_TableMeasurement_Header"));
        b.CloseElement();
        b.CloseElement();
        b.OpenElement(9, "tbody");
        AddMeasurementHeaderRow(b, 10, "SD_EH_TableMeasurement_HeaderPersistence", "fw-bold fg-zenterix-dunkelgrau");
        // Example: a matching half-life entry, 40 and the days label give the entry text, two
        // spaces, "40 " and the label. With no value entered, "--" stands in for the number.
        AddMeasurementRow(b, 11, "SD_EH_TableMeasurement_LabelSimulation",
            GetValueFromPicklist(PickListPbtHalflife, substance.Env_PBT_Halflife) + "  "
            + (substance.Env_PBT_Halflife_ValueDec.HasValue ? substance.Env_PBT_Halflife_ValueDec.ToString() : "--") + " "
            + Loc.Localize("SD_EH_TableMeasurement_Days"));
        AddMeasurementRow(b, 12, "SD_EH_TableMeasurement_LabelDegradability", GetValueFromPicklist(PickListPbtDegradability, substance.Env_PBT_Degradability));
        AddMeasurementHeaderRow(b, 13, "SD_EH_TableMeasurement_HeaderAccumulation", "fw-bold fg-zenterix-dunkelgrau");
        b.OpenElement(14, "tr");
        AddMeasurementCell(b, 15, "SD_EH_TableMeasurement_LabelBCF", substance.Env_PBT_BCF_Value, "fg-zenterix-dunkelfuchsia ms-1", false);
        AddMeasurementCell(b, 16, "SD_EH_TableMeasurement_LabelLogkow", substance.Env_PBT_LogKow_Value, "fg-zenterix-dunkelfuchsia ms-1", false);
        b.AddMarkupContent(17, "<td></td>");
        b.CloseElement();
        AddMeasurementHeaderRow(b, 18, "SD_EH_TableMeasurement_HeaderToxicity", "fw-bold fg-zenterix-dunkelgrau");
        // A null value concatenates as an empty string, which leaves only " mg/l".
        AddMeasurementRow(b, 19, "SD_EH_TableMeasurement_LabelToxicity", substance.Env_Aquatox_Chronic_Value + " mg/l");
        b.CloseElement();
        b.CloseElement();
        b.CloseRegion();
    }

    private void AddPmtSection(RenderTreeBuilder b, int seq, SubstanceViewModel substance)
    {
        b.OpenRegion(seq);
        b.OpenElement(0, "div");
        b.AddAttribute(1, "class", "p-0 mb-3");
        AddSectionHeader(b, 2, "row m-0 p-0",
            "col col-12 flex-fill d-flex flex-row p-1 ps-2 mx-0 my-2 rounded-1 bg-zenterix-dunkelgrau text-white",
            substance.Evaluation_Env_PMT, "headerPMT", "h6 mb-0 ms-1", "SD_EH_PMT_Header");
        AddInfoText(b, 3, Loc.Localize("SD_EH_PMT_Explanation"), "mb-1");

        // Precedence: anorganic, then the EUH flag, then the PMT list. The property select appears
        // only when none applies.
        if (substance.Env_IsAnorganic)
        {
            AddBoldInfo(b, 4, "SD_EH_Info_PMTAnorganic");
        }
        else if (substance.Env_PMT_Has_EUH)
        {
            AddCheckedNote(b, 5, "SD_EH_PMT_EUH450");
        }
        else if (substance.PMT)
        {
            b.OpenElement(6, "p");
            b.AddAttribute(7, "class", "p-0 m-0 ms-2 fg-zenterix-dunkelfuchsia");
            b.AddContent(8, Loc.Localize("SD_EH_Info_PMTOnList"));
            b.CloseElement();
        }
        else
        {
            AddInputComponent(b, 9, "col-7", Loc.Localize("SD_EH_PMT_Input_Properties"), false, "selectPMT1", "selectPMT1Help", Loc.LocalizeHtml("SD_EH_PMT_Input_PropertiesHelp"),
                SelectInput("selectPMT1", "form-select form-select-sm border border-2 border-secondary customdropdown",
                    substance.Env_PMT_Properties, v => substance.Env_PMT_Properties = v, () => substance.Env_PMT_Properties,
                    Areas.PMT, PickListPmtProperties));
            // The measurement table and button appear only when this property Id is selected.
            if (substance.Env_PMT_Properties == 310008)
            {
                // The table uses numbers 10 to 13, and the caption continues at 14.
                OpenMeasurementTable(b, 10);
                b.AddMarkupContent(14, "<caption style=\"caption-side:top; margin-bottom:0; padding-bottom:0;\"><h5 class=\"normal-text fw-bold my-0 py-0 border-bottom border-1 border-secondary\">Übersicht der erfassten Messwerte</h5></caption>");
                b.OpenElement(15, "tbody");
                AddMeasurementHeaderRow(b, 16, "SD_EH_TableMeasurement_HeaderMobility", "fw-bold");
                b.OpenElement(17, "tr");
                AddMeasurementCell(b, 18, "SD_EH_TableMeasurement_LabelLogKoc", substance.Env_Mobility_LogKoc, "fg-zenterix-dunkelfuchsia", false);
                b.AddMarkupContent(19, "<td></td>");
                b.CloseElement();
                b.CloseElement();
                b.CloseElement();
                // A second button that opens the same modal as the PBT section's button.
                AddMeasurementButton(b, 20, "ButtonShowListPMT", "btn btn-sm btn-outline-dark standardbutton col-3 float-start me-1 mt-0 mb-1 py-0 ms-3", "SD_EH_Button_Measurement2");
            }
        }
        b.CloseElement();
        b.CloseRegion();
    }

    private void AddEndocrineSection(RenderTreeBuilder b, int seq, SubstanceViewModel substance)
    {
        b.OpenRegion(seq);
        b.OpenElement(0, "div");
        b.AddAttribute(1, "class", "p-0 mb-4");
        AddSectionHeader(b, 2, "row m-0 p-0",
            "col col-12 flex-fill d-flex flex-row  p-1 ps-2 mx-0 mt-4 mb-2 rounded-1 bg-zenterix-dunkelgrau text-white",
            substance.Evaluation_Env_Endokrin, "headerHormone", "h6 mb-0 ms-1", "SD_EH_Endocrine_Header");
        AddInfoText(b, 3, Loc.Localize("SD_EH_Endocrine_Explanation"), "mb-1");

        // These notes are independent, so several can appear together.
        if (substance.Env_Endokrin_Has_EUH)
            AddCheckedNote(b, 4, "SD_EH_Endocrine_EUH430");
        if (substance.Env_Endokrin_CandidateList)
            AddCheckedNote(b, 5, "SD_EH_Endocrine_CandidateList");
        if (substance.Env_Endokrin_SinList)
            AddCheckedNote(b, 6, "SD_EH_Endocrine_SIN");
        if (substance.Env_Endokrin_TedxList)
            AddCheckedNote(b, 7, "SD_EH_Endocrine_TEDX");
        if (substance.Env_Endokrin_Ed_List_Number > 0)
            AddCheckedNote(b, 8, "SD_EH_Endocrine_ED");

        // The select appears only when the list flags do not already decide the endocrine status.
        if (!substance.Env_IsEndocrine_By_Lists)
        {
            AddInputComponent(b, 9, "col-7", Loc.Localize("SD_EH_Endocrine_Input_Properties"), false, "selectEndocrine", "selectEndocrineHelp", Loc.LocalizeHtml("SD_EH_Endocrine_Input_PropertiesHelp"),
                SelectInput("selectEndocrine", "form-select form-select-sm border border-2 border-secondary customdropdown",
                    substance.Env_Endokrin, v => substance.Env_Endokrin = v, () => substance.Env_Endokrin,
                    Areas.Endocrine, PickListEndocrineProperties));
            // Adds an external link to the ECHA chemicals information pages, opened in a new tab.
            AddInfoText(b, 10, Loc.Localize("SD_EH_Endocrine_InfoAutomaticEvaluation"), "mt-2", "info",
                linkElement: lb => lb.AddMarkupContent(0, "<a href=\"https://echa.europa.eu/de/information-on-chemicals \" target=\"_blank\" rel=\"noopener noreferrer\">https://echa.europa.eu/de/information-on-chemicals </a>"));
        }
        b.CloseElement();
        b.CloseRegion();
    }

    /// <summary>
    /// Draws a rating box whose CSS class comes from SubsEvaluation.EvaluationColorClass(value).
    /// When wrapped, the number sits in an inner div with a top margin. The two branches use
    /// different sequence numbers, so the diff treats them as different content.
    /// </summary>
    private void AddEvaluationBox(RenderTreeBuilder b, int seq, int? value, bool wrapped)
    {
        b.OpenRegion(seq);
        b.OpenElement(0, "div");
        b.AddAttribute(1, "class", "evaluationbox " + SubsEvaluation.EvaluationColorClass(value));
        // The box is aria-hidden. Callers give screen readers the rating as text elsewhere,
        // through EvaluationColorAsText.
        b.AddAttribute(2, "aria-hidden", "true");
        if (wrapped)
        {
            b.OpenElement(3, "div");
            b.AddAttribute(4, "class", "mt-1");
            b.AddContent(5, value);
            b.CloseElement();
        }
        else
        {
            b.AddContent(6, value);
        }
        b.CloseElement();
        b.CloseRegion();
    }

    /// <summary>
    /// Builds one overview table row: an empty cell, the coloured box with the
    /// CustomFeedbackColorChange component, and the localized label. A hidden paragraph adds the
    /// label plus the colour as text.
    /// </summary>
    private void AddOverviewRow(RenderTreeBuilder b, int seq, int? value, string key, bool feedbackFirst)
    {
        b.OpenRegion(seq);
        b.OpenElement(0, "tr");
        b.AddMarkupContent(1, "<td class=\"cellBorderLarge\"></td>");
        b.OpenElement(2, "td");
        b.AddAttribute(3, "class", "cellBorderLarge");
        b.OpenElement(4, "div");
        b.AddAttribute(5, "class", "evaluationbox " + SubsEvaluation.EvaluationColorClass(value));
        b.AddAttribute(6, "aria-hidden", "true");
        // The value is added either before the feedback component (number 7) or after it (number
        // 11), chosen by feedbackFirst.
        if (!feedbackFirst)
            b.AddContent(7, value);
        b.OpenComponent<CustomFeedbackColorChange>(8);
        b.AddComponentParameter(9, "PropertyColor", value);
        b.AddComponentParameter(10, "PropertyTextPlaceholder", key);
        b.CloseComponent();
        if (feedbackFirst)
            b.AddContent(11, value);
        b.CloseElement();
        b.CloseElement();
        b.OpenElement(12, "td");
        b.AddAttribute(13, "class", "cellBorderLarge");
        b.OpenElement(14, "p");
        b.AddAttribute(15, "class", "normal-text");
        b.AddAttribute(16, "aria-hidden", "true");
        // A non-breaking space separates the visible label from the box. This copy is hidden from
        // screen readers.
        b.AddContent(17, "\u00A0" + Loc.Localize(key));
        b.CloseElement();
        b.OpenElement(18, "p");
        b.AddAttribute(19, "class", "visually-hidden h3");
        b.AddContent(20, Loc.Localize(key) + " " + SubsEvaluation.EvaluationColorAsText(value));
        b.CloseElement();
        b.CloseElement();
        b.CloseElement();
        b.CloseRegion();
    }

    /// <summary>
    /// Shared section header: a coloured bar with a wrapped evaluation box and an h3 carrying the
    /// given id, so the sections differ only in their classes, value and text key.
    /// </summary>
    private void AddSectionHeader(RenderTreeBuilder b, int seq, string rowClass, string barClass, int? value, string headerId, string headerClass, string key)
    {
        b.OpenRegion(seq);
        b.OpenElement(0, "div");
        b.AddAttribute(1, "class", rowClass);
        b.OpenElement(2, "div");
        b.AddAttribute(3, "class", barClass);
        AddEvaluationBox(b, 4, value, true);
        b.OpenElement(5, "h3");
        b.AddAttribute(6, "id", headerId);
        b.AddAttribute(7, "class", headerClass);
        b.AddContent(8, Loc.Localize(key));
        b.CloseElement();
        b.CloseElement();
        b.CloseElement();
        b.CloseRegion();
    }

    /// <summary>
    /// Wraps NavArrow so the title comes from a localization key. It is used for the previous and
    /// next page arrows in the overview.
    /// </summary>
    private void AddNavArrow(RenderTreeBuilder b, int seq, string id, string navigationPath, string titleKey, string icon)
    {
        b.OpenRegion(seq);
        b.OpenComponent<NavArrow>(0);
        b.AddComponentParameter(1, "id", id);
        b.AddComponentParameter(2, "NavigationPath", navigationPath);
        b.AddComponentParameter(3, "TitleString", Loc.Localize(titleKey));
        b.AddComponentParameter(4, "Oi_Icon", icon);
        b.CloseComponent();
        b.CloseRegion();
    }

    /// <summary>
    /// Static, since it uses no page state. The optional parameters are added only when not null,
    /// which leaves the component's defaults in place otherwise.
    /// </summary>
    private static void AddInputComponent(RenderTreeBuilder b, int seq, string widthClass, string labelText, bool hideHelpButton,
        string? inputName, string? labelHelpId, string? helpText, RenderFragment childContent)
    {
        b.OpenRegion(seq);
        b.OpenComponent<CustomInputComponent>(0);
        b.AddComponentParameter(1, "BootstrapWidthClass", widthClass);
        b.AddComponentParameter(2, "LabelText", labelText);
        b.AddComponentParameter(3, "HideHelpButton", (bool?)hideHelpButton);
        if (inputName is not null)
            b.AddComponentParameter(4, "InputName", inputName);
        if (labelHelpId is not null)
            b.AddComponentParameter(5, "LabelHelpId", labelHelpId);
        if (helpText is not null)
            b.AddComponentParameter(6, "HelpText", helpText);
        b.AddComponentParameter(7, "ChildContent", childContent);
        b.CloseComponent();
        b.CloseRegion();
    }

    /// <summary>
    /// Returns a closure that renders an InputNumber for a nullable decimal. The value captured is
    /// the one current when the fragment was built. The change callback first writes the new value
    /// through setValue, then runs CalculateResult for the area. Because the callback is created
    /// with this page as receiver, the page re-renders afterwards and builds a fresh fragment with
    /// the updated value.
    /// </summary>
    private RenderFragment NumberInput(string id, decimal? value, Action<decimal?> setValue, Expression<Func<decimal?>> valueExpression,
        Areas area, string? describedBy = null, string? autocomplete = null) => b =>
    {
        b.OpenComponent<InputNumber<decimal?>>(0);
        b.AddComponentParameter(1, "id", id);
        b.AddComponentParameter(2, "class", "col col-3 border border-2 border-secondary");
        // aria-describedby and autocomplete are added only when given, so other inputs render
        // without them.
        if (describedBy is not null)
            b.AddComponentParameter(3, "aria-describedby", describedBy);
        if (autocomplete is not null)
            b.AddComponentParameter(4, "autocomplete", autocomplete);
        b.AddComponentParameter(5, "Value", value);
        b.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, async newValue =>
        {
            setValue(newValue);
            await CalculateResult(area);
        }));
        // The expression names the bound property, so validation messages and the EditContext
        // attach to that field.
        b.AddComponentParameter(7, "ValueExpression", valueExpression);
        b.CloseComponent();
    };

    /// <summary>
    /// Same pattern as NumberInput for a nullable int select. The callback writes the value and
    /// recalculates the given area.
    /// </summary>
    private RenderFragment SelectInput(string id, string cssClass, int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression,
        Areas area, List<PicklistViewModel>? options, bool? disabled = null) => b =>
    {
        b.OpenComponent<InputSelect<int?>>(0);
        b.AddComponentParameter(1, "id", id);
        // The disabled attribute is added only when a value is passed. Only the PBT properties
        // select passes one.
        if (disabled.HasValue)
            b.AddComponentParameter(2, "disabled", disabled.Value);
        b.AddComponentParameter(3, "class", cssClass);
        b.AddComponentParameter(4, "Value", value);
        b.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<int?>(this, async newValue =>
        {
            setValue(newValue);
            await CalculateResult(area);
        }));
        b.AddComponentParameter(6, "ValueExpression", valueExpression);
        b.AddComponentParameter(7, "ChildContent", (RenderFragment)(ob =>
        {
            // A null picklist, for example after a failed load, renders a select with no options.
            if (options is null)
                return;
            // Options are sorted by Order_. The value attribute is the entry Id, matching the int?
            // binding, and the text is localized through IdLocalize.
            foreach (var option in options.OrderBy(x => x.Order_))
            {
                ob.OpenElement(0, "option");
                ob.AddAttribute(1, "value", option.Id);
                ob.AddContent(2, Loc.Localize(option.IdLocalize));
                ob.CloseElement();
            }
        }));
        b.CloseComponent();
    };

    /// <summary>
    /// Shows the data-annotation errors for the field named by the expression, styled as a small
    /// danger alert with the given id.
    /// </summary>
    private static void AddValidationMessage(RenderTreeBuilder b, int seq, string id, Expression<Func<decimal?>> forExpression)
    {
        b.OpenRegion(seq);
        b.OpenComponent<ValidationMessage<decimal?>>(0);
        b.AddComponentParameter(1, "class", "alert alert-danger p-0 ps-1 my-1 small");
        b.AddComponentParameter(2, "role", "alert");
        b.AddComponentParameter(3, "id", id);
        b.AddComponentParameter(4, "For", forExpression);
        b.CloseComponent();
        b.CloseRegion();
    }

    /// <summary>
    /// Renders a fieldset legend with a localized h2, used for each measurement group in the modal.
    /// </summary>
    private void AddLegend(RenderTreeBuilder b, int seq, string key)
    {
        b.OpenRegion(seq);
        b.OpenElement(0, "legend");
        b.OpenElement(1, "h2");
        b.AddAttribute(2, "class", "normal-text mb-1 fw-bold fg-zenterix-dunkelgrau border-bottom border-2 border-secondary");
        b.AddContent(3, Loc.Localize(key));
        b.CloseElement();
        b.CloseElement();
        b.CloseRegion();
    }

    /// <summary>
    /// Bold result line shown under a measurement group when an evaluation flag is set.
    /// </summary>
    private void AddResultNote(RenderTreeBuilder b, int seq, string key)
    {
        b.OpenRegion(seq);
        b.OpenElement(0, "p");
        b.AddAttribute(1, "class", "fg-zenterix-dunkelflieder fw-bold p-0 m-0 ms-2");
        b.AddContent(2, Loc.Localize(key));
        b.CloseElement();
        b.CloseRegion();
    }

    /// <summary>
    /// A checked list-style note. textElement defaults to label; the toxicity H-phrase note passes
    /// "p".
    /// </summary>
    private void AddCheckedNote(RenderTreeBuilder b, int seq, string key, string textElement = "label")
    {
        b.OpenRegion(seq);
        b.OpenElement(0, "div");
        b.AddAttribute(1, "class", "flex-fill d-flex flex-row bg-zenterix-hellgrau rounded-2 col-12 mb-1");
        b.AddMarkupContent(2, "<div class=\"oi oi-check ms-1\" aria-hidden=\"true\"></div>");
        b.OpenElement(3, textElement);
        b.AddAttribute(4, "class", "form-check-label ms-1 p-0 mt-0");
        b.AddContent(5, Loc.Localize(key));
        b.CloseElement();
        b.CloseElement();
        b.CloseRegion();
    }

    /// <summary>
    /// Bold informational paragraph, used where a section's inputs are replaced by an explanation.
    /// </summary>
    private void AddBoldInfo(RenderTreeBuilder b, int seq, string key)
    {
        b.OpenRegion(seq);
        b.OpenElement(0, "p");
        b.AddAttribute(1, "class", "p-0 m-0");
        b.OpenElement(2, "b");
        b.AddContent(3, Loc.Localize(key));
        b.CloseElement();
        b.CloseElement();
        b.CloseRegion();
    }

    /// <summary>
    /// Static wrapper for CustomInfoText. Each optional parameter is added only when given.
    /// </summary>
    private static void AddInfoText(RenderTreeBuilder b, int seq, string text, string? additionalClass = null, string? icon = null,
        string? color = null, RenderFragment? linkElement = null)
    {
        b.OpenRegion(seq);
        b.OpenComponent<CustomInfoText>(0);
        b.AddComponentParameter(1, "Text", text);
        if (icon is not null)
            b.AddComponentParameter(2, "Icon", icon);
        if (color is not null)
            b.AddComponentParameter(3, "Color", color);
        if (additionalClass is not null)
            b.AddComponentParameter(4, "AdditionalClass", additionalClass);
        if (linkElement is not null)
            b.AddComponentParameter(5, "LinkElement", linkElement);
        b.CloseComponent();
        b.CloseRegion();
    }

    /// <summary>
    /// Opens a table and adds three attributes at seq+1 to seq+3, but leaves the table open and
    /// opens no region. The caller must close the table and continue numbering at seq+4 or later:
    /// AddPbtMeasurementTable passes 0 and resumes at 4, and AddPmtSection passes 10 and resumes at
    /// 14.
    /// </summary>
    private static void OpenMeasurementTable(RenderTreeBuilder b, int seq)
    {
        b.OpenElement(seq, "table");
        b.AddAttribute(seq + 1, "class", "table tableMesswerte table-sm small mb-1 ms-3 p-1");
        b.AddAttribute(seq + 2, "style", "font-size:0.9rem; width:90%");
        b.AddAttribute(seq + 3, "role", "presentation");
    }

    /// <summary>
    /// A full-width row holding a localized subheading. The span class lets callers set the colour.
    /// </summary>
    private void AddMeasurementHeaderRow(RenderTreeBuilder b, int seq, string key, string spanClass)
    {
        b.OpenRegion(seq);
        b.OpenElement(0, "tr");
        b.OpenElement(1, "td");
        b.AddAttribute(2, "colspan", "3");
        b.OpenElement(3, "span");
        b.AddAttribute(4, "class", spanClass);
        b.AddContent(5, Loc.Localize(key));
        b.CloseElement();
        b.CloseElement();
        b.CloseElement();
        b.CloseRegion();
    }

    /// <summary>
    /// A single-cell row that spans all three columns, used for values that need the full width.
    /// </summary>
    private void AddMeasurementRow(RenderTreeBuilder b, int seq, string labelKey, object? value)
    {
        b.OpenRegion(seq);
        b.OpenElement(0, "tr");
        AddMeasurementCell(b, 1, labelKey, value, "fg-zenterix-dunkelfuchsia ms-1", true);
        b.CloseElement();
        b.CloseRegion();
    }

    /// <summary>
    /// A label, a space and the value in a styled span. fullWidth makes the cell span three
    /// columns; without it, cells can sit side by side, as BCF and log Kow do.
    /// </summary>
    private void AddMeasurementCell(RenderTreeBuilder b, int seq, string labelKey, object? value, string valueClass, bool fullWidth)
    {
        b.OpenRegion(seq);
        b.OpenElement(0, "td");
        if (fullWidth)
            b.AddAttribute(1, "colspan", "3");
        b.AddContent(2, Loc.Localize(labelKey));
        b.AddContent(3, " ");
        b.OpenElement(4, "span");
        b.AddAttribute(5, "class", valueClass);
        b.AddContent(6, value);
        b.CloseElement();
        b.CloseElement();
        b.CloseRegion();
    }

    /// <summary>
    /// A plain button that opens the measurement modal through Bootstrap's data attributes. It has
    /// no Blazor click handler.
    /// </summary>
    private void AddMeasurementButton(RenderTreeBuilder b, int seq, string id, string cssClass, string textKey)
    {
        b.OpenRegion(seq);
        b.OpenElement(0, "button");
        b.AddAttribute(1, "id", id);
        b.AddAttribute(2, "type", "button");
        b.AddAttribute(3, "data-bs-toggle", "modal");
        b.AddAttribute(4, "data-bs-target", "#ModalAggregation");
        b.AddAttribute(5, "style", "height:24px;");
        b.AddAttribute(6, "class", cssClass);
        b.AddContent(7, Loc.Localize(textKey));
        b.CloseElement();
        b.CloseRegion();
    }

    /// <summary>
    /// Receives the load error from OnInitializedAsync.
    /// </summary>
    [Inject] private ILogger<SubstanceEnvironmentalHazard> Logger { get; set; } = null!;

    /// <summary>
    /// Runs every calculation. Its methods are given the shared Substance, and the page then reads
    /// the results from its fields.
    /// </summary>
    [Inject] private SubstanceEvaluation SubsEvaluation { get; set; } = null!;
    [Inject] private NavigationManager Nav { get; set; } = null!;
    /// <summary>
    /// Loads the substance and picklists and saves the edited view model.
    /// </summary>
    [Inject] private IDataService Data { get; set; } = null!;
    /// <summary>
    /// Supplies all localized texts, as plain strings through Localize and as HTML help texts
    /// through LocalizeHtml.
    /// </summary>
    [Inject] private LocService Loc { get; set; } = null!;
}
