/*
 * Confirmation dialog that shows a title and a message. It reports the user's choice to its parent
 * as a boolean through one callback. It moves keyboard focus to the description when it first
 * appears.
 */
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace ChemSelectUI.Shared;

public partial class DialogComponent : ComponentBase
{
    [Parameter]
    public string Title { get; set; } = string.Empty;
    [Parameter]
    public string Message { get; set; } = string.Empty;
   
    [Parameter]
    public EventCallback<bool> OnDialogClose { get; set; }
    [Inject]
    private LocService Loc { get; set; } = null!;

    /// <summary>
    /// Both buttons use the same callback, so the parent tells them apart only by the true or false
    /// argument.
    /// </summary>
    async Task ConfirmDialog() 
    {
         await OnDialogClose.InvokeAsync(true);
    }

     async Task CancelDialog() 
    {
        await OnDialogClose.InvokeAsync(false);
    }


    private ElementReference dialogDescription;
    /// <summary>
    /// Element references exist only after rendering, so focus is set here. It is set on the first
    /// render only, so that later re-renders do not pull focus back.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            await dialogDescription.FocusAsync();
        }
    }

}
