using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;

namespace ChemSelectUI.Shared;

/// <summary>
/// Page footer: links to the information pages and the name the user is known by (the e-mail, or
/// the anonymous id), taken from the cascaded ConsentInfo.
/// </summary>
public partial class Bottom
{
    [CascadingParameter]
    public ConsentInfo? consentInfo { get; set; }

    [Inject]
    private LocService Loc { get; set; } = null!;
}
