/*
 * Shows and stores the substitution assessment of one mixture, loaded from the optional route id.
 * OnInitializedAsync loads the mixture, the eight picklists and the relevance text.
 * BuildRenderTree then renders an EditForm whose radio group and selects all write straight into
 * Mixture. Every change calls GetResult, which turns the chosen picklist entries into colors,
 * averages them into the section and overall ratings, and hands over to SaveIfValid. SaveIfValid
 * validates through the captured editForm and uses Busy and SavePending so that only one save runs
 * at a time, then shows a short success banner or the error text.
 */
using System.Linq.Expressions;
using ChemSelectLib;
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using ChemSelectUI.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using static ChemSelectUI.Data.MixtureEvaluation;

namespace ChemSelectUI.Pages;

/// <summary>
/// Substitution assessment of a mixture.
/// </summary>
[Route("/mixture/substitute/{Id?}")]
public class MixtureSubstitute : ComponentBase
{
    private const string SelectClass = "form-select form-select-sm border-2 border-secondary customdropdown";
    private const string SectionHeaderClass = "col col-12 flex-fill d-flex flex-row  p-1 ps-2 mx-0 mb-1 border-bottom border-1 border-secondary";

    /// <summary>
    /// The injected services are set by dependency injection before OnInitializedAsync runs; the
    /// null! initializers only silence nullable warnings.
    /// </summary>
    [Inject]
    private MixtureEvaluation MixEvaluation { get; set; } = null!;
    [Inject]
    private SubstanceEvaluation SubsEvaluation { get; set; } = null!;
    [Inject]
    private NavigationManager Nav { get; set; } = null!;
    [Inject]
    private IDataService Data { get; set; } = null!;
    [Inject]
    private LocService Loc { get; set; } = null!;
    /// <summary>
    /// Null until OnInitializedAsync has loaded it, and BuildRenderTree shows the loading or error
    /// text while it is null. Every form callback writes its answer into this same instance, and
    /// that instance is what gets saved.
    /// </summary>
    public MixtureViewModel Mixture { get; set; } = null!;

    /// <summary>
    /// Optional route segment. When it is absent, OnInitializedAsync loads nothing and Mixture
    /// stays null.
    /// </summary>
    [Parameter]
    public string? Id { get; set; }

    /// <summary>
    /// True from the start of a save until its success banner has been cleared or the save has
    /// failed. SaveIfValid checks it so that overlapping changes are queued instead of starting a
    /// second update.
    /// </summary>
    public bool Busy { get; set; }

    /// <summary>
    /// Option lists, each loaded by its picklist code in OnInitializedAsync. Any of them stays null
    /// if an earlier load step throws, which is why the option builders check for null.
    /// </summary>
    private List<PicklistViewModel> PicklistAvailability { get; set; } = null!;
    private List<PicklistViewModel> PicklistRoles { get; set; } = null!;
    private List<PicklistViewModel> PicklistComplexityPurposeMixture { get; set; } = null!;
    private List<PicklistViewModel> PicklistComplexityDispensability { get; set; } = null!;
    private List<PicklistViewModel> PicklistNumberOfSubstances { get; set; } = null!;
    private List<PicklistViewModel> PicklistRequirement { get; set; } = null!;
    private List<PicklistViewModel> PicklistSpecific { get; set; } = null!;
    private List<PicklistViewModel> PicklistRegulator { get; set; } = null!;
    /// <summary>
    /// Captured through the component reference in BuildRenderTree. GetResult and SaveIfValid
    /// validate its EditContext before each save.
    /// </summary>
    private EditForm? editForm;

    /// <summary>
    /// Text of the last caught exception, shown in both error banners.
    /// </summary>
    private string ErrorMessage = string.Empty;
    private string Message { get; set; } = string.Empty;
    private bool IsRelevant { get; set; } = false;
    /// <summary>
    /// Set once by CheckRelevance at load and shown by the CustomInfoText in the header. It is not
    /// recomputed when answers change.
    /// </summary>
    private string RelevanceText = string.Empty;

    /// <summary>
    /// Error and Success drive the red and green banners in BuildFormContent. SavePending records
    /// that a change arrived while a save was running.
    /// </summary>
    private bool Error = false;
    private bool Success = false;
    private bool SavePending = false;

