/*
 * Builds tagged (accessible) PDF reports with PdfSharp and returns each one as a MemoryStream
 * rewound to position 0. The mixture and substance profile methods first run the evaluation
 * services on the view model and keep the worker, consumer, environment and life-cycle results in
 * private properties. They then draw two A4 pages: a coloured-square list of every criterion, and
 * status blocks with localized explanatory text. The comparison methods skip that step and lay out
 * one A4 table page, taking evaluations and ranks already held by the view models. While drawing,
 * content is wrapped in structure elements from the UA StructureBuilder, so headings, lists and
 * colour descriptions reach assistive technology. Shared helpers pick fill colours, centre values
 * in squares and fit names into their boxes, and a nested font resolver maps two custom family
 * names to embedded TrueType fonts.
 */
using ChemSelectLib.ViewModel;
using ChemSelectUI.Services;
using MimeKit;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.UniversalAccessibility;
using System.Globalization;
using System.Text;

namespace ChemSelectUI.Data
{
    /// <summary>
    /// The primary-constructor parameters are copied into readonly fields. The Risk* and
    /// Textbaustein* properties below make each instance stateful between a report's initialization
    /// step and its drawing, so a profile report depends on its own initializer having run just
    /// before it on the same instance.
    /// </summary>
    public class PdfService(LocService locService, SubstanceEvaluation subsEvaluation, MixtureEvaluation mixEvaluation)
    {
        private readonly LocService _locService = locService;
        private readonly SubstanceEvaluation _subsEvaluation = subsEvaluation;
        private readonly MixtureEvaluation _mixEvaluation = mixEvaluation;

        /// <summary>
        /// Per-report status values. They start at -2 and keep it until InitializeZusammenfassung
        /// or InitializeZusammenfassungGemische overwrites them. Page two of both profile reports
        /// passes them to GetBrush for the fill, prints them with ToString inside the square and
        /// hands them to EvaluationColorAsText for the alt text. The comparison methods never read
        /// them.
        /// </summary>
        private int RiskWorker { get; set; } = -2;
        private int RiskConsumer { get; set; } = -2;
        private int RiskEnvironment { get; set; } = -2;
        private int RiskImpactLifeCycle { get; set; } = -2;

        /// <summary>
        /// These strings are never printed as they are. Page two passes each one to Localize, so
        /// they carry the resource keys returned by EvaluationManagerReport for the worker,
        /// consumer and environment blocks. They stay empty until an initializer fills them.
        /// </summary>
        private string TextbausteinArbeitnehmer { get; set; } = string.Empty;
        private string TextbausteinVerbraucher { get; set; } = string.Empty;
        private string TextbausteinUmwelt { get; set; } = string.Empty;

        /// <summary>
        /// Every XFont in this class takes its family from this property, and both names are
        /// resolved only by CustomFontResolver at the bottom of the file. The test is an exact
        /// string match on the culture name, so only "ar-SA" selects the Arabic family. "ar" or
        /// "ar-EG" fall through to the Latin family.
        /// </summary>
        public string CsReportFontName
        {
            get
            {
                if (CultureInfo.CurrentCulture.ToString() == "ar-SA")
                {
                    return "MyCustomFontArabic";
                }
                return "MyCustomFont";
            }
        }

        /// <summary>
        /// Profile report for one mixture. The initializer is awaited first because page two reads
        /// RiskWorker and the other properties it sets. After that the method is synchronous: page
        /// one lists all criteria as coloured squares, page two shows the concern, risk and
        /// life-cycle blocks. The returned stream is not disposed here; the caller owns it and
        /// receives it rewound to the start.
        /// </summary>
        public async Task<MemoryStream> GeneratePdfMixture(MixtureViewModel Mixture)
        {
            await InitializeZusammenfassungGemische(Mixture);

            // Five fonts are reused across both pages: bold 10 pt for the page titles, bold 12 pt
            // for the red section headings, regular 10 pt for wrapped body text, regular 11 pt for
            // status labels and digits, and regular 12 pt for the mixture name.
            var font = new XFont(CsReportFontName, 10, XFontStyleEx.Bold);
            var fontHeader = new XFont(CsReportFontName, 12, XFontStyleEx.Bold);
            var fontContent = new XFont(CsReportFontName, 10, XFontStyleEx.Regular);
            var fontContentHeader = new XFont(CsReportFontName, 11, XFontStyleEx.Regular);
            var fontContentDescription = new XFont(CsReportFontName, 12, XFontStyleEx.Regular);

            // xBrushIndexWhenWhite holds the colour of the digit drawn inside a page-two status
            // square. It starts black, switches to white only when the value is -1 or 1, and is
            // reset to black before each later block so a white choice does not carry over.
            XImage? logo = null;
            XBrush xBrushIndexWhenWhite = XBrushes.Black;
            // The logo is looked up relative to AppContext.BaseDirectory, not the working
            // directory. If the file is missing, logo stays null: the Figure elements below are
            // still emitted with their alt text and bounding box, but no image is drawn.
            var logoPath = Path.Combine(AppContext.BaseDirectory, "wwwroot/Images/ChemSelectLogo.png");
            if (File.Exists(logoPath))
                logo = XImage.FromFile(logoPath);

            // document.Save writes into this stream at the end. Nothing here closes it, so the
            // stream outlives the PdfDocument and goes back to the caller.
            var stream = new MemoryStream();
            var document = new PdfDocument();
            document.Info.Title = "ChemSelect sustainability profile for mixtures";
            document.Info.Author = "Pelvito";
            // The PDF language tag is the current culture name, such as "de-DE", so it follows the
            // same culture that Localize and CsReportFontName use. DisplayDocTitle makes viewers
            // show Info.Title instead of the file name.
            document.Language = CultureInfo.CurrentCulture.ToString();
            document.ViewerPreferences.DisplayDocTitle = true;
            document.ViewerPreferences.Direction = PdfReadingDirection.LeftToRight;

            // The UA manager is attached before the first page is added, so every later draw call
            // lands inside whichever structure element is open. Each BeginElement or BeginArtifact
            // below is closed by sb.End in reverse order; an unbalanced pair would nest the
            // following content in the wrong element.
            var ua = UAManager.ForDocument(document);
            var sb = ua.StructureBuilder;

            // ------Seite1----------
            sb.BeginElement(PdfGroupingElementTag.Article);
            // PdfSharp's A4 is 595 by 842 points, and XGraphics coordinates are in points from the
            // top-left corner with y growing downward. All hard-coded positions below assume that
            // size.
            var page = document.AddPage();
            page.Size = PdfSharp.PageSize.A4;
            XGraphics gfx = XGraphics.FromPdfPage(page);

            // Header
            sb.BeginElement(PdfBlockLevelElementTag.H);
            // left title
            XRect rectLeft = new XRect(50, 26, 460, 15);
            // Both title strings share the same 460-point rectangle starting at x 50. The left one
            // is aligned top-left and the fixed brand string top-right, so the brand ends at x
            // 510, just left of the 24-point logo at x 526.
            gfx.DrawString(_locService.Localize("SD_Sidebar_Sustainability"), font, XBrushes.Black,
                       rectLeft, XStringFormats.TopLeft);
            // right title
            gfx.DrawString("ChemSelect", font, XBrushes.Black, rectLeft, XStringFormats.TopRight);

            // Closes the H element, so the logo and the rule that follow are not read as part of
            // the heading.
            sb.End(); // H

            // draw logo, no sb.SetAltText to avoid duplication
            sb.BeginElement(PdfIllustrationElementTag.Figure, "ChemSelect logo", new XRect(526, 14, 24, 24));
            if (logo != null)
                gfx.DrawImage(logo, 526, 14, 24, 24);
            sb.End(); // logo

            // Optional Artifact draw line,
            sb.BeginArtifact();
            gfx.DrawLine(new XPen(XColors.DarkGray, 2), 50, 40, 550, 40);
            sb.End(); // line

            // Mixture Name

            sb.BeginElement(PdfBlockLevelElementTag.H1);
            // The width limit of 500 matches the width of the rectangle below, so a long name is
            // cut to one line with "..." at 12 pt instead of running past the right margin.
            string displayMixtureName = TruncateText(gfx, Mixture.MixtureName, fontContentDescription, 500);
            XRect rectSubstanceName = new XRect(50, 56, 500, 15);
            gfx.DrawString(displayMixtureName, fontContentDescription, XBrushes.Black, rectSubstanceName, XStringFormats.TopLeft);
            sb.End(); // Mixname

            // SV Liste
            sb.BeginElement(PdfBlockLevelElementTag.L); // L = List
            // startY is the top of the current row. Main criteria are preceded by an 18-point step
            // and sub-criteria by 16. Trace: priority lists 88, PC 106, human health 124, its four
            // sub-rows 140, 156, 172, 188, then environment 206.
            int startY = 88;

            // A null evaluation is turned into -1 so the row is still drawn with a square and a
            // number. The false flag makes this a main row with a 16-point square and 11-point
            // label.
            AddListItem(sb, gfx, _locService.Localize("General_MK_Problemstofflisten"), Mixture.Evaluation_PriorityLists ?? -1, false, 50, startY);
            startY += 18; 
            AddListItem(sb, gfx, _locService.Localize("General_MK_PC"), Mixture.Evaluation_PC ?? -1, false, 50, startY);

            startY += 18;
            AddListItem(sb, gfx, _locService.Localize("General_MK_HH"), Mixture.Evaluation_HH ?? -1, false, 50, startY);
            startY += 16;
            // Sub-criteria pass true, which indents the square by 18 points and uses a 14-point
            // square and 10-point label. The label x stays the same as in main rows.
            AddListItem(sb, gfx, _locService.Localize("General_SK_HH_KMR"), Mixture.Evaluation_HH_CMR ?? -1, true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_HH_Hormon"), Mixture.Evaluation_HH_Endokrin ?? -1, true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_HH_Haut"), Mixture.Evaluation_HH_Dermal ?? -1, true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_HH_Sonstige"), Mixture.Evaluation_HH_OtherRisks ?? -1, true, 50, startY);

            startY += 18;
            AddListItem(sb, gfx, _locService.Localize("General_MK_Env"), Mixture.Evaluation_Env ?? -1, false, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_Env_Aqua"), Mixture.Evaluation_Env_AquaTox ?? -1, true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_Env_PBT"), Mixture.Evaluation_Env_PBT_Fern ?? -1, true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_Env_PMT"), Mixture.Evaluation_Env_PMT ?? -1, true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_Env_Hormon"), Mixture.Evaluation_Env_Endokrin ?? -1, true, 50, startY);

