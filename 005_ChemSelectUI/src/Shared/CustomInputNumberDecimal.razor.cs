/*
 * Keeps the text in the number box apart from the bound value, so what the user types stays on
 * screen while InputNumber parses it on every keystroke. stringValue is the text the input shows,
 * and lastParsedValue is the value this component last saw or produced. OnInput sets both,
 * OnParametersSet replaces the text only when the value has changed from outside, and OnBlur
 * replaces it when the field is left.
 */
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;


namespace ChemSelectUI.Shared
{    
    /// <summary>
    /// Wird nur für Formularfelder, die Fließkommazahlen mit 2 Nachkommastellen zulassen, verwendet
    /// </summary>
    public partial class CustomInputNumberDecimal<T> : InputNumber<T>
    {
        private string stringValue = null!;
        private T lastParsedValue = default!;

        [Inject]
        private LocService Loc { get; set; } = null!;

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "input");
            __builder.AddMultipleAttributes(1, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Collections.Generic.IEnumerable<global::System.Collections.Generic.KeyValuePair<string, object>>>(this.AdditionalAttributes));
            __builder.AddAttribute(2, "type", "number");
            __builder.AddAttribute(3, "class", this.CssClass);
            __builder.AddAttribute(4, "value", stringValue);
            __builder.AddAttribute(5, "oninput", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.ChangeEventArgs>(this, OnInput));
            __builder.AddAttribute(6, "onblur", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.FocusEventArgs>(this, OnBlur));
            __builder.CloseElement();
        }

        protected override void OnParametersSet()
        {
            // When a parent re-render hands back the value typed here, stringValue is left alone.
            // After typing "1." the value is 1, which equals lastParsedValue, so the dot stays on
            // screen.
            if (!object.Equals(CurrentValue, lastParsedValue))
            {               
                lastParsedValue = CurrentValue;
                stringValue = CurrentValueAsString;
            }
        }

        private void OnInput(ChangeEventArgs e)
        {
            // Setting CurrentValueAsString makes InputNumber parse the text and update the bound
            // value. Text that does not parse leaves the previous value in place.
            CurrentValueAsString =  stringValue = (string)e.Value!;
            lastParsedValue = CurrentValue;
        }

        /// <summary>
        /// On leaving the field the raw typed text gives way to the value as parsed.
        /// </summary>
        private void OnBlur(FocusEventArgs e)
        {
            // The text is rebuilt from the current value, so "1." becomes the formatted form of 1.
            stringValue = CurrentValueAsString;
        }


    }
}
