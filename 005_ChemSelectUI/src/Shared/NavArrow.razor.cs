/*
 * Renders an icon-only NavLink to NavigationPath. After a click it waits 300 ms and calls the
 * page's JavaScript function setFocusToElement with the id of either the next-page or the
 * previous-page link. Only Oi_Icon decides which one: the exact value oi-arrow-right selects
 * LinkNextPage, and any other value selects LinkPreviousPage.
 */
using System;
using System.Threading.Tasks;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace ChemSelectUI.Shared
{
    public class NavArrow : ComponentBase
    {
        [Parameter]
        public string Id { get; set; } = string.Empty;
        [Parameter]
        public string TitleString { get; set; } = string.Empty;
        [Parameter]
        public string NavigationPath { get; set; } = string.Empty;
        /// <summary>
        /// An Open Iconic class added after "oi ", so "oi-arrow-left" produces the class "oi
        /// oi-arrow-left m-0 p-0 …". NavigateAction also uses it to pick the focus target.
        /// </summary>
        [Parameter]
        public string Oi_Icon { get; set; } = string.Empty;
        [Inject]
        private IJSRuntime JS { get; set; } = null!;

        [Inject]
        private LocService Loc { get; set; } = null!;

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<NavLink>(0);
            __builder.AddComponentParameter(1, "id", Id);
            __builder.AddComponentParameter(2, "title", TitleString);
            // TitleString also serves as the accessible name, because the link holds only an
            // aria-hidden icon.
            __builder.AddComponentParameter(3, "aria-label", TitleString);
            __builder.AddComponentParameter(4, "class", "bg-zenterix-ocker rounded rounded-2 border-0 py-0 px-1 me-0 my-1 ms-1");
            __builder.AddComponentParameter(5, "style", "width:58px; text-align:center;");
            // The handler does not cancel the click, so the link still navigates to href, and
            // NavigateAction runs alongside.
            __builder.AddComponentParameter(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, (Func<Task>)(() => NavigateAction())));
            __builder.AddComponentParameter(7, "href", NavigationPath);
            // NavLinkMatch.All marks the link active only when the whole current URL matches href.
            __builder.AddComponentParameter(8, "Match", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<NavLinkMatch>(NavLinkMatch.All));
            __builder.AddAttribute(9, "ChildContent", (RenderFragment)((__builder2) =>
            {
                __builder2.OpenElement(10, "span");
                __builder2.AddAttribute(11, "class", "oi " + Oi_Icon + " m-0 p-0 bg-zenterix-ocker fg-zenterix-dunkelgrau");
                __builder2.AddAttribute(12, "aria-hidden", "true");
                __builder2.AddAttribute(13, "style", "font-size:20px;");
                __builder2.CloseElement();
            }
            ));
            __builder.CloseComponent();
        }
        private async Task NavigateAction()
        {
            // The focus call waits 300 ms after the click, however long the new page takes to
            // render.
            await Task.Delay(300);
           if(Oi_Icon == "oi-arrow-right")
            {
                // InvokeVoidAsync throws a JSException if setFocusToElement is not defined in the
                // page's scripts.
                await JS.InvokeVoidAsync("setFocusToElement", "LinkNextPage");
            }
            else
            {
                await JS.InvokeVoidAsync("setFocusToElement", "LinkPreviousPage");
            }
        }
    }
}