            startY += 18;
            // In the mixture report, the exposure sub-rows show the stored Evaluation_Expo_*
            // values directly. The substance report instead converts percentage properties through
            // PercentageToResult.
            AddListItem(sb, gfx, _locService.Localize("General_MK_Expo_WorkingPlace"), Mixture.Evaluation_Expo_Worker ?? -1, false, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_Expo_WorkingPlace_Dermal"), Mixture.Evaluation_Expo_Worker_Dermal ?? -1, true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_Expo_WorkingPlace_Inhalation"), Mixture.Evaluation_Expo_Worker_Inhalation ?? -1, true, 50, startY);

            startY += 18;
            AddListItem(sb, gfx, _locService.Localize("General_MK_Expo_Consumer"), Mixture.Evaluation_Expo_Consumer ?? -1, false, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_Expo_Consumer_Dermal"), Mixture.Evaluation_Expo_Consumer_Dermal ?? -1, true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_Expo_Consumer_Inhalation"), Mixture.Evaluation_Expo_Consumer_Inhalation ?? -1, true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_Expo_Consumer_Oral"), Mixture.Evaluation_Expo_Consumer_Oral ?? -1, true, 50, startY);

            startY += 18;
            AddListItem(sb, gfx, _locService.Localize("General_MK_Expo_Environment"), Mixture.Evaluation_Expo_Environment ?? -1, false, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_Expo_Environment_Wasser"), Mixture.Evaluation_Expo_Environment_Water ?? -1, true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_Expo_Environment_Luft"), Mixture.Evaluation_Expo_Environment_Air ?? -1, true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_Expo_Environment_Boden"), Mixture.Evaluation_Expo_Environment_Soil ?? -1, true, 50, startY);

            startY += 18;
            AddListItem(sb, gfx, _locService.Localize("General_MK_Climate"), Mixture.Evaluation_Climate ?? -1, false, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_Climate_Greenhouse"), Mixture.Evaluation_Climate_Greenhouse ?? -1, true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_Climate_CO2"), Mixture.Evaluation_Climate_CO2 ?? -1, true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_Climate_Ozone"), Mixture.Evaluation_Climate_OzoneDepletion ?? -1, true, 50, startY);

            startY += 18;
            AddListItem(sb, gfx, _locService.Localize("General_MK_Resources"), Mixture.Evaluation_Ress ?? -1, false, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_ResourcesEnergy"), Mixture.Evaluation_Ress_Energy ?? -1, true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_ResourcesWater"), Mixture.Evaluation_Ress_Water ?? -1, true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_ResourcesRawMaterial"), Mixture.Evaluation_Ress_RawMaterial ?? -1, true, 50, startY);

            startY += 18;
            AddListItem(sb, gfx, _locService.Localize("General_MK_Circ"), Mixture.Evaluation_Circ ?? -1, false, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_CircRecycling"), Mixture.Evaluation_Circ_Recycling ?? -1, true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_CircContamination"), Mixture.Evaluation_Circ_Contamination ?? -1, true, 50, startY);

            startY += 18;
            AddListItem(sb, gfx, _locService.Localize("General_MK_SupplyChain"), Mixture.Evaluation_SupplyChain ?? -1, false, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_SupplyChainWorker"), Mixture.Evaluation_SupplyChain_Worker ?? -1, true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_SupplyChainEnvironment"), Mixture.Evaluation_SupplyChain_Environment ?? -1, true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_SupplyChainSocial"), Mixture.Evaluation_SupplyChain_Social ?? -1, true, 50, startY);

            // The list is closed before the article. Ending the Article first would leave the L
            // element open across the page break.
            sb.End(); // L List
            sb.End(); // Article

            //---------------------Seite2--------------------------------------
            sb.BeginElement(PdfGroupingElementTag.Article);
            var page2 = document.AddPage();
            page2.Size = PdfSharp.PageSize.A4;
            XGraphics gfx2 = XGraphics.FromPdfPage(page2);
            sb.BeginElement(PdfBlockLevelElementTag.H);
            // left title
            XRect rectLeftP2 = new XRect(50, 26, 460, 15);
            gfx2.DrawString(_locService.Localize("MD_Profile_ModalHeader"), font, XBrushes.Black,
                       rectLeftP2, XStringFormats.TopLeft);
            // right title
            gfx2.DrawString("ChemSelect", font, XBrushes.Black, rectLeftP2, XStringFormats.TopRight);
            sb.End(); // H

            // draw logo, no sb.SetAltText to avoid duplication
            sb.BeginElement(PdfIllustrationElementTag.Figure, "ChemSelect logo", new XRect(526, 14, 24, 24));
            if (logo != null)
                gfx2.DrawImage(logo, 526, 14, 24, 24);
            sb.End(); // logo

            // Optional Artifact draw line,
            sb.BeginArtifact();
            gfx2.DrawLine(new XPen(XColors.DarkGray, 2), 50, 40, 550, 40);
            sb.End(); // line

            // Mixture Name

            sb.BeginElement(PdfBlockLevelElementTag.H1);
            // The name is measured again with gfx2, because TruncateText needs the graphics object
            // of the page it draws on.
            string displayMixtureNameP2 = TruncateText(gfx2, Mixture.MixtureName, fontContentDescription, 500);
            XRect rectSubstanceNameP2 = new XRect(50, 56, 500, 15);
            gfx2.DrawString(displayMixtureNameP2, fontContentDescription, XBrushes.Black, rectSubstanceNameP2, XStringFormats.TopLeft);
            sb.End(); // Mixname


            // startYP2 tracks page two's vertical layout. Trace without the PC warning: concern
            // heading 80, priority block 105, risk heading 145, worker 175, consumer 238,
            // environment 301, life-cycle heading 379, life-cycle block 407.
            int startYP2 = 80;

            //**********Besorgnis
            //Überschrift
            sb.BeginElement(PdfBlockLevelElementTag.H2);
            // Section headings use XStringFormats.TopLeft, so startYP2 is the top of the text. The
            // digits and labels further down use the point overload, where y is the baseline.
            gfx2.DrawString(_locService.Localize("SD_Profile_SubHeaderConcern"), fontHeader, XBrushes.DarkRed, 50, startYP2, XStringFormats.TopLeft);
            sb.End();
            startYP2 += 25;
            // Priority Lists
            sb.BeginElement(PdfBlockLevelElementTag.P);
            // Fill and border use the same 14-point rectangle at x 50. The fill is drawn first so
            // the 1-point dark grey outline stays visible on top of it.
            gfx2.DrawRectangle(GetBrush(Mixture.Evaluation_PriorityLists ?? -1), 50, startYP2, 14, 14);

            // border
            var borderPen = new XPen(XColors.DarkGray, 1);
            gfx2.DrawRectangle(borderPen, XBrushes.Transparent, 50, startYP2, 14, 14);

            // The pattern matches only -1 and 1. For those two values the digit is drawn in white;
            // any other value keeps the black brush set at the start.
            if (Mixture.Evaluation_PriorityLists is -1 or 1)
            {
                xBrushIndexWhenWhite = XBrushes.White;
            }

            // The point overload positions the baseline: x 53 and 11 points below the top of the
            // square puts the digit inside it. For example, with startYP2 at 105 the baseline is y
            // 116.
            gfx2.DrawString((Mixture.Evaluation_PriorityLists ?? -1).ToString(), fontContentHeader, xBrushIndexWhenWhite, 53, startYP2 + 11);
            // SetAltText applies to the P element still open, so a reader hears the colour
            // description from EvaluationColorAsText instead of the bare number.
            sb.SetAltText(_subsEvaluation.EvaluationColorAsText(Mixture.Evaluation_PriorityLists ?? -1));

            // Text Priority Lists
            gfx2.DrawString(_locService.Localize("SD_Profile_PriorityLists"), fontContentHeader, XBrushes.Black, 78, startYP2 + 10);

            sb.End(); //P
            // The 40-point step moves from the priority block at 105 to the risk heading at 145.
            startYP2 += 40;
            //*****Risiko für Gesundheit
            //Überschrift
            sb.BeginElement(PdfBlockLevelElementTag.H2);
            gfx2.DrawString(_locService.Localize("SD_Profile_SubHeaderRiskHints"), fontHeader, XBrushes.DarkRed, 50, startYP2, XStringFormats.TopLeft);
            sb.End();
            // The 30-point step after the heading puts the worker status square at 175 in the
            // mixture report.
            startYP2 += 30;
            // Text Worker

            // Status Worker
            xBrushIndexWhenWhite = XBrushes.Black;
            // The square, the digit and the label form an H3 whose alt text is the colour
            // description. The explanatory text follows in a separate P so it is not read as part
            // of the heading.
            sb.BeginElement(PdfBlockLevelElementTag.H3);
            gfx2.DrawRectangle(GetBrush(RiskWorker), 50, startYP2, 14, 14);

            // border
            borderPen = new XPen(XColors.DarkGray, 1);
            gfx2.DrawRectangle(borderPen, XBrushes.Transparent, 50, startYP2, 14, 14);
            // This is the same white-digit rule as for priority lists, written with equality tests
            // on the stored int property.
            if (RiskWorker == -1 || RiskWorker == 1)
            {
                xBrushIndexWhenWhite = XBrushes.White;
            }
            gfx2.DrawString(RiskWorker.ToString(), fontContentHeader, xBrushIndexWhenWhite, 53, startYP2 + 11);
            sb.SetAltText(_subsEvaluation.EvaluationColorAsText(RiskWorker));

            // Text Priority Worker
            gfx2.DrawString(_locService.Localize("SD_Profile_Worker"), fontContentHeader, XBrushes.Black, 78, startYP2 + 10);
            sb.End(); //H3

            sb.BeginElement(PdfBlockLevelElementTag.P); // P = Paragraph for clustering other elements
            startYP2 += 18;
            // XTextFormatter wraps the localized text inside a 520 by 40 rectangle 18 points below
            // the top of the square (193 for the worker block). The next block starts 45 points
            // further down.
            XTextFormatter tf = new XTextFormatter(gfx2);
            XRect rect = new XRect(50, startYP2, 520, 40);
            tf.Alignment = XParagraphAlignment.Left;
            tf.DrawString(_locService.Localize(TextbausteinArbeitnehmer),
                fontContent, XBrushes.Black, rect, XStringFormats.TopLeft);
            sb.End(); //P
            // Each risk block uses 18 plus 45 points: worker 175, consumer 238, environment 301.
            startYP2 += 45;

            // Text Consumer
            // Status Consumer
            xBrushIndexWhenWhite = XBrushes.Black;
            sb.BeginElement(PdfBlockLevelElementTag.H3);
            gfx2.DrawRectangle(GetBrush(RiskConsumer), 50, startYP2, 14, 14);

            // border
            borderPen = new XPen(XColors.DarkGray, 1);
            gfx2.DrawRectangle(borderPen, XBrushes.Transparent, 50, startYP2, 14, 14);
            if (RiskConsumer == -1 || RiskConsumer == 1)
            {
                xBrushIndexWhenWhite = XBrushes.White;
            }
            gfx2.DrawString(RiskConsumer.ToString(), fontContentHeader, xBrushIndexWhenWhite, 53, startYP2 + 11);
            sb.SetAltText(_subsEvaluation.EvaluationColorAsText(RiskConsumer));

            // Text Priority Consumer
            gfx2.DrawString(_locService.Localize("SD_Profile_Consumer"), fontContentHeader, XBrushes.Black, 78, startYP2 + 10);
            sb.End(); //H3

            sb.BeginElement(PdfBlockLevelElementTag.P);
            startYP2 += 18;
            XTextFormatter tf2 = new XTextFormatter(gfx2);
            XRect rect2 = new XRect(50, startYP2, 520, 40);
            tf2.Alignment = XParagraphAlignment.Left;
            // TextbausteinVerbraucher holds the key returned for the "MixConsumer" evaluation and
            // is localized only here, at drawing time.
            tf2.DrawString(_locService.Localize(TextbausteinVerbraucher),
                fontContent, XBrushes.Black, rect2, XStringFormats.TopLeft);
            sb.End(); //P
            startYP2 += 45;

            // Text Umwelt
            // Status Umwelt
            xBrushIndexWhenWhite = XBrushes.Black;
            sb.BeginElement(PdfBlockLevelElementTag.H3);
            gfx2.DrawRectangle(GetBrush(RiskEnvironment), 50, startYP2, 14, 14);

            // border
            borderPen = new XPen(XColors.DarkGray, 1);
            gfx2.DrawRectangle(borderPen, XBrushes.Transparent, 50, startYP2, 14, 14);
            if (RiskEnvironment == -1 || RiskEnvironment == 1)
            {
                xBrushIndexWhenWhite = XBrushes.White;
            }
            gfx2.DrawString(RiskEnvironment.ToString(), fontContentHeader, xBrushIndexWhenWhite, 53, startYP2 + 11);
            sb.SetAltText(_subsEvaluation.EvaluationColorAsText(RiskEnvironment));

            // Text Priority Umwelt
            gfx2.DrawString(_locService.Localize("SD_Profile_Environment"), fontContentHeader, XBrushes.Black, 78, startYP2 + 10);
            sb.End(); //H3

            sb.BeginElement(PdfBlockLevelElementTag.P);
            startYP2 += 18;
            XTextFormatter tf3 = new XTextFormatter(gfx2);
            XRect rect3 = new XRect(50, startYP2, 520, 40);
            tf3.Alignment = XParagraphAlignment.Left;
            tf3.DrawString(_locService.Localize(TextbausteinUmwelt),
                fontContent, XBrushes.Black, rect3, XStringFormats.TopLeft);
            sb.End(); //P
            // After the environment text the step is 60, not 45, leaving extra space before the
            // life-cycle heading: 319 + 60 = 379.
            startYP2 += 60;

            //**********Risiken über den Lebenszyklus
            //Überschrift
            sb.BeginElement(PdfBlockLevelElementTag.H2);
            gfx2.DrawString(_locService.Localize("SD_Profile_SubHeaderLifeCycle"), fontHeader, XBrushes.DarkRed, 50, startYP2, XStringFormats.TopLeft);
            sb.End();
            startYP2 += 28;
            // Status Impact
            xBrushIndexWhenWhite = XBrushes.Black;
            sb.BeginElement(PdfBlockLevelElementTag.H3);
            // The life-cycle block draws RiskImpactLifeCycle, which holds only a number from
            // EvaluationManagerReportLifeCycle, with no text key of its own.
            gfx2.DrawRectangle(GetBrush(RiskImpactLifeCycle), 50, startYP2, 14, 14);
            // border
            borderPen = new XPen(XColors.DarkGray, 1);
            gfx2.DrawRectangle(borderPen, XBrushes.Transparent, 50, startYP2, 14, 14);
            if (RiskImpactLifeCycle == -1 || RiskImpactLifeCycle == 1)
            {
                xBrushIndexWhenWhite = XBrushes.White;
            }
            gfx2.DrawString(RiskImpactLifeCycle.ToString(), fontContentHeader, xBrushIndexWhenWhite, 53, startYP2 + 11);
            sb.SetAltText(_subsEvaluation.EvaluationColorAsText(RiskImpactLifeCycle));

            // Text Impact
            XTextFormatter tf4 = new XTextFormatter(gfx2);
            // The life-cycle label is wrapped in a 400-point-wide rectangle starting at x 78,
            // beside the square. A long translation wraps to the right of the square instead of
            // under it.
            XRect rect5 = new XRect(78, startYP2, 400, 40);
            tf4.Alignment = XParagraphAlignment.Left;
            tf4.DrawString(_locService.Localize("SD_Profile_LifeCycleDetails"), fontContentHeader, XBrushes.Black, rect5, XStringFormats.TopLeft);
            sb.End(); //H3

            // The warning paragraph is added only when Evaluation_PC equals the Red member of
            // MixtureEvaluation.EvaluationColor cast to int. A null value never matches. When it
            // is added, it sits 30 points below the life-cycle block, at 437.
            if (Mixture.Evaluation_PC == (int)MixtureEvaluation.EvaluationColor.Red)
            {
                // Text PC warning
                startYP2 += 30;
                sb.BeginElement(PdfBlockLevelElementTag.P);
                XTextFormatter tf5 = new XTextFormatter(gfx2);
                XRect rect6 = new XRect(50, startYP2, 400, 40);
                tf5.Alignment = XParagraphAlignment.Left;
                tf5.DrawString("!! " + _locService.Localize("SD_Profile_InfoPC_ForReport"),
                    fontContent, XBrushes.Black, rect6, XStringFormats.TopLeft);
                sb.End(); // P
            }
            sb.End(); // Article


            // The false argument leaves the stream open after saving. Resetting Position lets the
            // caller read or copy the PDF from the first byte without seeking.
            document.Save(stream, false);
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// Fills the mixture view model before drawing. The criterion calculations run one after
        /// another, and the asynchronous steps are awaited before the next starts. Then three
        /// EvaluationManagerReport calls with the keys "MixWorker", "MixConsumer" and
        /// "MixEnvironment" each return a status value and a text key, and the life-cycle
        /// evaluation returns a status value only.
        /// </summary>
        private async Task InitializeZusammenfassungGemische(MixtureViewModel mixture)
        {
            _mixEvaluation.CalculatePriorityLists(mixture);
            await _mixEvaluation.SaveCriteriumPC(mixture);
            _mixEvaluation.CalculateHumanHealth(mixture);
            _mixEvaluation.CalculateEnvironmentalHealth(mixture);
            await _mixEvaluation.CalculateExposition(mixture);
            _mixEvaluation.CalculateClimate(mixture);
            _mixEvaluation.CalculateResources(mixture);
            _mixEvaluation.CalculateCircularity(mixture);
            await _mixEvaluation.EvaluationSupplyChain(mixture);

            (int RiskWorker, string RiskWorkerText) worker = _mixEvaluation.EvaluationManagerReport(mixture, "MixWorker");
            RiskWorker = worker.RiskWorker;
            TextbausteinArbeitnehmer = worker.RiskWorkerText;

            (int RiskConsumer, string RiskConsumerText) consumer = _mixEvaluation.EvaluationManagerReport(mixture, "MixConsumer");
            RiskConsumer = consumer.RiskConsumer;
            TextbausteinVerbraucher = consumer.RiskConsumerText;

            (int RiskEnvironment, string RiskEnvironmentText) environment = _mixEvaluation.EvaluationManagerReport(mixture, "MixEnvironment");
            RiskEnvironment = environment.RiskEnvironment;
            TextbausteinUmwelt = environment.RiskEnvironmentText;

            // RiskImpactLifeCycle is the last value set, and the only one with no accompanying
            // text.
            RiskImpactLifeCycle = _mixEvaluation.EvaluationManagerReportLifeCycle(mixture);
        }

        /// <summary>
        /// Profile report for one substance, with the same two-page layout and coordinates as
        /// GeneratePdfMixture. It differs in these ways: exposure sub-rows are derived from
        /// percentages, page two uses its own header key and shows a missing-exposure line, and the
        /// life-cycle block is tagged P instead of H3.
        /// </summary>
        public async Task<MemoryStream> GeneratePdf(SubstanceViewModel Substance)
        {
            // The initializer is awaited first because page two reads the status values and text
            // keys it sets on this instance.
            await InitializeZusammenfassung(Substance);

            var font = new XFont(CsReportFontName, 10, XFontStyleEx.Bold);
            var fontHeader = new XFont(CsReportFontName, 12, XFontStyleEx.Bold);
            var fontContent = new XFont(CsReportFontName, 10, XFontStyleEx.Regular);
            var fontContentHeader = new XFont(CsReportFontName, 11, XFontStyleEx.Regular);
            var fontContentDescription = new XFont(CsReportFontName, 12, XFontStyleEx.Regular);
            XImage? logo = null;
            // xBrushIndexWhenWhite follows the same rule as in the mixture report: black by
            // default, white for the values -1 and 1, reset before each page-two block.
            XBrush xBrushIndexWhenWhite = XBrushes.Black;
            var logoPath = Path.Combine(AppContext.BaseDirectory, "wwwroot/Images/ChemSelectLogo.png");
            if (File.Exists(logoPath))
                logo = XImage.FromFile(logoPath);

            var stream = new MemoryStream();
            var document = new PdfDocument();
            document.Info.Title = "ChemSelect substainability profile for a substance";
            document.Info.Author = "Pelvito";
            document.Language = CultureInfo.CurrentCulture.ToString();
            document.ViewerPreferences.DisplayDocTitle = true;
            document.ViewerPreferences.Direction = PdfReadingDirection.LeftToRight;

            // The structure builder works the same way as in the mixture report: each Begin is
            // closed by an End in reverse order before the document is saved.
            var ua = UAManager.ForDocument(document);
            var sb = ua.StructureBuilder;

            // ------Seite1----------
            sb.BeginElement(PdfGroupingElementTag.Article);
            var page = document.AddPage();
            page.Size = PdfSharp.PageSize.A4;
            XGraphics gfx = XGraphics.FromPdfPage(page);

            // Header
            sb.BeginElement(PdfBlockLevelElementTag.H);
            // left title
            XRect rectLeft = new XRect(50, 26, 460, 15);
            gfx.DrawString(_locService.Localize("SD_Sidebar_Sustainability"),
                       font, XBrushes.Black,
                       rectLeft, XStringFormats.TopLeft);
            // right title
            gfx.DrawString("ChemSelect", font, XBrushes.Black,
                       rectLeft, XStringFormats.TopRight);
            sb.End(); // H

            // draw logo, no sb.SetAltText to avoid duplication
            sb.BeginElement(PdfIllustrationElementTag.Figure, "ChemSelect logo", new XRect(526, 14, 24, 24));
            if (logo != null)
                gfx.DrawImage(logo, 526, 14, 24, 24);
            sb.End(); // logo

            // Optional Artifact draw line,
            sb.BeginArtifact();
            gfx.DrawLine(new XPen(XColors.DarkGray, 2), 50, 40, 550, 40);
            sb.End(); // line

            // Stoffname

            sb.BeginElement(PdfBlockLevelElementTag.H1);
            // The substance name gets the same treatment as the mixture name: cut to 500 points at
            // 12 pt with "..." added when too wide.
            string displaySubstanceName = TruncateText(gfx, Substance.SubstanceName, fontContentDescription, 500);
            XRect rectSubstanceName = new XRect(50, 56, 500, 15);
            gfx.DrawString(displaySubstanceName, fontContentDescription, XBrushes.Black, rectSubstanceName, XStringFormats.TopLeft);
            sb.End(); // Stoffname


            // SV Liste
            sb.BeginElement(PdfBlockLevelElementTag.L); // L = List
            // Rows step by 18 before main criteria and 16 between sub-criteria, exactly as on the
            // mixture page, so both reports line up row for row.
            int startY = 88;

            AddListItem(sb, gfx, _locService.Localize("General_MK_Problemstofflisten"), Substance.Evaluation_PriorityLists ?? -1, false, 50, startY);
            startY += 18;
            AddListItem(sb, gfx, _locService.Localize("General_MK_PC"), Substance.Evaluation_PC ?? -1, false, 50, startY);

            startY += 18;
            AddListItem(sb, gfx, _locService.Localize("General_MK_HH"), Substance.Evaluation_HH ?? -1, false, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_HH_KMR"), Substance.Evaluation_HH_CMR ?? -1, true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_HH_Hormon"), Substance.Evaluation_HH_Endokrin ?? -1, true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_HH_Haut"), Substance.Evaluation_HH_Dermal ?? -1, true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_HH_Sonstige"), Substance.Evaluation_HH_OtherRisks ?? -1, true, 50, startY);

            startY += 18;
            AddListItem(sb, gfx, _locService.Localize("General_MK_Env"), Substance.Evaluation_Env ?? -1, false, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_Env_Aqua"), Substance.Evaluation_Env_AquaTox ?? -1, true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_Env_PBT"), Substance.Evaluation_Env_PBT_Fern ?? -1, true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_Env_PMT"), Substance.Evaluation_Env_PMT ?? -1, true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_Env_Hormon"), Substance.Evaluation_Env_Endokrin ?? -1, true, 50, startY);

            startY += 18;
            AddListItem(sb, gfx, _locService.Localize("General_MK_Expo_WorkingPlace"), Substance.Evaluation_Expo_Worker ?? -1, false, 50, startY);
            startY += 16;
            // For substances the exposure sub-rows are not stored as evaluations. Each percentage
            // property (null becomes -1) is converted by PercentageToResult into the value shown
            // in the coloured square.
            AddListItem(sb, gfx, _locService.Localize("General_SK_Expo_WorkingPlace_Dermal"),
                _subsEvaluation.PercentageToResult(Substance.Evaluation_Expo_Worker_Dermal_Percentage ?? -1), true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_Expo_WorkingPlace_Inhalation"),
                _subsEvaluation.PercentageToResult(Substance.Evaluation_Expo_Worker_Inhalation_Percentage ?? -1), true, 50, startY);

            startY += 18;
            AddListItem(sb, gfx, _locService.Localize("General_MK_Expo_Consumer"), Substance.Evaluation_Expo_Consumer ?? -1, false, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_Expo_Consumer_Dermal"),
                _subsEvaluation.PercentageToResult(Substance.Evaluation_Expo_Consumer_Dermal_Percentage ?? -1), true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_Expo_Consumer_Inhalation"),
                _subsEvaluation.PercentageToResult(Substance.Evaluation_Expo_Consumer_Inhalation_Percentage ?? -1), true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_Expo_Consumer_Oral"),
                _subsEvaluation.PercentageToResult(Substance.Evaluation_Expo_Consumer_Oral_Percentage ?? -1), true, 50, startY);

            startY += 18;
            AddListItem(sb, gfx, _locService.Localize("General_MK_Expo_Environment"), Substance.Evaluation_Expo_Environment ?? -1, false, 50, startY);
            startY += 16;
            // The environmental exposure sub-rows use the same percentage-to-result conversion for
            // water, air and soil.
            AddListItem(sb, gfx, _locService.Localize("General_SK_Expo_Environment_Wasser"), _subsEvaluation.PercentageToResult(Substance.Evaluation_Expo_Environment_Water_Percentage ?? -1), true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_Expo_Environment_Luft"), _subsEvaluation.PercentageToResult(Substance.Evaluation_Expo_Environment_Air_Percentage ?? -1), true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_Expo_Environment_Boden"), _subsEvaluation.PercentageToResult(Substance.Evaluation_Expo_Environment_Soil_Percentage ?? -1), true, 50, startY);

            startY += 18;
            AddListItem(sb, gfx, _locService.Localize("General_MK_Climate"), Substance.Evaluation_Climate ?? -1, false, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_Climate_Greenhouse"), Substance.Evaluation_Climate_Greenhouse ?? -1, true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_Climate_CO2"), Substance.Evaluation_Climate_CO2 ?? -1, true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_Climate_Ozone"), Substance.Evaluation_Climate_OzoneDepletion ?? -1, true, 50, startY);

            startY += 18;
            AddListItem(sb, gfx, _locService.Localize("General_MK_Resources"), Substance.Evaluation_Ress ?? -1, false, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_ResourcesEnergy"), Substance.Evaluation_Ress_Energy ?? -1, true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_ResourcesWater"), Substance.Evaluation_Ress_Water ?? -1, true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_ResourcesRawMaterial"), Substance.Evaluation_Ress_RawMaterial ?? -1, true, 50, startY);

            startY += 18;
            AddListItem(sb, gfx, _locService.Localize("General_MK_Circ"), Substance.Evaluation_Circ ?? -1, false, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_CircRecycling"), Substance.Evaluation_Circ_Recycling ?? -1, true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_CircContamination"), Substance.Evaluation_Circ_Contamination ?? -1, true, 50, startY);

            startY += 18;
            AddListItem(sb, gfx, _locService.Localize("General_MK_SupplyChain"), Substance.Evaluation_SupplyChain ?? -1, false, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_SupplyChainWorker"), Substance.Evaluation_SupplyChain_Worker ?? -1, true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_SupplyChainEnvironment"), Substance.Evaluation_SupplyChain_Environment ?? -1, true, 50, startY);
            startY += 16;
            AddListItem(sb, gfx, _locService.Localize("General_SK_SupplyChainSocial"), Substance.Evaluation_SupplyChain_Social ?? -1, true, 50, startY);

            // Closes the list and then the first page's article, matching their opening order in
            // reverse.
            sb.End(); // L List
            sb.End(); // Article

            //---------------------Seite2--------------------------------------
            sb.BeginElement(PdfGroupingElementTag.Article);
            var page2 = document.AddPage();
            page2.Size = PdfSharp.PageSize.A4;
            XGraphics gfx2 = XGraphics.FromPdfPage(page2);
            // Page two's header uses the SD_Profile_Header key here, where the mixture report uses
            // MD_Profile_ModalHeader.
            sb.BeginElement(PdfBlockLevelElementTag.H);
            // left title
            XRect rectLeftP2 = new XRect(50, 26, 460, 15);
            gfx2.DrawString(_locService.Localize("SD_Profile_Header"), font, XBrushes.Black,
                       rectLeftP2, XStringFormats.TopLeft);
            // right title
            gfx2.DrawString("ChemSelect", font, XBrushes.Black, rectLeftP2, XStringFormats.TopRight);

            sb.End(); // H

            // draw logo, no sb.SetAltText to avoid duplication
            sb.BeginElement(PdfIllustrationElementTag.Figure, "ChemSelect logo", new XRect(526, 14, 24, 24));
            if (logo != null)
                gfx2.DrawImage(logo, 526, 14, 24, 24);
            sb.End(); // logo

            // Optional Artifact draw line,
            sb.BeginArtifact();
            gfx2.DrawLine(new XPen(XColors.DarkGray, 2), 50, 40, 550, 40);
            sb.End(); // line

            // Stoffname

            sb.BeginElement(PdfBlockLevelElementTag.H1);
            string displaySubstanceNameP2 = TruncateText(gfx2, Substance.SubstanceName, fontContentDescription, 500);
            XRect rectSubstanceNameP2 = new XRect(50, 56, 500, 15);
            gfx2.DrawString(displaySubstanceNameP2, fontContentDescription, XBrushes.Black, rectSubstanceNameP2, XStringFormats.TopLeft);
            sb.End(); // Stoffname


            // startYP2 starts at 80 as in the mixture report, but the missing-exposure line shifts
            // the status blocks: worker at 190, consumer 253, environment 316, life-cycle heading
            // 394, life-cycle block 422.
            int startYP2 = 80;

            //**********Besorgnis
            //Überschrift
            sb.BeginElement(PdfBlockLevelElementTag.H2);
            gfx2.DrawString(_locService.Localize("SD_Profile_SubHeaderConcern"), fontHeader, XBrushes.DarkRed, 50, startYP2, XStringFormats.TopLeft);
            sb.End();
            startYP2 += 25;
            // Priority Lists
            sb.BeginElement(PdfBlockLevelElementTag.P);
            gfx2.DrawRectangle(GetBrush(Substance.Evaluation_PriorityLists ?? -1), 50, startYP2, 14, 14);

            // border
            var borderPen = new XPen(XColors.DarkGray, 1);
            gfx2.DrawRectangle(borderPen, XBrushes.Transparent, 50, startYP2, 14, 14);

            if (Substance.Evaluation_PriorityLists is -1 or 1)
            {
                xBrushIndexWhenWhite = XBrushes.White;
            }

            gfx2.DrawString((Substance.Evaluation_PriorityLists ?? -1).ToString(), fontContentHeader, xBrushIndexWhenWhite, 53, startYP2 + 11);
            // Alt text for the priority-list square comes from the substance evaluation service,
            // as in every other colour description in this class.
            sb.SetAltText(_subsEvaluation.EvaluationColorAsText(Substance.Evaluation_PriorityLists ?? -1));

            // Text Priority Lists
            gfx2.DrawString(_locService.Localize("SD_Profile_PriorityLists"), fontContentHeader, XBrushes.Black, 78, startYP2 + 10);
            sb.End(); //P

            startYP2 += 40;

            //*****Risiko für Gesundheit
            //Überschrift
            sb.BeginElement(PdfBlockLevelElementTag.H2);
            gfx2.DrawString(_locService.Localize("SD_Profile_SubHeaderRiskHints"), fontHeader, XBrushes.DarkRed, 50, startYP2, XStringFormats.TopLeft);
            sb.End();
            startYP2 += 30;

            // Missing Values...
            sb.BeginElement(PdfBlockLevelElementTag.P);
            // CheckMissingExpo returns the text drawn here as a single unwrapped line on the
            // baseline at y 175. The 15-point step after it places the worker square at 190.
            gfx2.DrawString(_subsEvaluation.CheckMissingExpo(Substance), fontContentHeader, XBrushes.Black, 50, startYP2);
            sb.End(); //P

            startYP2 += 15;
            // Status Worker
            xBrushIndexWhenWhite = XBrushes.Black;
            sb.BeginElement(PdfBlockLevelElementTag.H3);
            gfx2.DrawRectangle(GetBrush(RiskWorker), 50, startYP2, 14, 14);

            // border
            borderPen = new XPen(XColors.DarkGray, 1);
            gfx2.DrawRectangle(borderPen, XBrushes.Transparent, 50, startYP2, 14, 14);
            if (RiskWorker == -1 || RiskWorker == 1)
            {
                xBrushIndexWhenWhite = XBrushes.White;
            }
            gfx2.DrawString(RiskWorker.ToString(), fontContentHeader, xBrushIndexWhenWhite, 53, startYP2 + 11);
            sb.SetAltText(_subsEvaluation.EvaluationColorAsText(RiskWorker));

            // Text Priority Worker
            gfx2.DrawString(_locService.Localize("SD_Profile_Worker"), fontContentHeader, XBrushes.Black, 78, startYP2 + 10);
            sb.End(); //H3

            // The worker explanation is wrapped in a 520 by 40 box 18 points below the square, as
            // in the mixture report.
            sb.BeginElement(PdfBlockLevelElementTag.P); // P = Paragraph for clustering other elements
            startYP2 += 18;
            XTextFormatter tf = new XTextFormatter(gfx2);
            XRect rect = new XRect(50, startYP2, 520, 40);
            tf.Alignment = XParagraphAlignment.Left;
            tf.DrawString(_locService.Localize(TextbausteinArbeitnehmer),
                fontContent, XBrushes.Black, rect, XStringFormats.TopLeft);
            sb.End(); //P
            startYP2 += 45;

            // Text Consumer
            // Status Consumer
            xBrushIndexWhenWhite = XBrushes.Black;
            sb.BeginElement(PdfBlockLevelElementTag.H3);
            gfx2.DrawRectangle(GetBrush(RiskConsumer), 50, startYP2, 14, 14);

            // border
            borderPen = new XPen(XColors.DarkGray, 1);
            gfx2.DrawRectangle(borderPen, XBrushes.Transparent, 50, startYP2, 14, 14);
            if (RiskConsumer == -1 || RiskConsumer == 1)
            {
                xBrushIndexWhenWhite = XBrushes.White;
            }
            gfx2.DrawString(RiskConsumer.ToString(), fontContentHeader, xBrushIndexWhenWhite, 53, startYP2 + 11);
            sb.SetAltText(_subsEvaluation.EvaluationColorAsText(RiskConsumer));

            // Text Priority Consumer
            gfx2.DrawString(_locService.Localize("SD_Profile_Consumer"), fontContentHeader, XBrushes.Black, 78, startYP2 + 10);
            sb.End(); //H3

            sb.BeginElement(PdfBlockLevelElementTag.P);
            startYP2 += 18;
            XTextFormatter tf2 = new XTextFormatter(gfx2);
            XRect rect2 = new XRect(50, startYP2, 520, 40);
            tf2.Alignment = XParagraphAlignment.Left;
            // The consumer text key comes from the "Consumer" evaluation and is localized when
            // drawn.
            tf2.DrawString(_locService.Localize(TextbausteinVerbraucher),
                fontContent, XBrushes.Black, rect2, XStringFormats.TopLeft);
            sb.End(); //P
            startYP2 += 45;

            // Text Umwelt
            // Status Umwelt
            xBrushIndexWhenWhite = XBrushes.Black;
            sb.BeginElement(PdfBlockLevelElementTag.H3);
            gfx2.DrawRectangle(GetBrush(RiskEnvironment), 50, startYP2, 14, 14);

            // border
            borderPen = new XPen(XColors.DarkGray, 1);
            gfx2.DrawRectangle(borderPen, XBrushes.Transparent, 50, startYP2, 14, 14);
            if (RiskEnvironment == -1 || RiskEnvironment == 1)
            {
                xBrushIndexWhenWhite = XBrushes.White;
            }
            gfx2.DrawString(RiskEnvironment.ToString(), fontContentHeader, xBrushIndexWhenWhite, 53, startYP2 + 11);
            sb.SetAltText(_subsEvaluation.EvaluationColorAsText(RiskEnvironment));

            // Text Priority Umwelt
            gfx2.DrawString(_locService.Localize("SD_Profile_Environment"), fontContentHeader, XBrushes.Black, 78, startYP2 + 10);
            sb.End(); //H3

            sb.BeginElement(PdfBlockLevelElementTag.P);
            startYP2 += 18;
            XTextFormatter tf3 = new XTextFormatter(gfx2);
            XRect rect3 = new XRect(50, startYP2, 520, 40);
            tf3.Alignment = XParagraphAlignment.Left;
            // The environment text key comes from the "Environment" evaluation. The 60-point step
            // that follows leaves room before the life-cycle heading.
            tf3.DrawString(_locService.Localize(TextbausteinUmwelt),
                fontContent, XBrushes.Black, rect3, XStringFormats.TopLeft);
            sb.End(); //P
            startYP2 += 60;

            //**********Risiken über den Lebenszyklus
            //Überschrift
            sb.BeginElement(PdfBlockLevelElementTag.H2);
            gfx2.DrawString(_locService.Localize("SD_Profile_SubHeaderLifeCycle"), fontHeader, XBrushes.DarkRed, 50, startYP2, XStringFormats.TopLeft);
            sb.End();
            startYP2 += 28;

            // Status Impact
            xBrushIndexWhenWhite = XBrushes.Black;
            // Here the life-cycle square and its wrapped label are grouped in a P element and no
            // SetAltText call follows.
            sb.BeginElement(PdfBlockLevelElementTag.P);
            gfx2.DrawRectangle(GetBrush(RiskImpactLifeCycle), 50, startYP2, 14, 14);
            // border
            borderPen = new XPen(XColors.DarkGray, 1);
            gfx2.DrawRectangle(borderPen, XBrushes.Transparent, 50, startYP2, 14, 14);
            if (RiskImpactLifeCycle == -1 || RiskImpactLifeCycle == 1)
            {
                xBrushIndexWhenWhite = XBrushes.White;
            }
            gfx2.DrawString(RiskImpactLifeCycle.ToString(), fontContentHeader, xBrushIndexWhenWhite, 53, startYP2 + 11);

            // Text Impact
            XTextFormatter tf4 = new XTextFormatter(gfx2);
            XRect rect5 = new XRect(78, startYP2, 400, 40);
            tf4.Alignment = XParagraphAlignment.Left;
            tf4.DrawString(_locService.Localize("SD_Profile_LifeCycleDetails"), fontContentHeader, XBrushes.Black, rect5, XStringFormats.TopLeft);
            sb.End(); //P

            // Compares against the MixtureEvaluation colour enum, as the mixture report does.
            if (Substance.Evaluation_PC == (int)MixtureEvaluation.EvaluationColor.Red)
            {
                // Text PC warning
                startYP2 += 30;
                // The PC warning paragraph is prefixed with "!! " and wrapped in a 400 by 40 box
                // 30 points below the life-cycle block.
                sb.BeginElement(PdfBlockLevelElementTag.P);
                XTextFormatter tf5 = new XTextFormatter(gfx2);
                XRect rect6 = new XRect(50, startYP2, 400, 40);
                tf5.Alignment = XParagraphAlignment.Left;
                tf5.DrawString("!! " + _locService.Localize("SD_Profile_InfoPC_ForReport"),
                    fontContent, XBrushes.Black, rect6, XStringFormats.TopLeft);
                sb.End(); // P
            }
            sb.End(); // Article

            // The stream is left open and rewound so the caller gets the whole PDF from offset 0.
            document.Save(stream, false);
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// Draws one row of the page-one criteria list as an Lbl holding an LBody with two spans:
        /// the coloured square with its value, and the label. positionY is the row's top. The label
        /// always starts at positionX + 40, so sub-row labels line up with main-row labels even
        /// though their squares are indented.
        /// </summary>
        private void AddListItem(StructureBuilder sb, XGraphics gfx, string text, int substanceValue, bool IsSubItem, int positionX, int positionY)
        {
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);

            string fontFamily = CsReportFontName;

            // Main rows use a 16-point square at positionX and an 11-point label. Sub-rows move
            // the square 18 points right, shrink it to 14 points and use a 10-point label.
            int sizeSquare = 16;
            int positionSquareX = positionX;
            int fontSizeResult = 11;
            if (IsSubItem)
            {
                positionSquareX = positionX + 18;
                fontSizeResult = 10;
                sizeSquare = 14;
            }

            // The LBody is nested inside the Lbl opened at the start, and both are closed at the
            // end of the method.
            sb.BeginElement(PdfBlockLevelElementTag.LBody);

            // Farbiges Quadrat
            // little adjustment for subitems
            gfx.DrawRectangle(GetBrush(substanceValue), positionSquareX, positionY - 1, sizeSquare, sizeSquare);

            // The square is drawn one point above positionY. The border is stroked over the fill
            // on the same rectangle so the outline shows on every fill colour.
            var borderPen = new XPen(XColors.DarkGray, 1);
            gfx.DrawRectangle(borderPen, XBrushes.Transparent, positionSquareX, positionY - 1, sizeSquare, sizeSquare);

            // Berechne die Mitte des Quadrats
            var parameterFont = new XFont(fontFamily, 12, XFontStyleEx.Regular);
            // The value digits use a 12-point font for both main and sub rows; only the square and
            // the label change size.
            string sValue = substanceValue.ToString();
            var sizeOfSValue = gfx.MeasureString(sValue, parameterFont);
            // This centres the text horizontally in the square. Example: for a 16-point square at
            // x 50 and a measured width of 6, centerX = 50 + (16 - 6) / 2 = 55.
            double centerX = positionSquareX + (sizeSquare - sizeOfSValue.Width) / 2;
            // This gives the baseline for the point overload used below. Example: with positionY
            // 88, a 16-point square and a measured height of 14, centerY = 88 - 3 + 1 + 14 - 2 =
            // 98, so the digit sits inside the square drawn from 87 to 103.
            double centerY = positionY - 3 + (sizeSquare - sizeOfSValue.Height) / 2 + sizeOfSValue.Height - 2; // - 2 fits best
            // Text Schriftfarbe
            XBrush textBrush = XBrushes.Black;
            // The digit is white only for the White and Green members of
            // MixtureEvaluation.EvaluationColor; every other value, including ones with no
            // matching colour, is drawn black.
            if (substanceValue == (int)MixtureEvaluation.EvaluationColor.White || substanceValue == (int)MixtureEvaluation.EvaluationColor.Green)
            {
                textBrush = XBrushes.White;
            }
            // The digit span carries the colour description as alt text, so assistive technology
            // reads the meaning of the colour and not just the number.
            sb.BeginElement(PdfInlineLevelElementTag.Span);
            gfx.DrawString(sValue, parameterFont, textBrush, new XPoint(centerX, centerY));
            sb.SetAltText(_subsEvaluation.EvaluationColorAsText(substanceValue));
            sb.End(); //span

            // Text (contained in a span object)
            sb.BeginElement(PdfInlineLevelElementTag.Span);
            // A new XFont is created per call with the size chosen above. The label's baseline is
            // 10 points below the row top, at x positionX + 40.
            gfx.DrawString(text, new XFont(fontFamily, fontSizeResult, XFontStyleEx.Regular),
                              XBrushes.Black, positionX + 40, positionY + 10);
            sb.End(); //span

            sb.End(); //LBody
            // LBody is closed before Lbl, the reverse of their opening order.
            sb.End(); //Lbl
        }

        /// <summary>
        /// Fills the substance view model with one awaited RunAllCalculations call, then asks the
        /// substance service for the worker, consumer and environment status and text key with the
        /// keys "Worker", "Consumer" and "Environment". The life-cycle status is read last.
        /// </summary>
        private async Task InitializeZusammenfassung(SubstanceViewModel substance)
        {
            await _subsEvaluation.RunAllCalculations(substance);

            (int RiskWorker, string RiskWorkerText) worker = _subsEvaluation.EvaluationManagerReport(substance, "Worker");
            RiskWorker = worker.RiskWorker;
            TextbausteinArbeitnehmer = worker.RiskWorkerText;

            (int RiskConsumer, string RiskConsumerText) consumer = _subsEvaluation.EvaluationManagerReport(substance, "Consumer");
            RiskConsumer = consumer.RiskConsumer;
            TextbausteinVerbraucher = consumer.RiskConsumerText;

            (int RiskEnvironment, string RiskEnvironmentText) environment = _subsEvaluation.EvaluationManagerReport(substance, "Environment");
            RiskEnvironment = environment.RiskEnvironment;
            TextbausteinUmwelt = environment.RiskEnvironmentText;

            RiskImpactLifeCycle = _subsEvaluation.EvaluationManagerReportLifeCycle(substance);
        }

        /// <summary>
        /// One-page comparison table for several mixtures. It performs no evaluation itself: every
        /// Evaluation_* and Ranking_* value must already be set on the view models. Each row is an
        /// Lbl holding a row header and one LBody per mixture, and columns are placed by list
        /// index, so the list order is the column order.
        /// </summary>
        public MemoryStream GeneratePdfMixtureComparison(List<MixtureViewModel> Mixtures)
        {
            var stream = new MemoryStream();

            // Both widths depend only on the number of mixtures: five columns get a narrower
            // header (90) and a wider total (460); other counts use 120 and 420. With three
            // mixtures each column is 140 points.
            int columnWidth = GetColumnWidths(Mixtures.Count);
            int columnWidthHeader = GetColumnWidthHeader(Mixtures.Count);

            //Create an empty PDF document
            var document = new PdfDocument();
            document.Info.Title = "ChemSelect comparison of sustainability for mixtures";
            document.Info.Author = "Pelvito";
            document.Language = CultureInfo.CurrentCulture.ToString();
            document.ViewerPreferences.DisplayDocTitle = true;
            document.ViewerPreferences.Direction = PdfReadingDirection.LeftToRight;

            var ua = UAManager.ForDocument(document);
            var sb = ua.StructureBuilder;

            // The table uses smaller fonts than the profile reports: 9 pt for sub-row labels and 8
            // pt for the column names. fontHeader is created but not used in this method.
            var fontContent = new XFont(CsReportFontName, 9, XFontStyleEx.Regular);
            var fontContentHeader = new XFont(CsReportFontName, 8, XFontStyleEx.Regular);
            var font = new XFont(CsReportFontName, 10, XFontStyleEx.Bold);
            var fontHeader = new XFont(CsReportFontName, 12, XFontStyleEx.Bold);

            XImage? logo = null;
            var logoPath = Path.Combine(AppContext.BaseDirectory, "wwwroot/Images/ChemSelectLogo.png");
            if (File.Exists(logoPath))
                logo = XImage.FromFile(logoPath);

            sb.BeginElement(PdfGroupingElementTag.Article);
            var page = document.AddPage();
            page.Size = PdfSharp.PageSize.A4;

            XGraphics gfx = XGraphics.FromPdfPage(page);

            // Header
            sb.BeginElement(PdfBlockLevelElementTag.H);
            // left title
            XRect rectLeft = new XRect(50, 26, 460, 15);
            gfx.DrawString(_locService.Localize("MD_Comparison_Header"),
                       font, XBrushes.Black,
                       rectLeft, XStringFormats.TopLeft);
            // right title
            gfx.DrawString("ChemSelect", font, XBrushes.Black,
                       rectLeft, XStringFormats.TopRight);
            sb.End(); // H

            // draw logo, no sb.SetAltText to avoid duplication
            sb.BeginElement(PdfIllustrationElementTag.Figure, "ChemSelect logo", new XRect(526, 14, 24, 24));
            if (logo != null)
                gfx.DrawImage(logo, 526, 14, 24, 24);
            sb.End(); // logo

            // Optional Artifact draw line,
            sb.BeginArtifact();
            // The rule here runs to x 560, 10 points further right than in the profile reports,
            // matching the wider table area.
            gfx.DrawLine(new XPen(XColors.DarkGray, 2), 50, 40, 560, 40);
            sb.End(); // line

            // Substanznamen
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                // Each column name becomes its own H1. SmartLineBreaks cuts it to lines of at most
                // 20 characters, and XTextFormatter draws them inside a box one column wide and 50
                // points tall between y 44 and the first row.
                sb.BeginElement(PdfBlockLevelElementTag.H1);
                XTextFormatter tfn = new XTextFormatter(gfx);
                // Example with three mixtures: header 120 and column 140, so the third name (i =
                // 2) starts at 50 + 120 + 280 = 450.
                XRect rectn = new XRect(50 + columnWidthHeader + columnWidth * i, 44, columnWidth, 50);
                tfn.Alignment = XParagraphAlignment.Left;
                tfn.DrawString(SmartLineBreaks(Mixtures[i].MixtureName, 20),
                    fontContentHeader, XBrushes.Black, rectn, XStringFormats.TopLeft);
                sb.End();
            }


            sb.BeginElement(PdfBlockLevelElementTag.L); // L = List
            // startY is the reference line of a row: squares are drawn from startY - 12 and the
            // grey header band from startY - 14, so the first row occupies roughly 81 to 105.
            int startY = 95; // Start 95
            // startX is the left edge of the first value column, just after the row-header column.
            // With a 120-point header it is 170.
            int startX = columnWidthHeader + 50;

            // Priority Lists
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            // Main criteria rows call WriteRowHeader with a grey background, which draws a
            // full-width band behind the header and all value squares of that row.
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_MK_Short_Problemstofflisten"), true);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                // Every cell receives the evaluation (null becomes -1) and the rank. A rank of 0
                // draws no rank text, so unranked mixtures show only the square.
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_PriorityLists ?? -1, Mixtures[i].Ranking_PriorityLists, false, i, startX, startY);
            }
            sb.End(); // Lbl

            // PC Gefahr
            startY += 26;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_MK_Short_PC"), true);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_PC ?? -1, Mixtures[i].Ranking_PC, false, i, startX, startY);
            }
            sb.End(); // Lbl

            // Human Health Gefahr
            startY += 26;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_MK_Short_HH"), true);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_HH ?? -1, Mixtures[i].Ranking_Humantox, false, i, startX, startY);
            }
            sb.End(); // Lbl

            // KMR
            startY += 26;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            // Some sub-rows draw their label with a plain DrawString at x 50 and a baseline one
            // point above startY. Such a label is one unwrapped line with no band, unlike rows
            // that go through WriteRowHeader.
            gfx.DrawString(_locService.Localize("General_SK_Short_HH_KMR"), fontContent, XBrushes.Black, 50, startY - 1);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_HH_CMR ?? -1, Mixtures[i].Ranking_HH_CMR, true, i, startX, startY);
            }
            sb.End(); // Lbl
                      // Endocrin
            startY += 16;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            gfx.DrawString(_locService.Localize("General_SK_Short_HH_Hormon"), fontContent, XBrushes.Black, 50, startY - 1);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_HH_Endokrin ?? -1, Mixtures[i].Ranking_HH_Endokrin, true, i, startX, startY);
            }
            sb.End(); // Lbl
                      // Dermal
            startY += 16;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            // This sub-row uses WriteRowHeader without the grey band, so its label wraps inside
            // the header column width instead of running across the cells.
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_HH_Haut"), false);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_HH_Dermal ?? -1, Mixtures[i].Ranking_HH_Dermal, true, i, startX, startY);
            }
            sb.End(); // Lbl
                      // Other
            startY += 16;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_HH_Sonstige"), false);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_HH_OtherRisks ?? -1, Mixtures[i].Ranking_HH_OtherRisks, true, i, startX, startY);
            }

            sb.End(); // Lbl

            //CSS
            startY += 26;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            // The environment main row steps 26 points down from the previous sub-row and gets the
            // grey band. Its sub-rows are then spaced 22, 22, 22 and 16 points apart.
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_MK_Short_Env"), true);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_Env ?? -1, Mixtures[i].Ranking_EnvironmentalTox, false, i, startX, startY);
            }
            sb.End(); // Lbl
                      // Aquatox
            startY += 22;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_Env_Aqua"), false);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_Env_AquaTox ?? -1, Mixtures[i].Ranking_Env_Aquatox, true, i, startX, startY);
            }
            sb.End(); // Lbl
                      // PBT
            startY += 22;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_Env_PBT"), false);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_Env_PBT_Fern ?? -1, Mixtures[i].Ranking_Env_PBT_Fern, true, i, startX, startY);
            }
            sb.End(); // Lbl
            // PMT
            startY += 22;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            gfx.DrawString(_locService.Localize("General_SK_Short_Env_PMT"), fontContent, XBrushes.Black, 50, startY - 1);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_Env_PMT ?? -1, Mixtures[i].Ranking_Env_PMT, true, i, startX, startY);
            }
            sb.End(); // Lbl
                      // Endocrin
            startY += 16;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            gfx.DrawString(_locService.Localize("General_SK_Short_Env_Hormon"), fontContent, XBrushes.Black, 50, startY - 1);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_Env_Endokrin ?? -1, Mixtures[i].Ranking_Env_Endokrin, true, i, startX, startY);
            }
            sb.End(); // Lbl


            //Expo
            startY += 22;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            // Exposure groups alternate step sizes: 22 points to the first sub-row, then 15
            // between further sub-rows, keeping all three exposure groups inside the page height.
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_MK_Short_Expo_WorkingPlace"), true);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_Expo_Worker ?? -1, Mixtures[i].Ranking_Expo_Worker, false, i, startX, startY);
            }
            sb.End(); // Lbl
                      // Dermal
            startY += 22;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            gfx.DrawString(_locService.Localize("General_SK_Short_Expo_WorkingPlace_Dermal"), fontContent, XBrushes.Black, 50, startY - 1);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_Expo_Worker_Dermal ?? -1, Mixtures[i].Ranking_Expo_Worker_Dermal, true, i, startX, startY);
            }
            sb.End(); // Lbl
                      // Inhalativ
            startY += 15;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            gfx.DrawString(_locService.Localize("General_SK_Short_Expo_WorkingPlace_Inhalation"), fontContent, XBrushes.Black, 50, startY - 1);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_Expo_Worker_Inhalation ?? -1, Mixtures[i].Ranking_Expo_Worker_Inhalation, true, i, startX, startY);
            }

            sb.End(); // Lbl

            //Verbraucher
            startY += 22;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_MK_Short_Expo_Consumer"), true);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_Expo_Consumer ?? -1, Mixtures[i].Ranking_Expo_Consumer, false, i, startX, startY);
            }
            sb.End(); // Lbl
                      // Dermal
            startY += 22;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_Expo_Consumer_Dermal"), false);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_Expo_Consumer_Dermal ?? -1, Mixtures[i].Ranking_Expo_Consumer_Dermal, true, i, startX, startY);
            }
            sb.End(); // Lbl
                      // Inhalativ
            startY += 15;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            gfx.DrawString(_locService.Localize("General_SK_Short_Expo_Consumer_Inhalation"), fontContent, XBrushes.Black, 50, startY - 1);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_Expo_Consumer_Inhalation ?? -1, Mixtures[i].Ranking_Expo_Consumer_Inhalation, true, i, startX, startY);
            }
            sb.End(); // Lbl
                      // Oral
            startY += 15;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            gfx.DrawString(_locService.Localize("General_SK_Short_Expo_Consumer_Oral"), fontContent, XBrushes.Black, 50, startY - 1);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_Expo_Consumer_Oral ?? -1, Mixtures[i].Ranking_Expo_Consumer_Oral, true, i, startX, startY);
            }
            sb.End(); // Lbl

            //Umwelt
            startY += 22;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_MK_Short_Expo_Environment"), true);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_Expo_Environment ?? -1, Mixtures[i].Ranking_Expo_Environment, false, i, startX, startY);
            }
            sb.End(); // Lbl
                      // Wasser
            startY += 22;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            gfx.DrawString(_locService.Localize("General_SK_Short_Expo_Environment_Wasser"), fontContent, XBrushes.Black, 50, startY - 1);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_Expo_Environment_Water ?? -1, Mixtures[i].Ranking_Expo_Environment_Water, true, i, startX, startY);
            }
            sb.End(); // Lbl
                      // Luft
            startY += 15;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            gfx.DrawString(_locService.Localize("General_SK_Short_Expo_Environment_Luft"), fontContent, XBrushes.Black, 50, startY - 1);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_Expo_Environment_Air ?? -1, Mixtures[i].Ranking_Expo_Environment_Air, true, i, startX, startY);
            }
            sb.End(); // Lbl
                      // Boden
            startY += 15;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            gfx.DrawString(_locService.Localize("General_SK_Short_Expo_Environment_Boden"), fontContent, XBrushes.Black, 50, startY - 1);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_Expo_Environment_Soil ?? -1, Mixtures[i].Ranking_Expo_Environment_Soil, true, i, startX, startY);
            }
            sb.End(); // Lbl

            // Klima
            startY += 26;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            // The climate main row follows a 26-point step. Its sub-rows come at 22, 22 and 15
            // points.
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_MK_Short_Climate"), true);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_Climate ?? -1, Mixtures[i].Ranking_Climate, false, i, startX, startY);
            }
            sb.End(); // Lbl
                      // Greenhouse
            startY += 22;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_Climate_Greenhouse"), false);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_Climate_Greenhouse ?? -1, Mixtures[i].Ranking_Climate_Greenhouse, true, i, startX, startY);
            }
            sb.End(); // Lbl 
                      // CO2
            startY += 22;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_Climate_CO2"), false);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_Climate_CO2 ?? -1, Mixtures[i].Ranking_Climate_CO2, true, i, startX, startY);
            }
            sb.End(); // Lbl
                      // Ozone
            startY += 15;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_Climate_Ozone"), false);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_Climate_OzoneDepletion ?? -1, Mixtures[i].Ranking_Climate_OzoneDepletion, true, i, startX, startY);
            }
            sb.End(); // Lbl

            //Ressourcen
            startY += 26;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            // Resource, circularity and supply-chain groups use the same pattern of grey main rows
            // followed by unbanded sub-rows, with steps of 22 or 26 before main rows and 15 to 22
            // between sub-rows.
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_MK_Short_Resources"), true);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_Ress ?? -1, Mixtures[i].Ranking_Resources, false, i, startX, startY);
            }
            sb.End(); // Lbl
                      // Energy
            startY += 22;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            gfx.DrawString(_locService.Localize("General_SK_Short_ResourcesEnergy"), fontContent, XBrushes.Black, 50, startY - 1);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_Ress_Energy ?? -1, Mixtures[i].Ranking_Resources_Energy, true, i, startX, startY);
            }
            sb.End(); // Lbl
                      // Water
            startY += 15;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_ResourcesWater"), false);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_Ress_Water ?? -1, Mixtures[i].Ranking_Resources_Water, true, i, startX, startY);
            }
            sb.End(); // Lbl
                      // Raw
            startY += 15;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_ResourcesRawMaterial"), false);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_Ress_RawMaterial ?? -1, Mixtures[i].Ranking_Resources_RawMaterial, true, i, startX, startY);
            }
            sb.End(); // Lbl

            // Circular
            startY += 22;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_MK_Short_Circ"), true);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_Circ ?? -1, Mixtures[i].Ranking_Circ, false, i, startX, startY);
            }
            sb.End(); // Lbl
                      // Circular - Recycling
            startY += 22;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_CircRecycling"), false);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_Circ_Recycling ?? -1, Mixtures[i].Ranking_Circ_Recycling, true, i, startX, startY);
            }
            sb.End(); // Lbl
                      // Circular - Contaminant
            startY += 15;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_CircContamination"), false);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_Circ_Contamination ?? -1, Mixtures[i].Ranking_Circ_Contamination, true, i, startX, startY);
            }

            sb.End(); // Lbl

            // Supply chain
            startY += 15;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            // The supply-chain main row follows the contamination row after only 15 points and is
            // drawn with the grey band like the other main rows.
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_MK_Short_SupplyChain"), true);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_SupplyChain ?? -1, Mixtures[i].Ranking_SupplyChain, true, i, startX, startY);
            }
            sb.End(); // Lbl

            // Workers
            startY += 22;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_SupplyChainWorker"), false);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_SupplyChain_Worker ?? -1, Mixtures[i].Ranking_SupplyChain_Worker, true, i, startX, startY);
            }
            sb.End(); // Lbl
                      // Environment
            startY += 15;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_SupplyChainEnvironment"), false);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_SupplyChain_Environment ?? -1, Mixtures[i].Ranking_SupplyChain_Environment, true, i, startX, startY);
            }
            sb.End(); // Lbl
                      // Social
            startY += 15;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_SupplyChainSocial"), false);
            for (var i = 0; i < Mixtures.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Mixtures[i].Evaluation_SupplyChain_Social ?? -1, Mixtures[i].Ranking_SupplyChain_Social, true, i, startX, startY);
            }
            sb.End(); // Lbl

            sb.End(); // L List
            // The stream is left open and rewound; the caller receives the complete comparison PDF
            // from offset 0.
            document.Save(stream, false);
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// One-page comparison table for several substances, built like the mixture table but with
        /// several differences: the substance ranking property names, wider vertical steps (18 to
        /// 30 points), only the three main exposure rows with no exposure sub-rows, and every label
        /// drawn through WriteRowHeader.
        /// </summary>
        public MemoryStream GeneratePdfSubstanceComparison(List<SubstanceViewModel> Substances)
        {
            var stream = new MemoryStream();

            // Column widths use the same rules as the mixture table. Example with four substances:
            // 420 / 4 = 105 per column, with a 120-point header column.
            int columnWidth = GetColumnWidths(Substances.Count);
            int columnWidthHeader = GetColumnWidthHeader(Substances.Count);

            //Create an empty PDF document
            var document = new PdfDocument();
            document.Info.Title = "ChemSelect comparison of sustainability for substances";
            document.Info.Author = "Pelvito";
            document.Language = CultureInfo.CurrentCulture.ToString();
            document.ViewerPreferences.DisplayDocTitle = true;
            document.ViewerPreferences.Direction = PdfReadingDirection.LeftToRight;

            var ua = UAManager.ForDocument(document);
            var sb = ua.StructureBuilder;

            var fontContent = new XFont(CsReportFontName, 9, XFontStyleEx.Regular);
            var fontContentHeader = new XFont(CsReportFontName, 8, XFontStyleEx.Regular);
            var font = new XFont(CsReportFontName, 10, XFontStyleEx.Bold);
            var fontHeader = new XFont(CsReportFontName, 12, XFontStyleEx.Bold);

            XImage? logo = null;
            var logoPath = Path.Combine(AppContext.BaseDirectory, "wwwroot/Images/ChemSelectLogo.png");
            if (File.Exists(logoPath))
                logo = XImage.FromFile(logoPath);

            sb.BeginElement(PdfGroupingElementTag.Article);
            var page = document.AddPage();
            page.Size = PdfSharp.PageSize.A4;

            XGraphics gfx = XGraphics.FromPdfPage(page);

            // Header
            sb.BeginElement(PdfBlockLevelElementTag.H);
            // left title
            XRect rectLeft = new XRect(50, 26, 460, 15);
            gfx.DrawString(_locService.Localize("SD_Comparison_Header"),
                       font, XBrushes.Black,
                       rectLeft, XStringFormats.TopLeft);
            // right title
            gfx.DrawString("ChemSelect", font, XBrushes.Black,
                       rectLeft, XStringFormats.TopRight);
            sb.End(); // H

            // draw logo, no sb.SetAltText to avoid duplication
            sb.BeginElement(PdfIllustrationElementTag.Figure, "ChemSelect logo", new XRect(526, 14, 24, 24));
            if (logo != null)
                gfx.DrawImage(logo, 526, 14, 24, 24);
            sb.End(); // logo

            // Optional Artifact draw line,
            sb.BeginArtifact();
            gfx.DrawLine(new XPen(XColors.DarkGray, 2), 50, 40, 560, 40);
            sb.End(); // line

            // Substanznamen
            for (var i = 0; i < Substances.Count; i++)  // Anzahl der Stoffe
            {
                sb.BeginElement(PdfBlockLevelElementTag.H1);
                XTextFormatter tfn = new XTextFormatter(gfx);
                // Column names are placed exactly as in the mixture table: the header column width
                // plus one column width per earlier substance, starting at x 50.
                XRect rectn = new XRect(50 + columnWidthHeader + columnWidth * i, 44, columnWidth, 50);
                tfn.Alignment = XParagraphAlignment.Left;
                tfn.DrawString(SmartLineBreaks(Substances[i].SubstanceName, 20),
                    fontContentHeader, XBrushes.Black, rectn, XStringFormats.TopLeft);
                sb.End();
            }


            sb.BeginElement(PdfBlockLevelElementTag.L); // L = List
            // The first row's reference line is y 95, leaving the 50-point name boxes starting at
            // y 44 just above it.
            int startY = 95; // Start 95
            int startX = columnWidthHeader + 50;

            // Priority Lists
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_MK_Short_Problemstofflisten"), true);
            for (var i = 0; i < Substances.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Substances[i].Evaluation_PriorityLists ?? -1, Substances[i].Ranking_PriorityLists, false, i, startX, startY);
            }
            sb.End(); // Lbl

            // PC Gefahr
            startY += 26;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_MK_Short_PC"), true);
            for (var i = 0; i < Substances.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Substances[i].Evaluation_PC ?? -1, Substances[i].Ranking_PC, false, i, startX, startY);
            }
            sb.End(); // Lbl

            // Human Health Gefahr
            startY += 30;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_MK_Short_HH"), true);
            for (var i = 0; i < Substances.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Substances[i].Evaluation_HH ?? -1, Substances[i].Ranking_HH, false, i, startX, startY);
            }
            sb.End(); // Lbl
            // KMR
            startY += 26;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_HH_KMR"), false);
            for (var i = 0; i < Substances.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Substances[i].Evaluation_HH_CMR ?? -1, Substances[i].Ranking_HH_CMR, true, i, startX, startY);
            }
            sb.End(); // Lbl
            // Dermal
            startY += 18;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_HH_Haut"), false);
            for (var i = 0; i < Substances.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Substances[i].Evaluation_HH_Dermal ?? -1, Substances[i].Ranking_HH_Dermal, true, i, startX, startY);
            }
            sb.End(); // Lbl
                      // Endocrin
            startY += 18;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_HH_Hormon"), false);
            for (var i = 0; i < Substances.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Substances[i].Evaluation_HH_Endokrin ?? -1, Substances[i].Ranking_HH_Endokrin, true, i, startX, startY);
            }
            sb.End(); // Lbl
            // Other
            startY += 18;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_HH_Sonstige"), false);
            for (var i = 0; i < Substances.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Substances[i].Evaluation_HH_OtherRisks ?? -1, Substances[i].Ranking_HH_OtherRisks, true, i, startX, startY);
            }
            sb.End(); // Lbl

            //CSS
            startY += 30;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_MK_Short_Env"), true);
            for (var i = 0; i < Substances.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Substances[i].Evaluation_Env ?? -1, Substances[i].Ranking_Env, false, i, startX, startY);
            }
            sb.End(); // Lbl
            // Aquatox
            startY += 26;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_Env_Aqua"), false);
            for (var i = 0; i < Substances.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Substances[i].Evaluation_Env_AquaTox ?? -1, Substances[i].Ranking_Env_Aquatox, true, i, startX, startY);
            }
            sb.End(); // Lbl
            // PBT
            startY += 22;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_Env_PBT"), false);
            for (var i = 0; i < Substances.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Substances[i].Evaluation_Env_PBT_Fern ?? -1, Substances[i].Ranking_Env_PBT_Fern, true, i, startX, startY);
            }
            sb.End(); // Lbl
            // PMT
            startY += 18;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_Env_PMT"), false);
            for (var i = 0; i < Substances.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Substances[i].Evaluation_Env_PMT ?? -1, Substances[i].Ranking_Env_PMT, true, i, startX, startY);
            }
            sb.End(); // Lbl
            // Endocrin
            startY += 18;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_Env_Hormon"), false);
            for (var i = 0; i < Substances.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Substances[i].Evaluation_Env_Endokrin ?? -1, Substances[i].Ranking_Env_Endokrin, true, i, startX, startY);
            }
            sb.End(); // Lbl


            //Expo
            startY += 22;
            // Only the three main exposure rows are shown, each 26 points apart. The substance
            // model's exposure sub-values are not part of this table.
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_MK_Short_Expo_WorkingPlace"), true);
            for (var i = 0; i < Substances.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Substances[i].Evaluation_Expo_Worker ?? -1, Substances[i].Ranking_Expo_Worker, false, i, startX, startY);
            }
            sb.End(); // Lbl

            //Verbraucher
            startY += 26;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_MK_Short_Expo_Consumer"), true);
            for (var i = 0; i < Substances.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Substances[i].Evaluation_Expo_Consumer ?? -1, Substances[i].Ranking_Expo_Consumer, false, i, startX, startY);
            }
            sb.End(); // Lbl

            //Umwelt
            startY += 26;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_MK_Short_Expo_Environment"), true);
            for (var i = 0; i < Substances.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Substances[i].Evaluation_Expo_Environment ?? -1, Substances[i].Ranking_Expo_Environment, false, i, startX, startY);
            }
            sb.End(); // Lbl

            // Klima
            startY += 30;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_MK_Short_Climate"), true);
            for (var i = 0; i < Substances.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Substances[i].Evaluation_Climate ?? -1, Substances[i].Ranking_Climate, false, i, startX, startY);
            }
            sb.End(); // Lbl
            // Greenhouse
            startY += 26;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_Climate_Greenhouse"), false);
            for (var i = 0; i < Substances.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Substances[i].Evaluation_Climate_Greenhouse ?? -1, Substances[i].Ranking_Climate_Greenhouse, true, i, startX, startY);
            }
            sb.End(); // Lbl
            // CO2
            startY += 20;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_Climate_CO2"), false);
            for (var i = 0; i < Substances.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Substances[i].Evaluation_Climate_CO2 ?? -1, Substances[i].Ranking_Climate_CO2, true, i, startX, startY);
            }
            sb.End(); // Lbl
            // Ozone
            startY += 20;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_Climate_Ozone"), false);
            for (var i = 0; i < Substances.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Substances[i].Evaluation_Climate_OzoneDepletion ?? -1, Substances[i].Ranking_Climate_OzoneDepletion, true, i, startX, startY);
            }
            sb.End(); // Lbl

            //Ressourcen
            startY += 30;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_MK_Short_Resources"), true);
            for (var i = 0; i < Substances.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Substances[i].Evaluation_Ress ?? -1, Substances[i].Ranking_Resources, false, i, startX, startY);
            }
            sb.End(); // Lbl


            // Energy
            startY += 26;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_ResourcesEnergy"), false);
            for (var i = 0; i < Substances.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Substances[i].Evaluation_Ress_Energy ?? -1, Substances[i].Ranking_Ress_Energy, true, i, startX, startY);
            }
            sb.End(); // Lbl
            // Water
            startY += 18;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_ResourcesWater"), false);
            for (var i = 0; i < Substances.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Substances[i].Evaluation_Ress_Water ?? -1, Substances[i].Ranking_Ress_Water, true, i, startX, startY);
            }
            sb.End(); // Lbl
            // Raw
            startY += 18;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_ResourcesRawMaterial"), false);
            for (var i = 0; i < Substances.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Substances[i].Evaluation_Ress_RawMaterial ?? -1, Substances[i].Ranking_Ress_RawMaterial, true, i, startX, startY);
            }
            sb.End(); // Lbl

            // Circular
            startY += 30;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_MK_Short_Circ"), true);
            for (var i = 0; i < Substances.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Substances[i].Evaluation_Circ ?? -1, Substances[i].Ranking_Circ, false, i, startX, startY);
            }
            sb.End(); // Lbl
            // Circular - Recycling
            startY += 26;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_CircRecycling"), false);
            for (var i = 0; i < Substances.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Substances[i].Evaluation_Circ_Recycling ?? -1, Substances[i].Ranking_Circ_Recycling, true, i, startX, startY);
            }
            sb.End(); // Lbl
            // Circular - Contaminant
            startY += 20;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_CircContamination"), false);
            for (var i = 0; i < Substances.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Substances[i].Evaluation_Circ_Contamination ?? -1, Substances[i].Ranking_Circ_Contamination, true, i, startX, startY);
            }
            sb.End(); // Lbl

            // Supply chain
            startY += 30;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_MK_Short_SupplyChain"), true);
            for (var i = 0; i < Substances.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Substances[i].Evaluation_SupplyChain ?? -1, Substances[i].Ranking_SupplyChain, false, i, startX, startY);
            }
            sb.End(); // Lbl

            // Workers
            startY += 26;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_SupplyChainWorker"), false);
            for (var i = 0; i < Substances.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Substances[i].Evaluation_SupplyChain_Worker ?? -1, Substances[i].Ranking_SupplyChain_Worker, true, i, startX, startY);
            }
            sb.End(); // Lbl
            // Environment
            startY += 20;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_SupplyChainEnvironment"), false);
            for (var i = 0; i < Substances.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Substances[i].Evaluation_SupplyChain_Environment ?? -1, Substances[i].Ranking_SupplyChain_Environment, true, i, startX, startY);
            }
            sb.End(); // Lbl
            // Social
            startY += 20;
            sb.BeginElement(PdfBlockLevelElementTag.Lbl);
            WriteRowHeader(startY, gfx, columnWidthHeader, _locService.Localize("General_SK_Short_SupplyChainSocial"), false);
            for (var i = 0; i < Substances.Count; i++)  // Anzahl der Stoffe
            {
                AddListItemComparison(sb, gfx, columnWidth, Substances[i].Evaluation_SupplyChain_Social ?? -1, Substances[i].Ranking_SupplyChain_Social, true, i, startX, startY);
            }
            sb.End(); // Lbl

            sb.End(); // L List

            // As in the other generators, the stream is left open and rewound before it is
            // returned.
            document.Save(stream, false);
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// Splits a fixed table width evenly across the value columns: 460 points when there are
        /// exactly five, 420 otherwise. Math.Round rounds halves to even, so eight columns give 420
        /// / 8 = 52.5, which becomes 52, while two give 210.
        /// </summary>
        private int GetColumnWidths(int NumberOfColumns)
        {
            double columnWidth = 420;
            if (NumberOfColumns == 5)
            {
                columnWidth = 460;
            }
            // The result is truncated to int after rounding, so column positions computed as
            // columnWidth * index stay whole points.
            return (int)Math.Round(columnWidth / NumberOfColumns);
        }

        /// <summary>
        /// With five columns the header column shrinks to 90 so that 90 + 5 × 92 = 550 points fit
        /// after the 50-point left margin. Other counts use 120, for example 120 + 3 × 140 = 540.
        /// </summary>
        private static int GetColumnWidthHeader(int NumberOfColumns)
        {
            if (NumberOfColumns == 5)
            {
                return 90;
            }
            return 120;
        }

        /// <summary>
        /// Draws one table cell: a coloured square with the centred value, then an optional rank
        /// label, grouped as an LBody with two spans. positionX is the first value column,
        /// itemOrder selects the column, and positionY is the row's reference line.
        /// </summary>
        private void AddListItemComparison(StructureBuilder sb, XGraphics gfx, int columnWidth, int itemValue, int itemRank, bool IsSubItem, int itemOrder, int positionX, int positionY)
        {
            int relativPositionX = 0;
            if (IsSubItem)
            {
                relativPositionX = 5;
            }
            // Example: with startX 170, column width 140, third column (itemOrder 2) and a sub-row
            // offset of 5, the square starts at 170 + 5 + 280 = 455.
            int positionRecX = positionX + relativPositionX + (columnWidth * itemOrder);
            int roundSize = 16;
            if (IsSubItem)
            {
                roundSize = 13;
            }

            sb.BeginElement(PdfBlockLevelElementTag.LBody);
            // Main cells use a 16-point square and sub-row cells a 13-point one, both with their
            // top 12 points above positionY. Unlike the profile list, these squares get no border.
            gfx.DrawRectangle(GetBrush(itemValue), positionRecX, positionY - 12, roundSize, roundSize);

            var fontSizeContent = new XFont(CsReportFontName, 11, XFontStyleEx.Regular);
            var fontContentRank = new XFont(CsReportFontName, 9, XFontStyleEx.Regular);
            // Berechne die Mitte des Quadrats
            string sValue = itemValue.ToString();
            var sizeOfSValue = gfx.MeasureString(sValue, fontSizeContent);
            // This centres the value text horizontally in the square. Example: a 13-point square
            // at x 455 with a measured width of 5 gives centerX = 455 + 4 = 459.
            double centerX = positionRecX + (roundSize - sizeOfSValue.Width) / 2;
            // This computes the value's baseline from the square's top at positionY - 12. Example:
            // with positionY 95, a 16-point square and a measured height of 13, centerY = 95 - 13
            // + 1.5 + 13 - 2 = 94.5.
            double centerY = positionY - 13 + (roundSize - sizeOfSValue.Height) / 2 + sizeOfSValue.Height - 2; // - 2 fits best
                                                                                                               // Text Schriftfarbe
            XBrush textBrush = XBrushes.Black;
            // White text is used only for the White and Green evaluation colours, the same rule as
            // in AddListItem.
            if (itemValue == (int)MixtureEvaluation.EvaluationColor.White || itemValue == (int)MixtureEvaluation.EvaluationColor.Green)
            {
                textBrush = XBrushes.White;
            }

            sb.BeginElement(PdfInlineLevelElementTag.Span);
            gfx.DrawString(sValue, fontSizeContent, textBrush, new XPoint(centerX, centerY));
            sb.SetAltText(_subsEvaluation.EvaluationColorAsText(itemValue));
            sb.End(); // span

            sb.BeginElement(PdfInlineLevelElementTag.Span);
            // A rank of 0 means no rank is shown. Otherwise the localized rank word and number are
            // drawn 20 points right of the square's left edge, with the baseline 2 points above
            // positionY. The span around them is still emitted, even when empty.
            if (itemRank != 0)
            {
                gfx.DrawString(_locService.Localize("SD_Comparison_Rank") + " " + itemRank.ToString(),
                               fontContentRank,
                               XBrushes.Black,
                               positionX + relativPositionX + 20 + (columnWidth * itemOrder),
                               positionY - 2);
            }
            sb.End(); // span
            sb.End(); //LBody
        }

        /// <summary>
        /// Draws the label of a table row inside the header column, optionally over a light grey
        /// band across the whole row. The caller opens and closes the surrounding Lbl; this method
        /// adds no structure elements of its own.
        /// </summary>
        public void WriteRowHeader(int positionY, XGraphics gfx, int headerColumnWidth, string text, bool GreyBackground)
        {
            var fontContentHeader = new XFont(CsReportFontName, 9, XFontStyleEx.Regular);

            if (GreyBackground)
            {
                // The band starts one point left of the margin and covers 520 by 24 points from
                // positionY - 14. With positionY 95 that is y 81 to 105, enclosing the 16-point
                // squares drawn from 83.
                XRect backgroundRect = new XRect(49, positionY - 14, 520, 24);
                gfx.DrawRectangle(new XSolidBrush(XColor.FromArgb(244, 244, 244)), backgroundRect);
            }

            XTextFormatter tfHeader = new XTextFormatter(gfx);
            // The label wraps inside a box as wide as the header column and 40 points tall,
            // starting at positionY - 12, level with the top of the squares.
            XRect rectRowHeader = new XRect(50, positionY - 12, headerColumnWidth, 40);
            tfHeader.Alignment = XParagraphAlignment.Left;
            tfHeader.DrawString(text, fontContentHeader, XBrushes.Black, rectRowHeader, XStringFormats.TopLeft);
        }

        /// <summary>
        /// Maps an evaluation value to a fill brush using the members of
        /// MixtureEvaluation.EvaluationColor. Any value matching none of the five listed members,
        /// such as a value produced by the null-to--1 substitution if it has no member, gets a dark
        /// grey fill.
        /// </summary>
        public static XBrush GetBrush(int value)
        {
            XBrush xBrush;
            switch (value)
            {
                case (int)MixtureEvaluation.EvaluationColor.Green:
                    xBrush = XBrushes.Green;
                    break;
                case (int)MixtureEvaluation.EvaluationColor.Yellow:
                    // Yellow uses a custom RGB of 254, 219, 0 instead of a predefined brush. A new
                    // brush object is created on each call.
                    xBrush = new XSolidBrush(XColor.FromArgb(254, 219, 0));
                    break;
                case (int)MixtureEvaluation.EvaluationColor.Red:
                    xBrush = XBrushes.Red;
                    break;
                case (int)MixtureEvaluation.EvaluationColor.Pink:
                    xBrush = XBrushes.Pink;
                    break;
                case (int)MixtureEvaluation.EvaluationColor.Loading:
                    xBrush = XBrushes.LightBlue;
                    break;
                default:
                    xBrush = new XSolidBrush(XColor.FromArgb(96, 96, 96));
                    break;
            }
            return xBrush;
        }

        /// <summary>
        /// Shortens text to fit maxWidth when drawn in the given font. Text that already fits is
        /// returned unchanged. Otherwise characters are removed from the end one at a time,
        /// measuring each candidate with "..." appended, and the first candidate that fits is
        /// returned with the dots.
        /// </summary>
        private string TruncateText(XGraphics gfx, string text, XFont font, double maxWidth)
        {
            if (gfx.MeasureString(text, font).Width <= maxWidth) return text;

            string shortened = text;
            // The loop also stops when one character remains, so a width too small even for "x..."
            // returns that one character plus dots, still wider than maxWidth. Each pass calls
            // MeasureString, so the cost grows with the number of characters removed.
            while (gfx.MeasureString(shortened + "...", font).Width > maxWidth && shortened.Length > 1)
            {
                shortened = shortened.Substring(0, shortened.Length - 1);
            }
            return shortened + "...";
        }

        /// <summary>
        /// Inserts line breaks so that no line exceeds maxCharsPerLine characters, preferring to
        /// break at the last space or hyphen in each window. Null or empty text is returned as it
        /// is. Example with 20: "Sodium hydroxide solution 50%" breaks at the space at index 16,
        /// giving "Sodium hydroxide" and then "solution 50%".
        /// </summary>
        private static string SmartLineBreaks(string text, int maxCharsPerLine)
        {
            if (string.IsNullOrEmpty(text)) return text;

            // Text over 70 characters is cut to its first 70 plus "..", 72 characters in total. At
            // 20 characters per line that can still give up to four lines.
            if (text.Length > 70)
            {// first 70 letters, and max two lines.
                text = text[0..70] + "..";
            }
            var sb = new StringBuilder();
            int start = 0;

            while (start < text.Length)
            {
                // Once the remaining text fits in one window, it is appended trimmed and without a
                // trailing newline, so the result never ends with a line break.
                if (start + maxCharsPerLine >= text.Length)
                {
                    sb.Append(text[start..].Trim());
                    break;
                }

                int breakIndex = start + maxCharsPerLine;
                // Only the next maxCharsPerLine characters are searched for a break position.
                // Spaces or hyphens beyond that window are ignored.
                string currentSegment = text.Substring(start, maxCharsPerLine);

                // Versuche zuerst bei einem Leerzeichen umzubrechen
                int lastSpace = currentSegment.LastIndexOf(' ');
                int lastHyphen = currentSegment.LastIndexOf('-');

                // The later of the last space and the last hyphen wins. Both are -1 when neither
                // occurs, which leads to a hard break below.
                int bestBreak = Math.Max(lastSpace, lastHyphen);

                // A break at position 0 is rejected as well. A window that starts with a space or
                // hyphen and has no other break point is therefore cut hard instead of producing
                // an empty line.
                if (bestBreak > 0)
                {
                    sb.AppendLine(text.Substring(start, bestBreak).Trim());
                    // start moves to the break character itself, so the next window begins with
                    // it. A space there is removed by Trim; a hyphen stays at the start of the
                    // next line.
                    start += bestBreak;
                }
                else
                {
                    // Keine bessere Stelle gefunden, bei maxCharsPerLine trennen
                    sb.AppendLine(currentSegment);
                    // With no space or hyphen, the window is emitted untrimmed, splitting a word
                    // exactly at maxCharsPerLine characters.
                    start += maxCharsPerLine;
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// PdfSharp font resolver that maps the two custom family names used by CsReportFontName to
        /// embedded face names and loads their TrueType bytes from the assembly's manifest
        /// resources. Any other family is passed to the platform resolver.
        /// </summary>
        public class CustomFontResolver : IFontResolver
        {
            /// <summary>
            /// Family names are compared in lower case, so any casing of "MyCustomFont" or
            /// "MyCustomFontArabic" is accepted. Bold and regular are separate faces, chosen from
            /// isBold.
            /// </summary>
            public PdfSharp.Fonts.FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
            {
                // Font-Name normalisieren (lowercase)
                if (familyName.ToLowerInvariant() == "mycustomfont")
                {
                    string faceName = isBold ? "MyCustomFont-Bold" : "MyCustomFont-Regular";
                    // The second argument asks PdfSharp not to simulate bold, since a bold face
                    // was chosen by name. The third passes isItalic through, so italic requests
                    // are simulated on the regular or bold face.
                    return new PdfSharp.Fonts.FontResolverInfo(faceName, false, isItalic);
                }
                if (familyName.ToLowerInvariant() == "mycustomfontarabic")
                {
                    string faceName = isBold ? "MyCustomFontArabic-Bold" : "MyCustomFontArabic-Regular";
                    return new PdfSharp.Fonts.FontResolverInfo(faceName, false, isItalic);
                }
                    // Fallback auf Standardfonts wenn unbekannt
                    return PdfSharp.Fonts.PlatformFontResolver.ResolveTypeface(familyName, isBold, isItalic);
            }

            /// <summary>
            /// PdfSharp calls this with a face name returned by ResolveTypeface. Manifest resource
            /// names follow the .NET pattern of default namespace plus folder path with dots, so
            /// the fonts must be embedded resources under wwwroot/Fonts of this assembly. Both
            /// Arabic face names read the same resource.
            /// </summary>
            public byte[]? GetFont(string faceName)
            {
                // Lade TTF aus Ressourcen
                var assembly = System.Reflection.Assembly.GetExecutingAssembly();
                // The resource name stays null for any face name not listed, which makes the
                // method return null without touching the assembly.
                string? fontPathInAssembly;
                switch (faceName)
                {
                    case "MyCustomFontArabic-Regular":
                        fontPathInAssembly = "ChemSelectUI.wwwroot.Fonts.NotoSansArabic_Condensed-Regular.ttf";
                        break;
                    case "MyCustomFontArabic-Bold":
                        fontPathInAssembly = "ChemSelectUI.wwwroot.Fonts.NotoSansArabic_Condensed-Regular.ttf";
                        break;
                    case "MyCustomFont-Regular":
                        fontPathInAssembly = "ChemSelectUI.wwwroot.Fonts.NotoSans_Condensed-Regular.ttf";
                        break;
                    case "MyCustomFont-Bold":
                        fontPathInAssembly = "ChemSelectUI.wwwroot.Fonts.NotoSans-Bold.ttf";
                        break;
                    default:
                        fontPathInAssembly = null;
                        break;
                }
                // An unknown face name yields null here, and a listed name whose resource is not
                // embedded yields null after GetManifestResourceStream below.
                if (fontPathInAssembly == null)
                    return null;

                // The using declaration disposes the resource stream when the method returns,
                // after its bytes have been copied.
                using var stream = assembly.GetManifestResourceStream(fontPathInAssembly);
                if (stream == null)
                    return null;

                // The buffer is sized from stream.Length and filled by a single Read call, then
                // returned as the font data for PdfSharp to embed.
                var fontBytes = new byte[stream.Length];
                stream.Read(fontBytes, 0, fontBytes.Length);
                return fontBytes;
            }
        }
    }

}