    /// <summary>
    /// Recomputes all substitution ratings from the current answers and then saves. Each picklist
    /// color comes from SubsEvaluation.GetColorFromPicklist, which takes a picklist code and the
    /// chosen entry id. When an answer is unset, a fixed entry of that list is passed instead, for
    /// example 720001 for availability.
    /// </summary>
    private async Task GetResult()
    {
        bool isValid = false;

        // MXStSP2. Evaluation of Substitution Potential
        // Calculate grid result of 'Available' and 'Check'. 
        // Available not set or NO
        Mixture!.Evaluation_Substitution_Availability = await SubsEvaluation.GetColorFromPicklist("720",
            Mixture.Substitution_Availability ?? 720001);

        // Availability alternate assessment is YES
        if (Mixture.Evaluation_Substitution_Availability == (int) ColorOptions.Green)
        {
            // Skip grid. Automatic green
            Mixture.Evaluation_Substitution_Characteristics = (int) ColorOptions.Green;
            // With an alternative available, the other two section ratings are forced to green
            // without reading their answers. BuildFormContent also hides those two sections in
            // this case.
            Mixture.Evaluation_Substitution_Regulatory = (int) ColorOptions.Green;

            Mixture.Evaluation_Substitution = (int) ColorOptions.Green;

            // The early return skips the averaging below, so the overall rating stays green
            // whatever the hidden sections hold.
            isValid = editForm!.EditContext.Validate();
            await SaveIfValid(isValid);
            return;
        }

        // Evaluation_Substitution_Characteristics (Step 2)
        switch (Mixture.Substitution_ComplexityPurpose)
        {
            // Only these two purposes rate the characteristics through four rules. Their
            // sub-answers are exactly the selects that the characteristics section shows for
            // 731003 and 731004.
            case 731003:
            case 731004:
                // -2 stands for rule 1 when the role is not 110002. It is distinct from the -1
                // used below for a lookup that returned no color, and
                // CalculateResultingColorByAverage decides how either value affects the average.
                int rule1Result = -2;
                // Rule 1 applies only to role 110002, the same role for which the
                // number-of-substances select is rendered.
                if (Mixture.RoleId == 110002)
                {
                    rule1Result = await SubsEvaluation.GetColorFromPicklist("721",
                        Mixture.Substitution_NumberOfSubstances ?? 721001) ?? -1;
                }

                // Each ?? -1 turns a null color from the lookup into -1 so that the rule array
                // stays int.
                int rule2Result = await SubsEvaluation.GetColorFromPicklist("732",
                    Mixture.Substitution_ComplexityDispensability ?? 732001) ?? -1;
                int rule3Result = await SubsEvaluation.GetColorFromPicklist("729",
                    Mixture.Substitution_Requirement ?? 729001) ?? -1;
                int rule4Result = await SubsEvaluation.GetColorFromPicklist("724",
                    Mixture.Substitution_Specific ?? 724001) ?? -1;

                int[] resultSpecificRules = { rule1Result, rule2Result, rule3Result, rule4Result };

                // For example, with a role other than 110002 the array is { -2, rule2, rule3,
                // rule4 }, and the averaged value becomes the characteristics rating shown in that
                // section's header box.
                Mixture.Evaluation_Substitution_Characteristics = SubsEvaluation.CalculateResultingColorByAverage(resultSpecificRules);
                break;
            // Purpose 731002 is green without further answers, which is why the characteristics
            // section shows no more selects for it.
            case 731002:
                Mixture.Evaluation_Substitution_Characteristics = (int) ColorOptions.Green;
                break;
            default:
                Mixture.Evaluation_Substitution_Characteristics = null;
                break;
        }

        // This runs for every complexity value, including null or unknown ones. In those cases the
        // switch clears Evaluation_Substitution_Characteristics, so it counts as white in the
        // overall average.
        Mixture!.Evaluation_Substitution_Regulatory = await SubsEvaluation.GetColorFromPicklist("733",
            Mixture.Substitution_Regulatory ?? 733001);

        // Unrated sections count as white. For example, an unset purpose with rated availability
        // and regulation gives { availability, White, regulatory } to the average.
        int[] result = { Mixture.Evaluation_Substitution_Availability ?? (int) ColorOptions.White,
            Mixture.Evaluation_Substitution_Characteristics ?? (int) ColorOptions.White,
            Mixture.Evaluation_Substitution_Regulatory ?? (int) ColorOptions.White
        };

        Mixture.Evaluation_Substitution = SubsEvaluation.CalculateResultingColorByAverage(result);

        // Validation runs on every change. An invalid form is not saved, and SaveIfValid clears
        // both banners instead.
        isValid = editForm!.EditContext.Validate();
        await SaveIfValid(isValid);
    }

