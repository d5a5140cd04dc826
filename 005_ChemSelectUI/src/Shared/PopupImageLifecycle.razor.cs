using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;

namespace ChemSelectUI.Shared;

/// <summary>
/// A small image that opens the same image full size in a Bootstrap modal.
/// </summary>
public partial class PopupImageLifecycle
{
    /// <summary>
    /// Element id of the modal; must be unique on the page.
    /// </summary>
    [Parameter]
    public string ModalId { get; set; } = string.Empty;

    [Parameter]
    public string AlternativeText { get; set; } = string.Empty;

    [Parameter]
    public string ImageUrl { get; set; } = string.Empty;

    [Inject]
    private LocService Loc { get; set; } = null!;
}
