/*
 * Derives colour-coded evaluations for a SubstanceViewModel in each assessment area (priority
 * lists, physico-chemical hazard, human health, environment, climate, resources, circularity,
 * supply chain, exposure) and saves them through IDataService. Colours are integer codes.
 * CalculateResultingColor merges them by precedence rules, CalculateResultingColorByAverage merges
 * them by a thresholded mean, and picklist lookups turn stored choice ids into colours.
 * RunAllCalculations calls the area methods in a fixed order because later ones read results set
 * by earlier ones, and its closing save also stores results of methods that do not save
 * themselves. Exposure comes from the shared UseCaseEvaluation for non-gases and from a JSON
 * factor table for gases. CalculateRanking turns stored colours of many substances into dense
 * ranks, and EvaluationManagerReport matches colours against rule rows loaded from a JSON file.
 */
using ChemSelectLib.ViewModel;
using System.Net.NetworkInformation;
using System.Text.Json;
using Blazored.LocalStorage;
using System.Globalization;
using static ChemSelectUI.Data.SubstanceEvaluation;

namespace ChemSelectUI.Data
{
    /// <summary>
    /// Keeps no evaluation results of its own; every method reads and writes fields of the
    /// SubstanceViewModel it is given, so results reach storage only through a substanceUpdate call
    /// here or by the caller.
    /// </summary>
    public class SubstanceEvaluation
    {
		private IDataService _dataService;
		/// <summary>
		/// Shared state: Evaluate fills this instance's percentage properties, which
		/// CalculateExpositionForSubstances reads right after the call, and CalculateFactorsForGas
		/// uses it to fetch factor strings.
		/// </summary>
		private UseCaseEvaluation _useCaseEvaluation;
		private ChemSelectUI.Services.LocService _locService;
        private Microsoft.Extensions.Logging.ILogger<SubstanceEvaluation> _logger;

        public SubstanceEvaluation(IDataService dataService, UseCaseEvaluation useCaseEvaluation, ChemSelectUI.Services.LocService locService, Microsoft.Extensions.Logging.ILogger<SubstanceEvaluation> logger)
		{
			_dataService = dataService;
			_useCaseEvaluation = useCaseEvaluation;
			_locService = locService;
            _logger = logger;
		}

		/// <summary>
		/// Null or empty input comes back unchanged; a longer string is cut to maxLength characters
		/// and gets "..." appended, so ("Ethanol", 3) gives "Eth..." of length 6. maxLength must
		/// not be negative for a non-empty string, as Substring rejects a negative length.
		/// </summary>
		public string TruncateString(string value, int maxLength)
		{
			if (string.IsNullOrEmpty(value)) return value;
			else if (value.Length > maxLength) { return value.Substring(0, maxLength) + "..."; }
			else { return value; }
		}

		/// <summary>
		/// Only gases are altered, by overwriting vapour pressure and dustiness with fixed picklist
		/// ids; every substance is then saved, so a non-gas is simply persisted as it is.
		/// </summary>
		public async Task SubstanceSetParameters(SubstanceViewModel Substance)
		{
			// Set exposition values if gases
			if (Substance.IsGas)
			{ 
				Substance.Expo_VapourPressure = 401002;
				Substance.Expo_Dustiness = 402005;
			}

			await _dataService.substanceUpdate(Substance);
		}

		public async Task RunAllCalculations(SubstanceViewModel Substance)
		{
			// Cleared before any step runs, so the intermediate saves made by several steps
			// already store the flag as false.
			Substance.IsChanged = false;

			// Must precede EvaluationHumanHazard, which reads Evaluation_PriorityLists to raise
			// the CMR colour of a CMR substance.
			await EvaluationPriorityLists(Substance);
			await SaveCriteriumPC(Substance);
			await EvaluationHumanHazard(Substance); 
			// Synchronous and does not save; its result is stored by the save inside
			// EvaluationEnvMainCriterion and by the final save.
			this.EvaluationEnvAquaTox(Substance);
			await EvaluationEnvPBT(Substance);
			await EvaluationEnvPMT(Substance);
			await EvaluationEnvEndocrine(Substance);
			// Needs the AquaTox, PBT/long-range, PMT and endocrine results computed by the four
			// calls above; moving it earlier would combine stale or null values.
			await this.EvaluationEnvMainCriterion(Substance);
			await EvaluationClimate(Substance);
			await EvaluationSupplyChain(Substance);
			// Changes nothing for non-gases, so their circularity fields keep whatever values they
			// had.
			await EvaluationCircularityWhenGas(Substance);
			// Gases get exposure from the JSON factor table; everything else goes through the
			// substance's use case.
			if (Substance.IsGas)
				await CalculateFactorsForGas(Substance);
			else
				await CalculateExpositionForSubstances(Substance);

			// Persists fields from steps that do not save themselves, such as AquaTox, PBT, PMT,
			// endocrine, climate, supply chain and the gas exposure results.
			await _dataService.substanceUpdate(Substance);
		}

		/// <summary>
		/// Averages colours after special cases: all blue gives blue, all gray gray, all pink pink;
		/// otherwise blue entries are dropped, gray entries count as 4 and the mean is banded, with
		/// a separate band table when any gray or pink was present. An empty array gives -2 because
		/// All holds for no elements. E.g. {1, -1, 5}: gray becomes 4, mean 10/3 = 3.33 with error
		/// terms, so pink (4).
		/// </summary>
		public int CalculateResultingColorByAverage(int[] arrColor)
		{
			// Colors:
			// -2: Blue               -> if all return -2
			// -1: Gray               -> if all return -1
			//  1: Green
			//  3: Yellow
			//  4: Pink
			//  5: Red

			// Beispiel (ohne Betrachtung der "Sonderterme" -1, 4): 2 x "1" und 1 x "5" -> Ergebnis: 7/3 = 2,333 (Gelb) 

			// Special Case, when they all have the color blue
			if ((arrColor.All(x => x.Equals(-2))))
				return -2;

			// Special Case, when they all have the color gray
			if ((arrColor.All(x => x.Equals(-1))))
				return -1;

			// Checked before blue removal, so {4, 4, -2} does not return here but still ends pink
			// once the blue is dropped.
			if ((arrColor.All(x => x.Equals(4))))
				return 4;

			// Remove all -2
			arrColor = arrColor.Where(x => x != -2).ToArray();

			// Taken before gray is rewritten to 4, so both gray and pink switch the result to the
			// error band table.
			bool containsErrorTerms = (arrColor.Contains(-1) || arrColor.Contains(4));

			// Change all -1 to 4
			arrColor = arrColor.Select(x => x == -1 ? 4 : x).ToArray();

			// Special Case, when they all have the color pink
			if ((arrColor.All(x => x.Equals(4))))
				return 4;

			// Never empty here: an input that was not all blue keeps at least one non-blue value.
			double result = arrColor.Average();

			if (containsErrorTerms)
			{
				// Error bands: below 1.67 green, up to 2.78 yellow, up to 3.89 pink, above that
				// red. E.g. {1, 1, -1} becomes {1, 1, 4}, mean 2.0, so yellow.
				if (result < 1.67) { return 1; }
				else if (result > 1.67 && result <= 2.78) { return 3; }
				else if (result > 2.78 && result <= 3.89) { return 4; }
				else if (result > 3.89) { return 5; }
			}
			else
			{
				// Without error terms: below 1.65 green, 1.65 to 3.3 yellow, above 3.3 red. E.g.
				// {3, 5} has mean 4.0, so red; {1, 3} has mean 2.0, so yellow.
				if (result < 1.65) { return 1; }
				else if (result >= 1.65 && result <= 3.3) { return 3; }
				else if (result > 3.3) { return 5; }
			}

			// Returned only for a mean that no band above accepts, such as exactly 1.67 in the
			// error table.
			return -1;
		}

		/// <summary>
		/// Combines colours by precedence instead of averaging. Checks run in this order: empty or
		/// all blue gives blue; blue is removed; any red wins; all green gives green; all gray
		/// gives gray; if gray and pink make up at least half, pink wins over gray; only pink and
		/// green gives pink, only gray and green gives gray; everything else is yellow. E.g. {1, 4}
		/// has error share 0.5 and gives pink; {1, 1, -1} has share 1/3 and gives gray; {1, 3, -1}
		/// gives yellow.
		/// </summary>
		public int CalculateResultingColor(int[] arrColor)
		{
			// Colors:
			// -2: Blue               -> if all return -2
			// -1: Gray               -> Errorterm 
			//  1: Green
			//  3: Yellow
			//  4: Pink	               -> Errorterm
			//  5: Red
			// EXCEPTION RULES:
			// - Blue                 -> remove if there are other results
			// - red and green        -> Errorterm
			// - red and pink         -> Errorterm
			// - red and yellow       -> Errorterm
			// - Pink                 -> errorterm, if they are more then 50%
			
			// Special Case, when they all have the same color. No further details checking needed
			if ((arrColor.All(x => x == -2))) return -2;

			// Remove all Blue
			arrColor = arrColor.Where(x => x != -2).ToArray();

			// Exception rule: Red and green
			if (arrColor.Any(x => x == 5)) return 5;

			// Exception rule: First check if all are equal before using Errorterms
			// Special Case, when they all have the color 1
			if ((arrColor.All(x => x == 1))) return 1;

			// Special Case, when they all have the color -1
			if ((arrColor.All(x => x == -1))) return -1;

			// Count errorterms gray and pink
			int errorCounter = arrColor.Count(x => x == -1 || x == 4);
			// if more then 50% then errorterms otherwise normal calculation
			if ((Convert.ToDouble(errorCounter) / Convert.ToDouble(arrColor.Length) >= 0.5))
			{
				// Pink takes precedence over gray once the error share is reached: {4, -1, 1} has
				// share 2/3 and gives pink.
				if ((arrColor.Any(x => x == 4))) return 4;
				if ((arrColor.Any(x => x == -1))) return -1;
			}

			// General rule yellow
			if ((arrColor.All(x => (x == 4 || x == 1)))) return 4;
			// Reached only below the 50% share, e.g. {1, 1, 1, -1} with share 0.25 gives gray.
			if ((arrColor.All(x => (x == -1 || x == 1)))) return -1;
			
			// Every remaining mix ends yellow, including one holding a code outside the palette
			// such as 99 or 0: {1, 99} gives yellow.
			return 3;
		}

		/// <summary>
		/// Loads the named picklist and returns the Evaluation of the item whose Id equals id. A
		/// missing list, a missing item or an item with null Evaluation all yield -1, so the result
		/// is never null.
		/// </summary>
		public async Task<int?> GetColorFromPicklist(string picklist, int id)
		{
			var pickList = await _dataService.getPicklist(picklist);
			var Item = pickList?.Where(x => x.Id == id).FirstOrDefault();
			return Item?.Evaluation ?? -1;
			
		}

		/// <summary>
		/// Maps a colour code to a CSS class name; null gives EvalTransparent and any code outside
		/// the palette, such as 0 or 99, keeps EvalWhite.
		/// </summary>
		public string EvaluationColorClass(int? value)
		{
			string resultColor = "EvalWhite";
			if (value.HasValue)
			{
				switch (value)
				{
					case -2: resultColor = "EvalLightBlue"; break;
					case -1: resultColor = "EvalGray"; break;
					case 1: resultColor = "EvalGreen"; break;
					case 3: resultColor = "EvalYellow"; break;
					case 4: resultColor = "EvalPink"; break;
					case 5: resultColor = "EvalRed"; break;
				}
			}
			else {resultColor = "EvalTransparent";}
			return resultColor;
		}

		/// <summary>
		/// Same mapping as EvaluationColorClass but to style colour values; yellow is a hex value,
		/// null gives transparent and unknown codes White.
		/// </summary>
		public string EvaluationColor(int? value)
		{
			string resultColor = "White";
			if (value.HasValue)
			{
				switch (value)
				{
					case -2: resultColor = "LightBlue"; break;
					case -1: resultColor = "Gray"; break;
					case 1: resultColor = "Green"; break;
					case 3: resultColor = "#FEDB00"; break;
					case 4: resultColor = "Pink"; break;
					case 5: resultColor = "Red"; break;
				}
			}
			else { resultColor = "transparent"; }
			return resultColor;
		}

		/// <summary>
		/// Builds an accessible colour description from the localized prefix, the code and the
		/// localized colour name in parentheses, e.g. prefix + "3 (" + yellow name + ")". Null and
		/// unknown codes give the localized no-colour text.
		/// </summary>
		public string EvaluationColorAsText(int? value)
		{
			string colorResult = _locService.Localize("AriaColorPrefix");
			string colorAsText = _locService.Localize("ColorAsTextNone");
			if (value.HasValue)
			{
				switch (value)
				{
					case -2: colorAsText = colorResult + "-2 (" + _locService.Localize("ColorAsTextBlue") + ")"; break;
					case -1: colorAsText = colorResult + "-1 (" + _locService.Localize("ColorAsTextGray") + ")"; break;
					case 1: colorAsText = colorResult + "1 (" + _locService.Localize("ColorAsTextGreen") + ")"; break;
					case 3: colorAsText = colorResult + "3 (" + _locService.Localize("ColorAsTextYellow") + ")"; break;
					case 4: colorAsText = colorResult + "4 (" + _locService.Localize("ColorAsTextPink") + ")"; break;
					case 5: colorAsText = colorResult + "5 (" + _locService.Localize("ColorAsTextRed") + ")"; break;
				}
			}
			else { colorAsText = _locService.Localize("ColorAsTextNone"); }
			return colorAsText;
		}

		/// <summary>
		/// Bands an exposure percentage into a colour: negative values (the -1 no-data marker)
		/// gray, exactly 0 blue, below 33 green, 33 to 66 inclusive yellow, above 66 red. E.g. 50
		/// gives 3 and 66.5 gives 5. The final return is reached by no decimal value.
		/// </summary>
		public int PercentageToResult(decimal value)
		{
			if (value < 0) { return -1; }
			if (value == 0) { return -2; }
			if (value < 33) { return 1; }
			if (value >= 33 && value <= 66) { return 3; }
			if (value > 66) { return 5; }
			return 0;
		}

        /// <summary>
        /// Parses with German number format so a comma is the decimal separator: "0,5" gives 0.5
        /// and "1,5" gives 1.5, the form in which the picklist factor strings in
        /// CalculateFactorsForGas arrive.
        /// </summary>
        private static decimal ConvertToDecimalUsingComma(string s)
        {
            return Convert.ToDecimal(s, new CultureInfo("de-DE"));
        }
		
		#region FORMEL

