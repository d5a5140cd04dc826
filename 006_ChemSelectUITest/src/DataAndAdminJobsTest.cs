/*
 * Each test builds its own bUnit context, with a fresh in-memory Identity store and the UI's
 * services registered as scoped, and creates the three roles before it runs. SignIn makes an
 * account current by giving AccountService its user name, so later IDataService calls, and the
 * pages rendered after it, act for that user; signing in again switches the current user. Pages
 * are driven through their elements, and the results are checked against the API or the Identity
 * store, polling with Eventually and WaitForAssertion because the pages save asynchronously. Each
 * user id put in the users list has its data deleted through the API in Stop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Bunit;
using Bunit.TestDoubles;
using ChemSelectLib.ViewModel;
using ChemSelectUI.Data;
using ChemSelectUI.Pages;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ChemSelectUITest
{
    /// <summary>
    /// Supplier, use case, import/export and administration jobs, run through the UI's pages and
    /// services as Program joins them, against the API on http://localhost:6500 (scripts/test.sh
    /// starts it). Accounts live in an in-memory Identity store; every test works under fresh user
    /// ids and deletes their data afterwards.
    /// </summary>
    [TestClass]
    public class DataAndAdminJobsTest
    {
        /// <summary>
        /// Single time limit for every WaitForElement, WaitForAssertion and Eventually call in this
        /// class.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);
        /// <summary>
        /// Ids whose API data Stop deletes; SignIn adds each account it makes, and a test adds any
        /// id it stores data under without an account.
        /// </summary>
        private readonly List<Guid> users = new();
        private BunitContext ctx;
        private BunitAuthorizationContext auth;

        /// <summary>
        /// Both are resolved from the current context on each use, so they work only between Start
        /// and Stop, and they share that context's scoped instances with the rendered pages.
        /// </summary>
        private IDataService Data => ctx.Services.GetRequiredService<IDataService>();
        private UserManager<ApplicationUser> Users => ctx.Services.GetRequiredService<UserManager<ApplicationUser>>();

        /// <summary>The UI's working folder: it reads Data/*.json and ../node_modules relative to it.</summary>
        internal static readonly string UiFolder = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../005_ChemSelectUI/src"));

        /// <summary>
        /// Sets the process-wide working folder once for all tests of the class, before any page
        /// reads its relative files.
        /// </summary>
        [ClassInitialize]
        public static void InUiFolder(Microsoft.VisualStudio.TestTools.UnitTesting.TestContext _) => Directory.SetCurrentDirectory(UiFolder);

        [TestInitialize]
        public async Task Start()
        {
            // A new context per test keeps scoped services, the current user and JS setups from
            // leaking between tests.
            ctx = new BunitContext();
            // In loose mode a JS call without a setup returns the default value instead of
            // failing, so a bool call such as confirm returns false unless a test sets it up.
            ctx.JSInterop.Mode = JSRuntimeMode.Loose;
            auth = ctx.AddAuthorization();
            var services = ctx.Services;
            services.AddLogging().AddLocalization().AddBlazoredLocalStorage();
            // The database name is a new Guid, so each test starts with an empty account store and
            // no accounts from other tests.
            services.AddDbContext<IdentityDbContext<ApplicationUser>>(o => o.UseInMemoryDatabase(Guid.NewGuid().ToString()));
            services.AddIdentityCore<ApplicationUser>().AddRoles<IdentityRole>().AddEntityFrameworkStores<IdentityDbContext<ApplicationUser>>();
            // The same scoped services that Program registers for the pages these tests render,
            // without the PDF, mixture and hosted maintenance services.
            services.AddScoped<LocService>().AddScoped<IDataService, RestService>().AddScoped<SubstanceEvaluation>().AddScoped<UseCaseEvaluation>()
                .AddScoped<AccountService>().AddScoped<AccountService2>().AddScoped<CurrentSupplierService>();
            // Roles are created in every test's fresh store; the results of CreateAsync are not
            // checked.
            var roles = ctx.Services.GetRequiredService<RoleManager<IdentityRole>>();
            foreach (var role in new[] { AccountService.RoleAnonymous, AccountService.RoleUser, AccountService.RoleAdministrator })
                await roles.CreateAsync(new IdentityRole(role));
        }

        [TestCleanup]
        public async Task Stop()
        {
            // Each id's data is deleted through the API even if the test failed partway, and this
            // happens before the context, and with it IDataService, is disposed.
            foreach (var user in users)
                await Data.DeleteAll(user);
            await ctx.DisposeAsync();
        }

        /// <summary>
        /// A synchronous test: the click, the storage write and the forced navigation run on the
        /// test's own renderer.
        /// </summary>
        [TestMethod]
        public void ConsentBannerLeadsToAnonymousLogin()
        {
            // A visitor without an anonymous id in the browser's storage sees the banner; consenting
            // opens AnonLogin, which creates the anonymous account.
            var layout = ctx.Render<ChemSelectUI.Shared.MainLayout>(p => p.Add(x => x.Body, b => b.AddContent(0, "start")));
            // The banner shows only because the new local storage has no anonymous id yet.
            layout.WaitForElement("#ButtonCookieConsent", Wait).Click();
            // The fake NavigationManager records the target of NavigateTo, so the query holding
            // the new Guid can be checked without loading AnonLogin.
            StringAssert.Contains(ctx.Services.GetRequiredService<NavigationManager>().Uri, "AnonLogin?id=");
        }

        /// <summary>
        /// Creates an account and makes it the current one the way AccountService.CheckConsent
        /// ends: by its user name, which sets the UserId that RestService sends.
        /// </summary>
        private async Task<Guid> SignIn(string name, string role = "RoleAnonymous")
        {
            // A new Guid per call, so repeated runs never collide in the API's shared data.
            var id = Guid.NewGuid();
            users.Add(id);
            var user = new ApplicationUser { Id = id.ToString(), UserName = name, Email = name.Contains('@') ? name : null };
            await Users.CreateAsync(user);
            await Users.AddToRoleAsync(user, role);
            var account = ctx.Services.GetRequiredService<AccountService>();
            account.UserName = name;
            // Checks that setting UserName looked the account up in the Identity store and took
            // its Id.
            Assert.AreEqual(id, account.UserId);
            return id;
        }

        /// <summary>
        /// -1 is passed for all three responsibility values; SupplierCreateListUpdateDelete expects
        /// -1 for the social value of a supplier whose social field was left untouched.
        /// </summary>
        private Task AddSupplier(Guid user, string name) =>
            Data.supplierCreate(new SupplierViewModel { UserId = user, SupplierName = name, ResponsibilityWorker = -1, ResponsibilityEnvironment = -1, ResponsibilitySocial = -1 });

        private static async Task Eventually(Func<Task<bool>> condition)
        {
            // The condition is tested before the deadline, so one last true result just after 20
            // seconds still passes; between tries it waits 200 ms, so up to about 100 tries fit
            // in.
            for (var end = DateTime.Now + Wait; !await condition(); await Task.Delay(200))
                if (DateTime.Now > end) Assert.Fail("no change within " + Wait);
        }

        /// <summary>
        /// First throws when no button has that text; inside WaitForAssertion that makes the click
        /// retry until the page has rendered the button.
        /// </summary>
        private static void Click<T>(IRenderedComponent<T> cut, string text) where T : IComponent =>
            cut.FindAll("button").First(b => b.TextContent.Trim() == text).Click();

        [TestMethod]
        public async Task SupplierCreateListUpdateDelete()
        {
            await SignIn("supplier-user");
            var create = ctx.Render<SupplierCreate>();
            // the view model wants four characters at least; nothing is stored
            create.Find("#inputSupplier").Change("Abc");
            create.Find("form").Submit();
            Assert.Contains("Minimum length is 4 characters", create.Markup);
            // Checks the API too, to show that the failed validation did not store a supplier.
            Assert.IsEmpty(await Data.supplierIndex());
            create.Find("#inputSupplier").Change("Merck KGaA");
            // Sets the worker value to 5; the social value keeps its -1, as the assertion below
            // expects.
            create.Find("#inputWorkerProblems").Change("5");
            create.Find("form").Submit();
            create.WaitForAssertion(() => Assert.Contains("SU_MessageAdd", create.Markup), Wait);
            var supplier = (await Data.supplierIndex()).Single();
            Assert.AreEqual(("Merck KGaA", 5, -1), (supplier.SupplierName, supplier.ResponsibilityWorker, supplier.ResponsibilitySocial));

            var list = ctx.Render<Supplier>();
            // An attribute selector because a Guid id may start with a digit, which a plain #id
            // selector cannot take unescaped.
            list.WaitForAssertion(() => Assert.Contains("Merck KGaA", list.Find($"[id='{supplier.Id}']").TextContent), Wait);

            // an existing supplier is saved on every change
            var update = ctx.Render<SupplierUpdate>(p => p.Add(x => x.Id, supplier.Id.ToString()));
            update.WaitForElement("#inputSocCertified", Wait).Change("1");
            // No save button is pressed; the check polls the API until the changed value arrives.
            await Eventually(async () => (await Data.supplierRead(supplier.Id.ToString())).ResponsibilitySocial == 1);

            Click(update, "SU_DeleteButton");
            // Deleting needs a second step, the yes button of the confirmation.
            update.WaitForElement("#buttonYes", Wait).Click();
            await Eventually(async () => (await Data.supplierIndex()).Count == 0);
        }

        [TestMethod]
        public async Task UseCaseCreateRenameDelete()
        {
            await SignIn("usecase-user");
            var list = ctx.Render<ChemSelectUI.Pages.UseCase>();
            // The click is retried until the list has rendered its new button.
            list.WaitForAssertion(() => Click(list, "Expo_List_Button_New"), Wait);
            await Eventually(async () => (await Data.usecaseIndex()).Count == 1);
            var useCase = (await Data.usecaseIndex()).Single();
            // The new use case gets the stored name "+Expo_List_TableHeaderPlaceholder", and the
            // page then navigates to its update page.
            Assert.AreEqual("+Expo_List_TableHeaderPlaceholder", useCase.UseCaseName);
            StringAssert.EndsWith(ctx.Services.GetRequiredService<NavigationManager>().Uri, "/usecase/update/" + useCase.Id);

            var update = ctx.Render<UseCaseUpdate>(p => p.Add(x => x.Id, useCase.Id.ToString()));
            // the name is required: an empty one is not saved
            update.WaitForElement("#inputUseCaseName", Wait).Change("");
            update.WaitForAssertion(() => Assert.Contains("The UseCaseName field is required.", update.Markup), Wait);
            // Read back from the API: the empty name stayed in the form only.
            Assert.AreEqual(useCase.UseCaseName, (await Data.usecaseById(useCase.Id.ToString())).UseCaseName);
            update.Find("#inputUseCaseName").Change("Entfetten");
            await Eventually(async () => (await Data.usecaseById(useCase.Id.ToString())).UseCaseName == "Entfetten");

            // Without this setup the loose JS runtime would answer confirm with false.
            ctx.JSInterop.Setup<bool>("confirm", _ => true).SetResult(true);
            update.WaitForAssertion(() => Click(update, "Expo_Button_DeleteSzenario"), Wait);
            // The API returns null for a deleted use case.
            await Eventually(async () => await Data.usecaseById(useCase.Id.ToString()) == null);
        }

        /// <summary>
        /// A supplier or a use case that a substance names is kept, with a message.
        /// </summary>
        [TestMethod]
        public async Task SupplierAndUseCaseInUseAreNotDeleted()
        {
            var user = await SignIn("in-use-user");
            await AddSupplier(user, "Brenntag SE");
            var supplier = (await Data.supplierIndex()).Single();
            var useCase = new UseCaseViewModel { Id = Guid.NewGuid(), UserId = user, UseCaseName = "Entfetten" };
            await Data.usecaseUpdate(useCase);
            // The substance is created first and linked to the use case by an update, so both the
            // supplier and the use case are in use when the pages try to delete them.
            var substance = new SubstanceViewModel { Id = Guid.NewGuid(), UserId = user, SubstanceName = "Acetone", CAS = "67-64-1", EC = "200-662-2", SupplierId = supplier.Id, Substance_HPhrases = new() };
            await Data.substanceCreate(substance);
            substance.UseCaseId = useCase.Id;
            await Data.substanceUpdate(substance);

            var supplierPage = ctx.Render<SupplierUpdate>(p => p.Add(x => x.Id, supplier.Id.ToString()));
            supplierPage.WaitForAssertion(() => Click(supplierPage, "SU_DeleteButton"), Wait);
            supplierPage.WaitForAssertion(() => Assert.Contains("SU_MessageDeleteNotPossible", supplierPage.Markup), Wait);
            var useCasePage = ctx.Render<UseCaseUpdate>(p => p.Add(x => x.Id, useCase.Id.ToString()));
            useCasePage.WaitForAssertion(() => Click(useCasePage, "Expo_Button_DeleteSzenario"), Wait);
            useCasePage.WaitForAssertion(() => Assert.Contains("Expo_DeletionDenial", useCasePage.Markup), Wait);

            // The denial left both records in the API.
            Assert.HasCount(1, await Data.supplierIndex());
            Assert.IsNotNull(await Data.usecaseById(useCase.Id.ToString()));
        }

        [TestMethod]
        public async Task CsvImportPreviewsChecksAndSaves()
        {
            // The import runs under an account with an e-mail and RoleUser.
            await SignIn("csv-user@example.org", "RoleUser");
            // Semicolon-separated with decimal commas: "-0,31" becomes -0.31. H225 appears twice
            // in the first row. The second row has a bad CAS check digit (1·5+2·4+3·3+4·2+5·1 =
            // 35, giving 5, not 6) and a 3-3 EC number.
            const string csv = "SubstanceName;CAS-Number;EC-Number;H-Phrases;Inorganic;Solid;VaporPressure(kPa);WaterSolubility(mg/l);AquaticToxicity(mg/l);ChronicAquaticToxicity(mg/l);Biodegradability(tests);BCF;LogKow;LogKoc;HalfLifeAir(days);SupplierName\n"
                + "Ethanol;64-17-5;200-578-6;H225 H319 H225;;;5,95;;;;;;-0,31;;;Carl Roth GmbH\n"
                + "Wrong numbers;123-45-6;200-000;;;;;;;;;;;;;\n";
            var page = ctx.Render<Import>();
            // The first InputFile takes CSV files, the second JSON backups.
            page.FindComponents<InputFile>()[0].UploadFiles(InputFileContent.CreateFromText(csv, "import.csv"));
            // a wrong check digit and a wrong EC layout deselect the row and tell why
            page.WaitForAssertion(() => Assert.HasCount(2, page.FindAll("#ModalPreview tbody input[type=checkbox]")), Wait);
            var selected = page.FindAll("#ModalPreview tbody input[type=checkbox]").Select(c => c.HasAttribute("checked")).ToList();
            // Only the first row, Ethanol, stays selected.
            CollectionAssert.AreEqual(new[] { true, false }, selected);
            Assert.Contains("Invalid CAS Number format. Invalid EC Number format.", page.Markup);

            // Saves the selected rows only; the second row is not imported.
            Click(page, "Import_CSV_ButtonSave");
            page.WaitForAssertion(() => Assert.Contains("Import_CSV_MessageSuccess", page.Markup), Wait);
            var substance = (await Data.substanceIndex()).Single();
            // The stored CAS keeps its hyphens, and the LogKow value arrives as a decimal.
            Assert.AreEqual(("Ethanol", "64-17-5", -0.31m), (substance.SubstanceName, substance.CAS, substance.Env_PBT_LogKow_Value));
            // Stored H-phrase ids have no "H" prefix; IsSubsetOf lets the duplicate H225 in the
            // file pass however many times it is stored.
            CollectionAssert.IsSubsetOf(new[] { "225", "319" }, substance.Substance_HPhrases.Select(h => h.HPhraseId).ToList());
            // The supplier named in the file was created in the API and linked to the substance.
            Assert.AreEqual(substance.SupplierId, (await Data.supplierIndex()).Single(s => s.SupplierName == "Carl Roth GmbH").Id);

            // the same file again: the name is taken, the row is deselected
            page.FindComponents<InputFile>()[0].UploadFiles(InputFileContent.CreateFromText(csv, "import.csv"));
            page.WaitForAssertion(() => Assert.Contains("Import_CSV_Preview_ErrorNameAlreadyExists", page.Markup), Wait);
            // The first row, Ethanol again, is now deselected because that name already exists for
            // this user.
            Assert.IsFalse(page.FindAll("#ModalPreview tbody input[type=checkbox]")[0].HasAttribute("checked"));
        }

        [TestMethod]
        public async Task JsonExportImportsIntoAnotherAccount()
        {
            await AddSupplier(await SignIn("exporter"), "Brenntag SE");
            // the page hands the file to the browser's downloadFileFromStream, which reads it at once
            string fileName = null, json = null;
            // The stream is read inside the call, because the page may dispose it once the call
            // returns; ??= keeps the first export if the function is called again.
            ctx.JSInterop.SetupVoid("downloadFileFromStream", call =>
            {
                fileName = (string)call.Arguments[0];
                // Only the file's contents are read here; nothing is written to disk.
                json ??= new StreamReader(((DotNetStreamReference)call.Arguments[1]!).Stream).ReadToEnd();
                return true;
            }).SetVoidResult();
            ctx.Render<Export>().Find("#ButtonExport").Click();
            // The click starts the export without waiting for it, so the test polls for the
            // captured contents.
            await Eventually(() => Task.FromResult(json != null));
            StringAssert.StartsWith(fileName, "CsExport-");

            // A second account, now the current one, so the import below stores the data under it.
            await SignIn("importer@example.org", "RoleUser");
            var import = ctx.Render<Import>();
            import.FindComponents<InputFile>()[1].UploadFiles(InputFileContent.CreateFromText(json, "CsExport.json"));
            import.WaitForAssertion(() => Assert.Contains("Import_Json_SuccessMessage", import.Markup), Wait);
            // Only the supplier's name is compared, as the imported copy belongs to the importer.
            Assert.AreEqual("Brenntag SE", (await Data.supplierIndex()).Single().SupplierName);

            // a file that is no backup is refused
            import.FindComponents<InputFile>()[1].UploadFiles(InputFileContent.CreateFromText("no backup", "other.json"));
            import.WaitForAssertion(() => Assert.Contains("Import_Json_ErrorMessage", import.Markup), Wait);
        }

        [TestMethod]
        public async Task DeleteAllRemovesOnesData()
        {
            var other = await SignIn("bystander");
            await AddSupplier(other, "BASF SE");
            // The second SignIn makes "leaver" current, so the page deletes only the data of that
            // account.
            await AddSupplier(await SignIn("leaver"), "Merck KGaA");
            var page = ctx.Render<Export>();
            Click(page, "Export_Deletion_PopupButtonDelete");
            page.WaitForAssertion(() => Assert.Contains("Export_Deletion_SuccessMessage", page.Markup), Wait);
            Assert.IsEmpty(await Data.supplierIndex());
            // supplierIndexById reads another user's data, here showing that the bystander's
            // supplier survived.
            Assert.HasCount(1, await Data.supplierIndexById(other.ToString()));
        }

        /// <summary>
        /// Registering signs the new account in; its first pass through CheckConsent makes it a
        /// normal user, which the administration's user filter and the NormalUser auto-clean read.
        /// </summary>
        [TestMethod]
        public async Task RegisteredAccountBecomesUserAtFirstLogin()
        {
            // The account is created without a role; CheckConsent is expected to add RoleUser.
            var user = new ApplicationUser { Id = Guid.NewGuid().ToString(), UserName = "new@example.org", Email = "new@example.org" };
            await Users.CreateAsync(user);
            // The fake authentication state names the account, which CheckConsent reads instead of
            // a sign-in cookie.
            auth.SetAuthorized(user.UserName);
            var consent = new ConsentInfo();
            await ctx.Services.GetRequiredService<AccountService>().CheckConsent(consent);
            // An account with an e-mail sees no consent banner.
            Assert.AreEqual((true, false), (consent.HasEmail, consent.ShowBanner));
            CollectionAssert.AreEqual(new[] { "RoleUser" }, (await Users.GetRolesAsync(user)).ToList());
        }

        [TestMethod]
        public async Task AdministrationFiltersSetsRolesShowsStatisticsAndDeletes()
        {
            var anonymousName = Guid.NewGuid().ToString();
            // A Guid for a user name, as an anonymous account has.
            var anonymous = await SignIn(anonymousName);
            await AddSupplier(anonymous, "BASF SE");
            var member = await SignIn("member@example.org", "RoleUser");
            // The administrator signs in last, so the page acts as that account.
            await SignIn("admin@example.org", "RoleAdministrator");
            ctx.JSInterop.Setup<bool>("confirm", _ => true).SetResult(true);
            var page = ctx.Render<Administration>();
            // The in-memory store holds exactly these three accounts, one row each.
            page.WaitForAssertion(() => Assert.HasCount(3, page.FindAll("tbody tr")), Wait);
            // The second checkbox of the page is the filter that leaves only the member, the one
            // RoleUser account.
            page.FindAll("input[type=checkbox]")[1].Change(true);
            page.WaitForAssertion(() => Assert.AreEqual("member@example.org", page.Find("tbody tr td").TextContent), Wait);
            // Clearing the filter brings all three rows back for the steps below.
            page.FindAll("input[type=checkbox]")[1].Change(false);

            // one's own account cannot be deleted
            Row(page, "admin@example.org").Click();
            Assert.IsTrue(page.FindAll("button").Single(b => b.TextContent == "UserDelete").HasAttribute("disabled"));
            // UserSave is pressed before the next row is picked.
            Click(page, "UserSave");

            Row(page, "member@example.org").Click();
            // The role checkboxes are changed only after AdminUser has loaded the roles.
            page.WaitForAssertion(() => Assert.IsNotNull(page.FindComponent<AdminUser>().Instance.Roles), Wait);
            page.FindComponent<AdminUser>().Find("input[name=RoleAdmin]").Change(true);
            // The role is stored when the box changes; the store is polled for it.
            await Eventually(async () => await Users.IsInRoleAsync(await Users.FindByIdAsync(member.ToString()), "RoleAdministrator"));
            Click(page, "UserSave");

            // deleting an account deletes its data too
            Row(page, anonymousName).Click();
            // The anonymous account's statistics count the one supplier added above.
            page.WaitForAssertion(() => Assert.AreEqual(1, page.FindComponent<AdminUser>().Instance.Stats?.NoOfSuppliers), Wait);
            Click(page, "UserDelete");
            // Deleting the account also removed its data in the API.
            await Eventually(async () => await Users.FindByIdAsync(anonymous.ToString()) == null);
            Assert.IsEmpty(await Data.supplierIndexById(anonymous.ToString()));
        }

        /// <summary>
        /// Waits until exactly one row holds the name, then queries it again, since rerendering may
        /// replace elements found inside the wait; Single fails if no row or several rows match.
        /// </summary>
        private static AngleSharp.Dom.IElement Row(IRenderedComponent<Administration> page, string userName)
        {
            page.WaitForAssertion(() => page.FindAll("tbody tr").Single(r => r.TextContent.Contains(userName)), Wait);
            return page.FindAll("tbody tr").Single(r => r.TextContent.Contains(userName));
        }

        [TestMethod]
        public async Task DatabaseCheckListsDataWithoutAccount()
        {
            // A Guid with no account; the supplier stored under it is the data without an account
            // that the check should find.
            var zombie = Guid.NewGuid();
            // Added by hand because no SignIn tracks this id; Stop then deletes the supplier.
            users.Add(zombie);
            await AddSupplier(zombie, "Zombie Chemicals");
            var page = ctx.Render<AdminDBCheck>();
            page.WaitForAssertion(() => Assert.IsTrue(page.Instance.Zombies.Any(z => z.UserId == zombie.ToString() && z.Stats.NoOfSuppliers == 1)), Wait);
        }

        [TestMethod]
        public void HPhrasePageShowsRatings()
        {
            var page = ctx.Render<HPhrases>();
            page.WaitForAssertion(() =>
            {
                // Each row's second cell holds the phrase code and its fifth cell the rating.
                var cells = page.FindAll("tbody tr").Select(r => r.Children).First(c => c[1].TextContent == "H225");
                Assert.AreEqual("5", cells[4].TextContent);
                // A rating of 5 for H225 is shown on a red background.
                Assert.Contains("background-color:Red", cells[4].GetAttribute("style"));
            }, Wait);
        }
    }
}
