/*
 * Derives integer colour codes for a mixture from its component substances and hazard phrases,
 * ranks several mixtures against each other per criterion, and turns the results into report
 * colours and text keys. The codes follow the EvaluationColor enum: -2 no data, -1 white or
 * unknown, 1 green, 3 yellow, 4 pink and 5 red, and larger codes sort as worse in the rankings.
 * RunAllCalculations fills the Evaluation_* and Percentage_* fields of a MixtureViewModel through
 * the Calculate* methods, which merge per-component colours with the red-first or average helpers
 * at the top of the class. CalculateRanking then reads those fields across a list of mixtures and
 * writes Ranking_* fields, so it has to run after the evaluations, and the report methods likewise
 * read evaluated fields. Data access, use-case exposure and substance-level colour merging are
 * handed to the three injected services.
 */
using ChemSelectLib.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;

namespace ChemSelectUI.Data
{
    /// <summary>
    /// Keeps no per-mixture state: every method works on the MixtureViewModel or list it is given
    /// and writes its results back onto it, so one instance can serve many mixtures in turn.
    /// </summary>
    public class MixtureEvaluation
    {
        /// <summary>
        /// Colour codes of the evaluation.
        /// </summary>
        public enum EvaluationColor { Loading = -2, White = -1, Green = 1, Yellow = 3, Pink = 4, Red = 5 }

        /// <summary>
        /// Colour codes of the substitution check; Black (pink code) means not enough information.
        /// </summary>
        public enum ColorOptions { White = -1, Green = 1, Black = 4, Red = 5 }

        /// <summary>
        /// Loads use cases and suppliers, and saves a mixture after its physico-chemical step.
        /// </summary>
        private IDataService _dataService;

        /// <summary>
        /// Supplies the colour-merging helpers CalculateResultingColor and
        /// CalculateResultingColorByAverage, and the exposure factors for gases.
        /// </summary>
        private SubstanceEvaluation _subsEvaluation;

        /// <summary>
        /// Evaluates a loaded use case into exposure results and maps an averaged percentage to a
        /// colour.
        /// </summary>
        private UseCaseEvaluation _useCaseEvaluation;

        /// <summary>
        /// Stores the three services as given; nothing is checked or called here.
        /// </summary>
        public MixtureEvaluation(IDataService dataService, SubstanceEvaluation subsEvaluation, UseCaseEvaluation useCaseEvaluation)
        {
            _subsEvaluation = subsEvaluation;
            _dataService = dataService;
            _useCaseEvaluation = useCaseEvaluation;
        }

        /// <summary>
        /// Merges per-component (concentration, colour) pairs so that the worst colour present
        /// wins. Any red gives 5, any pink gives 4 and all green gives 1. Otherwise the result is
        /// pink if white components make up more than a quarter of the remaining concentration, and
        /// yellow if not. Example: (60, 1), (30, -1), (10, 3) gives 30 / 100 = 0.3, so 4; (80, 1),
        /// (20, -1) gives 0.2, so 3.
        /// </summary>
        public int CalculateSubcriteriaRedFirst(List<Tuple<decimal, int>> listColors)
        {
            //wenn alle weiß
            if (listColors.All(color => color.Item2 == -2))
            {
                // This check runs before any filtering, so an empty list, or one with only -2
                // entries, returns -2 whatever the concentrations are.
                return -2;
            }

            // Removes pairs below 0.1 from the caller's list itself, so those components can't
            // decide any of the checks below. Every caller here builds a fresh list, so nothing
            // else sees the change.
            listColors.RemoveAll(x => x.Item1 < 0.1m);

            // Pairs with colour -2 stay in this total, so they dilute the white share computed
            // below without adding to it.
            decimal sum = listColors.Sum(x => x.Item1);

            if (listColors.Any(x => x.Item2 == 5))
            {
                return 5;
            }
            if (listColors.Any(x => x.Item2 == 4))
            {
                return 4;
            }
            // All is true on an empty list, so when every pair was below 0.1 the result is green.
            if (listColors.All(x => x.Item2 == 1))
            {
                return 1;
            }

            // Pink has already returned above, so only white (-1) concentrations reach this sum.
            // The divisor can't be zero: every remaining pair has at least 0.1, and an empty list
            // has already returned at the green check.
            decimal sum2 = listColors.Where(t => t.Item2 == -1 || t.Item2 == 4).
                        Sum(t => t.Item1);

            if ((sum2 / sum) > (decimal)0.25)
            {
                return 4;
            }

            return 3;
        }

        /// <summary>
        /// Weighted average of the colour codes, with concentrations as weights and white scored
        /// like pink (4). Pairs with -2 are left out of the weight, and any code other than 5, 4,
        /// -1, 3 or 1 scores 0 but keeps its weight. Unlike the red-first variant, the list is not
        /// changed and no concentration floor is applied.
        /// </summary>
        public int CalculateSubcriteriaAverage(List<Tuple<decimal, int>> listColors)
        {
            //wenn alle weiß
            if (listColors.All(color => color.Item2 == -2))
            {
                return -2;
            }

            decimal result = 0;

            // Concentrations are percentages, so a mixture whose rated components make up 40
            // percent has a maximum weight of 0.4.
            decimal maximumWeight = (listColors.Where(x => x.Item2 != -2).Sum(x => x.Item1) / 100);

            foreach (var item in listColors)
            {
                // Each term is concentration / 100 times the score. Example: (40, 5) and (60, -2)
                // gives 0.4 × 5 = 2, which is divided by the weight 0.4 to give 5.
                result = ((item.Item2 == 5 ? ((item.Item1 / 100) * 5) :
                          (item.Item2 == 4 ? ((item.Item1 / 100) * 4) :

                          (item.Item2 == -1 ? ((item.Item1 / 100) * 4) :

                          (item.Item2 == 3 ? ((item.Item1 / 100) * 3) :

                          (item.Item2 == 1 ? ((item.Item1 / 100) * 1) :

                         (decimal)0)))))) + result;
            }

            // A zero weight, for example when every rated component has concentration 0, leaves
            // the result at 0, which then returns -1.
            if (maximumWeight > 0)
                result = (result / maximumWeight);
            else
                result = (decimal)0;

            // Records whether any component is pink or white; this decides between 4 and 5 in the
            // band above 3.3.
            bool testppink = listColors.Any(x => x.Item2 == 4 || x.Item2 == -1);

            // Zero comes from a zero weight or from components whose codes all score 0, and it
            // maps to white.
            if (result == decimal.Zero)
                return -1;
            // Bands: below 1.67 green, 1.67 to 3.3 yellow, above 3.3 up to 4.14 pink or red, above
            // 4.14 red. Example: (50, 1) and (50, 5) gives 0.5 + 2.5 = 3, so yellow.
            if (result < (decimal)1.67)
                return 1;
            if (result >= (decimal)1.67 && (decimal)result <= (decimal)3.3)
                return 3;
            if (result > (decimal)3.3 && result <= (decimal)4.14)
            {
                if (testppink)
                    return 4;
                else
                    return 5;
            }
            if (result > (decimal)4.14)
                return 5;

            return 1;
        }

        /// <summary>
        /// Colour of a whole mixture from sub-criterion colours, checked in a fixed order: any red
        /// gives 5, all green gives 1, all 0 gives 0, two or more pinks give 4, and anything else
        /// gives 3. Example: {4, 4, 1} gives 4 and {-1, 1} gives 3. An empty array is green, since
        /// All holds when there are no elements.
        /// </summary>
        public int CalculateMixtureColorByRedFirst(int[] arrColors)
        {
            if (arrColors.Any(x => x == 5))
            {
                return 5;
            }
            if (arrColors.All(x => x == 1))
            {
                return 1;
            }
            if (arrColors.All(x => x == 0))
            {
                return 0;
            }
            // Count > 1 means one pink sub-criterion among others yields 3; for example {1, 4, 1,
            // 1} gives 3.
            if (arrColors.Count(x => x == 4) > 1)
            {
                return 4;
            }

            return 3;
        }

        /// <summary>
        /// Plain average of the codes after dropping -2. White (-1) is kept at its value and so
        /// lowers the mean. If only -2 values were given, the array is empty and the decimal
        /// division throws DivideByZeroException.
        /// </summary>
        public int CalculateMixtureColorByAverage(int[] arrColors)
        {
            // Dropping -2 also removes those entries from the count, so {5, -2} averages to 5.
            arrColors = arrColors.Where(x => x != -2).ToArray();

            decimal result = 0;

            result = (Convert.ToDecimal(arrColors.Sum())) / (Convert.ToDecimal(arrColors.Length));

            // With a pink code present, the range 3.33 to 4.14 maps to pink; without one,
            // everything above 3.33 is red. Example: {4, 4, 3} averages 3.67 and gives 4, while
            // {5, 3} averages 4 and gives 5.
            if (arrColors.Any(x => x.Equals(4)))
            {
                if (result < (decimal)1.67) return 1;
                if (result >= (decimal)1.67 && result <= (decimal)3.33) return 3;
                if (result > (decimal)3.33 && result <= (decimal)4.14) return 4;
                if (result > (decimal)4.14) return 5;

                return 0;
            }
            else
            {
                if (result < (decimal)1.67) return 1;
                if (result >= (decimal)1.67 && result <= (decimal)3.33) return 3;
                if (result > (decimal)3.33) return 5;
            }
            return 0;
        }

