/*
 * Privacy page variant that renders only a localized tab title, a heading bar and an empty
 * container, then fills that container in the browser. After the first render, a JavaScript
 * function named loadhtml is called with the container's id and the path of a static HTML file.
 * The page text therefore comes from that file, not from localization keys. The id written in the
 * markup and the id passed to JavaScript must match.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace ChemSelectUI.Pages
{
    [Route("/privacyPlugin")]
    public class PrivacyPlugin : ComponentBase
    {
        /*-----------------------------------------------------------------------------
        injections
        -----------------------------------------------------------------------------*/
        [Inject]
        private IJSRuntime JSRuntime { get; set; } = null!;

        /*-----------------------------------------------------------------------------
        localization
        -----------------------------------------------------------------------------*/
        [Inject]
        private ChemSelectUI.Services.LocService? Loc { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title =>
            {
                title.AddContent(2, Loc!.Localize("Privacy"));
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\n\n");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "container-fluid mx-2 mt-2");
            builder.AddAttribute(6, "style", "font-size:0.8em;");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "row justify-content-md-left");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "col col-12  rounded bg-zenterix-dunkelblau text-white");
            builder.OpenElement(11, "h1");
            builder.AddAttribute(12, "class", "h5 m-1");
            builder.AddContent(13, Loc!.Localize("Privacy"));
            builder.CloseElement();
            builder.CloseElement();
            // The container is raw markup inside the row; the renderer creates it empty and leaves
            // its inner content to the script.
            builder.AddMarkupContent(14, "\n        <div id=\"htmlContainer\"></div>");
            builder.CloseElement();
            builder.CloseElement();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {              
                // This runs only on the first render, once the div exists in the DOM, so later
                // renders do not reload the file.
                await JSRuntime.InvokeVoidAsync("loadhtml", "htmlContainer", "/local/Privacy.html");
            }
        }
        
    }
}