		/// <summary>
		/// Combines the stored priority-list colour with a fixed term that is red when the user
		/// marked the substance for the candidate list and green otherwise.
		/// </summary>
		public async Task EvaluationPriorityLists(SubstanceViewModel Substance)
		{
			int colorFixedItems = 1;
			if (Substance.CandidateListUser)
				colorFixedItems = 5;

			// A null ColorPriorityLists counts as gray. E.g. {3, 1} gives yellow; {-1, 1} has
			// error share 0.5 with no pink and gives gray; a candidate mark makes the result red
			// in every case.
			var arrColors = new[]
			{
				(Substance.ColorPriorityLists ?? -1),
				colorFixedItems
			};

			Substance.Evaluation_PriorityLists = CalculateResultingColor(arrColors);
			await _dataService.substanceUpdate(Substance);
			_logger.LogInformation($"Priority Lists for {Substance.SubstanceName} successfully evaluated.");
		}

		/// <summary>
		/// Physico-chemical criterion: takes the linked H-phrases whose Serie contains "2" and
		/// combines their PcRisk values, null as gray. With no such phrase, Evaluation_PC is left
		/// unchanged and nothing is saved.
		/// </summary>
		public async Task SaveCriteriumPC(SubstanceViewModel s)
        {
			var listHPhrases = s.Substance_HPhrases.Where(x => x.HPhrase != null && x.HPhrase.Serie.Contains("2")).Select(x => x.HPhrase).ToList();
            var pcScores = listHPhrases.Select(x => x.PcRisk ?? -1).ToList();

			if (pcScores.Count > 0)
			{
				var arrColors = pcScores.ToArray();
				s.Evaluation_PC = CalculateResultingColor(arrColors);
				await _dataService.substanceUpdate(s);
			}
        }

		/// <summary>
		/// Computes four human-health sub-results (CMR, endocrine, dermal, other risks) from linked
		/// H-phrase records, list lookups and a picklist, then combines them into Evaluation_HH and
		/// saves. Links whose HPhrase record is null are skipped in every maximum.
		/// </summary>
		public async Task<bool?> EvaluationHumanHazard(SubstanceViewModel Substance)
		{
			// Colors:
			// -2: Blue               -> if all return -2
			// -1: Gray               -> Errorterm 
			//  1: Green
			//  3: Yellow
			//  4: Pink	               -> Errorterm
			//  5: Red
			// Exception Rules:
			// - Blue                 -> remove if there are other results
			// - red and green        -> Errorterm
			// - red and pink         -> Errorterm
			// - red and yellow       -> Errorterm
			// - Pink                 -> errorterm, if they are more then 50%

			if (Substance.HH_Endokrin_Properties == null) Substance.HH_Endokrin_Properties = -1;

			// The CMR base starts green and drops to gray without a CAS; a CMR substance then
			// takes red or yellow from the priority-list result, which must already be computed.
			int colorCmr = 1;
            int colorH4h5Cmr = 1;

            if (string.IsNullOrEmpty(Substance.CAS))
				colorCmr = -1;

			if (Substance.CMR && Substance.Evaluation_PriorityLists == 5) colorCmr = 5;
			if (Substance.CMR && Substance.Evaluation_PriorityLists == 3) colorCmr = 3;

            // Max over nullable values ignores nulls and yields null when no phrase has a value,
            // which becomes gray.
            colorH4h5Cmr = Substance.Substance_HPhrases.Where(t1 => t1.HPhrase != null).Select(t1 => t1.HPhrase).Max(h => h.HumanRisk_CMR) ?? -1;
			// The larger value wins, so red from either side prevails; e.g. base -1 (no CAS) with
			// a phrase value of 1 gives 1, and base 3 with a phrase value of 5 gives 5.
			Substance.Evaluation_HH_CMR = Math.Max(colorCmr, colorH4h5Cmr);
			// Highest hormone risk among the linked phrases, null when none has one; a value of 5
			// makes the endocrine result red below.
			int? RiskEuhPhrases = Substance.Substance_HPhrases.Where(t1 => t1.HPhrase != null).Select(t1 => t1.HPhrase).Max(h => h.HumanRisk_Hormone);

            // A missing CAS or one of length 0 or 1 skips every list lookup.
            if (Substance.CAS?.Length > 1)
			{
				// Each lookup result is stored on the substance and drives the endocrine colour
				// below.
				Substance.HH_Endokrin_CandidateList = await SubstanceIsEdcOnCandidateList(Substance.CAS);
				Substance.HH_Endokrin_SinList = await SubstanceIsEdcOnSinList(Substance.CAS, Substance.EC);
				Substance.HH_Endokrin_Ed_List = await SubstanceEDListHuman(Substance.CAS);
				Substance.HH_Endokrin_TedxColborn_List = await SubstanceIsOnTedxColbornList(Substance.CAS);
			}
			else
			{
				// Cleared rather than left as they were, so list hits from an earlier CAS do not
				// survive once the CAS is removed.
				Substance.HH_Endokrin_CandidateList = null;
				Substance.HH_Endokrin_SinList = null;
				Substance.HH_Endokrin_Ed_List = null;
				Substance.HH_Endokrin_TedxColborn_List = null;
			}
			
			// No CAS number and no hormone EUH phrase => GRAY
			if ((Substance.CAS?.Length ?? 0) <= 1 && RiskEuhPhrases != 5) { Substance.Evaluation_HH_Endokrin = -1; }
			// Hormone properties = EUH430 and Candidate List = 1
			else if (((RiskEuhPhrases == 5) || (Substance.HH_Endokrin_CandidateList == true) || Substance.HH_Endokrin_Ed_List == 1)) {Substance.Evaluation_HH_Endokrin = 5;}
			// SIN List oder Tedx oder MyComponents Adverse or SERIN 2 or SERIN 3 => YELLOW
			else if (Substance.HH_Endokrin_SinList == true || Substance.HH_Endokrin_TedxColborn_List == true || Substance.HH_Endokrin_Ed_List == 2 || Substance.HH_Endokrin_Ed_List == 3) {Substance.Evaluation_HH_Endokrin = 3;}
            // Nothing above => GREEN
			else { Substance.Evaluation_HH_Endokrin = 1; }
            // Only a red result sets this flag; other results leave its previous value.
            if ( Substance.Evaluation_HH_Endokrin == 5) {Substance.HH_IsEndocrine_By_Lists = true;}

			// Get Color Endokrin from Picklist
            string picklist = "101";
            // HH_Endokrin_Properties was set to -1 above when null. An id the picklist lacks comes
            // back as -1 and is changed to blue, so an unset property drops out of the combination
            // instead of counting as gray; e.g. list colour 3 with an unknown property gives {3,
            // -2} and then yellow.
            int Endocrine_Color = (await GetColorFromPicklist(picklist, Substance.HH_Endokrin_Properties ?? 1)).Value;
			if (Endocrine_Color == -1) { Endocrine_Color = -2; }

			var arrColorEndocrine = new[]
			{
				Substance.Evaluation_HH_Endokrin ?? 1,
				Endocrine_Color
			};

			// Overwrites the list-based endocrine colour with its combination with the picklist
			// colour; the list-only verdict remains only through HH_IsEndocrine_By_Lists when it
			// was red.
			Substance.Evaluation_HH_Endokrin = CalculateResultingColor(arrColorEndocrine);

			// Dermal and other risks are the highest respective values among the linked phrases,
			// gray when none has one.
			Substance.Evaluation_HH_Dermal = Substance.Substance_HPhrases.Where(t1 => t1.HPhrase != null).Select(t1 => t1.HPhrase).Max(t3 => t3.HumanRisk_Dermal) ?? -1;
            Substance.Evaluation_HH_OtherRisks = Substance.Substance_HPhrases.Where(t1 => t1.HPhrase != null).Select(t1 => t1.HPhrase).Max(t3 => t3.HumanRisk_Other) ?? -1;
			
			var arrColors = new[]
			{
				Substance.Evaluation_HH_CMR ?? -1,
				Substance.Evaluation_HH_Endokrin ?? -1,
                Substance.Evaluation_HH_Dermal ?? -1,
                Substance.Evaluation_HH_OtherRisks ?? -1,
			};

			// E.g. CMR 1, endocrine 3, dermal -1, other 1 has error share 1/4 and gives yellow;
			// any red sub-result makes the whole red.
			Substance.Evaluation_HH = CalculateResultingColor(arrColors);            
            await _dataService.substanceUpdate(Substance);
			// Returns true whenever it completes; failures from the data service propagate as
			// exceptions.
			return true;
		}

		/// <summary>
		/// Callers pass a CAS longer than one character. A found record returns its EDC_HH value,
		/// which may be null; no record gives false.
		/// </summary>
		public async Task<bool?> SubstanceIsEdcOnCandidateList(string CAS)
		{
			if (CAS.Length > 1)
			{
				CandidateListViewModel Edc_MyComponents = await _dataService.CandidateListByCasNo(CAS);
				if (Edc_MyComponents != null)
				{
					return Edc_MyComponents.EDC_HH;
				}
			}
			return false;
		}
        
		/// <summary>
		/// Looked up by CAS and EC; no record gives false, otherwise the record's EDC flag.
		/// </summary>
		public async Task<bool?> SubstanceIsEdcOnSinList(string CAS, string EC)
		{
			bool flagTest1 = false; // First test result 

			// Überprüfen der SIN-Liste
			SinListViewModel Edc_Sin = await _dataService.SinListByCasNo(CAS, EC);
			if (Edc_Sin != null)
			{
				flagTest1 = Edc_Sin.EDC;
			}
			return flagTest1;
		}

		/// <summary>
		/// A record counts only if it has a non-blank ChemicalName.
		/// </summary>
		public async Task<bool> SubstanceIsOnTedxColbornList(string CAS)
		{
			TedxColbornViewModel tedxRecord = await _dataService.TedxColbornListByCasNo(CAS);
			if (tedxRecord != null) if (!string.IsNullOrWhiteSpace(tedxRecord.ChemicalName)) { return true; }
			return false;
		}

        
        /// <summary>
        /// Looks up the CLP entry by CAS when it is longer than two characters and falls back to
        /// the EC number when that found nothing. Any exception, including one from a null
        /// argument, returns whatever was found before it, usually null.
        /// </summary>
        public async Task<ClpListViewModel> CheckClpDataTable(string casNo, string ecNo)
		{
			ClpListViewModel clp = null;
			try
			{
				if (casNo.Length > 2) clp = await _dataService.ClpListByCasNo(casNo);
				if (clp == null && ecNo.Length > 2) clp = await _dataService.ClpListByEcNo(ecNo);

				return clp;
			}	
			catch { return clp; }
		}

		/// <summary>
		/// Whether a word typed into a hazard statement search names the statement with this id:
		/// the word without every "H" or "h" ("H315", "h315"), upper-cased ("euh014") or as typed
		/// ("H360Fd") must equal the id whole.
		/// </summary>
		public static bool IsTypedCode(string id, string word) =>
			id == word.Replace("H", "").Replace("h", "") || id == word.ToUpper() || id == word;

		/// <summary>
		/// Same CAS-then-EC lookup as CheckClpDataTable; returns the H and EUH statements as
		/// separate entries plus one space-joined string. E.g. HPhrase "H315**\nH319" with a null
		/// EuhPhrase gives ["H315", "H319"] and "H315 H319". No entry, or any logged exception,
		/// gives an empty array and an empty string.
		/// </summary>
		public async Task<(string[] HStatements, string)> CheckClpList(string casNo, string ecNo)
		{
			try
			{	
				ClpListViewModel clp = null;
				if (casNo.Length > 2) clp = await _dataService.ClpListByCasNo(casNo);
				if (clp == null && ecNo.Length > 2) clp = await _dataService.ClpListByEcNo(ecNo);

				if (clp != null)
				{
					var hArr = (clp.HPhrase??"").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
					// Triple markers are removed before double ones; removing "**" first would
					// leave a single "*" behind from "***".
					hArr = hArr.Select(item => item.Replace("***", "")).ToArray();
					hArr = hArr.Select(item => item.Replace("**", "")).ToArray();

					var euhArr = (clp.EuhPhrase ?? "").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
					euhArr = euhArr.Select(item => item.Replace("***", "")).ToArray();
					euhArr = euhArr.Select(item => item.Replace("**", "")).ToArray();

					var arr =  hArr.Concat(euhArr).ToArray();
					// A null HPhrase or EuhPhrase counts as empty, as above.
					string hStringUnsplitted = (clp.HPhrase ?? "").Replace("\n", " ").Replace("***", "").Replace("**", "") + " " +  
						(clp.EuhPhrase ?? "").Replace("\n", " ").Replace("***", "").Replace("**", "");
					// Trim removes the joining space left when EuhPhrase is empty.
					hStringUnsplitted = hStringUnsplitted.Trim();

					return (arr, hStringUnsplitted);
				}

				return (new string[0], string.Empty);
			}
			catch (Exception ex) 
			{
				_logger.LogError(ex, $"Error when looking for {casNo} in the CLP json-file using API call 'ClpListByCasNo");
				return (new string[0], string.Empty);
			}			
		}
		/// <summary>
		/// Replaces all H-phrase links of the substance with ones built from CLP statement strings.
		/// The existing links are cleared first, so a null array leaves the substance with no links
		/// and no placeholders.
		/// </summary>
		public async Task AddHPhrasesFromClp(SubstanceViewModel Substance, string[] ArrayClpHPhrases)
		{
			var refHPhrases = await _dataService.hPhraseIndex();
			Substance.Substance_HPhrases.Clear();
			int countH2 = 0;
			int countH3 = 0;
			int countH4 = 0;

			if (ArrayClpHPhrases == null) return;
			foreach (string hphraseraw in ArrayClpHPhrases)
			{
				// Markers are stripped and only the text before the first space is kept, so "H315
				// extra" becomes "H315".
				string hphrasetrimmed = hphraseraw.Replace("***", "").Replace("**", "").Trim();
				var splitted = hphrasetrimmed.Split(' ');
				hphrasetrimmed = splitted[0];
				
				// Matching against HSatz is ordinal and case-sensitive, so "h315" finds nothing.
				var hphraserecord = refHPhrases.Where(x => string.Equals(x.HSatz, hphrasetrimmed, StringComparison.Ordinal)).FirstOrDefault();
				if (hphraserecord != null)
				{
					// A matched statement is linked by the record's Id and counted for every
					// series digit its Serie contains; an unmatched one is linked by the raw code
					// and counted nowhere.
					hphrasetrimmed = hphraserecord.Id;
					if (hphraserecord.Serie.Contains("2")) countH2++;
					if (hphraserecord.Serie.Contains("3")) countH3++;
					if (hphraserecord.Serie.Contains("4")) countH4++;
				}
				
				var newSubstHPhrase = new Substance_HPhraseViewModel() 
				{ 
					HPhraseId = hphrasetrimmed, 
					SubstanceId = Substance.Id 
				};

				Substance.Substance_HPhrases.Add(newSubstHPhrase);
			}

			//Adding "empty" h-phrases
			if (countH2 == 0) { Substance.Substance_HPhrases.Add(new Substance_HPhraseViewModel() { SubstanceId = Substance.Id, HPhraseId = "-1" }); }
			// Like the line above and the next one, adds one placeholder link, here HPhraseId -2,
			// only when no matched statement belonged to that series.
			if (countH3 == 0) { Substance.Substance_HPhrases.Add(new Substance_HPhraseViewModel() { SubstanceId = Substance.Id, HPhraseId = "-2" }); }
			if (countH4 == 0) { Substance.Substance_HPhrases.Add(new Substance_HPhraseViewModel() { SubstanceId = Substance.Id, HPhraseId = "-3" }); }
		}
		