        /// <summary>
        /// Share-weighted mean of colour codes, returned together with the colour it maps to.
        /// Shares with -1, -2 or any other code outside 0, 1, 3, 4 and 5 are ignored in both
        /// numerator and denominator.
        /// </summary>
        public (decimal Weight, int Color) EvaluationWeightedAverage(List<MixtureColor> listMixtureColors)
        {
            decimal sumRed = (listMixtureColors.Where(x => x.Color == 5).Sum(x => x.Share));
            // Code 0 is counted together with pink here.
            decimal sumPink = (listMixtureColors.Where(x => x.Color == 4 | x.Color == 0).
                Sum(x => x.Share));
            decimal sumYellow = (listMixtureColors.Where(x => x.Color == 3).Sum(x => x.Share));
            decimal sumGreen = (listMixtureColors.Where(x => x.Color == 1).Sum(x => x.Share));

            // If no counted colour is present, the denominator is 0 and this throws.
            // Example: red 20, yellow 30, green 50 gives (100 + 90 + 50) / 100 = 2.4,
            // so the result is yellow.
            decimal resultCalc = (sumRed * 5 + sumPink * 4 + sumYellow * 3 + sumGreen) /
                (sumRed + sumPink + sumYellow + sumGreen);

            int result = -2;

            if (resultCalc < (decimal)1.67)
                result = 1;
            else if (resultCalc >= (decimal)1.67 && resultCalc <= (decimal)3.33)
                result = 3;
            // Pink decides the upper band. Example: red 10 and pink 90 give (50 + 360) / 100 =
            // 4.1, so 4; red 60 and pink 40 give 4.6, so 5; red 70 and yellow 30 give 4.4, and
            // with no pink that is 5.
            if (sumPink > (decimal)0)
            {
                if (resultCalc > (decimal)3.33 && resultCalc <= (decimal)4.14)
                    result = 4;
                else if (resultCalc > (decimal)4.14)
                    result = 5;
            }
            else
            {
                if (resultCalc > (decimal)3.33)
                    result = 5;
            }
            return (resultCalc, result);
        }

        /// <summary>
        /// Merges each component's priority-list colour red-first, with a missing value counted as
        /// -1. Example: one component at -1 and the rest green gives 3, since not all are green.
        /// </summary>
        public void CalculatePriorityLists(MixtureViewModel Mixture)
        {
            var resultLists = new List<int>();
            foreach (var item in Mixture.MixtureSubstances)
            {
                resultLists.Add(item.Substance.Evaluation_PriorityLists ?? -1);
            }

            Mixture.Evaluation_PriorityLists = CalculateMixtureColorByRedFirst(resultLists.ToArray());
        }

        /// <summary>
        /// Takes the PC risk of every H-phrase whose Serie text contains the character 2 anywhere,
        /// merges the risks through the substance helper and saves the mixture at once. With no
        /// matching phrase the field keeps its old value and nothing is saved. Mixture_HPhrases is
        /// expected to be non-null here.
        /// </summary>
        public async Task SaveCriteriumPC(MixtureViewModel m)
        {
            List<HPhraseViewModel> pHrases = m.Mixture_HPhrases.Where(x => x.HPhrase.Serie.Contains("2")).
                Select(x => x.HPhrase).ToList();

            // Phrases with no PC risk count as -1 instead of being skipped.
            var resultColors = pHrases.Select(x => x.PcRisk ?? -1).ToList();

            if (resultColors.Count > 0)
            {
                int[] arrColors = resultColors.ToArray();
                m.Evaluation_PC = _subsEvaluation.CalculateResultingColor(arrColors);

                // Saves the mixture as it is at this moment; inside RunAllCalculations that is
                // after the priority lists and before every later criterion.
                await _dataService.mixtureUpdate(m);
            }
        }

        /// <summary>
        /// Builds the environmental colour from two sources: the worst level among the mixture's
        /// own H-phrases, and a red-first merge of the component colours. Each sub-criterion is
        /// raised to the higher of the two. Aquatic toxicity comes from the phrases only. The
        /// overall Evaluation_Env is a red-first merge of aquatic toxicity, the PBT_Fern value, PMT
        /// and endocrine; plain PBT is computed but not part of it.
        /// </summary>
        public void CalculateEnvironmentalHealth(MixtureViewModel Mixture)
        {
            int? EnvironmentRisk_PBT = null;
            int? EnvironmentRisk_PMT = null;
            int? EnvironmentRisk_Endokrin = null;

            if (Mixture.Mixture_HPhrases != null)
            {
                // Max over nullable values skips nulls, including phrases whose HPhrase is null,
                // and yields null when there are no values, which becomes -1. When
                // Mixture_HPhrases itself is null, aquatic toxicity keeps whatever value it held
                // before.
                Mixture.Evaluation_Env_AquaTox = Mixture.Mixture_HPhrases.Select(t1 => t1.HPhrase).Max(h => h?.EnvRisk_AquaToxAndOzone) ?? -1;
                EnvironmentRisk_PBT = Mixture.Mixture_HPhrases.Select(t1 => t1.HPhrase).Max(h => h?.EnvRisk_PBTAndLongRangeTransport) ?? -1;
                EnvironmentRisk_PMT = Mixture.Mixture_HPhrases.Select(t1 => t1.HPhrase).Max(h => h?.EnvRisk_PMT) ?? -1;
                EnvironmentRisk_Endokrin = Mixture.Mixture_HPhrases.Select(t1 => t1.HPhrase).Max(h => h?.EnvRisk_Hormone) ?? -1;
            }

            // Every component yields one pair per sub-criterion, with a missing concentration as 0
            // and a missing colour as -2. Pairs below 0.1 are then dropped inside the red-first
            // merge.
            List<Tuple<decimal, int>> PBTColors = Mixture.MixtureSubstances.
                Select(x => Tuple.Create(x.ConcentrationFixOrMax ?? 0, x.Substance.Evaluation_Env_PBT ?? -2)).ToList();
            List<Tuple<decimal, int>> PBTFernColors = Mixture.MixtureSubstances.
                Select(x => Tuple.Create(x.ConcentrationFixOrMax ?? 0, x.Substance.Evaluation_Env_PBT_Fern ?? -2)).ToList();
            List<Tuple<decimal, int>> PMTColors = Mixture.MixtureSubstances.
                Select(x => Tuple.Create(x.ConcentrationFixOrMax ?? 0, x.Substance.Evaluation_Env_PMT ?? -2)).ToList();
            List<Tuple<decimal, int>> EndokrinColors = Mixture.MixtureSubstances.
                Select(x => Tuple.Create(x.ConcentrationFixOrMax ?? 0, x.Substance.Evaluation_Env_Endokrin ?? -2)).ToList();

            Mixture.Evaluation_Env_PBT = CalculateSubcriteriaRedFirst(PBTColors);
            Mixture.Evaluation_Env_PBT_Fern = CalculateSubcriteriaRedFirst(PBTFernColors);
            Mixture.Evaluation_Env_PMT = CalculateSubcriteriaRedFirst(PMTColors);
            Mixture.Evaluation_Env_Endokrin = CalculateSubcriteriaRedFirst(EndokrinColors);

            //Gefahrenkategorien berücksichtigen
            Mixture.Evaluation_Env_PBT = Math.Max(Mixture.Evaluation_Env_PBT ?? -1, EnvironmentRisk_PBT ?? -1);
            // Both PBT values are raised with the same phrase level. Math.Max also lifts a -2 from
            // the component merge to at least -1. Example: components give -2 and no phrase rates
            // PBT, so the result is -1; components give 3 and a phrase gives 5, so the result is
            // 5.
            Mixture.Evaluation_Env_PBT_Fern = Math.Max(Mixture.Evaluation_Env_PBT_Fern ?? -1, EnvironmentRisk_PBT ?? -1);
            Mixture.Evaluation_Env_PMT = Math.Max(Mixture.Evaluation_Env_PMT ?? -1, EnvironmentRisk_PMT ?? -1);
            Mixture.Evaluation_Env_Endokrin = Math.Max(Mixture.Evaluation_Env_Endokrin ?? -1, EnvironmentRisk_Endokrin ?? -1);

            // The four inputs go through the red-first rule, so one red sub-criterion makes the
            // environment red, while pink needs two pink sub-criteria.
            Mixture.Evaluation_Env = CalculateMixtureColorByRedFirst(new[] { Mixture.Evaluation_Env_AquaTox ?? -1, Mixture.Evaluation_Env_PBT_Fern ?? -1,
                Mixture.Evaluation_Env_PMT ?? -1, Mixture.Evaluation_Env_Endokrin ?? -1 });
        }

        /// <summary>
        /// Human-health counterpart of the environmental method. CMR and endocrine combine
        /// component colours with the phrase maximum, while dermal and other risks come from the
        /// H-phrases only. With Mixture_HPhrases null, the phrase levels count as -1, and dermal
        /// and other risks keep their previous values.
        /// </summary>
        public void CalculateHumanHealth(MixtureViewModel Mixture)
        {
            int? HumanRisk_CMR = null;
            int? HumanRisk_Endokrin = null;

            if (Mixture.Mixture_HPhrases != null)
            {
                HumanRisk_CMR = Mixture.Mixture_HPhrases.Select(t1 => t1.HPhrase).Max(h => h?.HumanRisk_CMR) ?? -1;
                HumanRisk_Endokrin = Mixture.Mixture_HPhrases.Select(t1 => t1.HPhrase).Max(h => h?.HumanRisk_Hormone) ?? -1;
                Mixture.Evaluation_HH_Dermal = Mixture.Mixture_HPhrases.Select(t1 => t1.HPhrase).Max(h => h?.HumanRisk_Dermal) ?? -1;
                Mixture.Evaluation_HH_OtherRisks = Mixture.Mixture_HPhrases.Select(t1 => t1.HPhrase).Max(h => h?.HumanRisk_Other) ?? -1;
            }

            List<Tuple<decimal, int>> CMRColors = Mixture.MixtureSubstances.
                Select(x => Tuple.Create(x.ConcentrationFixOrMax ?? 0, x.Substance.Evaluation_HH_CMR ?? -2)).ToList();
            List<Tuple<decimal, int>> EndokrinColors = Mixture.MixtureSubstances.
                Select(x => Tuple.Create(x.ConcentrationFixOrMax ?? 0, x.Substance.Evaluation_HH_Endokrin ?? -2)).ToList();

            Mixture.Evaluation_HH_CMR = CalculateSubcriteriaRedFirst(CMRColors);
            Mixture.Evaluation_HH_Endokrin = CalculateSubcriteriaRedFirst(EndokrinColors);

            Mixture.Evaluation_HH_CMR = Math.Max(Mixture.Evaluation_HH_CMR ?? -1, HumanRisk_CMR ?? -1);
            Mixture.Evaluation_HH_Endokrin = Math.Max(Mixture.Evaluation_HH_Endokrin ?? -1, HumanRisk_Endokrin ?? -1);

            // Red-first over the four sub-criteria. A null one counts as -1, so a missing
            // sub-criterion means the result is at best yellow.
            Mixture.Evaluation_HH = CalculateMixtureColorByRedFirst(new[] { Mixture.Evaluation_HH_CMR ?? -1,
                Mixture.Evaluation_HH_Endokrin ?? -1, Mixture.Evaluation_HH_Dermal ?? -1, Mixture.Evaluation_HH_OtherRisks ?? -1 });
        }

