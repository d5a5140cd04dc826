/*
 * Computes a chemical use case's exposure factors and colour scores from its form entries.
 * Evaluate sets UseCase, reloads the picklists and, if UseCase has no rows yet, builds an empty
 * result table from a JSON file. It then runs the environmental decision tree, fills the factor
 * columns R, Fm, Fconc, Fmob and Ft, and averages row percentages into the colour properties.
 * Every value passes through UpdateResultTable, which addresses a row by schutzgut, zyklus and
 * pfad id and ignores zero values. Methods that take a use case parameter still write to the rows
 * of the UseCase property.
 */
using ChemSelectLib.ViewModel;
using System.Reflection;
using System.Text.Json;

namespace ChemSelectUI.Data
{
    public class UseCaseEvaluation
    {
        /// <summary>
        /// Source of every picklist, both the ones cached by InitializePicklists and those fetched
        /// on each GetFactorFromPicklist call.
        /// </summary>
        private IDataService _dataService;
        
        /// <summary>
        /// Life-cycle codes selected on the current use case, rebuilt by FillListCycle and used by
        /// GetExpositionSteps to keep only matching steps.
        /// </summary>
        public List<string> ListCycle { get; set; } = new List<string>();

        public UseCaseEvaluation(IDataService dataService)
        {
            _dataService = dataService;
        }

        #region PicklistEvaluation

        /// <summary>
        /// Cached picklists, reloaded on every Evaluate; LeseMatrixArbeitnehmer reads the
        /// closed-process, manual, temperature, mechanical and aerosol lists, and CalculateFactors
        /// reads the closed-process and consumer lists.
        /// </summary>
        private List<PicklistViewModel> PickListLaboratory { get; set; }
        private List<PicklistViewModel> PickListGasRelease { get; set; }
        private List<PicklistViewModel> PickListClosedProcess { get; set; }
        private List<PicklistViewModel> PickListManualProcess { get; set; }
        private List<PicklistViewModel> PickListTemperature { get; set; }
        private List<PicklistViewModel> PickListMechanical { get; set; }
        private List<PicklistViewModel> PickListAerosolDust { get; set; }

        private List<PicklistViewModel> PickListConsumerUsageSubstance { get; set; }

        private List<PicklistViewModel> PickListConsumerServiceLife { get; set; }

        private List<PicklistViewModel> PickListDegradability { get; set; }

        /// <summary>
        /// Each list is awaited in turn, so all are loaded before any evaluation step reads them;
        /// an entry stays as the data service returned it.
        /// </summary>
        public async Task InitializePicklists()
        {
            PickListGasRelease = await _dataService.getPicklist("415");
            PickListLaboratory = await _dataService.getPicklist("418");
            PickListClosedProcess = await _dataService.getPicklist("420");
            PickListManualProcess = await _dataService.getPicklist("421");
            PickListTemperature = await _dataService.getPicklist("422");
            PickListMechanical = await _dataService.getPicklist("423");
            PickListAerosolDust = await _dataService.getPicklist("424");
            PickListConsumerUsageSubstance = await _dataService.getPicklist("450");
            PickListConsumerServiceLife = await _dataService.getPicklist("452");
            PickListDegradability = await _dataService.getPicklist("305");
        }

        #endregion

        /// <summary>
        /// Maps each life-cycle flag of UseCase to one code, so a use case with only formulation
        /// and waste set gives ["A", "E"]; UseCase must be set first.
        /// </summary>
        public void FillListCycle()
        {
            // Clearing first means the list always reflects the current flags, without duplicates
            // from earlier calls.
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


            if (UseCase.Expo_Processing )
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

            if (UseCase.Expo_Waste )
            { 
                ListCycle.Add("E");
            }
            else
            {
                ListCycle.Remove("E");
            }            
        }

        /// <summary>
        /// Shared state for the whole evaluation: set by Evaluate and read by every helper,
        /// including UpdateResultTable, which always writes to these rows.
        /// </summary>
        public UseCaseViewModel UseCase { get; set; }

        /// <summary>
        /// Evaluate the use case:  decision tree for efflux, then: add picklists to use case. Set ResultsTable and colors for subcriteria. 
        /// </summary>
        /// <param name="useCase"></param>
        /// <returns></returns>
        public async Task Evaluate(UseCaseViewModel useCase)
        {
            // Must be assigned before anything else, because every later step reads and writes
            // through the property rather than the parameter.
            UseCase = useCase;
            // The picklists are reloaded on every call so the matrix lookups see current data
            // service content.
            await InitializePicklists();
            if (UseCase != null)
            {
                // An existing table is kept and updated in place, so values from a previous run
                // stay unless a later step overwrites them with a non-zero value.
                if (UseCase.ExpositionResults.Count == 0)
                {
                    InitializeResultTable();
                }
            }
            // Runs before CalculateFactors so the environmental Potenzial values exist; the
            // laboratory branch in CalculateFactors can then overwrite some of them.
            AufrufAuswertungUmwelt(useCase);
                                   
            await CalculateFactors();            
            // Colours must come last, since they average the percentages of rows that the steps
            // above have filled.
            CalculateColorSubCriteria();
        }

