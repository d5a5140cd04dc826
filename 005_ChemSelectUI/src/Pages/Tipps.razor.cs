/*
 * Renders a localized help page at "/" and "/tips" entirely in C#, building the render tree by
 * hand rather than from Razor markup. BuildRenderTree defines local helpers that share one running
 * sequence counter and the scope attribute. It emits a topic list of buttons followed by eight
 * chapter cards. Each button's section and header ids must match the ids a card gives its header.
 * Clicks call ScrollToSection or ScrollToTop, which move focus and scrolling through JavaScript
 * interop. Texts come from LocService keys, either as escaped plain text or as raw HTML.
 */
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Linq.Expressions;

namespace ChemSelectUI.Pages {
    [Route("/")]
    [Route("/tips")]
    public class Tipps :ComponentBase {
        /// <summary>
        /// Every element opened through Open gets this as a valueless attribute, and the
        /// hand-written markup strings add it too, so that selectors of Blazor's isolated CSS,
        /// which target this attribute, match elements built in code.
        /// </summary>
        private const string CssScope = "b-nnfpzc4bf8";

        public decimal EineZahl { get; set; } = 1;

        private bool ShowAdminArea { get; set; }

        /// <summary>
        /// Returns the input with each curly brace replaced by a space, so the length stays the
        /// same; for example "{Farben}" becomes " Farben ".
        /// </summary>
        public static string ExtractText( string input, bool includeBefore, bool includeAfter, bool includeInside ) {
            return input.Replace( '{', ' ' ).Replace( '}', ' ' );
        }

        [Inject] private NavigationManager Navigation { get; set; } = default!;
        [Inject] private IJSRuntime JS { get; set; } = default!;
        [Inject] private SubstanceEvaluation SubsEvaluation { get; set; } = default!;
        [Inject] private AccountService Account { get; set; } = default!;
        [Inject] private LocService Loc { get; set; } = default!;