        /// <summary>
        /// Gathers exposure results per component and averages them per protected group and path. A
        /// component with a use case has that use case loaded, filled with the substance's exposure
        /// inputs and evaluated. A gas without a use case uses the gas factors instead, and any
        /// other component adds nothing. Components are awaited one after another.
        /// </summary>
        public async Task CalculateExposition(MixtureViewModel Mixture)
        {
            var listExpoResults = new List<ExpositionResultViewModel>();

            foreach (var item in Mixture.MixtureSubstances)
            {
                if (item.Substance.UseCaseId != null)
                {
                    // The use case is looked up by the text form of its id; a null result skips
                    // the component.
                    var uc = await _dataService.usecaseById(item.Substance.UseCaseId.Value.ToString());
                    if (uc != null)
                    {
                        // The loaded use case's exposure inputs are replaced by the substance's
                        // own values before Evaluate runs. Degradability is taken from the
                        // substance's PBT degradability field.
                        uc.Expo_VapourPressure = item.Substance.Expo_VapourPressure;
                        uc.Expo_WaterSolubility = item.Substance.Expo_WaterSolubility;
                        uc.Expo_Dustiness = item.Substance.Expo_Dustiness;
                        uc.Expo_Degradability = item.Substance.Env_PBT_Degradability;
                        uc.Expo_EnvironmentStabilityAir = item.Substance.Expo_EnvironmentStabilityAir;
                        uc.Expo_ConcentrationMixture = item.Substance.Expo_ConcentrationMixture;
                        uc.Expo_ConcentrationProduct = item.Substance.Expo_ConcentrationProduct;
                        uc.Expo_AmountConsumer = item.Substance.Expo_AmountConsumer;
                        uc.Expo_AmountEnvironmentFormulation = item.Substance.Expo_AmountEnvironmentFormulation;
                        uc.Expo_AmountEnvironmentProcessing = item.Substance.Expo_AmountEnvironmentProcessing;
                        uc.Expo_AmountEnvironmentProcessingConsumerProduct = item.Substance.Expo_AmountEnvironmentProcessingConsumerProduct;
                        uc.Expo_AmountEnvironmentUse = item.Substance.Expo_AmountEnvironmentUse;
                        uc.Expo_AmountEnvironmentUseEmissionReduction = item.Substance.Expo_AmountEnvironmentUseEmissionReduction;
                        uc.Expo_AmountWorkingPlace = item.Substance.Expo_AmountWorkingPlace;
                        uc.Expo_AmountWorkingPlaceFormulation = item.Substance.Expo_AmountWorkingPlaceFormulation;
                        uc.Expo_IsGas = item.Substance.IsGas;
                        uc.Expo_GasRelease = item.Substance.Expo_GasRelease;

                        // Evaluate fills uc.ExpositionResults, and these are collected for every
                        // component.
                        await _useCaseEvaluation.Evaluate(uc);

                        foreach (var expo in uc.ExpositionResults)
                            listExpoResults.Add(expo);
                    }
                }
                else if (item.Substance.IsGas)
                {
                    // Reached only for gases without a use case.
                    List<ExpositionResultViewModel> listGasExpoResults = await _subsEvaluation.CalculateFactorsForGas(item.Substance);

                    if (listGasExpoResults != null)
                    {
                        // Results with R equal to -2 are dropped first, so they can't set the
                        // highest cycle. Only the entries of the highest Zyklus are kept; for
                        // example, cycles 1, 2, 2 keep the two entries of cycle 2.
                        listGasExpoResults = listGasExpoResults.Where(g => g.R != -2).ToList();

                        // Höchsten Zyklus finden
                        var maxZyklus = listGasExpoResults.Max(g => g.Zyklus);

                        // Alle Objekte mit diesem Zyklus auswählen
                        var filtered = listGasExpoResults.Where(g => g.Zyklus == maxZyklus);

                        listExpoResults.AddRange(filtered);
                    }
                }
            }

            //calculate alle Expositionsarten
            decimal decAverage;
            // Group and path ids used here: group 1 feeds the worker fields (path 1 dermal, 2
            // inhalation), group 2 the consumer fields (1, 2 and 3 oral), and group 3 the
            // environment fields (11 water, 12 air, 13 soil). Each call also returns the averaged
            // percentage through decAverage.
            Mixture.Evaluation_Expo_Worker_Dermal = CalculateExpositionSingleItem(listExpoResults, 1, 1, out decAverage);
            Mixture.Percentage_Expo_Worker_Dermal = decAverage;
            Mixture.Evaluation_Expo_Worker_Inhalation = CalculateExpositionSingleItem(listExpoResults, 1, 2, out decAverage);
            Mixture.Percentage_Expo_Worker_Inhalation = decAverage;
            Mixture.Evaluation_Expo_Consumer_Dermal = CalculateExpositionSingleItem(listExpoResults, 2, 1, out decAverage);
            Mixture.Percentage_Expo_Consumer_Dermal = decAverage;
            Mixture.Evaluation_Expo_Consumer_Inhalation = CalculateExpositionSingleItem(listExpoResults, 2, 2, out decAverage);
            Mixture.Percentage_Expo_Consumer_Inhalation = decAverage;
            Mixture.Evaluation_Expo_Consumer_Oral = CalculateExpositionSingleItem(listExpoResults, 2, 3, out decAverage);
            Mixture.Percentage_Expo_Consumer_Oral = decAverage;
            Mixture.Evaluation_Expo_Environment_Water = CalculateExpositionSingleItem(listExpoResults, 3, 11, out decAverage);
            Mixture.Percentage_Expo_Environment_Water = decAverage;
            Mixture.Evaluation_Expo_Environment_Air = CalculateExpositionSingleItem(listExpoResults, 3, 12, out decAverage);
            Mixture.Percentage_Expo_Environment_Air = decAverage;
            Mixture.Evaluation_Expo_Environment_Soil = CalculateExpositionSingleItem(listExpoResults, 3, 13, out decAverage);
            Mixture.Percentage_Expo_Environment_Soil = decAverage;

            // Group colours merge the path colours through the substance helper, with a null path
            // colour counted as -1.
            Mixture.Evaluation_Expo_Worker = _subsEvaluation.CalculateResultingColor(new[] { Mixture.Evaluation_Expo_Worker_Dermal ?? -1,
                Mixture.Evaluation_Expo_Worker_Inhalation ?? -1 });
            Mixture.Evaluation_Expo_Consumer = _subsEvaluation.CalculateResultingColor(new[] { Mixture.Evaluation_Expo_Consumer_Dermal ?? -1,
                Mixture.Evaluation_Expo_Consumer_Inhalation ?? -1, Mixture.Evaluation_Expo_Consumer_Oral ?? -1 });
            Mixture.Evaluation_Expo_Environment = _subsEvaluation.CalculateResultingColor(new[] { Mixture.Evaluation_Expo_Environment_Water ?? -1,
                Mixture.Evaluation_Expo_Environment_Air ?? -1, Mixture.Evaluation_Expo_Environment_Soil ?? -1});
        }

        /// <summary>
        /// Averages the Percentage of the results for one group and path and turns the average into
        /// a colour. Example: 20, 40 and 0 average to 30. With no matching result the average is 0,
        /// and 0 is passed on. The average is also returned through decAverageValue.
        /// </summary>
        private int CalculateExpositionSingleItem(List<ExpositionResultViewModel> listExpoResults, int schutzgut, int pfad, out decimal decAverageValue)
        {
            decAverageValue = 0;

            // The Percentage > 0 filter keeps zero or negative entries from pulling the average
            // down.
            var filtered = listExpoResults.Where(x => x.SchutzgutId == schutzgut && x.PfadId == pfad && x.Percentage > 0);
            if (filtered.Any())
            {
                decAverageValue = filtered.Average(x => x.Percentage);
            }

            return _useCaseEvaluation.PercentageToResult(decAverageValue);
        }

        /// <summary>
        /// Each climate sub-criterion is rated only when the share of components rated for it
        /// passes the 25 percent check. The threshold calls have to come first, because they set
        /// the flags read below. The sub-criteria are then merged by average, with null counted as
        /// -2.
        /// </summary>
        public void CalculateClimate(MixtureViewModel Mixture)
        {
            Above25PercentThreshold(Mixture, "Greenhouse");
            Above25PercentThreshold(Mixture, "CO2");
            Above25PercentThreshold(Mixture, "OzoneDepletion");

            //Wenn Schwellenwert nicht überschritten, dann null.
            if (Mixture.Above25PercentThresholdCO2 == false)
                Mixture.Evaluation_Climate_CO2 = -1;
            else
            {
                // Water and every other component take part here with their own colour; a -2
                // colour drops out of the weight in the average.
                var CO2Colors = Mixture.MixtureSubstances.
                Select(x => Tuple.Create(x.ConcentrationFixOrMax ?? 0, x.Substance.Evaluation_Climate_CO2 ?? -2)).ToList();
                Mixture.Evaluation_Climate_CO2 = CalculateSubcriteriaAverage(CO2Colors);
            }

            if (Mixture.Above25PercentThresholdGreenhouse == false)
                Mixture.Evaluation_Climate_Greenhouse = -1;
            else
            {
                var GreenhouseColors = Mixture.MixtureSubstances.
                Select(x => Tuple.Create(x.ConcentrationFixOrMax ?? 0, x.Substance.Evaluation_Climate_Greenhouse ?? -2)).ToList();
                Mixture.Evaluation_Climate_Greenhouse = CalculateSubcriteriaAverage(GreenhouseColors);
            }

            if (Mixture.Above25PercentThresholdOzoneDepletion == false)
                Mixture.Evaluation_Climate_OzoneDepletion = -1;
            else
            {
                var OzoneDepletionColors = Mixture.MixtureSubstances.
                Select(x => Tuple.Create(x.ConcentrationFixOrMax ?? 0, x.Substance.Evaluation_Climate_OzoneDepletion ?? -2)).ToList();
                Mixture.Evaluation_Climate_OzoneDepletion = CalculateSubcriteriaAverage(OzoneDepletionColors);
            }

            Mixture.Evaluation_Climate = _subsEvaluation.CalculateResultingColorByAverage(new[]
            {
                Mixture.Evaluation_Climate_CO2 ?? -2, Mixture.Evaluation_Climate_Greenhouse ?? -2,
                Mixture.Evaluation_Climate_OzoneDepletion ?? -2
            });
        }

