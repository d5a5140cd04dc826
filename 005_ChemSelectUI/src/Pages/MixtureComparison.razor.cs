/*
 * Builds the Blazor page that shows the selected mixtures side by side, with an evaluation and a
 * ranking for each criterion. On initialisation it loads the mixture index from IDataService and
 * keeps the entries flagged IsSelected. It then runs the MixtureEvaluation steps on each of them
 * and ranks the whole list. Rendering switches on shared state: Mixtures stays null while loading
 * or after an early failure, Error and ErrorMessage carry a caught exception, and ShowDetails is
 * flipped by a button. The comparison form renders one header cell per mixture and gives the same
 * Mixtures list to one row component per criterion, each wrapped in its own render region.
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
using System.Threading.Tasks;

namespace ChemSelectUI.Pages;

/// <summary>
/// Route template for this page; the header's arrows link back to /Mixture and
/// /mixture/selectcomparison.
/// </summary>
[Route("/mixture/comparison")]
public class MixtureComparison : ComponentBase
{
    /// <summary>
    /// Used both for the per-mixture calculations and for the ranking across all loaded mixtures.
    /// </summary>
    [Inject]
    private MixtureEvaluation MixEvaluation { get; set; }
    
    [Inject]
    private SubstanceEvaluation SubsEvaluation { get; set; }

    [Inject]
    private NavigationManager Nav { get; set; }

    /// <summary>
    /// Supplies the mixture index that OnInitializedAsync filters.
    /// </summary>
    [Inject]
    private IDataService Data { get; set; }

    /// <summary>
    /// Every visible label, header and button text on the page comes from a key passed to
    /// Loc.Localize.
    /// </summary>
    [Inject]
    private LocService Loc { get; set; }

    /// <summary>
    /// Holds the message of the exception caught during initialisation; both error boxes print it.
    /// </summary>
    private string ErrorMessage = string.Empty;
    private string Message { get; set; } = string.Empty;
    /// <summary>
    /// Toggled by the details button; it controls the info text, the button label and the
    /// HasSubstanceDetails value of the rows that pass it through.
    /// </summary>
    private bool ShowDetails { get; set; }

    /// <summary>
    /// Null until the filtered list is assigned, which is how the render code tells loading or an
    /// early failure apart from the loaded state; once set, it is the EditForm model and the list
    /// every row receives.
    /// </summary>
    public List<MixtureViewModel> Mixtures { get; set; }

    public bool Busy { get; set; }
    private EditForm editForm;
    /// <summary>
    /// Error is set only by the catch in OnInitializedAsync; Success is cleared there and, when
    /// true, shows a check mark above the table.
    /// </summary>
    private bool Error, Success;

    /// <summary>
    /// Runs seven evaluation steps on each mixture in a fixed order, awaiting the two asynchronous
    /// ones before moving on, so mixtures are processed one after another rather than concurrently.
    /// Nothing is returned or collected here; the caller keeps only the same list of view models.
    /// An exception from any step ends the loop, leaves later mixtures unprocessed and propagates
    /// to the caller's catch. An empty list does nothing.
    /// </summary>
    async Task InitialisierungBerechnungen(List<MixtureViewModel> mixtures)
    {
        foreach (var m in mixtures)
        {
            MixEvaluation.CalculateHumanHealth(m);
            MixEvaluation.CalculateEnvironmentalHealth(m);
            MixEvaluation.CalculateClimate(m);
            MixEvaluation.CalculateCircularity(m);
            await MixEvaluation.CalculateExposition(m);
            MixEvaluation.CalculateResources(m);
            await MixEvaluation.EvaluationSupplyChain(m);
        }
    }

    /// <summary>
    /// Loads, filters, evaluates and ranks in that order; ranking is called only after every
    /// mixture has gone through the per-mixture steps. Blazor renders once while this task is
    /// pending and again when it completes.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        // get list of mixtures
        try
        {
            // Cleared on every initialisation so the success check mark starts hidden.
            Success = false;
            
            // While this await is pending Mixtures is still null, so the render shows the loading
            // text.
            var alleMixturen = await Data.mixtureIndex();

            // Keeps only mixtures whose IsSelected is true, in index order, which is also the
            // column order of the table; an index of A (selected), B (not), C (selected) yields
            // columns A, C. If the index is null, Where throws ArgumentNullException, the catch
            // runs and Mixtures stays null.
            Mixtures = alleMixturen.Where(x => x.IsSelected).ToList();
            
            // Berechne noch fehlende Werte
            await InitialisierungBerechnungen(Mixtures);

            // Berechne das Ranking
            MixEvaluation.CalculateRanking(Mixtures);

        }
        catch (Exception e)
        {
            // If the failure happens after Mixtures was assigned, the table still renders below
            // the error message with whatever values were computed. If it happens before, Mixtures
            // stays null and only the page title and the error message appear.
            ErrorMessage = e.Message;
            // Read in both render paths: the null branch shows the error instead of the loading
            // text, and the form shows it above the table.
            Error = true;
        }
    }

    /// <summary>
    /// Renders one of three states: loading text, error box or comparison form; the page title is
    /// rendered in all of them.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        // The title text is its own child fragment, so its sequence number 0 is separate from this
        // method's numbering.
        builder.AddComponentParameter(1, "ChildContent", (RenderFragment)(title => title.AddContent(0, Loc.Localize("MD_Comparison_PageTitle"))));
        builder.CloseComponent();

        // Null here means either still loading or failed before the filtered list was assigned;
        // Error decides which.
        if (Mixtures == null)
        {
            if (!Error)
            {
                // Inserted as raw markup, not as escaped text.
                builder.AddMarkupContent(2, "<p><em>Loading...</em></p>");
            }
            else
            {
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "alert alert-danger pt-0 pb-0 mb-0");
                // The message is built from three pieces; an ErrorMessage of "Connection refused"
                // renders as "Failed to connect or update (Connection refused)." and the exception
                // text is added as plain, escaped text.
                builder.AddContent(10, "Failed to connect or update (");
                builder.AddContent(11, ErrorMessage);
                builder.AddContent(12, ").");
                builder.CloseElement();
            }
        }
        else
        {
            // The form is built only once Mixtures exists, since it serves as the form Model and
            // every row needs the list.
            builder.OpenComponent<EditForm>(3);
            builder.AddComponentParameter(4, "Model", Mixtures);
            builder.AddComponentParameter(5, "style", "flex-basis:100%;");
            // The EditContext argument is ignored; the method group BuildComparisonForm converts
            // to the RenderFragment the form renders as its content.
            builder.AddComponentParameter(6, "ChildContent", (RenderFragment<EditContext>)(context => BuildComparisonForm));
            // After rendering, the EditForm instance is stored in editForm.
            builder.AddComponentReferenceCapture(7, value => editForm = (EditForm)value);
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Emits the whole form body: validation output, optional success and error boxes, a header
    /// with navigation arrows and the details toggle, then the comparison table. Elements are
    /// opened in nesting order and closed innermost first, so the closing calls at the end must
    /// match the wrappers opened before the header.
    /// </summary>
    private void BuildComparisonForm(RenderTreeBuilder builder)
    {
        // Validates the form Model, the Mixtures list, against data annotation attributes;
        // ValidationSummary lists any resulting messages.
        builder.OpenComponent<DataAnnotationsValidator>(0);
        builder.CloseComponent();

        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", "container-fluid col col-12 m-0 pe-1 ps-0");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "row m-0 p-0");
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "maincontent col col-12 m-0");

        builder.OpenComponent<ValidationSummary>(7);
        builder.AddComponentParameter(8, "class", "mb-0");
        builder.CloseComponent();

        if (Success)
        {
            builder.AddMarkupContent(9, "<div class=\"oi oi-check alert alert-success pt-0 pb-0 mb-0\"></div>");
        }
        // Reached only when the failure happened after Mixtures was set, since otherwise this
        // method does not run.
        if (Error)
        {
            builder.AddMarkupContent(10, "<br>");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "alert alert-danger pt-0 pb-0 mb-0");
            builder.AddContent(13, "Failed to connect or update (");
            builder.AddContent(14, ErrorMessage);
            builder.AddContent(15, ").");
            builder.CloseElement();
        }

        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "class", "container-fluid row col col-12 px-0 ms-1 mt-1");
        builder.AddAttribute(18, "style", "font-size:0.9em;");

        // Kopfzeile mit Navigation
        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "class", "row m-0 p-0");
        builder.OpenElement(21, "div");
        builder.AddAttribute(22, "class", "row col-12 d-flex align-items-center mx-0 py-0 rounded bg-zenterix-dunkelblau");
        builder.AddAttribute(23, "style", "color:#303030;");
        builder.OpenElement(24, "h1");
        builder.AddAttribute(25, "class", "h5 mt-1 me-auto ps-2 col col-9 text-white");
        builder.AddContent(26, Loc.Localize("MD_Comparison_Header"));
        builder.CloseElement();
        builder.OpenComponent<NavArrow>(27);
        builder.AddComponentParameter(28, "id", "LinkListMixtures");
        builder.AddComponentParameter(29, "NavigationPath", " /Mixture");
        builder.AddComponentParameter(30, "TitleString", Loc.Localize("MD_Comparison_ButtonBackToList"));
        builder.AddComponentParameter(31, "Oi_Icon", "oi-list");
        builder.CloseComponent();
        builder.OpenComponent<NavArrow>(32);
        builder.AddComponentParameter(33, "id", "LinkPreviousPage");
        builder.AddComponentParameter(34, "NavigationPath", " /mixture/selectcomparison");
        builder.AddComponentParameter(35, "TitleString", Loc.Localize("ArrowTitlePrevious"));
        builder.AddComponentParameter(36, "Oi_Icon", "oi-arrow-left");
        builder.CloseComponent();
        builder.CloseElement();

        // The info text is shown only while details are switched on.
        if (ShowDetails)
        {
            builder.OpenComponent<CustomInfoText>(37);
            builder.AddComponentParameter(38, "Text", Loc.Localize("MD_Comparison_InfoRankingOnlyByMixture"));
            builder.CloseComponent();
        }

        builder.OpenElement(39, "div");
        builder.AddAttribute(40, "class", "d-flex justify-content-end mt-1");
        builder.OpenElement(41, "button");
        builder.AddAttribute(42, "id", "buttonDetails");
        builder.AddAttribute(43, "class", "btn btn-sm btn-outline-dark standardbutton float-end me-1 fw-bold p-0");
        builder.AddAttribute(44, "style", "width:190px; font-size:13px;");
        // Created with this component as receiver, so after the toggle Blazor re-renders the page:
        // the info text appears or disappears, the label switches, and every row given
        // hasSubstanceDetails: ShowDetails receives the new value.
        builder.AddAttribute(45, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowDetails = !ShowDetails));
        builder.OpenElement(46, "span");
        // With ShowDetails false the button shows the MD_Comparison_ButtonDetails text; one click
        // makes it true and shows MD_Comparison_ButtonHideDetails instead.
        builder.AddContent(47, ShowDetails ? Loc.Localize("MD_Comparison_ButtonHideDetails") : Loc.Localize("MD_Comparison_ButtonDetails"));
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        // Closes the header wrapper that holds the title row, the optional info text and the
        // details button.
        builder.CloseElement();

        // Vergleichstabelle
        builder.OpenElement(48, "table");
        // With a fixed layout and no column widths set, the browser splits the width evenly, so
        // three mixtures give one label column plus three mixture columns, each a quarter wide.
        builder.AddAttribute(49, "class", "mt-2");
        builder.AddAttribute(50, "style", "table-layout:fixed; width:100%;");

        builder.OpenElement(51, "tr");
        builder.OpenElement(52, "th");
        builder.AddAttribute(53, "scope", "row");
        builder.AddAttribute(54, "class", "ps-1");
        builder.AddAttribute(55, "style", "vertical-align:top;");
        builder.AddContent(56, Loc.Localize("MD_Comparison_TableHeader"));
        builder.CloseElement();
        // One header cell per mixture in list order; every iteration reuses the same sequence
        // numbers, which works because each cell has the same shape.
        foreach (var c in Mixtures)
        {
            builder.OpenElement(57, "th");
            builder.AddAttribute(58, "scope", "col");
            builder.AddAttribute(59, "style", "vertical-align:top; color:#404040");
            builder.OpenElement(60, "b");
            builder.AddContent(61, c.MixtureName);
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();

        // Each row call gets its own sequence number, 70 through 107, which AddComparisonRow turns
        // into a region, so a new row needs a number no other call here uses. Rows are grouped as
        // a main criterion followed by its sub-criteria, marked isSubCriteria: true.
        AddComparisonRow(builder, 70, "General_MK_Short_Problemstofflisten", "Evaluation_PriorityLists", "Ranking_PriorityLists",
            hasSubstanceDetails: ShowDetails, fieldNameSubstance: "Evaluation_PriorityLists");
        // Main-criterion rows pass no hasSubstanceDetails, so that parameter is omitted and the
        // row keeps its own default.
        AddComparisonRow(builder, 71, "General_MK_Short_PC", "Evaluation_PC", "Ranking_PC");

        AddComparisonRow(builder, 72, "General_MK_Short_HH", "Evaluation_HH", "Ranking_Humantox");
        AddComparisonRow(builder, 73, "General_SK_Short_HH_KMR", "Evaluation_HH_CMR", "Ranking_HH_CMR",
            isSubCriteria: true, hasSubstanceDetails: ShowDetails, fieldNameSubstance: "Evaluation_HH_CMR");
        AddComparisonRow(builder, 74, "General_SK_Short_HH_Hormon", "Evaluation_HH_Endokrin", "Ranking_HH_Endokrin",
            isSubCriteria: true, hasSubstanceDetails: ShowDetails, fieldNameSubstance: "Evaluation_HH_Endokrin");
        // Passing false explicitly fixes HasSubstanceDetails to false whatever the details toggle
        // says, unlike the rows that pass ShowDetails.
        AddComparisonRow(builder, 75, "General_SK_Short_HH_Haut", "Evaluation_HH_Dermal", "Ranking_HH_Dermal",
            isSubCriteria: true, hasSubstanceDetails: false, fieldNameSubstance: "Evaluation_HH_Dermal");
        AddComparisonRow(builder, 76, "General_SK_Short_HH_Sonstige", "Evaluation_HH_OtherRisks", "Ranking_HH_OtherRisks",
            isSubCriteria: true, hasSubstanceDetails: false, fieldNameSubstance: "Evaluation_HH_OtherRisks");

        AddComparisonRow(builder, 77, "General_MK_Short_Env", "Evaluation_Env", "Ranking_EnvironmentalTox");
        AddComparisonRow(builder, 78, "General_SK_Short_Env_Aqua", "Evaluation_Env_AquaTox", "Ranking_Env_Aquatox",
            isSubCriteria: true, hasSubstanceDetails: false, fieldNameSubstance: "Evaluation_Env_AquaTox");
        AddComparisonRow(builder, 79, "General_SK_Short_Env_PBT", "Evaluation_Env_PBT_Fern", "Ranking_Env_PBT_Fern",
            isSubCriteria: true, hasSubstanceDetails: ShowDetails, fieldNameSubstance: "Evaluation_Env_PBT_Fern");
        AddComparisonRow(builder, 80, "General_SK_Short_Env_PMT", "Evaluation_Env_PMT", "Ranking_Env_PMT",
            isSubCriteria: true, hasSubstanceDetails: ShowDetails, fieldNameSubstance: "Evaluation_Env_PMT");
        AddComparisonRow(builder, 81, "General_SK_Short_Env_Hormon", "Evaluation_Env_Endokrin", "Ranking_Env_Endokrin",
            isSubCriteria: true, hasSubstanceDetails: ShowDetails, fieldNameSubstance: "Evaluation_Env_Endokrin");

        AddComparisonRow(builder, 82, "General_MK_Short_Expo_WorkingPlace", "Evaluation_Expo_Worker", "Ranking_Expo_Worker");
        // Exposure sub-rows pass an additional field name instead of a substance field name, so
        // FieldNameSubstance is not set for them.
        AddComparisonRow(builder, 83, "General_SK_Short_Expo_WorkingPlace_Dermal", "Evaluation_Expo_Worker_Dermal", "Ranking_Expo_Worker_Dermal",
            isSubCriteria: true, hasSubstanceDetails: false, additionalFieldName: "Percentage_Expo_Worker_Dermal");
        AddComparisonRow(builder, 84, "General_SK_Short_Expo_WorkingPlace_Inhalation", "Evaluation_Expo_Worker_Inhalation", "Ranking_Expo_Worker_Inhalation",
            isSubCriteria: true, hasSubstanceDetails: false, additionalFieldName: "Percentage_Expo_Worker_Inhalation");

        AddComparisonRow(builder, 85, "General_MK_Short_Expo_Consumer", "Evaluation_Expo_Consumer", "Ranking_Expo_Consumer");
        AddComparisonRow(builder, 86, "General_SK_Short_Expo_Consumer_Dermal", "Evaluation_Expo_Consumer_Dermal", "Ranking_Expo_Consumer_Dermal",
            isSubCriteria: true, hasSubstanceDetails: false, additionalFieldName: "Percentage_Expo_Consumer_Dermal");
        AddComparisonRow(builder, 87, "General_SK_Short_Expo_Consumer_Inhalation", "Evaluation_Expo_Consumer_Inhalation", "Ranking_Expo_Consumer_Inhalation",
            isSubCriteria: true, hasSubstanceDetails: false, additionalFieldName: "Percentage_Expo_Consumer_Inhalation");
        AddComparisonRow(builder, 88, "General_SK_Short_Expo_Consumer_Oral", "Evaluation_Expo_Consumer_Oral", "Ranking_Expo_Consumer_Oral",
            isSubCriteria: true, hasSubstanceDetails: false, additionalFieldName: "Percentage_Expo_Consumer_Oral");

        AddComparisonRow(builder, 89, "General_MK_Short_Expo_Environment", "Evaluation_Expo_Environment", "Ranking_Expo_Environment");
        AddComparisonRow(builder, 90, "General_SK_Short_Expo_Environment_Wasser", "Evaluation_Expo_Environment_Water", "Ranking_Expo_Environment_Water",
            isSubCriteria: true, hasSubstanceDetails: false, additionalFieldName: "Percentage_Expo_Environment_Water");
        AddComparisonRow(builder, 91, "General_SK_Short_Expo_Environment_Luft", "Evaluation_Expo_Environment_Air", "Ranking_Expo_Environment_Air",
            isSubCriteria: true, hasSubstanceDetails: false, additionalFieldName: "Percentage_Expo_Environment_Air");
        AddComparisonRow(builder, 92, "General_SK_Short_Expo_Environment_Boden", "Evaluation_Expo_Environment_Soil", "Ranking_Expo_Environment_Soil",
            isSubCriteria: true, hasSubstanceDetails: false, additionalFieldName: "Percentage_Expo_Environment_Soil");

        AddComparisonRow(builder, 93, "General_MK_Short_Climate", "Evaluation_Climate", "Ranking_Climate");
        // Climate, resource and circularity sub-rows pass three names: evaluation, substance field
        // and a category value field.
        AddComparisonRow(builder, 94, "General_SK_Short_Climate_Greenhouse", "Evaluation_Climate_Greenhouse", "Ranking_Climate_Greenhouse",
            isSubCriteria: true, hasSubstanceDetails: ShowDetails, fieldNameSubstance: "Evaluation_Climate_Greenhouse", additionalFieldName: "CategoryValue_ClimateGreenhouse");
        AddComparisonRow(builder, 95, "General_SK_Short_Climate_CO2", "Evaluation_Climate_CO2", "Ranking_Climate_CO2",
            isSubCriteria: true, hasSubstanceDetails: ShowDetails, fieldNameSubstance: "Evaluation_Climate_CO2", additionalFieldName: "CategoryValue_ClimateCO2");
        AddComparisonRow(builder, 96, "General_SK_Short_Climate_Ozone", "Evaluation_Climate_OzoneDepletion", "Ranking_Climate_OzoneDepletion",
            isSubCriteria: true, hasSubstanceDetails: ShowDetails, fieldNameSubstance: "Evaluation_Climate_OzoneDepletion", additionalFieldName: "CategoryValue_ClimateOzoneDepletion");

        AddComparisonRow(builder, 97, "General_MK_Short_Resources", "Evaluation_Ress", "Ranking_Resources");
        AddComparisonRow(builder, 98, "General_SK_Short_ResourcesEnergy", "Evaluation_Ress_Energy", "Ranking_Resources_Energy",
            isSubCriteria: true, hasSubstanceDetails: ShowDetails, fieldNameSubstance: "Evaluation_Ress_Energy", additionalFieldName: "CategoryValue_Resources_Energy");
        AddComparisonRow(builder, 99, "General_SK_Short_ResourcesWater", "Evaluation_Ress_Water", "Ranking_Resources_Water",
            isSubCriteria: true, hasSubstanceDetails: ShowDetails, fieldNameSubstance: "Evaluation_Ress_Water", additionalFieldName: "CategoryValue_Resources_Water");
        AddComparisonRow(builder, 100, "General_SK_Short_ResourcesRawMaterial", "Evaluation_Ress_RawMaterial", "Ranking_Resources_RawMaterial",
            isSubCriteria: true, hasSubstanceDetails: ShowDetails, fieldNameSubstance: "Evaluation_Ress_RawMaterial", additionalFieldName: "CategoryValue_Resources_RawMaterial");

        AddComparisonRow(builder, 101, "General_MK_Short_Circ", "Evaluation_Circ", "Ranking_Circ");
        AddComparisonRow(builder, 102, "General_SK_Short_CircRecycling", "Evaluation_Circ_Recycling", "Ranking_Circ_Recycling",
            isSubCriteria: true, hasSubstanceDetails: ShowDetails, fieldNameSubstance: "Evaluation_Circ_Recycling", additionalFieldName: "CategoryValue_Circ_Recycling");
        AddComparisonRow(builder, 103, "General_SK_Short_CircContamination", "Evaluation_Circ_Contamination", "Ranking_Circ_Contamination",
            isSubCriteria: true, hasSubstanceDetails: ShowDetails, fieldNameSubstance: "Evaluation_Circ_Contamination", additionalFieldName: "CategoryValue_Circ_Contamination");

        AddComparisonRow(builder, 104, "General_MK_Short_SupplyChain", "Evaluation_SupplyChain", "Ranking_SupplyChain");
        // Supply-chain sub-rows pass neither a substance field nor an additional field.
        AddComparisonRow(builder, 105, "General_SK_Short_SupplyChainWorker", "Evaluation_SupplyChain_Worker", "Ranking_SupplyChain_Worker",
            isSubCriteria: true, hasSubstanceDetails: false);
        AddComparisonRow(builder, 106, "General_SK_Short_SupplyChainEnvironment", "Evaluation_SupplyChain_Environment", "Ranking_SupplyChain_Environment",
            isSubCriteria: true, hasSubstanceDetails: false);
        AddComparisonRow(builder, 107, "General_SK_Short_SupplyChainSocial", "Evaluation_SupplyChain_Social", "Ranking_SupplyChain_Social",
            isSubCriteria: true, hasSubstanceDetails: false);

        // Closes the table, then the divs for the table area, the main content column, the row and
        // the outer container, innermost first.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Adds one CustomMixtureComparisonRow for a criterion, with the title looked up through Loc.
    /// The field, ranking and optional names go to the row as plain strings, so nothing here checks
    /// them against any type. Optional arguments left at their defaults are not passed at all, so
    /// the row's own defaults apply.
    /// </summary>
    private void AddComparisonRow(RenderTreeBuilder builder, int sequence, string titleKey, string fieldName, string rankingName,
        bool isSubCriteria = false, bool? hasSubstanceDetails = null, string fieldNameSubstance = null, string additionalFieldName = null)
    {
        // The region starts a fresh sequence numbering, so the fixed numbers 0 to 8 below do not
        // clash between calls, and the caller's distinct sequence keeps each row's diff separate.
        builder.OpenRegion(sequence);
        builder.OpenComponent<CustomMixtureComparisonRow>(0);
        builder.AddComponentParameter(1, "RowTitle", Loc.Localize(titleKey));
        if (isSubCriteria)
        {
            builder.AddComponentParameter(2, "IsSubCriteria", true);
        }
        // Null and false differ here: null leaves HasSubstanceDetails unset, while false sets it.
        if (hasSubstanceDetails.HasValue)
        {
            builder.AddComponentParameter(3, "HasSubstanceDetails", hasSubstanceDetails.Value);
        }
        if (fieldNameSubstance != null)
        {
            builder.AddComponentParameter(4, "FieldNameSubstance", fieldNameSubstance);
        }
        builder.AddComponentParameter(5, "FieldName", fieldName);
        // Every row receives the same list instance that the header loop iterates.
        builder.AddComponentParameter(6, "RowMixtures", Mixtures);
        builder.AddComponentParameter(7, "PropertyNameRanking", rankingName);
        if (additionalFieldName != null)
        {
            builder.AddComponentParameter(8, "AdditionalFieldName", additionalFieldName);
        }
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
