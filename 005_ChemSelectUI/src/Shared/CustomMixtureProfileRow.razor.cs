/*
 * Draws one table row of a mixture's evaluation profile in one of three layouts, chosen by
 * IsMainCriterion and IsSubstance. The layouts put the colored evaluation cell in the first,
 * second or third of three 22px columns, so main criteria, sub-criteria and substances are
 * indented by level. A text cell and a final 40px cell holding ChildContent follow. Each text
 * appears twice: a visible copy hidden from screen readers, and a visually hidden copy that adds
 * the evaluation in words from SubstanceEvaluation.
 */
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;

namespace ChemSelectUI.Shared
{
    public class CustomMixtureProfileRow : ComponentBase
    {
        [Parameter]
        public RenderFragment? ChildContent { get; set; }
        /// <summary>
        /// Together with IsSubstance this picks the layout. A null IsSubstance matches no layout,
        /// and neither does a null IsMainCriterion with IsSubstance false; the row then holds only
        /// the ChildContent cell.
        /// </summary>
        [Parameter]

        public bool? IsMainCriterion { get; set; } = true;
        [Parameter]
        public bool? IsSubstance { get; set; } = false;
        [Parameter]
        public string Text { get; set; } = string.Empty;
        [Parameter]
        public string HeaderId { get; set; } = string.Empty;
        /// <summary>
        /// Shown as digits in the colored cell and passed to SubstanceEvaluation for the color
        /// class and the spoken text. The default -1 prints as "-1", and null prints as an empty
        /// cell.
        /// </summary>
        [Parameter]
        public int? EvaluationNumber { get; set; } = -1;
        [Parameter]
        public string OverallClass { get; set; } = string.Empty;

        /// <summary>
        /// Supplies the CSS class for the colored cell and the words read out for EvaluationNumber.
        /// </summary>
        [Inject]
        private SubstanceEvaluation SubsEvaluation { get; set; } = null!;

        [Inject]
        private LocService Loc { get; set; } = null!;

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "tr");
__builder.AddAttribute(1, "class", OverallClass);

            // Main criterion: the colored cell sits in column one, two empty spacer cells follow,
            // and then the text appears as an h2 heading.
            if(IsMainCriterion == true && IsSubstance == false)
            {
                __builder.OpenElement(2, "td");
                __builder.AddAttribute(3, "style", "width:22px;");
                __builder.AddAttribute(4, "class", SubsEvaluation.EvaluationColorClass(EvaluationNumber));
                __builder.OpenElement(5, "span");
                __builder.AddAttribute(6, "aria-hidden", "true");
                __builder.AddContent(7, EvaluationNumber.ToString());
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(8, "\n        <td style=\"width:22px;\"></td>\n        <td style=\"width:22px;\"></td>\n        ");
                __builder.OpenElement(9, "td");
                __builder.AddAttribute(10, "style", "font-weight:bold; padding-left:6px;");
                __builder.OpenElement(11, "h2");
                __builder.AddAttribute(12, "aria-hidden", "true");
                // Both h2 elements carry HeaderId. The first is hidden from assistive technology;
                // the second is hidden visually and is read out with the color text after two
                // spaces.
                __builder.AddAttribute(13, "id", HeaderId);
                __builder.AddAttribute(14, "style", "font-size:0.9rem;line-height:1;");
                __builder.AddAttribute(15, "class", "p-0 m-0");
                __builder.AddContent(16, Text);
                __builder.CloseElement();
                __builder.AddMarkupContent(17, "\n            ");
                __builder.OpenElement(18, "h2");
                __builder.AddAttribute(19, "id", HeaderId);
                __builder.AddAttribute(20, "style", "font-size:0.9rem;line-height:1;");
                __builder.AddAttribute(21, "class", "visually-hidden p-0 m-0");
                __builder.AddContent(22, Text);
                __builder.AddContent(23, "  ");
                __builder.AddContent(24, SubsEvaluation.EvaluationColorAsText(EvaluationNumber));
                __builder.CloseElement();
                __builder.CloseElement();
            }