        /// <summary>
        /// Sets the flag for one criterion when components rated for it make up more than a quarter
        /// of the non-water part of the mixture. Water is recognised by its CAS number and measured
        /// with ConcentrationFixOrAverage, while rated components use ConcentrationFixOrMax. An
        /// item name outside the six handled leaves every flag unchanged.
        /// </summary>
        public void Above25PercentThreshold(MixtureViewModel mixture, string item)
        {
            decimal above25 = 0;
            decimal below25 = 0;
            decimal waterPercent = mixture.MixtureSubstances.Where(x => x.Substance.CAS == "7732-18-5")
                .Sum(x => (x.ConcentrationFixOrAverage ?? 0));

            // Water is removed before the rated share is summed, so a rated water entry never
            // counts toward it.
            var mixture2 = mixture.MixtureSubstances.Where(x => x.Substance.CAS != "7732-18-5").ToList();

            switch (item)
            {
                case "Energy":
                    // The two coalesces together exclude null, -2 and -1: null and -2 fail the
                    // first test, and -1 fails the second.
                    below25 = mixture2.Where(x => (x.Substance.Evaluation_Ress_Energy ?? -2) != -2 && (x.Substance.Evaluation_Ress_Energy ?? -1) != -1).Sum(x => (x.ConcentrationFixOrMax ?? 0));
                    break;

                case "Water":
                    below25 = mixture2.Where(x => (x.Substance.Evaluation_Ress_Water ?? -2) != -2 && (x.Substance.Evaluation_Ress_Water ?? -1) != -1).Sum(x => (x.ConcentrationFixOrMax ?? 0));
                    break;

                case "RawMaterial":
                    below25 = mixture2.Where(x => (x.Substance.Evaluation_Ress_RawMaterial ?? -2) != -2 && (x.Substance.Evaluation_Ress_RawMaterial ?? -1) != -1).Sum(x => (x.ConcentrationFixOrMax ?? 0));
                    break;

                case "Greenhouse":
                    below25 = mixture2.Where(x => (x.Substance.Evaluation_Climate_Greenhouse ?? -2) != -2 && (x.Substance.Evaluation_Climate_Greenhouse ?? -1) != -1).Sum(x => (x.ConcentrationFixOrMax ?? 0));
                    break;

                case "CO2":
                    below25 = mixture2.Where(x => (x.Substance.Evaluation_Climate_CO2 ?? -2) != -2 && (x.Substance.Evaluation_Climate_CO2 ?? -1) != -1).Sum(x => (x.ConcentrationFixOrMax ?? 0));
                    break;

                case "OzoneDepletion":
                    below25 = mixture2.Where(x => (x.Substance.Evaluation_Climate_OzoneDepletion ?? -2) != -2 && (x.Substance.Evaluation_Climate_OzoneDepletion ?? -1) != -1).Sum(x => (x.ConcentrationFixOrMax ?? 0));
                    break;
            }

            // Example: water 60 and rated components 15 give 15 / 40 = 0.375, so the flag is true;
            // without water, 15 / 100 = 0.15 and the flag is false. At 100 percent water or more
            // the ratio stays 0 and the flag is false.
            decimal waterHelp = 100 - waterPercent;
            if (waterHelp > 0)
                above25 = below25 / waterHelp;

            if (item == "Energy")
                mixture.Above25PercentThresholdEnergy = (above25 > 0.25M) ? true : false;

            if (item == "Water")
                mixture.Above25PercentThresholdWater = (above25 > 0.25M) ? true : false;

            if (item == "RawMaterial")
                mixture.Above25PercentThresholdRawMaterial = (above25 > 0.25M) ? true : false;

            if (item == "Greenhouse")
                mixture.Above25PercentThresholdGreenhouse = (above25 > 0.25M) ? true : false;

            if (item == "CO2")
                mixture.Above25PercentThresholdCO2 = (above25 > 0.25M) ? true : false;

            if (item == "OzoneDepletion")
                mixture.Above25PercentThresholdOzoneDepletion = (above25 > 0.25M) ? true : false;
        }

        /// <summary>
        /// Same scheme as the climate method, for energy, water and raw material. Unlike climate, a
        /// null sub-criterion is passed to the average as -1, not -2.
        /// </summary>
        public void CalculateResources(MixtureViewModel Mixture)
        {
            Above25PercentThreshold(Mixture, "Energy");
            Above25PercentThreshold(Mixture, "Water");
            Above25PercentThreshold(Mixture, "RawMaterial");

            //Wenn Schwellenwert nicht überschritten, dann null.
            if (Mixture.Above25PercentThresholdEnergy == false)
                Mixture.Evaluation_Ress_Energy = -1;
            else
            {
                var myResourceColors = Mixture.MixtureSubstances.
                Select(x => Tuple.Create(x.ConcentrationFixOrMax ?? 0, x.Substance.Evaluation_Ress_Energy ?? -2)).ToList();
                Mixture.Evaluation_Ress_Energy = CalculateSubcriteriaAverage(myResourceColors);
            }

            if (Mixture.Above25PercentThresholdWater == false)
                Mixture.Evaluation_Ress_Water = -1;
            else
            {
                var myResourceColors2 = Mixture.MixtureSubstances.
                Select(x => Tuple.Create(x.ConcentrationFixOrMax ?? 0, x.Substance.Evaluation_Ress_Water ?? -2)).ToList();
                Mixture.Evaluation_Ress_Water = CalculateSubcriteriaAverage(myResourceColors2);
            }

            if (Mixture.Above25PercentThresholdRawMaterial == false)
                Mixture.Evaluation_Ress_RawMaterial = -1;
            else
            {
                var myResourceColors3 = Mixture.MixtureSubstances.
                Select(x => Tuple.Create(x.ConcentrationFixOrMax ?? 0, x.Substance.Evaluation_Ress_RawMaterial ?? -2)).ToList();
                Mixture.Evaluation_Ress_RawMaterial = CalculateSubcriteriaAverage(myResourceColors3);
            }

            Mixture.Evaluation_Ress = _subsEvaluation.CalculateResultingColorByAverage(new[]
            {
                Mixture.Evaluation_Ress_Energy ?? -1, Mixture.Evaluation_Ress_Water ?? -1,
                Mixture.Evaluation_Ress_RawMaterial ?? -1
            });
        }

        /// <summary>
        /// Recycling and contamination are averaged over the components with no 25 percent check,
        /// and then merged by average with null counted as -2.
        /// </summary>
        public void CalculateCircularity(MixtureViewModel Mixture)
        {
            List<Tuple<decimal, int>> recyclingColors = Mixture.MixtureSubstances.
                Select(x => Tuple.Create(x.ConcentrationFixOrMax ?? 0, x.Substance.Evaluation_Circ_Recycling ?? -2)).ToList();

            List<Tuple<decimal, int>> clearingColors = Mixture.MixtureSubstances.
                Select(x => Tuple.Create(x.ConcentrationFixOrMax ?? 0, x.Substance.Evaluation_Circ_Contamination ?? -2)).ToList();

            Mixture.Evaluation_Circ_Recycling = CalculateSubcriteriaAverage(recyclingColors);
            Mixture.Evaluation_Circ_Contamination = CalculateSubcriteriaAverage(clearingColors);
            Mixture.Evaluation_Circ = _subsEvaluation.CalculateResultingColorByAverage(new[] {
                Mixture.Evaluation_Circ_Recycling ?? -2, Mixture.Evaluation_Circ_Contamination ?? -2
            });
        }

        /// <summary>
        /// Copies the supplier's three responsibility colours onto the mixture and merges them by
        /// average, with null as -1. Without a SupplierId the empty GUID is looked up. If reading
        /// throws, the method returns a message that no supplier has been chosen and leaves
        /// Evaluation_SupplyChain as it was. On success it returns an empty string.
        /// </summary>
        public async Task<string> EvaluationSupplyChain(MixtureViewModel Mixture)
        {
            string strSupId = Mixture.SupplierId.HasValue ? Mixture.SupplierId.Value.ToString() : Guid.Empty.ToString();
            SupplierViewModel supplierVM;

            try
            {
                var supplier = await _dataService.supplierRead(strSupId);
                supplierVM = supplier;

                // A null supplier keeps the old sub-values, and these are still merged below.
                if (supplierVM != null)
                {
                    Mixture.Evaluation_SupplyChain_Worker = supplierVM.ResponsibilityWorker;
                    Mixture.Evaluation_SupplyChain_Environment = supplierVM.ResponsibilityEnvironment;
                    Mixture.Evaluation_SupplyChain_Social = supplierVM.ResponsibilitySocial;
                }
            }
            catch (Exception)
            {
                // Any exception from the read ends the method here, before the merge.
                return "Für diesen Stoff wurde noch kein Lieferant ausgewählt!";
            }

            int[] responsibilityColors = { Mixture.Evaluation_SupplyChain_Worker ?? -1,
            Mixture.Evaluation_SupplyChain_Environment ?? -1, Mixture.Evaluation_SupplyChain_Social ?? -1 };
            Mixture.Evaluation_SupplyChain = _subsEvaluation.CalculateResultingColorByAverage(responsibilityColors);

            return string.Empty;
        }

        /// <summary>
        /// Runs every criterion for one mixture in a fixed order. Only the physico-chemical step
        /// saves anything, and it saves before the later steps have run. The supply-chain message
        /// is not passed back to the caller.
        /// </summary>
        public async Task RunAllCalculations(MixtureViewModel Mixture)
        {
            CalculatePriorityLists(Mixture);
            await SaveCriteriumPC(Mixture);
            CalculateHumanHealth(Mixture);
            CalculateEnvironmentalHealth(Mixture);
            await CalculateExposition(Mixture);
            CalculateClimate(Mixture);
            CalculateResources(Mixture);
            CalculateCircularity(Mixture);
            await EvaluationSupplyChain(Mixture);
        }

