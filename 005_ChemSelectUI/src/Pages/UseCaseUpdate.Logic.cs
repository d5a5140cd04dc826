/*
 * Drives a Blazor page that edits one use case. On load it fetches the record by the route Id,
 * overwrites a set of exposure fields with fixed picklist ids, loads the picklists, seeds
 * ExpositionResults from a JSON file and runs an evaluation. CalculateRelevance turns the
 * relevance answers into lifecycle flags, which FillListCycle maps to cycle codes in ListCycle.
 * SetStepsEnvironment filters those codes and fetches the question steps for the environment
 * dialog. GotoNextStep and GotoPreviousStep walk those steps, writing answers into UseCase
 * properties through reflection and recording potentials in the result table. Most actions end in
 * SubmitForm, which validates and saves through SaveIfValid, where Busy and SavePending merge
 * overlapping saves.
 */
using System.Text.Json;
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using System.Reflection;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace ChemSelectUI.Pages
{
    [Route("/usecase/update/{Id?}")]
    public partial class UseCaseUpdate : ComponentBase
    {
        [Inject]
        private IJSRuntime JSRuntime { get; set; }
        /// <summary>
        /// Evaluation service that scores the use case, resets and supplies the dialog steps, and
        /// runs the environment evaluation after relevance changes.
        /// </summary>
        [Inject]
        private UseCaseEvaluation useCaseEvaluation { get; set; }
        [Inject]
        private NavigationManager Nav { get; set; }
        [Inject]
        private IDataService Data { get; set; }
        [Inject]
        private LocService Loc { get; set; }

        /// <summary>
        /// SubmitForm reads this form's EditContext, so the reference has to be set before any save
        /// is triggered.
        /// </summary>
        private EditForm EditForm;

        /// <summary>
        /// Error and ErrorMessage report failed loads, saves and deletions, and Success drives the
        /// timed save banner.
        /// </summary>
        private bool Error;
        private bool Success;
        private string ErrorMessage = string.Empty;
        /// <summary>
        /// Separate from ErrorMessage: holds the dialog routing error or the localized deletion
        /// refusal.
        /// </summary>
        private string Message { get; set; } = string.Empty;

        /// <summary>
        /// Starts on section 1 and changes only through ShowSection.
        /// </summary>
        private int currentSection = 1;

        public SubstanceViewModel Substance { get; set; }
        public UseCaseViewModel UseCase { get; set; }
        [Parameter] public string Id { get; set; }

        private void ShowSection(int section)
        {
            currentSection = section;
        }

        // autosave
        public bool Busy { get; set; }
        /// <summary>
        /// Holds the validity of a save requested while Busy is set. Each new request overwrites
        /// it, so only the last one counts.
        /// </summary>
        private bool SavePending;

        /// <summary>
        /// Filled by SetStepsEnvironment. GotoNextStep finds the following step by Id in this list.
        /// </summary>
        private List<ExpositionStepsViewModel> ExpositionSteps { get; set; }
        /// <summary>
        /// Becomes null when GotoNextStep computes a step Id that is not in ExpositionSteps.
        /// </summary>
        public ExpositionStepsViewModel CurrentExpositionStep { get; set; }
        /// <summary>
        /// Only one step of history is kept. GotoNextStep sets it to null after leaving step 3002.
        /// </summary>
        public ExpositionStepsViewModel LastExpositionStep { get; set; }

        /// <summary>
        /// All picklists stay null until OnInitializedAsync loads each one by its group key.
        /// </summary>
        private List<PicklistViewModel> PickListLaboratory { get; set; }
        private List<PicklistViewModel> PickListClosedProcess { get; set; }
        private List<PicklistViewModel> PickListManualProcess { get; set; }
        private List<PicklistViewModel> PickListTemperature { get; set; }
        private List<PicklistViewModel> PickListMechanical { get; set; }
        private List<PicklistViewModel> PickListMechanicalWaste { get; set; }
        private List<PicklistViewModel> PickListWorkerServiceLife { get; set; }
        private List<PicklistViewModel> PickListWorkerServiceLifeScenario { get; set; }
        private List<PicklistViewModel> PickListAerosolDust { get; set; }
        private List<PicklistViewModel> PickListConsumerUsageSubstance { get; set; }
        private List<PicklistViewModel> PickListConsumerServiceLife { get; set; }
        private List<PicklistViewModel> PickListDust { get; set; }
        private List<PicklistViewModel> PickListVapourPressure { get; set; }
        private List<PicklistViewModel> PickListConcentrationMixture { get; set; }
        private List<PicklistViewModel> PickListConcentrationProduct { get; set; }
        private List<PicklistViewModel> PickListWaterSolubility { get; set; }
        private List<PicklistViewModel> PickListAmountWorkingPlace { get; set; }
        private List<PicklistViewModel> PickListAmountConsumer { get; set; }
        private List<PicklistViewModel> PickListAmountEnvironmentFormulation { get; set; }
        private List<PicklistViewModel> PickListAmountEnvironmentProcessing { get; set; }
        private List<PicklistViewModel> PickListAmountReachRegistration { get; set; }
        private List<PicklistViewModel> PickListFrequency { get; set; }
        private List<PicklistViewModel> PickListFrequencyWorker { get; set; }
        private List<PicklistViewModel> PickListDegradability { get; set; }
        private List<PicklistViewModel> PickListStabilityAir { get; set; }

        /// <summary>
        /// Looks for the first entry whose Id equals value and returns its localized text. Returns
        /// an empty string when no entry matches.
        /// </summary>
        private string GetValueFromPicklist(List<PicklistViewModel> list, int value)
        {
            var element = list.Where(x => x.Id == value).FirstOrDefault();
            if (element != null)
            {
                return Loc.Localize(element.IdLocalize);
            }

            return "";
        }

        /// <summary>
        /// Evaluate works on UseCase before the save, so the save stores whatever the evaluation
        /// changed.
        /// </summary>
        public async Task CalculateFactors()
        {
            // Berechnung der einzelnen Faktoren
            await useCaseEvaluation.Evaluate(UseCase);
            await SubmitForm();
        }

        /// <summary>
        /// Example: with IsProcessAid true and 21_Details 5, only Use and Waste are set (plus
        /// Formulation if answered), giving cycles B1 and E. With IsProcessAid false and 22_Details
        /// 2, UseIntegration, Processing, Service and Waste are set, and NoProcessing would then
        /// clear Processing again.
        /// </summary>
        public async Task CalculateRelevance()
        {
            // Berechnung der betrachteten Zyklen
            UseCase.Expo_Use = false;
            UseCase.Expo_UseIntegration = false;
            UseCase.Expo_Processing = false;
            UseCase.Expo_Service = false;
            UseCase.Expo_Waste = false;

            UseCase.Expo_Formulation = UseCase.Expo_Relevance_1_Formulation;
            if (UseCase.Expo_Relevance_2_IsProcessAid)
            {
                UseCase.Expo_Use = true;
                UseCase.Expo_UseIntegration = false;
                UseCase.Expo_Processing = false;
                UseCase.Expo_Service = false;

        //Verwendung in industriellen Prozessen als Chemikale - Rückführung und ggfs. Verwertung
                if (UseCase.Expo_Relevance_21_Details == 5)
                {
                    UseCase.Expo_Waste = true;
                }
                else
                {
                    UseCase.Expo_Waste = false;
                }
                // Clearing the detail answer of the other branch keeps a stale value from
                // switching flags on in a later run.
                UseCase.Expo_Relevance_22_Details = 0;
            }
            else
            {
                UseCase.Expo_Use = false;
                // Zeroing 21_Details also keeps SetStepsEnvironment from removing B1 because of an
                // old answer.
                UseCase.Expo_Relevance_21_Details = 0;

        //Verwendung von Erzeugnissen - herzustellen durch industrielle Prozesse
                if (UseCase.Expo_Relevance_22_Details is 1 or 2 or 3)
                {
                    UseCase.Expo_UseIntegration = true;
                    UseCase.Expo_Processing = true;
                    UseCase.Expo_Service = true;
                    UseCase.Expo_Waste = true;
                }
            }

            // Runs after both branches, so it overrides a Processing flag that the 22_Details rule
            // just set.
            if (UseCase.Expo_Relevance_NoProcessing)
            {
                UseCase.Expo_Processing = false;
            }

            // ListCycle is rebuilt only after the flags are final, and the environment evaluation
            // runs after that.
            await SubmitForm();
        FillListCycle();

        //Betrachtung der Emissionen/Szenarien für die Umwelt
        useCaseEvaluation.AufrufAuswertungUmwelt(UseCase);

        }

    /// <summary>
    /// Rebuilds ListCycle in the fixed order A, B1, B2, C, D, E from the six flags. Because the
    /// list is cleared first, each code appears at most once. Example: only Formulation and Waste
    /// set gives ["A", "E"].
    /// </summary>
    private void FillListCycle()
    {
            ListCycle.Clear();

            if (UseCase.Expo_Formulation)
            {
                ListCycle.Add("A");
            }
            else
            {
                ListCycle.Remove("A");
            }

            if (UseCase.Expo_Use)
            {
                ListCycle.Add("B1");
            }
            else
            {
                ListCycle.Remove("B1");
            }

            if (UseCase.Expo_UseIntegration)
            {
                ListCycle.Add("B2");
            }
            else
            {
                ListCycle.Remove("B2");
            }

            if (UseCase.Expo_Processing)
            {
                ListCycle.Add("C");
            }
            else
            {
                ListCycle.Remove("C");
            }

            if (UseCase.Expo_Service)
            {
                ListCycle.Add("D");
            }
            else
            {
                ListCycle.Remove("D");
            }

            if (UseCase.Expo_Waste)
            {
                ListCycle.Add("E");
            }
            else
            {
                ListCycle.Remove("E");
            }
        }

        /// <summary>
        /// Each picklist Remarks string is read as six digits in three pairs, and the
        /// closed-process Evaluation picks the pair: 5 uses positions 0 and 1, 3 uses 2 and 3, and
        /// 1 or any other value uses 4 and 5. A missing entry counts as "000000", and a missing
        /// closed-process entry counts as 1. Remarks must hold at least six digit characters,
        /// because Substring throws on short strings and Convert.ToInt32 throws FormatException on
        /// non-digits.
        /// </summary>
        private Tuple<int, int> LeseMatrixArbeitnehmer(int closedId, int manualId, int temperatureId, int mechanicId, int aerosolId)
        {
            int overall = 0;
            string matrix = string.Empty;
            int[] matrixFaktor;
            int[] matrixFaktorGeschaetzt;
            string matrixString = string.Empty;


            // Hole den String aus den verschiedenen Einträgen
            PicklistViewModel? element = PickListManualProcess.Where(x => x.Id == manualId).FirstOrDefault();
            string x6String = element == null ? "000000" : element.Remarks;

            element = PickListTemperature.Where(x => x.Id == temperatureId).FirstOrDefault();
            string tString = element == null ? "000000" : element.Remarks;

            element = PickListMechanical.Where(x => x.Id == mechanicId).FirstOrDefault();
            string qString = element == null ? "000000" : element.Remarks;

            element = PickListAerosolDust.Where(x => x.Id == aerosolId).FirstOrDefault();
            string dString = element == null ? "000000" : element.Remarks;

            // geschlossenProzess hat die höchste Prio
            element = PickListClosedProcess.Where(x => x.Id == closedId).FirstOrDefault();
            // This Evaluation alone decides which digit pair is read from all four other strings.
            overall = element == null ? 1 : element.Evaluation;

            // finde die richtige Stelle
            int byteStart = 4;

            // Values not listed keep the start of 4, the same as 1.
            switch (overall)
            {
                case 5: byteStart = 0; break;
                case 3: byteStart = 2; break;
                case 1: byteStart = 4; break;
            }

            // Hole die Bytes im Array ausgelesen
            matrixFaktor = new[] {
                Convert.ToInt32(x6String.Substring(byteStart + 0, 1)),
                Convert.ToInt32(tString.Substring(byteStart + 0, 1)),
                Convert.ToInt32(qString.Substring(byteStart + 0, 1)),
                Convert.ToInt32(dString.Substring(byteStart + 0, 1))
            };
            // Mapping 0 to -2 means Max returns the largest nonzero digit, or -2 when all four are
            // zero. Example: digits 3, 0, 0, 0 become 3, -2, -2, -2, and the result is 3.
            matrixFaktor = matrixFaktor.Select(x => x == 0 ? -2 : x).ToArray();

            matrixFaktorGeschaetzt = new[] {
                Convert.ToInt32(x6String.Substring(byteStart + 1, 1)),
                Convert.ToInt32(tString.Substring(byteStart + 1, 1)),
                Convert.ToInt32(qString.Substring(byteStart + 1, 1)),
                Convert.ToInt32(dString.Substring(byteStart + 1, 1))
            };
            matrixFaktorGeschaetzt = matrixFaktorGeschaetzt.Select(x => x == 0 ? -2 : x).ToArray();

            // Item1 is taken from the first digit of the chosen pair and Item2 from the second.
            Tuple<int, int> returnTuple = new Tuple<int, int>(matrixFaktor.Max(), matrixFaktorGeschaetzt.Max());
            return returnTuple;
        }

        /// <summary>
        /// Returns the matching entry's Remarks as raw text, or "1" when no entry has that Id.
        /// </summary>
        private string GetFactorFromCollection(List<PicklistViewModel> picklist, int value)
        {
            var element = picklist.Where(x => x.Id == value).FirstOrDefault();
            if (element != null)
            {
                return element.Remarks;
            }
            else
            {
                return "1";
            }
        }

        /// <summary>
        /// File.ReadAllText resolves the relative path against the process working directory and
        /// throws if the file is absent. That exception reaches the catch in OnInitializedAsync.
        /// Any rows already in ExpositionResults are replaced.
        /// </summary>
        private void InitializeResultTable()
        {
            string ergebnisFile = "Data/ExpositionErgebnis.json"; 
            string fileValue = File.ReadAllText(ergebnisFile);
            if (fileValue != null)
            {
                UseCase.ExpositionResults = JsonSerializer.Deserialize<List<ExpositionResultViewModel>>(fileValue);
            }            
            // Sorts by SchutzgutId, then PfadId, then ZyklusId, so rows of one protected good and
            // path sit together in cycle order.
            UseCase.ExpositionResults = UseCase.ExpositionResults
            .OrderBy(x => x.SchutzgutId)
            .ThenBy(x => x.PfadId)
            .ThenBy(x => x.ZyklusId)
            .ToList<ExpositionResultViewModel>();
        }


        /// <summary>
        /// Updates the first row matching all three keys. Nothing happens when no row matches or
        /// when item is not one of the five names. A zero value is never written, so a field cannot
        /// be reset to zero this way. "Potenzial" goes to R.
        /// </summary>
        private void UpdateResultTable(int schutzgutId, int zyklusId, int pfadId, string item, decimal value)
        {
            var element = UseCase.ExpositionResults.Where(x => x.SchutzgutId == schutzgutId && x.ZyklusId == zyklusId && x.PfadId == pfadId).FirstOrDefault();
            if (element != null)
            {
                if (item == "Potenzial")
                {
                    if (value != 0)
                    {
                       element.R = value;
                    }
                }
                if (item == "Fm")
                {
                    if (value != 0)
                    {
                        element.Fm = value;
                    }
                }
                if (item == "Fconc")
                {
                    if (value != 0)
                    {
                        element.Fconc = value;
                    }
                }
                if (item == "Fmob")
                {
                    if (value != 0)
                    {
                        element.Fmob = value;
                    }
                }
                if (item == "Ft")
                {
                    if (value != 0)
                    {
                        element.Ft = value;
                    }
                }
            }            
        }

        /// <summary>
        /// Delegates to the evaluation service so the answers of earlier dialog runs are reset on
        /// UseCase before a new run starts.
        /// </summary>
        public void StartDialog()
        {
            useCaseEvaluation.ResetExpositionSteps(UseCase);
        }

        /// <summary>
        /// Trims ListCycle in place, so after this call the list no longer mirrors the flags until
        /// FillListCycle runs again.
        /// </summary>
        public async Task SetStepsEnvironment()
        {
            // Keeps only codes starting with C or D. The single & evaluates both tests, but the
            // result is the same as with &&.
            if (UseCase.Expo_Worker_Laboratory == 418002)
            {
                ListCycle.RemoveAll(x => !x.StartsWith("C") & !x.StartsWith("D"));
            }
            // Details 1 to 4 remove cycle B1 from the dialog even though Expo_Use may still be
            // set.
            if (UseCase.Expo_Relevance_21_Details >= 1 && UseCase.Expo_Relevance_21_Details <= 4)
            {
                ListCycle.RemoveAll(x => x.StartsWith("B1"));
            }
            ExpositionSteps = useCaseEvaluation.GetExpositionSteps(ListCycle);

            // With no steps, CurrentExpositionStep keeps its previous value.
            if (ExpositionSteps.Count > 0)
            {
                CurrentExpositionStep = ExpositionSteps.First();

                // für den weiteren Verlauf definiert..
                bool answer = true;
                // Step 3002 is answered at once, with false when CommercialConsumer is 1 and true
                // otherwise, so the dialog never waits on it as its first step.
                if (UseCase.Expo_Relevance_CommercialConsumer == 1)
                {
                    answer = false;
                }

                if (CurrentExpositionStep.Id == "3002")
                {
                    await GotoNextStep(answer);
                }
            }

            StateHasChanged();
        }

        /// <summary>
        /// Clears the property answered in the previous step and makes that step current again.
        /// LastExpositionStep is left unchanged, so after this call current and previous are the
        /// same step.
        /// </summary>
        public async Task GotoPreviousStep()
        {
            PropertyInfo prop = UseCase.GetType().GetProperty(LastExpositionStep.Eigenschaft);
            // Wert der Eigenschaft setzen.
            prop.SetValue(UseCase, null, null);

            CurrentExpositionStep = LastExpositionStep;
            await SubmitForm();
        }

        /// <summary>
        /// Records the answer of the current step, writes that answer's water, soil and air
        /// potentials into the environment rows of the result table, saves, and then routes to the
        /// next step. Example: step "4010" answered true with TrueWater 2 and TrueSoil 0 calls
        /// UpdateResultTable(3, 3, 11, "Potenzial", 2) and skips soil.
        /// </summary>
        public async Task GotoNextStep(bool AnswerGiven)
        {
            LastExpositionStep = CurrentExpositionStep;

            string nextStep = "9999";
            decimal waterPot;
            decimal soilPot;
            decimal airPot;

            int pos = 0;
            // Eigenschaft must name a public property of UseCase's runtime type. This lookup and
            // the SetValue below run outside the try block.
            PropertyInfo prop = UseCase.GetType().GetProperty(CurrentExpositionStep.Eigenschaft);
            // Wert der Eigenschaft setzen.
            prop.SetValue(UseCase, true, null);

            // Step Ids must parse as integers, or Convert.ToInt32 throws before anything is
            // stored.
            int stepid = Convert.ToInt32(CurrentExpositionStep.Id);

            // The Id range picks the cycle row: 1900–1920 is 1, 2000–3100 is 2, 4002–4050 is 3,
            // 5002–5060 is 4, and 6002–6050 is 5. Other Ids leave 0, which updates only rows with
            // ZyklusId 0.
            if (stepid >= 1900 && stepid <= 1920)
            {
                pos = 1;
            }
            if (stepid >= 2000 && stepid <= 3100)
            {
                pos = 2;
            }
            if (stepid >= 4002 && stepid <= 4050)
            {
                pos = 3;
            }
            if (stepid >= 5002 && stepid <= 5060)
            {
                pos = 4;
            }
            if (stepid >= 6002 && stepid <= 6050)
            {
                pos = 5;
            }

            if (AnswerGiven)
            {
                nextStep = CurrentExpositionStep.TrueStep;
                prop.SetValue(UseCase, true, null);
                waterPot = Convert.ToDecimal(CurrentExpositionStep.TrueWater);
                soilPot = Convert.ToDecimal(CurrentExpositionStep.TrueSoil);
                airPot = Convert.ToDecimal(CurrentExpositionStep.TrueAir);
                if (waterPot != 0)
                {
                    // Protected good 3 holds the environment rows, and paths 11, 12 and 13 are
                    // water, air and soil. A zero potential is skipped, so an earlier nonzero
                    // value stays.
                    UpdateResultTable(3, pos, 11, "Potenzial", waterPot);
                }
                if (soilPot != 0)
                {
                    UpdateResultTable(3, pos, 13, "Potenzial", soilPot);
                }
                if (airPot != 0)
                {
                    UpdateResultTable(3, pos, 12, "Potenzial", airPot);
                }
            }
            else
            {
                nextStep = CurrentExpositionStep.FalseStep;
                prop.SetValue(UseCase, false, null);
                waterPot = Convert.ToDecimal(CurrentExpositionStep.FalseWater);
                soilPot = Convert.ToDecimal(CurrentExpositionStep.FalseSoil);
                airPot = Convert.ToDecimal(CurrentExpositionStep.FalseAir);
                if (waterPot != 0)
                {
                    UpdateResultTable(3, pos, 11, "Potenzial", waterPot);
                }
                if (soilPot != 0)
                {
                    UpdateResultTable(3, pos, 13, "Potenzial", soilPot);
                }
                if (airPot != 0)
                {
                    UpdateResultTable(3, pos, 12, "Potenzial", airPot);
                }
            }
            // Saving happens before routing, so the answer and potentials are stored even if
            // routing then fails.
            await SubmitForm();

            try
            {
                // Each test sees the value the previous one left, so one pass can skip several
                // disabled cycles. Example: 2000 with Use, UseIntegration and Processing false
                // ends at 5002, or at 6002 if Service is also false.
                if (nextStep == "2000" && UseCase.Expo_Use == false)
                {
                    nextStep = "3002";
                }
                if (nextStep == "3002" && UseCase.Expo_UseIntegration == false)
                {
                    nextStep = "4002";
                }
                if (nextStep == "4002" && UseCase.Expo_Processing == false)
                {
                    nextStep = "5002";
                }
                if (nextStep == "5002" && UseCase.Expo_Service == false)
                {
                    nextStep = "6002";
                }

                // CommercialConsumer 1 skips from 2010 to 2030, and 2 skips from 2030 to 3002.
                if (nextStep == "2010")
                {
                    if (UseCase.Expo_Relevance_CommercialConsumer == 1)
                    {
                        nextStep = "2030";
                    }
                }
                if (nextStep == "2030" )
                {
                    if (UseCase.Expo_Relevance_CommercialConsumer == 2)
                    {
                        nextStep = "3002";
                    }
                }
                // With UseIntegration set, 3002 itself is never shown here. The dialog goes to
                // 3040 for CommercialConsumer 1 and to 3010 otherwise.
                if (nextStep == "3002" && UseCase.Expo_UseIntegration == true)
                {
                    if (UseCase.Expo_Relevance_CommercialConsumer == 1)
                    {
                        nextStep = "3040";
                    }
                    else
                    {
                        nextStep = "3010";
                    }
                }
                // After step 3002 there is no step to go back to.
                if (LastExpositionStep.Id =="3002")
                {
                    LastExpositionStep = null;
                }
                // For CommercialConsumer 2, the integration cycle jumps from 3040 to 4002.
                if (nextStep == "3040" && UseCase.Expo_UseIntegration == true)
                {
                    if (UseCase.Expo_Relevance_CommercialConsumer == 2)
                    {
                        nextStep = "4002";
                    }
                }

                // The skip chain runs again so that a target produced by the consumer rules, such
                // as 3002 or 4002, is still passed over when its cycle is disabled.
                if (nextStep == "2000" && UseCase.Expo_Use == false)
                {
                    nextStep = "3002";
                }
                if (nextStep == "3002" && UseCase.Expo_UseIntegration == false)
                {
                    nextStep = "4002";
                }
                if (nextStep == "4002" && UseCase.Expo_Processing == false)
                {
                    nextStep = "5002";
                }
                if (nextStep == "5002" && UseCase.Expo_Service == false)
                {
                    nextStep = "6002";
                }



                // Becomes null when no step has the computed Id.
                CurrentExpositionStep = ExpositionSteps.Where(x => x.Id == nextStep).FirstOrDefault();

                StateHasChanged();
            }
            catch (Exception ex)
            {
                // Routing failures are reported through Message, not Error.
                Message = "Fehler im Eingabedialog: " + ex.Message; 
            }
        }


        /// <summary>
        /// Deletion is refused while any substance still has this use case's Id as UseCaseId.
        /// Otherwise the browser's confirm dialog runs through JS interop, and the page navigates
        /// away only after a successful delete.
        /// </summary>
        public async Task DeleteUseCaseAsync()
        {
            int recordCount;
            var substances = await Data.substanceIndex();
            recordCount = substances.Where(x => x.UseCaseId == UseCase.Id).Count();
            if (recordCount == 0)
            {
                // The localized template is filled with the use case name before it is shown.
                string promptMessage = string.Format(Loc.Localize("Expo_DeletionConfirmation"), UseCase.UseCaseName);

                bool confirm = await JSRuntime.InvokeAsync<bool>("confirm", promptMessage);
                if (confirm == false)
                {
                    return;
                }
                try
                {
                    await Data.usecaseDelete(UseCase);
                    Nav.NavigateTo("/UseCase");
                }
                catch (Exception ex)
                {
                    Error = true;
                    ErrorMessage = ex.Message;
                }
            }
            else
            {
                Message = Loc.Localize("Expo_DeletionDenial");
            }
        }

        /// <summary>
        /// Validate runs the form's validators and returns their result. The save step receives
        /// that result even when it is false.
        /// </summary>
        public async Task SubmitForm()
        {
            bool success = EditForm.EditContext.Validate();
            await SaveIfValid(success);
        }
        /// <summary>
        /// An invalid request clears both banners without saving.
        /// </summary>
        private async Task SaveIfValid(bool success)
        {
            // A save requested while another is running, including during the 1.5 s success
            // banner, is remembered and made once that save has finished.
            if (Busy == true)
            {
                // Only the last queued request counts. If it was invalid, it stores false and no
                // follow-up save runs.
                SavePending = success;
                return;
            }

            if (success == false)
            {
                Success = false;
                Error = false;
                return;
            }

            Busy = true;
            if (UseCase != null)
            {
                try
                {
                    await Data.usecaseUpdate(UseCase);
                    Success = true;
                    Error = false;
                    StateHasChanged();
                    // The banner stays visible for 1.5 s. Busy is only cleared afterwards, so
                    // autosaves that arrive in this window wait for it.
                    await Task.Delay(1500);
                    Success = false;
                    StateHasChanged();
                    Busy = false;
                }
                catch (Exception ex)
                {
                    // On failure Busy is cleared at once, without the banner delay.
                    Success = false;
                    Error = true;
                    ErrorMessage = ex.Message;
                    Busy = false;
                }
                // A queued valid request is replayed as valid without running validation again.
                if (SavePending)
                {
                    SavePending = false;
                    await SaveIfValid(true);
                }
            }
        }

   
        /// <summary>
        /// Cycle codes A to E. FillListCycle rebuilds them, SetStepsEnvironment trims them, and
        /// GetExpositionSteps turns them into dialog steps.
        /// </summary>
        public List<string> ListCycle { get; set; } = new List<string>();


        /// <summary>
        /// Loads only when a route Id is given. Any failure while loading the record, picklists,
        /// result file or evaluation is caught and shown through Error.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            if (Id != null)
            {
                try
                {
                    Success = false;
                    UseCase = await Data.usecaseById(Id);
                    // These assignments replace the stored values on every load, before the cycles
                    // are built and the evaluation runs.
                    UseCase.Expo_ConcentrationMixture = 409001;
                    UseCase.Expo_ConcentrationProduct = 410001;
                    UseCase.Expo_AmountConsumer = 405001;
                    UseCase.Expo_AmountEnvironmentFormulation = 413001;
                    UseCase.Expo_AmountEnvironmentProcessing = 414001;
                    UseCase.Expo_AmountEnvironmentProcessingConsumerProduct = 416001;
                    UseCase.Expo_AmountEnvironmentUse = 413001;
                    UseCase.Expo_AmountEnvironmentUseEmissionReduction = 417001;
                    UseCase.Expo_AmountWorkingPlace = 404001;
                    UseCase.Expo_AmountWorkingPlaceFormulation = 404001;
                    UseCase.Expo_VapourPressure = 401002;
                    UseCase.Expo_Dustiness = 402002;
                    UseCase.Expo_WaterSolubility = 403002;
                    UseCase.Expo_Degradability = 305004;
                    UseCase.Expo_EnvironmentStabilityAir = 412004;

        FillListCycle();

                    PickListLaboratory = await Data.getPicklist("418");
                    PickListClosedProcess = await Data.getPicklist("420");
                    PickListManualProcess = await Data.getPicklist("421");
                    PickListTemperature = await Data.getPicklist("422");
                    PickListMechanical = await Data.getPicklist("423");
                    // Group 423 is fetched a second time. A new list without entry 423002 becomes
                    // the waste variant, so PickListMechanical keeps all its entries.
                    var temp = await Data.getPicklist("423");
                    PickListMechanicalWaste = temp.Where(x => x.Id != 423002).ToList();
                    PickListWorkerServiceLife = await Data.getPicklist("425");
                    PickListWorkerServiceLifeScenario = await Data.getPicklist("426");
                    PickListAerosolDust = await Data.getPicklist("424");
                    PickListConsumerUsageSubstance = await Data.getPicklist("450");
                    PickListConsumerServiceLife = await Data.getPicklist("452");
                    PickListDust = await Data.getPicklist("402");
                    PickListVapourPressure = await Data.getPicklist("401");
                    PickListConcentrationMixture = await Data.getPicklist("409");
                    PickListConcentrationProduct = await Data.getPicklist("410");
                    PickListWaterSolubility = await Data.getPicklist("403");
                    PickListAmountWorkingPlace = await Data.getPicklist("404");
                    PickListAmountConsumer = await Data.getPicklist("405");
                    PickListAmountReachRegistration = await Data.getPicklist("406");
                    PickListAmountEnvironmentFormulation = await Data.getPicklist("413");
                    PickListAmountEnvironmentProcessing = await Data.getPicklist("414");
                    PickListFrequency = await Data.getPicklist("407");
                    PickListFrequencyWorker = await Data.getPicklist("408");
                    PickListDegradability = await Data.getPicklist("305");
                    PickListStabilityAir = await Data.getPicklist("412");

                    // The result table is seeded before Evaluate so the evaluation works on fresh,
                    // sorted rows.
                    InitializeResultTable();

                    await useCaseEvaluation.Evaluate(UseCase);
                }
                catch (Exception ex)
                {
                    ErrorMessage = ex.Message;
                    Error = true;
                }
            }
        }

    }
}
