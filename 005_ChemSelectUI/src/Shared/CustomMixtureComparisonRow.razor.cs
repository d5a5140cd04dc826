/*
 * Code-behind for a Blazor table row that compares mixtures. The parent passes in the mixtures and
 * the property names to read for ratings, ranking, text and the substance table. Evaluation and
 * localization services are injected for rendering. Two helpers turn raw property values into
 * short display text.
 */
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;

namespace ChemSelectUI.Shared
{
    public partial class CustomMixtureComparisonRow
    {
        [Parameter]
        public string RowTitle { get; set; }
        [Parameter]
        public List<MixtureViewModel>? RowMixtures { get; set; }
        [Parameter]
        public string FieldName { get; set; } = string.Empty; // z. B. "MouseTestPerOral_CriterionValue_Rating"
        [Parameter]
        public bool IsSubCriteria { get; set; } = false;
        [Parameter]
        public string PropertyNameRanking { get; set; } = string.Empty;
         [Parameter]
        public string FieldNameSubstance { get; set; } = string.Empty; // für Substanztabelle

        [Parameter]
        public string AdditionalFieldName { get; set; } = string.Empty; // z. B. "MouseTestPerOral_CriterionValue_Text"
        [Parameter]
        public bool HasSubstanceDetails { get; set; } = false; // z. B. true für Substanzen, false für Kriterien

        [Inject] private SubstanceEvaluation SubsEvaluation { get; set; } = null!;
        [Inject] private LocService Loc { get; set; } = null!;

         /// <summary>
         /// Gives an empty string when the value or its ToString() is null. Otherwise it keeps at
         /// most the first 8 characters: "Acetonitrile" becomes "Acetonit", and "Water" is returned
         /// unchanged.
         /// </summary>
         private string ShortenString(object? s)
        {
            return s?.ToString() == null
                ? string.Empty
                : s.ToString()!.Length < 8 ? s.ToString()! : s.ToString()!.Substring(0, 8);
        }

          /// <summary>
          /// Gives blank for null. Any other value must be a boxed int, because it is unboxed with
          /// a direct cast. For example, 3 becomes "3".
          /// </summary>
          private string ValuePlaceholder(object? value)
            { 
                return value == null ? string.Empty : ((int)value).ToString();
            }
    }
}