        /// <summary>
        /// A missing rank (0) counts as rank 4 in the summed rankings. Example: dermal rank 2 and
        /// inhalation unranked give 2 + 4 = 6.
        /// </summary>
        private int GetRankingOrDefault(int ranking) => ranking == 0 ? 4 : ranking;

        /// <summary>
        /// Writes Ranking_* fields across the given mixtures. The first blocks rank densely: only
        /// mixtures with a positive value take part, sorted ascending by value, and equal values
        /// share a rank, so PC values 1, 1, 3, 5 give ranks 1, 1, 2, 3. Mixtures left out keep
        /// whatever ranking they had. Sub-criterion rankings have to be set before the summed group
        /// rankings at the end read them.
        /// </summary>
        public void CalculateRanking(List<MixtureViewModel> Mixtures)
        {
            //Rangfolge bilden mit gleichen Plätzen, wenn gleiche Werte
            int Counter = 0;
            // Starting from null means the first mixture always opens rank 1.
            int? PreviousValue = null;

            //PC
            foreach (var item in Mixtures
                .Where(x => x.Evaluation_PC > 0)
                .OrderBy(x => x.Evaluation_PC))
            {
                if (item.Evaluation_PC != PreviousValue)
                {
                    // Neuer Rang, wenn sich der Wert ändert
                    Counter++;
                }

                item.Ranking_PC = Counter;
                PreviousValue = item.Evaluation_PC;
            }

            //Humantox Dermal
            Counter = 0;
            PreviousValue = null;
            foreach (var item in Mixtures
                .Where(x => x.Evaluation_HH_Dermal > 0)
                .OrderBy(x => x.Evaluation_HH_Dermal))
            {
                if (item.Evaluation_HH_Dermal != PreviousValue)
                {
                    // Neuer Rang, wenn sich der Wert ändert
                    Counter++;
                }

                item.Ranking_HH_Dermal = Counter;
                PreviousValue = item.Evaluation_HH_Dermal;
            }

            //Humantox Other
            Counter = 0;
            PreviousValue = null;
            foreach (var item in Mixtures
                .Where(x => x.Evaluation_HH_OtherRisks > 0)
                .OrderBy(x => x.Evaluation_HH_OtherRisks))
            {
                if (item.Evaluation_HH_OtherRisks != PreviousValue)
                {
                    // Neuer Rang, wenn sich der Wert ändert
                    Counter++;
                }

                item.Ranking_HH_OtherRisks = Counter;
                PreviousValue = item.Evaluation_HH_OtherRisks;
            }

            //Env Tox Aquat
            Counter = 0;
            PreviousValue = null;
            foreach (var item in Mixtures
                .Where(x => x.Evaluation_Env_AquaTox > 0)
                .OrderBy(x => x.Evaluation_Env_AquaTox))
            {
                if (item.Evaluation_Env_AquaTox != PreviousValue)
                {
                    // Neuer Rang, wenn sich der Wert ändert
                    Counter++;
                }

                item.Ranking_Env_Aquatox = Counter;
                PreviousValue = item.Evaluation_Env_AquaTox;
            }

            // Same dense ranking as the loops above, done by a helper for the three supply-chain
            // values; null counts as 0 and is therefore left out.
            UpdateRankings(Mixtures, mixture => mixture.Evaluation_SupplyChain_Environment ?? 0, (mixture, ranking) => mixture.Ranking_SupplyChain_Environment = ranking);
            UpdateRankings(Mixtures, mixture => mixture.Evaluation_SupplyChain_Worker ?? 0, (mixture, ranking) => mixture.Ranking_SupplyChain_Worker = ranking);
            UpdateRankings(Mixtures, mixture => mixture.Evaluation_SupplyChain_Social ?? 0, (mixture, ranking) => mixture.Ranking_SupplyChain_Social = ranking);

            //Prioritätsregistereinträge
            var westlicherRangUnion = (Mixtures.Where(x => x.Evaluation_PriorityLists > 0).ToList());

            // For these criteria a mixture is ranked by the concentrations its components carry in
            // each colour, read from a substance property of the same name. Only mixtures whose
            // own value is positive take part.
            RangvergabeEinzelgemische(westlicherRangUnion, "Evaluation_PriorityLists");

            //Humantox
            westlicherRangUnion = (Mixtures.Where(x => x.Evaluation_HH > 0).ToList());

            RangvergabeEinzelgemische(westlicherRangUnion, "Evaluation_HH");

            //Humantox CMR
            westlicherRangUnion = (Mixtures.Where(x => x.Evaluation_HH_CMR > 0).ToList());

            RangvergabeEinzelgemische(westlicherRangUnion, "Evaluation_HH_CMR");

            //Humantox ED
            westlicherRangUnion = (Mixtures.Where(x => x.Evaluation_HH_Endokrin > 0).ToList());

            RangvergabeEinzelgemische(westlicherRangUnion, "Evaluation_HH_Endokrin");

            //Env
            westlicherRangUnion = (Mixtures.Where(x => x.Evaluation_Env > 0).ToList());

            RangvergabeEinzelgemische(westlicherRangUnion, "Evaluation_Env");

            //EnvTox
            westlicherRangUnion = (Mixtures.Where(x => x.Evaluation_Env_PBT_Fern > 0).ToList());

            RangvergabeEinzelgemische(westlicherRangUnion, "Evaluation_Env_PBT_Fern");

            //EnvPMT
            westlicherRangUnion = (Mixtures.Where(x => x.Evaluation_Env_PMT > 0).ToList());

            RangvergabeEinzelgemische(westlicherRangUnion, "Evaluation_Env_PMT");

            //EnvED
            westlicherRangUnion = (Mixtures.Where(x => x.Evaluation_Env_Endokrin > 0).ToList());

            RangvergabeEinzelgemische(westlicherRangUnion, "Evaluation_Env_Endokrin");

            // Climate, resource and circularity sub-criteria are ranked by their category values
            // among mixtures with a positive evaluation.
            RangvergabeUnterkriterienMitKategoriewerten(Mixtures);

            // Exposure paths are ranked over all mixtures by averaged percentage. A mixture at 0
            // percent gets rank 0 there, which GetRankingOrDefault later counts as 4.
            RangvergabeUnterkriterienExposition(Mixtures);

            // Group rankings for environmental and human toxicity come from weighted colour sums,
            // and these calls also sort the Mixtures list itself in place.
            AssignRankingByRedFirst(Mixtures, "Ranking_EnvironmentalTox", new[] { "Evaluation_Env_AquaTox", "Evaluation_Env_Endokrin", "Evaluation_Env_PBT_Fern", "Evaluation_Env_PMT" });
            AssignRankingByRedFirst(Mixtures, "Ranking_Humantox", new[] { "Evaluation_HH_CMR", "Evaluation_HH_Dermal", "Evaluation_HH_Endokrin", "Evaluation_HH_OtherRisks" });

            // A mixture takes part if any path colour is not -1, and a null colour passes this
            // test. The summed sub-ranks are ranked densely; for example, sums 3, 5, 5, 8 give 1,
            // 2, 2, 3.
            AssignRankingBySum(Mixtures.Where(x => x.Evaluation_Expo_Worker_Dermal != -1 || x.Evaluation_Expo_Worker_Inhalation != -1).ToList(),
            item => GetRankingOrDefault(item.Ranking_Expo_Worker_Dermal) + GetRankingOrDefault(item.Ranking_Expo_Worker_Inhalation),
            (item, ranking) => item.Ranking_Expo_Worker = ranking
            );
            AssignRankingBySum(Mixtures.Where(x => x.Evaluation_Expo_Consumer_Dermal != -1 || x.Evaluation_Expo_Consumer_Inhalation != -1 || x.Evaluation_Expo_Consumer_Oral != -1).ToList(),
            item => GetRankingOrDefault(item.Ranking_Expo_Consumer_Dermal) + GetRankingOrDefault(item.Ranking_Expo_Consumer_Inhalation) + GetRankingOrDefault(item.Ranking_Expo_Consumer_Oral),
            (item, ranking) => item.Ranking_Expo_Consumer = ranking
            );
            AssignRankingBySum(Mixtures.Where(x => x.Evaluation_Expo_Environment_Water != -1 || x.Evaluation_Expo_Environment_Air != -1 || x.Evaluation_Expo_Environment_Soil != -1).ToList(),
            item => GetRankingOrDefault(item.Ranking_Expo_Environment_Water) + GetRankingOrDefault(item.Ranking_Expo_Environment_Air) + GetRankingOrDefault(item.Ranking_Expo_Environment_Soil),
            (item, ranking) => item.Ranking_Expo_Environment = ranking
            );
            AssignRankingBySum(Mixtures.Where(x => x.Evaluation_Climate_CO2 != -1 || x.Evaluation_Climate_Greenhouse != -1 || x.Evaluation_Climate_OzoneDepletion != -1).ToList(),
            item => GetRankingOrDefault(item.Ranking_Climate_CO2) + GetRankingOrDefault(item.Ranking_Climate_Greenhouse) + GetRankingOrDefault(item.Ranking_Climate_OzoneDepletion),
            (item, ranking) => item.Ranking_Climate = ranking
            );
            // Resources and circularity also require a sub-value other than -2, so mixtures whose
            // sub-values are all -1 or all -2 are left out.
            AssignRankingBySum(Mixtures.Where(x => (x.Evaluation_Ress_Energy != -1 || x.Evaluation_Ress_RawMaterial != -1 || x.Evaluation_Ress_Water != -1) && (x.Evaluation_Ress_Energy != -2 || x.Evaluation_Ress_RawMaterial != -2 || x.Evaluation_Ress_Water != -2)).ToList(),
            item => GetRankingOrDefault(item.Ranking_Resources_Energy) + GetRankingOrDefault(item.Ranking_Resources_RawMaterial) + GetRankingOrDefault(item.Ranking_Resources_Water),
            (item, ranking) => item.Ranking_Resources = ranking
            );

            List<MixtureViewModel> filteredList = Mixtures.Where(x => (x.Evaluation_Circ_Contamination != -2 || x.Evaluation_Circ_Recycling != -2) && (x.Evaluation_Circ_Contamination != -1 || x.Evaluation_Circ_Recycling != -1)).ToList();
            AssignRankingBySum(filteredList,
            item => GetRankingOrDefault(item.Ranking_Circ_Contamination) + GetRankingOrDefault(item.Ranking_Circ_Recycling),
            (item, ranking) => item.Ranking_Circ = ranking
            );

            // Supply chain is ranked over every mixture, with no filter.
            AssignRankingBySum(Mixtures,
            item => GetRankingOrDefault(item.Ranking_SupplyChain_Social) + GetRankingOrDefault(item.Ranking_SupplyChain_Environment) + GetRankingOrDefault(item.Ranking_SupplyChain_Worker),
            (item, ranking) => item.Ranking_SupplyChain = ranking
            );
        }

