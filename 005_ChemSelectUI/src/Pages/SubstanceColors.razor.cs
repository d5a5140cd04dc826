/*
 * Renders a test page that compares two ways of turning four selected criterion colors into one
 * result, and shows a fixed weighted-average example for a mixture. Four select boxes write the
 * tempColor fields. Each change reruns CalculateTempColor, which asks SubsEvaluation for the
 * result labelled "Vorrang Rot" and for the average result, and stores both for the next render.
 * On initialization the page creates an empty SubstanceViewModel and computes a weighted average
 * of a hard-coded share list through MixEvaluation. The render tree is built by hand in
 * BuildRenderTree and helper methods, each of which opens its own region; the German explanatory
 * text sits in constant markup strings.
 */
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using ChemSelectUI.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Globalization;
using System.Linq.Expressions;
using static ChemSelectUI.Data.MixtureEvaluation;

namespace ChemSelectUI.Pages
{
    /// <summary>
    /// The page is reachable only through this route; no route parameters are read.
    /// </summary>
    [Route("/substance/Colors")]
    public class SubstanceColors : ComponentBase
    {
		/// <summary>
		/// Supplies EvaluationWeightedAverage, which computes the weighted-average example.
		/// </summary>
		[Inject] private MixtureEvaluation MixEvaluation { get; set; } = default!;
		/// <summary>
		/// Supplies the two color-combination methods and EvaluationColor, which turns a color
		/// value into the CSS background used throughout the page.
		/// </summary>
		[Inject] private SubstanceEvaluation SubsEvaluation { get; set; } = default!;
		[Inject] private NavigationManager Nav { get; set; } = default!;
        [Inject] private IDataService Data { get; set; } = default!;
        [Inject] private LocService Loc { get; set; } = default!;
		/// <summary>
		/// Stays null until OnInitializedAsync runs; while it is null, BuildRenderTree shows only
		/// the title and the loading text.
		/// </summary>
		public SubstanceViewModel? Substance { get; set; }
        /// <summary>
        /// Filled by the reference capture in BuildRenderTree after the form is rendered.
        /// </summary>
        EditForm? editForm;
        string ErrorMessage = String.Empty;
        /// <summary>
        /// is there a message
        /// </summary>
        private string Message { get; set; } = String.Empty;
        private bool Error = false;
        private bool Success = true;
        /// <summary>
        /// The four selected input colors start at 0; each is written only by the ValueChanged
        /// callback of its own select.
        /// </summary>
        private int tempColor1 { get; set; }
        private int tempColor2 { get; set; }
        private int tempColor3 { get; set; }
        private int tempColor4 { get; set; }
        /// <summary>
        /// Output of the red-priority method, recomputed on every select change.
        /// </summary>
        private int tempColorResulting { get; set; }
        /// <summary>
        /// Output of the average method, recomputed together with tempColorResulting.
        /// </summary>
        private int tempColorResultingAverage { get; set; }
        /// <summary>
        /// Set in GewichteterMittelwert and read on every render by RenderWeightedAverage, so it
        /// must be filled before the first render.
        /// </summary>
        private List<ChemSelectUI.Data.MixtureEvaluation.MixtureColor> ListeGewichteterMittelwert { get; set; } 
        /// <summary>
        /// The elements are nullable, so the table prints empty text when no average is set.
        /// </summary>
        private (decimal? GewichteterMittelwert, int? FarbeGewichteterMittelwert) ErgebnisGewichteterMittelwert { get; set;}

        /// <summary>
        /// selectable colors with their labels
        /// </summary>
        private static readonly (int Value, string Label)[] ColorOptions =
        {
            (1, "1 Grün"),
            (3, "3 Gelb"),
            (5, "5 Rot"),
            (-1, "-1 Grau"),
            (4, "4 Rosa"),
            (-2, "-2 Hellblau"),
        };

        /// <summary>
        /// Static header text; it is added as raw markup, so Blazor does not encode it.
        /// </summary>
        private const string HeaderMarkup =
            "<div class=\"col col-12 flex-fill d-flex flex-row p-1 ps-2 mx-0 my-1 rounded-1 bg-zenterix-dunkelgrau text-white\"><h2 id=\"header1\" class=\"h6 mb-0 me-auto\">\n"
            + "                                Farbvergabe: Methode mit Vorrang von Rot und Durchschnitts-Methode\n"
            + "                            </h2></div>";

        private const string AverageMethodTitleMarkup = "<p class=\"m-0\"><b>Durchschnittmethode</b></p>";

