/*
 * Routed placeholder page that renders a red heading above a fixed German note saying the
 * requested feature is not implemented yet.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ChemSelectUI.Pages
{
    [Route("/NotImplemented")]
    public class NotImplemented : ComponentBase
    {        
        /*-----------------------------------------------------------------------------
        localization
        -----------------------------------------------------------------------------*/
        [Inject]
        private ChemSelectUI.Services.LocService? Loc { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The whole page is one raw markup frame at sequence 0, so it is emitted without HTML
            // encoding and is identical on every render.
            builder.AddMarkupContent(0,
                "<div><h3 style=\"color:red; padding:30px; display:block;\">Not Implemented</h3>\n\n" +
                "    <div>\n        Diese Funktion ist noch nicht implementiert – aber (hoffentlich) bald!\n    </div></div>");
        }
    }
}