        /// <summary>
        /// Ranks mixtures by how much concentration their components carry in each colour of the
        /// named substance property. Ranks are positions, not shared: equal totals get consecutive
        /// ranks in list order, because OrderBy is stable.
        /// </summary>
        public void RangvergabeEinzelgemische(List<MixtureViewModel> Mixtures, string SubstanceFieldName)
        {
            var RangingMixture = new List<RankingMixture>();
            var rankingMix = new RankingMixture();

            foreach (var mix in Mixtures)
            {
                // A new record is made for each mixture. MixId comes from the components, so a
                // mixture without components keeps a null MixId. It then matches no mixture below
                // but still uses up a rank number.
                rankingMix = new RankingMixture();
                foreach (var item in mix.MixtureSubstances)
                {
                    rankingMix.MixId = item.MixtureId.ToString();
                    var substance = item.Substance;
                    // The property is read from the substance by name. A missing property adds
                    // nothing, and a present value is unboxed as an int.
                    PropertyInfo prop = substance.GetType().GetProperty(SubstanceFieldName);

                    if (prop != null)
                    {
                        var value = prop.GetValue(substance);
                        if (value != null)
                        {
                            if ((int)value == 5)
                            {
                                // A null or zero Concentration falls back to ConcentrationMax, and
                                // a null maximum adds 0.
                                rankingMix.concRed += item.Concentration > 0 ? item.Concentration ?? 0 : item.ConcentrationMax ?? 0;
                            }
                            if ((int)value == 4)
                            {
                                rankingMix.concPink += item.Concentration > 0 ? item.Concentration ?? 0 : item.ConcentrationMax ?? 0;
                            }
                            if ((int)value == 3)
                            {
                                rankingMix.concYellow += item.Concentration > 0 ? item.Concentration ?? 0 : item.ConcentrationMax ?? 0;
                            }
                            if ((int)value == 1)
                            {
                                rankingMix.concGreen += item.Concentration > 0 ? item.Concentration ?? 0 : item.ConcentrationMax ?? 0;
                            }
                            if ((int)value == -1)
                            {
                                rankingMix.concUnknown += item.Concentration > 0 ? item.Concentration ?? 0 : item.ConcentrationMax ?? 0;
                            }
                        }
                    }
                }

                RangingMixture.Add(rankingMix);
            }

            // The totals start at 0, so a colour with no components counts as best. Pink at
            // or below 25 is folded into yellow; above 25 it is its own tier. Green is sorted
            // descending, so more green ranks better.
            RangingMixture = RangingMixture.OrderBy(x => x.concRed).ThenBy(x => x.concPinkOver25).
                ThenBy(x => x.concUnknown).ThenBy(x => x.concYellowIncludingPink).ThenByDescending(x => x.concGreen).ToList();

            // Example: mixture A with red 0 and pink 30, and mixture B with red 0, pink 20 and
            // yellow 10, give A a pink-over-25 total of 30 and B a total of 0, so B gets rank 1
            // and A rank 2.
            int ranking = 1;
            foreach (var resultItem in RangingMixture)
            {
                // Matches the record back to its mixture by comparing the mixture Id as text.
                var Mix = Mixtures.Where(x => x.Id.ToString() == resultItem.MixId).FirstOrDefault();

                if (Mix != null)
                {
                    // Only these names write a ranking; any other name computes the order but sets
                    // nothing.
                    if (SubstanceFieldName == "Evaluation_PriorityLists")
                    {
                        Mix.Ranking_PriorityLists = ranking;
                    }
                    if (SubstanceFieldName == "Evaluation_HH_CMR")
                    {
                        Mix.Ranking_HH_CMR = ranking;
                    }
                    if (SubstanceFieldName == "Evaluation_HH_Endokrin")
                    {
                        Mix.Ranking_HH_Endokrin = ranking;
                    }
                    if (SubstanceFieldName == "Evaluation_HH_Dermal")
                    {
                        Mix.Ranking_HH_Dermal = ranking;
                    }
                    if (SubstanceFieldName == "Evaluation_HH_OtherRisks")
                    {
                        Mix.Ranking_HH_OtherRisks = ranking;
                    }
                    if (SubstanceFieldName == "Evaluation_Env_AquaTox")
                    {
                        Mix.Ranking_Env_Aquatox = ranking;
                    }
                    if (SubstanceFieldName == "Evaluation_Env_PBT_Fern")  //Fern
                    {
                        Mix.Ranking_Env_PBT_Fern = ranking;
                    }
                    if (SubstanceFieldName == "Evaluation_Env_PMT")
                    {
                        Mix.Ranking_Env_PMT = ranking;
                    }
                    if (SubstanceFieldName == "Evaluation_Env_Endokrin")
                    {
                        Mix.Ranking_Env_Endokrin = ranking;
                    }
                }

                ranking++;
            }
        }

        /// <summary>
        /// Each sub-criterion ranks only mixtures with a positive evaluation, sorted by the
        /// matching CategoryValue field. The result is written to the named Ranking property by
        /// reflection.
        /// </summary>
        public void RangvergabeUnterkriterienMitKategoriewerten(List<MixtureViewModel> Mixtures)
        {
            var westlicherRangUnion = Mixtures.Where(x => x.Evaluation_Climate_Greenhouse > 0).ToList();
            RankByProperty(westlicherRangUnion, x => x.CategoryValue_ClimateGreenhouse, "Ranking_Climate_Greenhouse");

            westlicherRangUnion = Mixtures.Where(x => x.Evaluation_Climate_CO2 > 0).ToList();
            RankByProperty(westlicherRangUnion, x => x.CategoryValue_ClimateCO2, "Ranking_Climate_CO2");

            westlicherRangUnion = Mixtures.Where(x => x.Evaluation_Climate_OzoneDepletion > 0).ToList();
            RankByProperty(westlicherRangUnion, x => x.CategoryValue_ClimateOzoneDepletion, "Ranking_Climate_OzoneDepletion");

            westlicherRangUnion = Mixtures.Where(x => x.Evaluation_Ress_Energy > 0).ToList();
            RankByProperty(westlicherRangUnion, x => x.CategoryValue_Resources_Energy, "Ranking_Resources_Energy");

            westlicherRangUnion = Mixtures.Where(x => x.Evaluation_Ress_Water > 0).ToList();
            RankByProperty(westlicherRangUnion, x => x.CategoryValue_Resources_Water, "Ranking_Resources_Water");

            westlicherRangUnion = Mixtures.Where(x => x.Evaluation_Ress_RawMaterial > 0).ToList();
            RankByProperty(westlicherRangUnion, x => x.CategoryValue_Resources_RawMaterial, "Ranking_Resources_RawMaterial");

            westlicherRangUnion = Mixtures.Where(x => x.Evaluation_Circ_Recycling > 0).ToList();
            RankByProperty(westlicherRangUnion, x => x.CategoryValue_Circ_Recycling, "Ranking_Circ_Recycling");

            westlicherRangUnion = Mixtures.Where(x => x.Evaluation_Circ_Contamination > 0).ToList();
            RankByProperty(westlicherRangUnion, x => x.CategoryValue_Circ_Contamination, "Ranking_Circ_Contamination");
        }

        /// <summary>
        /// Every mixture takes part in each of the eight path rankings, sorted by averaged
        /// percentage.
        /// </summary>
        public void RangvergabeUnterkriterienExposition(List<MixtureViewModel> Mixtures)
        {
            AssignRanking(Mixtures, item => item.Percentage_Expo_Worker_Dermal, (item, ranking) => item.Ranking_Expo_Worker_Dermal = ranking);

            AssignRanking(Mixtures, item => item.Percentage_Expo_Worker_Inhalation, (item, ranking) => item.Ranking_Expo_Worker_Inhalation = ranking);

            AssignRanking(Mixtures, item => item.Percentage_Expo_Consumer_Dermal, (item, ranking) => item.Ranking_Expo_Consumer_Dermal = ranking);

            AssignRanking(Mixtures, item => item.Percentage_Expo_Consumer_Inhalation, (item, ranking) => item.Ranking_Expo_Consumer_Inhalation = ranking);

            AssignRanking(Mixtures, item => item.Percentage_Expo_Consumer_Oral, (item, ranking) => item.Ranking_Expo_Consumer_Oral = ranking);

            AssignRanking(Mixtures, item => item.Percentage_Expo_Environment_Air, (item, ranking) => item.Ranking_Expo_Environment_Air = ranking);

            AssignRanking(Mixtures, item => item.Percentage_Expo_Environment_Water, (item, ranking) => item.Ranking_Expo_Environment_Water = ranking);

            AssignRanking(Mixtures, item => item.Percentage_Expo_Environment_Soil, (item, ranking) => item.Ranking_Expo_Environment_Soil = ranking);
        }

        /// <summary>
        /// Dense ascending ranking written through reflection. Tracking starts at value 0, so items
        /// whose value is 0 get rank 0 until the first non-zero value; for example, 0, 2, 2, 7 give
        /// 0, 1, 1, 2.
        /// </summary>
        public static void RankByProperty<T>(List<T> items, Func<T, decimal> propertySelector, string TargetPropertyName)
        {
            int rank = 0;
            decimal previousValue = 0;

            foreach (var item in items.OrderBy(propertySelector))
            {
                decimal currentValue = propertySelector(item);

                if (currentValue != previousValue)
                {
                    rank++;
                    previousValue = currentValue;
                }

                // The property is looked up for each item. TargetPropertyName must name a public
                // property of T that accepts an int; otherwise GetProperty returns null and this
                // line throws.
                typeof(T)
                    .GetProperty(TargetPropertyName)
                    .SetValue(item, rank);
            }
        }