		/// <summary>
		/// Returns the List value of the first ED-list entry for this CAS whose Health is "YES" in
		/// any letter case, or whose Health and Environment are both empty; entry order decides
		/// when several qualify, and no qualifying entry gives 0.
		/// </summary>
		public async Task<int?> SubstanceEDListHuman(string CAS)
		{
			// Check vom MyComponents-Table "Human_Major_Adverse": possible Outputs = 0,1,2,3 
			/*
			0 = nicht gelistet oder non-adverse SERIN1-2
			1 = adverse effect für Human oder SERIN 1
			2 = SERIN 2
			3 = SERIN 3
			*/			
			
			List<EdListViewModel> EdListEntries = await _dataService.EdListByCasNo(CAS);
			foreach (var ed in EdListEntries)
			{
				if (ed.Health.ToUpper() == "YES" || (ed.Health == string.Empty && ed.Environment == string.Empty))
					return ed.List;
			}
			
			return 0;		
		}

		/// <summary>
		/// Combines the four environment sub-results; a null one becomes 99, which counts as
		/// neither green nor an error term and so pushes the result to yellow: {1, 1, null, 1}
		/// gives 3. Red in any sub-result still gives red.
		/// </summary>
		public async Task EvaluationEnvMainCriterion(SubstanceViewModel Substance)
		{
			var arrColors = new[]
			{
				Substance.Evaluation_Env_AquaTox ?? 99,
				Substance.Evaluation_Env_PBT_Fern ?? 99,
				Substance.Evaluation_Env_PMT ?? 99,
				Substance.Evaluation_Env_Endokrin ?? 99
			};

			Substance.Evaluation_Env = CalculateResultingColor(arrColors);
            await _dataService.substanceUpdate(Substance);
		}

		/// <summary>
		/// For inorganic substances only, fixes degradability and air stability to preset picklist
		/// ids and saves; organic substances are left untouched and unsaved.
		/// </summary>
		public async Task EvaluationEnvSetValuesWhenAnorganic(SubstanceViewModel Substance)
		{
			if (Substance.Env_IsAnorganic)
			{
				Substance.Env_PBT_Degradability = 305005;            //"yes (based on OECD 301)"
				Substance.Expo_EnvironmentStabilityAir = 412005;     //"NO"
				await _dataService.substanceUpdate(Substance);
			}
		}
		
		/// <summary>
		/// True when a SIN-list record exists and marks the substance as PBT or vPvB.
		/// </summary>
		public async Task<bool> SubstanceIsPbtOnSinList(string CAS, string EC)
		{
			SinListViewModel Sin = await _dataService.SinListByCasNo(CAS, EC);

			if (Sin != null && (Sin.PBT == true || Sin.vPvB == true))
			{ return true; }
			else 
			{ return false; }
		}

		/// <summary>
		/// For organic substances builds the PBT colour from EUH phrases, the candidate list, the
		/// SIN list and the degradability picklist, then combines it with a long-range transport
		/// colour into Evaluation_Env_PBT_Fern. Inorganic substances get blue in all three. The
		/// EUH, candidate and SIN flags are only ever set to true here. Does not save.
		/// </summary>
		public async Task<int> EvaluationEnvPBT(SubstanceViewModel Substance)
		{
			// Überprüft, ob einer der folgenden Werte zutrifft: 
			// (1) EUH-Satz PBT vorhanden   -> falls vorhanden, rote Einfärbung
			// (2) Candidate List PBT vPvB  -> falls vorhanden, rote Einfärbung
			// (3) SIN-List PBT vPvB        -> falls vorhanden, gelbe Einfärbung
			// (4) Biokonzentration (BCF)   -> wenn BCF > 5000 (very bio), wenn > 2000 (bio)
			// (5) Abbaubarkeit             -> niedergeschrieben im SD-Sheet

			// Check: Farbe von EUH-Sätzen, welche auf PBT verweisen ermitteln, falls vorhanden
			int colorEUH = 1;
			int colorCandidate = 1;
			int colorSin = 1;
			if (!Substance.Env_IsAnorganic)
			{
				if (SubstancePbtEUH(Substance) == 5) {
					colorEUH = 5;
					Substance.Env_PBT_Has_EUH = true;
				}

				// Überprüfen der Kandidatenliste PBT vPvB
				int candidateResult = await SubstanceIsPbtVpvbOnCandidateList(Substance.CAS) ? 5 : 99;
				if (candidateResult == 5) {
					colorCandidate = 5;
					Substance.Env_PBT_CandidateList = true;
				}

				// Überprüfen der SIN-Liste
				int sinResult = await SubstanceIsPbtOnSinList(Substance.CAS, Substance.EC) ? 3 : 99;
				if (sinResult == 3) {
					colorSin = 3;
					Substance.Env_PBT_SinList = true;
				}

				// Überprüfen der Abbaubarkeit
				string ListDegradability = "301";
				// A null property is looked up as id 99; if the picklist has no such item the
				// colour is -1 (gray).
				int? colorDegradability = await GetColorFromPicklist(ListDegradability, Substance.Env_PBT_Properties ?? 99);
				// For this property id, BCF and log Kow values set the bioaccumulation flags, and
				// a user-entered PBT mark adds a yellow term. The flags are reset only inside this
				// branch and do not enter the colour array.
				if (Substance.Env_PBT_Properties == 301009) // if NOT degradable, then check bioaccumulation or LogKow
				{
					Substance.Env_PBT_IsVeryBioaccumulative = false;
					Substance.Env_PBT_IsBioaccumulative = false;

					decimal limBCFBio = 2000;
					decimal limBVFVBio = 5000;

					// BCF above 5000 marks very bioaccumulative, above 2000 bioaccumulative; e.g.
					// 3000 sets only the second flag. A null value sets neither.
					if (Substance.Env_PBT_BCF_Value != null)
					{
						if (Substance.Env_PBT_BCF_Value > limBVFVBio) { Substance.Env_PBT_IsVeryBioaccumulative = true; }
						else if (Substance.Env_PBT_BCF_Value > limBCFBio) { Substance.Env_PBT_IsBioaccumulative = true; }
					}
					
					// log Kow above 4 marks bioaccumulative independently of BCF, so BCF 1000 with
					// log Kow 4.5 still sets it.
					decimal limLogKow = 4;
					if (Substance.Env_PBT_LogKow_Value != null)
					{
						if (Substance.Env_PBT_LogKow_Value > limLogKow) { Substance.Env_PBT_IsBioaccumulative = true; }
					}
										
					// E.g. all list terms green, degradability green and a user mark give {1, 1,
					// 1, 1, 3}, which is yellow.
					var arrColors01 = new[]
					{
						colorEUH,
						colorCandidate,
                        colorSin,
						colorDegradability ?? 1,
						Substance.Env_PBT_By_User_Input ? 3 : 1
                    };

					Substance.Evaluation_Env_PBT = CalculateResultingColor(arrColors01);
				}
				else
				{
					// Without that property id the user mark is not considered.
					var arrColors01 = new[]
					{
						colorEUH,
						colorCandidate,
                        colorSin,
						colorDegradability ?? 1
                    };

					Substance.Evaluation_Env_PBT = CalculateResultingColor(arrColors01);
				}

				// Long Range Transport

				// only Pops are red
				if (Substance.PopList)
				{
					Substance.Evaluation_Env_LongRangeTransport = 5;
				}
				else if (Substance.IsGas)
				{
					Substance.Evaluation_Env_LongRangeTransport = -2;
				}
				else
				{
					// Halflife and Model proof
					int longRangeColorHalflife = -2;

					// Check Picklist - Check Model
					var modelPick = "306";
					// A null proof model is looked up as id -2.
					int? colorModel = (await GetColorFromPicklist(modelPick, Substance.Env_LongRangeTransport_Proof_Model ?? -2)).Value;

					// The half-life is used only when the model colour is blue; a model colour of
					// 1 or 5 keeps the half-life term blue so the model decides alone. Half-life
					// below 1 is green, 1 to 2 yellow, above 2 red, and a missing value green.
					// E.g. half-life 1.5 with model -2 gives {3, -2}, so yellow; model 5 gives
					// {-2, 5}, so red.
					if (colorModel == -2) // Only if Model -2 and not 1 or 5.
					{
						// Check Value
						if (Substance.Env_LongRangeTransport_Halflife_Value != null)
						{
							if (Substance.Env_LongRangeTransport_Halflife_Value < 1) { longRangeColorHalflife = 1; }
							else if (Substance.Env_LongRangeTransport_Halflife_Value <= 2) { longRangeColorHalflife = 3; }
							else if (Substance.Env_LongRangeTransport_Halflife_Value > 2) { longRangeColorHalflife = 5; }
						}
						else { longRangeColorHalflife = 1; } // -> Helflife empty
					}

					// Calculate Halflife and Model proof colors
					Substance.Evaluation_Env_LongRangeTransport = CalculateResultingColor(new[] { longRangeColorHalflife, colorModel ?? 1 });
				}

				// E.g. PBT yellow and long-range red give red; PBT green and long-range blue give
				// green.
				Substance.Evaluation_Env_PBT_Fern = CalculateResultingColor(new[] 
				{
					Substance.Evaluation_Env_PBT ?? 99, 
					Substance.Evaluation_Env_LongRangeTransport
				});
			}
			else // Für anorganische Stoffe Long Range und PBT NA
			{
				Substance.Evaluation_Env_PBT = -2;
				Substance.Evaluation_Env_LongRangeTransport = -2;
				Substance.Evaluation_Env_PBT_Fern = -2;
			}

			// The returned number is constant and carries no evaluation result.
			return 10;
		}

		/// <summary>
		/// For organic substances a candidate-listed PMT is red at once and skips everything else;
		/// otherwise EUH phrases (red), the SIN list (yellow) and the PMT picklist are combined.
		/// Inorganic substances get blue. Does not save.
		/// </summary>
		public async Task EvaluationEnvPMT(SubstanceViewModel Substance)
		{
			int limMobility = 3;
			int limVeryMobility = 2;

			if (Substance.Env_IsAnorganic == false)
			{
				// (Candidate List) PMT + (Candidate List) vPvM = rot
				if (Substance.PMT && Substance.CandidateList)
				{
					Substance.Evaluation_Env_PMT = 5;
					return;
				}

				// (SIN List) PMT und vPvM = gelb
				int colorSin = -2;
				// The SIN term is yellow only for a PMT or vPvM substance on the SIN list and blue
				// otherwise, so it then drops out of the combination.
				if (Substance.PMT || Substance.VPVM)
				{
					if (Substance.SinList) { colorSin = 3;}
				}

				// EUH Phrase 450 oder 451
				int colorEUH = 1;
				if (SubstanceEUH450451(Substance) == 5)
				{
					Substance.Env_PMT_Has_EUH = true;
					colorEUH = 5;
				}

				// (MyComponents) Rechtliche Verpflichtung zur PMT-Prüfung
				string ListPmt = "310";
				// A null property is looked up as id 99.
				int? colorPMT = (await GetColorFromPicklist(ListPmt, Substance.Env_PMT_Properties ?? 99));

				var arrColorResult = new[]
				{
					colorEUH, 
					colorPMT ?? 1, 
                    colorSin
                };
				Substance.Evaluation_Env_PMT = CalculateResultingColor(arrColorResult);
				

				// For this property id the combined result is discarded and replaced by green,
				// raised to yellow by mobility and persistence; even an EUH red is overwritten.
				// The persistence and toxicity flags are read as stored on the substance, as
				// EvaluationEnvPersistence and EvaluationEnvToxicity set them.
				if (Substance.Env_PMT_Properties == 310008) //no, according GHS
				{
					Substance.Evaluation_Env_PMT = 1;

					// Mobilität
					Substance.Env_IsMobile = Substance.Env_Mobility_LogKoc < limMobility;
					// log Koc below 3 is mobile and below 2 very mobile; e.g. 1.5 sets both, so a
					// very persistent substance becomes yellow.
					Substance.Env_IsVeryMobile = Substance.Env_Mobility_LogKoc < limVeryMobility;
					
					// Zu Gelb, falls mobil/persistent
					if (Substance.Env_IsMobile && Substance.Env_IsPersistent && Substance.Env_PBT_IsToxic)
						Substance.Evaluation_Env_PMT = 3;
					
					// if very mobile and very persistent
					if (Substance.Env_IsVeryPersistent && Substance.Env_IsVeryMobile)
						Substance.Evaluation_Env_PMT = 3;
				}
			}
			else
			{
				Substance.Evaluation_Env_PMT = -2;
			}
		}

		/// <summary>
		/// Sets the persistence flags from a half-life in the selected compartment and from
		/// degradability. Both flags start false, so a compartment id the switch does not handle
		/// leaves them false unless the degradability check sets them.
		/// </summary>
		public void EvaluationEnvPersistence(SubstanceViewModel Substance)
		{
			int limHalfLifeWaterPersistent = 40;
			int limHalfLifeWaterVeryPersistent = 60;
			int limHalfLifeSedimentPersistent = 120;
			int limHalfLifeSedimentVeryPersistent = 180;

			Substance.Env_IsPersistent = false;
			Substance.Env_IsVeryPersistent = false;

			// Halflife parameters
			if (Substance.Env_PBT_Halflife != null)
			{
				// Thresholds per compartment: surface water 40 and 60, soil 60 for both flags,
				// sediment and ground water 120 and 180, air 180 for both. E.g. surface water with
				// 50 is persistent but not very persistent. A null value compares false and sets
				// nothing.
				switch (Substance.Env_PBT_Halflife)
				{
					case 304002: //surface water
						if (Substance.Env_PBT_Halflife_ValueDec >= limHalfLifeWaterPersistent) { Substance.Env_IsPersistent = true; }
						if (Substance.Env_PBT_Halflife_ValueDec >= limHalfLifeWaterVeryPersistent) { Substance.Env_IsVeryPersistent = true; }
						break;
					case 304003:    //soil
						if (Substance.Env_PBT_Halflife_ValueDec >= limHalfLifeWaterVeryPersistent) { Substance.Env_IsPersistent = true; }
						if (Substance.Env_PBT_Halflife_ValueDec >= limHalfLifeWaterVeryPersistent) { Substance.Env_IsVeryPersistent = true; }
						break;
					case 304004:    //sediment
						if (Substance.Env_PBT_Halflife_ValueDec >= limHalfLifeSedimentPersistent) { Substance.Env_IsPersistent = true; }
						if (Substance.Env_PBT_Halflife_ValueDec >= limHalfLifeSedimentVeryPersistent) { Substance.Env_IsVeryPersistent = true; }
						break;
					case 304005:    //air
						if (Substance.Env_PBT_Halflife_ValueDec >= limHalfLifeSedimentVeryPersistent) { Substance.Env_IsPersistent = true; }
						if (Substance.Env_PBT_Halflife_ValueDec >= limHalfLifeSedimentVeryPersistent) { Substance.Env_IsVeryPersistent = true; }
						break;
					case 304006:    //ground water
						if (Substance.Env_PBT_Halflife_ValueDec >= limHalfLifeSedimentPersistent) { Substance.Env_IsPersistent = true; }
						if (Substance.Env_PBT_Halflife_ValueDec >= limHalfLifeSedimentVeryPersistent) { Substance.Env_IsVeryPersistent = true; }
						break;
					case 304001:    //Is not resistant
						Substance.Env_IsPersistent = false;
						Substance.Env_IsVeryPersistent = false;
						break;
					default:
						break;
				}
			}
			//degradability parameters
			if (Substance.Env_PBT_Degradability == 305004) // Ready
			{
				// This degradability id sets both flags true regardless of any half-life result
				// above.
				Substance.Env_IsPersistent = true;
				Substance.Env_IsVeryPersistent = true;
			}
		}

