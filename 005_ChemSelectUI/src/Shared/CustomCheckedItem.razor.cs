using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;

namespace ChemSelectUI.Shared;

/// <summary>
/// Shows a fact as a read-only checkbox with its label, and an optional help text behind an info
/// button, in the manner of CustomInputComponent.
/// </summary>
public partial class CustomCheckedItem
{
    [Parameter]
    public string LabelText { get; set; } = string.Empty;

    /// <summary>
    /// Id of the help paragraph; each instance with help on one page needs its own.
    /// </summary>
    [Parameter]
    public string LabelHelpId { get; set; } = "labelInfo";

    /// <summary>
    /// Only true shows the box checked; null counts as not checked.
    /// </summary>
    [Parameter]
    public bool? IsChecked { get; set; }

    [Parameter]
    public string HelpText { get; set; } = string.Empty;

    /// <summary>
    /// Default true: the help button shows only when the caller passes false.
    /// </summary>
    [Parameter]
    public bool? HideHelpButton { get; set; } = true;

    /// <summary>
    /// Inline style of the outer box, e.g. "min-height:50px;".
    /// </summary>
    [Parameter]
    public string CssStyle { get; set; } = string.Empty;

    [Inject]
    private LocService Loc { get; set; } = null!;

    /// <summary>
    /// The help text starts hidden; the info button toggles it.
    /// </summary>
    private bool HideInfo = true;

    private void ToggleHelp()
    {
        HideInfo = !HideInfo;
    }
}
