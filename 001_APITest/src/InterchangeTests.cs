/*
 * Checks the transfer routes of the API. It covers a backup restored into another user, an export
 * posted back as an import, a re-import over existing data, rejected imports, a CSV import and
 * deleting a whole user. Each test seeds data through AddFormalin or a hand-built import record
 * and calls one Interchange route. It then lists the target user's suppliers, substances, mixtures
 * and use cases to compare. Users come from NewUser, so the base class's cleanup removes their
 * data after each test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Json;
using System.Threading.Tasks;
using ChemSelectLib.Interchange;
using ChemSelectLib.ViewModel;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace APITest
{
    [TestClass]
    public class InterchangeTests : ApiTestBase
    {
        /// <summary>
        /// Formaldehyde (with supplier) and Methanol, and the mixture Formalin of both.
        /// </summary>
        private static async Task<SupplierViewModel> AddFormalin(Guid user)
        {
            // Returns only the supplier. The tests read substances and mixtures back through the
            // per-user list routes.
            var supplier = await AddSupplier(user, "Merck KGaA");
            // H-phrase ids are given here without the "H" prefix. The export lists the same
            // phrases as "H301" and "H350".
            var formaldehyde = await AddSubstance(user, "Formaldehyde", "50-00-0", "200-001-8", supplier.Id, "301", "350");
            var methanol = await AddSubstance(user, "Methanol", "67-56-1", "200-659-6", supplier.Id, "225");
            // Formaldehyde gets a fixed 37. Methanol has no fixed concentration and a range of 10
            // to 15, so both forms of a component go through every transfer.
            await AddMixture(user, "Formalin", Component(formaldehyde, 37), Component(methanol, null, 10, 15));
            return supplier;
        }

        [TestMethod]
        public async Task BackupRestoresIntoAnotherUser()
        {
            var source = NewUser();
            var target = NewUser();
            var supplier = await AddFormalin(source);
            var useCase = new UseCaseViewModel { Id = Guid.NewGuid(), UserId = source, UseCaseName = "Disinfection" };
            await Put($"usecase/{useCase.Id}", useCase);

            // The backup is read as a raw string and posted back as a JSON string body, so the
            // restore route receives the same text it produced.
            var backup = await client.GetStringAsync($"InterChange/Backup?user={source}&version=1.0");
            (await client.PostAsJsonAsync($"InterChange/Restore?UserId={target}", backup)).EnsureSuccessStatusCode();

            // Single proves the restore made exactly one supplier for the target. The Id check
            // after it proves that supplier is a new row and not the source's.
            var restoredSupplier = (await Get<List<SupplierViewModel>>($"Supplier/User/{target}")).Single();
            var substances = await Get<List<SubstanceViewModel>>($"Substance/User/{target}");
            var mixture = (await Get<List<MixtureViewModel>>($"Mixture/User/{target}")).Single();
            Assert.AreNotEqual(supplier.Id, restoredSupplier.Id);
            // This expects the list route to return substances in name order, which is also why
            // substances[0] is Formaldehyde below.
            CollectionAssert.AreEqual(new[] { "Formaldehyde", "Methanol" }, substances.Select(x => x.SubstanceName).ToArray());
            CollectionAssert.AreEqual(new[] { "301", "350" }, HPhraseIds(substances[0]));
            Assert.IsTrue(substances.All(x => x.SupplierId == restoredSupplier.Id));
            // AreEquivalent ignores order. The mixture's components must point at exactly the
            // restored substance ids, not the source ones.
            CollectionAssert.AreEquivalent(substances.Select(x => x.Id).ToArray(), mixture.MixtureSubstances.Select(x => x.SubstanceId).ToArray());
            Assert.AreEqual("Disinfection", (await Get<List<UseCaseViewModel>>($"UseCase/User/{target}")).Single().UseCaseName);
            // The source still counts two substances, so a restore copies the data and leaves the
            // source in place.
            Assert.AreEqual(2, await Get<int>($"Substance/Paging/User/Count/{source}"));
        }

        [TestMethod]
        public async Task ExportImportsIntoAnotherUser()
        {
            var source = NewUser();
            var target = NewUser();
            await AddFormalin(source);

            // The export carries H-phrases with their "H" prefix while the stored ids lack it.
            // This checks the conversion out, and the HPhraseIds check after the import checks it
            // back in.
            var export = await Get<ImportRecord>($"Interchange?user={source}");
            CollectionAssert.AreEqual(new[] { "H301", "H350" }, export.Substances.Single(x => x.SubstanceName == "Formaldehyde").HPhrases.OrderBy(x => x).ToArray());
            (await client.PostAsJsonAsync($"Interchange?user={target}", export)).EnsureSuccessStatusCode();

            var supplierId = (await Get<List<SupplierViewModel>>($"Supplier/User/{target}")).Single().Id;
            var substances = await Get<List<SubstanceViewModel>>($"Substance/User/{target}");
            var mixture = (await Get<List<MixtureViewModel>>($"Mixture/User/{target}")).Single();
            Assert.IsTrue(substances.All(x => x.SupplierId == supplierId));
            CollectionAssert.AreEqual(new[] { "301", "350" }, HPhraseIds(substances[0]));
            // substances[1] is Methanol by name order. Its range maximum of 15 must survive the
            // round trip.
            Assert.AreEqual(15, mixture.MixtureSubstances.Single(x => x.SubstanceId == substances[1].Id).ConcentrationMax);
        }

        /// <summary>
        /// Importing again updates what exists by name: a component left out is removed.
        /// </summary>
        [TestMethod]
        public async Task ReimportReplacesMixtureComponents()
        {
            var user = NewUser();
            await AddFormalin(user);
            var export = await Get<ImportRecord>($"Interchange?user={user}");
            // Methanol is dropped from the mixture only; the substance stays in export.Substances.
            // That is why the substance count below is still 2.
            export.Mixtures[0].Substances.RemoveAll(x => x.SubstanceName == "Methanol");
            export.Mixtures[0].Substances[0].Concentration = 40;

            (await client.PostAsJsonAsync($"Interchange?user={user}", export)).EnsureSuccessStatusCode();

            // Single shows that one component remains, and 40 shows its concentration was updated
            // from 37.
            Assert.AreEqual(40, (await Get<List<MixtureViewModel>>($"Mixture/User/{user}")).Single().MixtureSubstances.Single().Concentration);
            Assert.AreEqual(2, await Get<int>($"Substance/Paging/User/Count/{user}"));
            // One supplier after the re-import shows that the supplier was matched by name and
            // updated, not added again.
            Assert.AreEqual(1, (await Get<List<SupplierViewModel>>($"Supplier/User/{user}")).Count);
        }

        [TestMethod]
        public async Task ImportRejectsUnknownSupplierAndBadBounds()
        {
            var user = NewUser();
            // The supplier named here is not in record.Suppliers, which is what makes the first
            // import fail.
            var benzene = new IcSubstance { SubstanceName = "Benzene", CAS = "71-43-2", EC = "200-753-7", SupplierName = "Merck KGaA", HPhrases = new() { "H225", "H350" } };
            var record = new ImportRecord { Suppliers = new(), Substances = new() { benzene }, Mixtures = new() };
            var response = await client.PostAsJsonAsync($"Interchange?user={user}", record);
            // The failure comes back as status 500 with the supplier named in the body. The count
            // of 0 that follows shows that no substance from the record was kept.
            Assert.AreEqual(500, (int)response.StatusCode);
            StringAssert.Contains(await response.Content.ReadAsStringAsync(), "Supplier Merck KGaA");
            Assert.AreEqual(0, await Get<int>($"Substance/Paging/User/Count/{user}"));

            record.Suppliers.Add(new IcSupplier { SupplierName = "Merck KGaA" });
            // The supplier is now known, but a Concentration of 5 above a ConcentrationMax of 1 is
            // the case this step expects the API to reject.
            record.Mixtures.Add(new IcMixture { MixtureName = "Fuel", Substances = new() { new IcSubstanceForMixture { SubstanceName = "Benzene", Concentration = 5, ConcentrationMax = 1 } } });
            response = await client.PostAsJsonAsync($"Interchange?user={user}", record);
            Assert.AreEqual(500, (int)response.StatusCode);
            StringAssert.Contains(await response.Content.ReadAsStringAsync(), "invalid concentration bounds");
            Assert.AreEqual(0, (await Get<List<MixtureViewModel>>($"Mixture/User/{user}")).Count);
        }

        /// <summary>
        /// An unknown supplier is added once for the importing user, even when another user has a
        /// supplier of that name; series without a phrase get their "no phrase" entry (1, 2, 3).
        /// </summary>
        [TestMethod]
        public async Task CsvImportAddsUnknownSupplierOnce()
        {
            var user = NewUser();
            // A supplier with the CSV's supplier name is made for a different user, so the import
            // must not reuse it.
            var foreign = await AddSupplier(NewUser(), "Sigma-Aldrich Chemie GmbH");
            // The third row repeats the first row's name and carries an error message. The
            // expected names show it stored as "Toluene (imported)" rather than dropped.
            var rows = new List<IcSubstanceCSV>
            {
                Row("Toluene", "108-88-3", "203-625-9", "H225 H304 H315 H336 H361d H373", "2.9", ""),
                Row("Sodium chloride", "7647-14-5", "231-598-3", "", "", ""),
                Row("Toluene", "108-88-3", "203-625-9", "H225", "", "Name already exists. "),
            };

            (await client.PostAsJsonAsync($"InterChange/CSV?user={user}", rows)).EnsureSuccessStatusCode();

            var supplier = (await Get<List<SupplierViewModel>>($"Supplier/User/{user}")).Single();
            var substances = await Get<List<SubstanceViewModel>>($"Substance/User/{user}");
            Assert.AreNotEqual(foreign.Id, supplier.Id);
            Assert.IsTrue(substances.All(x => x.SupplierId == supplier.Id));
            // The list comes back in name order, which puts the renamed duplicate last.
            CollectionAssert.AreEqual(new[] { "Sodium chloride", "Toluene", "Toluene (imported)" }, substances.Select(x => x.SubstanceName).ToArray());
            CollectionAssert.AreEqual(new[] { "1", "2", "3" }, HPhraseIds(substances[0]));
            // The "H" prefixes are stripped from the space-separated statements. "3" lands between
            // "225" and "304" only because HPhraseIds sorts ordinally.
            CollectionAssert.AreEqual(new[] { "225", "3", "304", "315", "336", "361d", "373" }, HPhraseIds(substances[1]));
            // Only the first Toluene row has a vapour pressure, "2.9", and the stored field is
            // expected to hold 401003.
            Assert.AreEqual(401003, substances[1].Expo_VapourPressure);
        }

        /// <summary>
        /// Every column except name, CAS, EC, H statements, vapour pressure and error is left
        /// empty. All rows name the same supplier, the one the test also gives to another user.
        /// </summary>
        private static IcSubstanceCSV Row(string name, string cas, string ec, string hPhrases, string vaporPressure, string error) => new()
        {
            FileVersion = "1", SubstanceName = name, CAS_Number = cas, EC_Number = ec, H_Statements = hPhrases, Inorganic = "", Solid = "",
            VaporPressure_kPa = vaporPressure, WaterSolubility_mg_l = "", AquaticToxicity_mg_l = "", ChronicAquaticToxicity_mg_l = "",
            Biodegradability_tests = "", Degradability_days = "", BCF = "", LogKow = "", LogKoc = "", HalfLifeAir_days = "",
            SupplierName = "Sigma-Aldrich Chemie GmbH", ErrorMessage = error
        };

        [TestMethod]
        public async Task DeleteAllRemovesOnlyThatUser()
        {
            var user = NewUser();
            var other = NewUser();
            // Both users get identical data, so the checks can tell a delete by user from one that
            // matches by name.
            foreach (var owner in new[] { user, other })
            {
                await AddFormalin(owner);
                var useCase = new UseCaseViewModel { Id = Guid.NewGuid(), UserId = owner, UseCaseName = "Disinfection" };
                await Put($"usecase/{useCase.Id}", useCase);
            }
            // IsSubsetOf is used because the User route's list may also hold users from other
            // tests.
            CollectionAssert.IsSubsetOf(new[] { user, other }, await Get<List<Guid>>("User"));

            (await client.DeleteAsync($"Interchange/{user}")).EnsureSuccessStatusCode();

            var users = await Get<List<Guid>>("User");
            Assert.IsFalse(users.Contains(user));
            Assert.IsTrue(users.Contains(other));
            foreach (var list in new[] { "Substance", "Mixture", "Supplier", "UseCase" })
            {
                // The items are read as plain objects since only the count matters. The route name
                // is passed as the assertion message to show which list failed.
                Assert.AreEqual(0, (await Get<List<object>>($"{list}/User/{user}")).Count, list);
            }
            // The other user keeps both of its substances.
            Assert.AreEqual(2, await Get<int>($"Substance/Paging/User/Count/{other}"));
        }
    }
}
