/*
 * Code-behind for a sub-row in the substance comparison table. It takes the same substances and
 * property names as the main row. It also takes extra text for accessible labels, so that several
 * sub-rows of one criterion can be told apart.
 */
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;

namespace ChemSelectUI.Shared
{
    public partial class CustomSubstanceComparisonRowSub
    {
        [Parameter]
        public string RowTitle { get; set; } // z. B. "Akute dermale Toxizität (min)"
        [Parameter]
        public List<SubstanceViewModel>? RowSubstances { get; set; }
        [Parameter]
        public string FieldName { get; set; } = string.Empty; // z. B. "Substance3_Value_Rating"
        [Parameter]
        public string PropertyNameRanking { get; set; } = string.Empty; // z. B. "Substance3_Value_Text"

        [Parameter]
        public string AriaLabelAdditional { get; set; } = string.Empty; // z. B. "(min)"

        [Inject] private SubstanceEvaluation SubsEvaluation { get; set; } = null!;
        [Inject] private LocService Loc { get; set; } = null!;

        /// <summary>
        /// Gives blank for null. Any other value must be a boxed int, because of the direct
        /// unboxing cast.
        /// </summary>
        private string ValuePlaceholder(object? value)
            { 
                return value == null ? string.Empty : ((int)value).ToString();
            }
    }
}