        /// <summary>
        /// Read table of exposition factors (Expositionsfaktoren) and entries to do work flow
        /// </summary>
        /// <returns>All Exposition factors are added</returns>
        private async Task CalculateFactors()
        {
            string factor = string.Empty;
            bool isProf = false;
            // Three states: null when the service picklist choice sets nothing, false or true when
            // it chooses the consumer-based values below, with or without raising 3 to 5.
            bool? isGas = null;

            // Clears the change marks so that IsChanged afterwards shows only updates made from
            // here on, not the Potenzial values written by AufrufAuswertungUmwelt just before.
            UseCase.ExpositionResults.ForEach(item =>
            {
                item.IsChanged = false;
            });

            // In the laboratory case, worker pfad 1 and 2 and environment pfad 11 to 13 get
            // Potenzial 1 for zyklus 1, 2 and 5; the loop skips 3 and 4. The whole worker matrix
            // block below is then bypassed.
            if (UseCase.Expo_Worker_Laboratory == 418002)
            {
                isProf = true;
                for (int i = 1; i < 6; i++)
                {
                    if (i != 3 && i != 4)
                    {                        
                        UpdateResultTable(1, i, 1, "Potenzial", 1);
                        UpdateResultTable(1, i, 2, "Potenzial", 1);
                        UpdateResultTable(3, i, 11, "Potenzial", 1);
                        UpdateResultTable(3, i, 12, "Potenzial", 1);
                        UpdateResultTable(3, i, 13, "Potenzial", 1);
                    }
                }                
            }
            
            // Only used outside the laboratory case; each life-cycle section feeds its five
            // picklist choices into LeseMatrixArbeitnehmer, with -1 for an unset choice so the
            // lookup falls back to its defaults.
            if (!isProf)
            {
                // Factor 1.2 Arbeitnehmer formulation
                (int evalDerm, int evalAir) = LeseMatrixArbeitnehmer(UseCase.Expo_Worker_Formulation_ClosedProcess ?? -1, UseCase.Expo_Worker_Formulation_Manual ?? -1,
                       UseCase.Expo_Worker_Formulation_Temperature ?? -1, UseCase.Expo_Worker_Formulation_Mechanical ?? -1, UseCase.Expo_Worker_Formulation_Aerosol ?? -1);
                // The matrix is computed even when formulation is off, but only written to zyklus
                // 1 when the flag is set.
                if (UseCase.Expo_Formulation)
                {
                    UpdateResultTable(1, 1, 1, "Potenzial", evalDerm);
                    UpdateResultTable(1, 1, 2, "Potenzial", evalAir);
                }

                // For gas at formulation the dermal value is fixed at 1 and the air value comes
                // from the Evaluation of the chosen closed-process entry. When none is chosen, id
                // 420001 is used; this replaces the matrix values just written.
                if (UseCase.Expo_IsGas == true && UseCase.Expo_Formulation)
                {
                    PicklistViewModel? item = null;
                    if (PickListClosedProcess != null)
                        item = PickListClosedProcess.FirstOrDefault(x => x.Id == (UseCase.Expo_Worker_Formulation_ClosedProcess ?? (int)Convert.ToInt32(420001)));
                    UpdateResultTable(1, 1, 1, "Potenzial", 1);
                    UpdateResultTable(1, 1, 2, "Potenzial", item.Evaluation);
                }


                // Use and use integration both write to worker zyklus 2, so either flag gives the
                // same matrix result there.
                if (UseCase.Expo_Use || UseCase.Expo_UseIntegration)
                {
                    (evalDerm, evalAir) = LeseMatrixArbeitnehmer(UseCase.Expo_Worker_Usage_ClosedProcess ?? -1, UseCase.Expo_Worker_Usage_Manual ?? -1,
                                UseCase.Expo_Worker_Usage_Temperature ?? -1, UseCase.Expo_Worker_Usage_Mechanical ?? -1, UseCase.Expo_Worker_Usage_Aerosol ?? -1);
                    UpdateResultTable(1, 2, 1, "Potenzial", evalDerm);
                    UpdateResultTable(1, 2, 2, "Potenzial", evalAir);
                }

                // Reset Processing to 0 if it contains external use
                if (UseCase.Expo_Relevance_NoProcessing)
                {
                    // -2 is non-zero, so UpdateResultTable stores it, and it replaces any earlier
                    // processing value.
                    UpdateResultTable(1, 3, 1, "Potenzial", -2);
                    UpdateResultTable(1, 3, 2, "Potenzial", -2);
                }
                else
                {
                    (evalDerm, evalAir) = LeseMatrixArbeitnehmer(UseCase.Expo_Worker_Processing_ClosedProcess ?? -1, UseCase.Expo_Worker_Processing_Manual ?? -1,
                        UseCase.Expo_Worker_Processing_Temperature ?? -1, UseCase.Expo_Worker_Processing_Mechanical ?? -1, UseCase.Expo_Worker_Processing_Aerosol ?? -1);

                    // As with formulation, the matrix result only reaches zyklus 3 when the
                    // processing flag is set.
                    if (UseCase.Expo_Processing)
                    {
                        UpdateResultTable(1, 3, 1, "Potenzial", evalDerm);
                        UpdateResultTable(1, 3, 2, "Potenzial", evalAir);                        
                    }

                   

                }

                // Factor 1.5 Worker service (Sevice specific part)                
                if (UseCase.Expo_Service)
                {
                    // A value not listed leaves worker zyklus 4 untouched and isGas null, so the
                    // consumer service values below are not copied to the worker rows.
                    switch (UseCase.Expo_Worker_Service_UseAsConsumer)
                    {
                        case 425004:
                            UpdateResultTable(1, 4, 1, "Potenzial", -2);
                            UpdateResultTable(1, 4, 2, "Potenzial", -2);
                            break;
                        // These two cases write nothing yet; they only set isGas, which picks one
                        // of the two copy rules after the consumer service values are read.
                        case 425002:
                            isGas = false;
                            break;
                        case 425003:
                            isGas = true;
                            break;
                        // LeseMatrixArbeiter returns air as Item1 and dermal as Item2, and the
                        // deconstruction takes them in that order.
                        case 425005:
                            (int eval1, int eval2) = LeseMatrixArbeiter(UseCase.Expo_Worker_Service_Szenario);
                            UpdateResultTable(1, 4, 1, "Potenzial", eval1);
                            UpdateResultTable(1, 4, 2, "Potenzial", eval2);
                            break;
                    }
                }

                // Worker waste
                if (UseCase.Expo_Waste)
                {
                    (evalDerm, evalAir) = LeseMatrixArbeitnehmer(UseCase.Expo_Worker_Waste_ClosedProcess ?? -1, UseCase.Expo_Worker_Waste_Manual ?? -1,
                        UseCase.Expo_Worker_Waste_Temperature ?? -1, UseCase.Expo_Worker_Waste_Mechanical ?? -1, UseCase.Expo_Worker_Waste_Aerosol ?? -1);

                    UpdateResultTable(1, 5, 1, "Potenzial", evalDerm);
                    UpdateResultTable(1, 5, 2, "Potenzial", evalAir);
                }
            }


            // Factor 2.2 Consumer tools based on user productview
            string st1 = "0";
            string st2 = "0";
            string st3 = "0";
            // A commercial consumer value of 1 marks all three consumer paths of zyklus 2 with -2
            // instead of reading the picklist.
            if (UseCase.Expo_Relevance_CommercialConsumer == 1)
            {
                st1 = "-2";
                st2 = "-2";
                st3 = "-2";
            }
            else
            {
                // The remark holds one digit per consumer path: the first for pfad 1, the second
                // for pfad 2 and the third for pfad 3. With no matching entry all three stay "0",
                // which UpdateResultTable ignores, so the earlier R values remain.
                var item = PickListConsumerUsageSubstance.Where(x => x.Id == UseCase.Expo_Consumer_UsageWithIntegration_Properties).FirstOrDefault();

                if (item!=null)
                {
                    // Substring needs a remark of at least three characters; each single digit is
                    // later parsed as a decimal.
                    st1 = item.Remarks.Substring(0, 1);
                    st2 = item.Remarks.Substring(1, 1);
                    st3 = item.Remarks.Substring(2, 1);
                }
            }

            UpdateResultTable(2, 2, 1, "Potenzial", ConvertToDecimalUsingComma(st1));
            UpdateResultTable(2, 2, 2, "Potenzial", ConvertToDecimalUsingComma(st2));
            UpdateResultTable(2, 2, 3, "Potenzial", ConvertToDecimalUsingComma(st3));

            // Service of Consumer and Worker
            var items = PickListConsumerServiceLife.Where(x => x.Id ==UseCase.Expo_Consumer_Service_Properties).FirstOrDefault();

            if (items != null)
            {
                st1 = items.Remarks.Substring(0, 1);
                st2 = items.Remarks.Substring(1, 1);
                st3 = items.Remarks.Substring(2, 1);
            }

            // The consumer service values go to consumer zyklus 4, and the first two digits may
            // also go to worker zyklus 4 depending on isGas.
            if (UseCase.Expo_Service)
            {
                UpdateResultTable(2, 4, 1, "Potenzial", ConvertToDecimalUsingComma(st1));
                UpdateResultTable(2, 4, 2, "Potenzial", ConvertToDecimalUsingComma(st2));
                UpdateResultTable(2, 4, 3, "Potenzial", ConvertToDecimalUsingComma(st3));

                // The worker dermal and air rows take the consumer dermal and inhalation digits
                // unchanged.
                if (isGas == false)
                {
                    //dann ist der eintrag aus Markenform aktuell
                    UpdateResultTable(1, 4, 1, "Potenzial", ConvertToDecimalUsingComma(st1));
                    UpdateResultTable(1, 4, 2, "Potenzial", ConvertToDecimalUsingComma(st2));
                }

                // The worker rows get the same two digits, but a 3 is raised to 5; for digits "3"
                // and "1" the worker gets 5 and 1.
                if (isGas == true)
                {
                    if (st1 == "3")
                    {
                        st1 = "5";
                    }

                    if (st2 == "3")
                    {
                        st2 = "5";
                    }

                    UpdateResultTable(1, 4, 1, "Potenzial", ConvertToDecimalUsingComma(st1));
                    UpdateResultTable(1, 4, 2, "Potenzial", ConvertToDecimalUsingComma(st2));
                }
            }


            // Factor 2.1 Proportion contained in mixture

            factor = await GetFactorFromPicklist("409", UseCase.Expo_ConcentrationMixture.GetValueOrDefault());
            // Picklist 409 supplies Fconc for worker zyklus 2 and both consumer paths 1 and 2 of
            // zyklus 2; pfad 3 of consumer zyklus 2 gets the same value on the next lines.
            UpdateResultTable(1, 2, 1, "Fconc", ConvertToDecimalUsingComma(factor));
            UpdateResultTable(1, 2, 2, "Fconc", ConvertToDecimalUsingComma(factor));
            UpdateResultTable(2, 2, 1, "Fconc", ConvertToDecimalUsingComma(factor));
            UpdateResultTable(2, 2, 2, "Fconc", ConvertToDecimalUsingComma(factor));
            UpdateResultTable(2, 2, 3, "Fconc", ConvertToDecimalUsingComma(factor));

            // Picklist 410 supplies Fconc for worker zyklus 3, 4 and 5 and for consumer zyklus 4.
            factor = await GetFactorFromPicklist("410", UseCase.Expo_ConcentrationProduct.GetValueOrDefault());
            UpdateResultTable(1, 3, 1, "Fconc", ConvertToDecimalUsingComma(factor));
            UpdateResultTable(1, 3, 2, "Fconc", ConvertToDecimalUsingComma(factor));
            UpdateResultTable(1, 4, 1, "Fconc", ConvertToDecimalUsingComma(factor));
            UpdateResultTable(1, 4, 2, "Fconc", ConvertToDecimalUsingComma(factor));
            UpdateResultTable(1, 5, 1, "Fconc", ConvertToDecimalUsingComma(factor));
            UpdateResultTable(1, 5, 2, "Fconc", ConvertToDecimalUsingComma(factor));
            UpdateResultTable(2, 4, 1, "Fconc", ConvertToDecimalUsingComma(factor));
            UpdateResultTable(2, 4, 2, "Fconc", ConvertToDecimalUsingComma(factor));
            UpdateResultTable(2, 4, 3, "Fconc", ConvertToDecimalUsingComma(factor));

            // Both helpers receive UseCase itself, so the values they read and the rows
            // UpdateResultTable writes belong to the same object.
            await Mobilitaet_Fmob(UseCase);

            await Anwendungsmengen(UseCase);

            //Factor 3.2 Frequency of use
            factor = await GetFactorFromPicklist("408", UseCase.Expo_WorkerFrequencyOfUsage.GetValueOrDefault());
            //call read factor 3.2 here because only worker
            UpdateResultTable(1, 1, 1, "Ft", 1);
            // Formulation Ft is fixed at 1 on both worker paths, while worker zyklus 2 takes the
            // frequency from picklist 408.
            UpdateResultTable(1, 1, 2, "Ft", 1);
            UpdateResultTable(1, 2, 1, "Ft", ConvertToDecimalUsingComma(factor));
            UpdateResultTable(1, 2, 2, "Ft", ConvertToDecimalUsingComma(factor));

            // Picklist 407 gives the consumer frequency for all three consumer paths of zyklus 2
            // and 4.
            factor = await GetFactorFromPicklist("407", UseCase.Expo_ConsumerFrequencyOfUsage.GetValueOrDefault());
            UpdateResultTable(2, 2, 1, "Ft", ConvertToDecimalUsingComma(factor));
            UpdateResultTable(2, 2, 2, "Ft", ConvertToDecimalUsingComma(factor));
            UpdateResultTable(2, 2, 3, "Ft", ConvertToDecimalUsingComma(factor));
            UpdateResultTable(2, 4, 1, "Ft", ConvertToDecimalUsingComma(factor));
            UpdateResultTable(2, 4, 2, "Ft", ConvertToDecimalUsingComma(factor));
            UpdateResultTable(2, 4, 3, "Ft", ConvertToDecimalUsingComma(factor));

            // The degradability factor sets Ft for environment pfad 11 and 13 in all five cycles;
            // pfad 12 is fixed at 1 on the lines below.
            factor = await GetFactorFromPicklist("305", UseCase.Expo_Degradability.GetValueOrDefault());            
            UpdateResultTable(3, 1, 11, "Ft", ConvertToDecimalUsingComma(factor));
            UpdateResultTable(3, 2, 11, "Ft", ConvertToDecimalUsingComma(factor));
            UpdateResultTable(3, 3, 11, "Ft", ConvertToDecimalUsingComma(factor));
            UpdateResultTable(3, 4, 11, "Ft", ConvertToDecimalUsingComma(factor));
            UpdateResultTable(3, 5, 11, "Ft", ConvertToDecimalUsingComma(factor));

            UpdateResultTable(3, 1, 13, "Ft", ConvertToDecimalUsingComma(factor));
            UpdateResultTable(3, 2, 13, "Ft", ConvertToDecimalUsingComma(factor));
            UpdateResultTable(3, 3, 13, "Ft", ConvertToDecimalUsingComma(factor));
            UpdateResultTable(3, 4, 13, "Ft", ConvertToDecimalUsingComma(factor));
            UpdateResultTable(3, 5, 13, "Ft", ConvertToDecimalUsingComma(factor));

            UpdateResultTable(3, 1, 12, "Ft", 1);
            UpdateResultTable(3, 2, 12, "Ft", 1);
            UpdateResultTable(3, 3, 12, "Ft", 1);
            UpdateResultTable(3, 4, 12, "Ft", 1);
            UpdateResultTable(3, 5, 12, "Ft", 1);
        }

