/*
 * Code-behind for a Blazor row that compares substances. The parent supplies the substances and
 * the property names for the rating and ranking values. Evaluation and localization services are
 * injected for rendering.
 */
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;

namespace ChemSelectUI.Shared
{
    public partial class CustomSubstanceComparisonRow
    {
        [Parameter]
        public string RowTitle { get; set; } // z. B. "Kriterium 1"
        [Parameter]
        public List<SubstanceViewModel>? RowSubstances { get; set; }
        [Parameter]
        public string FieldName { get; set; } = string.Empty; // z. B. "Substance1_Value_Rating"
        [Parameter]
        public string PropertyNameRanking { get; set; } = string.Empty; // z. B. "Substance1_Value_Text"

        [Inject] private SubstanceEvaluation SubsEvaluation { get; set; } = null!;
        [Inject] private LocService Loc { get; set; } = null!;

        /// <summary>
        /// Gives blank for null. Any other value must be a boxed int, because it is unboxed with a
        /// direct cast. For example, 2 becomes "2".
        /// </summary>
        private string ValuePlaceholder(object? value)
        { 
            return value == null ? string.Empty : ((int)value).ToString();
        }
    }
}
