/*
 * Code-behind for a Blazor page that loads one substance by its Id and checks its CAS and EC
 * numbers against a series of lists through the injected data service. Each check sets flags on
 * the shared Substance, and the priority-list evaluation then runs on the result. Each check
 * catches its own exceptions and reports them through ErrorMessage and Error, so one failing
 * lookup does not stop the later checks. Saving goes through SaveIfValid, which uses Busy and
 * SavePending so that overlapping saves run one after another instead of at the same time.
 */
using ChemSelectLib.ViewModel;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace ChemSelectUI.Pages
{
    public partial class SubstancePriorityLists
    {
        /// <summary>
        /// Provides both the colour mapping for evaluation values and the priority-list evaluation
        /// run after the list checks.
        /// </summary>
        [Inject]
        private Data.SubstanceEvaluation SubsEvaluation { get; set; } = default!;

        [Inject]
        NavigationManager Nav { get; set; } = default!;

        [Inject]
        Data.IDataService Data { get; set; } = default!;

        [Inject]
        private Services.LocService Loc { get; set; } = default!;

        /// <summary>
        /// Each failing check overwrites this, so after several failures only the last message
        /// remains.
        /// </summary>
        private string ErrorMessage { get; set; } = string.Empty;
        private string? InputSearch { get; set; } = string.Empty;
        private string? Message { get; set; } = string.Empty;
        public SubstanceViewModel? Substance { get; set; } = null;
        private EditForm? editForm;
        /// <summary>
        /// Created only in OnInitializedAsync once a substance has been read; SaveIfValid
        /// dereferences it with !, so calling it before loading succeeded throws
        /// NullReferenceException.
        /// </summary>
        private EditContext? EditContext;
        [Parameter] public string? Id { get; set; }

        private bool Error = false;
        private bool Success = false;
        private bool Busy = false;
        /// <summary>
        /// A boolean, so any number of saves requested while one is running collapse into a single
        /// follow-up save.
        /// </summary>
        private bool SavePending = false;

        string EvaluationColor(int? value)
        {
            return SubsEvaluation.EvaluationColor(value);
        }

        async Task SaveIfValid()
        {
            // Validate the entire model
            if (EditContext!.GetValidationMessages().Count() == 0)
            {
                // A save that starts while another is in progress is made after it. If Substance
                // is null, Busy is never reset.
                if (Busy) { SavePending = true; return; }
                // Set before the first await so that a second call arriving during substanceUpdate
                // sees it and queues instead of saving concurrently.
                Busy = true;
                if (Substance != null)
                {
                    try
                    {
                        await Data.substanceUpdate(Substance);
                        Success = true;
                        Error = false;
                        // Busy is cleared before the 1.5 second delay, so a save requested during
                        // that delay runs at once rather than being queued.
                        Busy = false;
                        // Renders the success message now, since the method then waits before
                        // hiding it.
                        StateHasChanged();
                        // Hide success message after 1.5 seconds
                        await Task.Delay(1500);
                        Success = false;
                        StateHasChanged();
                    }
                    catch (Exception ex)
                    {
                        Success = false;
                        Error = true;
                        ErrorMessage = ex.Message;
                        Busy = false;
                    }
                    // Runs after the delay or after a failure; the recursive call checks
                    // validation again, so a model that became invalid meanwhile is not saved.
                    if (SavePending)
                    {
                        SavePending = false;
                        await SaveIfValid();
                    }
                }
            }
        }

        public async Task CheckCandidateList()
        {
            try
            {
                var cas = Substance!.CAS;
                if (cas.Length < 4)
                {
                    // Unlike the other checks, a short CAS still queries the service, using a
                    // placeholder value.
                    cas = "aaaa"; // clears candidate list if CAS is wrong or missing
                }
                var tmpCandidateList = await Data.CandidateListByCasNo(cas);
                // A null result leaves every flag unchanged, including CandidateList; only a
                // non-null result with a blank CAS sets CandidateList to false.
                if (tmpCandidateList != null)
                {
                    if (!String.IsNullOrWhiteSpace(tmpCandidateList!.CAS))
                    {
                        Substance!.CandidateList = true;
                        // The flags are nullable and compared with == true, so null counts as
                        // false. These lines assign outright and can also lower flags, which is
                        // why this check runs before those that only raise them.
                        Substance.CMR = tmpCandidateList.C == true || tmpCandidateList.M == true || tmpCandidateList.R == true;
                        Substance.Endokrin = tmpCandidateList.EDC == true;
                        Substance.PBT = tmpCandidateList.PBT == true;
                        Substance.VPVB = tmpCandidateList.VPVB == true;
                        Substance.PMT = tmpCandidateList.PMT == true;
                    }
                    else
                    {
                        Substance!.CandidateList = false;
                    }
                }
            }
            catch (Exception)
            {
                ErrorMessage = "An error occurred while searching the CAS number on the candidate list!";
                Error = true; ;
            }
        }

        public async Task CheckMontrealList()
        {
            try
            {
                // Reset before the length guard, so a CAS shorter than 4 characters leaves the
                // flag false.
                Substance!.MontrealList = false;
                if (Substance.CAS.Length < 4)
                {
                    return;
                }

                var tmpMontrealList = await Data.MontrealListByCasNo(Substance.CAS);
                if (tmpMontrealList is not null && !String.IsNullOrWhiteSpace(tmpMontrealList!.CAS))
                {
                    Substance.MontrealList = true;
                }
            }
            catch (Exception)
            {
                ErrorMessage = "An error occurred while searching the CAS number on the Montreal list!";
                Error = true; ;
            }
        }

        public async Task CheckPopList()
        {
            try
            {
                Substance!.PopList = false;
                if (Substance.CAS.Length < 4)
                {
                    return;
                }

                var tmpPopList = await Data.PopListByCasNo(Substance.CAS);
                if (tmpPopList != null)
                {
                    if (!String.IsNullOrWhiteSpace(tmpPopList!.CAS))
                    {
                        Substance!.PopList = true;
                        // A POP match also sets the long-range transport evaluation to 5; a
                        // non-match does not reset that value.
                        Substance!.Evaluation_Env_LongRangeTransport = 5;
                    }
                    else
                    {
                        Substance!.PopList = false;
                    }
                }
            }
            catch (Exception)
            {
                ErrorMessage = "An error occurred while searching the CAS number on the POP list!";
                Error = true; ;
            }
        }

        public async Task CheckTreibhauspotenzialList()
        {
            try
            {
                Substance!.KyotoList = false;
                if (Substance.CAS.Length < 4)
                {
                    return;
                }
                var tmp = await Data.TreibhauspotenzialListByCasNo(Substance.CAS);
                // A match here is recognised by a non-blank Stoffname rather than by CAS.
                if (tmp is not null && !String.IsNullOrWhiteSpace(tmp!.Stoffname))
                {
                    Substance.KyotoList = true;
                }
            }
            catch (Exception)
            {
                ErrorMessage = "An error occurred while searching the CAS number in global warming potential list!";
                Error = true;
            }
        }

        public async Task CheckKmrList()
        {
            try
            {
                Substance!.KmrList = false;
                if (Substance.CAS.Length < 4)
                {
                    return;
                }
                var tmpKmrList = await Data.KmrListByCasNo(Substance.CAS);
                if (tmpKmrList is not null && !String.IsNullOrWhiteSpace(tmpKmrList!.Stoff))
                {
                    Substance.KmrList = true;
                    // A KMR match also forces CMR on, on top of any candidate list result.
                    Substance.CMR = true;
                }
            }
            catch (Exception)
            {
                ErrorMessage = "An error occurred while searching the CAS number on the KMR list!";
                Error = true; ;
            }
        }

        public async Task CheckSinList()
        {
            try
            {
                Substance!.SinList = false;
                // Has no CAS length guard and passes the EC number as well, so a substance with
                // only an EC number can still match. Its flags are only ever raised, never
                // cleared.
                var tmpSinList = await Data.SinListByCasNo(Substance.CAS, Substance.EC);
                if (tmpSinList != null)
                {
                    if (!String.IsNullOrWhiteSpace(tmpSinList!.Stoffname))
                    {
                        Substance!.SinList = true;
                        if (tmpSinList.vPvB)
                            Substance!.VPVB = true;
                        if (tmpSinList.PBT)
                            Substance!.PBT = true;
                        if (tmpSinList.vPvM)
                            Substance!.VPVM = true;
                        if (tmpSinList.PMT)
                            Substance!.PMT = true;
                        if (tmpSinList.C || tmpSinList.M || tmpSinList.R)
                            Substance!.CMR = true;
                    }
                }
            }
            catch (Exception)
            {
                ErrorMessage = "An error occurred while searching the CAS number on the SIN list!";
                Error = true;
            }
        }

        public async Task CheckSimilarStructureList()
        {
            try
            {
                Substance!.StrukturverwandtList = false;
                if (Substance.CAS.Length < 4)
                {
                    return;
                }
                var tmpStrukturverwandt = await Data.StrukturverwandtListByCasNo(Substance.CAS);
                if (tmpStrukturverwandt is not null && !String.IsNullOrWhiteSpace(tmpStrukturverwandt!.ChemicalName))
                {
                    Substance.StrukturverwandtList = true;
                }
            }
            catch (Exception)
            {
                ErrorMessage = "An error occurred while searching the CAS number on the similar structure list!";
                Error = true; ;
            }
        }

        public async Task CheckEndocrineLists()
        {
            try
            {
                // A short CAS also clears Endokrin, overriding anything the candidate list check
                // set.
                if (Substance!.CAS.Length < 4)
                {
                    Substance!.EndocrineList = 0;
                    Substance!.Endokrin = false;
                    return;
                }
                var tmpEDList = await Data.EdListByCasNo(Substance.CAS);
                if (tmpEDList is not null && tmpEDList.Count > 0)
                {
                    if (tmpEDList.Count > 0)
                    {
                        // The first entry's List value becomes EndocrineList, and the TEDX/Colborn
                        // lookup is skipped. That lookup is consulted only when the ED list has no
                        // entries.
                        Substance!.EndocrineList = tmpEDList![0].List;
                        Substance.Endokrin = true;
                        return;
                    }
                }
                var tmpTedxColborn = await Data.TedxColbornListByCasNo(Substance.CAS);
                if (tmpTedxColborn is not null && tmpTedxColborn.CASNos.Length > 0)
                {
                    // A TEDX/Colborn match with at least one CAS number is stored as the constant
                    // 2.
                    Substance!.EndocrineList = 2;
                    Substance.Endokrin = true;
                    return;
                }
                // Endokrin keeps what the candidate list check gave it.
                Substance!.EndocrineList = 0;
            }
            catch (Exception)
            {
                ErrorMessage = "An error occurred while searching the CAS number on lists of hormonal damaging substances.";
                Error = true; ;
            }
        }

        private async Task Save()
        {
            // Reruns the evaluation on the current flags and re-renders; it bypasses the
            // validation and the Busy/SavePending handling of SaveIfValid.
            await SubsEvaluation.EvaluationPriorityLists(Substance!);
            StateHasChanged();
        }

        protected override async Task OnInitializedAsync()
        {
            // With no Id nothing is loaded, so Substance and EditContext stay null.
            if (Id is not null)
            {
                try
                {
                    Substance = await Data.substanceRead(Id!);
                    // If substanceRead returns null, the EditContext constructor throws; the catch
                    // below turns that into an error message.
                    EditContext = new EditContext(Substance!);
                    // Only these four flags are cleared, so the results for them come from this
                    // run's checks. The list-membership flags are reset inside their own checks.
                    Substance!.Endokrin = false;
                    Substance!.CMR = false;
                    Substance!.PBT = false;
                    Substance!.VPVB = false;
                    // The single & evaluates both sides, and both numbers must be shorter than 2
                    // characters. For example, CAS "" with EC "" shows the message, while CAS ""
                    // with EC "200-001-8" runs the checks.
                    if (Substance.CAS.Length < 2 & Substance.EC.Length < 2)
                    {
                        Message = @"CAS number and EC number are not entered. There is no validation possible with any list!";
                    }
                    else
                    {
                        // Cleared so that only failures from this run are shown.
                        Error = false;
                        // Order matters: the candidate list assigns flags outright, SIN and KMR
                        // then only raise them, and the endocrine check can still override
                        // Endokrin.
                        await CheckCandidateList();
                        await CheckSinList();
                        await CheckMontrealList();
                        await CheckPopList();
                        await CheckKmrList();
                        await CheckSimilarStructureList();
                        await CheckTreibhauspotenzialList();
                        await CheckEndocrineLists();
                        // Runs last so that the evaluation sees every flag the checks set.
                        await SubsEvaluation.EvaluationPriorityLists(Substance!);
                    }
                }
                catch (Exception ex)
                {
                    // Covers failures of substanceRead and of EditContext creation; errors inside
                    // individual checks are already caught there.
                    ErrorMessage = ex.Message;
                    Error = true;
                }
            }
        }
    }
}