        /// <summary>
        /// Read Mobility (Mobilität) and take maximum of input
        /// </summary>
        /// <returns></returns>
        public async Task Mobilitaet_Fmob(UseCaseViewModel UseCase)
        {
            // Fills Fmob for worker, consumer and environment rows. Each value is a picklist
            // remark, and an unset vapour pressure or dustiness falls back to the ids 401001 and
            // 402001.
            string value = "";
            //Worker, step 4 formulation / worker service process
            string factorDampfdruck = await GetFactorFromPicklist("401", UseCase.Expo_VapourPressure ?? 401001);
            string factor = await GetFactorFromPicklist("402", UseCase.Expo_Dustiness ?? 402001);
            value = factor;

            // The dustiness factor only counts when the vapour pressure id is 401008; any other
            // selection uses 0,25 instead.
            if (UseCase.Expo_VapourPressure != 401008)
            {
                value = "0,25";
            }

            // The worker formulation air Fmob is the larger of that value and the vapour pressure
            // factor; with factors "1" and "0,25" it is 1.
            value = Math.Max(ConvertToDecimalUsingComma(value), ConvertToDecimalUsingComma(factorDampfdruck)).ToString();
            UpdateResultTable(1, 1, 2, "Fmob", Convert.ToDecimal(value));


            // An aerosol choice of 424002 fixes worker usage air Fmob at 1.75; otherwise the
            // vapour pressure factor is used.
            bool hadAerosol = (UseCase.Expo_Worker_Usage_Aerosol == 424002);
            if (hadAerosol)
            {
                UpdateResultTable(1, 2, 2, "Fmob", 1.75m);
            }
            else
            {
                UpdateResultTable(1, 2, 2, "Fmob", ConvertToDecimalUsingComma(factorDampfdruck));
            }

            UpdateResultTable(1, 5, 2, "Fmob", ConvertToDecimalUsingComma(factorDampfdruck));

            //2.1 give Mobilität Fmob on a scale from 0... 3, worker 5. Because skin contact (AV skiin= 0,02 L haut cm2 d) is factor 50 smaller than inhalation (AVair = 2,30 m3 d)
            string dampfdruck = "0";
            // The vapour pressure id is shifted into picklist 411's id range, so 401003 looks up
            // 411003.
            int ftype = (UseCase.Expo_VapourPressure ?? 401001) + 10000;
            dampfdruck = await GetFactorFromPicklist("411", ftype);
            value = dampfdruck;
            UpdateResultTable(2, 2, 2, "Fmob", ConvertToDecimalUsingComma(value));
            UpdateResultTable(2, 4, 2, "Fmob", ConvertToDecimalUsingComma(value));
            UpdateResultTable(1, 4, 2, "Fmob", ConvertToDecimalUsingComma(value));


            // 3.1 give Mobilität Fmob on a scale from 0... 2
            // first pressure only 0 -> 0.25 take as inverse value
            if (value == "0,25")
                value = "1,75";
            else if (value == "1,75")
                value = "0,25";

            // Soil Fmob uses the consumer value with 0,25 and 1,75 swapped, so a consumer value of
            // 0,25 gives 1.75 here; other values pass through unchanged.
            UpdateResultTable(3, 1, 13, "Fmob", ConvertToDecimalUsingComma(value));
            UpdateResultTable(3, 2, 13, "Fmob", ConvertToDecimalUsingComma(value));
            UpdateResultTable(3, 3, 13, "Fmob", ConvertToDecimalUsingComma(value));
            UpdateResultTable(3, 4, 13, "Fmob", ConvertToDecimalUsingComma(value));
            UpdateResultTable(3, 5, 13, "Fmob", ConvertToDecimalUsingComma(value));

            // give Mobilität
            ftype = (UseCase.Expo_VapourPressure ?? 401001) + 18000;
            // The vapour pressure id is shifted by 18000 for picklist 419, so 401003 looks up
            // 419003, which sets air pfad 12 in all five cycles.
            dampfdruck = await GetFactorFromPicklist("419", ftype);
            value = dampfdruck;
            UpdateResultTable(3, 1, 12, "Fmob", ConvertToDecimalUsingComma(value));
            UpdateResultTable(3, 2, 12, "Fmob", ConvertToDecimalUsingComma(value));
            UpdateResultTable(3, 3, 12, "Fmob", ConvertToDecimalUsingComma(value));
            UpdateResultTable(3, 4, 12, "Fmob", ConvertToDecimalUsingComma(value));
            UpdateResultTable(3, 5, 12, "Fmob", ConvertToDecimalUsingComma(value));

            // give water solubility
            string waterSolubility = await GetFactorFromPicklist("403", UseCase.Expo_WaterSolubility.GetValueOrDefault());
            // Water solubility from picklist 403 gives Fmob for water pfad 11 in all five cycles.
            value = waterSolubility;
            UpdateResultTable(3, 1, 11, "Fmob", ConvertToDecimalUsingComma(value));
            UpdateResultTable(3, 2, 11, "Fmob", ConvertToDecimalUsingComma(value));
            UpdateResultTable(3, 3, 11, "Fmob", ConvertToDecimalUsingComma(value));
            UpdateResultTable(3, 4, 11, "Fmob", ConvertToDecimalUsingComma(value));
            UpdateResultTable(3, 5, 11, "Fmob", ConvertToDecimalUsingComma(value));
        }

