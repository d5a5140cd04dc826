using ChemSelectUI.Pages;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;

namespace ChemSelectUI.Shared;

/// <summary>
/// Question dialog on the release of a substance to the environment. Opening it clears the
/// earlier answers and starts at the first step of the relevant life-cycle stages; each yes or no
/// is passed to the use case page, which stores it and picks the next step. The questions use the
/// keys "Expo_Verwendung_" + step id, as the answer list below the button does.
/// </summary>
public partial class UseCasePopupEnvironment
{
    [Parameter]
    public UseCaseUpdate Parent { get; set; } = null!;

    [Inject]
    private LocService Loc { get; set; } = null!;

    private async Task StartDialog()
    {
        Parent.StartDialog();
        await Parent.SetStepsEnvironment();
    }

    private async Task Answer(bool answer)
    {
        await Parent.GotoNextStep(answer);
    }

    private async Task GotoPreviousStep()
    {
        await Parent.GotoPreviousStep();
    }
}
