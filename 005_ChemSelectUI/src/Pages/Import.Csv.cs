/*
 * Reads a user's CSV file of substance data into an in-memory preview list, normalizes and
 * validates each row, flags rows that clash with substances already stored, and then saves the
 * rows the user leaves selected. OnInputFileChange opens the picked file as a stream, and
 * InsertCsvDataToTemporaryClassCSVHelper then does the rest. It parses the stream with CsvHelper
 * through SubstanceMap, cleans numeric columns with TryParseDecimalNonNegative, checks the CAS and
 * EC formats, runs the three database duplicate checks and opens the preview modal. ImportCsvData
 * later merges hazard statements from the classification lookup into each row, keeps only selected
 * rows and hands them to the data service with the current user id. A parallel JSON handler skips
 * the preview and passes the raw file text straight to the data service. SubstancesCsvImport and
 * uploadResults are the state shared with the page's render code, and shouldRender is held false
 * while an upload handler runs.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Text.RegularExpressions;
using System;
using System.IO;
using System.Threading.Tasks;
using ChemSelectUI.Shared;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
using ChemSelectLib.Interchange;
using ChemSelectUI.Data;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Logging;
using CsvHelper.Configuration;
using CsvHelper;
using System.Text.Json;
using CsvHelper.Configuration.Attributes;
using System.Data;
using Microsoft.Extensions.Primitives;
using System.Linq;

namespace ChemSelectUI.Pages
{
    public partial class Import
    {
        /// <summary>
        /// Preview rows shared by the parser, the duplicate checks, the preview table and
        /// ImportCsvData. The parser replaces the list for each file, and ImportCsvData narrows it
        /// to the selected rows.
        /// </summary>
        private List<IcSubstanceCSV> SubstancesCsvImport = new List<IcSubstanceCSV>();
        /// <summary>
        /// Set true once a CSV has been parsed and the preview opened; the preview's close, cancel
        /// and save actions set it back to false.
        /// </summary>
        private bool ShowImportedData { get; set; }
        private string importFormat { get; set; } = "CSV";

        /// <summary>
        /// These alert texts are rendered only when longer than one character, so the empty default
        /// shows nothing.
        /// </summary>
        private string ErrorMessageDownload { get; set; } = "";
        private string ErrorMessageCSV { get; set; } = "";
        private string ErrorMessageJSON { get; set; } = "";

        [Inject]
        private SubstanceEvaluation SubsEvaluation { get; set; }
        [Inject] private IJSRuntime JS { get; set; }
        [Inject] private NavigationManager Nav { get; set; }
        [Inject] private AccountService Account { get; set; }
        [Inject] private ILogger<Import> Logger { get; set; }
        [Inject] private IDataService DataService { get; set; }
        [Inject] private LocService Loc { get; set; }

        private int AccordionTabNumber { get; set; } = 1;
        /// <summary>
        /// One entry per file picked in the latest upload; each upload handler replaces the list,
        /// and the render code lists the entries with their status.
        /// </summary>
        private List<UploadResult> uploadResults = [];
        /// <summary>
        /// Passed to GetMultipleFiles, which throws when the user picks more files than this, so
        /// each upload handles at most one file.
        /// </summary>
        private int maxAllowedFiles = 1;
        /// <summary>
        /// Holds the data service's result of the last CSV save that had at least one selected row;
        /// the render code shows the success alert while it is true.
        /// </summary>
        private bool ImportSuccessful { get; set; }
        private int CurrentTab { get; set; }


        /// <summary>
        /// Records which accordion header was clicked last, 1 for CSV and 2 for JSON. The render
        /// code uses it only for each header's aria-expanded value, while opening and closing is
        /// done by the collapse data attributes.
        /// </summary>
        void ToggleAccordion(int currentTab)
        {
            CurrentTab = currentTab;
        }

        /// <summary>
        /// Fetches the template workbook bytes from the data service and passes them
        /// Base64-encoded, as a string, to the JavaScript function downloadFileFromBytes together
        /// with the file name; a null result shows a localized error instead.
        /// </summary>
        async Task DownloadFile()
        {
            var excelTemplate = await DataService.GetInterchangeExcelFile();
            if (excelTemplate != null)
            {
                var fileName = "ChemSelectImportTemplate.xlsx";
                var fileContent = Convert.ToBase64String(excelTemplate);
                await JS.InvokeVoidAsync("downloadFileFromBytes", fileName, fileContent);
            }
            else
            {
                ErrorMessageDownload = Loc.Localize("Import_CSV_DownloadExcel_ErrorMessage");
                // Requests a re-render so the alert appears; whether the page actually re-renders
                // is still decided by ShouldRender.
                StateHasChanged();
            }
        }

        /// <summary>
        /// Handler of the preview's save button: it enriches every previewed row with hazard
        /// statements from the classification lookup, then saves only the rows still selected.
        /// </summary>
        private async Task ImportCsvData()
        {
            if (SubstancesCsvImport != null)
            {

                // The lookup runs for every row before the selection filter, so deselected rows
                // are looked up too.
                foreach (var substance in SubstancesCsvImport)
                {
                    // Looks the row up by CAS and EC number; each returned statement is appended
                    // after a space, e.g. "H315" plus results H315 and H335 gives "H315 H315
                    // H335", which RemoveDuplicates reduces to H315 and H335.
                    var classificationResults = await SubsEvaluation.CheckClpList(substance.CAS_Number, substance.EC_Number);
                    if (classificationResults.HStatements != null)
                    {
                        foreach (var hStatementes in classificationResults.HStatements)
                        {
                            substance.H_Statements += " " + hStatementes;
                        }
                    }

                    substance.H_Statements = RemoveDuplicates(substance.H_Statements);
                }

                // extract only selected entries as list
                SubstancesCsvImport = SubstancesCsvImport.Where(x => x.IsSelected == true).ToList();

                // Save data to database
                if (SubstancesCsvImport.Count > 0)
                    ImportSuccessful = await DataService.ImportCsvData(SubstancesCsvImport, Account.UserId);

                // The list now holds only the selected rows. An empty selection skips the data
                // service call and leaves ImportSuccessful unchanged, and hiding the preview with
                // StateHasChanged refreshes the page alerts.
                ShowImportedData = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Merges space-separated hazard codes, treating codes that differ only by leading H
        /// letters as the same and keeping the longest spelling. Example: "315 H319 H315" gives the
        /// keys 315, 319, 315. The third word is longer than the stored "315", so it replaces it,
        /// and the result holds H315 and H319.
        /// </summary>
        static string RemoveDuplicates(string input)
        {
            // Replace 'H?' with 'H' and replace double spaces with single spaces
            string cleanedInput = input.Replace("?", "").Replace("  ", " ");

            // Split the input string into words
            var words = cleanedInput.Split(' ');

            // Create a dictionary to hold the unique words
            var uniqueWords = new Dictionary<string, string>();

            // TrimStart removes every leading H, so "HH315", "H315" and "315" all share the key
            // "315".
            foreach (var word in words)
            {
                // Remove the 'H' prefix and space for comparison
                string key = word.TrimStart('H');

                // Check if the key already exists in the dictionary
                if (!uniqueWords.ContainsKey(key))
                {
                    // First occurrence of a key; a later duplicate of equal length leaves this
                    // spelling in place.
                    uniqueWords[key] = word;
                }
                else
                {
                    // If a duplicate is found, keep the longer version
                    if (uniqueWords[key].Length < word.Length)
                    {
                        uniqueWords[key] = word;
                    }
                }
            }

            // Join the unique words back into a sentence
            string result = string.Join(" ", uniqueWords.Values);
            // One word per distinct key, joined with single spaces.
            return result;
        }

        /// <summary>
        /// Called from the render code for each listed upload. It finds the entry by file name, or
        /// uses a fresh not-uploaded UploadResult if none matches. For an entry that was not
        /// uploaded, it logs the failure and sets ErrorCode 5 before the page shows it.
        /// SingleOrDefault throws if two entries share a name, but with one file per upload the
        /// list holds at most one entry.
        /// </summary>
        private bool DoFileUpload(IList<UploadResult> uploadResults, string fileName, out UploadResult result)
        {
            result = uploadResults.SingleOrDefault(f => f.FileName == fileName)
                     ?? new UploadResult();

            if (!result.Uploaded)
            {
                Logger.LogError("{FileName} not uploaded (Err: 5)", fileName);
                result.ErrorCode = 5;
            }

            return result.Uploaded;
        }

        /// <summary>
        /// Reads content of uploaded csv file and shows it in the import preview
        /// </summary>
        /// <param name="e">Upload File</param>
        private async Task OnInputFileChange(InputFileChangeEventArgs e)
        {
            // A new list drops the status of the previous upload from the page.
            uploadResults = new List<UploadResult>();
            // Rendering stays off until both loops finish, so no half-filled state is shown.
            shouldRender = false;
            // 1024 × 1024 × 100 = 104,857,600 bytes, the largest file OpenReadStream accepts here.
            var maxFileSize = 1024L * 1024L * 100L; // 100 MB

            var files = e.GetMultipleFiles(maxAllowedFiles);
            foreach (var file in files)
            {
                // ErrorCode starts at 255 and is replaced by 6 if the stream cannot be opened, by
                // 0 once the parser returns, or by 10 if reading throws.
                var result = new UploadResult
                {
                    FileName = file.Name,
                    ErrorCode = 255,
                    Uploaded = false,
                    Content = null
                };

                uploadResults.Add(result);

                try
                {
                    // OpenReadStream throws when the file is larger than maxFileSize; the catch
                    // records ErrorCode 6 and leaves Uploaded false, so the second loop skips the
                    // file.
                    var content = new StreamContent(file.OpenReadStream(maxFileSize));
                    result.Content = content;
                    result.Uploaded = true;
                }  catch (Exception ex)
                {
                    Logger.LogInformation("{FileName} not uploaded (Err: 6): {Message}", file.Name, ex.Message);
                    result.ErrorCode = 6;
                }
            }
            // read uploaded files into the preview list

            foreach (var result in uploadResults)
            {
                // Second pass: parses each opened file; entries whose stream could not be opened
                // are skipped.
                if (result.Uploaded == true)
                {
                    StreamContent content = result.Content!;

                    try
                    {
                        // The StreamReader below disposes this stream when its using block ends.
                        Stream stream = await content.ReadAsStreamAsync();
                        using (var reader = new StreamReader(stream))
                        {
                            // Fills SubstancesCsvImport and opens the preview. The parser catches
                            // its own errors and reports them through ErrorMessageCSV, so
                            // ErrorCode 0 is set whenever it returns, and the catch below sees
                            // only failures from getting the stream.
                            await InsertCsvDataToTemporaryClassCSVHelper(reader);
                            result.ErrorCode = 0;
                        }
                    }
                    catch (Exception ex)
                    {

                        Logger.LogError(ex, $"{result.FileName} not stored in database");
                        result.ErrorCode = 10;
                    }
                }
            }

            // Re-enables rendering; the event callback that ran this handler then re-renders the
            // page with the upload list and any alert.
            shouldRender = true;
        }

        /// <summary>
        /// Reads content of uploaded json file and imports to database 
        /// </summary>
        /// <param name="e">Upload File</param>
        private async Task OnInputFileChangeJSON(InputFileChangeEventArgs e)
        {
            // Same upload pattern as the CSV handler, but the file text is sent unparsed to
            // ImportJsonData with the user id and no preview; the localized success or error text
            // goes into ErrorMessageJSON.
            uploadResults = new List<UploadResult>();
            shouldRender = false;
            var maxFileSize = 1024L * 1024L * 100L; // 100 MB

            var files = e.GetMultipleFiles(maxAllowedFiles);
            foreach (var file in files)
            {
                var result = new UploadResult
                {
                    FileName = file.Name,
                    ErrorCode = 255,
                    Uploaded = false,
                    Content = null
                };

                uploadResults.Add(result);

                try
                {
                    var content = new StreamContent(file.OpenReadStream(maxFileSize));
                    result.Content = content;
                    result.Uploaded = true;
                }
                catch (Exception ex)
                {
                    Logger.LogInformation("{FileName} not uploaded (Err: 6): {Message}", file.Name, ex.Message);
                    result.ErrorCode = 6;
                }
            }
            // load file to database

            foreach (var result in uploadResults)
            {
                if (result.Uploaded == true)
                {
                    StreamContent content = result.Content!;

                    try
                    {
                        // Reads the whole file into one string before it is passed on.
                        var jsonString = await content.ReadAsStringAsync();

                        // True gives ErrorCode 0 and the success text; false and an exception both
                        // give ErrorCode 10, a log entry and the error text.
                        bool falls = await DataService.ImportJsonData(jsonString, Account.UserId);
                        {
                            if (falls) {
                                result.ErrorCode = 0;
                                ErrorMessageJSON = Loc.Localize("Import_Json_SuccessMessage");
                            }
                            else
                            {
                                Logger.LogError($"{result.FileName} not stored in database");
                                result.ErrorCode = 10;
                                ErrorMessageJSON = Loc.Localize("Import_Json_ErrorMessage");
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError(ex, $"{result.FileName} not stored in database");
                        result.ErrorCode = 10;
                        ErrorMessageJSON = Loc.Localize("Import_Json_ErrorMessage");
                    }
                }
            }

            shouldRender = true;
        }

        /// <summary>
        /// Uses CsvHelper and StreamReader to read all lines of csv file
        /// Class IcSubstanceCSV has CSV fields defined an would be used like a mapping class
        /// Header field must by the same name as defined in CsvHelper MapClass
        /// </summary>
        private async Task InsertCsvDataToTemporaryClassCSVHelper(StreamReader reader)
        {
            // Any exception from reading, mapping, validation or the duplicate checks lands in the
            // catch, which sets ErrorMessageCSV and skips the preview; rows added before the
            // failure stay in SubstancesCsvImport.
            try
            {
                // Starts a fresh list for each file, so rows from a second upload never mix with
                // the first.
                SubstancesCsvImport = new List<IcSubstanceCSV>();

                // Specify the CSV configuration
                var config = new CsvConfiguration(CultureInfo.InvariantCulture)
                {
                    HasHeaderRecord = true, // Set to false if the CSV doesn't have a header
                    DetectDelimiter = true,
                };

                // The configuration uses InvariantCulture, expects a header row, and lets
                // CsvHelper detect the delimiter from the text instead of assuming a comma.
                using (var csv = new CsvReader(reader, config))
                {
                    // Register the mapping class
                    csv.Context.RegisterClassMap<SubstanceMap>();

                    // Records arrive one at a time as the reader advances; each is a separate
                    // IcSubstanceCSV, so adding it to the list keeps it.
                    await foreach (var record in csv.GetRecordsAsync<IcSubstanceCSV>())
                    {
                        // record.ErrorMessage has to initial for creating objects (but not for imports from json)
                        record.ErrorMessage = "";
                        if (record != null)
                        {

                            // Validate Objects   
                            if (record.SubstanceName.Length > 1 || record.CAS_Number.Length > 1 || record.EC_Number.Length > 1)
                            {
                                // Rows whose name, CAS and EC all have at most one character never
                                // reach this point and are dropped without notice. Numeric columns
                                // become invariant-culture text or empty strings. The last
                                // argument is an exclusive upper limit, and only LogKow and LogKoc
                                // keep negative values.
                                record.H_Statements = record.H_Statements.Replace("?", "");
                                record.VaporPressure_kPa = TryParseDecimalNonNegative(record.VaporPressure_kPa ?? string.Empty, false, 50000);
                                record.WaterSolubility_mg_l = TryParseDecimalNonNegative(record.WaterSolubility_mg_l ?? string.Empty, false, 10000);
                                record.AquaticToxicity_mg_l = TryParseDecimalNonNegative(record.AquaticToxicity_mg_l ?? string.Empty, false, 1000);
                                record.ChronicAquaticToxicity_mg_l = TryParseDecimalNonNegative(record.ChronicAquaticToxicity_mg_l ?? string.Empty, false, 1000);
                                record.BCF = TryParseDecimalNonNegative(record.BCF ?? string.Empty, false, 10000);
                                record.LogKow = TryParseDecimalNonNegative(record.LogKow ?? string.Empty, true, 10000);
                                record.LogKoc = TryParseDecimalNonNegative(record.LogKoc ?? string.Empty, true, 10000);
                                record.HalfLifeAir_days = TryParseDecimalNonNegative(record.HalfLifeAir_days ?? string.Empty, false, 1000);


                                // An invalid identifier does not drop the row. The row stays in
                                // the preview with an error text and is deselected, so it is saved
                                // only if the user ticks it again.
                                if (!IsValidCasNumber(record.CAS_Number))
                                {
                                    record.ErrorMessage += "Invalid CAS Number format. ";
                                    record.IsSelected = false;
                                }

                                if (!IsValidEcNumber(record.EC_Number))
                                {
                                    record.ErrorMessage += "Invalid EC Number format. ";
                                    record.IsSelected = false;
                                }

                                SubstancesCsvImport.Add(record);
                            }
                        }
                    }
                }

                // check for duplicated substance names
                // we need to query the database, therefore we can not simply use linq expressions
                await CheckForDuplicateSubstanceNames();
                // The CAS and EC checks run after the name check and append to the same
                // ErrorMessage, so one row can carry several texts; each check fetches the
                // substance index on its own.
                await CheckForDuplicateCasNumber();
                await CheckForDuplicateEcNumber();

                ShowImportedData = true;
                // The preview flag is set first; the JavaScript function showModal then receives
                // the id of the modal element that the render code builds.
                await JS.InvokeVoidAsync("showModal", "ModalPreview");
            }
            catch (Exception ex)
            {
                // A fixed English text, unlike the localized alerts; the exception details go only
                // to the log.
                ErrorMessageCSV = "An error occurred while trying to read CSV-data from your file. " +
                    "Please check if you created the csv file using the ChemSelect Excel template.";
                Logger.LogError(ex, "Error while reading CSV data from file (Function: InsertCsvDataToTemporaryClassCSVHelper)");
            }



        }

        /// <summary>
        /// Checks import data for duplicate substance names that already exist in database
        /// </summary>
        private async Task CheckForDuplicateSubstanceNames()
        {
            // Nothing to compare in an empty preview; this only logs and returns.
            if (SubstancesCsvImport == null || SubstancesCsvImport.Count == 0)
            {

                Logger.LogInformation("Keine Einträge in SubstancesCsvImport vorhanden.");
                return;
            }

            HashSet<string>? userSubstanceNames = null;

            // get list of all substance names
            var substances = await DataService.substanceIndex();
            // When the index is null or empty, no name can clash and every row is left untouched.
            if (substances != null && substances.Count > 0)
            {
                if (substances.Count > 0)
                {
                    // HashSet<string> compares ordinally here, so "Ethanol" and "ethanol" count as
                    // different names.
                    userSubstanceNames = substances.Select(s => s.SubstanceName).ToHashSet();
                }

                foreach (var item in SubstancesCsvImport)
                {
                    if (userSubstanceNames.Contains(item.SubstanceName))
                    {
                        // The localized text is a format string whose placeholder receives the
                        // substance name. The row is also deselected, so a name clash blocks
                        // saving unless the user ticks the row again.
                        item.ErrorMessage += string.Format(Loc.LocalizeHtml("Import_CSV_Preview_ErrorNameAlreadyExists"), item.SubstanceName!);
                        item.IsSelected = false;
                    }
                }
            }
        }

        /// <summary>
        /// Checks import data for duplicate CAS-Numbers that already exist in database
        /// </summary>
        private async Task CheckForDuplicateCasNumber()
        {
            if (SubstancesCsvImport == null || SubstancesCsvImport.Count == 0)
            {
                return;
            }
            HashSet<string>? userCAS = null;

            // get list of all substances
            var substances = await DataService.substanceIndex();
            if (substances != null && substances.Count > 0)
            {
                if (substances.Count > 0)
                {
                    // Values are compared exactly as stored and read, with no trimming or
                    // reformatting.
                    userCAS = substances.Select(s => s.CAS).ToHashSet();
                }

                foreach (var item in SubstancesCsvImport)
                {
                    // A CAS clash only adds an error text; unlike a name clash, the row stays
                    // selected.
                    if (userCAS.Contains(item.CAS_Number))
                    {
                        item.ErrorMessage += string.Format(Loc.LocalizeHtml("Import_CSV_Preview_ErrorCASAlreadyExists"), item.CAS_Number!);
                    }
                }
            }
        }

        /// <summary>
        /// Checks import data for duplicate ECNumbers that already exist in database
        /// </summary>
        private async Task CheckForDuplicateEcNumber()
        {
            if (SubstancesCsvImport == null || SubstancesCsvImport.Count == 0)
            {
                Logger.LogInformation("Keine Einträge in SubstancesCsvImport vorhanden.");
                return;
            }
            HashSet<string>? userEc = null;

            // get list of all substances
            var substances = await DataService.substanceIndex();
            if (substances != null && substances.Count > 0)
            {
                if (substances.Count > 0)
                {
                    userEc = substances.Select(s => s.EC).ToHashSet();
                }

                foreach (var item in SubstancesCsvImport)
                {
                    // Empty EC numbers are skipped, so rows without one are not matched against
                    // stored entries without one. A clash only adds text and leaves the selection
                    // as it is.
                    if (item.EC_Number != null && item.EC_Number.Length > 0 && userEc.Contains(item.EC_Number))
                    {
                        item.ErrorMessage += string.Format(Loc.LocalizeHtml("Import_CSV_Preview_ErrorECAlreadyExists"), item.EC_Number!);
                    }
                }
            }


        }

        /// <summary>
        /// Empty or whitespace-only input counts as valid. Otherwise the input needs two to seven
        /// digits, two digits and one check digit, joined by hyphens. Example 7732-18-5: the digits
        /// 773218 are weighted 6,5,4,3,2,1 from the left, giving 42+35+12+6+2+8 = 105, and 105 mod
        /// 10 = 5 matches the last part.
        /// </summary>
        private bool IsValidCasNumber(string casNumber)
        {
            // Do not check empty inputs
            if (string.IsNullOrWhiteSpace(casNumber))
            {
                return true;
            }

            // Split the CAS number into its components
            var parts = casNumber.Split('-');
            // Rejects inputs with the wrong number of hyphens before the regex runs.
            if (parts.Length != 3)
                return false;

            // Format regex
            var regex = new Regex(@"^\d{2,7}-\d{2}-\d{1}$");
            // In .NET, \d also matches non-ASCII decimal digits; the int.TryParse step that
            // follows accepts only ASCII digits, so such input still returns false.
            if (!regex.IsMatch(casNumber))
                return false;

            // Parse the components into integers
            if (!int.TryParse(parts[0], out var firstPart) || !int.TryParse(parts[1], out var secondPart) || !int.TryParse(parts[2], out var checkDigit))
                return false;

            // Calculate the check digit
            var numString = parts[0] + parts[1];
            // Each digit is multiplied by its position counted from the right end of the joined
            // first two parts.
            int sum = 0;
            for (int i = 0; i < numString.Length; i++)
            {
                sum += (numString.Length - i) * (numString[i] - '0');
            }
            int calculatedCheckDigit = sum % 10;

            // Compare the calculated check digit with the provided one
            return calculatedCheckDigit == checkDigit;
        }

        /// <summary>
        /// Checks format only: three digits, three digits and one digit joined by hyphens, so
        /// 200-001-8 passes and the last digit is not verified. Empty input counts as valid.
        /// </summary>
        private bool IsValidEcNumber(string ecNumber)
        {
            // Do not check empty inputs
            if (string.IsNullOrWhiteSpace(ecNumber))
            {
                return true;
            }
            // Regex to check for the format ###-###-#
            var regex = new Regex(@"^\d{3}-\d{3}-\d{1}$");
            return regex.IsMatch(ecNumber);
        }


        /// <summary>
        /// Turns a cell into invariant-culture decimal text or an empty string, and commas become
        /// dots first, so "1,5" gives "1.5". When negatives are not allowed, negative values and
        /// zero both give "". Unparsable text or any value at or above maxValue also gives "". With
        /// negatives allowed, "-0.5" under a limit of 10000 stays "-0.5".
        /// </summary>
        private static string TryParseDecimalNonNegative(string value, bool AllowNegativeNumber, decimal maxValue)
        {
            value = value.Replace(",", ".");
            // NumberStyles.Any also accepts surrounding whitespace, a leading or trailing sign,
            // parentheses, a currency symbol and an exponent.
            if (decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal result))
            {
                if (!AllowNegativeNumber)
                {
                    result = result < 0 ? 0 : result;

                    if (result == 0)
                        return string.Empty;
                }


                // The limit is exclusive, so 50000 with a limit of 50000 returns "". decimal keeps
                // its scale, so "2.50" comes back as "2.50".
                if (result < maxValue)
                {
                    return result.ToString(CultureInfo.InvariantCulture);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Binds each CSV header text to a property; the header row must use these names exactly.
        /// By default CsvHelper throws when a mapped header is missing, and the parser's catch
        /// turns that into the CSV error message.
        /// </summary>
        private class SubstanceMap : ClassMap<IcSubstanceCSV>
        {
            public SubstanceMap()
            {
                Map(m => m.SubstanceName, true).Name("SubstanceName");
                Map(m => m.CAS_Number, true).Name("CAS-Number");
                Map(m => m.EC_Number, true).Name("EC-Number");
                Map(m => m.H_Statements, true).Name("H-Phrases");
                Map(m => m.Inorganic, true).Name("Inorganic");
                Map(m => m.Solid, true).Name("Solid");
                Map(m => m.VaporPressure_kPa, true).Name("VaporPressure(kPa)");
                Map(m => m.WaterSolubility_mg_l, true).Name("WaterSolubility(mg/l)");
                Map(m => m.AquaticToxicity_mg_l, true).Name("AquaticToxicity(mg/l)");
                Map(m => m.ChronicAquaticToxicity_mg_l, true).Name("ChronicAquaticToxicity(mg/l)");
                Map(m => m.Biodegradability_tests, true).Name("Biodegradability(tests)");
                Map(m => m.BCF, true).Name("BCF");
                Map(m => m.LogKow, true).Name("LogKow");
                Map(m => m.LogKoc, true).Name("LogKoc");
                Map(m => m.HalfLifeAir_days, true).Name("HalfLifeAir(days)");
                Map(m => m.SupplierName, true).Name("SupplierName");
            }
        }

        /// <summary>
        /// Returns the character right after knownHeader in firstLine, e.g.
        /// "SubstanceName;CAS-Number" with "SubstanceName" gives ';'. When the header ends the
        /// line, '|' is returned.
        /// </summary>
        public static char DetectSeparator(string firstLine, string knownHeader)
        {
            int index = firstLine.IndexOf(knownHeader) + knownHeader.Length;

            if (index < firstLine.Length)
            {
                return firstLine[index];
            }

            return '|'; // Default
        }
    }
}