        /// <summary>
        /// Application quantities and dermal absorption
        /// </summary>
        /// <param name="UseCase"></param>
        /// <returns></returns>
        public async Task Anwendungsmengen(UseCaseViewModel UseCase)
        {
            // Fills the quantity factor Fm for worker, consumer and environment rows; the
            // environmental part depends on which life-cycle flags are set.
            string factorRegistration = "";

            //1.1 give AV
            factorRegistration = await GetFactorFromPicklist("404", UseCase.Expo_AmountWorkingPlaceFormulation.GetValueOrDefault());
            // Worker formulation and worker usage both read picklist 404, each with its own
            // selected amount.
            UpdateResultTable(1, 1, 1, "Fm", ConvertToDecimalUsingComma(factorRegistration));
            UpdateResultTable(1, 1, 2, "Fm", ConvertToDecimalUsingComma(factorRegistration));

            //1.2  (Factor 3.1 worker usage)
            factorRegistration = await GetFactorFromPicklist("404", UseCase.Expo_AmountWorkingPlace.GetValueOrDefault());
            UpdateResultTable(1, 2, 1, "Fm", ConvertToDecimalUsingComma(factorRegistration));
            UpdateResultTable(1, 2, 2, "Fm", ConvertToDecimalUsingComma(factorRegistration));

            //2.1 give AV
            factorRegistration = await GetFactorFromPicklist("405", UseCase.Expo_AmountConsumer.GetValueOrDefault());
            // Picklist 405 gives Fm for all three consumer paths of zyklus 2.
            UpdateResultTable(2, 2, 1, "Fm", ConvertToDecimalUsingComma(factorRegistration));
            UpdateResultTable(2, 2, 2, "Fm", ConvertToDecimalUsingComma(factorRegistration));
            UpdateResultTable(2, 2, 3, "Fm", ConvertToDecimalUsingComma(factorRegistration));

            //4.1 give AV in g/d x 
            if (UseCase.Expo_Formulation)
            {
                // With formulation set, one amount from picklist 413 is written to every
                // environmental cycle, and the use and integration branches below are skipped.
                factorRegistration = await GetFactorFromPicklist("413", UseCase.Expo_AmountEnvironmentFormulation.GetValueOrDefault());  
                for (int i = 0; i < 6; i++)
                {
                    UpdateResultTable(3, i, 11, "Fm", ConvertToDecimalUsingComma(factorRegistration));
                    UpdateResultTable(3, i, 12, "Fm", ConvertToDecimalUsingComma(factorRegistration));
                    UpdateResultTable(3, i, 13, "Fm", ConvertToDecimalUsingComma(factorRegistration));

                }
            }

            //4.2 give AV in g/d or kg/a dependig on use and integration
            if (!UseCase.Expo_Formulation)
            {
                if (UseCase.Expo_Use)
                {
                    factorRegistration = await GetFactorFromPicklist("413", UseCase.Expo_AmountEnvironmentUse.GetValueOrDefault()); // 1.2.1 Use g/d 2010
                                                                                                                                    //Improved reduction (Verbesserter Emissionsschutz), if "keine Reduktion" then apply multiplication matrix
                    string value;
                    // Picklist 417 gives the emission reduction; only the remark "0" raises the
                    // amount factor by one step.
                    var item = await GetFactorFromPicklist("417", UseCase.Expo_AmountEnvironmentUseEmissionReduction.GetValueOrDefault());
                    value = item;
                    //Anwendungsemissionsgutschrift = keine Reduktion
                    if (value == "0")
                    {
                        // The checks run in this order so a value is raised only once: 0,5 becomes
                        // 1 and stops there. In the reverse order it would go on to 1,5.
                        if (factorRegistration == "1")
                        {
                            factorRegistration = "1,5";
                        }

                        if (factorRegistration == "0,5")
                        {
                            factorRegistration = "1";
                        }
                    }

                    // Use writes only environmental zyklus 2; use integration below writes zyklus
                    // 2 again when both flags are set, so its value wins.
                    UpdateResultTable(3, 2, 11, "Fm", ConvertToDecimalUsingComma(factorRegistration));
                    UpdateResultTable(3, 2, 12, "Fm", ConvertToDecimalUsingComma(factorRegistration));
                    UpdateResultTable(3, 2, 13, "Fm", ConvertToDecimalUsingComma(factorRegistration));
                }

                if (UseCase.Expo_UseIntegration)
                {
                    // Use integration takes its amount from picklist 414, and a consumer product
                    // remark of "1" from picklist 416 raises it by one step in the same way as
                    // above.
                    factorRegistration = await GetFactorFromPicklist("414", UseCase.Expo_AmountEnvironmentProcessing.GetValueOrDefault()); // 1.2.2 Use integration g/d

                    //Product (Consumer) = product, then apply Substrat Emission reduction
                    string consProd = "";
                    var item = await GetFactorFromPicklist("416", UseCase.Expo_AmountEnvironmentProcessingConsumerProduct.GetValueOrDefault());
                    consProd = item;
                    if (consProd == "1")
                    {
                        if (factorRegistration == "1")
                        {
                            factorRegistration = "1,5";
                        }

                        if (factorRegistration == "0,5")
                        {
                            factorRegistration = "1";
                        }
                    }

                    // The same factor goes to environmental zyklus 2, 3, 4 and 5.
                    UpdateResultTable(3, 2, 11, "Fm", ConvertToDecimalUsingComma(factorRegistration));
                    UpdateResultTable(3, 2, 12, "Fm", ConvertToDecimalUsingComma(factorRegistration));
                    UpdateResultTable(3, 2, 13, "Fm", ConvertToDecimalUsingComma(factorRegistration));

                    //Cycle D Use = Consumer

                    UpdateResultTable(3, 3, 11, "Fm", ConvertToDecimalUsingComma(factorRegistration));
                    UpdateResultTable(3, 3, 12, "Fm", ConvertToDecimalUsingComma(factorRegistration));
                    UpdateResultTable(3, 3, 13, "Fm", ConvertToDecimalUsingComma(factorRegistration));

                    //Cycle D Waste = Consumer

                    UpdateResultTable(3, 4, 11, "Fm", ConvertToDecimalUsingComma(factorRegistration));
                    UpdateResultTable(3, 4, 12, "Fm", ConvertToDecimalUsingComma(factorRegistration));
                    UpdateResultTable(3, 4, 13, "Fm", ConvertToDecimalUsingComma(factorRegistration));

                    //Cycle E Waste = consumer
                    UpdateResultTable(3, 5, 11, "Fm", ConvertToDecimalUsingComma(factorRegistration));
                    UpdateResultTable(3, 5, 12, "Fm", ConvertToDecimalUsingComma(factorRegistration));
                    UpdateResultTable(3, 5, 13, "Fm", ConvertToDecimalUsingComma(factorRegistration));
                }
            }
        }


