using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace ChemSelectUI.Shared
{
    public partial class CustomInputComponentDark : ComponentBase
    {
        [Inject]
        private Services.LocService Loc { get; set; }

        /// <summary>
        /// Default is false. If true, then the width of the label will be 100%, the input will be displayed undern the label.
        /// </summary>
        [Parameter]
        public bool LabelFullWidth { get; set; } = false;

        /// <summary>
        /// Default is false. If true, the input tag will be displayed with Inputlabelname in bold, if false the letters will be smaller.
        /// </summary>
        [Parameter]
        public bool LabelBold { get; set; } = false;

        /// <summary>
        /// Default = false. false = background color shielding.
        /// </summary>
        [Parameter]
        public bool? HideBorder { get; set; } = false;

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        [Parameter]
        public string InputName { get; set; }
        private string BootstrapClassBorderPart { get; set; } = string.Empty;

        /// <summary>
        /// Bootstrap-class for the Label width to display correctly.
        /// </summary>
        public string LabelClass { get; set; } = string.Empty;

        /// <summary>
        /// The help button invokes a help text.
        /// This is the id of the help label (id="labelInfo").
        /// </summary>
        [Parameter]
        public string LabelHelpId { get; set; } = "labelInfo";

        /// <summary>
        /// This is your Label-text for the input.
        /// If your don't want to show any label just don't fill in this parameter.
        /// </summary>
        [Parameter]
        public string LabelText { get; set; } = string.Empty;

        /// <summary>
        /// With this parameter you can set the width of you input tag.
        /// </summary>
        [Parameter]
        public string BootstrapWidthClass { get; set; } = "col-md-6";

        /// <summary>
        /// If this is not filled in there is no help button to open a help text. 
        /// </summary>
        [Parameter]
        public bool? HideHelpButton { get; set; } = true;

        /// <summary>
        /// Helptext to display.
        /// </summary>
        [Parameter]
        public string HelpText { get; set; } = string.Empty;

        /// <summary>
        /// Values: false/true;
        /// Wenn false wird der Hilfetext angezeigt
        /// </summary>
        private bool? HideInfo { get; set; } = true;

        /// <summary>
        /// Hides the Label tag.
        /// This is for checkboxes or certain inputs.
        /// </summary>
        private bool? HideLabel { get; set; } = false;

        /// <summary>
        /// Adds aria-describedby only while the help paragraph exists, so the reference never names
        /// an absent id. An empty dictionary adds nothing.
        /// </summary>
        private Dictionary<string, object> GetAriaDescribedByAttributes()
        {
            Dictionary<string, object> attributes = new Dictionary<string, object>();
            if (HideInfo == false && LabelHelpId != null && LabelHelpId.Length > 0)
            {
                attributes["aria-describedby"] = LabelHelpId;
            }
            return attributes;
        }

        /// <summary>
        /// Runs once per instance; layout values are taken from the first parameters only and are
        /// not recomputed when the parent changes them.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            if (LabelFullWidth)
            {
                LabelClass = "col-form-label col-form-label-sm m-0 col-11" + (LabelBold ? " fw-bold" : string.Empty);
            }
            else
            {
                // Only the exact string "col-5" gets the wider label columns; every other value
                // uses the narrower layout.
                if (BootstrapWidthClass == "col-5") // for files in the bottom of the page
                {
                    LabelClass = "col-form-label col-form-label-sm m-0 col-11 col-md-6 col-xl-6" + (LabelBold ? " fw-bold" : string.Empty);
                }
                else
                {
                    LabelClass = "col-form-label col-form-label-sm m-0 col-11 col-md-3 col-xl-4" + (LabelBold ? " fw-bold" : string.Empty);
                }
            }

            // This dark variant adds no background class even when HideBorder is false. The row is
            // separated instead by the bottom border in the render tree.
            if (HideBorder == false)
            {
                BootstrapClassBorderPart = "";
            }
            // A null or empty LabelText suppresses the label element, so InputName then has no
            // label pointing at it.
            if (LabelText == null || LabelText == string.Empty)
            {
                HideLabel = true;
            }
            await Task.CompletedTask;
        }

        /// <summary>
        /// HideInfo starts as true, so the first click reveals the help text and the second hides
        /// it.
        /// </summary>
        private void ToggleHelp()
        {
            HideInfo = !HideInfo;
            StateHasChanged();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // The light bottom border is always present here, independent of HideBorder.
            builder.AddAttribute(1, "class", "col col-12 mb-1 p-0 mx-0 row justify-content-md-start border-bottom border-2 border-light align-content-center " + BootstrapClassBorderPart);

            if (HideLabel == false)
            {
                builder.OpenElement(2, "label");
                builder.AddAttribute(3, "for", InputName);
                builder.AddAttribute(4, "class", LabelClass);
                // LabelText is inserted as HTML markup, not as encoded text.
                builder.AddContent(5, (MarkupString)(LabelText ?? ""));
                builder.CloseElement();
            }

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "my-0 mt-0 mb-1 " + BootstrapWidthClass);
            builder.AddContent(8, ChildContent);
            builder.CloseElement();

            builder.AddMarkupContent(9, "\n        ");

            builder.OpenElement(10, "button");
            // A false or null value leaves out the hidden attribute and true renders it; the
            // default of true keeps the button hidden unless false is passed.
            builder.AddAttribute(11, "hidden", HideHelpButton);
            builder.AddAttribute(12, "type", "button");
            builder.AddAttribute(13, "class", "btn btn-sm col col-1 col-sm-1 lh-1 oi oi-info mb-1 fg-zenterix-fuchsia");
            builder.AddMultipleAttributes(14, GetAriaDescribedByAttributes());
            builder.AddAttribute(15, "aria-expanded", HideInfo == true ? "false" : "true");
            // aria-controls names LabelHelpId whether or not the paragraph is present, so
            // LabelHelpId must be unique for each instance on a page.
            builder.AddAttribute(16, "aria-controls", LabelHelpId);
            builder.AddAttribute(17, "aria-label", Loc.Localize("ShowHideHelp"));
            builder.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleHelp));
            builder.AddAttribute(19, "role", "button");
            builder.AddAttribute(20, "style", "width:24px;height:28px;font-size:0.9em;");
            builder.CloseElement();

            // The paragraph is inserted and removed rather than toggled by CSS, so aria-live
            // announces the text on each appearance.
            if (HideInfo == false)
            {
                builder.OpenElement(21, "p");
                builder.AddAttribute(22, "role", "status");
                builder.AddAttribute(23, "id", LabelHelpId);
                builder.AddAttribute(24, "class", "m-0 ms-1 p-0 px-1 col col-sm-11");
                builder.AddAttribute(25, "style", "color: #202020;");
                builder.AddAttribute(26, "aria-live", "assertive");
                builder.AddContent(27, (MarkupString)HelpText);
                builder.CloseElement();
            }

            builder.CloseElement();
        }
    }
}
