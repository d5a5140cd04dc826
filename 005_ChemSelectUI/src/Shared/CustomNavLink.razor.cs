/*
 * Navigation link component that wraps child content and puts fixed button styling in front of the
 * caller's extra class and style. The work is split between two lifecycle steps: the extras are
 * cleared before parameters are applied, then the defaults are prefixed once they are set.
 */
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

    public override Task SetParametersAsync(ParameterView parameters)
    {
        // Clearing these first means that an update without these parameters starts from empty
        // rather than from the last prefixed value. Without it, the defaults would be added again
        // on each render pass.
        AdditionalClass = string.Empty;
        AdditionalStyle = string.Empty;
        return base.SetParametersAsync(parameters);
    }

    protected override async Task OnParametersSetAsync()
    {
        // Runs after every parameter update, so the default button classes are prefixed to the caller's value each time.
        AdditionalClass = "btn btn-sm m-1 me-0 fw-bold " + this.AdditionalClass;
        // For example, a caller passing "active" ends up with "btn btn-sm m-1 me-0 fw-bold
        // active", and the style becomes "font-size:0.85rem;" followed by the caller's style.
        AdditionalStyle = "font-size:0.85rem;" + this.AdditionalStyle;
        await Task.CompletedTask;
    }
}
