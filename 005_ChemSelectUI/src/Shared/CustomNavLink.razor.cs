using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;

namespace ChemSelectUI.Shared;

public partial class CustomNavLink
{
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    [Parameter]
    public string NavLinkId { get; set; } = string.Empty;

    [Parameter]
    public string CaptionString { get; set; } = string.Empty;

    [Parameter]
    public string AdditionalStyle { get; set; } = string.Empty;

    [Parameter]
    public string AdditionalClass { get; set; } = string.Empty;

    [Parameter]
    public string Href { get; set; } = string.Empty;

    [Inject]
    private LocService Loc { get; set; } = null!;

    protected override async Task OnInitializedAsync()
    {
        // Runs once at initialization, so the default button classes are prefixed a single time;
        // later parameter updates overwrite this value without the prefix.
        AdditionalClass = "btn btn-sm m-1 me-0 fw-bold " + this.AdditionalClass;
        // The default font size comes first, so a font-size in the caller's style wins.
        AdditionalStyle = "font-size:0.85rem;" + this.AdditionalStyle;
        await Task.CompletedTask;
    }
}
