using ChemSelectUI.Data;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;

namespace ChemSelectUI.Shared;

/// <summary>
/// Sits in an evaluation box and marks for 1.5 seconds that its colour has just changed, naming
/// the property and the new colour. The first value it receives is not a change.
/// </summary>
public partial class CustomFeedbackColorChange
{
    /// <summary>
    /// Colour code of the property (-2, -1, 1, 3, 4, 5 or null).
    /// </summary>
    [Parameter]
    public int? PropertyColor { get; set; }

    /// <summary>
    /// Localization key of the property's name, put in front of the colour in the message.
    /// </summary>
    [Parameter]
    public string PropertyTextPlaceholder { get; set; } = string.Empty;

    [Inject]
    private LocService Loc { get; set; } = null!;

    [Inject]
    private SubstanceEvaluation SubsEvaluation { get; set; } = null!;

    private bool initialized;
    private int? lastColor;
    private bool ShowChange;
    private string ChangeText = string.Empty;

    protected override async Task OnParametersSetAsync()
    {
        if (!initialized)
        {
            initialized = true;
            lastColor = PropertyColor;
            return;
        }
        if (PropertyColor == lastColor)
        {
            return;
        }
        lastColor = PropertyColor;
        ChangeText = Loc.Localize(PropertyTextPlaceholder) + " " + SubsEvaluation.EvaluationColorAsText(PropertyColor);
        ShowChange = true;
        StateHasChanged();
        await Task.Delay(1500);
        ShowChange = false;
    }
}