    /// <summary>
    /// Saves Mixture when the flag is true, allowing only one save at a time. The parameter is the
    /// caller's validation result, not the outcome of a save.
    /// </summary>
    private async Task SaveIfValid(bool success)
    {
        // A change that arrives while a save, or its 1.5 s success banner, is still in progress is
        // marked as pending. Its ratings are already on Mixture and are saved once the running save ends.
        if (Busy)
        {
            SavePending = true;
            return;
        }

        // An invalid form clears both banners so that no stale success or error text stays up next
        // to the validation messages.
        if (!success)
        {
            Success = false;
            Error = false;
            return;
        }

        // Set before the first await, so a change arriving during the update is queued rather than
        // starting a parallel update.
        Busy = true;

        if (Mixture is not null)
        {
            try
            {
                await Data.mixtureUpdate(Mixture);
                Success = true;
                Error = false;
                // The first StateHasChanged shows the success banner at once. The 1.5 s delay
                // keeps it visible while Busy stays set, and the second call removes it.
                StateHasChanged();
                await Task.Delay(1500);
                Success = false;
                StateHasChanged();
                // Busy is cleared before the pending check so the recursive call below can start a
                // fresh save instead of queueing itself again.
                Busy = false;
                if (SavePending)
                {
                    SavePending = false;
                    // The form is validated again because the queued change may have made it
                    // invalid. Several changes queued during one save lead to a single extra save,
                    // since SavePending is only a bool.
                    await SaveIfValid(editForm!.EditContext.Validate());
                }
            }
            catch (Exception ex)
            {
                // A failed update shows the exception text and frees Busy, so the next change can
                // try again.
                Success = false;
                Error = true;
                ErrorMessage = ex.Message;
                Busy = false;
            }
        }
    }

    /// <summary>
    /// Check if mixture evaluation leads to 'None' or 'Insufficient' info.
    /// In that case substitution assessment is obsolete
    /// </summary>
    public async Task CheckRelevance()
    {
        // Calculate values pro mixture
        await MixEvaluation.CalculateExposition(Mixture);
        // The reports are built only after CalculateExposition has finished for this mixture. Each
        // of them contributes its Item1 as a color value.
        var report1 = MixEvaluation.EvaluationManagerReportWorker(Mixture);
        int resultWorker = report1.Item1;
        var report2 = MixEvaluation.EvaluationManagerReportConsumer(Mixture);
        int resultConsumer = report2.Item1;
        var report3 = MixEvaluation.EvaluationManagerReportEnvironment(Mixture);
        int resultEnv = report3.Item1;
        int resultLifeCycle = MixEvaluation.EvaluationManagerReportLifeCycle(Mixture);

        // A missing priority-list rating counts as white.
        int[] result = { resultWorker,
            resultConsumer,
            resultEnv,
            Mixture.Evaluation_PriorityLists ?? (int) ColorOptions.White
        };

        // Max picks the highest numeric value among the four colors, so the outcome depends on how
        // ColorOptions numbers its members.
        int resultInt = result.Max();

        // Red or Black as the highest value sets IsRelevant. Any other value falls through to the
        // third text below.
        IsRelevant = resultInt is (int)ColorOptions.Red or (int)ColorOptions.Black;

        if (resultInt == (int) ColorOptions.Red)
        {
            RelevanceText = Loc.Localize("MD_Substitution_InfoNotSustainable");
        }
        else if (resultInt == (int) ColorOptions.Black)
        {
            RelevanceText = Loc.Localize("MD_Substitution_InfoNotEnoughInformation");
        }
        else
        {
            RelevanceText = Loc.Localize("MD_Substitution_InfoNotNecessary");
        }
    }

