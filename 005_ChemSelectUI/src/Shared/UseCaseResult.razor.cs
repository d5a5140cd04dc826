using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;

namespace ChemSelectUI.Shared;

/// <summary>
/// Table of the exposure results of a use case, one block per protected good (worker, consumer,
/// environment) with a row per path and life-cycle stage. The share of the maximum is coloured
/// like the exposure evaluation; rows changed by the last evaluation are bold.
/// </summary>
public partial class UseCaseResult
{
    [Parameter]
    public List<ExpositionResultViewModel>? ExpoResultList { get; set; }

    [Inject]
    private LocService Loc { get; set; } = null!;

    [Inject]
    private SubstanceEvaluation SubsEvaluation { get; set; } = null!;

    private static string FormatNumber(decimal value)
    {
        return Math.Round(value, 2).ToString("0.##");
    }
}
