/*
 * Draws one table row of a single substance's profile: a bordered colored cell with the evaluation
 * number, the criterion text, and a trailing 8px spacer. IsMainCriterion decides both the
 * indentation and the element used for the text. Main criteria put a spacer after the colored cell
 * and show a heading, while sub-criteria put it before the colored cell and show a paragraph.
 * Visible text is hidden from screen readers, and a visually hidden copy adds the evaluation in
 * words from SubstanceEvaluation.
 */
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
namespace ChemSelectUI.Shared
{
    public class CustomSubstanceProfileRow : ComponentBase
    {
        /// <summary>
        /// A null here leaves out both spacers and the text cell, so the row holds only the colored
        /// cell and the trailing spacer.
        /// </summary>
        [Parameter]
        public bool? IsMainCriterion { get; set; } = true;
        /// <summary>
        /// Read only for main criteria: false gives a bold 1rem h2, true a smaller 0.8rem h3, and
        /// null gives no text cell at all.
        /// </summary>
        [Parameter]
        public bool? HeaderIsH3 { get; set; } = false;
        [Parameter]
        public string Text { get; set; } = string.Empty;
        [Parameter]
        public int? EvaluationNumber { get; set; } = -1;
        [Parameter]
        public string OverallClass { get; set; } = string.Empty;

        [Inject]
        private SubstanceEvaluation SubsEvaluation { get; set; } = null!;

        [Inject]
        private LocService Loc { get; set; } = null!;

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "tr");
__builder.AddAttribute(1, "class", OverallClass);

            // This spacer comes before the colored cell for sub-criteria, and main criteria get
            // the same spacer after it, so both kinds of row have the same number of cells.
            if(IsMainCriterion == false)
            {
                __builder.AddMarkupContent(2, "<td style=\"width:22px;\"></td>");
            }

            __builder.OpenElement(3, "td");
            __builder.AddAttribute(4, "class", SubsEvaluation.EvaluationColorClass(EvaluationNumber));
            // The border outlines the color cell, which is 24px wide next to the 22px spacers.
            __builder.AddAttribute(5, "style", "width:24px;border:1px solid #303030;");
            __builder.OpenElement(6, "span");
            __builder.AddAttribute(7, "aria-hidden", "true");
            // Null prints as an empty cell, and the default -1 prints as "-1".
            __builder.AddContent(8, EvaluationNumber.ToString());
            __builder.CloseElement();
            __builder.CloseElement();

            if(IsMainCriterion == true)
            {
                __builder.AddMarkupContent(9, "<td style=\"width:22px;\"></td>");
            }

            if(IsMainCriterion == true)
            {
                // The h2 branch needs exactly false and the h3 branch needs exactly true.
                if(HeaderIsH3 == false)
                {
                    __builder.OpenElement(10, "td");
                    __builder.OpenElement(11, "h2");
                    __builder.AddAttribute(12, "aria-hidden", "true");
                    __builder.AddAttribute(13, "style", "padding-left:8px; font-size:1rem;line-height:1;font-weight:bold;");
                    __builder.AddAttribute(14, "class", "p-0 m-0");
                    __builder.AddContent(15, Text);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(16, "\n                ");
                    __builder.OpenElement(17, "h2");
                    __builder.AddAttribute(18, "class", "visually-hidden");
                    __builder.AddContent(19, Text);
                    __builder.AddContent(20, " ");
                    // The spoken copy joins the text and the color words with a single space here,
                    // where mixture rows use two.
                    __builder.AddContent(21, SubsEvaluation.EvaluationColorAsText(EvaluationNumber));
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                else
                {
                    __builder.OpenElement(22, "td");
                    __builder.OpenElement(23, "h3");
                    __builder.AddAttribute(24, "aria-hidden", "true");
                    __builder.AddAttribute(25, "style", "padding-left:8px; font-size:0.8rem;line-height:1;");
                    __builder.AddAttribute(26, "class", "p-0 m-0");
                    __builder.AddContent(27, Text);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(28, "\n                ");
                    __builder.OpenElement(29, "h3");
                    __builder.AddAttribute(30, "class", "visually-hidden");
                    __builder.AddContent(31, Text);
                    __builder.AddContent(32, " ");
                    __builder.AddContent(33, SubsEvaluation.EvaluationColorAsText(EvaluationNumber));
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
            }

            // Sub-criterion text is a paragraph with 6px padding on its cell and another 8px on
            // the element.
            if(IsMainCriterion == false)
            {
                __builder.OpenElement(34, "td");
                __builder.AddAttribute(35, "style", "padding-left:6px;");
                __builder.OpenElement(36, "p");
                __builder.AddAttribute(37, "aria-hidden", "true");
                __builder.AddAttribute(38, "style", "padding-left:8px; font-size:0.8rem;line-height:1;");
                __builder.AddAttribute(39, "class", "p-0 m-0");
                __builder.AddContent(40, Text);
                __builder.CloseElement();
                __builder.AddMarkupContent(41, "\n            ");
                __builder.OpenElement(42, "p");
                __builder.AddAttribute(43, "class", "visually-hidden");
                __builder.AddContent(44, Text);
                __builder.AddContent(45, " ");
                __builder.AddContent(46, SubsEvaluation.EvaluationColorAsText(EvaluationNumber));
                __builder.CloseElement();
                __builder.CloseElement();
            }

            // This closing spacer, hidden from screen readers, ends every row whichever branch
            // ran.
            __builder.AddMarkupContent(47, "<td style=\"width:8px;\" aria-hidden=\"true\"></td>");
            __builder.CloseElement();
        }
    }
}