            // Sub-criterion: one spacer, the colored cell in column two, another spacer, and then
            // the text as a paragraph instead of a heading.
            if(IsMainCriterion == false && IsSubstance == false)
            {
                // The leading spacer pushes the colored cell one 22px column to the right of where
                // main criteria show it.
                __builder.AddMarkupContent(25, "<td style=\"width:22px;\"></td>\n        ");
                __builder.OpenElement(26, "td");
                __builder.AddAttribute(27, "style", "width:22px;");
                __builder.AddAttribute(28, "class", SubsEvaluation.EvaluationColorClass(EvaluationNumber));
                __builder.OpenElement(29, "span");
                __builder.AddAttribute(30, "aria-hidden", "true");
                __builder.AddContent(31, EvaluationNumber.ToString());
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(32, "\n        <td style=\"width:22px;\"></td>\n        ");
                __builder.OpenElement(33, "td");
                __builder.AddAttribute(34, "style", "padding-left:6px;");
                __builder.OpenElement(35, "p");
                __builder.AddAttribute(36, "aria-hidden", "true");
                __builder.AddAttribute(37, "id", HeaderId);
                __builder.AddAttribute(38, "class", "p-0 m-0");
                __builder.AddContent(39, Text);
                __builder.CloseElement();
                __builder.AddMarkupContent(40, "\n            ");
                __builder.OpenElement(41, "p");
                __builder.AddAttribute(42, "id", HeaderId);
                __builder.AddAttribute(43, "class", "visually-hidden");
                __builder.AddContent(44, Text);
                __builder.AddContent(45, "  ");
                __builder.AddContent(46, SubsEvaluation.EvaluationColorAsText(EvaluationNumber));
                __builder.CloseElement();
                __builder.CloseElement();
            }

            // This layout applies whenever IsSubstance is true, whatever IsMainCriterion holds,
            // and it moves the colored cell to column three.
            if(IsSubstance == true)
            {
                __builder.AddMarkupContent(47, "<td style=\"width:22px;\"></td>\n        <td style=\"width:22px;\"></td>\n        ");
                __builder.OpenElement(48, "td");
                __builder.AddAttribute(49, "style", "width:22px;");
                __builder.AddAttribute(50, "class", SubsEvaluation.EvaluationColorClass(EvaluationNumber));
                __builder.OpenElement(51, "span");
                __builder.AddAttribute(52, "aria-hidden", "true");
                // Sets Bootstrap's table background variable to transparent for this span only.
                __builder.AddAttribute(53, "style", "--bs-table-bg: transparent;");
                __builder.AddContent(54, EvaluationNumber.ToString());
                __builder.CloseElement();
                __builder.AddMarkupContent(55, "\n            ");
                // Here the spoken copy sits inside the colored cell, not in the text cell, so the
                // text cell carries only the aria-hidden copy.
                __builder.OpenElement(56, "span");
                __builder.AddAttribute(57, "class", "visually-hidden");
                __builder.AddContent(58, Text);
                __builder.AddContent(59, "  ");
                __builder.AddContent(60, SubsEvaluation.EvaluationColorAsText(EvaluationNumber));
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(61, "        \n        ");
                __builder.OpenElement(62, "td");
                __builder.AddAttribute(63, "style", "padding-left:6px;");
                __builder.OpenElement(64, "span");
                __builder.AddAttribute(65, "aria-hidden", "true");
                __builder.AddAttribute(66, "style", "--bs-table-bg: transparent;");
                // The text gets a prefix, so a Text of "X" shows as " ► X".
                __builder.AddContent(67, " ► " + Text);
                __builder.CloseElement();
                __builder.CloseElement();
            }

            // Every row ends with this cell, whichever layout ran, so ChildContent lines up in one
            // 40px column even when no layout matched.
            __builder.OpenElement(68, "td");
            __builder.AddAttribute(69, "style", "width:40px; padding:0px;");
            __builder.OpenElement(70, "div");
            __builder.AddAttribute(71, "class", "p-0 m-0");
            __builder.AddContent(72, ChildContent);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }
    }
}
