/*
 * Blazor page that loads the substance index and keeps only the entries flagged as selected. It
 * runs every calculation for each of them and then one ranking over the whole set. The result is a
 * table with one column per substance and one row per entry of ComparisonRows. Rendering branches
 * on whether Substances is still null: a loading notice or error alert while it is, otherwise an
 * EditForm whose body comes from BuildFormContent. Any exception during loading is caught in
 * OnInitializedAsync and stored in ErrorMessage and Error, which both render branches read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ChemSelectLib;
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using ChemSelectUI.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace ChemSelectUI.Pages
{
    /// <summary>
    /// The header of this page links back to /substance and /substance/selectcomparison through its
    /// two NavArrow components.
    /// </summary>
    [Route("/substance/comparison")]
    public class SubstanceComparison : ComponentBase
    {
        /// <summary>
        /// Each tuple is a localization key for the row title, an optional localization key for an
        /// extra aria label, and two property names passed to the row component as FieldName and
        /// PropertyNameRanking. A null AriaKey selects the plain CustomSubstanceComparisonRow, and
        /// a non-null one selects CustomSubstanceComparisonRowSub. For example,
        /// ("General_MK_Short_PC", null, ...) gives a plain row, while ("General_SK_Short_HH_KMR",
        /// "General_SK_Short_HH_Sub_Aria", ...) gives a sub row. Array order is the top-to-bottom
        /// row order of the table.
        /// </summary>
        private static readonly (string TitleKey, string AriaKey, string FieldName, string RankingName)[] ComparisonRows =
        {
            ("General_MK_Short_Problemstofflisten", null, "Evaluation_PriorityLists", "Ranking_PriorityLists"),
            ("General_MK_Short_PC", null, "Evaluation_PC", "Ranking_PC"),
            ("General_MK_Short_HH", null, "Evaluation_HH", "Ranking_HH"),

            ("General_SK_Short_HH_KMR", "General_SK_Short_HH_Sub_Aria", "Evaluation_HH_CMR", "Ranking_HH_CMR"),
            ("General_SK_Short_HH_Haut", "General_SK_Short_HH_Sub_Aria", "Evaluation_HH_Dermal", "Ranking_HH_Dermal"),
            ("General_SK_Short_HH_Hormon", "General_SK_Short_HH_Sub_Aria", "Evaluation_HH_Endokrin", "Ranking_HH_Endokrin"),
            ("General_SK_Short_HH_Sonstige", "General_SK_Short_HH_Sub_Aria", "Evaluation_HH_OtherRisks", "Ranking_HH_OtherRisks"),

            ("General_MK_Short_Env", null, "Evaluation_Env", "Ranking_Env"),
            ("General_SK_Short_Env_Aqua", "General_SK_Short_Env_Sub_Aria", "Evaluation_Env_AquaTox", "Ranking_Env_Aquatox"),
            ("General_SK_Short_Env_PBT", "General_SK_Short_Env_Sub_Aria", "Evaluation_Env_PBT_Fern", "Ranking_Env_PBT_Fern"),
            ("General_SK_Short_Env_PMT", "General_SK_Short_Env_Sub_Aria", "Evaluation_Env_PMT", "Ranking_Env_PMT"),
            ("General_SK_Short_Env_Hormon", "General_SK_Short_Env_Sub_Aria", "Evaluation_Env_Endokrin", "Ranking_Env_Endokrin"),

            ("General_MK_Short_Expo_WorkingPlace", null, "Evaluation_Expo_Worker", "Ranking_Expo_Worker"),
            ("General_MK_Short_Expo_Consumer", null, "Evaluation_Expo_Consumer", "Ranking_Expo_Consumer"),
            ("General_MK_Short_Expo_Environment", null, "Evaluation_Expo_Environment", "Ranking_Expo_Environment"),

            ("General_MK_Short_Climate", null, "Evaluation_Climate", "Ranking_Climate"),
            ("General_SK_Short_Climate_Greenhouse", "General_SK_Short_Climate_Sub_Aria", "Evaluation_Climate_Greenhouse", "Ranking_Climate_Greenhouse"),
            ("General_SK_Short_Climate_CO2", "General_SK_Short_Climate_Sub_Aria", "Evaluation_Climate_CO2", "Ranking_Climate_CO2"),
            ("General_SK_Short_Climate_Ozone", "General_SK_Short_Climate_Sub_Aria", "Evaluation_Climate_OzoneDepletion", "Ranking_Climate_OzoneDepletion"),

            ("General_MK_Short_Resources", null, "Evaluation_Ress", "Ranking_Resources"),
            ("General_SK_Short_ResourcesEnergy", "General_SK_Short_Resources_Sub_Aria", "Evaluation_Ress_Energy", "Ranking_Ress_Energy"),
            ("General_SK_Short_ResourcesWater", "General_SK_Short_Resources_Sub_Aria", "Evaluation_Ress_Water", "Ranking_Ress_Water"),
            ("General_SK_Short_ResourcesRawMaterial", "General_SK_Short_Resources_Sub_Aria", "Evaluation_Ress_RawMaterial", "Ranking_Ress_RawMaterial"),

            ("General_MK_Short_Circ", null, "Evaluation_Circ", "Ranking_Circ"),
            ("General_SK_Short_CircRecycling", "General_SK_Short_Circ_Sub_Aria", "Evaluation_Circ_Recycling", "Ranking_Circ_Recycling"),
            ("General_SK_Short_CircContamination", "General_SK_Short_Circ_Sub_Aria", "Evaluation_Circ_Contamination", "Ranking_Circ_Contamination"),

            ("General_MK_Short_SupplyChain", null, "Evaluation_SupplyChain", "Ranking_SupplyChain"),
            ("General_SK_Short_SupplyChainWorker", "General_SK_Short_SupplyChain_Sub_Aria", "Evaluation_SupplyChain_Worker", "Ranking_SupplyChain_Worker"),
            ("General_SK_Short_SupplyChainEnvironment", "General_SK_Short_SupplyChain_Sub_Aria", "Evaluation_SupplyChain_Environment", "Ranking_SupplyChain_Environment"),
            ("General_SK_Short_SupplyChainSocial", "General_SK_Short_SupplyChain_Sub_Aria", "Evaluation_SupplyChain_Social", "Ranking_SupplyChain_Social"),
        };

        /// <summary>
        /// Runs the per-substance calculations and the ranking across all loaded substances.
        /// </summary>
        [Inject]
        private SubstanceEvaluation SubsEvaluation { get; set; }

        [Inject]
        private NavigationManager Nav { get; set; }

        /// <summary>
        /// Supplies substanceIndex, the full list that is filtered down to the selected substances.
        /// </summary>
        [Inject]
        private IDataService Data { get; set; }

        /// <summary>
        /// Turns every title, header and aria key used on this page into display text.
        /// </summary>
        [Inject]
        private LocService Loc { get; set; }

        /// <summary>
        /// Holds the message of the exception caught during loading, shown inside the red alert.
        /// </summary>
        private String ErrorMessage = String.Empty;

        /// <summary>
        /// Stays null until loading assigns it, and that null is what chooses the loading or error
        /// branch in BuildRenderTree. Once set, it holds only substances with IsSelected true.
        /// </summary>
        public List<SubstanceViewModel> Substances { get; set; }

        private String Message { get; set; } = string.Empty;

        /// <summary>
        /// Filled by the reference capture after the EditForm renders.
        /// </summary>
        private EditForm editForm;

        /// <summary>
        /// Set in the catch block, and read by both the null-Substances branch and the form body.
        /// </summary>
        private bool Error;
        /// <summary>
        /// Reset to false at the start of loading; when true, the form shows a success check mark.
        /// </summary>
        private bool Success;

        public bool Busy { get; set; }

        /// <summary>
        /// Written directly against RenderTreeBuilder, so every sequence number is a fixed constant
        /// per call site, which lets the diffing match frames between renders. The page title is
        /// emitted first on every render, regardless of state.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            RenderFragment pageTitle = title => title.AddContent(0, Loc.Localize("SD_Comparison_PageTitle"));
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", pageTitle);
            builder.CloseComponent();

            if (Substances == null)
            {
                // After an error with Substances still null, the error alert is rendered here in
                // place of the form.
                if (!Error)
                {
                    // Blazor renders once when OnInitializedAsync first awaits, so this
                    // placeholder is what appears while the substance data loads.
                    builder.AddMarkupContent(2, "<p><em>Loading...</em></p>");
                }
                else
                {
                    // Sequence numbers 8 to 12 differ from the form branch's 3 to 7, so switching
                    // between branches replaces frames instead of patching mismatched ones.
                    builder.OpenElement(8, "div");
                    builder.AddAttribute(9, "class", "alert alert-danger pt-0 pb-0 mb-0");
                    builder.AddContent(10, "Failed to connect or update (");
                    builder.AddContent(11, ErrorMessage);
                    builder.AddContent(12, ").");
                    builder.CloseElement();
                }
            }
            else
            {
                // The method group becomes a RenderFragment<EditContext>, which EditForm invokes
                // with its own EditContext.
                RenderFragment<EditContext> formContent = BuildFormContent;
                builder.OpenComponent<EditForm>(3);
                builder.AddAttribute(4, "Model", Substances);
                builder.AddAttribute(5, "style", "flex-basis:100%;");
                builder.AddAttribute(6, "ChildContent", formContent);
                // Stores the rendered EditForm instance in editForm each time the component is
                // rendered.
                builder.AddComponentReferenceCapture(7, value => editForm = (EditForm)value);
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Builds, inside the form, a validator and validation summary, a status alert area and a
        /// header bar with two navigation arrows. Below these comes the table: a header row of
        /// substance names, followed by one comparison row per ComparisonRows entry.
        /// </summary>
        private RenderFragment BuildFormContent(EditContext context) => content =>
        {
            content.OpenComponent<DataAnnotationsValidator>(0);
            content.CloseComponent();

            content.OpenElement(1, "div");
            content.AddAttribute(2, "class", "container-fluid col col-12 m-0 pe-1 ps-0");
            content.OpenElement(3, "div");
            content.AddAttribute(4, "class", "row m-0 p-0");
            content.OpenElement(5, "div");
            content.AddAttribute(6, "class", "maincontent col col-12 m-0");

            content.OpenComponent<ValidationSummary>(7);
            content.AddAttribute(8, "class", "mb-0");
            content.CloseComponent();

            if (Success)
            {
                content.AddMarkupContent(9, "<div class=\"oi oi-check alert alert-success pt-0 pb-0 mb-0\"></div>");
            }
            // If loading fails after Substances was assigned, for instance when a calculation
            // throws for the second substance, the page takes this form branch. The error alert
            // then appears here above a table built from partially calculated data.
            if (Error)
            {
                content.AddMarkupContent(10, "<br>");
                content.OpenElement(11, "div");
                content.AddAttribute(12, "class", "alert alert-danger pt-0 pb-0 mb-0");
                content.AddContent(13, "Failed to connect or update (");
                content.AddContent(14, ErrorMessage);
                content.AddContent(15, ").");
                content.CloseElement();
            }

            content.OpenElement(16, "div");
            content.AddAttribute(17, "class", "container-fluid row col col-12 px-0 ms-1 mt-1");
            content.AddAttribute(18, "style", "font-size:0.9em;");

            content.OpenElement(19, "div");
            content.AddAttribute(20, "class", "row m-0 p-0");
            content.OpenElement(21, "div");
            content.AddAttribute(22, "class", "row col-12 d-flex align-items-center mx-0 py-0 rounded bg-zenterix-dunkelflieder");
            content.AddAttribute(23, "style", "color:#303030;");

            // Page heading text inside the coloured header bar.
            content.OpenElement(24, "h1");
            content.AddAttribute(25, "class", "h5 mt-1 me-auto ps-2 col col-9 text-white");
            content.AddContent(26, Loc.Localize("SD_Comparison_Header"));
            content.CloseElement();

            content.OpenComponent<NavArrow>(27);
            content.AddAttribute(28, "id", "LinkListSubstances");
            content.AddAttribute(29, "NavigationPath", " /substance");
            content.AddAttribute(30, "TitleString", Loc.Localize("SD_Comparison_NavigationToList"));
            content.AddAttribute(31, "Oi_Icon", "oi-list");
            content.CloseComponent();

            content.OpenComponent<NavArrow>(32);
            content.AddAttribute(33, "id", "LinkPreviousPage");
            content.AddAttribute(34, "NavigationPath", " /substance/selectcomparison");
            content.AddAttribute(35, "TitleString", Loc.Localize("ArrowTitlePrevious"));
            content.AddAttribute(36, "Oi_Icon", "oi-arrow-left");
            content.CloseComponent();

            content.CloseElement();
            content.CloseElement();

            content.OpenElement(37, "table");
            content.AddAttribute(38, "class", "mt-2");
            content.AddAttribute(39, "style", "table-layout:fixed; width:100%;");

            // The first cell is a visually hidden label for the criterion column. It is followed
            // by one th per substance in list order, matching the order in which the row
            // components receive the same list.
            content.OpenElement(40, "tr");
            content.OpenElement(41, "td");
            content.AddAttribute(42, "class", "ps-1 visually-hidden");
            content.AddAttribute(43, "style", "vertical-align:top;");
            content.AddContent(44, Loc.Localize("S_Evaluation_TableHeader_NameCriterion"));
            content.CloseElement();
            // With an empty selection, the header holds only the hidden label cell.
            foreach (var item in Substances)
            {
                content.OpenElement(45, "th");
                content.AddAttribute(46, "scope", "col");
                content.AddAttribute(47, "style", "vertical-align:top; color:#404040; word-wrap: break-word; overflow-wrap: break-word;");
                content.OpenElement(48, "b");
                content.AddContent(49, item.SubstanceName);
                content.CloseElement();
                content.CloseElement();
            }
            content.CloseElement();

            // A region gives each iteration its own sequence-number scope, so the fixed numbers
            // inside AddComparisonRow, repeated for every row, do not collide across rows.
            foreach (var row in ComparisonRows)
            {
                content.OpenRegion(50);
                AddComparisonRow(content, row.TitleKey, row.AriaKey, row.FieldName, row.RankingName);
                content.CloseRegion();
            }

            // Closes, in order, the table, the font-size container and the three layout divs
            // opened at the top of the fragment.
            content.CloseElement();
            content.CloseElement();
            content.CloseElement();
            content.CloseElement();
            content.CloseElement();
        };

        /// <summary>
        /// Chooses the row component by whether ariaKey is null, and only the sub variant receives
        /// the extra aria label. Both components get the same Substances list. The branches use
        /// sequence numbers 0 to 4 and 5 to 10, so the two component types never share a frame
        /// position.
        /// </summary>
        private void AddComparisonRow(RenderTreeBuilder builder, string titleKey, string ariaKey, string fieldName, string rankingName)
        {
            if (ariaKey == null)
            {
                builder.OpenComponent<CustomSubstanceComparisonRow>(0);
                builder.AddAttribute(1, "RowTitle", Loc.Localize(titleKey));
                builder.AddAttribute(2, "FieldName", fieldName);
                builder.AddAttribute(3, "RowSubstances", Substances);
                builder.AddAttribute(4, "PropertyNameRanking", rankingName);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<CustomSubstanceComparisonRowSub>(5);
                builder.AddAttribute(6, "RowTitle", Loc.Localize(titleKey));
                builder.AddAttribute(7, "AriaLabelAdditional", Loc.Localize(ariaKey));
                builder.AddAttribute(8, "FieldName", fieldName);
                builder.AddAttribute(9, "RowSubstances", Substances);
                builder.AddAttribute(10, "PropertyNameRanking", rankingName);
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Runs once when the page initializes. Any exception leaves Error true and stops the
        /// remaining steps, including the ranking.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Clears the success flag before loading starts.
                Success = false;
                var substs = await Data.substanceIndex();
                // If nothing is selected, this is an empty list rather than null. The form then
                // renders with only the hidden header cell, and every row component receives an
                // empty list.
                Substances = substs.Where(x => x.IsSelected).ToList();
                foreach (var item in Substances)
                {
                    // Awaited one at a time, so each substance finishes its calculations before
                    // the next starts, and all of them finish before the ranking runs.
                    await SubsEvaluation.RunAllCalculations(item);
                }

                // Takes the whole selected list at once, after every substance has been
                // calculated.
                await SubsEvaluation.CalculateRanking(Substances);
            }
            catch (Exception e)
            {
                // Where this message shows depends on whether Substances was already assigned when
                // the exception occurred.
                ErrorMessage = e.Message;
                Error = true;
            }
        }
    }
}
