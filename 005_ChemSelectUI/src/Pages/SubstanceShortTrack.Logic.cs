/*
 * Backs the short-track substance page. It loads one substance by its route id, together with
 * supplier, picklist and use-case lists, and lets the user build the substance's H-phrase list.
 * Phrases come in through the search box, the no-information action or the not-classified actions,
 * and each of these paths ends in Save, which writes the whole substance through the data service.
 * Save runs only when the EditContext built in OnInitializedAsync has no validation messages, and
 * it uses the shared Busy flag to run one update at a time. Placeholder entries are swapped in and
 * out per series, so a series left without phrases gets its not-classified entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ChemSelectLib;
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.JSInterop;

namespace ChemSelectUI.Pages
{
    [Route("/substance/shorttrack/{Id?}")]
    public partial class SubstanceShortTrack: ComponentBase
    {
        [Inject]
        IJSRuntime JsRuntime { get; set; }


        [Inject]
        SubstanceEvaluation substanceEvaluation { get; set; }

        [Inject]
        NavigationManager Nav { get; set; }

        [Inject]
        IDataService Data { get; set; }
        [Inject]
        LocService Loc { get; set; }
        /// <summary>
        /// Built over Substance in OnInitializedAsync. Save reads its validation messages and skips
        /// the update while any exist.
        /// </summary>
        private EditContext EditContext;

        /// <summary>
        /// Error and ErrorMessage are set together by Save, CalculateResources and
        /// OnInitializedAsync. Success is set only by Save, which clears it again after the notice
        /// delay.
        /// </summary>
        private string ErrorMessage = string.Empty;
        private bool Error = false;

        private bool Success = false;

        /// <summary>
        /// Holds the localized not-recognized notices from GetHPhrasesFiltered, or its exception
        /// text.
        /// </summary>
        private string Message { get; set; } = string.Empty;
        /// <summary>
        /// Free text from the H-phrase search box. It is split on single spaces and cleared after
        /// each search or not-classified action.
        /// </summary>
        private string InputSearch { get; set; } = string.Empty;
        private bool ShowInputHelp { get; set; } = false;

        public SubstanceViewModel Substance { get; set; }


        [Parameter]
        public string? Id { get; set; }
        private int tempPBT { get; set; }
        public List<SupplierViewModel> SupplierList { get; set; }
        private List<PicklistViewModel> PickListPbtProperties { get; set; }
        private List<PicklistViewModel> PickListTransport { get; set; }
        private List<PicklistViewModel> PickListEndocrine { get; set; }
        private List<PicklistViewModel> PickListPbtHalflife { get; set; }
        private List<PicklistViewModel> PickListVaporPressure { get; set; }
        private List<PicklistViewModel> PickListDust { get; set; }
        private List<PicklistViewModel> PickListWaterSolubility { get; set; }
        private List<PicklistViewModel> PickListPmtProperties { get; set; }
        private List<PicklistViewModel> PickListEndocrineProperties { get; set; }
        private List<PicklistViewModel> PicklistGreenhouse { get; set; }
        private List<PicklistViewModel> PicklistCO2 { get; set; }
        private List<PicklistViewModel> PicklistOzoneDepletion { get; set; }
        private List<PicklistViewModel> PicklistResourcesEnergy { get; set; }
        private List<PicklistViewModel> PicklistResourcesWater { get; set; }
        private List<PicklistViewModel> PicklistResourcesRenewable { get; set; }
        private List<PicklistViewModel> PickListGasRelease { get; set; }
        private List<UseCaseViewModel> PicklistUseCases { get; set; }
        /// <summary>
        /// Shared lock for Save: true while an update and its success notice are running.
        /// </summary>
        public bool Busy { get; set; }

        /// <summary>
        /// Asks the browser to confirm, then replaces the whole H-phrase list with the index
        /// entries whose ids are 10, 20 and 30 and saves once. Cancelling leaves everything
        /// unchanged.
        /// </summary>
        private async Task NoInformation()
        {
            string Check = Loc.Localize("SD_HPhraseMessageNoInformation");
            bool Confirm = await JsRuntime.InvokeAsync<bool>("confirm",Check);
            if (!Confirm) return;

            // Clear drops every phrase of every series, not only the placeholders.
            Substance.Substance_HPhrases.Clear();
            List<HPhraseViewModel> tempXX = await Data.hPhraseIndex();
            tempXX = tempXX.Where(x => x.Id == "10" | x.Id == "20" | x.Id == "30").ToList();

            foreach (var item in tempXX)
            {
                Substance.Substance_HPhrases.Add(new Substance_HPhraseViewModel
                {
                    SubstanceId = Substance.Id,
                    HPhraseId = item.Id,
                    HPhrase = item
                });
            }
            await Save();
            InputSearch = string.Empty;
            StateHasChanged();
        }
        /// <summary>
        /// Marks series 200, 300 and 400 as not classified in turn; each call replaces that series'
        /// phrases with its entry 1, 2 or 3.
        /// </summary>
        private async Task NotClassified()
        {
            

            // Each call saves separately, so this gives three saves. A save that arrives while
            // another runs waits for it to finish.
            await NotClassifiedCertainRange("200");
            await NotClassifiedCertainRange("300");
            await NotClassifiedCertainRange("400");
            
        }
        /// <summary>
        /// Only the Enter key starts a search. SearchHPhrase is async void, so this handler returns
        /// before the search and its save finish.
        /// </summary>
        private void HandleKeyDownInputSearch(KeyboardEventArgs e)
        {
            if (e.Key == "Enter")
            {
                SearchHPhrase();
            }
        }
        /// <summary>
        /// Adds each recognized phrase that is not yet on the substance, first removing the
        /// placeholder of its series. A phrase whose Serie contains "2" removes one entry with id
        /// 1, -1, 10 or -11, and "3" and "4" work the same way with their own ids. It saves even
        /// when no word was recognized.
        /// </summary>
        private async void SearchHPhrase()
        {
            List<HPhraseViewModel> HP = await GetHPhrasesFiltered();
            if (HP != null && HP.Count > 0)
            {
                foreach (var item in HP)
                {
                    if(Substance != null)
                    {
                        // Delete same H-Phrase
                        if (item.Serie.Contains("2"))
                        {
                            try
                            {
                                // First throws when no placeholder is present; the empty catch
                                // then leaves the list as it is. Only the first match is removed.
                                Substance.Substance_HPhrases.Remove(Substance.Substance_HPhrases.Where(x => x.HPhraseId == "1" || x.HPhraseId == "-1" || x.HPhraseId == "10" || x.HPhraseId == "-11").First());
                            }
                            catch (Exception e)
                            {


                            }
                        }
                        if (item.Serie.Contains("3"))
                        {
                            try
                            {
                                Substance.Substance_HPhrases.Remove(Substance.Substance_HPhrases.Where(x => x.HPhraseId == "2" || x.HPhraseId == "-2" || x.HPhraseId == "20").First());
                            }
                            catch (Exception e)
                            {


                            }
                        }

                        if (item.Serie.Contains("4"))
                        {
                            try
                            {
                                Substance.Substance_HPhrases.Remove(Substance.Substance_HPhrases.Where(x => x.HPhraseId == "3" || x.HPhraseId == "-3" || x.HPhraseId == "30").First());
                            }
                            catch (Exception e)
                            {


                            }
                        }

                        // Ids already on the list are skipped, so typing the same code twice adds
                        // it once.
                        if (!Substance.Substance_HPhrases.Any(x => x.HPhraseId == item.Id)) // if not exisiting
                        {
                            Substance.Substance_HPhrases.Add(new Substance_HPhraseViewModel
                            {
                                SubstanceId = Substance.Id,
                                HPhraseId = item.Id,
                                HPhrase = item,
                            });
                        }
                    }

                }
            }
            await Save();
            InputSearch = string.Empty;
            StateHasChanged();
        }

        /// <summary>
        /// Returns the index entries named by the search words, in the order typed. Words of two
        /// characters or fewer are skipped without a notice. Each longer word with no match adds a
        /// localized notice with the word in quotes, ending in " |".
        /// </summary>
        private async Task<List<HPhraseViewModel>> GetHPhrasesFiltered()
        {
            string strMessage = string.Empty;
            List<HPhraseViewModel> hPhraseList = new List<HPhraseViewModel>();
            try
            {
                List<HPhraseViewModel> tempHP = await Data.hPhraseIndex();
                // Repeated spaces produce empty words; their length of 0 drops them at the length
                // check below.
                string[] words = InputSearch.Split(' ');
                if (tempHP != null)
                {
                    foreach (string word in words)
                    {
                        if (word.Length > 2)
                        {
                            // A word matches an id it names whole.
                            HPhraseViewModel item = tempHP.Where(x => SubstanceEvaluation.IsTypedCode(x.Id, word)).FirstOrDefault();

                            if (item != null)
                            {
                                hPhraseList.Add(item);
                            }
                            else
                            {
                                strMessage = strMessage + Loc.Localize("SD_HPhraseInputNotRecognized") + " '" + word + "' |";
                            }
                        }

                    }
                    // Message is replaced, not appended, so earlier notices vanish once the index
                    // has loaded.
                    Message = strMessage;
                }

            }
            catch (Exception e)
            {
                // On failure, the words matched before the exception are still returned.
                this.Message = "Error in GetHPhrasesFiltered: " + e.Message;
            }
            return hPhraseList;
        }
        /// <summary>
        /// Runs the resource evaluation on the loaded substance, then saves it. The catch covers
        /// the evaluation; Save handles update failures itself.
        /// </summary>
        private async Task CalculateResources()
        {
            if (Substance != null)
            {
                try
                {
                    await substanceEvaluation.EvaluationRessources(Substance);
                    await Save();
                }
                catch (Exception ing)
                {

                    Success = false;
                    Error = true;
                    ErrorMessage = "Error while saving input on resources";
                }
            }
        }

        /// <summary>
        /// Writes the whole substance through the data service after marking it changed. When
        /// validation messages exist, it returns without saving and without any notice.
        /// </summary>
        private async Task Save()
        {
            if (EditContext.GetValidationMessages().Count() == 0)
            {
                // Busy stops overlapping saves. A call that arrives while a save runs waits for it
                // to finish and then saves.
                while (Busy) await Task.Delay(100);
                Busy = true;
                if (Substance != null) {
                    try
                    {
                        Substance.IsChanged = true;
                        await Data.substanceUpdate(Substance);
                        Success = true;
                        Error = false;
                        StateHasChanged();
                        // Keeps the success notice visible for 1.5 seconds; Busy stays set for
                        // that time, so saves in this window wait.
                        await Task.Delay(1500);
                        Success = false;
                        StateHasChanged();
                        Busy = false;
                    }
                    catch (Exception jfc)
                    {
                        // On failure Busy is cleared at once and no delay runs, so waiting saves
                        // go ahead immediately.
                        Success = false;
                        Error = true;
                        ErrorMessage = jfc.Message;
                        Busy = false;
                    }
                }
            }
        }
        
        /// <summary>
        /// Removes one phrase and saves, then fills the gap. Removing a placeholder with id 1, 2,
        /// 3, 10, 20 or 30 adds the entry whose id is a minus sign plus its first character; for
        /// example 20 gives -2 and 3 gives -3.
        /// </summary>
        private async Task RemoveHPhrase(Substance_HPhraseViewModel hPhrase)
        {
            if (Substance != null && hPhrase != null)
            {
                // The change is saved before the replacement marker is added, and the marker added
                // below is saved after it.
                this.Substance.Substance_HPhrases.Remove(hPhrase);
                await Save();

                // Replace it as NOT classified if it has no hazard class
                if (hPhrase.HPhraseId == "1" || hPhrase.HPhraseId == "2" || hPhrase.HPhraseId == "3" || hPhrase.HPhraseId == "10" || hPhrase.HPhraseId == "20" || hPhrase.HPhraseId == "30")
                {
                    string newID = "-" + hPhrase.HPhraseId.Substring(0, 1);
                    List<HPhraseViewModel> tempXX = await Data.hPhraseIndex();
                    tempXX = tempXX.Where(x => x.Id == newID).ToList();
                    foreach (var item in tempXX)
                    {
                        Substance.Substance_HPhrases.Add(new Substance_HPhraseViewModel
                        {
                            SubstanceId = Substance.Id,
                            HPhraseId = item.Id,
                            HPhrase = item
                        });
                    }
                    // The added marker is saved here.
                    await Save();
                    StateHasChanged();
                }
                else
                {
                    // For each series digit 2, 3 and 4, when no remaining phrase has a Serie
                    // containing it, that range gets its not-classified entry. For example, with
                    // no Serie containing "3", NotClassifiedCertainRange("300") adds entry 2. Each
                    // of these calls saves on its own.
                    if (Substance.Substance_HPhrases.Where(x => x.HPhrase.Serie.Contains("2")).Count()==0)
                    {
                        await NotClassifiedCertainRange("200");
                    }
                    if (Substance.Substance_HPhrases.Where(x => x.HPhrase.Serie.Contains("3")).Count() == 0)
                    {
                        await NotClassifiedCertainRange("300");
                    }
                    if (Substance.Substance_HPhrases.Where(x => x.HPhrase.Serie.Contains("4")).Count() == 0)
                    {
                        await NotClassifiedCertainRange("400");
                    }
                    
                    StateHasChanged();
                }
            }
        }
        /// <summary>
        /// Maps 300 to id 2, 400 to id 3, and 200 or any other value to id 1. It then removes the
        /// phrases of that range, adds the mapped index entry and saves.
        /// </summary>
        private async Task NotClassifiedCertainRange(string Range)
        {
            string IdForNotClassified = "1";
            switch (Range)
            {
                case "200":                    
                    break;
                case "300":
                    IdForNotClassified = "2";
                    break;
                case "400":
                    IdForNotClassified = "3";
                    break;
            }
            // Exact match: only phrases whose Serie equals the range are removed, so entries with
            // a different Serie stay.
            Substance.Substance_HPhrases.RemoveAll(x => x.HPhrase.Serie == Range);

            List<HPhraseViewModel> tempXX = await Data.hPhraseIndex();
            tempXX = tempXX.Where(x => x.Id == IdForNotClassified).ToList();
            foreach (var item in tempXX)
            {
                Substance.Substance_HPhrases.Add(new Substance_HPhraseViewModel
                {
                    SubstanceId = Substance.Id,
                    HPhraseId = item.Id,
                    HPhrase = item
                });
            }
            await Save();
            InputSearch = string.Empty;
            StateHasChanged();
        }

        /// <summary>
        /// Loads nothing without an Id. The calls run in order, so a failing call leaves the later
        /// lists null and sets Error with its message.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            if (Id != null)
            {
                try
                {
                    // fill local list with changable data
                    this.Success = false;
                    this.Substance = await Data.substanceRead(Id);
                    // Created right after the substance is read, because Save needs it.
                    this.EditContext = new EditContext(Substance);
                    this.SupplierList = await this.Data.supplierIndex();
                    // Each string is a picklist code passed to the data service, and each list is
                    // fetched by its own awaited call.
                    this.PickListPbtProperties = await this.Data.getPicklist("301");
                    this.PickListTransport = await this.Data.getPicklist("306");
                    this.PickListEndocrine = await this.Data.getPicklist("101");
                    this.PickListPbtHalflife = await this.Data.getPicklist("304");
                    this.PickListVaporPressure = await this.Data.getPicklist("401");
                    this.PickListDust = await this.Data.getPicklist("402");
                    this.PickListWaterSolubility = await this.Data.getPicklist("403");
                    this.PickListPmtProperties = await this.Data.getPicklist("310");
                    this.PickListEndocrineProperties = await this.Data.getPicklist("313");
                    this.PicklistGreenhouse = await this.Data.getPicklist("550");
                    this.PicklistCO2 = await this.Data.getPicklist("551");
                    this.PicklistOzoneDepletion = await this.Data.getPicklist("552");
                    this.PicklistResourcesEnergy = await this.Data.getPicklist("620");
                    this.PicklistResourcesWater = await this.Data.getPicklist("621");
                    this.PicklistResourcesRenewable = await this.Data.getPicklist("622");
                    this.PickListGasRelease = await this.Data.getPicklist("415");
                    this.PicklistUseCases = await this.Data.usecaseIndex();

                }
                catch (Exception e)
                {
                    ErrorMessage = e.Message;
                    Error = true;
                }
            }
        }
    }
}
