/*
 * Shows the supply-chain assessment of one mixture, addressed by the Id route parameter.
 * OnInitializedAsync reads the mixture through the injected data service. GetResult then reads its
 * supplier and, only when one comes back, hands the mixture to the mixture evaluation service.
 * BuildRenderTree builds the page by hand: a page title, a loading note while Mixture is null, and
 * otherwise an EditForm. That form shows the sidebar, status messages, a header with navigation
 * arrows, a result table filled from the mixture's Evaluation_SupplyChain fields, and the supplier
 * name. Error, ErrorMessage and Message carry failures from loading into the rendered output.
 */
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using ChemSelectUI.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace ChemSelectUI.Pages
{
    /// <summary>
    /// Die Klasse ist für die Präsentation und Bearbeitung einer spezifischen Mischung - Lieferkettenbewertung 
    /// </summary>
    [Route("/mixture/supplychain/{Id?}")]
    public class MixtureSupplyChain : ComponentBase
    {
        /// <summary>
        /// Filled by the reference capture in BuildRenderTree once the EditForm has been rendered;
        /// before that it holds no form.
        /// </summary>
        private EditForm editForm = default!;

        /// <summary>
        /// Error is set only when OnInitializedAsync catches an exception; it turns on the red
        /// alert inside the form and suppresses the loading note.
        /// </summary>
        private bool Error, Success;

        /// <summary>
        /// Eigenschaft Mixture: ist die Mischung mit der Unterstützung von der Klasse MixtureViewModel (Klasse ist die Zwichenschicht zwischen der Klasse Mixture und der Datenbank)
        /// </summary>
        public MixtureViewModel Mixture { get; set; } = default!;

        /// <summary>
        /// Property Supplier: ist der Lieferant, den die Mischung herstellt.
        /// </summary>
        public SupplierViewModel Supplier { get; set; } = default!;
              
        /// <summary>
        /// Eigenschaft Id: ist die ID von der Mischung aus der Adresse der Seite.
        /// </summary>
        [Parameter]
        public string Id { get; set; } = default!;
       
        /// <summary>
        /// Eigenschaft Busy: ist wahr, wenn die Seite beschäftigt ist.
        /// </summary>
        public bool Busy { get; set; }

        /// <summary>
        /// Eigenschaft ErrorMessage: das Problem bei der Initalisierung.
        /// </summary>
        private string ErrorMessage = string.Empty;

        /// <summary>
        /// Eigenschaft Message: das Problem bei der Berechnung.
        /// </summary>
        string Message { get; set; } = string.Empty;

        /// <summary>
        /// Eigenschaft tempResult: temp result.
        /// </summary>
        int tempResultWorker { get; set; } = -1;

        int tempResultEnvironment { get; set; } = -1;       
        int tempResultSocial { get; set; } = -1;        
        int tempResult { get; set; } = -1;

        //----------------------------------------------
        // data read

        #region --data read--

        /// <summary>
        /// Die Funktion bem Laden der Seite: Daten lesen, Lieferant laden, Bewertung laden 
        /// </summary>
        /// <returns></returns>
        protected override async Task OnInitializedAsync()
        {
            // Without an Id nothing is read, so Mixture stays null and the page keeps showing the
            // loading note.
            if (Id != null)
            {
                try
                {
                    Success= false;
                    
                    // Mixture must be assigned before GetResult runs, because GetResult reads
                    // Mixture.SupplierId; if this read yields null, that access throws, and the
                    // catch below records the message and sets Error.
                    Mixture = await Data.mixtureById(Id);      // database read 
                    await GetResult();
                }
                catch (Exception e) { ErrorMessage = e.Message; Error = true; }
            }
        }

        /// <summary>
        /// Die Funktion liest den Lieferanten der Mischung und führt die Lieferkettenbewertung durch
        /// </summary>
        private async Task GetResult()
        {
            // A missing SupplierId is replaced by Guid.Empty, so supplierRead receives a formatted
            // GUID string instead of null.
            string? SupID = (Mixture.SupplierId ?? Guid.Empty).ToString();

            // Exceptions from the supplier read or from the evaluation are caught here rather than
            // in OnInitializedAsync, so they surface as the warning Message and not as the red
            // error alert.
            try
            {
                Supplier = await Data.supplierRead(SupID);

                // When no supplier is returned, the evaluation is skipped and no message is set;
                // the result rows then show whatever evaluation values the mixture already holds.
                if (Supplier != null)
                {
                    // Lieferkettenbewertung
                    await MixEvaluation.EvaluationSupplyChain(Mixture);
                }
            }
            catch (Exception)
            {
                Message = Loc.Localize("MD_Responsibility_MessageNoSupplier");
            }
            
        }
        #endregion

        //---------------------------------------------
        // layout

        #region --layout--

        /// <summary>
        /// Baut die Seite auf: Titel, Ladehinweis oder das Formular mit der Bewertung
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed literals so Blazor's diffing can match frames between
            // renders; the helper methods open regions so they can restart at 0 without clashing
            // with these.
            builder.OpenComponent<PageTitle>(0);
            builder.AddComponentParameter(1, "ChildContent",
                (RenderFragment)(title => title.AddContent(0, Loc.Localize("MD_Responsibility_PageTitle"))));
            builder.CloseComponent();

            // Mixture is null while the read is pending. If Error is set at that point, only the
            // title is rendered, because the error alert lives inside the form.
            if (Mixture == null)
            {
                if (!Error)
                {
                    builder.AddMarkupContent(2, "<p><em>Loading...</em></p>");
                }
                return;
            }

            builder.OpenComponent<EditForm>(3);
            builder.AddComponentParameter(4, "Model", Mixture);
            builder.AddComponentParameter(5, "style", "flex-basis:100%;");
            // The EditContext argument of the form's child content is ignored; each render of the
            // form body calls BuildFormContent.
            builder.AddComponentParameter(6, "ChildContent",
                (RenderFragment<EditContext>)(context => new RenderFragment(BuildFormContent)));
            // The capture comes after all parameters, since a component's attribute frames must
            // precede its other frames in the render tree.
            builder.AddComponentReferenceCapture(7, form => editForm = (EditForm)form);
            builder.CloseComponent();
        }

        /// <summary>
        /// Inhalt des Formulars: Seitenleiste, Meldungen, Kopfzeile, Bewertungstabelle und Lieferant
        /// </summary>
        private void BuildFormContent(RenderTreeBuilder builder)
        {
            // Validates Mixture against its data annotations; failures are listed by the
            // ValidationSummary further down.
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "container-fluid col col-12 m-0 pe-1 ps-0");

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "row m-0 p-0");

            builder.OpenComponent<MixtureSidebar>(5);
            builder.AddComponentParameter(6, "MixtureID", Mixture.Id.ToString());
            builder.CloseComponent();

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "maincontent col col-12 col-sm-10");

            builder.OpenComponent<ValidationSummary>(9);
            builder.AddComponentParameter(10, "class", "mb-0");
            builder.CloseComponent();

            if (Success)
            {
                builder.AddMarkupContent(11, "<div class=\"oi oi-check alert alert-success pt-0 pb-0 mb-0\"></div>");
            }

            if (Error)
            {
                builder.AddMarkupContent(12, "<br>");
                builder.OpenElement(13, "div");
                builder.AddAttribute(14, "class", "alert alert-danger pt-0 pb-0 mb-0");
                builder.AddContent(15, $"Failed to connect or update ({ErrorMessage}).");
                builder.CloseElement();
            }

            // This div holds the header row, the warning text and the supplier line; it is closed
            // by the first of the four CloseElement calls at the end of the method.
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "container-fluid row col col-12 px-0 ms-1 mt-1");
            builder.AddAttribute(18, "style", "font-size:0.9em;");

            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "row m-0 p-0");

            BuildHeader(builder, 21);
            BuildResultSection(builder, 22);

            builder.CloseElement();

            // Message is non-empty only after GetResult has caught an exception.
            if (Message != string.Empty)
            {
                builder.OpenComponent<CustomInfoText>(23);
                builder.AddComponentParameter(24, "Text", Message);
                builder.AddComponentParameter(25, "Icon", "warning");
                builder.AddComponentParameter(26, "Color", "fg-zenterix-dunkelflieder");
                builder.CloseComponent();
            }

            // Supplier stays null when the read returned nothing or threw, and then the supplier
            // line is left out.
            if (Supplier != null)
            {
                builder.OpenElement(27, "p");
                builder.AddContent(28, Loc.Localize("MD_Responsibility_Supplier"));
                builder.AddContent(29, " ");
                builder.OpenElement(30, "b");
                builder.AddContent(31, Supplier.SupplierName);
                builder.CloseElement();
                builder.AddContent(32, ".");
                builder.CloseElement();
            }

            // Closes, in order, the content div, the maincontent column, the row and the outer
            // container opened above.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Kopfzeile mit dem Namen der Mischung und den Pfeilen zur vorigen und nächsten Seite
        /// </summary>
        private void BuildHeader(RenderTreeBuilder builder, int sequence)
        {
            // The region scopes the sequence numbers 0 to 13 used below, so they cannot collide
            // with those of BuildFormContent.
            builder.OpenRegion(sequence);

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row col col-12 d-flex align-items-center mx-0 ps-0 py-0 rounded bg-zenterix-dunkelblau");
            builder.AddAttribute(2, "style", "color:#303030;");

            builder.OpenElement(3, "h1");
            builder.AddAttribute(4, "id", "h1SupplyChain");
            builder.AddAttribute(5, "tabindex", "-1");
            builder.AddAttribute(6, "class", "h5 mt-1 me-auto ps-2 col col-10 text-white");
            builder.AddContent(7, Mixture?.MixtureName);
            builder.AddContent(8, " ");
            // The visually hidden span appends the section name to the heading for screen readers
            // only.
            builder.OpenElement(9, "span");
            builder.AddAttribute(10, "class", "visually-hidden");
            builder.AddContent(11, Loc.Localize("SD_Sidebar_SupplyChain"));
            builder.CloseElement();
            builder.CloseElement();

            // The previous arrow points to the mixture's circularity page and the next arrow to
            // its profile page, both built from Mixture.Id.
            AddNavArrow(builder, 12, "LinkPreviousPage", $" /mixture/circularity/{Mixture!.Id}", Loc.Localize("ArrowTitlePrevious"), "oi-arrow-left");
            AddNavArrow(builder, 13, "LinkNextPage", $" /mixture/profile/{Mixture.Id}", Loc.Localize("ArrowTitleNext"), "oi-arrow-right");

            builder.CloseElement();

            builder.CloseRegion();
        }

        /// <summary>
        /// Renders one NavArrow inside its own region, so both calls in BuildHeader can reuse
        /// sequence numbers 0 to 4.
        /// </summary>
        private static void AddNavArrow(RenderTreeBuilder builder, int sequence, string id, string path, string title, string icon)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<NavArrow>(0);
            builder.AddComponentParameter(1, "id", id);
            builder.AddComponentParameter(2, "NavigationPath", path);
            builder.AddComponentParameter(3, "TitleString", title);
            builder.AddComponentParameter(4, "Oi_Icon", icon);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Abschnitt mit der Tabelle der Lieferkettenbewertung (gesamt, Arbeiter, Umwelt, Soziales)
        /// </summary>
        private void BuildResultSection(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);

            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "col col-12 p-0");
            builder.AddAttribute(2, "id", "sectionResult");
            builder.AddAttribute(3, "aria-label", Loc.Localize("MD_Responsibility_SectionAria"));

            builder.OpenElement(4, "table");
            builder.AddAttribute(5, "class", "table table-bordered mt-3");
            builder.AddAttribute(6, "style", "background-color:#FAFAFA; font-size:0.9em; border-spacing:5px;");
            builder.AddAttribute(7, "role", "presentation");

            builder.OpenComponent<CustomSubstanceProfileRow>(8);
            builder.AddComponentParameter(9, "Text", Loc.Localize("General_MK_SupplyChain"));
            // The overall supply-chain value forms the main row; the three rows below show the
            // worker, environment and social sub-values of the same mixture.
            builder.AddComponentParameter(10, "EvaluationNumber", Mixture.Evaluation_SupplyChain);
            builder.AddComponentParameter(11, "IsMainCriterion", (bool?)true);
            builder.AddComponentParameter(12, "OverallClass", "fs-6");
            builder.CloseComponent();

            // An empty spacer row, hidden from assistive technology, separates the overall value
            // from the sub-criteria.
            builder.AddMarkupContent(13, "<tr aria-hidden=\"true\"><td style=\"height:8px;\"></td></tr>");

            AddSubCriterionRow(builder, 14, Loc.Localize("General_SK_SupplyChainWorker"), Mixture.Evaluation_SupplyChain_Worker);
            AddSubCriterionRow(builder, 15, Loc.Localize("General_SK_SupplyChainEnvironment"), Mixture.Evaluation_SupplyChain_Environment);
            AddSubCriterionRow(builder, 16, Loc.Localize("General_SK_SupplyChainSocial"), Mixture.Evaluation_SupplyChain_Social);

            builder.CloseElement();
            builder.CloseElement();

            builder.CloseRegion();
        }

        /// <summary>
        /// Passes the evaluation number through unchanged, null included, and adds HeaderIsH3,
        /// which the main row in BuildResultSection does not set.
        /// </summary>
        private static void AddSubCriterionRow(RenderTreeBuilder builder, int sequence, string text, int? evaluation)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<CustomSubstanceProfileRow>(0);
            builder.AddComponentParameter(1, "Text", text);
            builder.AddComponentParameter(2, "EvaluationNumber", evaluation);
            builder.AddComponentParameter(3, "IsMainCriterion", (bool?)true);
            builder.AddComponentParameter(4, "HeaderIsH3", (bool?)true);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        #endregion

        //---------------------------------------------
        // functions

        #region --functions--

        [Inject]
        private SubstanceEvaluation SubsEvaluation { get; set; } = default!;

        /// <summary>
        /// The injected services are assigned by dependency injection before OnInitializedAsync
        /// runs, which is why they can be declared with default! and used without null checks.
        /// </summary>
        [Inject]
        private MixtureEvaluation MixEvaluation { get; set; } = default!;

        [Inject]
        private NavigationManager Nav { get; set; } = default!;

        [Inject]
        private IDataService Data { get; set; } = default!;

        [Inject]
        private LocService Loc { get; set; } = default!;


        #endregion
    }
}
