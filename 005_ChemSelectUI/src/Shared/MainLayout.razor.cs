/*
 * Builds the app's page frame by hand with a RenderTreeBuilder: a page title, then a scrolling
 * page div holding the nav menu, the cookie consent component above the routed Body, and a footer.
 * The nav menu, consent component and footer each receive the same consentInfo object as a
 * cascading value. After the first render, the account service is given that object, and
 * StateHasChanged re-renders the layout so those children get what it set.
 */
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;

namespace ChemSelectUI.Shared
{
    public class MainLayout : LayoutComponentBase
    {
        /// <summary>
        /// Added as a bare attribute to each element this layout opens, so styles keyed on that
        /// attribute apply to them.
        /// </summary>
        private const string CssScope = "b-6sm9xav9t0";

        [Inject]
        private ILogger<MainLayout> Logger { get; set; } = default!;

        [Inject]
        private AccountService accountService { get; set; } = default!;
    
        [Inject]
        private IDataService DataService { get; set; } = default!;
        [Inject]
        private LocService Loc { get; set; } = default!;
        
        /// <summary>
        /// One instance is cascaded to three children; these starting values are what they see on
        /// the first render.
        /// </summary>
        public ConsentInfo consentInfo = new()
        {
            ShowBanner = false,
            HasEmail = false,
            AnonId = null,
            ShowName = ""
        };

        /// <summary>
        /// Sequence numbers are fixed per source position so the diff can match frames across
        /// renders; gaps are left for AddConsentValue, which uses sequence through sequence+3, e.g.
        /// NavMenu at 10 takes 10–13, so the next free number is 14.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "ChemSelect")));
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\n\n");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "page");
            builder.AddAttribute(6, "style", "overflow-y: auto; height: 100vh;");
            builder.AddAttribute(7, CssScope);

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, CssScope);
            AddConsentValue<NavMenu>(builder, 10);
            builder.CloseElement();
            builder.AddMarkupContent(14, "\n\n    ");

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, CssScope);
            builder.OpenElement(17, "main");
            builder.AddAttribute(18, CssScope);
            AddConsentValue<CookieConsent>(builder, 19);
            builder.AddMarkupContent(23, "\n\n            ");
            builder.OpenElement(24, "article");
            builder.AddAttribute(25, "id", "articleElement");
            builder.AddAttribute(26, "class", "content px-0");
            builder.AddAttribute(27, CssScope);
            builder.AddContent(28, Body);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(29, "\n    ");

            builder.OpenElement(30, "footer");
            builder.AddAttribute(31, CssScope);
            AddConsentValue<Bottom>(builder, 32);
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Wraps a parameterless TComponent in CascadingValue&lt;ConsentInfo&gt;, using four
        /// consecutive sequence numbers.
        /// </summary>
        private void AddConsentValue<TComponent>(RenderTreeBuilder builder, int sequence) where TComponent : IComponent
        {
            builder.OpenComponent<CascadingValue<ConsentInfo>>(sequence);
            builder.AddAttribute(sequence + 1, "Value", consentInfo);
            builder.AddAttribute(sequence + 2, "ChildContent", (RenderFragment)(child =>
            {
                child.OpenComponent<TComponent>(sequence + 3);
                child.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// OnAfterRenderAsync does not re-render by itself, so StateHasChanged is needed after the
        /// check.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            Logger.LogTrace($"Render {firstRender}");

            if (firstRender)
            {
                // Runs only on the first render, so each layout instance checks consent once.
                await accountService.CheckConsent(consentInfo);
                StateHasChanged();
            }
        }
    }
}