    /// <summary>
    /// Loads everything the form needs. Mixture is assigned first, so if a picklist load or
    /// CheckRelevance throws afterwards, Mixture is already set. The form then renders with the
    /// error banner and with some picklists still null.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        if (Id is not null)
        {
            try
            {
                Success = false;
                Mixture = await Data.mixtureById(Id);

                // These are the same picklist codes GetResult passes when it looks up colors, for
                // example 720 for availability and 733 for regulation; 110 holds the roles.
                PicklistRoles = await Data.getPicklist("110");
                PicklistAvailability = await Data.getPicklist("720");
                PicklistComplexityPurposeMixture = await Data.getPicklist("731");
                PicklistComplexityDispensability = await Data.getPicklist("732");
                PicklistNumberOfSubstances = await Data.getPicklist("721");
                PicklistRequirement = await Data.getPicklist("729");
                PicklistSpecific = await Data.getPicklist("724");
                PicklistRegulator = await Data.getPicklist("733");

                await CheckRelevance();
            }
            catch (Exception ex)
            {
                // While Mixture is still null, BuildRenderTree shows this message in place of the
                // form.
                ErrorMessage = ex.Message;
                Error = true;
            }
        }
    }

    /// <summary>
    /// Builds the markup by hand with RenderTreeBuilder. The page title is always emitted, but the
    /// form only appears once Mixture is set.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(0, Loc.Localize("MD_Substitution_PageTitle"))));
        builder.CloseComponent();

        // While loading only the title and the loading text are rendered, after a failed load the
        // title and the error text.
        if (Mixture is null)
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
            return;
        }

        // The EditForm's model is Mixture itself, so DataAnnotationsValidator checks its
        // attributes and the ValueExpression lambdas name its properties.
        builder.OpenComponent<EditForm>(3);
        builder.AddAttribute(4, "Model", Mixture);
        builder.AddAttribute(5, "style", "flex-basis: 100%;");
        // The EditContext argument is ignored, because BuildFormContent reads Mixture and the
        // component fields directly.
        builder.AddAttribute(6, "ChildContent", (RenderFragment<EditContext>)(context => content => BuildFormContent(content)));
        // The captured reference gives GetResult and SaveIfValid the form's EditContext for
        // validation.
        builder.AddComponentReferenceCapture(7, form => editForm = (EditForm)form);
        builder.CloseComponent();
    }

    /// <summary>
    /// Lays out the sidebar, the banners and the sections. The sequence numbers 29 to 34 passed to
    /// the section builders become region sequences, so each builder numbers its own frames from 0.
    /// </summary>
    private void BuildFormContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DataAnnotationsValidator>(0);
        builder.CloseComponent();
        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", "container-fluid col col-12 m-0 pe-1 ps-0");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "row m-0 p-0");
        builder.OpenComponent<MixtureSidebar>(5);
        builder.AddAttribute(6, "MixtureID", Mixture.Id.ToString());
        builder.CloseComponent();
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "maincontent col col-12 col-sm-10");
        builder.OpenComponent<ValidationSummary>(9);
        builder.AddAttribute(10, "class", "mb-0");
        builder.CloseComponent();

        // Success is true only for the 1.5 s after a save.
        if (Success)
        {
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "alert alert-success alertCS pt-0 pb-0 mb-0 d-flex align-items-center justify-content-center");
            builder.AddAttribute(13, "role", "alert");
            builder.AddMarkupContent(14, "<span class=\"oi oi-check\" aria-hidden=\"true\"></span>");
            builder.OpenElement(15, "span");
            builder.AddAttribute(16, "class", "visually-hidden");
            builder.AddContent(17, Loc.Localize("SD_HH_HiddenSaveMessage"));
            builder.CloseElement();
            builder.CloseElement();
        }

        // Also reached when the mixture loaded but a later load step threw.
        if (Error)
        {
            builder.AddMarkupContent(18, "<br>");
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "alert alert-danger pt-0 pb-0 mb-0");
            builder.AddContent(21, "Failed to connect or update (");
            builder.AddContent(22, ErrorMessage);
            builder.AddContent(23, ").");
            builder.CloseElement();
        }

        builder.OpenElement(24, "div");
        builder.AddAttribute(25, "class", "container-fluid row col col-12 px-0 ms-1 mt-1");
        builder.AddAttribute(26, "style", "font-size:0.9em;");
        builder.OpenElement(27, "div");
        builder.AddAttribute(28, "class", "row m-0 p-0");

        AddHeader(builder, 29);
        AddPotential(builder, 30);
        AddRoleSection(builder, 31);
        AddAvailabilitySection(builder, 32);

        // With an alternative available, GetResult has already set these ratings to green, so
        // their inputs are not shown.
        if (Mixture.Evaluation_Substitution_Availability != (int) ColorOptions.Green)
        {
            AddCharacteristicsSection(builder, 33);
            AddRegulationSection(builder, 34);
        }

        // These calls close the divs opened at sequences 27, 24, 7, 3 and 1, innermost first.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Title bar with the mixture name and a back arrow to the mixture profile page, followed by
    /// the relevance text from CheckRelevance.
    /// </summary>
    private void AddHeader(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row col-12 d-flex align-items-center mx-0 py-0 rounded bg-zenterix-dunkelblau");
        builder.AddAttribute(2, "style", "color:#303030;");
        builder.OpenElement(3, "h1");
        builder.AddAttribute(4, "id", "h1Substitute");
        builder.AddAttribute(5, "tabindex", "-1");
        builder.AddAttribute(6, "class", "h5 mt-1 me-auto ps-2 col col-9 text-white");
        builder.AddContent(7, Mixture.MixtureName);
        // The visually hidden span inside the h1 gives screen readers the page's purpose after the
        // mixture name.
        builder.OpenElement(8, "span");
        builder.AddAttribute(9, "class", "visually-hidden");
        builder.AddContent(10, Loc.Localize("SD_Sidebar_Substitute"));
        builder.CloseElement();
        builder.CloseElement();
        builder.OpenComponent<NavArrow>(11);
        builder.AddAttribute(12, "id", "LinkPreviousPage");
        builder.AddAttribute(13, "NavigationPath", $" /mixture/profile/{Mixture.Id}");
        builder.AddAttribute(14, "TitleString", Loc.Localize("ArrowTitlePrevious"));
        builder.AddAttribute(15, "Oi_Icon", "oi-arrow-left");
        builder.CloseComponent();
        builder.CloseElement();
        builder.OpenComponent<CustomInfoText>(16);
        builder.AddAttribute(17, "Text", RelevanceText);
        builder.AddAttribute(18, "Icon", "warning");
        builder.AddAttribute(19, "Color", "fg-zenterix-dunkelflieder");
        builder.AddAttribute(20, "AdditionalClass", "mt-1");
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Shows the overall rating as a colored box that holds its number. The visible box and h2 are
    /// aria-hidden, and the second, visually hidden h2 gives screen readers the header together
    /// with the color as text.
    /// </summary>
    private void AddPotential(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "p-1 m-0 rounded-1 bg-zenterix-hellgrau mb-2 mt-1");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "row m-0 p-0");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "col col-12 flex-fill d-flex flex-row  p-1 ps-2 mx-0");
        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "evaluationbox");
        builder.AddAttribute(8, "style", "padding-top: 2px; background-color:" + SubsEvaluation.EvaluationColor(Mixture.Evaluation_Substitution));
        builder.AddAttribute(9, "aria-hidden", "true");
        builder.AddContent(10, Mixture.Evaluation_Substitution);
        builder.CloseElement();
        builder.OpenElement(11, "h2");
        builder.AddAttribute(12, "id", "header1");
        builder.AddAttribute(13, "class", "h6 mb-0 ms-1 me-auto fg-zenterix-dunkelflieder fw-bold");
        builder.AddAttribute(14, "aria-hidden", "true");
        builder.AddContent(15, Loc.Localize("MD_Substitution_HeaderPotential"));
        builder.CloseElement();
        builder.OpenElement(16, "h2");
        builder.AddAttribute(17, "id", "header2");
        builder.AddAttribute(18, "class", "visually-hidden");
        builder.AddContent(19, Loc.Localize("MD_Substitution_HeaderPotential"));
        builder.AddContent(20, " ");
        builder.AddContent(21, SubsEvaluation.EvaluationColorAsText(Mixture.Evaluation_Substitution));
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Radio group for the mixture role. A change stores RoleId and reruns GetResult, because role
    /// 110002 adds rule 1 and the number-of-substances select.
    /// </summary>
    private void AddRoleSection(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "section");
        builder.AddAttribute(1, "class", "p-1 pb-0 m-0 rounded-1 bg-zenterix-hellgrau mb-2");
        builder.AddAttribute(2, "id", "sectionMain");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "col col-12 flex-fill d-flex flex-row p-1 pb-0 ps-2 mt-1 mb-1  rounded-1 bg-zenterix-hellgrau");
        builder.OpenElement(5, "span");
        builder.AddAttribute(6, "aria-hidden", "true");
        builder.AddContent(7, Loc.Localize("SD_Substitution_LabelRole"));
        builder.CloseElement();
        builder.OpenElement(8, "fieldset");
        builder.AddAttribute(9, "class", "border-0");
        builder.OpenElement(10, "legend");
        builder.AddAttribute(11, "class", "visually-hidden");
        builder.AddContent(12, Loc.Localize("SD_Substitution_LabelRole"));
        builder.CloseElement();
        builder.OpenComponent<InputRadioGroup<int>>(13);
        builder.AddAttribute(14, "Name", "groupRoles");
        builder.AddAttribute(15, "id", "radioGroupRoles");
        builder.AddAttribute(16, "Value", Mixture.RoleId);
        builder.AddAttribute(17, "ValueChanged", EventCallback.Factory.Create<int>(this, async (int value) =>
        {
            Mixture.RoleId = value;
            await GetResult();
        }));
        // InputRadioGroup, like the other input components, throws without a ValueExpression. The
        // expression also names the field for validation messages.
        builder.AddAttribute(18, "ValueExpression", (Expression<Func<int>>)(() => Mixture.RoleId));
        builder.AddAttribute(19, "ChildContent", (RenderFragment)(roles => AddRoleOptions(roles)));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Renders one labelled radio per role entry, in list order. Each InputRadio sits inside the
    /// group's child content and carries the entry id as its value.
    /// </summary>
    private void AddRoleOptions(RenderTreeBuilder builder)
    {
        // The list is null if its load failed, and then no options are rendered.
        if (PicklistRoles == null)
        {
            return;
        }

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex flex-row fw-bold");
        foreach (PicklistViewModel role in PicklistRoles)
        {
            // The id links each label to its radio; it is unique only as long as the role ids are.
            string optionId = $"radioOption{role.Id}";
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "form-check m-0 mt-0 ms-1 me-2");
            builder.OpenElement(4, "label");
            builder.AddAttribute(5, "class", "ps-4");
            builder.AddAttribute(6, "for", optionId);
            builder.OpenComponent<InputRadio<int>>(7);
            builder.AddAttribute(8, "id", optionId);
            builder.AddAttribute(9, "class", "form-check-input custom-radio");
            builder.AddAttribute(10, "Name", "groupRoles");
            builder.AddAttribute(11, "Value", role.Id);
            builder.CloseComponent();
            builder.AddContent(12, Loc.Localize(role.IdLocalize));
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    /// <summary>
    /// Availability header and select. Its answer decides in GetResult whether the remaining
    /// sections are rated at all.
    /// </summary>
    private void AddAvailabilitySection(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "section");
        builder.AddAttribute(1, "class", "p-1 m-0 rounded-1 bg-zenterix-hellgrau");
        builder.AddAttribute(2, "aria-label", Loc.Localize("MD_Substitution_SectorAvailabilityAria"));
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "row m-0 p-0");
        AddSectionHeader(builder, 5, Mixture.Evaluation_Substitution_Availability,
            "headerAlternativeSubstances", Loc.Localize("MD_Substitution_HeaderSubstitute"));
        builder.CloseElement();
        AddSelectInput(builder, 6, Loc.Localize("MD_Substitution_LabelSubstitute"),
            Loc.LocalizeHtml("MD_Substitution_LabelSubstituteHelp"), false,
            "selectAvailability", "selectAvailabilityHelp", SelectClass, false,
            Mixture.Substitution_Availability, value => Mixture.Substitution_Availability = value,
            () => Mixture.Substitution_Availability, PicklistAvailability);
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Shows only the questions GetResult reads for the chosen purpose. Purpose 731002 gets no
    /// further selects. For any other value, the number-of-substances select appears when RoleId is
    /// 110002, and the distribution select is shown as well.
    /// </summary>
    private void AddCharacteristicsSection(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "section");
        builder.AddAttribute(1, "class", "p-1 m-0 rounded-1 bg-zenterix-hellgrau mt-1");
        builder.AddAttribute(2, "aria-label", Loc.Localize("MD_Substitution_SectorCharacteristicsAria"));
        AddSectionHeader(builder, 3, Mixture.Evaluation_Substitution_Characteristics,
            "headerEnergyConsumption", Loc.Localize("MD_Substitution_LabelKomplex"));
        AddSelectInput(builder, 4, Loc.Localize("SD_Substitution_LabelEndUseSubstance"),
            "---", true,
            "selectComplexityPurpose", "selectComplexityPurposeHelp", SelectClass, false,
            Mixture.Substitution_ComplexityPurpose, value => Mixture.Substitution_ComplexityPurpose = value,
            () => Mixture.Substitution_ComplexityPurpose, PicklistComplexityPurposeMixture);

        if (Mixture.Substitution_ComplexityPurpose != 731002)
        {
            if (Mixture.RoleId == 110002)
            {
                AddSelectInput(builder, 5, Loc.Localize("MD_Substitution_LabelNumberOfSubstances"),
                    Loc.LocalizeHtml("MD_Substitution_LabelNumberOfSubstancesHelp"), false,
                    "selectNumberOfSubstances", "selectNumberOfSubstancesHelp", SelectClass, true,
                    Mixture.Substitution_NumberOfSubstances, value => Mixture.Substitution_NumberOfSubstances = value,
                    () => Mixture.Substitution_NumberOfSubstances, PicklistNumberOfSubstances);
            }

            // Purposes 731003 and 731004 bind the same two Mixture properties but use different
            // ids and help texts. Their separate sequence numbers (6 and 7 against 8 and 9) keep
            // the diff from reusing one branch's components for the other.
            if (Mixture.Substitution_ComplexityPurpose == 731003)
            {
                AddSelectInput(builder, 6, "&nbsp;&nbsp;" + Loc.Localize("MD_Substitution_MixtureDispensable"),
                    Loc.LocalizeHtml("MD_Substitution_DispensableProductHelp"), false,
                    "selectComplexityDispensability", "selectComplexityDispensabilityHelp", SelectClass, false,
                    Mixture.Substitution_ComplexityDispensability, value => Mixture.Substitution_ComplexityDispensability = value,
                    () => Mixture.Substitution_ComplexityDispensability, PicklistComplexityDispensability);
                AddSelectInput(builder, 7, Loc.Localize("MD_Substitution_LabelRequirements"),
                    Loc.Localize("SD_Substitution_LabelRequirementsHelpProcessAid") + Loc.Localize("SD_Substitution_LabelRequirementsHelp"), false,
                    "selectRequirementProcessAid", "selectRequirementHelpProduct", SelectClass, true,
                    Mixture.Substitution_Requirement, value => Mixture.Substitution_Requirement = value,
                    () => Mixture.Substitution_Requirement, PicklistRequirement);
            }

            if (Mixture.Substitution_ComplexityPurpose == 731004)
            {
                AddSelectInput(builder, 8, "&nbsp;&nbsp;" + Loc.Localize("MD_Substitution_MixtureDispensable"),
                    Loc.LocalizeHtml("MD_Substitution_DispensableProcessHelp"), false,
                    "selectComplexityDispensabilityProduct", "selectComplexityDispensabilityHelp", SelectClass, false,
                    Mixture.Substitution_ComplexityDispensability, value => Mixture.Substitution_ComplexityDispensability = value,
                    () => Mixture.Substitution_ComplexityDispensability, PicklistComplexityDispensability);
                // Unlike the other selects, this one passes its own class string without the
                // secondary border of SelectClass.
                AddSelectInput(builder, 9, Loc.Localize("MD_Substitution_LabelRequirements"),
                    Loc.Localize("SD_Substitution_LabelRequirementsHelpProduct") + Loc.Localize("SD_Substitution_LabelRequirementsHelp"), false,
                    "selectRequirementProduct", "selectRequirementHelpProduct", "form-select form-select-sm customdropdown", true,
                    Mixture.Substitution_Requirement, value => Mixture.Substitution_Requirement = value,
                    () => Mixture.Substitution_Requirement, PicklistRequirement);
            }

            // Distribution is asked for any purpose except 731002, including when no purpose is
            // selected, though GetResult uses it only for 731003 and 731004.
            AddSelectInput(builder, 10, Loc.Localize("MD_Substitution_LabelDistribution"),
                Loc.LocalizeHtml("MD_Substitution_LabelDistributionHelp"), false,
                "selectSpecific", "selectSpecificHelp", SelectClass, true,
                Mixture.Substitution_Specific, value => Mixture.Substitution_Specific = value,
                () => Mixture.Substitution_Specific, PicklistSpecific);
        }

        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Regulation header, an info note and the regulator select, whose answer GetResult looks up in
    /// list 733.
    /// </summary>
    private void AddRegulationSection(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "section");
        builder.AddAttribute(1, "class", "p-1 m-0 rounded-1 bg-zenterix-hellgrau mt-1 mb-1");
        builder.AddAttribute(2, "aria-label", Loc.Localize("SD_Substitution_SectorRegulation"));
        AddSectionHeader(builder, 3, Mixture.Evaluation_Substitution_Regulatory,
            "headerRegulatory", Loc.Localize("SD_Substitution_HeaderRegulation"));
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "alert alert-secondary m-0 mb-1 p-1 px-3");
        builder.AddContent(6, Loc.Localize("SD_Substitution_InfoRegulation"));
        builder.CloseElement();
        AddSelectInput(builder, 7, Loc.Localize("SD_Substitution_LabelRegulation"),
            Loc.LocalizeHtml("MD_Substitution_RegulatoryHelp"), false,
            "selectRegulator", "selectRegulatorHelp", SelectClass, false,
            Mixture.Substitution_Regulatory, value => Mixture.Substitution_Regulatory = value,
            () => Mixture.Substitution_Regulatory, PicklistRegulator);
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Header row with a color box for one section rating. A null evaluation is passed on to
    /// EvaluationColor as it is.
    /// </summary>
    private void AddSectionHeader(RenderTreeBuilder builder, int sequence, int? evaluation, string headerId, string headerText)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", SectionHeaderClass);
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "evaluationbox");
        builder.AddAttribute(4, "style", "background-color:" + SubsEvaluation.EvaluationColor(evaluation));
        builder.CloseElement();
        builder.OpenElement(5, "h3");
        builder.AddAttribute(6, "id", headerId);
        builder.AddAttribute(7, "class", "h6 mb-0 ms-1 me-auto");
        builder.AddContent(8, headerText);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Wraps one InputSelect in CustomInputComponent. The value and setValue arguments read and
    /// write the same Mixture property that valueExpression names. After setValue, GetResult
    /// recomputes all ratings and saves, so every select change is persisted.
    /// </summary>
    private void AddSelectInput(RenderTreeBuilder builder, int sequence, string labelText, string helpText, bool hideHelpButton,
        string inputName, string labelHelpId, string selectClass, bool describedByHelp, int? value,
        Action<int?> setValue, Expression<Func<int?>> valueExpression, List<PicklistViewModel>? picklist)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<CustomInputComponent>(0);
        builder.AddAttribute(1, "LabelText", labelText);
        builder.AddAttribute(2, "BootstrapWidthClass", "col-7");
        builder.AddAttribute(3, "HelpText", helpText);
        builder.AddAttribute(4, "HideHelpButton", (bool?)hideHelpButton);
        builder.AddAttribute(5, "InputName", inputName);
        builder.AddAttribute(6, "LabelHelpId", labelHelpId);
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<InputSelect<int?>>(0);
            content.AddAttribute(1, "id", inputName);
            content.AddAttribute(2, "class", selectClass);
            // aria-describedby is added only when requested, and it points at the help element's
            // id.
            if (describedByHelp)
            {
                content.AddAttribute(3, "aria-describedby", labelHelpId);
            }
            content.AddAttribute(4, "Value", value);
            content.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<int?>(this, async (int? newValue) =>
            {
                setValue(newValue);
                await GetResult();
            }));
            content.AddAttribute(6, "ValueExpression", valueExpression);
            content.AddAttribute(7, "ChildContent", (RenderFragment)(options => AddPicklistOptions(options, picklist)));
            content.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Emits the options sorted by Order_, each with the entry id as its value and its localized
    /// text. A null list yields no options.
    /// </summary>
    private void AddPicklistOptions(RenderTreeBuilder builder, List<PicklistViewModel>? picklist)
    {
        if (picklist == null)
        {
            return;
        }

        foreach (PicklistViewModel item in picklist.OrderBy(x => x.Order_))
        {
            builder.OpenElement(0, "option");
            builder.AddAttribute(1, "value", item.Id);
            builder.AddContent(2, Loc.Localize(item.IdLocalize));
            builder.CloseElement();
        }
    }
}
