/*
 * Builds the import page in code with RenderTreeBuilder: a page title, a two-item accordion for
 * CSV and JSON import, and a modal that previews parsed CSV rows before they are saved. The CSV
 * item offers the template download, a file picker wired to OnInputFileChange, a status list from
 * uploadResults, and success and error alerts. The JSON item has its own picker wired to
 * OnInputFileChangeJSON and an alert from ErrorMessageJSON. The modal's table reads
 * SubstancesCsvImport, binds each row's checkbox to IsSelected, and its save button runs
 * ImportCsvData. Event handlers use this component as receiver, so the page re-renders after each
 * one, but only when ShouldRender allows it.
 */
using System.Globalization;
using System.Net.Http;
using System.IO;
using ChemSelectUI.Shared;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ChemSelectLib.Interchange;
using ChemSelectUI.Data;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components.Forms;
using CsvHelper.Configuration;
using CsvHelper;
using System.Text.Json;
using CsvHelper.Configuration.Attributes;
using Microsoft.Extensions.Primitives;

namespace ChemSelectUI.Pages
{
    [Route("/Import")]
    public partial class Import : ComponentBase
    {
        /// <summary>
        /// Gate for every re-render after the first. It is false by default, the upload handlers
        /// hold it false while they work, and they set it true when they end.
        /// </summary>
        private bool shouldRender;

        /// <summary>
        /// Blazor does not consult ShouldRender for the first render, so the page always appears.
        /// Later renders, whether requested by StateHasChanged or by an event callback, happen only
        /// while shouldRender is true.
        /// </summary>
        protected override bool ShouldRender()
        {
            return shouldRender;
        }

