/*
 * Runs the UI's evaluation jobs against the running API. EvaluationServices builds the data,
 * use-case, substance and mixture evaluation services and the PDF service by hand, each after
 * those it needs. AddTo registers the same instances in a bUnit context, so rendered pages work on
 * the objects the test inspects. Each test creates rows under its own random user through
 * RestService, then runs the calculations or renders a page. It asserts on stored ratings, summary
 * rows or the generated PDFs, and the cleanup deletes that user's data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Bunit;
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Pages;
using ChemSelectUI.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.IO;

namespace ChemSelectUITest
{
    /// <summary>
    /// The evaluation services as the UI's Program joins them, talking to the API on localhost:6500.
    /// </summary>
    public class EvaluationServices
    {
        /// <summary>
        /// The localizer factory gets default LocalizationOptions and a null logger factory, so
        /// nothing is logged.
        /// </summary>
        public readonly LocService Loc = new(new ResourceManagerStringLocalizerFactory(Options.Create(new LocalizationOptions()), NullLoggerFactory.Instance));
        public readonly RestService Data;
        public readonly UseCaseEvaluation UseCases;
        public readonly SubstanceEvaluation Substances;
        public readonly MixtureEvaluation Mixtures;
        public readonly PdfService Pdf;

        public EvaluationServices()
        {
            // AccountService receives nulls for all but its logger and the localizer.
            Data = new RestService(new AccountService(null, NullLogger<AccountService>.Instance, null, null, null, Loc));
            // Each evaluation takes the services built before it, and the mixture evaluation
            // reuses these substance and use-case instances.
            UseCases = new UseCaseEvaluation(Data);
            Substances = new SubstanceEvaluation(Data, UseCases, Loc, NullLogger<SubstanceEvaluation>.Instance);
            Mixtures = new MixtureEvaluation(Data, Substances, UseCases);
            Pdf = new PdfService(Loc, Substances, Mixtures);
            // The font resolver is static in PdfSharp, and every test builds a new
            // EvaluationServices, so ??= sets it only once.
            GlobalFontSettings.FontResolver ??= new PdfService.CustomFontResolver();
        }

        public void AddTo(BunitContext ctx)
        {
            // Loose mode lets pages call JavaScript without setting up each call; calls that were
            // not set up return default values.
            ctx.JSInterop.Mode = JSRuntimeMode.Loose;
            // Registered by instance as singletons, so injected pages use exactly the services the
            // test also reads.
            ctx.Services.AddSingleton(Loc);
            ctx.Services.AddSingleton<IDataService>(Data);
            ctx.Services.AddSingleton(UseCases);
            ctx.Services.AddSingleton(Substances);
            ctx.Services.AddSingleton(Mixtures);
        }

        /// <summary>
        /// Reads only the first five bytes as ASCII, the file header that the tests compare with
        /// %PDF-.
        /// </summary>
        public static string Text(MemoryStream pdf) => Encoding.ASCII.GetString(pdf.ToArray(), 0, 5);

        /// <summary>Whether a paragraph of the PDF's structure tree holds a heading, as a paragraph left open does.</summary>
        public static bool HeadingInParagraph(MemoryStream pdf)
        {
            // The PDF is opened from a copy, so the caller's stream is not moved; Import mode only
            // reads it.
            var document = PdfReader.Open(new MemoryStream(pdf.ToArray()), PdfDocumentOpenMode.Import);
            // A kid counts as a heading when it references a dictionary whose /S type starts with
            // /H, such as /H1; a kid that is not a reference is never one.
            static bool IsHeading(PdfItem kid) => (kid as PdfReference)?.Value is PdfDictionary d && d.Elements.GetName("/S").StartsWith("/H");
            // Every /P dictionary among all objects is checked, whether its /K holds an array of
            // kids or a single kid.
            return document.Internals.GetAllObjects().OfType<PdfDictionary>().Where(d => d.Elements.GetName("/S") == "/P")
                .Any(p => p.Elements["/K"] is PdfArray kids ? kids.Elements.Any(IsHeading) : IsHeading(p.Elements["/K"]));
        }
    }

    /// <summary>
    /// One test per evaluation job, on data of a fresh user that is deleted afterwards.
    /// </summary>
    [TestClass]
    public class EvaluationJobTests
    {
        /// <summary>
        /// MSTest creates a new instance for each test, so every test gets new services and its own
        /// random user.
        /// </summary>
        private readonly EvaluationServices s = new();
        private readonly Guid user = Guid.NewGuid();

        /// <summary>
        /// Runs after every test, also after a failing one, and removes all rows stored under user.
        /// </summary>
        [TestCleanup]
        public async Task DeleteUserData() => await s.Data.DeleteAll(user);

        private async Task<SubstanceViewModel> Substance(string name, string cas, params string[] hPhrases)
        {
            // The Guid is set here so the phrase rows can point to the substance before it is
            // stored.
            var substance = new SubstanceViewModel { Id = Guid.NewGuid(), UserId = user, SubstanceName = name, CAS = cas, EC = "" };
            substance.Substance_HPhrases = hPhrases.Select(h => new Substance_HPhraseViewModel { SubstanceId = substance.Id, HPhraseId = h }).ToList();
            await s.Data.substanceCreate(substance);
            // Returns the server's copy, with the phrase rows as stored, not the object built
            // here.
            return await s.Data.substanceRead(substance.Id.ToString());
        }

        private async Task<SubstanceViewModel> Evaluated(string name, string cas, params string[] hPhrases)
        {
            var substance = await Substance(name, cas, hPhrases);
            // The substance is read again after the calculations, so the asserted ratings are
            // those the API stored.
            await s.Substances.RunAllCalculations(substance);
            return await s.Data.substanceRead(substance.Id.ToString());
        }

        private async Task<MixtureViewModel> Mixture(string name, params (SubstanceViewModel Substance, decimal Share)[] components)
        {
            // Each mixture gets one phrase row with id -1 before it is created.
            var mixture = new MixtureViewModel { Id = Guid.NewGuid(), UserId = user, MixtureName = name, IsChanged = true };
            mixture.Mixture_HPhrases.Add(new Mixture_HPhraseViewModel { MixtureId = mixture.Id, HPhraseId = "-1" });
            await s.Data.mixtureCreate(mixture);
            // Components are added one at a time after the mixture exists; each share becomes the
            // component's single Concentration.
            foreach (var (substance, share) in components)
                await s.Data.componentAdd(new MixtureSubstanceViewModel { Id = Guid.NewGuid(), MixtureId = mixture.Id, SubstanceId = substance.Id, Concentration = share });
            // Read back so the mixture comes with its components.
            return await s.Data.mixtureById(mixture.Id.ToString());
        }

        [TestMethod]
        public async Task SubstanceProfileAndPdf()
        {
            var formaldehyde = await Evaluated("Formaldehyde", "50-00-0", "350", "301");
            var salt = await Evaluated("Sodium chloride", "7647-14-5", "1", "2", "3");

            // With phrases 350 and 301, formaldehyde rates red (5) on CMR, other risks and overall
            // human health, while worker exposure stays gray (-1, no data).
            Assert.AreEqual(5, formaldehyde.Evaluation_HH_CMR);
            Assert.AreEqual(5, formaldehyde.Evaluation_HH_OtherRisks);
            Assert.AreEqual(5, formaldehyde.Evaluation_HH);
            Assert.AreEqual(-1, formaldehyde.Evaluation_Expo_Worker);
            // Sodium chloride rates green (1) on both Evaluation_HH and Evaluation_PC.
            Assert.AreEqual(1, salt.Evaluation_HH);
            Assert.AreEqual(1, salt.Evaluation_PC);
            // The summary rows: a red hazard with unknown exposure is a concern, a harmless one is not.
            Assert.AreEqual((5, "Substance_ProfileText_ConcernHH_5"), s.Substances.EvaluationManagerReport(formaldehyde, "Worker"));
            // In the consumer row the green salt gives rating 1 with the key Tox1_Expo5.
            Assert.AreEqual((1, "Substance_ProfileText_HH_Tox1_Expo5"), s.Substances.EvaluationManagerReport(salt, "Consumer"));
            // The PDF has to start with the PDF header and contain no heading nested inside a
            // paragraph.
            var pdf = await s.Pdf.GeneratePdf(formaldehyde);
            Assert.AreEqual("%PDF-", EvaluationServices.Text(pdf));
            Assert.IsFalse(EvaluationServices.HeadingInParagraph(pdf));
            // A substance without a CAS number is rated without the lists.
            Assert.AreEqual(-1, (await Evaluated("Solvent", null, "225")).Evaluation_HH_Endokrin);
        }

        [TestMethod]
        public async Task SubstanceComparisonAndPdf()
        {
            var list = new List<SubstanceViewModel> { await Evaluated("Formaldehyde", "50-00-0", "350", "301"), await Evaluated("Ethanol", "64-17-5", "225", "319") };
            // CalculateRanking writes the ranks onto the list items: red formaldehyde ranks 2 and
            // ethanol 1 on human health, so the lower rank marks the better substance.
            await s.Substances.CalculateRanking(list);

            Assert.AreEqual(2, list[0].Ranking_HH);
            Assert.AreEqual(1, list[1].Ranking_HH);
            // The comparison PDF is returned directly, without await, unlike the single-substance
            // PDF.
            Assert.AreEqual("%PDF-", EvaluationServices.Text(s.Pdf.GeneratePdfSubstanceComparison(list)));
        }

        [TestMethod]
        public async Task MixtureProfileAndPdf()
        {
            var formaldehyde = await Evaluated("Formaldehyde", "50-00-0", "350", "301");
            var ethanol = await Evaluated("Ethanol", "64-17-5", "225", "319");
            // Shares are 10 % formaldehyde and 70 % ethanol; the other 20 % of the mixture belong
            // to no component.
            var mixture = await Mixture("Disinfectant", (formaldehyde, 10), (ethanol, 70));

            // The mixture is calculated in memory, and the asserts read this same object rather
            // than a stored copy.
            await s.Mixtures.RunAllCalculations(mixture);

            // Red first: a red component of at least 0.1 % makes the mixture red.
            Assert.AreEqual(5, mixture.Evaluation_HH_CMR);
            Assert.AreEqual(5, mixture.Evaluation_HH);
            // Endocrine rates green (1), and worker exposure rates blue (-2, not relevant) rather
            // than gray.
            Assert.AreEqual(1, mixture.Evaluation_HH_Endokrin);
            Assert.AreEqual(-2, mixture.Evaluation_Expo_Worker);
            // In the MixWorker row, red human health gives the concern key ending in _1.
            Assert.AreEqual((5, "Mixture_ProfileText_ConcernHH_1"), s.Mixtures.EvaluationManagerReport(mixture, "MixWorker"));
            var pdf = await s.Pdf.GeneratePdfMixture(mixture);
            Assert.AreEqual("%PDF-", EvaluationServices.Text(pdf));
            Assert.IsFalse(EvaluationServices.HeadingInParagraph(pdf));

            // The PDF calculates the exposure again; its shares stay those of one calculation.
            var propane = await Substance("Propane", "74-98-6", "220");
            // IsGas is stored before propane joins a mixture, so the mixture's exposure is
            // calculated for a gas.
            propane.IsGas = true;
            await s.Data.substanceUpdate(propane);
            var gas = await Mixture("Lighter gas", (propane, 100));
            await s.Mixtures.RunAllCalculations(gas);
            // The share is taken after exactly one calculation and compared after the PDF is
            // built, which must leave it above zero and unchanged.
            var share = gas.Percentage_Expo_Worker_Inhalation;
            await s.Pdf.GeneratePdfMixture(gas);
            Assert.IsGreaterThan(0m, share);
            Assert.AreEqual(share, gas.Percentage_Expo_Worker_Inhalation);
        }

        [TestMethod]
        public async Task MixtureComparisonAndPdf()
        {
            var formaldehyde = await Evaluated("Formaldehyde", "50-00-0", "350", "301");
            var ethanol = await Evaluated("Ethanol", "64-17-5", "225", "319");
            var disinfectant = await Mixture("Disinfectant", (formaldehyde, 10), (ethanol, 70));
            var spirit = await Mixture("Spirit", (ethanol, 70));
            var list = new List<MixtureViewModel> { disinfectant, spirit };
            foreach (var mixture in list)
                await s.Mixtures.RunAllCalculations(mixture);

            s.Mixtures.CalculateRanking(list);

            // The mixture without a red component ranks first on CMR, whatever the list order.
            Assert.AreEqual(2, disinfectant.Ranking_HH_CMR);
            Assert.AreEqual(1, spirit.Ranking_HH_CMR);
            Assert.AreEqual(2, disinfectant.Ranking_Humantox);
            Assert.AreEqual("%PDF-", EvaluationServices.Text(s.Pdf.GeneratePdfMixtureComparison(list)));
        }

        [TestMethod]
        public async Task UseCaseExposureOfSubstance()
        {
            // Formulation and a process aid used by professionals and consumers, with the release
            // question of the formulation answered: water goes to the waste water.
            var useCase = new UseCaseViewModel
            {
                Id = Guid.NewGuid(), UserId = user, UseCaseName = "Cleaning agent", Expo_Relevance_1_Formulation = true, Expo_Formulation = true,
                Expo_Use = true, Expo_Relevance_2_IsProcessAid = true, Expo_Relevance_21_Details = 5, Expo_Waste = true,
                Expo_Worker_Formulation_Manual = 421002, Expo_Consumer_UsageWithIntegration_Properties = 450003,
                Expo_Env_1900_Professional = true, Expo_Env_1910_Water = true, Expo_ConsumerFrequencyOfUsage = 407004, Expo_WorkerFrequencyOfUsage = 408004,
            };
            // The use case is stored first, because the substance refers to it by UseCaseId.
            await s.Data.usecaseCreate(useCase);
            var substance = await Substance("Ethanol", "64-17-5", "225", "319");
            substance.UseCaseId = useCase.Id;
            // Both exposure inputs are set on the object in memory only and are not saved before
            // the calculation.
            substance.Expo_ConcentrationMixture = 409001;
            substance.Expo_VapourPressure = 401003;

            // Returns the evaluated substance with its exposure rows, or null as the end of the
            // test shows.
            var evaluated = await s.Substances.CalculateExpositionForSubstances(substance);

            var rows = evaluated.ExpositionResults;
            // One row for each combination of SchutzgutId, ZyklusId and PfadId, 31 in all.
            Assert.AreEqual(31, rows.Count);
            // Formulation step 1910 answered yes: water potential 3, soil and air from step 1900.
            Assert.AreEqual(3, rows.Single(x => x.SchutzgutId == 3 && x.ZyklusId == 1 && x.PfadId == 11).R);
            Assert.AreEqual(3, rows.Single(x => x.SchutzgutId == 3 && x.ZyklusId == 1 && x.PfadId == 12).R);
            // Spraying by consumers: dermal 3, inhalation 5, oral 1.
            CollectionAssert.AreEqual(new decimal[] { 3, 5, 1 }, rows.Where(x => x.SchutzgutId == 2 && x.ZyklusId == 2).OrderBy(x => x.PfadId).Select(x => x.R).ToArray());
            // The consumer rating is stored: the read-back shows 5, although only the object in
            // memory was passed to the calculation.
            Assert.AreEqual(5, (await s.Data.substanceRead(substance.Id.ToString())).Evaluation_Expo_Consumer);

            // A use case deleted behind the substance is not evaluated.
            await s.Data.usecaseDelete(useCase);
            Assert.IsNull(await s.Substances.CalculateExpositionForSubstances(substance));
        }

        [TestMethod]
        public async Task HumanHazardPageRatesTheEndocrineChoice()
        {
            var ethanol = await Evaluated("Ethanol", "64-17-5", "225", "319");
            using var ctx = new BunitContext();
            s.AddTo(ctx);
            // The page renders asynchronously, so the test waits for the select to exist before
            // using it.
            var page = ctx.Render<SubstanceHumanHazard>(p => p.Add(x => x.Id, ethanol.Id.ToString()));
            page.WaitForElement("#selectEndocrine");

            // The chosen value is stored as HH_Endokrin_Properties, as the read-back checks.
            page.Find("#selectEndocrine").Change("101001");

            // The stored rating is written before the page starts its own save.
            page.WaitForAssertion(() => Assert.IsTrue(page.Instance.Substance.Evaluation_HH_Endokrin == 5 && page.Instance.Busy), TimeSpan.FromSeconds(10));
            // The stored overall human-health rating follows the red endocrine rating to 5.
            var stored = await s.Data.substanceRead(ethanol.Id.ToString());
            Assert.AreEqual(101001, stored.HH_Endokrin_Properties);
            Assert.AreEqual(5, stored.Evaluation_HH);
        }

        [TestMethod]
        public async Task ShortTrackTakesHPhrasesAndResources()
        {
            // The substance starts with the three phrase ids -1, -2 and -3.
            var toluene = await Substance("Toluene", "108-88-3", "-1", "-2", "-3");
            using var ctx = new BunitContext();
            s.AddTo(ctx);
            var page = ctx.Render<SubstanceShortTrack>(p => p.Add(x => x.Id, toluene.Id.ToString()));
            page.WaitForElement("#inputSearch");

            // H999 is not a known phrase and brings up the not-recognized message; H225 and H361d
            // are stored without their H.
            page.Find("#inputSearch").Change("H225 H361d H999");
            page.Find("#buttonSaveHPhrase").Click();
            // The search is done when its saving has ended and the field is empty again.
            page.WaitForAssertion(() => Assert.IsTrue(!page.Instance.Busy && page.Find("#inputSearch").GetAttribute("value") == ""), TimeSpan.FromSeconds(10));
            Assert.Contains("SD_HPhraseInputNotRecognized", page.Markup);
            // This value is stored as Ress_EnergyConsumption and rates energy red (5).
            page.Find("#inputEnergy").Change("620004");

            // The success mark shows once the page has stored the rated substance.
            page.WaitForAssertion(() => Assert.IsTrue(page.Instance.Substance.Evaluation_Ress_Energy == 5 && page.FindAll(".alert-success").Count > 0), TimeSpan.FromSeconds(10));
            var stored = await s.Data.substanceRead(toluene.Id.ToString());
            // Of the three negative ids, -1 and -2 give way to the two phrases found, while -3
            // stays.
            CollectionAssert.AreEquivalent(new[] { "225", "361d", "-3" }, stored.Substance_HPhrases.Select(x => x.HPhraseId).ToArray());
            Assert.AreEqual(620004, stored.Ress_EnergyConsumption);
        }

        [TestMethod]
        public async Task UseCaseWizardAsksTheReleaseQuestions()
        {
            // The use case is stored before rendering, so the page can load it by id.
            var useCase = new UseCaseViewModel { Id = Guid.NewGuid(), UserId = user, UseCaseName = "Varnish", Expo_Relevance_1_Formulation = true, Expo_Formulation = true, Expo_Relevance_2_IsProcessAid = false, Expo_Relevance_22_Details = 1 };
            await s.Data.usecaseCreate(useCase);
            using var ctx = new BunitContext();
            s.AddTo(ctx);
            var page = ctx.Render<UseCaseUpdate>(p => p.Add(x => x.Id, useCase.Id.ToString()));
            page.WaitForElement("#ModalEnvironmentDialog");

            // Opening the dialog shows step 1900; the button labelled JA answers it with yes.
            page.Find("button[data-bs-target='#ModalEnvironmentDialog']").Click();
            page.WaitForAssertion(() => Assert.Contains("Expo_Verwendung_1900", page.Find("#ModalEnvironmentDialog .modal-body").TextContent));
            page.FindAll("#ModalEnvironmentDialog .modal-footer button").Single(b => b.TextContent == "JA").Click();

            // A formulation at an industrial site leads to the waste-water question of such a site.
            page.WaitForAssertion(() => Assert.Contains("Expo_Verwendung_1910", page.Find("#ModalEnvironmentDialog .modal-body").TextContent), TimeSpan.FromSeconds(10));
            // Waiting for Busy to end makes sure the page's save is over before the stored flag is
            // read.
            page.WaitForAssertion(() => Assert.IsFalse(page.Instance.Busy), TimeSpan.FromSeconds(10));
            // The yes to step 1900 is stored as Expo_Env_1900_Professional.
            Assert.IsTrue((await s.Data.usecaseById(useCase.Id.ToString())).Expo_Env_1900_Professional);
            // Its release potential lands in the environment rows of the life-cycle stage A.
            Assert.AreEqual(3, page.Instance.UseCase.ExpositionResults.Single(x => x.SchutzgutId == 3 && x.ZyklusId == 1 && x.PfadId == 12).R);
        }
    }
}
