/*
 * Edits the set of hazard-phrase entries linked to one substance, which OnInitializedAsync loads
 * using the route Id. Changes arrive through typed codes (SearchHPhrase, GetHPhrasesFiltered),
 * through a checkbox list (SelectItemInHPhraseList, SaveSelectionFromList), through the bulk
 * buttons (NotClassified, NoInformation, NotClassifiedCertainRange) and through single removals.
 * Every path changes Substance.Substance_HPhrases in memory, then writes the whole substance
 * through Save. HPhrasesList mirrors those entries as checkboxes and is rebuilt by
 * UpdateHPhrasesList, and InitializeUI derives per-series flags from the same entries.
 * OnInitializedAsync must run first, because it creates the Substance and EditContext that the
 * other methods use.
 */
#pragma warning disable BL0005 // Component parameter should not be set outside of its component.

using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace ChemSelectUI.Pages
{
    [Route("/substance/hphrases/{Id?}")]
    public partial class SubstanceHPhrases
    {
        [Inject]
        private IJSRuntime JsRuntime { get; set; }
        [Inject]
        private SubstanceEvaluation SubsEvaluation { get; set; }

        // id is the id of the substance, which is transferred as a parameter
        [Parameter]
        public string Id { get; set; }

        [Inject]
        private NavigationManager? Nav { get; set; }
        [Inject]
        private IDataService? Data { get; set; }
        [Inject]
        private LocService? Loc { get; set; }

        /// <summary>
        /// The view model the page is bound to; its Substance_HPhrases collection is the working
        /// set that every edit changes and Save sends to the data service.
        /// </summary>
        public SubstanceViewModel? Substance { get; set; }

        /// <summary>
        /// Created in OnInitializedAsync from Substance; Save consults its validation messages, so
        /// saving needs a loaded substance.
        /// </summary>
        private EditContext EditContext;
        private bool Error;
        private string ErrorMessage = string.Empty;
        /// <summary>
        /// Busy and SavePending together serialize Save: Busy marks a running update, and
        /// SavePending records that another save was asked for meanwhile.
        /// </summary>
        private bool Busy;
        private bool SavePending;
        private bool ShowInputHelp;
        private string InputSearch { get; set; } = string.Empty;
        private string Message { get; set; } = string.Empty;
        private string HiddenMessage { get; set; } = string.Empty;
        /// <summary>
        /// Full phrase catalogue with IsSelected flags for the checkbox view; UpdateHPhrasesList
        /// rebuilds it from Data.hPhraseIndex and the substance's entries.
        /// </summary>
        private List<HPhraseViewModel>? HPhrasesList;
        /// <summary>
        /// Per-series flags set by InitializeUI: true once the 200, 300 or 400 series holds an
        /// entry other than its "-1", "-2" or "-3" placeholder.
        /// </summary>
        private bool? HPhrases200AlreadyIdentified = false;
        private bool? HPhrases300AlreadyIdentified = false;
        private bool? HPhrases400AlreadyIdentified = false;
        /// <summary>
        /// Set by CheckClpList; the code here only ever sets it to true, never back to false.
        /// </summary>
        private bool SubstanceIsOnClpList = false;

        private int HPhraseSelected { get; set; }
        private bool ShowSelectionList { get; set; } = false;

        /// <summary>
        /// Maps the special ids to localized labels: "1"/"2"/"3" use the NoHarm keys,
        /// "-1"/"-2"/"-3" the Null keys and "10"/"20"/"30" the NoInfo keys, in series order 2, 3,
        /// 4. Any other id, such as "-11", is returned unchanged.
        /// </summary>
        private string ReplaceCertainHPhraseShortcuts(string hPhraseId)
        {
            if (hPhraseId == "1")
                return Loc.Localize("H2NoHarm");
            if (hPhraseId == "2")
                return Loc.Localize("H3NoHarm");
            if (hPhraseId == "3")
                return Loc.Localize("H4NoHarm");
            if (hPhraseId == "-1")
                return Loc.Localize("H2Null");
            if (hPhraseId == "-2")
                return Loc.Localize("H3Null");
            if (hPhraseId == "-3")
                return Loc.Localize("H4Null");
            if (hPhraseId == "10")
                return Loc.Localize("H2NoInfo");
            if (hPhraseId == "20")
                return Loc.Localize("H3NoInfo");
            if (hPhraseId == "30")
                return Loc.Localize("H4NoInfo");
            return hPhraseId;
        }

        /// <summary>
        /// Triggers hphrase-search on clicking enter in visible input field
        /// </summary>
        /// <param name="e"></param>
        private void HandleKeyDownInputSearch(KeyboardEventArgs e)
        {
            // Other keys do nothing, so the search runs only on Enter; SearchHPhrase is not
            // awaited here.
            if (e.Key == "Enter")
            {
                SearchHPhrase();
            }
        }

        /// <summary>
        /// Replaces the substance's entries with exactly the checked items of HPhrasesList, saves,
        /// closes the list and reloads the page state.
        /// </summary>
        private async Task SaveSelectionFromList()
        {
            var hPhraseIndex = await Data.hPhraseIndex();
            // Clearing first means any unchecked item is dropped from the substance.
            Substance.Substance_HPhrases.Clear();
            foreach (var item in HPhrasesList.Where(x => x.IsSelected).ToList())
            {
                // New entries carry only the two ids, with no HPhrase object attached.
                Substance_HPhraseViewModel sub_hphrase = new Substance_HPhraseViewModel()
                {
                    SubstanceId = Substance.Id,
                    HPhraseId = item.Id
                };
                Substance.Substance_HPhrases.Add(sub_hphrase);
            }
            await Save();
            ShowHideSelectionList(false);
            // Rerunning initialization reads the substance back from Data and rebuilds
            // HPhrasesList and the flags from the stored state.
            await OnInitializedAsync();
        }

        /// <summary>
        /// Rebuilding the list from Substance discards checkbox changes that were never saved.
        /// </summary>
        private async Task CancelSelectionFromList()
        {
            ShowHideSelectionList(false);
            await UpdateHPhrasesList();
        }

        /// <summary>
        /// Keeps a series' checkboxes consistent: a special entry excludes the series' regular
        /// phrases, and a regular phrase excludes the series' special entries.
        /// </summary>
        private void SelectItemInHPhraseList(HPhraseViewModel item)
        {
            // "leer" counts as special for every series; the other special ids are added by which
            // digits appear in the clicked item's Serie.
            List<string> specialHPhrases = new List<string>() { "leer" };
            if (item.Serie.Contains("2"))
                specialHPhrases.AddRange(new string[] { "1", "-1", "-11", "10" });
            if (item.Serie.Contains("3"))
                specialHPhrases.AddRange(new string[] { "2", "-2", "20" });
            if (item.Serie.Contains("4"))
                specialHPhrases.AddRange(new string[] { "3", "-3", "30" });


            // Example: checking Id "2" with Serie "300" unchecks every other item whose Serie is
            // exactly "300".
            if (specialHPhrases.Contains(item.Id))
            {
                if (item.IsSelected)
                {
                    HPhrasesList.Where(x => x.Serie == item.Serie & x.Id != item.Id).ToList().ForEach(x => x.IsSelected = false);
                }
            }
            else
            {
                // Vorsichtsmaßnahme, falls nicht über die Checkbox der special-Parameter ausgewählt wird, 
                // sondern durch einen anderen Code (bspw. Radio-Button deaktiviert), wir setzen ihn dann zurück auf 
                // nicht ausgewählt
                if (item.IsSelected)
                {
                    // Example: checking a regular phrase in Serie "200" unchecks "leer", "1",
                    // "-1", "-11" and "10".
                    HPhrasesList.Where(x => specialHPhrases.Contains(x.Id)).ToList().ForEach(x => x.IsSelected = false);
                }
            }
        }

        private void ShowHideSelectionList(bool showList)
        {
            ShowSelectionList = showList;
        }

        /// <summary>
        /// Removes one entry, and if its series is left empty, adds that series' placeholder ("-1",
        /// "-2" or "-3") so the series is never left without an entry.
        /// </summary>
        private async Task RemoveHPhraseNew(string hPhraseId)
        {
            // The view (HTML) is bound to the variable Substance. 
            Substance_HPhraseViewModel item = this.Substance.Substance_HPhrases.Where(x => x.HPhraseId == hPhraseId).First();
            this.Substance.Substance_HPhrases.Remove(item);
            // Each series test reads the removed item's HPhrase, so entries need their HPhrase
            // object set here.
            if (item.HPhrase.Serie.Contains("2"))
            {
                if (this.Substance.Substance_HPhrases.Where(x => x.HPhrase.Serie.Contains("2")).Count() == 0)
                {
                    var hPhrases = await Data.hPhraseIndex();
                    var hphrase = hPhrases.Where(x => x.Id == "-1").First();
                    this.Substance.Substance_HPhrases.Add(new Substance_HPhraseViewModel
                    {
                        SubstanceId = item.SubstanceId,
                        HPhraseId = "-1",
                        HPhrase = hphrase
                    });
                }
            }
            if (item.HPhrase.Serie.Contains("3"))
            {
                if (this.Substance.Substance_HPhrases.Where(x => x.HPhrase.Serie.Contains("3")).Count() == 0)
                {
                    var hPhrases = await Data.hPhraseIndex();
                    var hphrase = hPhrases.Where(x => x.Id == "-2").First();
                    this.Substance.Substance_HPhrases.Add(new Substance_HPhraseViewModel
                    {
                        SubstanceId = item.SubstanceId,
                        HPhraseId = "-2",
                        HPhrase = hphrase
                    });
                }
            }
            if (item.HPhrase.Serie.Contains("4"))
            {
                if (this.Substance.Substance_HPhrases.Where(x => x.HPhrase.Serie.Contains("4")).Count() == 0)
                {
                    var hPhrases = await Data.hPhraseIndex();
                    var hphrase = hPhrases.Where(x => x.Id == "-3").First();
                    this.Substance.Substance_HPhrases.Add(new Substance_HPhraseViewModel
                    {
                        SubstanceId = item.SubstanceId,
                        HPhraseId = "-3",
                        HPhrase = hphrase
                    });
                }
            }
            // Saving comes before the list rebuild, so the checkboxes show the stored set,
            // placeholder included.
            await Save();
            // The message joins two localized parts around the removed id.
            HiddenMessage = Loc.Localize("SD_HPhraseMessageRemovedPart1") + hPhraseId + " " + Loc.Localize("SD_HPhraseMessageRemovedPart2");
            await UpdateHPhrasesList();
            // The flags are recomputed because a removal can turn a series back into
            // placeholder-only.
            InitializeUI();
        }


        /// <summary>
        /// Use for row under 200er, 300er or 400er headline, which sets the entire 200er, 300er or 400er section no classified
        /// </summary>
        /// <param name="Range">Serie is 200, 300 or 400</param>
        /// <returns></returns>
        private async Task NotClassifiedCertainRange(string Range)
        {

            // Maps the range to its "not classified" id; an unknown range keeps the default "1".
            string IdForNotClassified = "1";
            switch (Range)
            {
                case "200":
                    IdForNotClassified = "1";
                    break;
                case "300":
                    IdForNotClassified = "2";
                    break;
                case "400":
                    IdForNotClassified = "3";
                    break;
            }
            // Remove all H-phrases of the range
            this.Substance.Substance_HPhrases.RemoveAll(x => x.HPhrase.Serie == Range);
            var hPhrases = await Data.hPhraseIndex();
            // Normally leaves one phrase, so exactly one entry is added, unless the catalogue
            // lacks that id.
            hPhrases = hPhrases.Where(x => x.Id == IdForNotClassified).ToList();
            // Add standard 'keine relevanten Gefahren'
            foreach (var hphrase in hPhrases)
            {
                this.Substance.Substance_HPhrases.Add(new Substance_HPhraseViewModel
                {
                    SubstanceId = this.Substance.Id,
                    HPhraseId = hphrase.Id,
                    HPhrase = hphrase
                });
            }
            await Save();
            // For an unknown range no case matches and HiddenMessage keeps its previous text.
            switch (Range)
            {
                case "200":
                    HiddenMessage = Loc.Localize("SD_HPhraseMessagePcNotClassifiedExecuted");
                    break;
                case "300":
                    HiddenMessage = Loc.Localize("SD_HPhraseMessageHumanNotClassifiedExecuted");
                    break;
                case "400":
                    HiddenMessage = Loc.Localize("SD_HPhraseMessageEnvironmentNotClassifiedExecuted");
                    break;
            }
            InputSearch = string.Empty;
            await UpdateHPhrasesList();
            StateHasChanged();
        }

        /// <summary>
        /// Replaces all entries with "1", "2" and "3", asking for confirmation only when real
        /// entries would be lost.
        /// </summary>
        private async Task NotClassified()
        {
            // True when any entry is not a placeholder. An empty list makes All true, so the flag
            // is false and no prompt appears; a list holding only "-1" and "-3" skips the prompt
            // as well.
            var HPhraseHasValues = !this.Substance.Substance_HPhrases.All(x => x.HPhrase.Id == "-1" || x.HPhrase.Id == "-2" || x.HPhrase.Id == "-3");
            if (HPhraseHasValues)
            {
                string confirmMessage = Loc.Localize("SD_HPhraseMessageNotClassified");
                // Uses the browser's confirm dialog; declining leaves the substance untouched.
                Boolean refreshConfirm = await JsRuntime.InvokeAsync<bool>("confirm", confirmMessage);
                if (!refreshConfirm)
                {
                    return;
                }
            }

            this.Substance.Substance_HPhrases.Clear();
            var hPhrases = await Data.hPhraseIndex();
            // Bitwise | on bools evaluates every operand but gives the same result as ||.
            hPhrases = hPhrases.Where(x => x.Id == "1" | x.Id == "2" | x.Id == "3").ToList();

            foreach (var hphrase in hPhrases)
            {
                this.Substance.Substance_HPhrases.Add(new Substance_HPhraseViewModel
                {
                    SubstanceId = this.Substance.Id,
                    HPhraseId = hphrase.Id,
                    HPhrase = hphrase
                });
            }
            await Save();
            // Unlike the other bulk actions, this message is a fixed string rather than a
            // localized key.
            HiddenMessage = "Alle Kategorien wurden auf 'nicht eingestuft' gesetzt.";
            InputSearch = string.Empty;
            await UpdateHPhrasesList();
            StateHasChanged();
        }



        /// <summary>
        /// Checks whether the substance is on the clp-list; if so, SubstanceIsOnClpList is set true
        /// </summary>
        /// <returns></returns>
        private async Task CheckClpList()
        {
            // The lookup uses both the CAS and EC numbers of the loaded substance.
            var clpListViewModel = await SubsEvaluation.CheckClpDataTable(Substance.CAS, Substance.EC);
            // A returned model counts as a hit only when its Substance text is longer than three
            // characters; null or shorter values leave the flag unchanged.
            if (clpListViewModel != null && clpListViewModel.Substance.Length > 3)
            {
                SubstanceIsOnClpList = true;
            }
        }

        /// <summary>
        /// Sets all H-Statements to "no information"
        /// </summary>
        /// <returns></returns>
        private async Task NoInformation()
        {
            var confirmMessage = Loc.Localize("SD_HPhraseMessageNoInformation");
            Boolean refreshConfirm = await JsRuntime.InvokeAsync<bool>("confirm", confirmMessage);
            if (!refreshConfirm)
            {
                return;
            }

            this.Substance.Substance_HPhrases.Clear();
            var hPhrases = await Data.hPhraseIndex();
            // Keeps the "10", "20" and "30" catalogue entries, which replace every existing entry.
            hPhrases = hPhrases.Where(x => x.Id == "10" | x.Id == "20" | x.Id == "30").ToList();

            foreach (var hphrase in hPhrases)
            {
                this.Substance.Substance_HPhrases.Add(new Substance_HPhraseViewModel
                {
                    SubstanceId = this.Substance.Id,
                    HPhraseId = hphrase.Id,
                    HPhrase = hphrase
                });
            }
            await Save();
            HiddenMessage = Loc.Localize("SD_HPhraseMessageNoInformationExecuted");
            InputSearch = string.Empty;
            await UpdateHPhrasesList();
            StateHasChanged();
        }

        /// <summary>
        /// Setzen der H-Sätze über das Eingabefeld
        /// </summary>
        private async void SearchHPhrase()
        {
            // These H-Phrases are "Übergeordnet" and must be altered, if all other H-Phrases are deleted or not selected
            List<string> listSpecialHPhrases = new List<string>() { "1", "-1", "10", "-11" };

            // Only codes that GetHPhrasesFiltered recognized are applied; unrecognized words
            // appear only in Message.
            var FoundHPhrases = await GetHPhrasesFiltered();
            if (FoundHPhrases != null && FoundHPhrases.Count > 0)  // Input had H phrases, so the valid observable collection gets filled
            {
                foreach (var item in FoundHPhrases)
                {
                    if(Substance != null)
                    {
                        // Removal of special hphrase for serie if one from serie has been chosen
                        if (item.Serie.Contains("2"))
                        {
                            // Remove H1 or H-1
                            try
                            {
                                // First throws when the series has no special entry; the empty
                                // catch then skips both the removal and the checkbox reset. Only
                                // one special entry per series is removed each time.
                                Substance.Substance_HPhrases.Remove(Substance.Substance_HPhrases.Where(x => x.HPhraseId == "1" || x.HPhraseId == "-1" || x.HPhraseId == "10" || x.HPhraseId == "-11").First());
                                HPhrasesList.Where(x => x.Id == "1" || x.Id == "-1" || x.Id == "10" || x.Id == "-11").ToList().ForEach(x => x.IsSelected = false);
                                HPhrasesList.Where(x => x.Id == item.Id).FirstOrDefault().IsSelected = true;
                            }
                            catch (Exception)
                            {
                            }
                        }
                        // Serie is tested with Contains, so "300" matches "3" and each found
                        // phrase affects only its own series' special entries.
                        if (item.Serie.Contains("3"))
                        {
                            // Remove H2 or H-2
                            try
                            {
                                Substance.Substance_HPhrases.Remove(Substance.Substance_HPhrases.Where(x => x.HPhraseId == "2" || x.HPhraseId == "-2" || x.HPhraseId == "20").First());
                                HPhrasesList.Where(x => x.Id == "2" || x.Id == "-2" || x.Id == "20").ToList().ForEach(x => x.IsSelected = false);
                            }
                            catch (Exception)
                            {
                            }
                        }
                        if (item.Serie.Contains("4"))
                        {
                            // Remove H3 or H-3
                            try
                            {
                                Substance.Substance_HPhrases.Remove(Substance.Substance_HPhrases.Where(x => x.HPhraseId == "3" || x.HPhraseId == "-3" || x.HPhraseId == "30").First());
                                HPhrasesList.Where(x => x.Id == "3" || x.Id == "-3" || x.Id == "30").ToList().ForEach(x => x.IsSelected = false);
                            }
                            catch (Exception)
                            {
                            }
                        }
                        // The matched phrase comes from the same catalogue, so its id is expected
                        // in HPhrasesList.
                        HPhrasesList.Where(x => x.Id == item.Id).FirstOrDefault().IsSelected = true;
                        // The Any check keeps a code typed twice, or already present, from being
                        // added again.
                        if (Substance.Substance_HPhrases.Any(x => x.HPhraseId == item.Id) == false)
                        {
                            Substance.Substance_HPhrases.Add(
                            new Substance_HPhraseViewModel()
                            {
                                SubstanceId = Substance.Id,
                                HPhraseId = item.Id,
                                HPhrase = item
                            });
                        }
                    }
                }
                // Alternates between two texts, so consecutive successful searches always change
                // the value.
                HiddenMessage = HiddenMessage == "H-Sätze wurden modifiziert" ? "H-Sätze erfolgreich modifiziert!" : "H-Sätze wurden modifiziert";
            }
            // The save runs even when no code was recognized.
            await Save();
            InputSearch = string.Empty;
            StateHasChanged();
        }

        /// <summary>
        /// Initializes UI for NotClassified-Buttons
        /// </summary>
        private void InitializeUI()
        {
            // Each flag is recomputed only when the substance has entries; with an empty list the
            // three flags keep their earlier values.
            if (Substance?.Substance_HPhrases != null && Substance.Substance_HPhrases.Any())
                HPhrases200AlreadyIdentified = Substance.Substance_HPhrases.Any(x => x.HPhrase.Serie == "200" && x.HPhrase.Id != "-1");

            if (Substance?.Substance_HPhrases != null && Substance.Substance_HPhrases.Any())
                HPhrases300AlreadyIdentified = Substance.Substance_HPhrases.Any(x => x.HPhrase.Serie == "300" && x.HPhrase.Id != "-2");

            if (Substance?.Substance_HPhrases != null && Substance.Substance_HPhrases.Any())
                HPhrases400AlreadyIdentified = Substance.Substance_HPhrases.Any(x => x.HPhrase.Serie == "400" && x.HPhrase.Id != "-3");

        }

        /// <summary>
        ///  Selects the H-phrases regarding the input-field
        /// </summary>
        /// <returns></returns>
        private async Task<List<HPhraseViewModel>> GetHPhrasesFiltered()
        {
            // Collects one notice per unrecognized word, each ending in " |".
            string strMessage = string.Empty;
            List<HPhraseViewModel> hPhrases = new List<HPhraseViewModel>();
            try
            {
                var hPhraseList = await Data.hPhraseIndex();

                // Splitting on single spaces turns double spaces into empty words, and the length
                // filter below drops them.
                string[] strWords = InputSearch.Split(' ');

                if (hPhraseList != null)
                {
                    foreach (var word in strWords)
                    {
                        // Words of one or two characters are skipped without a notice.
                        if (word.Length > 2)
                        {
                            // The typed word must name an id whole, and the first hit wins.
                            var foundHPhrase = hPhraseList.Where(x => SubstanceEvaluation.IsTypedCode(x.Id, word))
                            .FirstOrDefault();

                            if (foundHPhrase != null)
                            {
                                hPhrases.Add(foundHPhrase);
                            }
                            else
                            {
                                // Example: an unmatched word "abc" adds the localized
                                // not-recognized text, then " 'abc' |".
                                strMessage = strMessage + Loc.Localize("SD_HPhraseInputNotRecognized") + " '" + word + "' |";
                            }
                        }
                    }
                    // Message is overwritten on every run where the catalogue loads, which clears
                    // notices from an earlier search.
                    Message = strMessage;
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a catalogue load error, is reported in Message, and the
                // phrases found so far are still returned.
                Message = "Error in GetHPhrasesFiltered: " + ex.Message;
            }
            return hPhrases;
        }

        /// <summary>
        /// Speichern der aktualisierten Stoffdaten
        /// </summary>
        private async Task Save()
        {
            // Any validation message blocks the save without a notice.
            if (EditContext.GetValidationMessages().Count() == 0)
            {
                // A save that arrives while another is running is made once that one has
                // finished, with the caller's in-memory changes.
                if (Busy)
                {
                    // Example: a second Save during the first update only sets SavePending; the
                    // first then saves again once, and several waiting callers collapse into that
                    // single extra save.
                    SavePending = true;
                    return;
                }
                Busy = true;
                if (Substance != null)
                {
                    try
                    {
                        // IsChanged is set before every update, marking the substance as modified
                        // for the data service.
                        Substance.IsChanged = true;
                        await Data.substanceUpdate(Substance);
                        Error = false;
                        Busy = false;
                    }
                    catch (Exception ex)
                    {
                        // Failures are shown through Error and ErrorMessage rather than thrown;
                        // Busy is released on both paths so later saves can run.
                        Error = true;
                        ErrorMessage = ex.Message;
                        Busy = false;
                    }
                    if (SavePending)
                    {
                        SavePending = false;
                        // The repeat sends the current in-memory Substance, which holds every
                        // change made while the first update ran.
                        await Save();
                    }
                }
            }
        }

        /// <summary>
        /// Update HPhrasesList with preselected checkboxes regarding existing H-phrases in database
        /// </summary>
        private async Task UpdateHPhrasesList()
        {
            // Each rebuild starts from a freshly fetched catalogue, and selections are then
            // reapplied from the substance's entries.
            HPhrasesList = await Data.hPhraseIndex();
            // Preselect from database
            foreach (Substance_HPhraseViewModel item in Substance.Substance_HPhrases)
            {
                HPhrasesList.Where(x => x.Id == item.HPhraseId).FirstOrDefault().IsSelected = true;
            }
            // Checked items come first, then ids in string order, so "10" sorts before "2".
            HPhrasesList = HPhrasesList.OrderByDescending(x => x.IsSelected).ThenBy(x => x.Id).ToList();
        }

        /// <summary>
        /// Runs only when a route Id is present; otherwise Substance and EditContext stay unset and
        /// the page methods cannot work.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            if (Id != null)
            {
                try
                {
                    // The order matters: the EditContext and list need the substance, and
                    // InitializeUI reads the entries after the list rebuild.
                    Substance = await Data.substanceRead(Id);
                    EditContext = new EditContext(Substance);
                    await UpdateHPhrasesList();
                    await CheckClpList();   // Substance check, if on CLP-List
                    InitializeUI();
                    Error = false;
                }
                catch (Exception ex)
                {
                    // A failed step is reported on the page, and later steps of initialization are
                    // skipped.
                    ErrorMessage = ex.Message;
                    Error = true;
                }
            }
        }
    }

}
