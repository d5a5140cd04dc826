/*
 * Pins down the rules the evaluation services apply, with the same hand-built EvaluationServices
 * as the job tests. It covers colour rules for substances by worst case and by average, the
 * share-based rules for mixtures, the weighted average, the summary rows, the chaining of release
 * steps, a use case's release potentials, and the exposure result rows with their rendered table.
 * Each assertion feeds fixed colours or shares and checks the single value a rule returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bunit;
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Shared;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ChemSelectUITest
{
    /// <summary>
    /// The colour rules, the weighted average and the exposure steps and results the evaluation
    /// jobs rest on. Colours: -2 blue (not relevant), -1 gray (no data), 1 green, 3 yellow, 4 pink, 5 red.
    /// </summary>
    [TestClass]
    public class EvaluationRuleTests
    {
        /// <summary>
        /// Built anew for each test, as in the job tests.
        /// </summary>
        private readonly EvaluationServices s = new();

        /// <summary>
        /// Turns (share, colour) pairs into the tuple list the mixture rules take, keeping their
        /// order.
        /// </summary>
        private static List<Tuple<decimal, int>> Shares(params (decimal Share, int Color)[] items) => items.Select(x => Tuple.Create(x.Share, x.Color)).ToList();

        [TestMethod]
        public void SubstanceColourRules()
        {
            // Worst case: red wins, blue drops out, gray and pink take over from half of the entries on.
            Assert.AreEqual(5, s.Substances.CalculateResultingColor(new[] { 1, 5, -1 }));
            Assert.AreEqual(-2, s.Substances.CalculateResultingColor(new[] { -2, -2 }));
            Assert.AreEqual(1, s.Substances.CalculateResultingColor(new[] { 1, -2 }));
            Assert.AreEqual(4, s.Substances.CalculateResultingColor(new[] { 4, -1, 1 }));
            Assert.AreEqual(-1, s.Substances.CalculateResultingColor(new[] { 1, 1, -1 }));
            Assert.AreEqual(3, s.Substances.CalculateResultingColor(new[] { 1, 3, 4 }));
            // Average: gray counts as pink and moves the bands.
            Assert.AreEqual(3, s.Substances.CalculateResultingColorByAverage(new[] { 1, 1, 5 }));
            Assert.AreEqual(5, s.Substances.CalculateResultingColorByAverage(new[] { 5, 5, 1 }));
            // With gray counted as 4, {1, -1} gives (1 + 4) / 2 = 2.5, which is yellow.
            Assert.AreEqual(3, s.Substances.CalculateResultingColorByAverage(new[] { 1, -1 }));
            Assert.AreEqual(4, s.Substances.CalculateResultingColorByAverage(new[] { 1, 4, -1 }));
            // Entries that are all gray stay gray rather than being averaged.
            Assert.AreEqual(-1, s.Substances.CalculateResultingColorByAverage(new[] { -1, -1 }));
            // Exposure shares: below 33 % green, up to 66 % yellow, above red; 0 blue, negative gray.
            CollectionAssert.AreEqual(new[] { -1, -2, 1, 3, 3, 5 }, new[] { -1m, 0, 32.9m, 33, 66, 66.5m }.Select(s.Substances.PercentageToResult).ToArray());
            // Null maps to a transparent class, and a value outside the colour codes, here 99,
            // maps to white.
            CollectionAssert.AreEqual(new[] { "EvalTransparent", "EvalPink", "EvalWhite" }, new int?[] { null, 4, 99 }.Select(s.Substances.EvaluationColorClass).ToArray());
        }

        [TestMethod]
        public void MixtureColourRules()
        {
            // Red first by share: traces below 0.1 % drop out, more than a quarter unknown gives pink.
            Assert.AreEqual(1, s.Mixtures.CalculateSubcriteriaRedFirst(Shares((0.05m, 5), (99.95m, 1))));
            Assert.AreEqual(5, s.Mixtures.CalculateSubcriteriaRedFirst(Shares((10, 5), (90, 1))));
            // 30 % unknown is more than a quarter and gives pink; the 20 % on the next line is
            // less and gives yellow.
            Assert.AreEqual(4, s.Mixtures.CalculateSubcriteriaRedFirst(Shares((30, -1), (70, 1))));
            Assert.AreEqual(3, s.Mixtures.CalculateSubcriteriaRedFirst(Shares((20, -1), (80, 1))));
            // A single blue entry stays blue.
            Assert.AreEqual(-2, s.Mixtures.CalculateSubcriteriaRedFirst(Shares((20, -2))));
            // Share-weighted average over the rated part; pink only where pink or unknown is present.
            Assert.AreEqual(3, s.Mixtures.CalculateSubcriteriaAverage(Shares((40, 3), (20, 1), (40, -2))));
            // 0.8·4 + 0.2·3 = 3.8 gives pink; the next line's 0.8·5 + 0.2·3 = 4.6 gives red.
            Assert.AreEqual(4, s.Mixtures.CalculateSubcriteriaAverage(Shares((80, 4), (20, 3))));
            Assert.AreEqual(5, s.Mixtures.CalculateSubcriteriaAverage(Shares((80, 5), (20, 3))));
            // Main criteria: one pink alone gives yellow, two give pink.
            Assert.AreEqual(3, s.Mixtures.CalculateMixtureColorByRedFirst(new[] { 1, 4, 3 }));
            Assert.AreEqual(4, s.Mixtures.CalculateMixtureColorByRedFirst(new[] { 4, 4, 1 }));
            // Red wins over gray.
            Assert.AreEqual(5, s.Mixtures.CalculateMixtureColorByRedFirst(new[] { 5, -1 }));
            // Blue drops out, and (1 + 1 + 5) / 3 ≈ 2.33 rates yellow.
            Assert.AreEqual(3, s.Mixtures.CalculateMixtureColorByAverage(new[] { 1, 1, 5, -2 }));
            // The mean of 5 and 3 is 4 and gives red; the next line's (4 + 4 + 3) / 3 ≈ 3.67 gives
            // pink.
            Assert.AreEqual(5, s.Mixtures.CalculateMixtureColorByAverage(new[] { 5, 3 }));
            Assert.AreEqual(4, s.Mixtures.CalculateMixtureColorByAverage(new[] { 4, 4, 3 }));
        }

        [TestMethod]
        public void WeightedAverageCountsPinkOnBothSides()
        {
            (decimal, int) Average(params (decimal Share, int Color)[] items) =>
                s.Mixtures.EvaluationWeightedAverage(items.Select(x => new MixtureEvaluation.MixtureColor { Share = x.Share, Color = x.Color }).ToList());

            // Average wraps EvaluationWeightedAverage, which returns the value and its colour.
            // Worked: 0.2·5 + 0.3·3 + 0.5·1 = 2.4, which rates yellow.
            Assert.AreEqual((2.4m, 3), Average((20, 5), (30, 3), (50, 1)));
            // 0.5·4 + 0.5·1 = 2.5, still yellow.
            Assert.AreEqual((2.5m, 3), Average((50, 4), (50, 1)));
            // Colour 0 on 40 % is left out of the average: the pink 60 % alone gives 60·4 / 60 =
            // 4.
            Assert.AreEqual((4m, 4), Average((60, 4), (40, 0)));
            // 0.5·5 + 0.5·4 = 4.5 gives red.
            Assert.AreEqual((4.5m, 5), Average((50, 5), (50, 4)));
        }

        [TestMethod]
        public void SummaryRows()
        {
            // Red CMR with green worker exposure still gives concern 5 and the key ConcernHH_1.
            var worker = new SubstanceViewModel { Evaluation_HH_CMR = 5, Evaluation_HH = 5, Evaluation_Expo_Worker = 1 };
            Assert.AreEqual((5, "Substance_ProfileText_ConcernHH_1"), s.Substances.EvaluationManagerReport(worker, "Worker"));
            worker = new SubstanceViewModel { Evaluation_HH_CMR = 1, Evaluation_HH = 3, Evaluation_Expo_Worker = 3 };
            Assert.AreEqual((3, "Substance_ProfileText_HH_Tox3_Expo3"), s.Substances.EvaluationManagerReport(worker, "Worker"));
            worker.Evaluation_HH = 5;
            // Blue exposure (-2) drops the row to 1 despite red toxicity, and the key shows it as
            // Expo1.
            worker.Evaluation_Expo_Worker = -2;
            Assert.AreEqual((1, "Substance_ProfileText_HH_Tox5_Expo1"), s.Substances.EvaluationManagerReport(worker, "Worker"));
            var environment = new SubstanceViewModel { Evaluation_Env = 3, Evaluation_Env_PMT = 4, Evaluation_Expo_Environment = 1 };
            // The environment row reports 5 for a yellow Evaluation_Env with pink PMT and green
            // exposure.
            Assert.AreEqual((5, "Substance_ProfileText_ConcernHH_1"), s.Substances.EvaluationManagerReport(environment, "Environment"));
            var mixture = new MixtureViewModel { Evaluation_HH = 3, Evaluation_HH_CMR = 1 };
            // The mixture has no exposure rating set, and its key shows Expo5.
            Assert.AreEqual((3, "Mixture_ProfileText_HH_Tox3_Expo5"), s.Mixtures.EvaluationManagerReport(mixture, "MixWorker"));
            // A phrase entry without its phrase counts as unrated, as in the evaluations.
            mixture.Mixture_HPhrases.Add(new Mixture_HPhraseViewModel { HPhraseId = "-1" });
            Assert.AreEqual((3, "Mixture_ProfileText_HH_Tox3_Expo5"), s.Mixtures.EvaluationManagerReport(mixture, "MixConsumer"));
        }

        [TestMethod]
        public void ReleaseStepsChainWithinTheirStages()
        {
            // Each step names a nullable bool property of UseCaseViewModel in Eigenschaft, and
            // both of its branches lead to a known step or to 9999.
            var all = s.UseCases.GetExpositionSteps(new() { "A", "B1", "B2", "C", "D", "E" });
            var ids = all.Select(x => x.Id).ToHashSet();
            foreach (var step in all)
            {
                // Reflection on the property name finds any step whose answer has no place in the
                // use case.
                Assert.AreEqual(typeof(bool?), typeof(UseCaseViewModel).GetProperty(step.Eigenschaft)?.PropertyType, step.Eigenschaft);
                // 9999 is the only target outside the step ids that is accepted.
                Assert.IsTrue(ids.Contains(step.TrueStep) || step.TrueStep == "9999", step.Id);
                Assert.IsTrue(ids.Contains(step.FalseStep) || step.FalseStep == "9999", step.Id);
            }
            // Asking for two stages returns only their nine steps, in this order.
            CollectionAssert.AreEqual(new[] { "1900", "1910", "1920", "6002", "6010", "6020", "6030", "6040", "6050" },
                s.UseCases.GetExpositionSteps(new() { "A", "E" }).Select(x => x.Id).ToArray());
        }

        [TestMethod]
        public async Task ReleasePotentialsOfTheEnvironment()
        {
            // A process aid that goes to the waste water of an industrial site, without formulation.
            var aid = new UseCaseViewModel { Expo_Relevance_2_IsProcessAid = true, Expo_Relevance_21_Details = 2, Expo_Use = true };
            await s.UseCases.Evaluate(aid);
            // R reads the potential of SchutzgutId 3 for one cycle and path.
            decimal R(UseCaseViewModel u, int cycle, int path) => u.ExpositionResults.Single(x => x.SchutzgutId == 3 && x.ZyklusId == cycle && x.PfadId == path).R;
            // Paths 11 to 13 are blue (-2) in cycle 1, while cycle 2 gets 5, 3 and 5.
            CollectionAssert.AreEqual(new decimal[] { -2, -2, -2, 5, 3, 5 }, new[] { R(aid, 1, 11), R(aid, 1, 12), R(aid, 1, 13), R(aid, 2, 11), R(aid, 2, 12), R(aid, 2, 13) });

            // Answered steps: the worst answer per medium counts within a stage.
            var use = new UseCaseViewModel { Expo_Relevance_2_IsProcessAid = true, Expo_Relevance_21_Details = 5, Expo_Use = true,
                Expo_Env_2000_Environment = false, Expo_Env_2010_WasteWater = false, Expo_Env_2011_ReleaseAir = true, Expo_Env_2020_Environment = true };
            await s.UseCases.Evaluate(use);
            // In cycle 2, path 11 gets 3 and paths 12 and 13 get 5.
            CollectionAssert.AreEqual(new decimal[] { 3, 5, 5 }, new[] { R(use, 2, 11), R(use, 2, 12), R(use, 2, 13) });
            // A cycle 3 row exists, with potential 0.
            Assert.AreEqual(0, R(use, 3, 11));
        }

        [TestMethod]
        public void ResultRowsAndTheirTable()
        {
            // Unset factors count as 1; a potential below 1 stays as it is.
            var row = new ExpositionResultViewModel { SchutzgutId = 3, Schutzgut = "Env", Pfad = "Air", PfadId = 12, Zyklus = "A", ZyklusId = 1, R = 2, Fconc = 0.5m, Fm = 3, Max = 5 };
            // Worked: R 2 · Fconc 0.5 · Fm 3 = 3, and 3 of Max 5 is 60 %.
            Assert.AreEqual(3, row.CalculatedResult);
            Assert.AreEqual(60, row.Percentage);
            Assert.AreEqual(0.5m, new ExpositionResultViewModel { R = 0.5m, Fm = 3 }.CalculatedResult);
            // A negative potential gives 0 %.
            Assert.AreEqual(0, new ExpositionResultViewModel { R = -2, Max = 5 }.Percentage);

            using var ctx = new BunitContext();
            s.AddTo(ctx);
            // The worker row, with SchutzgutId 1, is shown before the environment row with 3,
            // although it is passed second.
            var table = ctx.Render<UseCaseResult>(p => p.Add(x => x.ExpoResultList, new List<ExpositionResultViewModel> { row, new() { SchutzgutId = 1, Schutzgut = "Worker", R = 5, Max = 5 } }));
            CollectionAssert.AreEqual(new[] { "Worker", "Env" }, table.FindAll("th[scope=rowgroup]").Select(x => x.TextContent).ToArray());
            // The cell class follows the percentage: 5 of 5 is 100 % and shows red, while 60 %
            // shows yellow.
            CollectionAssert.AreEqual(new[] { "EvalRed", "EvalYellow" }, table.FindAll("td[class^=Eval]").Select(x => x.ClassName).ToArray());
        }
    }
}