        /// <summary>
        /// Same dense scheme, but with a setter delegate instead of reflection. Example:
        /// percentages 0, 10, 10, 30 give 0, 1, 1, 2.
        /// </summary>
        public void AssignRanking<T>(List<T> items, Func<T, decimal> getPercentage, Action<T, int> setRanking)
        {
            int currentRank = 0;
            decimal previousPercentage = 0;

            foreach (var item in items.OrderBy(getPercentage))
            {
                decimal currentPercentage = getPercentage(item);
                if (currentPercentage != previousPercentage)
                {
                    currentRank++;
                    previousPercentage = currentPercentage;
                }
                setRanking(item, currentRank);
            }
        }

        /// <summary>
        /// Dense ranking of integer sums, again starting from 0. Every sum built in
        /// CalculateRanking has terms of at least 1, so the first item there gets rank 1.
        /// </summary>
        public void AssignRankingBySum<T>(List<T> items, Func<T, int> getSum, Action<T, int> setRanking)
        {
            int currentRank = 0;
            int previousValue = 0;

            foreach (var item in items.OrderBy(getSum))
            {
                int currentValue = getSum(item);

                // Prüfen, ob sich die Summe geändert hat → dann neuer Rang
                if (currentValue != previousValue)
                {
                    currentRank++;
                    previousValue = currentValue;
                }

                setRanking(item, currentRank);
            }
        }
        /// <summary>
        /// Dense ranking of positive values only. previousValue starts as null, so the first ranked
        /// item always gets 1. The selector is called several times per item, so it has to return
        /// the same value each time.
        /// </summary>
        public void UpdateRankings<T>(List<T> mixtures, Func<T, int> propertySelector, Action<T, int> rankingSetter)
        {
            int previousRanking = 0;
            int? previousValue = null;

            foreach (var item in mixtures
                .Where(x => propertySelector(x) > 0)
                .OrderBy(x => propertySelector(x)))
            {
                if (propertySelector(item) != previousValue)
                {
                    previousRanking++;
                }

                rankingSetter(item, previousRanking);
                previousValue = propertySelector(item);
            }
        }
        /// <summary>
        /// Weights each colour so that worse colours dominate: red 5000, pink and white 400, yellow
        /// 30, -2 as 0, and other codes as themselves (green 1). The sum is stored briefly in the
        /// ranking property, the list is sorted by it, and then each mixture gets its position 1..n
        /// with no shared ranks. One red outweighs four pinks: 5000 against 1600.
        /// </summary>
        public void AssignRankingByRedFirst(List<MixtureViewModel> list, string rankingPropName, params string[] propertyNames)
        {
            foreach (var item in list)
            {
                int sum = 0;

                foreach (var name in propertyNames)
                {
                    var prop = item.GetType().GetProperty(name);
                    if (prop != null)
                    {
                        // A null value counts as 0 and so adds nothing.
                        int value = (int)(prop.GetValue(item) ?? 0);
                        value = value == 5 ? 5000 : value;
                        value = value == 4 ? 400 : value;
                        value = value == -1 ? 400 : value;
                        value = value == 3 ? 30 : value;
                        value = value == -2 ? 0 : value;

                        sum += value;
                    }
                }

                var rankingProp = item.GetType().GetProperty(rankingPropName);
                if (rankingProp != null)
                {
                    rankingProp.SetValue(item, sum);
                }
            }

            // sortieren nach Ranking (aufsteigend)
            list.Sort((x, y) =>
            {
                // List.Sort is not stable, so mixtures with equal sums may end up in either order,
                // and the caller's list stays in this new order.
                int xVal = (int)(x.GetType().GetProperty(rankingPropName).GetValue(x) ?? 0);
                int yVal = (int)(y.GetType().GetProperty(rankingPropName).GetValue(y) ?? 0);
                return xVal.CompareTo(yVal);
            });

            // Rangfolge neu setzen (beginnend bei 1)
            for (int i = 0; i < list.Count; i++)
            {
                // The positions overwrite the sums stored above.
                var rankingProp = list[i].GetType().GetProperty(rankingPropName);
                if (rankingProp != null)
                {
                    rankingProp.SetValue(list[i], i + 1);
                }
            }
        }

        /// <summary>
        /// Picks a report colour and text module for one target from the profile table in
        /// Data/SustainabilitySummary.json, read relative to the working directory on every call.
        /// The mixture's values for the target are turned into text and matched against each
        /// profile. The matching profile with the lowest Order_ wins, and no match returns -2 with
        /// an empty text.
        /// </summary>
        public (int wert, string bewertungText) EvaluationManagerReport(MixtureViewModel Mixture, string Target)
        {
            bool? IsPersistent = null;
            string strModule = "";
            var resultingColor = -2;
            string strEvaluationHhOrEnv = "";

            List<MixtureProfile> SummaryProfiles = null;

            string path = ("Data/SustainabilitySummary.json");
            // ReadAllText throws if the file is missing and otherwise returns a string, so the
            // null check below always passes.
            var resultFileRead = System.IO.File.ReadAllText(path);

            if (resultFileRead is not null)
            {
                // System.Text.Json matches property names case-sensitively by default, so the JSON
                // keys have to match the MixtureProfile names exactly.
                SummaryProfiles = JsonSerializer.Deserialize<List<MixtureProfile>>(resultFileRead);
            }
            // For a target other than the three handled below, these defaults stay: danger 1,
            // exposure "1" and an empty health text.
            int[] resultColors = { 1 };

            string strEvaluationExpo = "1";

            if (Target == "MixConsumer")
            {
                // A missing overall colour becomes "99" and a missing exposure "5", so such a
                // mixture only matches profiles that list those values or leave the field open.
                strEvaluationHhOrEnv = (Mixture.Evaluation_HH ?? 99).ToString();
                resultColors = new[] { Mixture.Evaluation_HH_CMR ?? 0, Mixture.Evaluation_HH_Endokrin ?? 0,
                               Mixture.Evaluation_Env_PBT ?? 0, Mixture.Evaluation_Env_PMT ?? 0};
                strEvaluationExpo = (Mixture.Evaluation_Expo_Consumer ?? 5).ToString();

                // As in the evaluation methods, a null phrase list or HPhrase counts as -1.
                int envHH = (int)(Mixture.Mixture_HPhrases?.Select(t1 => t1.HPhrase).Max(h => h?.EnvRisk_PBTAndLongRangeTransport) ?? -1);
                int envED = (int)(Mixture.Mixture_HPhrases?.Select(t1 => t1.HPhrase).Max(h => h?.EnvRisk_PMT) ?? -1);

                List<Tuple<decimal, int>> PBTColors = Mixture.MixtureSubstances.
                Select(x => Tuple.Create(x.ConcentrationFixOrMax ?? 0, x.Substance.Evaluation_Env_PBT ?? -2)).ToList();
                List<Tuple<decimal, int>> PMTColors = Mixture.MixtureSubstances.
                Select(x => Tuple.Create(x.ConcentrationFixOrMax ?? 0, x.Substance.Evaluation_Env_PMT ?? -2)).ToList();

                // The mixture counts as persistent when a phrase rates PBT or PMT above 3, or when
                // the weighted component average for either is pink or red. Only the consumer
                // target sets this. For the other targets it stays null, its text is empty, and
                // only profiles with an empty, null or "null" persistence match.
                IsPersistent = ((envHH > 3) || (envED > 3) || (CalculateSubcriteriaAverage(PBTColors) > 3) || (CalculateSubcriteriaAverage(PMTColors) > 3));
            }
            if (Target == "MixWorker")
            {
                strEvaluationHhOrEnv = (Mixture.Evaluation_HH ?? 99).ToString();

                resultColors = new[] { Mixture.Evaluation_HH_CMR ?? 0, Mixture.Evaluation_HH_Endokrin ?? 0,
                Mixture.Evaluation_Env_PBT ?? 0, Mixture.Evaluation_Env_PMT ?? 0};

                strEvaluationExpo = (Mixture.Evaluation_Expo_Worker ?? 5).ToString();
            }
            if (Target == "MixEnvironment")
            {
                strEvaluationHhOrEnv = (Mixture.Evaluation_Env ?? 99).ToString();

                resultColors = new[] { Mixture.Evaluation_Env_PBT ?? 0, Mixture.Evaluation_Env_Endokrin ?? 0,
                               Mixture.Evaluation_Env_PMT ?? 0};

                strEvaluationExpo = (Mixture.Evaluation_Expo_Environment ?? 5).ToString();
            }

            // Highest hazard colour among the target's sub-criteria, with null counted as 0.
            int MaxColorDanger = resultColors.Max();

            // All colour lists are matched after splitting on commas. The JSON must contain values
            // like "True" or "False" to match IsPersistent's text.
            var listResultModules = SummaryProfiles.Where(s => s.Target == Target &&
            (((s.Persistence != null && s.Persistence == IsPersistent.ToString()) || (s.Persistence == null || s.Persistence == "null")) && (s.ColorDanger != null && s.ColorDanger.Split(',').Contains(MaxColorDanger.ToString()) || s.ColorDanger == null || s.ColorDanger == "null") &&

            ((s.ColorHumanOrEnvHealth != null && s.ColorHumanOrEnvHealth.Split(',').Contains(strEvaluationHhOrEnv) || s.ColorHumanOrEnvHealth == null || s.ColorHumanOrEnvHealth == "null")) &&

            ((s.ColorExposition != null && s.ColorExposition.Split(',').Contains(strEvaluationExpo) || s.ColorExposition == null || s.ColorExposition == "null")))).OrderBy(s => s.Order_).ToList();

            // The list is sorted by Order_, so the first match is the one with the lowest order.
            if (listResultModules.Count > 0)
            {
                resultingColor = listResultModules[0].ResultingColor;
                strModule = listResultModules[0].TextModule ?? "";
            }

            return (resultingColor, strModule);
        }