		/// <summary>
		/// Marks the substance toxic when CMR is red, skipping the other checks, or else when it
		/// has a toxic H-phrase flag or a chronic aquatic value below 0.01.
		/// </summary>
		public void EvaluationEnvToxicity(SubstanceViewModel Substance)
		{
			if (Substance.Evaluation_HH_CMR == 5)
			{
				Substance.Env_PBT_IsToxic = true;
				return;
			}

			bool HAquaToxSethreshold = false;
			if (Substance != null)
			{
				// A null chronic value compares false.
				if (Substance.Env_Aquatox_Chronic_Value < (decimal)0.01  ) {HAquaToxSethreshold = true;}
			}
			Substance.Env_PBT_IsToxic = (Substance.Env_Toxic_Has_HPhrase || HAquaToxSethreshold);
		}
				
        /// <summary>
        /// Takes the highest aquatic/ozone risk from linked phrases; anything above green is used
        /// directly. Otherwise measured values decide: acute below 10 red, 10 to 100 yellow, above
        /// 100 green; chronic below 1 red, 1 to 10 yellow, above 10 green. Null values compare
        /// false and stay green. E.g. phrase 1, acute 50, chronic 0.5 give {1, 3, 5}, so red. Does
        /// not save.
        /// </summary>
        public void EvaluationEnvAquaTox(SubstanceViewModel Substance)
		{
            int limTox = 10; //needs "<"
			int limTox1 = 100; //needs "<="
			int limVeryTox = 1; //needs "<"

			int colorAquaToxHPhr = (Substance.Substance_HPhrases.Where(t1 => t1.HPhrase != null).Select(t1 => t1.HPhrase)
				.Max(h => h.EnvRisk_AquaToxAndOzone) ?? 1);
			if (colorAquaToxHPhr > 1)
			{
				Substance.Evaluation_Env_AquaTox = colorAquaToxHPhr;
			}
			else 
			{
				int colorAcute = 1;
				if (Substance.Env_Aquatox_Acute_Value < limTox) { colorAcute = 5;}
				else if (Substance.Env_Aquatox_Acute_Value >= 10 && Substance.Env_Aquatox_Acute_Value <= 100) { colorAcute = 3;}
				else if (Substance.Env_Aquatox_Acute_Value > limTox1) { colorAcute = 1; }

				// Chronisch
				int colorChronic = 1;
				if (Substance.Env_Aquatox_Chronic_Value < limVeryTox ) { colorChronic = 5;}
				if (Substance.Env_Aquatox_Chronic_Value >= 1 && Substance.Env_Aquatox_Chronic_Value <= 10) { colorChronic = 3;}
                if (Substance.Env_Aquatox_Chronic_Value > 10) {colorChronic = 1;}

				// The phrase colour here is at most 1, so it adds only green, gray or blue; gray
				// with both values missing gives {-1, 1, 1} and so gray.
				var arrColorSub = new[] { colorAquaToxHPhr, colorAcute, colorChronic };
				Substance.Evaluation_Env_AquaTox = CalculateResultingColor(arrColorSub);
			}
		}

		/// <summary>
		/// Builds the environmental endocrine colour from EUH phrases, four list lookups and a
		/// picklist, and separately records whether the lists alone give red. Does not save.
		/// </summary>
		public async Task EvaluationEnvEndocrine(SubstanceViewModel Substance)
		{
			int EUH430_431 = SubstanceEndocrineEUH(Substance); // Possible Outputs: red, green

			// List Candidate List = EUH "ED" = Endokrine Disruptor = P-block in Spalte "S" = rote Farbe
			int candListColor = -2;
			// Every list lookup below needs a CAS longer than one character; otherwise its colour
			// stays blue. With a valid CAS a candidate record sets the flag true or false, but no
			// record leaves it unchanged.
			if (Substance.CAS?.Length > 1)			// Hack gegen Bug: One error is, when two or more substancesnames are selected 
			{ 
				CandidateListViewModel Edc_Candidate = await _dataService.CandidateListByCasNo(Substance.CAS);
				if(Edc_Candidate != null)
				{
					if (Edc_Candidate.EDC_Env == true) 
					{
						Substance.Env_Endokrin_CandidateList = true;
						candListColor = 5; 
					}
					else { Substance.Env_Endokrin_CandidateList = false; }
				}
			}
			else { Substance.Env_Endokrin_CandidateList = false; }

			// SINList
			int sinColor = -2;
			// The SIN and TEDX flags are set true only on a hit; a miss with a valid CAS leaves
			// their earlier value.
			if (Substance.CAS?.Length > 1)			// Hack gegen Bug
				{ 
                bool? Edc_Sin = await SubstanceIsEdcOnSinList(Substance.CAS, Substance.EC);
				if (Edc_Sin == true)
				{
					Substance.Env_Endokrin_SinList = true;
					sinColor = 3;
				}
			}
			else { Substance.Env_Endokrin_SinList = false; }
			
			// TEDX-List
			int tedxColor = -2;
			if (Substance.CAS?.Length > 1)					// Hack gegen Bug
			{ 
				bool Edc_Tedx = await SubstanceIsOnTedxColbornList(Substance.CAS);
				if (Edc_Tedx)
				{
					Substance.Env_Endokrin_TedxList = true;
					tedxColor = 3;
				}
			}
			else { Substance.Env_Endokrin_TedxList = false; }

			// MyComponents "Environment"
			int edColor = -2;
			if (Substance.CAS?.Length > 1)				// Hack gegen Bug
			{ 
				// The raw list number is stored; 0 and any other unmatched value keep the term
				// blue.
				int? Edc_EnvMajorAdv = await SubstanceEDListEnvironment(Substance.CAS); // Possible Outputs: 0 (or grey), 1 (red), 2 and 3 (yellow)
				Substance.Env_Endokrin_Ed_List_Number = Edc_EnvMajorAdv;
				if (Edc_EnvMajorAdv == 1) { edColor = 5; }
				else if (Edc_EnvMajorAdv == 2 || Edc_EnvMajorAdv == 3) { edColor = 3; }
			}
			
			// Get Color Endokrin from Picklist
			string picklist = "313";
			// A null property is looked up as id -1; an unknown id gives gray.
			int? Endocrine_Color = (await GetColorFromPicklist(picklist, Substance.Env_Endokrin ?? -1));

			// The list-only verdict excludes the picklist colour, so a red from the picklist alone
			// does not set this flag.
			Substance.Env_IsEndocrine_By_Lists = (CalculateResultingColor(
					new[]
					{
						EUH430_431,
						candListColor,
						sinColor,
						edColor,
						tedxColor
					}) == 5);

			var arrColorSub = new[]
			{
				EUH430_431,
				candListColor, sinColor, edColor, tedxColor,
				Endocrine_Color ?? -1
			};
			
			// E.g. EUH green, all lists blue and picklist yellow: the blues are dropped and {1, 3}
			// gives yellow.
			Substance.Evaluation_Env_Endokrin = CalculateResultingColor(arrColorSub);
		}

		#endregion

		#region FUNKTIONEN	

		// Check: Farbe von EUH-Sätzen, welche auf PBT verweisen ermitteln, falls vorhanden
		public int SubstancePbtEUH(SubstanceViewModel Substance)
		{
			// Returns red when any linked phrase has PBT risk 5, otherwise blue, whereas the PMT
			// and endocrine helpers below return green.
			bool euh_found = Substance.Substance_HPhrases.Where(x => x.HPhrase != null).Select(x => x.HPhrase)
				.Any(x => x.EnvRisk_PBTAndLongRangeTransport == 5);
			if (euh_found) {return 5; }
			return -2;
		}

		// Check: Farbe von EUH-Sätzen, welche auf PMT verweisen ermitteln, falls vorhanden
		public int SubstanceEUH450451(SubstanceViewModel Substance)
		{
			// Red when any linked phrase has PMT risk 5, otherwise green.
			bool euh_found = Substance.Substance_HPhrases.Where(x => x.HPhrase != null).Select(x => x.HPhrase)
				.Any(x => x.EnvRisk_PMT == 5);
			if (euh_found) { return 5; }
			return 1;
		}

        // Überprüft H-Sätze nach EDC erhöhender Wirkung
        public int SubstanceEndocrineEUH(SubstanceViewModel Substance)
		{
			// Red when any linked phrase has hormone risk 5, otherwise green.
			bool euh_found = Substance.Substance_HPhrases.Where(x => x.HPhrase != null).Select(x => x.HPhrase)
				.Any(x => x.EnvRisk_Hormone == 5);
			if (euh_found) { return 5; }
			return 1;
		}
		
		/// <summary>
		/// True only when a candidate record exists with PMT set to true; a null PMT counts as
		/// false.
		/// </summary>
		public async Task<bool> SubstanceIsPmtOnCandidateList(string CAS)
		{
			bool result = false;

			CandidateListViewModel candidate = await _dataService.CandidateListByCasNo(CAS);
			if (candidate != null && candidate.PMT == true) {result = true;}

        	return result;
        }

		/// <summary>
		/// True when the candidate record marks PBT or vPvB.
		/// </summary>
		public async Task<bool> SubstanceIsPbtVpvbOnCandidateList(string CAS)
		{
			// A missing or empty CAS returns false without a lookup.
			if(string.IsNullOrEmpty(CAS)) { return false; }
			CandidateListViewModel candidate = await _dataService.CandidateListByCasNo(CAS);

			if (candidate != null)
			{
				if (candidate.PBT == true || candidate.VPVB == true) { return true; }
			}
			
			return false;
        }
        
        // Umwelt: Check vom MyComponents-Table "Environment"
		/*
		0 = nicht gelistet oder non-adverse SERIN1-2
		1 = adverse effect für Human oder SERIN 1
		2 = SERIN 2
		3 = SERIN 3
		*/	
		public async Task<int?> SubstanceEDListEnvironment(string CAS)
		{
			// Same selection as SubstanceEDListHuman but keyed on the Environment column being
			// "YES".
			List<EdListViewModel> EdListEntries = await _dataService.EdListByCasNo(CAS);
            foreach (var ed in EdListEntries)
            {
				if (ed.Environment.ToUpper() == "YES" || (ed.Health == string.Empty && ed.Environment == string.Empty))
					return ed.List;
            }
			return 0;
        }

		/// <summary>
		/// Groups integer factors with flags. Result multiplies R, Fmob and Fconc, each only when
		/// its flag is set and 1 otherwise; Fm and Ft do not enter it. E.g. R 5 and Fmob 3 with
		/// both flags set and Fconc unflagged give 15.
		/// </summary>
		public class ExpositionFactors
		{
			public string ExpositionName { get; set; } = string.Empty;
            public int R { get; set; } = 1;
            public int Fmob { get; set; } = 1;
            public int Fconc { get; set; } = 1;
            public int Fm { get; set; } = 1;
            public int Ft { get; set; } = 1;

            public bool R_ { get; set; }
            public bool Fmob_ { get; set; }
            public bool Fconc_ { get; set; }

			public int Result => (R_ ? R : 1) * (Fmob_ ? Fmob : 1) * (Fconc_ ? Fconc : 1);
		}

        /// <summary>
        /// Reads the step list from a JSON file relative to the working directory on every call and
        /// keeps steps whose first two Thema characters, trimmed, are in ListCycle; e.g. Thema "2
        /// Use" matches "2". Each Thema needs at least two characters, as Substring throws
        /// otherwise, and a missing file throws from ReadAllText.
        /// </summary>
        public List<ExpositionStepsViewModel> GetExpositionSteps(List<string> ListCycle)
        {
            string path = "Data/FreisetzungspotentialSteps.json";
            string text = System.IO.File.ReadAllText(path);

            if (text != null)
            {
                List<ExpositionStepsViewModel> allSteps = JsonSerializer.Deserialize<List<ExpositionStepsViewModel>>(text);
                if (allSteps != null)
                {
                    var filteredSteps = allSteps.Where(x => ListCycle.Contains(x.Thema.Substring(0, 2).Trim())).ToList();
                    return filteredSteps;
                }
            }
            return new List<ExpositionStepsViewModel>();
        }