        /// <summary>
        /// All helpers share seq, and each frame takes the next number. The emitted structure does
        /// not vary between renders, so each frame gets the same number on every render, which the
        /// diff uses to match frames. Attributes must be added right after their element is opened,
        /// before any content or child element, or the builder throws.
        /// </summary>
        protected override void BuildRenderTree( RenderTreeBuilder builder ) {
            var seq = 0;

            // Callers that need more attributes (id, style, onclick) add them immediately after
            // calling this, while the element still accepts attributes.
            void Open( string tag, string? cssClass = null ) {
                builder.OpenElement( seq++, tag );
                if( cssClass != null ) builder.AddAttribute( seq++, "class", cssClass );
                builder.AddAttribute( seq++, CssScope );
            }
            void Close() => builder.CloseElement();
            void Gap() => builder.AddMarkupContent( seq++, "\n" );
            // AddContent with a string escapes it, so localized text appears literally.
            void Text( string text ) => builder.AddContent( seq++, text );
            // The cast to MarkupString makes Blazor insert the localized HTML unescaped, unlike
            // Text.
            void Html( string key ) => builder.AddContent( seq++, (MarkupString)Loc.LocalizeHtml( key ) );
            // Raw markup bypasses Open, so the br tag carries the scope attribute written by hand.
            void LineBreak() => builder.AddMarkupContent( seq++, $"\n<br {CssScope}>" );

            void Element( string tag, string key, string? cssClass = null ) { // Element with localized plain text
                Open( tag, cssClass );
                Text( Loc.Localize( key ) );
                Close();
            }

            void HtmlElement( string tag, string key, string? cssClass = null ) { // Element with localized html content
                Open( tag, cssClass );
                Html( key );
                Close();
            }

            // Renders one topic-list entry; sectionId and headerId must equal the ids a matching
            // OpenCard call assigns, or the scroll and focus calls find nothing.
            void NavItem( string sectionId, string headerId, string key ) {
                Open( "li" );
                Open( "button", "text-button" );
                // type="button" keeps the button from acting as a submit button if it is ever
                // placed inside a form.
                builder.AddAttribute( seq++, "type", "button" );
                // The lambda captures this call's sectionId and headerId, so each button scrolls
                // to its own card; creating the callback with this as receiver lets the component
                // re-render after the handler.
                builder.AddAttribute( seq++, "onclick", EventCallback.Factory.Create<MouseEventArgs>( this, () => ScrollToSection( sectionId, headerId ) ) );
                // Button labels pass through ExtractText, so curly braces in the localized string
                // show as spaces.
                Text( ExtractText( Loc.Localize( key ), false, false, true ) );
                Close();
                Close();
            }

            // Renders a list item with an empty inline-block span coloured by
            // SubsEvaluation.EvaluationColor for the given evaluation value, followed by the
            // localized HTML text.
            void ColorItem( int evaluation, string key ) {
                Open( "li" );
                Open( "span", "evaluationbox m-0 me-2" );
                builder.AddAttribute( seq++, "style", "display:inline-block; background-color:" + SubsEvaluation.EvaluationColor( evaluation ) );
                Close();
                Gap();
                Html( key );
                Close();
            }

            // Wraps an HTML paragraph and an image in one div; the alt text is localized plain
            // text.
            void TextWithImage( string key, string imageSource, string altKey ) {
                Open( "div", "text-with-image" );
                HtmlElement( "p", key );
                Gap();
                Open( "img" );
                builder.AddAttribute( seq++, "src", imageSource );
                builder.AddAttribute( seq++, "alt", Loc.Localize( altKey ) );
                Close();
                Close();
            }

            // Leaves exactly three elements open: the column, the card and the card body. The
            // header div and its h2 and button are closed inside, so CloseCard must follow once
            // the card content is added.
            void OpenCard( string sectionId, string headerId, string headerKey, string cardClass, string topButtonStyle, string? cardStyle = null ) {
                Open( "div", "col-12 px-2" );
                Open( "div", cardClass );
                if( cardStyle != null ) builder.AddAttribute( seq++, "style", cardStyle );
                Open( "div", "card-header d-flex justify-content-between align-items-center" );
                // The header div gets sectionId as its id, which scrollToHeader receives; the h2
                // gets headerId, the target of setFocusToElement.
                builder.AddAttribute( seq++, "id", sectionId );
                Open( "h2", "h5 my-0" );
                builder.AddAttribute( seq++, "id", headerId );
                // tabindex -1 lets script focus the heading without adding it to the tab order.
                builder.AddAttribute( seq++, "tabindex", "-1" );
                Text( Loc.Localize( headerKey ) );
                Close();
                Gap();
                Open( "button", "btn oi oi-arrow-top bg-zenterix-dunkelblau text-white" );
                builder.AddAttribute( seq++, "style", topButtonStyle );
                builder.AddAttribute( seq++, "aria-label", Loc.Localize( "ScrollToTop" ) );
                builder.AddAttribute( seq++, "title", Loc.Localize( "ScrollToTop" ) );
                builder.AddAttribute( seq++, "onclick", EventCallback.Factory.Create<MouseEventArgs>( this, () => ScrollToTop() ) );
                Close();
                Close();
                Gap();
                Open( "div", "card-body pt-2 pb-1 pe-4" );
                // Last element left open; all chapter content is emitted as children of this card
                // body.
                builder.AddAttribute( seq++, "style", "font-size: 0.9em;" );
            }

            // Closes the three elements OpenCard left open, innermost first.
            void CloseCard() {
                Close(); // card-body
                Close(); // card
                Close(); // column
            }

            const string cardClass = "card border border-2 my-1 border-secondary mt-3";
            const string buttonStyle = "width:32px;";
            const string buttonStyleRight = "width:32px; float:right;";

            // The fragment writes with its own builder, so it starts its own sequence at 0 and
            // does not touch seq.
            RenderFragment pageTitle = title => title.AddContent( 0, Loc.Localize( "TipsTricks_PageTitle" ) );
            builder.OpenComponent<PageTitle>( seq++ );
            builder.AddAttribute( seq++, "ChildContent", pageTitle );
            builder.CloseComponent();
            Gap();

            Open( "div", "page row bg-zenterix-blau p-0 m-0" );
            // This id is passed to scrollToHeader as the container, and overflow-y auto makes this
            // div scroll rather than the page.
            builder.AddAttribute( seq++, "id", "divPageHints" );
            builder.AddAttribute( seq++, "style", "overflow-y: auto;" );
            Open( "div", "col-12 mx-0 px-1" );
            builder.AddAttribute( seq++, "style", "background-color: #FEFEFE;" );

            Open( "div", "rounded my-1 mx-2 p-1 bg-zenterix-ocker" );
            builder.AddAttribute( seq++, "id", "headerArea" );
            Open( "h1", "h5 ms-2 mb-0" );
            // Target of ScrollToTop's focus call; tabindex -1 makes it focusable by script.
            builder.AddAttribute( seq++, "id", "TippsTricksHeader" );
            builder.AddAttribute( seq++, "tabindex", "-1" );
            Text( Loc.Localize( "Start_TippsTricksHeader" ) );
            Close();
            Close();
            Gap();

            // Topic list
            Open( "section", "row mx-2" );
            builder.AddAttribute( seq++, "aria-label", Loc.Localize( "Start_SectionTopics" ) );
            Open( "div", "col col-10 row mx-0 mt-2 pt-2 px-1 border border-1 border-dark rounded rounded-1" );
            builder.AddAttribute( seq++, "style", "background-color:#f4f4f4;" );
            Open( "ul", "zweispaltige-liste" );
            // Eight entries, one per chapter card below; each pair of ids reappears in one
            // OpenCard call.
            NavItem( "criteria", "headerCriteria", "Start_Intro_ButtonCriteria" );
            Gap();
            NavItem( "colors1", "headerColors", "Start_Intro_ButtonColors" );
            Gap();
            NavItem( "info", "headerInfo", "Start_Intro_ButtonInfo" );
            Gap();
            NavItem( "useinarea", "headerUseInArea", "Start_Intro_ButtonArea" );
            Gap();
            NavItem( "start", "headerStart", "Start_Intro_ButtonStart" );
            Gap();
            NavItem( "tipps", "headerTipps", "Start_Intro_ButtonTipps" );
            Gap();
            NavItem( "importexport", "headerImportExport", "Start_Intro_ButtonImportExport" );
            Gap();
            NavItem( "accountmanagement", "headerAccountManagement", "Start_Intro_ButtonAccount" );
            Close();
            Close();
            Gap();
            // Logo column written as raw markup, so the scope attribute is inserted by hand on
            // both elements.
            builder.AddMarkupContent( seq++, $"<div class=\"col col-2 mt-2 aria-hidden=true;\" {CssScope}><img class=\"ms-1\" style=\"height:110px;\" src=\"/Images/ChemSelectLogo.png\" aria-hidden=\"true\" alt=\"Logo ChemSelect\" {CssScope}></div>" );
            // Closes the topic section; the ul and the inner div were closed just above.
            Close();
            Gap();

            // Chapter 1: criteria
            OpenCard( "criteria", "headerCriteria", "Start_Chapter1_Header", "card border border-2  border-secondary mb-1 mt-2", buttonStyle );
            HtmlElement( "p", "Start_Chapter1_Text1", "mb-0" );
            Gap();
            Open( "ol" );
            // Emits keys Start_Chapter1_List1_1 to Start_Chapter1_List1_9; Gap runs only between
            // items, so none is placed before the first.
            for( var i = 1; i <= 9; i++ ) {
                if( i > 1 ) Gap();
                HtmlElement( "li", $"Start_Chapter1_List1_{i}" );
            }
            Close();
            CloseCard();
            Gap();

            // Chapter 2: colors
            OpenCard( "colors1", "headerColors", "Start_Chapter2_Header", cardClass, buttonStyle );
            Element( "p", "Start_Chapter2_Text1" );
            Gap();
            Open( "ul" );
            // The evaluation values 5, 3, 1, 4, -1 and -2 each pass to EvaluationColor to pick a
            // swatch colour; the order here is the order shown.
            ColorItem( 5, "Start_Chapter2_List1" );
            Gap();
            ColorItem( 3, "Start_Chapter2_List2" );
            Gap();
            ColorItem( 1, "Start_Chapter2_List3" );
            Gap();
            ColorItem( 4, "Start_Chapter2_List4" );
            Gap();
            ColorItem( -1, "Start_Chapter2_List5" );
            Gap();
            ColorItem( -2, "Start_Chapter2_List6" );
            Close();
            Gap();
            Element( "p", "Start_Chapter2_Text3" );
            Gap();
            Element( "p", "Start_Chapter2_Text2" );
            Gap();
            Element( "p", "Start_Chapter2_Text4" );
            Gap();
            // Opens an italic div that stays open until the Close just before CloseCard.
            Open( "div", "fst-italic" );
            Element( "p", "Start_Chapter2_Header2", "fw-bold" );
            Gap();
            Element( "p", "Start_Chapter2_Text10" );
            Gap();
            Open( "ul" );
            Element( "li", "Start_Chapter2_Text11" );
            Gap();
            Element( "li", "Start_Chapter2_Text12" );
            Gap();
            Element( "li", "Start_Chapter2_Text13" );
            Close();
            Gap();
            Open( "p" );
            Text( Loc.Localize( "Start_Chapter2_Text14" ) );
            // Two localized strings share one paragraph, separated by a scoped br.
            LineBreak();
            Text( Loc.Localize( "Start_Chapter2_Text15" ) );
            Close();
            Gap();
            Open( "p" );
            Text( Loc.Localize( "Start_Chapter2_Text16" ) );
            LineBreak();
            Text( Loc.Localize( "Start_Chapter2_Text17" ) );
            Close();
            Gap();
            Element( "p", "Start_Chapter2_Text18" );
            Gap();
            Element( "p", "Start_Chapter2_Text19", "mb-0" );
            Gap();
            Open( "ul", "mt-0" );
            Element( "li", "Start_Chapter2_Text20" );
            Gap();
            Element( "li", "Start_Chapter2_Text21" );
            Close();
            Gap();
            Element( "p", "Start_Chapter2_Text22" );
            // Closes the italic div opened before Start_Chapter2_Header2.
            Close();
            CloseCard();
            Gap();

            // Chapter 3: information
            OpenCard( "info", "headerInfo", "Start_Chapter3_Header", cardClass, buttonStyleRight );
            Element( "p", "Start_Chapter3_Text1" );
            Gap();
            Open( "ul" );
            // Emits keys Start_Chapter3_List1 to Start_Chapter3_List5 as plain-text items.
            for( var i = 1; i <= 5; i++ ) {
                if( i > 1 ) Gap();
                Element( "li", $"Start_Chapter3_List{i}" );
            }
            Close();
            Gap();
            Element( "p", "Start_Chapter3_Text2" );
            CloseCard();
            Gap();

            // Chapter 4: use in area
            OpenCard( "useinarea", "headerUseInArea", "Start_Chapter4_Header", cardClass, buttonStyleRight );
            HtmlElement( "p", "Start_Chapter4_Text1" );
            Gap();
            HtmlElement( "p", "Start_Chapter4_Text2" );
            CloseCard();
            Gap();

            // Chapter 5: start
            OpenCard( "start", "headerStart", "Start_Chapter5_Header", cardClass, buttonStyleRight );
            HtmlElement( "h3", "Start_Chapter5_Subheader1", "h5 fw-bold" );
            Gap();
            HtmlElement( "p", "Start_Chapter5_Text1" );
            Gap();
            HtmlElement( "p", "Start_Chapter5_Text2" );
            Gap();
            HtmlElement( "h3", "Start_Chapter5_Subheader2", "h5 fw-bold" );
            Gap();
            HtmlElement( "p", "Start_Chapter5_Text3" );
            Gap();
            // The images are the screenshots referenced by the surrounding text; the alt key is
            // localized.
            TextWithImage( "Start_Chapter5_Text4", "/Images/ChemSelectButton.png", "Start_ScreenshotNavigationIconAltText" );
            Gap();
            HtmlElement( "p", "Start_Chapter5_Text5" );
            Gap();
            HtmlElement( "p", "Start_Chapter5_Text6" );
            Gap();
            HtmlElement( "p", "Start_Chapter5_Text7" );
            CloseCard();
            Gap();

            // Chapter 6: tips
            OpenCard( "tipps", "headerTipps", "Start_Chapter6_Header", cardClass, buttonStyleRight );
            HtmlElement( "p", "Start_Chapter6_Text1" );
            Gap();
            TextWithImage( "Start_Chapter6_Text2", "/Images/ChemSelectButtonHelp.png", "Start_ScreenshotHelpIconAltText" );
            Gap();
            HtmlElement( "p", "Start_Chapter6_Text3" );
            Gap();
            HtmlElement( "p", "Start_Chapter6_Text4" );
            CloseCard();
            Gap();

            // Chapter 7: import / export
            OpenCard( "importexport", "headerImportExport", "Start_Chapter7_Header", cardClass, buttonStyle );
            HtmlElement( "p", "Start_Chapter7_Text1" );
            Gap();
            HtmlElement( "p", "Start_Chapter7_Text2" );
            CloseCard();
            Gap();

            // Chapter 8: account management
            OpenCard( "accountmanagement", "headerAccountManagement", "Start_Chapter8_Header", cardClass, buttonStyle, "margin-bottom: 300px;" );
            HtmlElement( "p", "Start_Chapter8_Text1" );
            Gap();
            HtmlElement( "p", "Start_Chapter8_Text2" );
            CloseCard();
            Gap();

            Open( "div", "col-12" );
            // The span is both visually hidden and aria-hidden, so the user id is present in the
            // markup but neither shown nor announced.
            Open( "span", "small visually-hidden" );
            builder.AddAttribute( seq++, "aria-hidden", "true" );
            Text( "Aktuelle User-Id: " );
            // The user id goes through AddContent, so it is escaped like other text.
            builder.AddContent( seq++, Account.UserId );
            Close();
            Close();

            // Closes the inner column and the page row opened at the start of the page body.
            Close();
            Close();
        }

        private MarkupString DoLocal( string key, string sectionId ) {
            return new MarkupString( string.Empty );
        }

        /// <summary>
        /// Moves focus to the card's heading first, then asks scrollToHeader to scroll the
        /// divPageHints container to the section.
        /// </summary>
        private async Task ScrollToSection( string sectionId, string headerId ) {
            await JS.InvokeVoidAsync( "setFocusToElement", headerId );
            await JS.InvokeVoidAsync( "scrollToHeader", sectionId, "divPageHints" ); // Ohne letztes Argument scrollt das ganze Browserfenster.
        }

        /// <summary>
        /// Only moves focus to the page's h1 heading; no scroll call is made here.
        /// </summary>
        private async Task ScrollToTop() {
            await JS.InvokeVoidAsync( "setFocusToElement", "TippsTricksHeader" );
        }
    }
}