        /// <summary>
        /// Report colour and text key for workers. The exposure colour counts null or -1 as 5 and
        /// -2 as 1. If any of CMR, human endocrine, PBT_Fern or PMT is pink or red, the result is
        /// red with a concern text chosen by exposure. Otherwise Evaluation_HH decides: yellow
        /// gives green only at exposure 1 and yellow otherwise, pink or red passes the exposure
        /// colour through, and anything else, including null, gives green.
        /// </summary>
        public (int, string) EvaluationManagerReportWorker(MixtureViewModel Mixture)
        {
            string strModule = string.Empty;
            int ExpositionColor = (Mixture.Evaluation_Expo_Worker ?? 5);
            ExpositionColor = (ExpositionColor == -1) ? 5 : ExpositionColor;
            ExpositionColor = (ExpositionColor == -2) ? 1 : ExpositionColor;
            var resultingColor = -2;

            int[] resultColors = { Mixture.Evaluation_HH_CMR ?? 0,
                        Mixture.Evaluation_HH_Endokrin ?? 0, Mixture.Evaluation_Env_PBT_Fern ?? 0,
                               Mixture.Evaluation_Env_PMT ?? 0};
            int MaxColorDanger = resultColors.Max();

            // A pink or red value in any of the listed sub-criteria overrides the human-health
            // colour entirely.
            if (MaxColorDanger >= 4)
            {
                resultingColor = 5;
                // Exposure 0 or above 3 gives the _5 text, 3 gives _3, and 1, 2 or any other value
                // gives _1.
                switch (ExpositionColor)
                {
                    case 0:
                    case > 3:
                        strModule = "Mixture_ProfileText_ConcernHH_5";
                        break;
                    case 3:
                        strModule = "Mixture_ProfileText_ConcernHH_3";
                        break;
                    default:
                        strModule = "Mixture_ProfileText_ConcernHH_1";
                        break;
                }
            }

            if (resultingColor != 5)
            {
                if (Mixture.Evaluation_HH is not null)
                {
                    switch (Mixture.Evaluation_HH)
                    {
                        case 3:
                            if (ExpositionColor == 1)
                            {
                                resultingColor = 1;
                                strModule = "Mixture_ProfileText_HH_Tox3_Expo1";
                            }
                            else
                            {
                                resultingColor = 3;
                                strModule = "Mixture_ProfileText_HH_Tox3_Expo" + ExpositionColor.ToString();
                            }
                            break;
                        // Example: Evaluation_HH 5 and exposure 3 give (3,
                        // "Mixture_ProfileText_HH_Tox5_Expo3"); Evaluation_HH 3 and exposure 5
                        // give (3, "Mixture_ProfileText_HH_Tox3_Expo5").
                        case > 3:
                            resultingColor = ExpositionColor;
                            strModule = "Mixture_ProfileText_HH_Tox5_Expo" + ExpositionColor.ToString();
                            break;
                        default:
                            resultingColor = 1;
                            strModule = "Mixture_ProfileText_HH_Tox1_Expo" + ExpositionColor.ToString();
                            break;
                    }
                }
                else
                {
                    resultingColor = 1;
                    strModule = "Mixture_ProfileText_HH_Tox1_Expo" + ExpositionColor.ToString();
                }
            }

            return (resultingColor, strModule);
        }

        /// <summary>
        /// Same rules as the worker report, using the consumer exposure colour in place of the
        /// worker one.
        /// </summary>
        public (int, string) EvaluationManagerReportConsumer(MixtureViewModel Mixture)
        {
            string strModule = "Leer";
            int ExpositionColor = (Mixture.Evaluation_Expo_Consumer ?? 5);
            ExpositionColor = (ExpositionColor == -1) ? 5 : ExpositionColor;
            ExpositionColor = (ExpositionColor == -2) ? 1 : ExpositionColor;
            var resultingColor = -2;

            int[] resultColors = { Mixture.Evaluation_HH_CMR ?? 0,
                        Mixture.Evaluation_HH_Endokrin ?? 0, Mixture.Evaluation_Env_PBT_Fern ?? 0,
                               Mixture.Evaluation_Env_PMT ?? 0};
            int MaxColorDanger = resultColors.Max();

            if (MaxColorDanger >= 4)
            {
                resultingColor = 5;
                switch (ExpositionColor)
                {
                    case 0:
                    case > 3:
                        strModule = "Mixture_ProfileText_ConcernHH_5";
                        break;
                    case 3:
                        strModule = "Mixture_ProfileText_ConcernHH_3";
                        break;
                    default:
                        strModule = "Mixture_ProfileText_ConcernHH_1";
                        break;
                }
            }

            if (resultingColor != 5)
            {
                if (Mixture.Evaluation_HH is not null)
                {
                    switch (Mixture.Evaluation_HH)
                    {
                        case 3:
                            if (ExpositionColor == 1)
                            {
                                resultingColor = 1;
                                strModule = "Mixture_ProfileText_HH_Tox3_Expo1";
                            }
                            else
                            {
                                resultingColor = 3;
                                strModule = "Mixture_ProfileText_HH_Tox3_Expo" + ExpositionColor.ToString();
                            }
                            break;
                        case > 3:
                            resultingColor = ExpositionColor;
                            strModule = "Mixture_ProfileText_HH_Tox5_Expo" + ExpositionColor.ToString();
                            break;
                        default:
                            resultingColor = 1;
                            strModule = "Mixture_ProfileText_HH_Tox1_Expo" + ExpositionColor.ToString();
                            break;
                    }
                }
                else
                {
                    resultingColor = 1;
                    strModule = "Mixture_ProfileText_HH_Tox1_Expo" + ExpositionColor.ToString();
                }

            }

            return (resultingColor, strModule);
        }

        /// <summary>
        /// Life-cycle colour from the average-based merge of climate, the energy sub-criterion (not
        /// the whole resources colour) and circularity, with null as -2.
        /// </summary>
        public int EvaluationManagerReportLifeCycle(MixtureViewModel Mixture)
        {
            int[] resultColors = { Mixture.Evaluation_Climate ?? -2,
                        Mixture.Evaluation_Ress_Energy ?? -2,
                        Mixture.Evaluation_Circ ?? -2};

            return _subsEvaluation.CalculateResultingColorByAverage(resultColors);
        }

        /// <summary>
        /// Same decision scheme as the worker report, applied to the environment. The hazard check
        /// uses PBT_Fern, environmental endocrine and PMT; Evaluation_Env takes the place of
        /// Evaluation_HH; and the exposure colour is the environment one. The text keys are the
        /// same ones the human-health reports use.
        /// </summary>
        public (int, string) EvaluationManagerReportEnvironment(MixtureViewModel Mixture)
        {
            string strModule = "Leer";
            int ExpositionColor = (Mixture.Evaluation_Expo_Environment ?? 5);
            ExpositionColor = (ExpositionColor == -1) ? 5 : ExpositionColor;
            ExpositionColor = (ExpositionColor == -2) ? 1 : ExpositionColor;
            var resultingColor = -2;

            int[] resultColors = { Mixture.Evaluation_Env_PBT_Fern ?? 0,
                        Mixture.Evaluation_Env_Endokrin ?? 0,
                               Mixture.Evaluation_Env_PMT ?? 0};

            int MaxColorDanger = resultColors.Max();

            if (MaxColorDanger >= 4)
            {
                resultingColor = 5;
                switch (ExpositionColor)
                {
                    case 0:
                    case > 3:
                        strModule = "Mixture_ProfileText_ConcernHH_5";
                        break;
                    case 3:
                        strModule = "Mixture_ProfileText_ConcernHH_3";
                        break;
                    default:
                        strModule = "Mixture_ProfileText_ConcernHH_1";
                        break;
                }
            }

            if (resultingColor != 5)
            {
                if (Mixture.Evaluation_Env is not null)
                {
                    switch (Mixture.Evaluation_Env)
                    {
                        case 3:
                            if (ExpositionColor == 1)
                            {
                                resultingColor = 1;
                                strModule = "Mixture_ProfileText_HH_Tox3_Expo1";
                            }
                            else
                            {
                                resultingColor = 3;
                                strModule = "Mixture_ProfileText_HH_Tox3_Expo" + ExpositionColor.ToString();
                            }
                            break;
                        case > 3:
                            resultingColor = ExpositionColor;
                            strModule = "Mixture_ProfileText_HH_Tox5_Expo" + ExpositionColor.ToString();
                            break;
                        default:
                            resultingColor = 1;
                            strModule = "Mixture_ProfileText_HH_Tox1_Expo" + ExpositionColor.ToString();
                            break;
                    }
                }
                else
                {
                    resultingColor = 1;
                    strModule = "Mixture_ProfileText_HH_Tox1_Expo" + ExpositionColor.ToString();
                }

            }

            return (resultingColor, strModule);
        }

        /// <summary>
        /// One share and colour code pair; this is the input of EvaluationWeightedAverage.
        /// </summary>
        public class MixtureColor
        {
            public decimal Share { get; set; }

            public int Color { get; set; }
        }

        /// <summary>
        /// Concentration totals per colour for one mixture, used for sorting in
        /// RangvergabeEinzelgemische. The totals start at 0 and only ever have non-null amounts
        /// added, so they stay non-null.
        /// </summary>
        public class RankingMixture
        {
            public string MixId { get; set; }

            public decimal? concRed { get; set; } = 0;

            public decimal? concPink { get; set; } = 0;

            /// <summary>
            /// Example: pink 30 gives 30 here and leaves yellow-including-pink at the yellow total
            /// alone; pink 25 gives 0 here and adds 25 to yellow.
            /// </summary>
            public decimal? concPinkOver25 => concPink > 25 ? concPink : 0;

            public decimal? concGreen { get; set; } = 0;

            public decimal? concYellow { get; set; } = 0;

            public decimal? concUnknown { get; set; } = 0;

            public decimal? concYellowIncludingPink => concPink <= 25 ? concPink + concYellow : concYellow;
        }

        /// <summary>
        /// One row of the profile table in the JSON file. ColorDanger, ColorHumanOrEnvHealth and
        /// ColorExposition hold comma-separated codes, and Persistence holds a bool as text; null
        /// or the text "null" in any of them matches every mixture. Order_ sets the priority,
        /// lowest first, and ResultingColor and TextModule are what the report returns.
        /// </summary>
        public class MixtureProfile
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
    }
}