        #region Colors

        /// <summary>
        /// Colour results set by CalculateColorSubCriteria: the three module values are rounded
        /// averages of their path values, and each path value is an unrounded average of row
        /// percentages.
        /// </summary>
        public decimal ExpoWorker { get; set; }
        public decimal ExpoConsumer { get; set; }

        public decimal ExpoEnvironment { get; set; }

        public decimal WorkerDermal { get; set; }
        public decimal WorkerInhalation { get; set; }

        public decimal ConsumerDermal { get; set; }
        public decimal ConsumerInhalation { get; set; }

        public decimal ConsumerOral { get; set; }

        public decimal EnvironmentWater { get; set; }
        public decimal EnvironmentAir { get; set; }

        public decimal EnvironmentSoil { get; set; }

        /// <summary>
        /// Parses with the German culture, where the comma is the decimal separator, so "0,25"
        /// gives 0.25 and "-2" gives -2; text that is not a number raises a FormatException.
        /// </summary>
        private static decimal ConvertToDecimalUsingComma(string s)
        {
            return Convert.ToDecimal(s, new System.Globalization.CultureInfo("de-DE"));
        }

        /// <summary>
        /// Calculation for module (schutzgut) and LifeCycle (Lebenszyklusabschnitt, both Criterias) 
        /// The results for the modules is the avarage of the results per module.
        /// </summary>
        private void CalculateColorSubCriteria()
        {
            // Each module is the plain mean of its paths, and a path with no qualifying rows
            // counts as 0 and lowers the mean.
            WorkerDermal = CalculateColorPart(1, 1);
            WorkerInhalation = CalculateColorPart(1, 2);
            // With dermal 40 and inhalation 0 the worker score is 20.00; rounding to two places
            // sends halves to the even digit.
            ExpoWorker = (new[] { WorkerDermal, WorkerInhalation }).Average();
            ExpoWorker = Math.Round(ExpoWorker, 2, MidpointRounding.ToEven);

            ConsumerDermal = CalculateColorPart(2, 1);
            ConsumerInhalation = CalculateColorPart(2, 2);
            ConsumerOral = CalculateColorPart(2, 3);
            // For example, 10, 20 and 25 average to 18.333…, which is stored as 18.33.
            ExpoConsumer = (new[] { ConsumerDermal, ConsumerInhalation, ConsumerOral }).Average();
            ExpoConsumer = Math.Round(ExpoConsumer, 2, MidpointRounding.ToEven);

            EnvironmentWater = CalculateColorPart(3, 11);
            EnvironmentAir = CalculateColorPart(3, 12);
            EnvironmentSoil = CalculateColorPart(3, 13);

            ExpoEnvironment = (new[] { EnvironmentWater, EnvironmentAir, EnvironmentSoil }).Average();
            ExpoEnvironment = Math.Round(ExpoEnvironment, 2, MidpointRounding.ToEven);
        }

