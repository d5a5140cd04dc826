using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
namespace ChemSelectUI.Shared
{
    /// <summary>
    /// Binds a nullable decimal to a plain text input; an empty box maps to null rather than to a
    /// validation error.
    /// </summary>
    public class CustomInputNumber : InputBase<decimal?>
    {
        [Inject]
        private LocService Loc { get; set; } = null!;

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "input");
__builder.AddMultipleAttributes(1, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Collections.Generic.IEnumerable<global::System.Collections.Generic.KeyValuePair<string, object>>>(AdditionalAttributes));
__builder.AddAttribute(2, "class", CssClass);
__builder.AddAttribute(3, "oninput", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.ChangeEventArgs>(this, OnInput));
__builder.AddAttribute(4, "value", CurrentValueAsString);
__builder.CloseElement();

        }

        /// <summary>
        /// Unparseable text is ignored here, so the bound value keeps its last good number until
        /// the next valid keystroke.
        /// </summary>
        private void OnInput(Microsoft.AspNetCore.Components.ChangeEventArgs e)
        {
            var inputValue = e.Value?.ToString();
            if (inputValue != null && decimal.TryParse(inputValue, out var parsedValue))
            {
                // Erst runden und in den CurrentValueAsString schreiben. Die Property CurrentValue wird dann in TryParseValueFromString gesetzt (per Referenz zurückgegeben)
                CurrentValueAsString = parsedValue.ToString("0.######");
            }
            else if (string.IsNullOrWhiteSpace(inputValue))
            {
                CurrentValueAsString = "";
            }
        }

        // Diese Methode wird verwendet, um den rohen Wert (string) in den erwarteten Typ (decimal) zu parsen.
        // DIE WIRD ZUM SICHERHEIT ÜBERSCHRIEBEN; BEI TryParse ist AUCH TrimEnds drin und das kann unabsichtlich gut sein
        protected override bool TryParseValueFromString(string value, out decimal? result, out string validationErrorMessage)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                result = null;
                validationErrorMessage = "";
                return true;
            }

            // Uses the current culture, so the decimal separator depends on the server's or user's
            // culture settings.
            if (decimal.TryParse(value, out var parsedValue))
            {
                result = parsedValue;
                validationErrorMessage = "";
                return true;
            }

            result = null;
            validationErrorMessage = $"Ungültiger Wert";
            return false;
        }
        protected override string FormatValueAsString(decimal? value)
        {
            if (!value.HasValue)
            {
                // A null value renders as an empty box, matching the null result for blank input
                // above.
                return "";
            }

            // "0." keeps a leading zero: 0.5 shows as "0.5" and 0 shows as "0".
            return value.Value.ToString("0.######");
        }

        protected override void OnParametersSet()
        {
            // Grund für Fehlermeldung: if jeder InputNummer und der TryParse von Input() und InputBase ist werden Field-Changed doppelt aufgerufen bei den InputNummers
            // und somit kommt die Fehlermeldung bei der Validierung, wenn eine Zahl keine ganze Zahl ist.
            if (EditContext is not null)
            {
              // The handler is detached before being attached, so only one subscription exists.
              EditContext.OnFieldChanged -= FieldChanged;
              EditContext.OnFieldChanged += FieldChanged;
              // Base parameter handling only runs when a cascading EditContext exists.
              base.OnParametersSet();
            }
        }
        private bool notifyingField;

        private void FieldChanged(object? sender, FieldChangedEventArgs e)
        {
            if (EditContext is not null && !notifyingField)
            {
              // Re-raises the change for this field whenever any field in the form changes, so its
              // validation runs again.
              notifyingField = true;
              try
              {
                  EditContext.NotifyFieldChanged(FieldIdentifier);
              }
              finally
              {
                  notifyingField = false;
              }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && EditContext is not null)
            {
                EditContext.OnFieldChanged -= FieldChanged;
            }
            base.Dispose(disposing);
        }
    }
}
