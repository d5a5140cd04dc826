/*
 * Renders one choice of a radio group as a button-styled label: an InputRadio<int?> with
 * Bootstrap's btn-check class, followed by a label whose for attribute points at it, so clicking
 * the label selects the radio.
 */
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
namespace ChemSelectUI.Shared
{
    public class CustomInputRadioItem : ComponentBase
    {
        [Inject]
        private LocService Loc { get; set; } = null!;
        [Parameter]
        public string RadioItemName { get; set; } = string.Empty;
        [Parameter]
        public int? RadioItemValue { get; set; } = 0;
        [Parameter]
        public string RadioItemText { get; set; } = string.Empty;
        [Parameter]
        public string Id { get; set; } = string.Empty;
        [Parameter]
        public string Width { get; set; } = "90%";

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // InputRadio works only inside an InputRadioGroup<int?>, so this component must be
            // placed in one. RadioItemValue becomes the group's value when this item is chosen.
            __builder.OpenComponent<InputRadio<int?>>(0);
            __builder.AddComponentParameter(1, "Name", RadioItemName);
            __builder.AddComponentParameter(2, "Value", RadioItemValue);
            __builder.AddComponentParameter(3, "id", Id);
            __builder.AddComponentParameter(4, "class", "btn-check btn-sm m-0 p-0 me-1");
            __builder.CloseComponent();
            __builder.AddMarkupContent(5, "\n");
            __builder.OpenElement(6, "label");
            // Width goes into the style unchecked, so the default gives "width:90%;
            // font-size:small; text-align:left;".
            __builder.AddAttribute(7, "style", "width:" + Width + "; font-size:small; text-align:left;");
            __builder.AddAttribute(8, "class", "btn btn-sm btn-outline-dark justify-content-start mb-1 me-1 p-0 ps-1");
            // Id must be unique on the page, because the label finds its radio by it.
            __builder.AddAttribute(9, "for", Id);
            __builder.AddContent(10, RadioItemText);
            __builder.CloseElement();
        }
    }
}