        /// <summary>
        /// Maps a percentage to a colour code: 0 or less gives -2, 32.9 gives 1, 33 through 66 give
        /// 3, and 66.5 gives 5.
        /// </summary>
        public int PercentageToResult(decimal value)
        {
            //greater than 0 < 33 %: grün 1
            //0 <= 33%: grau -2
            //33 - 66 % gelb (rot) 3
            //> 66: rot 5
            if (value <= 0)
            {
                return -2;
            }

            if (value < 33)
            {
                return 1;
            }

            if (value >= 33 && value <= 66)
            {
                return 3;
            }

            if (value > 66)
            {
                return 5;
            }

            return 0;
        }
            

        /// <summary>
        /// Averages Percentage over every zyklus row of one schutzgut and pfad, counting only rows
        /// whose CalculatedResult is above 0; with no such rows the result is 0.
        /// </summary>
        public decimal CalculateColorPart(int schutzgutId, int pfadId)
        {
            // Deferred query: it is run once by Any and again by Average over the same rows.
            var item = UseCase.ExpositionResults.Where(x => (x.PfadId == pfadId && x.SchutzgutId == schutzgutId) && x.CalculatedResult > 0);

            if (item.Any())
            {
                var resultItem = item.Average(x => x.Percentage);
                return resultItem;
            }
            else
            {
                return 0;
            }
        }

        #endregion
     
        /// <summary>
        /// Sets environmental Potenzial for schutzgut 3. A process aid with details 1 to 4 fixes
        /// water, air and soil values for zyklus 1 and 2 and returns. Detail 5, or no process aid,
        /// runs the step evaluation for all five cycles.
        /// </summary>
        public void AufrufAuswertungUmwelt(UseCaseViewModel useCase)
        {
            int iWa = 0;
            int iAi = 0;
            int iga = 0;
            bool runmather = true;
            // For detail 5 or any unlisted detail the three values stay 0, and UpdateResultTable
            // drops zeros, so zyklus 1 and 2 keep their earlier values. An unlisted detail also
            // leaves runmather true and returns.
            if (useCase.Expo_Relevance_2_IsProcessAid)
            { 
                switch (useCase.Expo_Relevance_21_Details)
                {
                    case 1:
                        iWa = 1;
                        iAi = 1;
                        iga = 1;
                        break;
                    case 2:
                        iWa = 5;
                        iAi = 3;
                        iga = 5;                                    
                        break;
                    case 3:
                        iWa = 5;
                        iAi = 1;
                        iga = 1;
                        break;
                    case 4:
                        iWa = 1;
                        iAi = 5;
                        iga = 1;
                        break;
                    case 5:
                        runmather = false;
                        break;
                }


                // Without formulation, zyklus 1 is marked -2 on all three environmental paths
                // instead of taking the detail values.
                if (!useCase.Expo_Formulation)
                {
                    UpdateResultTable(3, 1, 11, "Potenzial", -2);
                    UpdateResultTable(3, 1, 12, "Potenzial", -2);
                    UpdateResultTable(3, 1, 13, "Potenzial", -2);

                }
                else
                {
                    UpdateResultTable(3, 1, 11, "Potenzial", iWa);
                    UpdateResultTable(3, 1, 12, "Potenzial", iAi);
                    UpdateResultTable(3, 1, 13, "Potenzial", iga);
                }


                UpdateResultTable(3, 2, 11, "Potenzial", iWa);
                UpdateResultTable(3, 2, 12, "Potenzial", iAi);
                UpdateResultTable(3, 2, 13, "Potenzial", iga);

                // In spite of its name, runmather true ends the method here; only detail 5
                // continues to the step evaluation below.
                if (runmather)
                    return;
            }

            // Each step id range maps to one life cycle: 1900 to 1920 is zyklus 1, 2000 to 3100
            // zyklus 2, 4002 to 4050 zyklus 3, 5002 to 5060 zyklus 4 and 6002 to 6050 zyklus 5.
            AuswertungUmwelt(1900, 1920, 1);
            AuswertungUmwelt(2000, 3100, 2);
            AuswertungUmwelt(4002, 4050, 3);
            AuswertungUmwelt(5002, 5060, 4);
            AuswertungUmwelt(6002, 6050, 5);
        }