        /// <summary>
        /// Non-gases only. Without a use case all exposure colours become gray and percentages -1,
        /// then the substance is saved and null returned. Otherwise the substance's exposure inputs
        /// are copied into the use case, the shared UseCaseEvaluation evaluates it, and the eight
        /// resulting percentages are stored and banded into worker, consumer and environment
        /// colours.
        /// </summary>
        public async Task<UseCaseViewModel> CalculateExpositionForSubstances(SubstanceViewModel Substance)
        {
			int noData = -1;

			// Gases return null without any change; their exposure comes from
			// CalculateFactorsForGas.
			if (Substance.IsGas) return null;

            if (Substance.UseCaseId == null) // if there is no exposition values do not check or save them
            {
				Substance.Evaluation_Expo_Worker = -1;
                Substance.Evaluation_Expo_Worker_Dermal_Percentage = noData;
                Substance.Evaluation_Expo_Worker_Inhalation_Percentage = noData;

                Substance.Evaluation_Expo_Consumer = -1;
                Substance.Evaluation_Expo_Consumer_Dermal_Percentage = noData;
                Substance.Evaluation_Expo_Consumer_Inhalation_Percentage = noData;
                Substance.Evaluation_Expo_Consumer_Oral_Percentage = noData;

                Substance.Evaluation_Expo_Environment = -1;
                Substance.Evaluation_Expo_Environment_Air_Percentage = noData;
                Substance.Evaluation_Expo_Environment_Soil_Percentage = noData;
                Substance.Evaluation_Expo_Environment_Water_Percentage = noData;
                await _dataService.substanceUpdate(Substance);
                return null;
            }
            else // Get the usecase to fill in the values
            {
                // UseCaseId is non-null in this branch, so its own value is the lookup key.
                string guid = (Substance.UseCaseId ?? Guid.NewGuid()).ToString();
                UseCaseViewModel uc = await _dataService.usecaseById(guid);
                // A missing use case is neither filled nor evaluated.
                if (uc != null)
                {
                    // The use case is evaluated with the substance's current inputs, so these must
                    // be copied before Evaluate.
                    uc.Expo_VapourPressure = Substance.Expo_VapourPressure;
                    uc.Expo_WaterSolubility = Substance.Expo_WaterSolubility;
                    uc.Expo_Dustiness = Substance.Expo_Dustiness;
                    uc.Expo_Degradability = Substance.Env_PBT_Degradability;
                    uc.Expo_EnvironmentStabilityAir = Substance.Expo_EnvironmentStabilityAir;
                    uc.Expo_ConcentrationMixture = Substance.Expo_ConcentrationMixture;
                    uc.Expo_ConcentrationProduct = Substance.Expo_ConcentrationProduct;
                    uc.Expo_AmountWorkingPlaceFormulation = Substance.Expo_AmountWorkingPlaceFormulation;
                    uc.Expo_AmountWorkingPlace = Substance.Expo_AmountWorkingPlace;
                    uc.Expo_AmountConsumer = Substance.Expo_AmountConsumer;
                    uc.Expo_AmountEnvironmentFormulation = Substance.Expo_AmountEnvironmentFormulation;
                    uc.Expo_AmountEnvironmentUse = Substance.Expo_AmountEnvironmentUse;
                    uc.Expo_AmountEnvironmentUseEmissionReduction = Substance.Expo_AmountEnvironmentUseEmissionReduction;
                    uc.Expo_AmountEnvironmentProcessingConsumerProduct = Substance.Expo_AmountEnvironmentProcessingConsumerProduct;
                    uc.Expo_AmountEnvironmentProcessing = Substance.Expo_AmountEnvironmentProcessing;

                    uc.Expo_IsGas = Substance.IsGas;
					uc.Expo_GasRelease = Substance.Expo_GasRelease;

                    uc.ExpositionResults.ForEach(item => item.IsChanged = false);
                    await _useCaseEvaluation.Evaluate(uc);
                }

                // When no use case was found Evaluate is not called, and these reads take whatever
                // values the shared UseCaseEvaluation already holds.
                Substance.Evaluation_Expo_Consumer_Dermal_Percentage = _useCaseEvaluation.ConsumerDermal;
                Substance.Evaluation_Expo_Consumer_Inhalation_Percentage = _useCaseEvaluation.ConsumerInhalation;
                Substance.Evaluation_Expo_Consumer_Oral_Percentage = _useCaseEvaluation.ConsumerOral;
                var cDermal = PercentageToResult(_useCaseEvaluation.ConsumerDermal);
                var cInhalation = PercentageToResult(_useCaseEvaluation.ConsumerInhalation);
                var cOral = PercentageToResult(_useCaseEvaluation.ConsumerOral);
                // E.g. dermal 20, inhalation 50, oral 0 give {1, 3, -2}; blue is dropped and {1,
                // 3} gives yellow.
                Substance.Evaluation_Expo_Consumer = CalculateResultingColor(new[] { cDermal, cInhalation, cOral });

				Substance.Evaluation_Expo_Worker_Dermal_Percentage = _useCaseEvaluation.WorkerDermal;
                Substance.Evaluation_Expo_Worker_Inhalation_Percentage = _useCaseEvaluation.WorkerInhalation;
                var wDermal = PercentageToResult(_useCaseEvaluation.WorkerDermal);
                var wInhalation = PercentageToResult(_useCaseEvaluation.WorkerInhalation);
                Substance.Evaluation_Expo_Worker = CalculateResultingColor(new[] { wDermal, wInhalation });

                Substance.Evaluation_Expo_Environment_Water_Percentage = _useCaseEvaluation.EnvironmentWater;
                Substance.Evaluation_Expo_Environment_Air_Percentage = _useCaseEvaluation.EnvironmentAir;
                Substance.Evaluation_Expo_Environment_Soil_Percentage = _useCaseEvaluation.EnvironmentSoil;
                var eWater = PercentageToResult(_useCaseEvaluation.EnvironmentWater);
                var eAir = PercentageToResult(_useCaseEvaluation.EnvironmentAir);
                var eSoil = PercentageToResult(_useCaseEvaluation.EnvironmentSoil);
                Substance.Evaluation_Expo_Environment = CalculateResultingColor(new[] { eWater, eAir, eSoil });
                
                await _dataService.substanceUpdate(Substance);

                return uc;
            }
        }

        /// <summary>
        /// Computes gas exposure from a JSON row table; each row is keyed by ZyklusId, SchutzgutId
        /// and PfadId and carries R, Fmob, Fm, Fconc, Ft and a Percentage. The release code selects
        /// a cycle, rules set R and factors per row, and averaged row percentages give the worker,
        /// consumer and environment colours on the substance. The adjusted rows are returned;
        /// nothing is saved here.
        /// </summary>
        public async Task<List<ExpositionResultViewModel>> CalculateFactorsForGas(SubstanceViewModel Substance)
        {          
            string Release = "415";
            // The Evaluation of the release picklist item is read as a code whose first digit
            // selects the cycle and whose optional second digit selects a SchutzgutId. A null
            // release is looked up as 415001; an unknown id yields -1.
            int releaseCode = (await GetColorFromPicklist(Release, Substance.Expo_GasRelease ?? 415001)) ?? 5;

            var ExpoResultListGas = new List<ExpositionResultViewModel>();
            var path = "Data/ExpositionErgebnis.json";
            var text = System.IO.File.ReadAllText(path);
            // The file is read and deserialized on every call, so row changes below never carry
            // over between substances.
            if (text != null) ExpoResultListGas = System.Text.Json.JsonSerializer.Deserialize<List<ExpositionResultViewModel>>(text);

            int firstDigit = 0;
            // A code of -1 starts with '-' and is treated as cycle 0, so every row with a higher
            // ZyklusId gets R -2 below.
            char chFirstDigit = releaseCode.ToString()[0];
            if (chFirstDigit.ToString() == "-")
            {
                firstDigit = 0;
            }
            else
            {
                firstDigit = Int32.Parse(chFirstDigit.ToString());
            }

			// For all minus one is R = -2
            ExpoResultListGas.ForEach(x => { if (x.ZyklusId < firstDigit) { x.R = 1; } });
            // With the line above, rows of earlier cycles get R 1 and later cycles -2, while rows
            // of the selected cycle keep their JSON R until the rules below; e.g. cycle 2 sets
            // cycle 1 rows to 1 and cycles 3 to 6 to -2.
            ExpoResultListGas.ForEach(x => { if (x.ZyklusId > firstDigit) { x.R = -2; } });
            // Register
            if (firstDigit == 5) { ExpoResultListGas.ForEach(x => { if (x.ZyklusId == 5) { x.R = 1; } }); }
			// Zapfanschluss /Anwendung
            if (firstDigit == 6) 
			{
				// Cycle 6 is evaluated on the cycle 5 rows, as CalculateColorPartGas maps 6 to 5.
				ExpoResultListGas.ForEach(x => { if (x.ZyklusId == 5) { x.R = 1; } });
				// Arbeitnehmer Schnittstelle
				ExpoResultListGas.ForEach(x => { 
					if (x.ZyklusId == 5) {
						if ( (x.PfadId == 2) || (x.PfadId == 12) ) {x.R = 5;}
					}
					// Every row, whatever its cycle, gets Fmob 1.75 in this pass; only cycle 5
					// rows with PfadId 2 or 12 get R 5.
					x.Fmob = 1.75m;
				});
			}
			// For cycles 0 to 4, rows of the selected cycle for SchutzgutId 1 and 2 become red
			// with Fmob 1.75 on PfadId 2 and green with Fmob 0.25 otherwise; for SchutzgutId 3,
			// PfadId 12 is red and the rest green in the same way. Ft is set to 1 on all of them.
			if (firstDigit < 5) 
			{
				// All except env
				ExpoResultListGas.ForEach(x => { 
					if (x.ZyklusId == firstDigit) { 
						if (x.SchutzgutId == 1 || x.SchutzgutId == 2) { 
							if (x.PfadId == 2) 
							{
								x.R = 5; 
								x.Fmob = 1.75m;
								x.Ft = 1;
							}
						} 
					} 
				});
				ExpoResultListGas.ForEach(x => { 
					if (x.ZyklusId == firstDigit) { 
						if (x.SchutzgutId == 1 || x.SchutzgutId == 2) { 
							if (x.PfadId != 2) 
							{
								x.R = 1; 
								x.Fmob = 0.25m;
								x.Ft = 1;
							}
						} 
					} 
				});
				// Env
				ExpoResultListGas.ForEach(x => { 
					if (x.ZyklusId == firstDigit) { 
						if (x.SchutzgutId == 3 && x.PfadId == 12) 
						{x.R = 5; 
						x.Fmob = 1.75m;
						x.Ft = 1;
						} 
					} 
				});
				ExpoResultListGas.ForEach(x => { 
					if (x.ZyklusId == firstDigit) { 
						if (x.SchutzgutId == 3 && x.PfadId != 12) 
						{x.R = 1;
						 x.Fmob = 0.25m;
						 x.Ft = 1;    
						} 
					} 
				});
			}
			// Weitere Stoffe im Kühlschmiermittel
			if (releaseCode.ToString().Length > 1)
            {
				// A second digit above 0 turns rows of the selected cycle to gray -1 for the other
				// human SchutzgutId; environment rows are untouched. E.g. code 21 keeps
				// SchutzgutId 1 and grays SchutzgutId 2 in cycle 2.
				char chSecondDigit = releaseCode.ToString()[1];
                int secDigit = Int32.Parse(chSecondDigit.ToString());
				if (secDigit > 0)
				{
					ExpoResultListGas.ForEach(x => { if (x.ZyklusId == firstDigit && x.SchutzgutId != 3 && x.SchutzgutId != secDigit) { x.R = -1; } });
				}	
			}

            // ZYKLUS 1
            string factorRegistration = "0";
            // Fm values come from amount picklists as comma-decimal strings; a null amount is
            // passed as id 0.
            if (firstDigit == 1)
            {
                factorRegistration = await _useCaseEvaluation.GetFactorFromPicklist("404", Substance.Expo_AmountWorkingPlaceFormulation ?? 0);
				ExpoResultListGas.ForEach(x => { if (x.ZyklusId == 1 && x.SchutzgutId == 1 && x.PfadId != 3) { x.Fm = ConvertToDecimalUsingComma(factorRegistration); } });

                factorRegistration = await _useCaseEvaluation.GetFactorFromPicklist("413", Substance.Expo_AmountEnvironmentFormulation ?? 0);
                ExpoResultListGas.ForEach(x => {if (x.ZyklusId == 1 && x.SchutzgutId == 3 && x.PfadId == 12) { x.Fm = ConvertToDecimalUsingComma(factorRegistration); }});
            }

			// ZYKLUS 2
            if (firstDigit == 2)
            {
                factorRegistration = await _useCaseEvaluation.GetFactorFromPicklist("404", Substance.Expo_AmountWorkingPlace ?? 0);
                ExpoResultListGas.ForEach(x => { if (x.ZyklusId == 2 && x.SchutzgutId == 1 && x.PfadId != 3) { x.Fm = ConvertToDecimalUsingComma(factorRegistration); } });

                factorRegistration = await _useCaseEvaluation.GetFactorFromPicklist("405", Substance.Expo_AmountConsumer ?? 0);
                ExpoResultListGas.ForEach(x => { if (x.ZyklusId == 2 && x.SchutzgutId == 2 && x.PfadId != 3) { x.Fm = ConvertToDecimalUsingComma(factorRegistration); } });
                
                factorRegistration = await _useCaseEvaluation.GetFactorFromPicklist("413", Substance.Expo_AmountEnvironmentUse ?? 0);
                ExpoResultListGas.ForEach(x => { if (x.ZyklusId == 2 && x.SchutzgutId == 3) { x.Fm = ConvertToDecimalUsingComma(factorRegistration); } });
            }
			
			// ZYKLUS 3
			ExpoResultListGas.ForEach(x => { if (x.SchutzgutId == 3 && x.PfadId != 12) { x.Fm = 0.5m; } });

			// ZYKLUS 5 + 6
			if (firstDigit == 5 || firstDigit == 6) 
			{
				// Cycles 5 and 6 take the environmental use amount for the cycle 5 rows of
				// SchutzgutId 3 and PfadId 12.
				factorRegistration = await _useCaseEvaluation.GetFactorFromPicklist("413", Substance.Expo_AmountEnvironmentUse ?? 0);
				if (firstDigit == 6) {
					// For cycle 6 the factor is raised one step: "1" becomes "1,5" and "0,5"
					// becomes "1"; other strings pass unchanged.
					if (factorRegistration == "1") { factorRegistration = "1,5"; }
					if (factorRegistration == "0,5") { factorRegistration = "1"; }
				}
				ExpoResultListGas.ForEach(x => { if (x.ZyklusId == 5 && x.SchutzgutId == 3 && x.PfadId == 12) { x.Fm = ConvertToDecimalUsingComma(factorRegistration); } });
			}

			// CONCENTRATIONS
			factorRegistration = await _useCaseEvaluation.GetFactorFromPicklist("409", Substance.Expo_ConcentrationMixture ?? 0);
            // The mixture concentration applies to cycle 2 rows of SchutzgutId 1 and 2.
            ExpoResultListGas.ForEach(x => { if (x.ZyklusId == 2) { if (x.SchutzgutId == 1 || x.SchutzgutId == 2) { x.Fconc = ConvertToDecimalUsingComma(factorRegistration); } } });
			
			// The product concentration fetched here applies to cycle 4 and, through the next
			// statement, also to cycle 5 worker rows, so reordering these lines changes which
			// factor those rows get.
			factorRegistration = await _useCaseEvaluation.GetFactorFromPicklist("410", Substance.Expo_ConcentrationProduct ?? 0);
            ExpoResultListGas.ForEach(x => { if (x.ZyklusId == 4) { if (x.SchutzgutId == 1 || x.SchutzgutId == 2) { x.Fconc = ConvertToDecimalUsingComma(factorRegistration); } } });
            
			// Worker gets concentration for cycle 5
			ExpoResultListGas.ForEach(x => { if (x.ZyklusId == 5 && x.SchutzgutId == 1) { x.Fconc = ConvertToDecimalUsingComma(factorRegistration); } } );

			// Ft Consumer
			ExpoResultListGas.ForEach(x => { if (x.SchutzgutId == 2) { x.Ft = 1; } } );

			// Ft Environment
			factorRegistration = await _useCaseEvaluation.GetFactorFromPicklist("305", Substance.Env_PBT_Degradability?? 0);
			// Degradability sets Ft only on SchutzgutId 3 rows other than PfadId 12.
			ExpoResultListGas.ForEach(x => { if (x.SchutzgutId == 3 && x.PfadId != 12) { x.Ft = ConvertToDecimalUsingComma(factorRegistration); } });
			
			// Worker
			decimal workerDermalPercentage = CalculateColorPartGas(ExpoResultListGas, 1, 1, firstDigit);
			decimal workerInhaleationPercentage = CalculateColorPartGas(ExpoResultListGas, 1, 2, firstDigit);
			
			Substance.Evaluation_Expo_Worker_Inhalation_Percentage = workerInhaleationPercentage;
			Substance.Evaluation_Expo_Worker_Dermal_Percentage = workerDermalPercentage;

			Substance.Evaluation_Expo_Worker = CalculateResultingColor(new []{ PercentageToResult(workerDermalPercentage), PercentageToResult( workerInhaleationPercentage ) });

			// Consumer
			decimal consumerDermalPercentage = CalculateColorPartGas(ExpoResultListGas, 2, 1, firstDigit);
            decimal consumerInhalationPercentage = CalculateColorPartGas(ExpoResultListGas, 2, 2, firstDigit);
            decimal consumerOralPercentage = CalculateColorPartGas(ExpoResultListGas, 2, 3, firstDigit);

			Substance.Evaluation_Expo_Consumer_Dermal_Percentage = consumerDermalPercentage;
			Substance.Evaluation_Expo_Consumer_Inhalation_Percentage = consumerInhalationPercentage;
			Substance.Evaluation_Expo_Consumer_Oral_Percentage = consumerOralPercentage;

			Substance.Evaluation_Expo_Consumer = CalculateResultingColor(new []{ PercentageToResult(consumerDermalPercentage), PercentageToResult(consumerInhalationPercentage), PercentageToResult(consumerOralPercentage) });
			
            // Enviroment
            decimal enviromentWaterPercentage = CalculateColorPartGas(ExpoResultListGas, 3, 11, firstDigit);
            decimal enviromentAirPercentage = CalculateColorPartGas(ExpoResultListGas, 3, 12, firstDigit);
            decimal enviromentSoilPercentage = CalculateColorPartGas(ExpoResultListGas, 3, 13, firstDigit);

			Substance.Evaluation_Expo_Environment_Air_Percentage = enviromentAirPercentage;
			Substance.Evaluation_Expo_Environment_Soil_Percentage = enviromentSoilPercentage;
			Substance.Evaluation_Expo_Environment_Water_Percentage = enviromentWaterPercentage;

			Substance.Evaluation_Expo_Environment = CalculateResultingColor(new []{ PercentageToResult(enviromentWaterPercentage), PercentageToResult(enviromentAirPercentage), PercentageToResult(enviromentSoilPercentage) });

            // Rows are ordered by SchutzgutId, PfadId and ZyklusId; RunAllCalculations saves the
            // substance after this call.
            return ExpoResultListGas.OrderBy(x => x.SchutzgutId).ThenBy(x => x.PfadId).ThenBy(x => x.ZyklusId).ToList();
        }