        /// <summary>
        /// Explanatory notes only; the thresholds shown here are text and are not read by the
        /// calculation code.
        /// </summary>
        private const string AverageMethodNotesMarkup =
            "<ul><li>Bei der Durchschnittmethode verhält sich grau wie rosa, also grau erhält zur Berechnung den Wert 4.</li>\n"
            + "                            <li>Wenn kein Unterkriterium eines Hauptkriteriums mit rosa oder grau bewertet wird, dann wird die \"normale\" Skala für die Farbvergabe angewendet</li>\n"
            + "                            <li>Diese ist: kleiner 1,65 -->   Grün || 1,65-3,33 -->   Gelb || > 3,33 -->   Rot</li>\n"
            + "                            <li>Wenn mindestens ein Unterkriterium eines Hauptkriteriums mit grau oder rosa (beide werden mit 4 gerechnet) bewertet wurde, dann wird eine andere Skala angelegt für die Farbvergabe genutzt</li>\n"
            + "                            <li>Diese ist: kleiner 1,67 -->   Grün || 1,67-2,78 -->   Gelb || >2,78 – 3,89 -->   Rosa ||  > 3,89 -->   Rot</li></ul>";

        private const string WeightedAverageTitleMarkup = "<h4>Test für gewichteten Mittelwert für Bewertung von Gemischen</h4>";

        /// <summary>
        /// Describes the scale for the mixture example; like the other markup it is display text
        /// only.
        /// </summary>
        private const string WeightedAverageScaleMarkup =
            "<span class=\"small\">Grün: Mittelwert kleiner 1,67 |  Gelb: Mittelwert größer/gleich 1,67 bis kleiner/gleich 3,3 | Rosa (wenn rosa oder grau vorkommen): größer 3,3 bis kleiner/gleich 4,14  | Rot: größer 3,3 bzw. 4,14</span>";

        private const string WeightedAverageQuestionMarkup =
            "<span class=\"small\">Es gibt auch einen nicht definierten Anteil im Gemisch. Wie ist der zu bewerten?</span>";

        /// <summary>
        /// flow controller
        /// </summary>
        public bool Busy { get; set; } = false;
        /// <summary>
        /// calculate resulting color temp value
        /// </summary>
        private void CalculateTempColor()
        {
            // The array order is color1 to color4, and it is rebuilt from the current fields on
            // each call, so it always reflects the latest selections.
            int[] listcolors = new int[] { tempColor1, tempColor2, tempColor3, tempColor4 };
            tempColorResulting = SubsEvaluation.CalculateResultingColor(listcolors);
            // Recomputing the average from the same four values keeps both result boxes in step
            // after any single change.
            CalculateTempColorAverage();
        }
        /// <summary>
        /// Called only from CalculateTempColor, so the average is never refreshed on its own.
        /// </summary>
        private void CalculateTempColorAverage()
        {
            int[] listcolors = new int[] { tempColor1, tempColor2, tempColor3, tempColor4 };
            tempColorResultingAverage = SubsEvaluation.CalculateResultingColorByAverage(listcolors);
        }
		/// <summary>
		/// Builds a fixed four-entry sample and stores the list and its result for display. The
		/// shares are 10, 40, 11 and 10, which add up to 71 and not 100. How the missing part is
		/// treated is decided by EvaluationWeightedAverage.
		/// </summary>
		public void GewichteterMittelwert()
		{
			ListeGewichteterMittelwert = new List<MixtureColor>()
			{
                new MixtureColor() { Share = new decimal(10), Color = 4},
                new MixtureColor() { Share = new decimal(40), Color = 3},
                new MixtureColor() { Share = new decimal(11), Color = 1},
                new MixtureColor() { Share = new decimal(10), Color = 0},
            };
			(decimal Mittelwert, int FarbeMittelwert) res = MixEvaluation.EvaluationWeightedAverage(ListeGewichteterMittelwert);

			// Copied into the nullable tuple property that the table reads.
			ErgebnisGewichteterMittelwert = (res.Mittelwert, res.FarbeMittelwert);
        }

		/// <summary>
		/// The body runs synchronously and the awaited task is already complete, so Substance and
		/// the weighted-average list are both set before the first render.
		/// </summary>
		protected override async Task OnInitializedAsync()
        {
            Substance = new SubstanceViewModel();
            // Must run in initialization because RenderWeightedAverage enumerates the list without
            // a null check.
            GewichteterMittelwert();

			await Task.CompletedTask;
		}

        /// <summary>
        /// Sequence numbers are fixed constants tied to code position so that the renderer's diff
        /// can match frames between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Color Test Page")));
            builder.CloseComponent();

