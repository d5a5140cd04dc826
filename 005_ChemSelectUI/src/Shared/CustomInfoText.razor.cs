/*
 * Renders an ivory Bootstrap card with an icon on the left, a paragraph of text on the right, and
 * an optional footer holding caller-supplied content. All of the layout is built from the
 * parameters read in BuildRenderTree, and nothing is kept between renders.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ChemSelectUI.Shared
{
    public partial class CustomInfoText : ComponentBase
    {
        [Inject]
        private Services.LocService Loc { get; set; }

        [Parameter]
        public RenderFragment LinkElement { get; set; }

        [Parameter]
        public string Text { get; set; } = "";

        [Parameter]
        public string Icon { get; set; } = "info";

        [Parameter]
        public string Color { get; set; } = "fg-zenterix-dunkelblau";

        [Parameter]
        public string AdditionalClass { get; set; } = "";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Builds the icon class from the Icon name and the colour class, e.g. Icon "warning"
            // gives "oi oi-warning fg-zenterix-dunkelblau fs-6".
            string iconClass = $"oi oi-{Icon} {Color} fs-6";

            // Fixed sequence numbers let the renderer match these elements across renders, and
            // each number is used by only one frame.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card " + AdditionalClass);
            builder.AddAttribute(2, "style", "background-color:Ivory;");

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "card-body d-flex flex-row p-0 ps-0 ");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "p-0 pt-1");
            builder.AddAttribute(7, "style", "width:24px; flex-shrink: 0; text-align: center;");
            builder.AddAttribute(8, "aria-label", "Hinweis");
            builder.OpenElement(9, "span");
            builder.AddAttribute(10, "class", iconClass);
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(11, "\n        ");

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "py-1");
            builder.OpenElement(14, "p");
            builder.AddAttribute(15, "class", "card-text p-0 m-0");
            builder.AddAttribute(16, "style", "font-size: 0.85rem;");
            // Text is cast to MarkupString, so it is emitted as HTML rather than encoded text, and
            // any tags in it become real elements.
            builder.AddContent(17, (MarkupString)Text);
            builder.CloseElement();
            builder.CloseElement();

            // Closes card-body, so the optional footer below becomes a sibling of the body inside
            // the card.
            builder.CloseElement();

            // The footer div exists only when a LinkElement is supplied; when it is null, no
            // footer markup is rendered.
            if (LinkElement != null)
            {
                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "class", "card-footer p-1 ps-3");
                builder.AddContent(20, LinkElement);
                builder.CloseElement();
            }

            builder.CloseElement();
        }
    }
}