        /// <summary>
        /// Takes, per path, the highest value over all answered steps in the id range and writes it
        /// as Potenzial when it is above 0. For example, one step answered True with TrueWater 3
        /// and another False with FalseWater 5 give water 5.
        /// </summary>
        public void AuswertungUmwelt(int StepsFrom, int StepsTo, int intLifeCycle)
        {
            PropertyInfo pInfo = null;
            int valueWater = 0;
            int evalWater = 0;

            int valueSoil = 0;
            int evalSoil = 0;

            int valueAir = 0;
            int evalAir = 0;

            // Rebuilds ListCycle from the current flags before each range, so steps of cycles not
            // selected are dropped.
            FillListCycle();          

            // Reads the steps JSON file again on every call, once per life cycle in
            // AufrufAuswertungUmwelt.
            var steps = this.GetExpositionSteps(ListCycle);

            //filter steps by life cycle
            List<ExpositionStepsViewModel> listItems = steps.Where(x => (Convert.ToInt32(x.Id) >= StepsFrom) & (Convert.ToInt32(x.Id) <= StepsTo)).ToList();
            // Each step's Id must parse as an integer for the range filter above.
            foreach (ExpositionStepsViewModel itemSteps in listItems.OrderBy(x => x.Id))
            {
                //Convert all property of use case to true or false if they are or not checked 
                pInfo = UseCase.GetType().GetProperty(itemSteps.Eigenschaft);
               
                // The property named by Eigenschaft must exist on the use case type. An unanswered
                // step, where the property is null, adds nothing to the maxima.
                if (pInfo.GetValue(UseCase) != null)
                {
                    // The comparison uses the text of the value, so a bool gives "True" or
                    // "False"; the value variables keep the last step's figures when neither
                    // matches.
                    if (pInfo.GetValue(UseCase).ToString() == "True")
                    {
                        valueWater = Convert.ToInt32(itemSteps.TrueWater);
                        valueSoil = Convert.ToInt32(itemSteps.TrueSoil);
                        valueAir = Convert.ToInt32(itemSteps.TrueAir);
                    }

                    if (pInfo.GetValue(UseCase).ToString() == "False")
                    {
                        valueWater = Convert.ToInt32(itemSteps.FalseWater);
                        valueSoil = Convert.ToInt32(itemSteps.FalseSoil);
                        valueAir = Convert.ToInt32(itemSteps.FalseAir);
                    }

                    evalWater = Math.Max(valueWater, evalWater);
                    evalSoil = Math.Max(valueSoil, evalSoil);
                    evalAir = Math.Max(valueAir, evalAir);
                }
            }

            // Zero is also what UpdateResultTable ignores, so a path with no positive step keeps
            // its earlier Potenzial.
            if (evalWater > 0)
            {
                UpdateResultTable(3, intLifeCycle, 11, "Potenzial", evalWater);
            }

            if (evalAir > 0)
            {
                UpdateResultTable(3, intLifeCycle, 12, "Potenzial", evalAir);
            }

            if (evalSoil > 0)
            {
                UpdateResultTable(3, intLifeCycle, 13, "Potenzial", evalSoil);
            }

        }

        /// <summary>
        /// Returns every step from the JSON file whose ThemaID is one of the given life-cycle
        /// codes, or an empty list when deserialisation yields null.
        /// </summary>
        public List<ExpositionStepsViewModel> GetExpositionSteps(List<string> ListCycle)
        {
            // A relative path is resolved against the process's current working directory.
            string filepath = @"Data/FreisetzungspotentialSteps.json";

            string json = File.ReadAllText(filepath);
            if (json != null)
            {
                var steps = JsonSerializer.Deserialize<List<ExpositionStepsViewModel>>(json);
                if (steps != null)
                {
                    // Steps of cycles not in ListCycle are removed here so the callers only filter
                    // by id range.
                    steps.RemoveAll(item => !ListCycle.Contains(item.ThemaID));

                    return steps;
                }
                else
                {
                    return new List<ExpositionStepsViewModel>();
                }
            }
            else
            {
                return new List<ExpositionStepsViewModel>();
            }
        }

        /// <summary>
        /// Sets every environmental step answer to null, and AuswertungUmwelt skips null answers,
        /// so none of them counts until it is answered again.
        /// </summary>
        public void ResetExpositionSteps(UseCaseViewModel UseCase)
        {
            UseCase.Expo_Env_1900_Professional = null;
            UseCase.Expo_Env_1910_Water = null;
            UseCase.Expo_Env_1920_Water = null;
            UseCase.Expo_Env_2000_Environment = null;
            UseCase.Expo_Env_2010_WasteWater = null;
            UseCase.Expo_Env_2011_ReleaseAir = null;
            UseCase.Expo_Env_2020_Environment = null;
            UseCase.Expo_Env_2030_ProfessionalUser = null;
            UseCase.Expo_Env_2040_Water = null;
            UseCase.Expo_Env_2050_ClosedProcess = null;
            UseCase.Expo_Env_2060_Water = null;
            UseCase.Expo_Env_2070_ClosedProcess = null;
            UseCase.Expo_Env_3002_Consumer = null;
            UseCase.Expo_Env_3010_Inside = null;
            UseCase.Expo_Env_3020_Water = null;
            UseCase.Expo_Env_3025_WasteWater = null;
            UseCase.Expo_Env_3030_Environment = null;
            UseCase.Expo_Env_3040_ProfessionalUser = null;
            UseCase.Expo_Env_3050_Water = null;
            UseCase.Expo_Env_3060_ClosedProcess = null;
            UseCase.Expo_Env_3070_Temperature = null;
            UseCase.Expo_Env_3080_Water = null;
            UseCase.Expo_Env_3090_ClosedProcess = null;
            UseCase.Expo_Env_3100_Temperature = null;
            UseCase.Expo_Env_4002_ProfessionalUse = null;
            UseCase.Expo_Env_4010_Water = null;
            UseCase.Expo_Env_4020_Temperature = null;
            UseCase.Expo_Env_4030_Water = null;
            UseCase.Expo_Env_4040_ClosedProcess = null;
            UseCase.Expo_Env_4050_DustTemperature = null;
            UseCase.Expo_Env_5002_Environment = null;
            UseCase.Expo_Env_5010_Interior = null;
            UseCase.Expo_Env_5020_Bound = null;
            UseCase.Expo_Env_5030_WaterIntensive = null;
            UseCase.Expo_Env_5040_WaterTemporarily = null;
            UseCase.Expo_Env_5050_Bound = null;
            UseCase.Expo_Env_5060_WaterIntensive = null;
            UseCase.Expo_Env_6002_Reuse = null;
            UseCase.Expo_Env_6010_DangerousWaste = null;
            UseCase.Expo_Env_6020_Recycling = null;
            UseCase.Expo_Env_6030_DisposalChannel = null;
            UseCase.Expo_Env_6040_Paper = null;
            UseCase.Expo_Env_6050_GlasMetal = null;
        }

        /// <summary>
        /// Read values for the worker service scenario, return air and derm values
        /// </summary>
        /// <returns></returns>
        private Tuple<int, int> LeseMatrixArbeiter(int? selectedValue)
        {
            // Maps a worker service scenario to fixed values; an unset or unknown scenario gives
            // -1 for both.
            int derm = -1;
            int air = -1;

            switch (selectedValue ?? -1)
            {
                case 426002: //Closed process
                    derm = 1;
                    air = 1;
                    break;
                case 426003: //Open process with good handling
                    derm = 1;
                    air = 5;
                    break;
                case 426004: //Open process with normal handling
                    derm = 1;
                    air = 3;
                    break;
                case 426005: //No skin contact
                    derm = 3;
                    air = 1;
                    break;
                case 426006: //Manual handling
                    derm = 5;
                    air = 3;
                    break;
                default:
                    derm = -1;
                    air = -1;
                    break;
            }

            // The tuple order is air first, then dermal.
            var item = new Tuple<int, int>(air, derm);
            return item;
        }

