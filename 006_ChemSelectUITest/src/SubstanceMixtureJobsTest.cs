/*
 * Drives the substance and mixture pages with bUnit against the live API, reading back each result
 * through the same RestService the pages use. Start builds a fresh user id and a bUnit context
 * whose services mirror the UI's, with an AccountService whose user name is that id. Each test
 * seeds data through the NewSubstance, NewMixture or IDataService calls, renders a page, feeds it
 * input and checks either the markup or what the API now returns. Saves that a page makes on its
 * own are polled with Until. Stop then deletes everything stored under the user before the context
 * is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Bunit;
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Pages;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ChemSelectUITest
{
    /// <summary>
    /// The substance and mixture jobs through the UI's own RestService against the API on
    /// localhost:6500 and its pages rendered with bUnit, under a fresh user whose data is deleted
    /// afterwards. The browser's confirm() is answered with OK.
    /// </summary>
    [TestClass]
    public class SubstanceMixtureJobsTest
    {
        /// <summary>
        /// Passed to every WaitForElement and WaitForAssertion; it matches Until's own limit of 150
        /// polls at 100 ms.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(15);
        /// <summary>
        /// A new Guid per test, written as UserId on every seeded record; Stop deletes by it, so
        /// counts such as an empty substanceIndex at the start depend on it being fresh.
        /// </summary>
        private Guid user;
        private BunitContext ctx;
        /// <summary>
        /// The RestService singleton from ctx, the same instance the rendered pages resolve, so the
        /// test reads exactly what a page saved.
        /// </summary>
        private IDataService data;

        /// <summary>Identity store that knows every name, with the name as user id.</summary>
        private sealed class Users : IUserStore<ApplicationUser>
        {
            /// <summary>
            /// Any name resolves to a new user whose Id equals the name, so a lookup never returns
            /// null and FindByIdAsync takes the same path.
            /// </summary>
            public Task<ApplicationUser> FindByNameAsync(string name, CancellationToken c) => Task.FromResult(new ApplicationUser { Id = name, UserName = name });
            public Task<ApplicationUser> FindByIdAsync(string id, CancellationToken c) => FindByNameAsync(id, c);
            public Task<string> GetUserIdAsync(ApplicationUser u, CancellationToken c) => Task.FromResult(u.Id);
            public Task<string> GetUserNameAsync(ApplicationUser u, CancellationToken c) => Task.FromResult(u.UserName);
            /// <summary>
            /// The name is returned unchanged as its normalized form, so lookups by normalized name
            /// still find the same user.
            /// </summary>
            public Task<string> GetNormalizedUserNameAsync(ApplicationUser u, CancellationToken c) => Task.FromResult(u.UserName);
            public Task SetUserNameAsync(ApplicationUser u, string n, CancellationToken c) => Task.CompletedTask;
            public Task SetNormalizedUserNameAsync(ApplicationUser u, string n, CancellationToken c) => Task.CompletedTask;
            /// <summary>
            /// The write operations throw; the pages under test only look users up.
            /// </summary>
            public Task<IdentityResult> CreateAsync(ApplicationUser u, CancellationToken c) => throw new NotSupportedException();
            public Task<IdentityResult> UpdateAsync(ApplicationUser u, CancellationToken c) => throw new NotSupportedException();
            public Task<IdentityResult> DeleteAsync(ApplicationUser u, CancellationToken c) => throw new NotSupportedException();
            public void Dispose() { }
        }

        [TestInitialize]
        public void Start()
        {
            user = Guid.NewGuid();
            ctx = new BunitContext();
            // Loose mode lets JS calls that are not set up return defaults instead of failing the
            // render; confirm is set up to answer true so delete and duplicate go ahead.
            ctx.JSInterop.Mode = JSRuntimeMode.Loose;
            ctx.JSInterop.Setup<bool>("confirm", _ => true).SetResult(true);
            ctx.Services.AddLogging();
            ctx.Services.AddLocalization();
            // As MainLayout does once the consent is known: the user name gives the user id.
            var userManager = new UserManager<ApplicationUser>(new Users(), null, null, null, null, null, null, null, null);
            // UserManager gets only the store, the other dependencies null; with UserName set to
            // the Guid string, the Users store turns it into a user whose Id matches the UserId of
            // the seeded records.
            ctx.Services.AddSingleton(new AccountService(userManager, NullLogger<AccountService>.Instance, null, null, null, null) { UserName = user.ToString() });
            ctx.Services.AddSingleton<LocService>();
            // Registered as a singleton, so the pages and the data field share one instance.
            ctx.Services.AddSingleton<IDataService, RestService>();
            ctx.Services.AddSingleton<UseCaseEvaluation>();
            ctx.Services.AddSingleton<SubstanceEvaluation>();
            ctx.Services.AddSingleton<MixtureEvaluation>();
            data = ctx.Services.GetRequiredService<IDataService>();
        }

        [TestCleanup]
        public async Task Stop()
        {
            // Deletion runs before Dispose, since disposing the context also disposes its
            // singletons, the data service among them; a false result fails the test.
            Assert.IsTrue(await data.DeleteAll(user));
            ctx.Dispose();
        }

        /// <summary>A substance as SubstanceCreate starts it: placeholders -1, -2, -3.</summary>
        private async Task<SubstanceViewModel> NewSubstance(string name, string cas, Guid? supplierId = null)
        {
            // IsChanged is set on the new record and EC is an empty string; the user's Guid ties
            // it to this test's data.
            var s = new SubstanceViewModel { Id = Guid.NewGuid(), UserId = user, SubstanceName = name, CAS = cas, EC = "", SupplierId = supplierId, IsChanged = true };
            s.Substance_HPhrases = new[] { "-1", "-2", "-3" }.Select(h => new Substance_HPhraseViewModel { SubstanceId = s.Id, HPhraseId = h }).ToList();
            // Created directly through the API, not through a page, so the page tests start from
            // known rows.
            await data.substanceCreate(s);
            return s;
        }

        private async Task<MixtureViewModel> NewMixture(string name)
        {
            var m = new MixtureViewModel { Id = Guid.NewGuid(), UserId = user, MixtureName = name, IsChanged = true };
            m.Mixture_HPhrases = new[] { "-1", "-2", "-3" }.Select(h => new Mixture_HPhraseViewModel { MixtureId = m.Id, HPhraseId = h }).ToList();
            // Stored through mixtureUpdate with a new Id; the later reads by id and mixtureIndex
            // rely on this call having saved the record.
            await data.mixtureUpdate(m);
            return m;
        }

        /// <summary>
        /// The ordinal sort makes comparisons independent of row order: '-' sorts before digits, so
        /// -3, 225, 319 comes out in that order, and "10" sorts before "20".
        /// </summary>
        private async Task<string[]> SubstancePhrases(Guid id) =>
            (await data.substanceRead(id.ToString())).Substance_HPhrases.Select(x => x.HPhraseId).OrderBy(x => x, StringComparer.Ordinal).ToArray();

        private async Task<string[]> MixturePhrases(Guid id) =>
            (await data.mixtureById(id.ToString())).Mixture_HPhrases.Select(x => x.HPhraseId).OrderBy(x => x, StringComparer.Ordinal).ToArray();

        /// <summary>Waits up to 15 s for what a page saves through the API.</summary>
        private static async Task Until(Func<Task<bool>> check)
        {
            // Stops polling as soon as check passes; after 150 failures at 100 ms each, about 15
            // s, the final assertion runs check once more so a timeout fails the test.
            for (int i = 0; i < 150 && !await check(); i++) await Task.Delay(100);
            Assert.IsTrue(await check());
        }

        /// <summary>
        /// The trimmed text of the first cell of each body row of #tableSubstances, which holds the
        /// substance name.
        /// </summary>
        private static string[] Rows<T>(IRenderedComponent<T> cut) where T : IComponent =>
            cut.FindAll("#tableSubstances tbody tr td:first-child").Select(x => x.TextContent.Trim()).ToArray();

        /// <summary>
        /// Matches the exact trimmed button text such as SD_ButtonSave; First throws if no button
        /// carries it.
        /// </summary>
        private static void Click<T>(IRenderedComponent<T> cut, string buttonText) where T : IComponent =>
            cut.FindAll("button").First(b => b.TextContent.Trim() == buttonText).Click();

        [TestMethod]
        public async Task SubstanceListSearchPagingAndSupplier()
        {
            // Single on the supplier list asserts this is the user's only supplier and yields its
            // generated Id.
            await data.supplierCreate(new SupplierViewModel { UserId = user, SupplierName = "Merck KGaA", ResponsibilityEnvironment = -1, ResponsibilitySocial = -1, ResponsibilityWorker = -1 });
            var merck = (await data.supplierIndex()).Single();
            await NewSubstance("Acetone", "67-64-1", merck.Id);
            await NewSubstance("Ethanol", "64-17-5");
            await NewSubstance("Toluene", "108-88-3", merck.Id);

            var page = await data.substanceIndexByUserPaging(1, 1, null);
            Assert.AreEqual("Ethanol", page.items.Single().SubstanceName);
            Assert.AreEqual(3, page.totalcount);

            var cut = ctx.Render<Substance>();
            // The list comes back sorted by name. The search 64-17 keeps only Ethanol, whose CAS
            // is 64-17-5; Acetone's 67-64-1 contains 64-1 but not 64-17.
            cut.WaitForAssertion(() => CollectionAssert.AreEqual(new[] { "Acetone", "Ethanol", "Toluene" }, Rows(cut)), Wait);
            cut.Find("#inputSearchPhrase").Input("64-17");
            cut.WaitForAssertion(() => CollectionAssert.AreEqual(new[] { "Ethanol" }, Rows(cut)), Wait);

            // Opening the other filters clears the search.
            cut.Find("#btnMoreFilter").Click();
            // Three rows again show that the search text was dropped.
            cut.WaitForAssertion(() => Assert.AreEqual(3, Rows(cut).Length), Wait);
            // The supplier list may still arrive and render, so each find and event run at once.
            await cut.InvokeAsync(() => cut.Find("#supplierSelect").Change(merck.Id.ToString()));
            await cut.InvokeAsync(() => cut.Find("#RunSearchSupplier").Click());
            // Only Acetone and Toluene were seeded with Merck's Id; Ethanol has no supplier.
            cut.WaitForAssertion(() => CollectionAssert.AreEqual(new[] { "Acetone", "Toluene" }, Rows(cut)), Wait);
        }

        [TestMethod]
        public async Task SubstanceCreateWithoutNameIsRefused()
        {
            var cut = ctx.Render<SubstanceCreate>();
            cut.WaitForElement("#inputStoff", Wait);
            // Saving with an empty name must show the message and store nothing, which the count
            // of 0 then checks.
            Click(cut, "SD_ButtonSave");
            cut.WaitForAssertion(() => StringAssert.Contains(cut.Markup, "The substance name is required!"), Wait);
            Assert.AreEqual(0, (await data.substanceIndex()).Count);

            cut.Find("#inputStoff").Change("Acetone");
            cut.Find("#inputCAS").Change("67-64-1");
            Click(cut, "SD_ButtonSave");
            cut.WaitForAssertion(() => StringAssert.Contains(cut.Markup, "SD_MessageSuccessWithPlaceholder"), Wait);
            // Single also proves that the refused save left no record behind.
            var saved = (await data.substanceIndex()).Single();
            Assert.AreEqual("67-64-1", saved.CAS);
            // A page-created substance gets the same three placeholders as NewSubstance.
            CollectionAssert.AreEqual(new[] { "-1", "-2", "-3" }, await SubstancePhrases(saved.Id));
        }

        [TestMethod]
        public async Task SubstanceUpdateDuplicateAndDelete()
        {
            var acetone = await NewSubstance("Acetone", "67-64-1");
            // Replaces the placeholders -1 and -2 with 225 and 319 and keeps -3, all saved before
            // rendering so the page loads them.
            acetone.Substance_HPhrases = new() { new() { SubstanceId = acetone.Id, HPhraseId = "225" }, new() { SubstanceId = acetone.Id, HPhraseId = "319" }, new() { SubstanceId = acetone.Id, HPhraseId = "-3" } };
            await data.substanceUpdate(acetone);

            var cut = ctx.Render<SubstanceUpdate>(p => p.Add(x => x.Id, acetone.Id.ToString()));
            cut.WaitForElement("#inputRemarks", Wait);
            cut.Find("#inputStoff").Change("Acetone technical");
            // No save button is pressed; the page stores the name change itself, so the test polls
            // the API for it.
            await Until(async () => (await data.substanceRead(acetone.Id.ToString())).SubstanceName == "Acetone technical");

            // The copy gets its own rows of the same H-phrases; the original keeps its rows.
            Click(cut, "SD_ButtonDuplicate");
            await Until(async () => (await data.substanceIndex()).Count == 2);
            var copy = (await data.substanceIndex()).Single(x => x.Id != acetone.Id);
            // The copy's name is the original's current name with _COPY appended, so the rename
            // has to be saved before duplicating.
            Assert.AreEqual("Acetone technical_COPY", copy.SubstanceName);
            CollectionAssert.AreEqual(new[] { "-3", "225", "319" }, await SubstancePhrases(copy.Id));
            CollectionAssert.AreEqual(new[] { "-3", "225", "319" }, await SubstancePhrases(acetone.Id));

            var original = ctx.Render<SubstanceUpdate>(p => p.Add(x => x.Id, acetone.Id.ToString()));
            original.WaitForElement("#inputRemarks", Wait);
            // The delete is confirmed through the confirm() setup in Start.
            Click(original, "SD_ButtonDelete");
            // Waits until no substance other than the copy is listed.
            await Until(async () => (await data.substanceIndex()).All(x => x.Id == copy.Id));
            // After deleting, the page navigates to the substance list; bUnit's NavigationManager
            // records the target Uri.
            Assert.EndsWith("/Substance", ctx.Services.GetRequiredService<NavigationManager>().Uri);
        }

        [TestMethod]
        public async Task SubstanceHPhrasesAddRemoveNoHazardsNoInformation()
        {
            var ethanol = await NewSubstance("Ethanol", "64-17-5");
            var cut = ctx.Render<SubstanceHPhrases>(p => p.Add(x => x.Id, ethanol.Id.ToString()));
            cut.WaitForElement("#inputSearch", Wait);
            // A part of a code, such as H31, is no code.
            cut.Find("#inputSearch").Change("H225 H319 H31");
            cut.Find("#buttonSaveHPhrase").Click();
            // Only the unrecognized token is reported; H225 and H319 are still saved, so the
            // placeholders -1 and -2 give way and -3 stays, giving -3, 225, 319.
            cut.WaitForAssertion(() => Assert.AreEqual("SD_HPhraseInputNotRecognized 'H31' |", cut.Find("p[role=alert]").TextContent), Wait);
            CollectionAssert.AreEqual(new[] { "-3", "225", "319" }, await SubstancePhrases(ethanol.Id));

            // Removing the last health phrase puts its placeholder back.
            await cut.FindAll("button").First(b => b.TextContent.Contains("Entferne H-Satz 319")).ClickAsync(new MouseEventArgs());
            // Awaiting ClickAsync lets the page's save finish, so the API is read without polling.
            CollectionAssert.AreEqual(new[] { "-2", "-3", "225" }, await SubstancePhrases(ethanol.Id));
            await cut.Find("#ButtonNoClassification").ClickAsync(new MouseEventArgs());
            // Each of these buttons replaces every row, including 225, with its own set of three.
            CollectionAssert.AreEqual(new[] { "1", "2", "3" }, await SubstancePhrases(ethanol.Id));
            await cut.Find("#ButtonNoInformation").ClickAsync(new MouseEventArgs());
            CollectionAssert.AreEqual(new[] { "10", "20", "30" }, await SubstancePhrases(ethanol.Id));
        }

        [TestMethod]
        public async Task MixtureCreateWithoutNameIsRefused()
        {
            var cut = ctx.Render<MixtureCreate>();
            // The synchronous submit only runs validation; the message appears in the validation
            // summary and nothing is stored.
            cut.Find("form").Submit();
            StringAssert.Contains(cut.Find("ul.validation-errors").TextContent, "Please enter a name for the mixture!");
            Assert.AreEqual(0, (await data.mixtureIndex()).Count);

            cut.Find("#inputMixture").Change("Glass cleaner");
            cut.Find("#inputArticleNumber").Change("GC-100");
            // SubmitAsync is awaited so the save completes before the index is read.
            await cut.Find("form").SubmitAsync();
            var saved = (await data.mixtureIndex()).Single();
            Assert.AreEqual("GC-100", saved.ArticleNumber);
            CollectionAssert.AreEqual(new[] { "-1", "-2", "-3" }, await MixturePhrases(saved.Id));
        }

        [TestMethod]
        public async Task MixtureUpdateAndDelete()
        {
            var mixture = await NewMixture("Glass cleaner");
            var cut = ctx.Render<MixtureUpdate>(p => p.Add(x => x.Id, mixture.Id.ToString()));
            cut.WaitForElement("#inputRemarks", Wait);
            cut.Find("#inputRemarks").Change("For windows");
            // The remark is saved by the page without a button, hence the polling.
            await Until(async () => (await data.mixtureById(mixture.Id.ToString())).Remarks == "For windows");

            await cut.FindAll("button").First(b => b.TextContent.Trim() == "MD_DeleteMixture").ClickAsync(new MouseEventArgs());
            Assert.AreEqual(0, (await data.mixtureIndex()).Count);

            // The page of the deleted mixture says why it shows no form.
            var gone = ctx.Render<MixtureUpdate>(p => p.Add(x => x.Id, mixture.Id.ToString()));
            // With the mixture gone, the page shows only the error alert in place of the form.
            gone.WaitForAssertion(() => StringAssert.Contains(gone.Find(".alert-danger").TextContent, "Failed to connect or update"), Wait);
        }

        [TestMethod]
        public async Task MixtureCompositionAddExistingAndNewSubstance()
        {
            var mixture = await NewMixture("Glass cleaner");
            var ethanol = await NewSubstance("Ethanol", "64-17-5");

            var add = ctx.Render<MixtureCompositionAdd>(p => p.Add(x => x.Id, mixture.Id.ToString()));
            add.WaitForElement("#selectSubstance", Wait);
            add.Find("#selectSubstance").Change(ethanol.Id.ToString());
            add.Find("#inputConcentration").Input("30");
            // The add button is found by its layout class; both composition pages use the same
            // selector.
            const string addButton = "button.col-4";
            // The button is enabled only once a substance and a concentration have been entered.
            add.WaitForAssertion(() => Assert.IsFalse(add.Find(addButton).HasAttribute("disabled")), Wait);
            await add.Find(addButton).ClickAsync(new MouseEventArgs());

            // A minimum above the maximum keeps the add button disabled.
            var addNew = ctx.Render<MixtureCompositionAddNew>(p => p.Add(x => x.Id, mixture.Id.ToString()));
            addNew.WaitForElement("#inputStoff", Wait);
            addNew.Find("#inputStoff").Change("Isopropanol");
            addNew.Find("#inputCas").Change("67-63-0");
            addNew.Find("#inputConcentrationMin").Input("20");
            addNew.Find("#inputConcentrationMax").Input("10");
            // Min 20 against max 10 keeps it disabled and shows the composition error; lowering
            // min to 5 enables it.
            addNew.WaitForAssertion(() => Assert.IsTrue(addNew.Find(addButton).HasAttribute("disabled")), Wait);
            addNew.WaitForAssertion(() => StringAssert.Contains(addNew.Markup, "MD_Composition_New_ErrorComposition"), Wait);
            addNew.Find("#inputConcentrationMin").Input("5");
            addNew.WaitForAssertion(() => Assert.IsFalse(addNew.Find(addButton).HasAttribute("disabled")), Wait);
            await addNew.Find(addButton).ClickAsync(new MouseEventArgs());

            // Sorting by name places Ethanol at index 0 with its single concentration and
            // Isopropanol at index 1 with its min and max.
            var components = (await data.mixtureById(mixture.Id.ToString())).MixtureSubstances.OrderBy(x => x.Substance.SubstanceName).ToList();
            CollectionAssert.AreEqual(new[] { "Ethanol", "Isopropanol" }, components.Select(x => x.Substance.SubstanceName).ToArray());
            Assert.AreEqual(30, components[0].Concentration);
            Assert.AreEqual(5, components[1].ConcentrationMin);
            Assert.AreEqual(10, components[1].ConcentrationMax);
            // The substance created from the mixture page belongs to the test's user.
            Assert.AreEqual(user, components[1].Substance.UserId);
        }

        [TestMethod]
        public async Task MixtureCompositionEditAndRemove()
        {
            var mixture = await NewMixture("Glass cleaner");
            var ethanol = await NewSubstance("Ethanol", "64-17-5");
            // Seeded with the range 20 to 40 so the edit can go past the maximum.
            await data.componentAdd(new MixtureSubstanceViewModel { Id = Guid.NewGuid(), MixtureId = mixture.Id, SubstanceId = ethanol.Id, ConcentrationMin = 20, ConcentrationMax = 40 });

            var cut = ctx.Render<MixtureComposition>(p => p.Add(x => x.Id, mixture.Id.ToString()));
            cut.WaitForElement("#sectionOverview td", Wait);
            // The row's edit button is found by the modal its data-bs-target names.
            cut.Find("button[data-bs-target='#ModalWorkerService']").Click();
            // 50 exceeds the maximum of 40, so saving is blocked and the status line names the
            // cause; 25 is within range.
            cut.Find("#inputConcentrationMin").Input("50");
            cut.WaitForAssertion(() => Assert.IsTrue(cut.Find("#ButtonSaveChanges").HasAttribute("disabled")), Wait);
            Assert.AreEqual("MD_Composition_ValidationMinLargerMax", cut.Find(".modal-body p[role=status]").TextContent);
            cut.Find("#inputConcentrationMin").Input("25");
            cut.WaitForAssertion(() => Assert.IsFalse(cut.Find("#ButtonSaveChanges").HasAttribute("disabled")), Wait);
            await cut.Find("#ButtonSaveChanges").ClickAsync(new MouseEventArgs());
            Assert.AreEqual(25, (await data.mixtureById(mixture.Id.ToString())).MixtureSubstances.Single().ConcentrationMin);

            // The delete button is found by a title that joins the key with the substance name.
            await cut.Find("button[title='MD_Composition_ButtonDeleteRow Ethanol']").ClickAsync(new MouseEventArgs());
            Assert.AreEqual(0, (await data.mixtureById(mixture.Id.ToString())).MixtureSubstances.Count);
        }

        [TestMethod]
        public async Task MixtureHPhrasesAddAndNoHazards()
        {
            var mixture = await NewMixture("Glass cleaner");
            var cut = ctx.Render<MixtureHPhrases>(p => p.Add(x => x.Id, mixture.Id.ToString()));
            cut.WaitForElement("#inputSearch", Wait);
            cut.Find("#inputSearch").Change("H225 H412 H41");
            // Enter in the search field saves like the button; H41 is ignored, and only -2 of the
            // three placeholders remains beside 225 and 412.
            cut.Find("#inputSearch").KeyDown(new KeyboardEventArgs { Key = "Enter" });
            await Until(async () => (await MixturePhrases(mixture.Id)).SequenceEqual(new[] { "-2", "225", "412" }));

            await cut.Find("#ButtonNoClassification").ClickAsync(new MouseEventArgs());
            CollectionAssert.AreEqual(new[] { "1", "2", "3" }, await MixturePhrases(mixture.Id));
        }

        /// <summary>
        /// Stored answers: formulator, alternative partly suitable (3), process aid with 1 to 3
        /// substances (1), partly dispensable (3), low requirements (1), niche use (5). Choosing
        /// customer requirements (3) rates characteristics 2.5, yellow, and the whole yellow; a
        /// suitable alternative then makes all green and hides the other questions.
        /// </summary>
        [TestMethod]
        public async Task MixtureSubstitution()
        {
            var mixture = await NewMixture("Glass cleaner");
            // The answers are stored through the API before rendering, so the page starts from
            // them.
            mixture.RoleId = 110002;
            mixture.Substitution_Availability = 720003;
            mixture.Substitution_ComplexityPurpose = 731003;
            mixture.Substitution_NumberOfSubstances = 721002;
            mixture.Substitution_ComplexityDispensability = 732003;
            mixture.Substitution_Requirement = 729002;
            mixture.Substitution_Specific = 724004;
            await data.mixtureUpdate(mixture);
            var cut = ctx.Render<MixtureSubstitute>(p => p.Add(x => x.Id, mixture.Id.ToString()));
            cut.WaitForElement("#selectRegulator", Wait);
            // Reads the four ratings in a fixed order; they are nullable and compared as a
            // sequence.
            async Task<int?[]> Ratings()
            {
                var m = await data.mixtureById(mixture.Id.ToString());
                return new[] { m.Evaluation_Substitution_Availability, m.Evaluation_Substitution_Characteristics, m.Evaluation_Substitution_Regulatory, m.Evaluation_Substitution };
            }

            // Answering the remaining question makes the page compute and save all four ratings,
            // each 3.
            cut.Find("#selectRegulator").Change("733003");
            await Until(async () => (await Ratings()).SequenceEqual(new int?[] { 3, 3, 3, 3 }));
            // A change while the save is shown is saved after it.
            cut.Find("#selectAvailability").Change("720002");
            await Until(async () => (await Ratings()).SequenceEqual(new int?[] { 1, 1, 1, 1 }));
            // Once the overall rating is 1, the regulator question is no longer rendered.
            cut.WaitForAssertion(() => Assert.AreEqual(0, cut.FindAll("#selectRegulator").Count), Wait);
        }
    }
}
