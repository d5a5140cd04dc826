using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;

namespace ChemSelectUI.Shared;

/// <summary>
/// Bootstrap modal; a button with data-bs-toggle="modal" and data-bs-target="#Id" opens it.
/// </summary>
public partial class CustomModal
{
    /// <summary>
    /// Element id of the modal; must be unique on the page and match the opening button's target.
    /// </summary>
    [Parameter]
    public string Id { get; set; } = string.Empty;

    [Parameter]
    public string HeaderText { get; set; } = string.Empty;

    /// <summary>
    /// Optional text above the child content; it is inserted as HTML, like CustomInfoText's text.
    /// </summary>
    [Parameter]
    public string MainText { get; set; } = string.Empty;

    /// <summary>
    /// Extra classes for the modal content, e.g. "bg-white".
    /// </summary>
    [Parameter]
    public string MainDivCssClass { get; set; } = string.Empty;

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    [Inject]
    private LocService Loc { get; set; } = null!;

    private string HeaderId => Id + "Header";
}