        /// <summary>
        /// ClosedProcess, Manual, Temperature, Mechanical, Aerosol. Read values for Worker Exposition using picklists, return air and derm values
        /// </summary>
        /// <returns></returns>
        private Tuple<int, int> LeseMatrixArbeitnehmer(int closedId, int manualId, int temperatureId, int mechanicId, int aerosolId)
        {
            // The closed-process Evaluation picks which pair of digits is read from the four other
            // remarks; the remark of the closed-process entry itself is not read.
            int eval = 0;

            string m, t, me, a;
            int[] arrDerm, arrAir;

            //get remarks (e.g. "31111") from picklists depending on corresponding selected index,    
            m = PickListManualProcess.Where(x => x.Id == manualId).FirstOrDefault()?.Remarks ?? "000000";
            // A choice with no match uses "000000", so its digits add nothing above the other
            // remarks' digits.
            t = PickListTemperature.Where(x => x.Id == temperatureId).FirstOrDefault()?.Remarks ?? "000000";
            me = PickListMechanical.Where(x => x.Id == mechanicId).FirstOrDefault()?.Remarks ?? "000000";
            a = PickListAerosolDust.Where(x => x.Id == aerosolId).FirstOrDefault()?.Remarks ?? "000000";
            // An unmatched closed-process choice counts as Evaluation 1.
            eval = PickListClosedProcess.Where(x => x.Id == closedId).FirstOrDefault()?.Evaluation ?? 1;

            int index = 4; // Default with 1

            // Evaluation 5 reads the first pair of digits, 3 the second pair and 1 or any other
            // value the third pair, each pair being dermal then air.
            switch (eval)
            {
                case 5:
                    index = 0; //3
                    break;
                case 3:
                    index = 2; //1
                    break;
                case 1:
                    index = 4; //5
                    break;
                default:
                    index = 4;
                    break;
            }
                            
            
            // With index 2 the dermal value takes the third character and air the fourth from each
            // of the four remarks, so every remark needs at least six characters.
            arrDerm = new int[] { Convert.ToInt32(m.Substring(index, 1)), Convert.ToInt32(t.Substring(index, 1)), Convert.ToInt32(me.Substring(index, 1)), Convert.ToInt32(a.Substring(index, 1)) };
            arrAir = new int[] { Convert.ToInt32(m.Substring(index + 1, 1)), Convert.ToInt32(t.Substring(index + 1, 1)), Convert.ToInt32(me.Substring(index + 1, 1)), Convert.ToInt32(a.Substring(index + 1, 1)) };

            // Each result is the highest digit of its four, so one "5" decides the path; the order
            // here is dermal first, then air.
            var item = new Tuple<int, int>(arrDerm.Max(), arrAir.Max());
            return item;
        }


        /// <summary>
        /// Read factors from picklist
        /// </summary>
        /// <returns></returns>
        public async Task<string> GetFactorFromPicklist(string picklistNumber, int value)
        {
            // The picklist is fetched from the data service on each call, not taken from the
            // cached lists.
            var picklist = await _dataService.getPicklist(picklistNumber);

            // Callers pass GetValueOrDefault, so an unset choice searches for Id 0.
            var item = picklist.Where(x => x.Id == value).FirstOrDefault();
            if (item != null)
            {
                return item.Remarks;
            }
            else
            {
                // Without a matching entry the factor is "1", which parses to 1 and leaves the
                // row's factor unchanged in effect.
                return "1";
            }
        }
      
        /// <summary>
        /// If the forms has been newly submitted, or the total life cycle has changed, order the table, and create a new table with empty values. Re-evaluation will fill the values.
        /// </summary>
        private void InitializeResultTable()
        {
            // Path to the JSON file
            string filepath = @"Data/ExpositionErgebnis.json";            

            // The file holds the empty result table, one row per schutzgut, zyklus and pfad
            // combination.
            string json = File.ReadAllText(filepath);            
            if (json != null)
            {
                // Replaces the use case's rows entirely; Evaluate only calls this when the current
                // list is empty.
                UseCase.ExpositionResults = JsonSerializer.Deserialize<List<ExpositionResultViewModel>>(json);
            }

            //If the life cycle of the form changes, all content must be deleted again                            
            UseCase.ExpositionResults = UseCase.ExpositionResults.OrderBy(x => x.SchutzgutId).ThenBy(x => x.PfadId).ThenBy(x => x.ZyklusId).ToList();
        }

        /// <summary>
        /// Update the table with values
        /// </summary>
        /// <param name="schutzgutId">Module</param>
        /// <param name="zyklusId">Lifecycle</param>
        /// <param name="pfadId">Step -> worksheet Arbeitnehmer1, Workercunsumer2, Worldcunsumer2, Environment11,12,13</param>
        /// <param name="item"></param>
        /// <param name="value"></param>
        private void UpdateResultTable(int schutzgutId, int zyklusId, int pfadId, string item, decimal value)
        {
            // Uses the first row matching all three ids; when no row matches, the call does
            // nothing.
            var searchedItem = UseCase.ExpositionResults.Where(x => x.SchutzgutId == schutzgutId && x.ZyklusId == zyklusId && x.PfadId == pfadId).FirstOrDefault();
            if (searchedItem != null)
            {
                // Each factor name maps to one column: Potenzial to R, then Fm, Fconc, Fmob and
                // Ft. Any other name writes nothing.
                if (item == "Potenzial" && value != 0)
                {
                    if (searchedItem.R != value)
                    {
                        searchedItem.IsChanged = true;
                    }
                    // A value of 0 never reaches this point, so a zero can never overwrite an
                    // earlier value; IsChanged is set only when the stored value really differs.
                    searchedItem.R = value;
                }

                if (item == "Fm" && value != 0)
                {
                    if (searchedItem.Fm != value)
                    {
                        searchedItem.IsChanged = true;
                    }
                    searchedItem.Fm = value;
                }

                if (item == "Fconc" && value != 0)
                {
                    if (searchedItem.Fconc != value)
                    {
                        searchedItem.IsChanged = true;
                    }
                    searchedItem.Fconc = value;
                }

                if (item == "Fmob" && value != 0)
                {
                    if (searchedItem.Fmob != value)
                    {
                        searchedItem.IsChanged = true;
                    }
                    searchedItem.Fmob = value;
                }

                if (item == "Ft" && value != 0)
                {
                    if (searchedItem.Ft != value)
                    {
                        searchedItem.IsChanged = true;
                    }
                    searchedItem.Ft = value;
                }
            }
        }
       
    }
}