		/// <summary>
		/// Averages Percentage over rows of the given SchutzgutId, PfadId and cycle, skipping rows
		/// at or below 0; cycle 6 uses cycle 5 rows. No such row gives 0, which PercentageToResult
		/// turns into blue. E.g. 20, 40 and 0 average to 30.
		/// </summary>
		public decimal CalculateColorPartGas(List<ExpositionResultViewModel> ExpoResultList, int schutzgutId, int pfadId, int zyklusId)
		{
            if (zyklusId == 6)
            {
                zyklusId = 5;
            }
            var result = ExpoResultList.Where(x => x.PfadId == pfadId && x.SchutzgutId == schutzgutId && x.ZyklusId == zyklusId && x.Percentage > 0);
            if (result.Any())
            {
                return result.Average(x => x.Percentage);
            }
            return 0;
        }

		/// <summary>
		/// Greenhouse, CO2 and ozone depletion colours come from picklists with overrides, and
		/// their average gives Evaluation_Climate. Nothing is saved here.
		/// </summary>
		public async Task EvaluationClimate(SubstanceViewModel Substance)
		{
			// Climate Greenhouse
			if (Substance.IsSolid) { Substance.Evaluation_Climate_Greenhouse = 1; } // Stoffe im festen Zustand immer grün
			else if (Substance.KyotoList) { Substance.Evaluation_Climate_Greenhouse = 5; }
			else { Substance.Evaluation_Climate_Greenhouse = (await GetColorFromPicklist("550", Substance.Climate_Greenhouse ?? -1)) ?? 1; }
			// CO2 immer in Picklist
			Substance.Evaluation_Climate_CO2 = (await GetColorFromPicklist("551", Substance.Climate_CO2 ?? -1)) ?? 1;
			// Ozone immer in Picklist
			if (Substance.IsSolid) { Substance.Evaluation_Climate_OzoneDepletion = 1;} // Stoffe im festen Zustand immer grün
            else {
                // A null input is looked up as id -1; afterwards a linked phrase with HPhraseId
                // "420" forces red whatever the picklist gave.
                Substance.Evaluation_Climate_OzoneDepletion = (await GetColorFromPicklist("552", Substance.Climate_OzoneDepletion ?? -1)) ?? 1;

                // (2) H420-Phrase
                bool result = Substance.Substance_HPhrases.Any(x => x.HPhraseId == "420");
				if (result) {Substance.Evaluation_Climate_OzoneDepletion = 5;}
            }
			
            var arrColors = new[]
			{
				Substance.Evaluation_Climate_Greenhouse ?? -1,
				Substance.Evaluation_Climate_CO2 ?? -1,
				Substance.Evaluation_Climate_OzoneDepletion ?? -1
			};

			// E.g. {1, 1, 5} averages 2.33, yellow; {-1, 1, 1} has an error term, gray counts as
			// 4, mean 2.0, yellow.
			Substance.Evaluation_Climate = CalculateResultingColorByAverage(arrColors);  // Climate
		}
		
		/// <summary>
		/// Energy and water come straight from picklists; the raw-material colour depends on
		/// Ress_Renewable_Choice, and the three are averaged. Choice values other than -1, 1, 2 and
		/// 3 leave Evaluation_Ress_RawMaterial as stored. Nothing is saved here.
		/// </summary>
		public async Task EvaluationRessources(SubstanceViewModel Substance)
		{
			// Energy
			Substance.Evaluation_Ress_Energy = await GetColorFromPicklist("620", Substance.Ress_EnergyConsumption ?? -1);
			// Water
			Substance.Evaluation_Ress_Water = await GetColorFromPicklist("621", Substance.Ress_WaterConsumption ?? -1);
			// Raw Material
			if (Substance.Ress_Renewable_Choice == -1) {Substance.Evaluation_Ress_RawMaterial = -1; }
			// Nachwachsend
			if (Substance.Ress_Renewable_Choice == 1)
			{
				int? intEcoValue = await GetColorFromPicklist("610", Substance.Ress_SignificantAreas ?? -1);
				int? intStandards = await GetColorFromPicklist("611", Substance.Ress_CultivationStandards ?? -1);
				int? intOwnResource = await GetColorFromPicklist("612", Substance.Ress_CultivationConcurrency ?? -1);

				var arrRessRaw = new[]
				{
					intEcoValue ?? -1,
					intStandards ?? -1,
					intOwnResource ?? -1
				};
				Substance.Evaluation_Ress_RawMaterial = CalculateResultingColor(arrRessRaw);
			}
			// Stofflich Nicht Nachwachsend
			if (Substance.Ress_Renewable_Choice == 2) 
			{
				int? intEcoValue = await GetColorFromPicklist("613", Substance.Ress_RawMaterial_SocialEcological ?? -1);
				int? intOwnResource = await GetColorFromPicklist("614", Substance.Ress_RawMaterial_Critical ?? -1);
				var arrRessRaw = new[]
				{
					intEcoValue ?? -1,
					intOwnResource ?? -1
				};
				Substance.Evaluation_Ress_RawMaterial = CalculateResultingColor(arrRessRaw);
			}
				
			// Eigenschaft im Wasser und Luft löslich
			if (Substance.Ress_Renewable_Choice == 3) 
			{ 
				// Choice 3 overwrites both inputs with preset ids before looking them up, so
				// earlier entries for them are replaced.
				Substance.Ress_RawMaterial_SocialEcological = 613003;
				Substance.Ress_RawMaterial_Critical = 614004;
				int? intEcoValue = await GetColorFromPicklist("613", Substance.Ress_RawMaterial_SocialEcological ?? -1);
				int? intOwnResource = await GetColorFromPicklist("614", Substance.Ress_RawMaterial_Critical ?? -1);
				
				var arrRessRaw01 = new[]
				{
					intEcoValue ?? -1,
					intOwnResource ?? -1
				};
				Substance.Evaluation_Ress_RawMaterial = CalculateResultingColor(arrRessRaw01);
            }

            var arrResources = new[]
			{
				Substance.Evaluation_Ress_Energy ?? -1,
				Substance.Evaluation_Ress_Water ?? -1,
                Substance.Evaluation_Ress_RawMaterial ?? -1
            };
			// E.g. energy 1, water 3 and raw material 5 average 3.0, yellow.
			Substance.Evaluation_Ress = CalculateResultingColorByAverage(arrResources);
		}

		/// <summary>
		/// Gases only: the release choice sets recycling and contamination colours, which are
		/// averaged into Evaluation_Circ and saved. Non-gases are left untouched.
		/// </summary>
		public async Task EvaluationCircularityWhenGas(SubstanceViewModel Substance)
		{
			if (Substance.IsGas)
			{
                if (Substance.Expo_GasRelease != null)
				{
					// 415001 gives gray for both, 415009 green for both, 415002 yellow for both;
					// any other code, and a null release, give red recycling with green
					// contamination, which averages 3.0 and so yellow.
					switch (Substance.Expo_GasRelease)
					{
						case 415001: //Release into atmosphere
                            Substance.Evaluation_Circ_Recycling = -1; //grey
                            Substance.Evaluation_Circ_Contamination = -1; //grey
							break;
						case 415009:
                            Substance.Evaluation_Circ_Recycling = 1;
                            Substance.Evaluation_Circ_Contamination = 1;
                            break;
						case 415002: //processing
                            Substance.Evaluation_Circ_Recycling = 3;
                            Substance.Evaluation_Circ_Contamination = 3;
                            break;
						default: //consumption
                            Substance.Evaluation_Circ_Recycling = 5;
                            Substance.Evaluation_Circ_Contamination = 1;
                            break;
					}
                }
				else
				{
					Substance.Evaluation_Circ_Recycling = 5; //consumption
                    Substance.Evaluation_Circ_Contamination = 1;
                }

                var arrCirc = new[]
                {
                    Substance.Evaluation_Circ_Recycling ?? -1,
                    Substance.Evaluation_Circ_Contamination ?? -1
                };				
				Substance.Evaluation_Circ = CalculateResultingColorByAverage(arrCirc);
				await _dataService.substanceUpdate(Substance);
			}			
		}

		/// <summary>
		/// Copies the supplier's three responsibility colours onto the substance and averages them,
		/// null colours counting as gray. A null supplier record keeps the substance's current
		/// values. An exception from the read returns the message below without computing
		/// Evaluation_SupplyChain; otherwise an empty string is returned.
		/// </summary>
		public async Task<string> EvaluationSupplyChain(SubstanceViewModel Substance)
        {
			// Evaluate SupplyChain Color
		   	string supplierId = (Substance.SupplierId??Guid.Empty).ToString();
			SupplierViewModel rec;
			try
			{
				rec = await _dataService.supplierRead(supplierId);
				if (rec != null)
                {
                    Substance.Evaluation_SupplyChain_Worker = rec.ResponsibilityWorker;
                    Substance.Evaluation_SupplyChain_Environment = rec.ResponsibilityEnvironment;
                    Substance.Evaluation_SupplyChain_Social = rec.ResponsibilitySocial;
                }
			}
			catch (Exception)
			{
				return "No supplier has yet been selected for this substance!";
			}

			var arrColorSupply = new[]
			{
				Substance.Evaluation_SupplyChain_Worker ?? -1,
                Substance.Evaluation_SupplyChain_Environment ?? -1,
				Substance.Evaluation_SupplyChain_Social ?? -1,
            };

			// E.g. 1, 3 and 5 average 3.0, yellow; three nulls are all gray and give gray.
			Substance.Evaluation_SupplyChain = CalculateResultingColorByAverage(arrColorSupply);
            return string.Empty;
        }

        /// <summary>
        /// Null exposure colours become 0. Exposure counts as missing when the highest value is 0
        /// or every value is gray or blue. E.g. {1, -1, -2} is available and {0, -1, -2} missing.
        /// </summary>
        public string CheckMissingExpo(SubstanceViewModel Substance)
        {
			var arrColorExpo = new[] 
			{
                Substance.Evaluation_Expo_Consumer ?? 0,
                Substance.Evaluation_Expo_Environment ?? 0,
                Substance.Evaluation_Expo_Worker ?? 0
            };
			
			// If not all expo checks were performed -> Max -2, then there are missing terms

			if (arrColorExpo.Max() == 0 || arrColorExpo.All(x => x == -1 || x == -2))
			{
                 return _locService.Localize("SD_Profile_Summary_InfoExpoMissing");
            }
			return _locService.Localize("SD_Profile_Summary_InfoExpoAvailable");            
        }

        #endregion

		#region ManagerReport 

		/// <summary>
		/// Builds one test substance for each of the 2 × 6 × 6 = 72 combinations of PMT,
		/// human-health and consumer exposure colours, evaluates each for the worker target and
		/// serializes the results to JSON.
		/// </summary>
		public void TestManagerReport()
		{
			List<int> listConsummer = new List<int>() { 1, 5 };
			List<int> listHealth = new List<int>() { -2,-1,1,3,4,5 };
			List<int> listPMT = new List<int>() { -2, -1, 1, 3, 4, 5 };

			List<TestManagerResult> ListManagerEval = new List<TestManagerResult>();

			// Generating list with all combinations
			List<SubstanceViewModel> tmTestList = new List<SubstanceViewModel>();

			foreach(var c in listConsummer)
			{ 
				foreach(var h in listHealth) 
				{
					foreach(var p in listPMT)
					{
						tmTestList.Add(new SubstanceViewModel() 
						{ 
							SubstanceName = $"Expo {p} || Evaluation_HH {h} || CMR 1 || Endokrin 1 || PBT 1 || PMT {c}",
							Evaluation_HH = h,
							Evaluation_Expo_Consumer = p,
							Evaluation_HH_CMR = 1,
							Evaluation_HH_Endokrin = 1,
							Evaluation_Env_PBT = 1,
							Evaluation_Env_PMT = c,
						});						
					}
				}
			}

			// Calculate for all combinations
			foreach (var tm in tmTestList)
			{
				var msg = EvaluationManagerReport(tm, "Worker");

				TestManagerResult tmr = new()
				{
					Target = "Worker",
					TestItem = tm.SubstanceName,
					Risk = msg.Item1.ToString(),
					TextPlaceholder = msg.Item2,
					TextPhrase = _locService.Localize(msg.Item2)
				};

				ListManagerEval.Add(tmr);
			}

			var s = Newtonsoft.Json.JsonConvert.SerializeObject(ListManagerEval);
		}

