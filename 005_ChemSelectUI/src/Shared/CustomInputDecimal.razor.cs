/*
 * Wraps an InputText so that a nullable decimal can be edited as culture-formatted text.
 * OnParametersSet turns Value into formattedValue. OnInput parses each keystroke back into Value
 * and raises ValueChanged, then AfterValueChanged. BuildRenderTree hands formattedValue to the
 * InputText, whose own ValueChanged only stores the text, because parsing happens in OnInput.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using System.Globalization;
using System.Linq.Expressions;

namespace ChemSelectUI.Shared
{
    public partial class CustomInputDecimal : ComponentBase
    {
        [Inject]
        private Services.LocService Loc { get; set; }

        /// <summary>
        /// Text shown in the box; an empty or null string stands for no value.
        /// </summary>
        private string formattedValue;

        [CascadingParameter]
        private EditContext? EditContext { get; set; }

        [Parameter]
        public string? id { get; set; }

        [Parameter]
        public decimal? Value { get; set; }

        [Parameter]
        public string? CssClass { get; set; }

        [Parameter]
        public EventCallback<decimal?> ValueChanged { get; set; }

        [Parameter]
        public EventCallback AfterValueChanged { get; set; }

        protected override void OnParametersSet()
        {
            if (Value == null)
            {
                formattedValue = "";
            }
            else
            {
                // The format keeps up to six decimals and drops trailing zeros, so 1.50 shows as
                // 1.5 and 1.2345678 as 1.234568, and in a German culture 1.5 shows as 1,5.
                formattedValue = Value.Value.ToString("0.######", CultureInfo.CurrentCulture);
            }
        }


        private async Task OnInput(ChangeEventArgs e)
        {
            if (string.IsNullOrEmpty(e.Value.ToString()))
            {
                Value = null;
                formattedValue = null;
                await ValueChanged.InvokeAsync(Value);
                await AfterValueChanged.InvokeAsync();
            }
            else
            {
                // NumberStyles.Any with the current culture accepts group separators, signs and
                // the culture's currency symbol, so in de-DE the text 1,5 parses to 1.5.
                if (decimal.TryParse(e.Value.ToString(), NumberStyles.Any, CultureInfo.CurrentCulture, out decimal result))
                {
                    Value = result;
                    formattedValue = result.ToString("0.######", CultureInfo.CurrentCulture);
                    await ValueChanged.InvokeAsync(Value);
                    await AfterValueChanged.InvokeAsync();
                }
                else
                {
                    // Unparsable text clears the value, and the parent is still told, receiving
                    // null.
                    Value = null;
                    formattedValue = null;
                    await ValueChanged.InvokeAsync(Value);
                    await AfterValueChanged.InvokeAsync();
                }
            }

            // Validation is refreshed only when a value is present, so clearing the box or typing
            // unparsable text does not trigger it.
            if (EditContext is not null && Value.HasValue)
            {
                EditContext.NotifyValidationStateChanged();
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<InputText>(0);
            builder.AddComponentParameter(1, "id", id);
            builder.AddComponentParameter(2, "style", "width:100px;");
            builder.AddComponentParameter(3, "autocomplete", "off");
            builder.AddComponentParameter(4, "rows", "1");
            builder.AddComponentParameter(5, "class", CssClass);
            builder.AddComponentParameter(6, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnInput));
            builder.AddComponentParameter(7, "Value", formattedValue);
            // Only keeps the raw text; Value itself is derived in OnInput.
            builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, (string newValue) => { formattedValue = newValue; }));
            // InputText needs a ValueExpression to identify its field, and this one points at
            // formattedValue.
            builder.AddComponentParameter(9, "ValueExpression", (Expression<Func<string>>)(() => formattedValue));
            builder.CloseComponent();
        }
    }
}
