/*
 * Renders one questionnaire row as a light-grey flex row: the localized question on the left and a
 * right-aligned localized yes or no label. Rows whose answer is null render nothing.
 */
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ChemSelectUI.Shared
{
    public class SubstanceExpositionListItem() : ComponentBase
    {
        #region externe Parameter

        /// <summary>
        /// Jede Zeile gehört zu einem Schritt im Fragebogen
        /// </summary>
        [Parameter]
        public string Question { get; set; } = string.Empty;

        /// <summary>
        /// Das Ergebnis der Antwort <br /> 
        /// true == Ja / <br /> 
        /// false == Nein <br /> 
        /// null == in der Datenbank nicht abgespeichert
        /// </summary>
        [Parameter]
        public bool? Answer { get; set; }

        /// <summary>
        /// localize service
        /// </summary>
        [Inject]
        LocService Loc { get; set; }

        #endregion externe Parameter

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // A null answer means nothing was stored, so the method returns before opening any
            // element, not even the outer container.
            if (!Answer.HasValue)
            {
                return;
            }

            // The sequence numbers are fixed literals, so Blazor's diffing can match elements
            // across renders. Each answer branch keeps its own number range (6–9 and 10–12).
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", "background-color:#FAFAFA");
            builder.AddAttribute(2, "class", "rounded rounded-1 d-flex flex-row mb-1");

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "ms-1");
            builder.AddContent(5, Loc.LocalizeHtml(Question));
            builder.CloseElement();

            // Answer is non-null here, so exactly one branch runs. "No" is shown in dark red, and
            // "yes" uses the default colour.
            if (Answer == false)
            {
                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "ms-auto me-4");
                builder.AddAttribute(8, "style", "color:darkred;");
                builder.AddContent(9, Loc.Localize("NEIN"));
                builder.CloseElement();
            }

            if (Answer == true)
            {
                builder.OpenElement(10, "div");
                builder.AddAttribute(11, "class", "ms-auto me-4");
                builder.AddContent(12, Loc.Localize("JA"));
                builder.CloseElement();
            }

            // Closes the outer container opened at sequence 0, after whichever answer label was
            // added.
            builder.CloseElement();
        }
    }
}