        /// <summary>
        /// The integer first argument of every call is a sequence number that Blazor's diff uses to
        /// match frames between renders. Each must be a constant for its call site and increase in
        /// source order. Frames produced inside loops reuse the same numbers on every pass. New
        /// elements need new unused numbers placed in order.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            // PageTitle takes its text as a ChildContent fragment holding the localized page name.
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder =>
            {
                titleBuilder.AddContent(2, Loc.Localize("Import_PageTitle"));
            }));
            builder.CloseComponent();

            // Outer container of the whole page. Every OpenElement below is matched by a
            // CloseElement, and the runs of closes at the end of each section must stay in step
            // with the opens.
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "container-fluid col col-12 m-0 pe-1 ps-0");

            // page header
            builder.OpenElement(7, "div");
            // Header bar holding the localized page heading.
            builder.AddAttribute(8, "class", "row d-flex align-items-center mx-2 py-0 rounded bg-zenterix-dunkelfuchsia");
            builder.OpenElement(10, "h1");
            builder.AddAttribute(11, "class", "h5 mt-1 me-auto ps-4 col col-9 text-white");
            builder.AddContent(13, Loc.Localize("Import"));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "row m-0 p-0");

            // Accordion wrapper; its id is the data-bs-parent target of both collapse panels, so
            // opening one item closes the other.
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "accordion mt-2");
            builder.AddAttribute(20, "id", "accordionExample");

            // accordion item: CSV import
            builder.OpenElement(22, "div");
            // CSV item header. Its button toggles the collapseOne panel through the Bootstrap data
            // attributes, and a click also records tab 1 in CurrentTab.
            builder.AddAttribute(23, "class", "accordion-item");
            builder.OpenElement(25, "h1");
            builder.AddAttribute(26, "class", "accordion-header");
            builder.AddAttribute(27, "id", "headingOne");
            builder.OpenElement(29, "button");
            builder.AddAttribute(30, "class", "accordion-button  collapsed  py-2");
            builder.AddAttribute(31, "type", "button");
            builder.AddAttribute(32, "data-bs-toggle", "collapse");
            builder.AddAttribute(33, "data-bs-target", "#collapseOne");
            // Recomputed from CurrentTab on each render, so it reflects the header that was
            // clicked last.
            builder.AddAttribute(34, "aria-expanded", CurrentTab == 1);
            builder.AddAttribute(35, "aria-controls", "collapseOne");
            // Because the receiver is this component, the click triggers a re-render if
            // ShouldRender allows it.
            builder.AddAttribute(36, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleAccordion(1)));
            builder.AddContent(38, Loc.Localize("Import_CSV_Header"));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "id", "collapseOne");
            // The panel starts collapsed, because the collapse class without show hides it until
            // its header is clicked.
            builder.AddAttribute(42, "class", "accordion-collapse collapse");
            builder.AddAttribute(43, "aria-labelledby", "headingOne");
            builder.AddAttribute(44, "data-bs-parent", "#accordionExample");
            builder.OpenElement(46, "div");
            builder.AddAttribute(47, "class", "accordion-body");

            // Instructions list. The first two items are MarkupString, so their localized HTML is
            // inserted unescaped, while the others are added as text and HTML-encoded.
            builder.OpenElement(49, "ul");
            builder.AddAttribute(50, "class", "small ms-0");
            builder.OpenElement(52, "li");
            builder.AddContent(54, (MarkupString)Loc.LocalizeHtml("Import_CSV_Info1"));
            builder.CloseElement();
            builder.OpenElement(56, "li");
            builder.AddContent(58, (MarkupString)Loc.LocalizeHtml("Import_CSV_Info2"));
            builder.CloseElement();
            builder.OpenElement(60, "li");
            builder.AddContent(62, Loc.Localize("Import_CSV_Info3"));
            builder.CloseElement();
            builder.OpenElement(64, "li");
            builder.AddContent(66, Loc.Localize("Import_CSV_Info4"));
            builder.CloseElement();
            builder.OpenElement(68, "li");
            builder.AddContent(70, Loc.Localize("Import_CSV_Info5"));
            builder.CloseElement();
            builder.OpenElement(72, "li");
            builder.AddContent(74, Loc.Localize("Import_CSV_Info6"));
            builder.CloseElement();
            builder.CloseElement();

            // section: download excel template
            builder.OpenElement(76, "section");
            // Template download section: a heading, a localized HTML hint, the download button and
            // its error alert.
            builder.AddAttribute(77, "id", "sectionGetCSV");
            builder.AddAttribute(78, "class", "bg-zenterix-hellgrau m-1 mb-2");
            builder.OpenElement(80, "div");
            builder.AddAttribute(81, "class", "col col-12 p-1 ps-2 mx-0 my-2 rounded-1 bg-zenterix-dunkelgrau text-white");
            builder.OpenElement(83, "h2");
            builder.AddAttribute(84, "id", "headerSectionCSV");
            builder.AddAttribute(85, "class", "h6 mb-0");
            builder.AddContent(87, Loc.Localize("Import_CSV_SubHeader_DownloadExcel"));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(89, "div");
            builder.AddAttribute(90, "class", "px-2 pb-2");
            builder.OpenElement(92, "p");
            builder.AddAttribute(93, "class", "small mb-0");
            builder.AddContent(95, (MarkupString)Loc.LocalizeHtml("Import_CSV_DownloadExcelInfo"));
            builder.CloseElement();
            builder.OpenElement(97, "button");
            builder.AddAttribute(98, "id", "ButtonDownloadExcel");
            builder.AddAttribute(99, "type", "button");
            builder.AddAttribute(100, "class", "btn btn-sm btn-outline-dark standardbutton col-3 mb-1 py-0");
            builder.AddAttribute(101, "style", "min-width:280px;");
            // The same localized text serves as tooltip and accessible name.
            builder.AddAttribute(102, "title", Loc.Localize("Import_CSV_ButtonDownloadTitleAria"));
            builder.AddAttribute(103, "aria-label", Loc.Localize("Import_CSV_ButtonDownloadTitleAria"));
            // Runs DownloadFile; a failure there fills ErrorMessageDownload, which the block below
            // shows.
            builder.AddAttribute(104, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DownloadFile));
            builder.AddContent(106, Loc.Localize("Import_CSV_ButtonDownload"));
            builder.CloseElement();
            // Alerts render only for texts longer than one character, so the empty default hides
            // them; the CSV and JSON alerts further down use the same test.
            if (ErrorMessageDownload.Length > 1)
            {
                builder.OpenElement(107, "div");
                builder.AddAttribute(108, "class", "alert alert-danger py-1 mt-1");
                builder.AddAttribute(109, "role", "alert");
                builder.AddContent(111, ErrorMessageDownload);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();

            // section: import csv file and preview
            builder.OpenElement(113, "section");
            // Upload and preview section, labelled for assistive technology by the h2 it contains.
            builder.AddAttribute(114, "id", "sectionImportAndPreview");
            builder.AddAttribute(115, "class", "bg-zenterix-hellgrau m-1 mb-2");
            builder.AddAttribute(116, "aria-labelledby", "headerSectionImportAndPreview");
            builder.AddAttribute(117, "role", "region");
            builder.OpenElement(119, "div");
            builder.AddAttribute(120, "class", "col col-12 p-1 ps-2 mx-0 my-2 rounded-1 bg-zenterix-dunkelgrau text-white");
            builder.OpenElement(122, "h2");
            builder.AddAttribute(123, "id", "headerSectionImportAndPreview");
            builder.AddAttribute(124, "class", "h6 mb-0");
            builder.AddContent(126, Loc.Localize("Import_CSV_SubHeader_ImportPreview"));
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(128, "p");
            builder.AddAttribute(129, "class", "small mb-0 ms-1");
            builder.AddContent(131, Loc.Localize("Import_CSV_Info_ImportPreview"));
            builder.CloseElement();

            builder.OpenElement(133, "div");
            builder.AddAttribute(134, "class", "px-2 pb-2");
            builder.OpenElement(136, "div");
            builder.AddAttribute(137, "class", "col-6 pt-0");
            builder.OpenElement(139, "section");
            builder.AddMarkupContent(141, "<div asp-validation-summary=\"ModelOnly\" class=\"text-danger\" role=\"alert\"></div>\n");
            builder.OpenElement(142, "div");
            builder.AddAttribute(143, "class", "mb-3");
            builder.OpenElement(145, "label");
            // The visible control is this label. Its for attribute points at the hidden InputFile
            // below, so clicking the label opens the browser's file picker, and tabindex and role
            // make it reachable and announced as a button.
            builder.AddAttribute(146, "for", "inputSelectFile");
            builder.AddAttribute(147, "class", "btn btn-sm btn-outline-dark standardbutton py-0");
            builder.AddAttribute(148, "tabindex", "0");
            builder.AddAttribute(149, "style", "min-width:280px;");
            builder.AddAttribute(150, "role", "button");
            builder.AddContent(152, Loc.Localize("Import_CSV_ButtonSelectCsvFile"));
            builder.CloseElement();
            // InputFile renders the real file input. The id, accept and style parameters pass
            // through to that element, and accept=".csv" only filters the picker dialog. OnChange
            // runs OnInputFileChange with the chosen file.
            builder.OpenComponent<InputFile>(154);
            builder.AddComponentParameter(155, "id", "inputSelectFile");
            builder.AddComponentParameter(156, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, OnInputFileChange));
            builder.AddComponentParameter(157, "accept", ".csv");
            builder.AddComponentParameter(158, "style", "display: none;");
            builder.CloseComponent();
            builder.CloseElement();

            // Status list of the last upload, shown once a file has been picked.
            if (uploadResults.Count > 0)
            {
                builder.OpenElement(159, "div");
                builder.AddAttribute(160, "class", "card");
                builder.OpenElement(162, "div");
                builder.AddAttribute(163, "class", "card-body p-0");
                builder.OpenElement(165, "ul");
                foreach (var upload in uploadResults)
                {
                    var fileName = upload.FileName;
                    builder.OpenElement(167, "li");
                    builder.AddContent(169, fileName);
                    builder.AddMarkupContent(170, " ...\n");
                    // DoFileUpload runs during rendering. For a failed entry it logs an error and
                    // sets ErrorCode 5 on each render. Its out value supplies the code written
                    // after the localized error label.
                    if (DoFileUpload(uploadResults, fileName, out var result))
                    {
                        builder.OpenElement(171, "span");
                        builder.AddContent(173, Loc.Localize("Uploaded"));
                        builder.CloseElement();
                    }
                    else
                    {
                        builder.OpenElement(174, "span");
                        builder.AddMarkupContent(176, "<br>\n");
                        builder.AddContent(177, Loc.Localize("UploadError"));
                        builder.AddMarkupContent(178, "\n");
                        builder.AddContent(179, result.ErrorCode);
                        builder.AddMarkupContent(180, ").\n");
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();

            // Success alert after a CSV save whose data service call returned true; it stays
            // visible until ImportSuccessful changes.
            if (ImportSuccessful)
            {
                builder.OpenElement(181, "div");
                builder.AddAttribute(182, "class", "alert alert-success py-1 mt-1");
                builder.AddAttribute(183, "role", "alert");
                builder.AddContent(185, Loc.Localize("Import_CSV_MessageSuccess"));
                builder.CloseElement();
            }
            // Read error set by the CSV parser's catch block.
            if (ErrorMessageCSV.Length > 1)
            {
                builder.OpenElement(186, "div");
                builder.AddAttribute(187, "class", "alert alert-danger py-1 mt-1");
                builder.AddAttribute(188, "role", "alert");
                builder.AddContent(190, ErrorMessageCSV);
                builder.CloseElement();
            }
            // These five closes end the padded wrapper, the upload section, the accordion body,
            // the collapse panel and the CSV item, in that order.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // accordion item: JSON import
            builder.OpenElement(192, "div");
            // JSON item, built like the CSV item but targeting collapseTwo and recording tab 2 on
            // click.
            builder.AddAttribute(193, "class", "accordion-item");
            builder.OpenElement(195, "h1");
            builder.AddAttribute(196, "class", "accordion-header");
            builder.AddAttribute(197, "id", "headingTwo");
            builder.OpenElement(199, "button");
            builder.AddAttribute(200, "class", "accordion-button collapsed py-2");
            builder.AddAttribute(201, "type", "button");
            builder.AddAttribute(202, "data-bs-toggle", "collapse");
            builder.AddAttribute(203, "data-bs-target", "#collapseTwo");
            builder.AddAttribute(204, "aria-expanded", CurrentTab == 2);
            builder.AddAttribute(205, "aria-controls", "collapseTwo");
            builder.AddAttribute(206, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleAccordion(2)));
            builder.AddContent(208, Loc.Localize("Import_Json_AccordionHeader"));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(210, "div");
            builder.AddAttribute(211, "id", "collapseTwo");
            builder.AddAttribute(212, "class", "accordion-collapse collapse");
            builder.AddAttribute(213, "aria-labelledby", "headingTwo");
            builder.AddAttribute(214, "data-bs-parent", "#accordionExample");
            builder.OpenElement(216, "div");
            builder.AddAttribute(217, "class", "accordion-body");
            // Instructions for the JSON import, all added as encoded text.
            builder.OpenElement(219, "ul");
            builder.AddAttribute(220, "class", "small ms-0");
            builder.OpenElement(222, "li");
            builder.AddContent(224, Loc.Localize("Import_Json_Info1"));
            builder.CloseElement();
            builder.OpenElement(226, "li");
            builder.AddContent(228, Loc.Localize("Import_Json_Info2"));
            builder.CloseElement();
            builder.OpenElement(230, "li");
            builder.AddContent(232, Loc.Localize("Import_Json_Info3"));
            builder.CloseElement();
            builder.CloseElement();

            // CustomInfoText is given the info icon and the localized explanation for the JSON
            // import.
            builder.OpenComponent<CustomInfoText>(234);
            builder.AddComponentParameter(235, "Icon", "info");
            builder.AddComponentParameter(236, "Text", Loc.Localize("Import_Json_Explanation1"));
            builder.CloseComponent();

            builder.OpenElement(238, "div");
            builder.AddAttribute(239, "class", "mb-3");
            builder.OpenElement(241, "label");
            // Same hidden-input pattern as the CSV picker: this label targets the InputFile with
            // id inputSelectFileJson.
            builder.AddAttribute(242, "for", "inputSelectFileJson");
            builder.AddAttribute(243, "class", "btn btn-sm btn-outline-dark standardbutton py-0");
            builder.AddAttribute(244, "tabindex", "0");
            builder.AddAttribute(245, "style", "min-width:280px;");
            builder.AddAttribute(246, "role", "button");
            builder.AddContent(248, Loc.Localize("Import_Json_ButtonImport"));
            builder.CloseElement();
            builder.OpenComponent<InputFile>(250);
            builder.AddComponentParameter(251, "id", "inputSelectFileJson");
            // OnInputFileChangeJSON imports the file directly with no preview; accept limits the
            // picker dialog to .json files.
            builder.AddComponentParameter(252, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, OnInputFileChangeJSON));
            builder.AddComponentParameter(253, "accept", ".json");
            builder.AddComponentParameter(254, "style", "display: none;");
            builder.CloseComponent();
            builder.CloseElement();

            // Shows the JSON result text; the success and error texts both appear in this
            // danger-styled alert.
            if (ErrorMessageJSON.Length > 1)
            {
                builder.OpenElement(255, "div");
                builder.AddAttribute(256, "class", "alert alert-danger py-1 mt-1");
                builder.AddAttribute(257, "role", "alert");
                builder.AddContent(259, ErrorMessageJSON);
                builder.CloseElement();
            }
            // Closes the JSON body, panel and item, then the accordion wrapper; the row and the
            // outer container stay open for the modal.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // modal: preview of the csv data
            builder.OpenElement(261, "div");
            // Preview modal, opened from code by the showModal JavaScript call after a CSV is
            // parsed. The static backdrop stops a click outside from closing it, so the user
            // leaves through the close, save or cancel buttons.
            builder.AddAttribute(262, "id", "ModalPreview");
            builder.AddAttribute(263, "class", "modal fade");
            builder.AddAttribute(264, "style", "z-index:1100;");
            builder.AddAttribute(265, "data-bs-backdrop", "static");
            builder.AddAttribute(266, "tabindex", "-1");
            builder.AddAttribute(267, "aria-hidden", "true");
            builder.AddAttribute(268, "aria-labelledby", "modalPreviewHeader");
            builder.OpenElement(270, "div");
            // Extra-large centered dialog, so the wide table has room.
            builder.AddAttribute(271, "class", "modal-dialog modal-dialog-centered modal-xl border border-4 border-secondary p-0");
            builder.OpenElement(273, "div");
            builder.AddAttribute(274, "class", "modal-content rounded-0 p-0 m-0");

            builder.OpenElement(276, "div");
            // Modal header: title and close button on one line, then two info texts below.
            builder.AddAttribute(277, "class", "modal-header d-flex flex-column");
            builder.AddAttribute(278, "style", "background-color:#F2F2F2;");
            builder.OpenElement(280, "div");
            builder.AddAttribute(281, "class", "w-100 d-flex justify-content-between align-items-center mb-1");
            builder.OpenElement(283, "h3");
            builder.AddAttribute(284, "id", "modalPreviewHeader");
            builder.AddAttribute(285, "class", "h5 modal-title");
            builder.AddContent(287, Loc.Localize("Import_CSV_PreviewHeader"));
            builder.CloseElement();
            builder.OpenElement(289, "button");
            builder.AddAttribute(290, "type", "button");
            builder.AddAttribute(291, "data-bs-dismiss", "modal");
            builder.AddAttribute(292, "class", "close");
            builder.AddAttribute(293, "aria-label", "Close window");
            // Closing only clears ShowImportedData; the parsed rows stay in SubstancesCsvImport
            // until the next file or a save replaces them.
            builder.AddAttribute(294, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { ShowImportedData = false; }));
            builder.AddContent(296, "×");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(298, "div");
            builder.AddAttribute(299, "class", "w-100 text-left");
            builder.OpenComponent<CustomInfoText>(301);
            builder.AddComponentParameter(302, "Icon", "info");
            // Both info texts are localized HTML passed to CustomInfoText.
            builder.AddComponentParameter(303, "Text", Loc.LocalizeHtml("Import_CSV_PreviewInfo1"));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(305, "div");
            builder.AddAttribute(306, "class", "w-100 text-left");
            builder.OpenComponent<CustomInfoText>(308);
            builder.AddComponentParameter(309, "Icon", "info");
            builder.AddComponentParameter(310, "Text", Loc.LocalizeHtml("Import_CSV_PreviewInfo2"));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(312, "div");
            builder.AddAttribute(313, "class", "modal-body pt-0");
            // The body keeps a minimum height, and the inner box scrolls the table.
            builder.AddAttribute(314, "style", "min-height:400px; background-color:#FCFCFC;");
            builder.OpenElement(316, "div");
            builder.AddAttribute(317, "style", "overflow: auto; white-space: nowrap; height:380px;");
            // Table inside a 380 px box with overflow scrolling; nowrap keeps each cell on one
            // line, so wide rows scroll horizontally.
            builder.OpenElement(319, "table");
            builder.AddAttribute(320, "class", "mt-0");
            builder.OpenElement(322, "caption");
            builder.AddAttribute(323, "id", "tableDescription");
            builder.AddContent(325, Loc.Localize("Import_CSV_PreviewTable_TableDescription"));
            builder.CloseElement();

            builder.OpenElement(327, "thead");
            builder.OpenElement(329, "tr");
            // 18 columns: selector, name, CAS, EC, hazard statements, solid, inorganic, nine
            // measurement and test columns, supplier and file version. The error row's colspan of
            // 18 depends on this count.
            builder.OpenElement(331, "th");
            builder.AddAttribute(332, "scope", "col");
            builder.AddAttribute(333, "style", "width:20px;");
            builder.OpenElement(335, "span");
            // The selector column has no visible heading; the localized label is visually hidden
            // for screen readers.
            builder.AddAttribute(336, "class", "visually-hidden");
            builder.AddContent(338, Loc.Localize("Import_CSV_PreviewTable_RowSelectorAria"));
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(340, "th");
            builder.AddAttribute(341, "scope", "col");
            builder.AddAttribute(342, "style", "width:90px; max-width: 90px;");
            builder.AddContent(344, Loc.Localize("Import_CSV_PreviewTable_Substance"));
            builder.CloseElement();
            builder.OpenElement(346, "th");
            builder.AddAttribute(347, "scope", "col");
            builder.AddAttribute(348, "style", "width:70px;");
            builder.AddContent(350, Loc.Localize("Import_CSV_PreviewTable_CAS"));
            builder.CloseElement();
            builder.OpenElement(352, "th");
            builder.AddAttribute(353, "scope", "col");
            builder.AddAttribute(354, "style", "width:70px;");
            builder.AddContent(356, Loc.Localize("Import_CSV_PreviewTable_EC"));
            builder.CloseElement();
            builder.OpenElement(358, "th");
            builder.AddAttribute(359, "scope", "col");
            builder.AddAttribute(360, "style", "width:100px;");
            builder.AddContent(362, Loc.Localize("Import_CSV_PreviewTable_HStatement"));
            builder.CloseElement();
            builder.OpenElement(364, "th");
            builder.AddAttribute(365, "scope", "col");
            builder.AddAttribute(366, "style", "width:30px;");
            builder.AddContent(368, (MarkupString)Loc.LocalizeHtml("Import_CSV_PreviewTable_Solid"));
            builder.CloseElement();
            builder.OpenElement(370, "th");
            builder.AddAttribute(371, "scope", "col");
            builder.AddAttribute(372, "style", "width:30px;");
            builder.AddContent(374, (MarkupString)Loc.LocalizeHtml("Import_CSV_PreviewTable_Inorganic"));
            builder.CloseElement();
            builder.OpenElement(376, "th");
            builder.AddAttribute(377, "scope", "col");
            builder.AddAttribute(378, "style", "width:40px;");
            builder.AddContent(380, (MarkupString)Loc.LocalizeHtml("Import_CSV_PreviewTable_VaporPressure"));
            builder.CloseElement();
            builder.OpenElement(382, "th");
            builder.AddAttribute(383, "scope", "col");
            builder.AddAttribute(384, "style", "width:40px;");
            builder.AddContent(386, (MarkupString)Loc.LocalizeHtml("Import_CSV_PreviewTable_WaterSolubility"));
            builder.CloseElement();
            builder.OpenElement(388, "th");
            builder.AddAttribute(389, "scope", "col");
            builder.AddAttribute(390, "style", "width:40px;");
            builder.AddContent(392, (MarkupString)Loc.LocalizeHtml("Import_CSV_PreviewTable_AquaticToxicity"));
            builder.CloseElement();
            builder.OpenElement(394, "th");
            builder.AddAttribute(395, "scope", "col");
            builder.AddAttribute(396, "style", "width: 40px; word-wrap: break-word;");
            builder.AddContent(398, (MarkupString)Loc.LocalizeHtml("Import_CSV_PreviewTable_ChronicAquaticToxicity"));
            builder.CloseElement();
            builder.OpenElement(400, "th");
            builder.AddAttribute(401, "scope", "col");
            builder.AddAttribute(402, "style", "width:40px;");
            builder.AddContent(404, (MarkupString)Loc.LocalizeHtml("Import_CSV_PreviewTable_Biodegradability"));
            builder.CloseElement();
            builder.OpenElement(406, "th");
            builder.AddAttribute(407, "scope", "col");
            builder.AddAttribute(408, "style", "width:40px;");
            builder.AddContent(410, (MarkupString)Loc.LocalizeHtml("Import_CSV_PreviewTable_BCF"));
            builder.CloseElement();
            builder.OpenElement(412, "th");
            builder.AddAttribute(413, "scope", "col");
            builder.AddAttribute(414, "style", "width:40px;");
            builder.AddContent(416, (MarkupString)Loc.LocalizeHtml("Import_CSV_PreviewTable_LogKow"));
            builder.CloseElement();
            builder.OpenElement(418, "th");
            builder.AddAttribute(419, "scope", "col");
            builder.AddAttribute(420, "style", "width:40px;");
            builder.AddContent(422, (MarkupString)Loc.LocalizeHtml("Import_CSV_PreviewTable_LogKoc"));
            builder.CloseElement();
            builder.OpenElement(424, "th");
            builder.AddAttribute(425, "scope", "col");
            builder.AddAttribute(426, "style", "width:40px;");
            builder.AddContent(428, (MarkupString)Loc.LocalizeHtml("Import_CSV_PreviewTable_HalflifeAir"));
            builder.CloseElement();
            builder.OpenElement(430, "th");
            builder.AddAttribute(431, "scope", "col");
            builder.AddAttribute(432, "style", "width:40px;");
            builder.AddContent(434, (MarkupString)Loc.LocalizeHtml("Import_CSV_PreviewTable_Supplier"));
            builder.CloseElement();
            // Last header added as fixed markup; its text is not localized.
            builder.AddMarkupContent(436, "<th scope=\"col\" style=\"width:40px;\">(Exchange file<br>version)</th>");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(438, "tbody");
            // Rows come from SubstancesCsvImport in the order the parser added them, each with any
            // error text collected during validation and the duplicate checks.
            if (SubstancesCsvImport != null)
            {
                foreach (var item in SubstancesCsvImport)
                {
                    builder.OpenElement(440, "tr");
                    // The row's title and aria-label carry the error text, so hovering over a
                    // flagged row shows why it was flagged.
                    builder.AddAttribute(441, "aria-label", item.ErrorMessage);
                    builder.AddAttribute(442, "title", item.ErrorMessage);
                    builder.OpenElement(444, "td");
                    builder.OpenElement(446, "input");
                    builder.AddAttribute(447, "type", "checkbox");
                    builder.AddAttribute(448, "aria-label", Loc.Localize("Import_CSV_PreviewTable_RowSelectorAria"));
                    // Two-way checkbox binding: checked is written from IsSelected, and the
                    // onchange binder writes the new value back to that item.
                    // SetUpdatesAttributeName tells Blazor the browser changes checked itself, so
                    // the diff keeps the element and the field in step. The lambda captures this
                    // pass's item, so each checkbox updates its own row.
                    builder.AddAttribute(449, "checked", BindConverter.FormatValue(item.IsSelected, (CultureInfo)null));
                    builder.AddAttribute(450, "onchange", EventCallback.Factory.CreateBinder(this, (bool value) => item.IsSelected = value, item.IsSelected, (CultureInfo)null));
                    builder.SetUpdatesAttributeName("checked");
                    builder.CloseElement();
                    builder.OpenElement(453, "span");
                    builder.AddAttribute(454, "class", "visually-hidden");
                    // Hidden copy of the error text next to the checkbox, for screen readers.
                    builder.AddContent(456, item.ErrorMessage);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.OpenElement(458, "td");
                    builder.AddContent(460, item.SubstanceName);
                    builder.CloseElement();
                    builder.OpenElement(462, "td");
                    builder.AddContent(464, item.CAS_Number);
                    builder.CloseElement();
                    builder.OpenElement(466, "td");
                    builder.AddContent(468, item.EC_Number);
                    builder.CloseElement();
                    builder.OpenElement(470, "td");
                    // A fixed width with word wrapping lets long hazard statement lists wrap
                    // inside the cell.
                    builder.AddAttribute(471, "style", "width:100px; word-wrap:break-word;");
                    builder.AddContent(473, item.H_Statements);
                    builder.CloseElement();
                    builder.OpenElement(475, "td");
                    builder.AddContent(477, item.Solid);
                    builder.CloseElement();
                    builder.OpenElement(479, "td");
                    builder.AddContent(481, item.Inorganic);
                    builder.CloseElement();
                    builder.OpenElement(483, "td");
                    // Measurement cells carry the number class. Their values are the normalized
                    // strings from TryParseDecimalNonNegative, empty when a cell was rejected or
                    // outside its range.
                    builder.AddAttribute(484, "class", "number");
                    builder.AddContent(486, item.VaporPressure_kPa);
                    builder.CloseElement();
                    builder.OpenElement(488, "td");
                    builder.AddAttribute(489, "class", "number");
                    builder.AddContent(491, item.WaterSolubility_mg_l);
                    builder.CloseElement();
                    builder.OpenElement(493, "td");
                    builder.AddAttribute(494, "class", "number");
                    builder.AddContent(496, item.AquaticToxicity_mg_l);
                    builder.CloseElement();
                    builder.OpenElement(498, "td");
                    builder.AddAttribute(499, "class", "number");
                    builder.AddContent(501, item.ChronicAquaticToxicity_mg_l);
                    builder.CloseElement();
                    builder.OpenElement(503, "td");
                    builder.AddContent(505, item.Biodegradability_tests);
                    builder.CloseElement();
                    builder.OpenElement(507, "td");
                    builder.AddAttribute(508, "class", "number");
                    builder.AddContent(510, item.BCF);
                    builder.CloseElement();
                    builder.OpenElement(512, "td");
                    builder.AddAttribute(513, "class", "number");
                    builder.AddContent(515, item.LogKow);
                    builder.CloseElement();
                    builder.OpenElement(517, "td");
                    builder.AddAttribute(518, "class", "number");
                    builder.AddContent(520, item.LogKoc);
                    builder.CloseElement();
                    builder.OpenElement(522, "td");
                    builder.AddAttribute(523, "class", "number");
                    builder.AddContent(525, item.HalfLifeAir_days);
                    builder.CloseElement();
                    builder.OpenElement(527, "td");
                    builder.AddContent(529, item.SupplierName);
                    builder.CloseElement();
                    builder.OpenElement(531, "td");
                    builder.AddContent(533, item.FileVersion);
                    builder.CloseElement();
                    builder.CloseElement();

                    // A second row spans all 18 columns to show the error in dark red. It is
                    // aria-hidden because the same text already sits in the row's label and the
                    // hidden span.
                    if (item.ErrorMessage.Length > 1)
                    {
                        builder.OpenElement(534, "tr");
                        builder.AddAttribute(535, "aria-hidden", "true");
                        builder.OpenElement(537, "td");
                        builder.AddAttribute(538, "colspan", "18");
                        builder.AddAttribute(539, "style", "color: darkred;");
                        builder.AddContent(541, item.ErrorMessage);
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                }
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(543, "div");
            // Footer with the save and cancel buttons; both close the modal through
            // data-bs-dismiss.
            builder.AddAttribute(544, "class", "modal-footer");
            builder.AddAttribute(545, "style", "background-color: #F2F2F2;");
            builder.OpenElement(547, "button");
            builder.AddAttribute(548, "class", "btn btn-sm btn-outline-danger btn_outline_danger_additional  standardbutton col-3 py-0");
            builder.AddAttribute(549, "data-bs-dismiss", "modal");
            // Runs ImportCsvData, which looks up hazard statements for every row and then saves
            // only the rows still ticked.
            builder.AddAttribute(550, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ImportCsvData));
            builder.AddContent(552, Loc.Localize("Import_CSV_ButtonSave"));
            builder.CloseElement();
            builder.OpenElement(554, "button");
            builder.AddAttribute(555, "class", "btn btn-sm btn-outline-dark standardbutton col-3 py-0");
            builder.AddAttribute(556, "data-bs-dismiss", "modal");
            // Cancel only clears ShowImportedData; nothing is saved and the rows stay in memory.
            builder.AddAttribute(557, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { ShowImportedData = false; }));
            builder.AddContent(559, Loc.Localize("Import_CSV_ButtonCancel"));
            builder.CloseElement();
            builder.CloseElement();

            // Closes the modal content, dialog and modal, then the row and the outer container
            // opened at the top of the page.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