		/// <summary>
		/// One evaluated test row: Risk is the resulting colour as text, TextPlaceholder the
		/// localization key and TextPhrase its localized text.
		/// </summary>
		public class TestManagerResult
		{
			public string Target { get; set; }
			public string TestItem { get; set; }
			public string Risk { get; set; }
			public string TextPlaceholder { get; set; }
			public string TextPhrase { get; set; }
		}

		/// <summary>
		/// One rule row of the summary file. Target must equal the requested target; ColorDanger,
		/// ColorHumanOrEnvHealth and ColorExposition hold comma-separated codes, or null or "null"
		/// as a wildcard; Persistence holds "True", "False" or a wildcard; the lowest Order_ among
		/// matches wins.
		/// </summary>
		public class SubstanceProfile
		{
			public int Order_ { get; set; }
			public string Target { get; set; }
			public string ColorDanger { get; set; }
			public string Persistence { get; set; }
			public string ColorHumanOrEnvHealth { get; set; }
			public string ColorExposition { get; set; }
			public int ResultingColor { get; set; }
			public string TextModule { get; set; }
		}

		/// <summary>
		/// EvaluationManagerReport Evaluates and returns danger risk for each target
		/// </summary>
		/// <param name="Substance">Substance object</param>
		/// <returns>Returns the risk and the summarytext</returns>
		public (int, string) EvaluationManagerReport(SubstanceViewModel Substance, string Target)
		{			
			// Reads the rule file on every call, derives a danger maximum, a health or environment
			// colour, an exposure colour and persistence for the target, and returns colour and
			// text key of the first matching rule. No match gives (-2, ""); any exception, such as
			// a missing file, is logged and gives (-1, message).
			try
			{
				string strText = String.Empty;
				int intRiskResult = -2;
				List<SubstanceProfile> managerReport = null;

				#region LOAD MANAGER REPORT LIST FROM JSON FILE

				string strEvaluationHhOrEnv = "";
                var path = "Data/SustainabilitySummary.json";
				var text = System.IO.File.ReadAllText(path);				
                if (text != null){managerReport = JsonSerializer.Deserialize<List<SubstanceProfile>>(text);}

                #endregion

                #region EVALUATION ALL NUMBERS

                // An unknown target keeps these defaults: danger 1, exposure "1" and an empty
                // health colour, which matches only wildcard rules.
                int[] arrEvaluationColors = new[] { 1 };

				string strEvaluationExpo = "1";

				// Consumer
				if (Target == "Consumer")
				{
					// A null colour becomes "99", matched only by rules listing 99 or using a
					// wildcard.
					strEvaluationHhOrEnv = (Substance.Evaluation_HH ?? 99).ToString();
					arrEvaluationColors = new[]
					{
						Substance.Evaluation_HH_CMR ?? 0,
						Substance.Evaluation_HH_Endokrin ?? 0,
						Substance.Evaluation_Env_PBT ?? 0,
						Substance.Evaluation_Env_PMT ?? 0,
					};

					strEvaluationExpo = (Substance.Evaluation_Expo_Consumer ?? 99).ToString();
				}

				// Worker
				else if (Target == "Worker")
				{
					strEvaluationHhOrEnv = (Substance.Evaluation_HH ?? 99).ToString();
					arrEvaluationColors = new[]
					{
						Substance.Evaluation_HH_CMR ?? 0,
						Substance.Evaluation_HH_Endokrin ?? 0
					};

					strEvaluationExpo = (Substance.Evaluation_Expo_Worker ?? 99).ToString();
				}

				// Environment
				else if (Target == "Environment")
				{
					strEvaluationHhOrEnv = (Substance.Evaluation_Env ?? 99).ToString();
					arrEvaluationColors = new[]
					{
						Substance.Evaluation_Env_PBT ?? 0,
						Substance.Evaluation_Env_Endokrin ?? 0,
						Substance.Evaluation_Env_PMT ?? 0
					};

					strEvaluationExpo = (Substance.Evaluation_Expo_Environment ?? 99).ToString();
				}
				#endregion				

				#region EVALUATION CRITERIUM

				// Null sub-results count as 0 in this maximum; e.g. worker CMR 5 with endocrine 1
				// gives 5.
				int MaxColorDanger = arrEvaluationColors.Max();
				// Persistent when PMT or PBT is pink or red; a null value compares false. The bool
				// is matched as "True" or "False".
				bool IsPersistent = Substance.Evaluation_Env_PMT >= 4 || Substance.Evaluation_Env_PBT >= 4;
                #endregion

                #region FIND VALUE IN MANAGERREPORT JSON

                // ColorDanger and the other two colour fields are split on commas and matched whole.
                var managerReportResult = managerReport.Where(s =>
								s.Target == Target &&
								(s.Persistence != null && s.Persistence == IsPersistent.ToString() || s.Persistence == null || s.Persistence == "null") &&
								(s.ColorDanger != null && s.ColorDanger.Split(',').Contains(MaxColorDanger.ToString()) || s.ColorDanger == null || s.ColorDanger == "null") &&
								(s.ColorHumanOrEnvHealth != null && s.ColorHumanOrEnvHealth.Split(',').Contains(strEvaluationHhOrEnv) || s.ColorHumanOrEnvHealth == null || s.ColorHumanOrEnvHealth == "null") &&
								(s.ColorExposition != null && s.ColorExposition.Split(',').Contains(strEvaluationExpo) || s.ColorExposition == null || s.ColorExposition == "null")
							)
							.OrderBy(s => s.Order_)
							.ToList();

				// E.g. two matches with Order_ 2 and 7: the Order_ 2 row supplies colour and text.
				if (managerReportResult.Count > 0)
				{
					intRiskResult = managerReportResult[0].ResultingColor;
					strText = managerReportResult[0].TextModule ?? "";
				}

                #endregion

                return (intRiskResult, strText);
			}
            catch (Exception ex)
			{
				_logger.LogError(ex, $"Error in EvaluationManagerReport");
                return (-1,"Cannot evaluate risk (Error)");
            }			
		}

		/// <summary>
		/// EvaluationManagerReport Evaluates and returns danger risk for the lifecycle
		/// </summary>
		/// <param name="Substance">Substance object</param>
		/// <returns>Returns the risk for the lifecycle</returns>
		public int EvaluationManagerReportLifeCycle(SubstanceViewModel Substance)
		{
			// Null values become blue, which averaging drops; e.g. {3, null, 1} gives {3, 1}, mean
			// 2.0, yellow, and all null gives blue.
			int[] arrEvaluationColors = new[]
			{
				Substance.Evaluation_Climate ?? -2,
				Substance.Evaluation_Ress_Energy ?? -2,
				Substance.Evaluation_Circ ?? -2
			};

			return CalculateResultingColorByAverage(arrEvaluationColors);
		}

		#endregion
		