            // A null Substance means initialization has not run; the loading text is shown only
            // when there is no error.
            if (Substance == null)
            {
                if (!Error)
                {
                    builder.AddMarkupContent(3, "<p><em>Loading...</em></p>");
                }
                return;
            }

            builder.OpenComponent<EditForm>(4);
            builder.AddComponentParameter(5, "Model", Substance);
            // The EditContext argument is ignored and the same RenderForm method group is returned
            // as the form's content every time.
            builder.AddComponentParameter(6, "ChildContent", (RenderFragment<EditContext>)(context => RenderForm));
            // Stores the rendered EditForm instance in editForm after each render.
            builder.AddComponentReferenceCapture(7, form => editForm = (EditForm)form);
            builder.CloseComponent();
        }

        /// <summary>
        /// content of the edit form
        /// </summary>
        private void RenderForm(RenderTreeBuilder builder)
        {
            // Validates Substance against its data annotations; any messages appear in the
            // ValidationSummary below.
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "container-fluid col col-12 m-0 pe-1 ps-0");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "row m-0 p-0");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "maincontent col col-12 col-sm-10");
            builder.OpenComponent<ValidationSummary>(7);
            builder.AddComponentParameter(8, "class", "mb-0");
            builder.CloseComponent();
            // Shows ErrorMessage inside an alert only while Error is true.
            if (Error)
            {
                builder.AddMarkupContent(9, "<br>");
                builder.OpenElement(10, "div");
                builder.AddAttribute(11, "class", "alert alert-danger pt-0 pb-0 mb-0");
                builder.AddContent(12, "Failed to connect or update (");
                builder.AddContent(13, ErrorMessage);
                builder.AddContent(14, ").");
                builder.CloseElement();
            }
            // Each helper receives one outer sequence number and opens a region with it, so its
            // inner numbering can start again at 0 without clashing.
            RenderColorMethods(builder, 15);
            RenderWeightedAverage(builder, 16);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// header, color selection and results of both color methods
        /// </summary>
        private void RenderColorMethods(RenderTreeBuilder builder, int sequence)
        {
            // The region gives this block its own sequence-number space, starting at 0.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container-fluid row col col-12 px-0 ms-1 mt-1");
            builder.AddAttribute(2, "style", "font-size:0.9em;");

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "row m-0 p-0");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row col-12 d-flex align-items-center mx-0 py-0 rounded bg-zenterix-dunkelflieder");
            builder.AddAttribute(7, "style", "color:#303030;");
            builder.OpenElement(8, "h1");
            builder.AddAttribute(9, "class", "h5 mt-1 me-auto ps-2 col col-9 text-white");
            builder.AddContent(10, Substance?.SubstanceName);
            builder.CloseElement();
            builder.OpenComponent<NavArrow>(11);
            builder.AddComponentParameter(12, "id", "LinkPreviousPage");
            builder.AddComponentParameter(13, "NavigationPath", " /");
            builder.AddComponentParameter(14, "TitleString", Loc.Localize("ArrowTitlePrevious"));
            builder.AddComponentParameter(15, "Oi_Icon", "oi-arrow-left");
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(16, HeaderMarkup);

            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "row align-items-start my-1 p-1 bg-zenterix-hellgrau");
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "col-4 m-1");
            // The box background comes from EvaluationColor of the current result, so the color
            // updates on each re-render after a select change.
            builder.AddAttribute(21, "style", "height:36px;background-color:" + SubsEvaluation.EvaluationColor(tempColorResulting));
            builder.AddContent(22, "ERGEBNIS: Methode Vorrang Rot: ");
            builder.AddContent(23, tempColorResulting);
            builder.CloseElement();
            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "col-4 m-1");
            builder.AddAttribute(26, "style", "height:36px;background-color:" + SubsEvaluation.EvaluationColor(tempColorResultingAverage));
            builder.AddContent(27, "ERGEBNIS: Durchschnittsmethode: ");
            builder.AddContent(28, tempColorResultingAverage);
            builder.CloseElement();
            builder.OpenElement(29, "div");
            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "row align-items-start my-1 p-1 bg-zenterix-hellgrau");
            // Each select gets its current value, a setter lambda and a field expression; the
            // distinct outer sequence numbers 32 to 35 keep the four regions apart.
            RenderColorSelect(builder, 32, "col-2 p-1 ms-2", "color1", tempColor1, value => tempColor1 = value, () => tempColor1);
            RenderColorSelect(builder, 33, "col-2  p-1 ms-2", "color2", tempColor2, value => tempColor2 = value, () => tempColor2);
            RenderColorSelect(builder, 34, "col-2  p-1 ms-2", "color3", tempColor3, value => tempColor3 = value, () => tempColor3);
            RenderColorSelect(builder, 35, "col-2  p-1 ms-2", "color4", tempColor4, value => tempColor4 = value, () => tempColor4);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(36, AverageMethodTitleMarkup);
            builder.AddMarkupContent(37, AverageMethodNotesMarkup);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// one color selection with its background showing the chosen color
        /// </summary>
        private void RenderColorSelect(RenderTreeBuilder builder, int sequence, string cssClass, string id, int value, Action<int> setValue, Expression<Func<int>> valueExpression)
        {
            // A region per call lets all four selects reuse the same inner numbers 0 to 9.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", cssClass);
            // The background reflects the value passed at render time; it changes after the
            // callback updates the field and the component re-renders.
            builder.AddAttribute(2, "style", "background-color:" + SubsEvaluation.EvaluationColor(value));
            builder.OpenComponent<InputSelect<int>>(3);
            builder.AddComponentParameter(4, "id", id);
            builder.AddComponentParameter(5, "class", "form-select form-select-sm");
            builder.AddComponentParameter(6, "Value", value);
            // Because the callback is created with this component as its receiver, the component
            // re-renders after the handler, which shows the new value and both recalculated
            // results.
            builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<int>(this, newValue =>
            {
                setValue(newValue);
                CalculateTempColor();
            }));
            // InputSelect needs ValueExpression to identify the bound field and throws during
            // rendering without it.
            builder.AddComponentParameter(8, "ValueExpression", valueExpression);
            // The options come from RenderColorOptions, so all four selects offer the same list.
            builder.AddComponentParameter(9, "ChildContent", (RenderFragment)RenderColorOptions);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// options of a color selection
        /// </summary>
        private void RenderColorOptions(RenderTreeBuilder builder)
        {
            // Reusing sequence numbers 0 to 3 on every iteration is normal for loops. The order of
            // ColorOptions decides the order of the options, and duplicate values would show up as
            // separate entries.
            foreach (var option in ColorOptions)
            {
                builder.OpenElement(0, "option");
                // Invariant formatting keeps negatives such as -1 in a form that InputSelect<int>
                // can parse back into the bound int.
                builder.AddAttribute(1, "value", option.Value.ToString(CultureInfo.InvariantCulture));
                // Each option is tinted with the same mapping that colors the select boxes and
                // result boxes.
                builder.AddAttribute(2, "style", "background-color:" + SubsEvaluation.EvaluationColor(option.Value));
                builder.AddContent(3, option.Label);
                builder.CloseElement();
            }
        }

        /// <summary>
        /// table of the weighted average test for mixtures
        /// </summary>
        private void RenderWeightedAverage(RenderTreeBuilder builder, int sequence)
        {
            // The region isolates this table's numbering from RenderForm, which passes sequence
            // 16.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container-fluid row col col-12 px-0 ms-1 mt-1");
            builder.AddAttribute(2, "style", "font-size:0.9em;");
            builder.AddMarkupContent(3, WeightedAverageTitleMarkup);
            builder.OpenElement(4, "table");
            builder.AddAttribute(5, "class", "col col-6 bg-zenterix-ocker");
            // The foreach throws if the list is null, which is why OnInitializedAsync fills it
            // before the first render; each entry becomes one row showing its share and its color.
            foreach (MixtureColor c in ListeGewichteterMittelwert)
            {
                builder.OpenElement(6, "tr");
                builder.OpenElement(7, "td");
                builder.AddContent(8, " Anteil: ");
                builder.AddContent(9, c.Share);
                builder.CloseElement();
                builder.OpenElement(10, "td");
                // The color cell uses EvaluationColor, like the select boxes, so every color value
                // gets a background from the same mapping.
                builder.AddAttribute(11, "style", "background-color:" + SubsEvaluation.EvaluationColor(c.Color));
                builder.AddContent(12, "Farbe: ");
                builder.AddContent(13, c.Color);
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.OpenElement(14, "tr");
            builder.OpenElement(15, "td");
            builder.AddContent(16, "Durchschnitt: ");
            // The nullable decimal's ToString gives empty text when no average is set, which
            // leaves the cell blank.
            builder.AddContent(17, ErgebnisGewichteterMittelwert.GewichteterMittelwert.ToString());
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            // The scale explanation and the open question follow the table as raw markup.
            builder.AddMarkupContent(18, WeightedAverageScaleMarkup);
            builder.AddMarkupContent(19, WeightedAverageQuestionMarkup);
            builder.CloseElement();
            builder.CloseRegion();
        }
    }
}