		/// <summary>
		/// Assigns dense ranks per criterion: only values above 0 take part, they are sorted
		/// ascending and the rank rises by one whenever the compared value changes, so ties share a
		/// rank. E.g. colours 1, 1, 3, 5 get ranks 1, 1, 2, 3. Except for HH and Env, which are
		/// reset to 0 first, substances left out keep their previous rank.
		/// </summary>
		public async Task CalculateRanking(List<SubstanceViewModel> Substances)
        {
            int ranking = 0;
            int? oldValue;

			#region PRIORITY LISTS

			// PriorityLists
			oldValue = null;
			foreach (var item in Substances.Where(x => x.Evaluation_PriorityLists > 0).OrderBy(x => x.Evaluation_PriorityLists))
            {
				if ((item.Evaluation_PriorityLists??0) != (oldValue??0))
                {
                    ranking = ranking + 1;
                }

                item.Ranking_PriorityLists = ranking;
				oldValue = item.Evaluation_PriorityLists;
            }
            #endregion

            #region PC

            // PC
			ranking = 0;
			oldValue = null;
			foreach (var item in Substances.Where(x => x.Evaluation_PC > 0).OrderBy(x => x.Evaluation_PC))
            {
				if ((item.Evaluation_PC??0) != (oldValue??0))
                {
                    ranking = ranking + 1;
                }

                item.Ranking_PC = ranking;
                oldValue = item.Evaluation_PC;
            }

            #endregion

            #region #1 HH
            // #1: HH
            ranking = 0;
            int oldValueInt = 0;
            int valueInt = 0;

            // Reset so substances without a positive HH colour end with rank 0.
            Substances.ForEach(x => x.Ranking_HH = 0);

            // Substances with the same overall colour are ordered by the weighted sum of their
            // sub-results, and the rank compares overall colour plus that sum. E.g. HH 3 with
            // sub-results 3, 3, 1, 1 gives 3 + 62 = 65, and HH 3 with 5, 1, 1, -1 gives 3 + 552 =
            // 555, so the first ranks lower.
            foreach (var item in Substances.Where(x => x.Evaluation_HH > 0).OrderBy(x => x.Evaluation_HH)
                .ThenBy(x => (ReplaceForSortingRedFirst(x.Evaluation_HH_CMR)+
					ReplaceForSortingRedFirst(x.Evaluation_HH_Dermal)+
					ReplaceForSortingRedFirst(x.Evaluation_HH_Endokrin)+
					ReplaceForSortingRedFirst(x.Evaluation_HH_OtherRisks))/100.0))
            {
                valueInt = ((item.Evaluation_HH ?? 0) + (ReplaceForSortingRedFirst(item.Evaluation_HH_CMR) + 
					ReplaceForSortingRedFirst(item.Evaluation_HH_Dermal) + 
					ReplaceForSortingRedFirst(item.Evaluation_HH_Endokrin) + 
					ReplaceForSortingRedFirst(item.Evaluation_HH_OtherRisks)));

                if ( valueInt != oldValueInt)
                {
                    ranking = ranking + 1;
                }

                item.Ranking_HH = ranking;
                oldValueInt = valueInt;

            }

            // H-HH-1: CMR
            ranking = 0;
			oldValueInt = 0;
            // Ranks by the weighted value; as the weighting keeps the order of positive codes,
            // equal colours share a rank.
            foreach (var item in Substances.Where(x => x.Evaluation_HH_CMR > 0).OrderBy(x => x.Evaluation_HH_CMR))
            {
                valueInt = ReplaceForSortingRedFirst((int?) item.Evaluation_HH_CMR);
                if (valueInt != oldValueInt)
                {
                    ranking = ranking + 1;
                }
                item.Ranking_HH_CMR = ranking;
                oldValueInt = valueInt;
            }

            // H-HH-4: Dermal
            ranking = 0;
			oldValueInt = 0;
            foreach (var item in Substances.Where(x => x.Evaluation_HH_Dermal > 0).OrderBy(x => x.Evaluation_HH_Dermal))
            {
                valueInt = ReplaceForSortingRedFirst((int?)item.Evaluation_HH_Dermal);
                if (valueInt != oldValueInt)
                {
                    ranking = ranking + 1;
                }
                item.Ranking_HH_Dermal = ranking;
                oldValueInt = valueInt;
            }

            // H-HH-2: Endokrin
            ranking = 0;
			oldValueInt = 0;
            foreach (var item in Substances.Where(x => x.Evaluation_HH_Endokrin > 0).OrderBy(x => x.Evaluation_HH_Endokrin))
            {
                valueInt = ReplaceForSortingRedFirst((int?)item.Evaluation_HH_Endokrin);
                if (valueInt != oldValueInt)
                {
                    ranking = ranking + 1;
                }
                item.Ranking_HH_Endokrin = ranking;
                oldValueInt = valueInt;
            }

			// H-HH-5: Other Risks
			ranking = 0;
			oldValueInt = 0;
			foreach (var item in Substances.Where(x => x.Evaluation_HH_OtherRisks > 0).OrderBy(x => x.Evaluation_HH_OtherRisks))
			{
				valueInt = ReplaceForSortingRedFirst((int?)item.Evaluation_HH_OtherRisks);
				if (valueInt != oldValueInt)
				{
					ranking = ranking + 1;
				}
				item.Ranking_HH_OtherRisks = ranking;
				oldValueInt = valueInt;
			}
			#endregion

			#region #3 Env
			// #3				
			ranking = 0; valueInt = 0; oldValueInt = 0;

			// Reset so substances without a positive environment colour end with rank 0.
			Substances.ForEach(x => x.Ranking_Env = 0); // Setting all ranking values to zero

			foreach (var item in Substances.Where(x => x.Evaluation_Env > 0).OrderBy(x => x.Evaluation_Env)
                .ThenBy(x => (ReplaceForSortingRedFirst(x.Evaluation_Env_AquaTox)+ 
					ReplaceForSortingRedFirst(x.Evaluation_Env_PBT_Fern)+ 
					ReplaceForSortingRedFirst(x.Evaluation_Env_Endokrin)+ 
					ReplaceForSortingRedFirst(x.Evaluation_Env_PMT))/100.0))
            {
				valueInt = (item.Evaluation_Env ?? 0) + 
					(ReplaceForSortingRedFirst(item.Evaluation_Env_AquaTox) + 
					ReplaceForSortingRedFirst(item.Evaluation_Env_PBT_Fern) + 
					ReplaceForSortingRedFirst(item.Evaluation_Env_Endokrin) + 
					ReplaceForSortingRedFirst(item.Evaluation_Env_PMT));

                if (valueInt != oldValueInt)
                {
                    ranking = ranking + 1;
                }

                item.Ranking_Env = ranking;
                oldValueInt = valueInt;
            }

            // H-ENV-1: AquaTox
            ranking = 0; valueInt = 0; oldValueInt = 0;
            foreach (var item in Substances.Where(x => x.Evaluation_Env_AquaTox > 0).OrderBy(x => x.Evaluation_Env_AquaTox))
            {               
				valueInt = ReplaceForSortingRedFirst((int?) item.Evaluation_Env_AquaTox);
                if (valueInt != oldValueInt)
                {
                    ranking = ranking + 1;
                }
                item.Ranking_Env_Aquatox = ranking;
                oldValueInt = valueInt;
            }

            // H-ENV-2: PBT/Fern
            ranking = 0; valueInt = 0; oldValueInt = 0;
            foreach (var item in Substances.Where(x => x.Evaluation_Env_PBT_Fern > 0).OrderBy(x => x.Evaluation_Env_PBT_Fern))
            {
                valueInt = ReplaceForSortingRedFirst((int?) item.Evaluation_Env_PBT_Fern);
                if (valueInt != oldValueInt)
                {
                    ranking = ranking + 1;
                }
                item.Ranking_Env_PBT_Fern = ranking;
                oldValueInt = valueInt;
            }

            // H-ENV-3: PMT
            ranking = 0; valueInt = 0; oldValueInt = 0;
            foreach (var item in Substances.Where(x => x.Evaluation_Env_PMT > 0).OrderBy(x => x.Evaluation_Env_PMT))
            {
                valueInt = ReplaceForSortingRedFirst((int?) item.Evaluation_Env_PMT);
                if (valueInt != oldValueInt)
                {
                    ranking = ranking + 1;
                }
                item.Ranking_Env_PMT = ranking;
                oldValueInt = valueInt;
            }

            // H-ENV-4: Endokrin
            ranking = 0; valueInt = 0; oldValueInt = 0;
			foreach (var item in Substances.Where(x => x.Evaluation_Env_Endokrin > 0).OrderBy(x => x.Evaluation_Env_Endokrin))
			{
				valueInt = ReplaceForSortingRedFirst((int?) item.Evaluation_Env_Endokrin);
				if (valueInt != oldValueInt)
				{
					ranking = ranking + 1;
				}
				item.Ranking_Env_Endokrin = ranking;
				oldValueInt = valueInt;
			}
			#endregion

			#region #3 Exp

			// #3
			#region #3.1: Worker
			ranking = 0; oldValue = null;
			// Exposure ranks compare raw colours, so 1, 3, 5 rank 1, 2, 3.
			foreach (var item in Substances.Where(x => x.Evaluation_Expo_Worker > 0).OrderBy(x => x.Evaluation_Expo_Worker))
            {
				if ((item.Evaluation_Expo_Worker ?? 0) != (oldValue ?? 0))
                {
                    ranking = ranking + 1;
                }

                item.Ranking_Expo_Worker = ranking;
                oldValue = item.Evaluation_Expo_Worker;
            }
			#endregion #3.1

			#region #3.2: Consumer
			ranking = 0; oldValue = null;
			foreach (var item in Substances.Where(x => x.Evaluation_Expo_Consumer > 0).OrderBy(x => x.Evaluation_Expo_Consumer))
            {
				if ((item.Evaluation_Expo_Consumer ?? 0) != (oldValue ?? 0))
                {
                    ranking = ranking + 1;
                }

                item.Ranking_Expo_Consumer = ranking;
                oldValue = item.Evaluation_Expo_Consumer;
            }
			#endregion #3.2

			#region #3.3: Environment
			ranking = 0; oldValue = null;
			foreach (var item in Substances.Where(x => x.Evaluation_Expo_Environment > 0).OrderBy(x => x.Evaluation_Expo_Environment))
            {
				if ((item.Evaluation_Expo_Environment ?? 0) != (oldValue ?? 0))
                {
                    ranking = ranking + 1;
                }

                item.Ranking_Expo_Environment = ranking;
                oldValue = item.Evaluation_Expo_Environment;
            }
			#endregion #3.3
			#endregion #3

			#region #4

			#region #4.1: Climate
			ranking = 0; valueInt = 0; oldValueInt = 0;
			// Climate, resources, circularity and supply chain break ties with ReplaceForSorting,
			// where gray weighs 2 and blue or null 0, instead of the red-first weights.
			foreach (var item in Substances.Where(x => x.Evaluation_Climate > 0).OrderBy(x => x.Evaluation_Climate)
                .ThenBy(x => ((ReplaceForSorting(x.Evaluation_Climate_CO2)+
					ReplaceForSorting(x.Evaluation_Climate_Greenhouse)+
					ReplaceForSorting(x.Evaluation_Climate_OzoneDepletion)))))
            {
				valueInt = (item.Evaluation_Climate ?? 0) + 
					(ReplaceForSorting(item.Evaluation_Climate_CO2) + 
					ReplaceForSorting(item.Evaluation_Climate_Greenhouse) + 
					ReplaceForSorting(item.Evaluation_Climate_OzoneDepletion));

                if (valueInt != oldValueInt)
                {
                    ranking = ranking + 1;
                }

                item.Ranking_Climate = ranking;
                oldValueInt = valueInt;
            }

            // #4.1.1: Climate CO2
            ranking = 0; oldValueInt = 0; valueInt = 0;
            foreach (var item in Substances.Where(x => x.Evaluation_Climate_CO2 > 0).OrderBy(x => x.Evaluation_Climate_CO2))
            {
                valueInt = ReplaceForSortingRedFirst((int?)item.Evaluation_Climate_CO2);
                if (valueInt != oldValueInt)
                {
                    ranking = ranking + 1;
                }
                item.Ranking_Climate_CO2 = ranking;
                oldValueInt = valueInt;
            }

            // #4.1.2: Climate OzoneDepletion
            ranking = 0; oldValueInt = 0; valueInt = 0;
            foreach (var item in Substances.Where(x => x.Evaluation_Climate_OzoneDepletion > 0).OrderBy(x => x.Evaluation_Climate_OzoneDepletion))
            {
                valueInt = ReplaceForSortingRedFirst((int?)item.Evaluation_Climate_OzoneDepletion);
                if (valueInt != oldValueInt)
                {
                    ranking = ranking + 1;
                }
                item.Ranking_Climate_OzoneDepletion = ranking;
                oldValueInt = valueInt;
            }

            // #4.1.3:  Climate GreenhouseGas
            ranking = 0; oldValueInt = 0; valueInt = 0;
            foreach (var item in Substances.Where(x => x.Evaluation_Climate_Greenhouse > 0).OrderBy(x => x.Evaluation_Climate_Greenhouse))
            {
                valueInt = ReplaceForSortingRedFirst((int?)item.Evaluation_Climate_Greenhouse);
                if (valueInt != oldValueInt)
                {
                    ranking = ranking + 1;
                }
                item.Ranking_Climate_Greenhouse = ranking;
                oldValueInt = valueInt;
            }
            #endregion #4.1

            #region #4.2: Resources
            ranking = 0; valueInt = 0; oldValueInt = 0;
            foreach (var item in Substances.Where(x => x.Evaluation_Ress > 0).OrderBy(x => x.Evaluation_Ress)
                .ThenBy(x => ((ReplaceForSorting(x.Evaluation_Ress_Energy) + ReplaceForSorting(x.Evaluation_Ress_Water) + ReplaceForSorting(x.Evaluation_Ress_RawMaterial)))))
            {
				valueInt = (item.Evaluation_Ress ?? 0) + (ReplaceForSorting(item.Evaluation_Ress_Energy) + 
					ReplaceForSorting(item.Evaluation_Ress_Water) + 
					ReplaceForSorting(item.Evaluation_Ress_RawMaterial));

                if (valueInt != oldValueInt)
                {
                    ranking = ranking + 1;
                }

                item.Ranking_Resources = ranking;
                oldValueInt = valueInt;
            }

            // #4.2.1: Energy
            ranking = 0; oldValueInt = 0; valueInt = 0;
            foreach (var item in Substances.Where(x => x.Evaluation_Ress_Energy > 0).OrderBy(x => x.Evaluation_Ress_Energy))
            {
                valueInt = ReplaceForSorting((int?)item.Evaluation_Ress_Energy);
                if (valueInt != oldValueInt)
                {
                    ranking = ranking + 1;
                }
                item.Ranking_Ress_Energy = ranking;
                oldValueInt = valueInt;
            }

			// #4.2.2: Water
			ranking = 0; oldValueInt = 0; valueInt = 0;
			foreach (var item in Substances.Where(x => x.Evaluation_Ress_Water > 0).OrderBy(x => x.Evaluation_Ress_Water))
			{
				valueInt = ReplaceForSorting((int?) item.Evaluation_Ress_Water);
				if (valueInt != oldValueInt)
				{
					ranking = ranking + 1;
				}
				item.Ranking_Ress_Water = ranking;
				oldValueInt = valueInt;
			}

			// #4.2.3: Resources
			ranking = 0; oldValueInt = 0; valueInt = 0;
			foreach (var item in Substances.Where(x => x.Evaluation_Ress_RawMaterial > 0).OrderBy(x => x.Evaluation_Ress_RawMaterial))
            {
                valueInt = ReplaceForSorting((int?)item.Evaluation_Ress_RawMaterial);
                if (valueInt != oldValueInt)
                {
                    ranking = ranking + 1;
                }
                item.Ranking_Ress_RawMaterial = ranking;
                oldValueInt = valueInt;
            }
            #endregion #4.2

            #region #4.4: ResultingColorByAverage
            ranking = 0; valueInt = 0; oldValueInt = 0;
            foreach (var item in Substances.Where(x => x.Evaluation_Circ > 0).OrderBy(x => x.Evaluation_Circ)
                .ThenBy(x => (ReplaceForSorting(x.Evaluation_Circ_Contamination)+
					ReplaceForSorting(x.Evaluation_Circ_Recycling))))
            {
				valueInt = (item.Evaluation_Circ ?? 0) + (ReplaceForSorting(item.Evaluation_Circ_Contamination)+
					ReplaceForSorting(item.Evaluation_Circ_Recycling));

                if (valueInt != oldValueInt)
                {
                    ranking = ranking + 1;
                }

                item.Ranking_Circ = ranking;
                oldValueInt = valueInt;
            }

            // #4.4.1: Recycling
            ranking = 0; oldValueInt = 0; valueInt = 0;
            foreach (var item in Substances.Where(x => x.Evaluation_Circ_Recycling > 0).OrderBy(x => x.Evaluation_Circ_Recycling))
            {
                valueInt = ReplaceForSorting((int?)item.Evaluation_Circ_Recycling);
                if (valueInt != oldValueInt)
                {
                    ranking = ranking + 1;
                }
                item.Ranking_Circ_Recycling = ranking;
                oldValueInt = valueInt;
            }

            // #4.4.2: Contamination
            ranking = 0; oldValueInt = 0; valueInt = 0;
            foreach (var item in Substances.Where(x => x.Evaluation_Circ_Contamination > 0).OrderBy(x => x.Evaluation_Circ_Contamination))
            {
                valueInt = ReplaceForSorting((int?)item.Evaluation_Circ_Contamination);
                if (valueInt != oldValueInt)
                {
                    ranking = ranking + 1;
                }
                item.Ranking_Circ_Contamination = ranking;
                oldValueInt = valueInt;
            }
            #endregion #4.3
			#endregion #4
			
			#region #5 SupplyChain
			// #5.1:
			foreach(var s in Substances)
			{
				// The returned message is ignored; a substance whose supplier read throws keeps
				// its earlier Evaluation_SupplyChain. Nothing is saved here.
				await EvaluationSupplyChain(s); // This isn't going to change anything, ist just refreshing the values from the supplier
			}
			
			ranking = 0; valueInt = 0; oldValueInt = 0;

			foreach (var item in Substances.Where(x => x.Evaluation_SupplyChain > 0).OrderBy(x => x.Evaluation_SupplyChain)
				.ThenBy(x => (int)(ReplaceForSorting(x.Evaluation_SupplyChain_Environment)+
					ReplaceForSorting(x.Evaluation_SupplyChain_Social)+
					ReplaceForSorting(x.Evaluation_SupplyChain_Worker))))
			{
				valueInt = (item.Evaluation_SupplyChain ?? 0) + (ReplaceForSorting(item.Evaluation_SupplyChain_Social)+ 
					ReplaceForSorting(item.Evaluation_SupplyChain_Worker) + 
					ReplaceForSorting(item.Evaluation_SupplyChain_Environment));

				if (valueInt != oldValueInt)
				{
					ranking = ranking + 1;
				}

				item.Ranking_SupplyChain = ranking;
				oldValueInt = valueInt;
			}

			// #5.1.1: Environment
			ranking = 0; oldValueInt = 0; valueInt = 0; 
			foreach (var item in Substances.Where(x => x.Evaluation_SupplyChain_Environment > 0).OrderBy(x => x.Evaluation_SupplyChain_Environment))
			{
				valueInt = ReplaceForSorting((int?) item.Evaluation_SupplyChain_Environment);
				if (valueInt != oldValueInt)
				{
					ranking = ranking + 1;
				}
				item.Ranking_SupplyChain_Environment = ranking;
				oldValueInt = valueInt;
			}

			// #5.1.2: Social
			ranking = 0; oldValueInt = 0; valueInt = 0;
			foreach (var item in Substances.Where(x => x.Evaluation_SupplyChain_Social > 0).OrderBy(x => x.Evaluation_SupplyChain_Social))
			{
				valueInt = ReplaceForSorting((int?) item.Evaluation_SupplyChain_Social);
				if (valueInt != oldValueInt)
				{
					ranking = ranking + 1;
				}
				item.Ranking_SupplyChain_Social = ranking;
				oldValueInt = valueInt;
			}

			// #5.1.3: Worker
			ranking = 0; oldValueInt = 0; valueInt = 0;
			foreach (var item in Substances.Where(x => x.Evaluation_SupplyChain_Worker > 0).OrderBy(x => x.Evaluation_SupplyChain_Worker))
			{
				valueInt = ReplaceForSorting((int?) item.Evaluation_SupplyChain_Worker);
				if (valueInt != oldValueInt)
				{
					ranking = ranking + 1;
				}
				item.Ranking_SupplyChain_Worker = ranking;
				oldValueInt = valueInt;
			}
			#endregion #5
		}

        /// <summary>
        /// Weights a colour so one red (500) outweighs four pinks (400) and gray (50) outweighs
        /// yellow (30); green stays 1, blue and null become 0.
        /// </summary>
        private int ReplaceForSortingRedFirst(int? number)
        {
            if (number == 5) { return 500; } 
			if (number == 4) { return 100; }
            if (number == 3) { return 30; }
            if (number == -2) { return 0; }
            if (number == -1) { return 50; }
            return number ?? 0;
        }

        /// <summary>
        /// Gray becomes 2, blue and null 0, other codes unchanged.
        /// </summary>
        private int ReplaceForSorting(int? number)
        {
            if (number == -1) {return 2;}
            if (number == -2 || number == null) { return 0; }
            return number??0;
        }

        /// <summary>
        /// Gray, blue and null give an empty string, any other value its digits.
        /// </summary>
        private string ReplaceNegativeNumber(int? value)
        {
            if (value == -2 || value == -1) { return String.Empty; }
            if (value == null) { return String.Empty; }
			return value.Value.ToString();
        }
	}
}
