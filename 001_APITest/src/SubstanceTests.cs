/*
 * Tests the substance endpoints of the API over HTTP. It covers create, read, update and delete,
 * keeping a substance's H-phrase rows in step through three different update routes, paging and
 * search with their counts, and lists filtered by user, supplier and mixture. Each test creates
 * substances for a new user with the base helper and reads them back, so the assertions see what
 * the server stored rather than what was sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Json;
using System.Threading.Tasks;
using ChemSelectLib.ViewModel;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace APITest
{
    [TestClass]
    public class SubstanceTests : ApiTestBase
    {
        [TestMethod]
        public async Task CreateReadUpdateDelete()
        {
            var user = NewUser();
            // The trailing strings become the substance's H-phrase ids, read back below as 301 and
            // 350.
            var created = await AddSubstance(user, "Formaldehyde", "50-00-0", "200-001-8", null, "301", "350");

            var read = await Get<SubstanceViewModel>($"Substance/{created.Id}");
            Assert.AreEqual("Formaldehyde", read.SubstanceName);
            CollectionAssert.AreEqual(new[] { "301", "350" }, HPhraseIds(read));

            // The object that was read is edited and sent whole, so its phrase rows go along
            // unchanged.
            read.SubstanceName = "Formaldehyd";
            read.Remarks = "Aqueous solution";
            await Put($"Substance/{read.Id}", read);
            var updated = await Get<SubstanceViewModel>($"Substance/{read.Id}");
            Assert.AreEqual("Formaldehyd", updated.SubstanceName);
            Assert.AreEqual("Aqueous solution", updated.Remarks);

            // The count route sees the one substance of this new user.
            Assert.AreEqual(1, await Get<int>($"Substance/Paging/User/Count/{user}"));
            (await client.DeleteAsync($"Substance/{read.Id}")).EnsureSuccessStatusCode();
            // A deleted substance answers 404 on read.
            Assert.AreEqual(404, await StatusOf(client.GetAsync($"Substance/{read.Id}")));
        }

        /// <summary>
        /// An update keeps the rows still listed (same row id), removes those left out and adds the
        /// new ones, whether the body carries the stored row ids or not.
        /// </summary>
        [TestMethod]
        public async Task UpdateSyncsHPhraseRows()
        {
            var user = NewUser();
            var created = await AddSubstance(user, "Methanol", "67-56-1", "200-659-6", null, "225", "301", "370");
            var read = await Get<SubstanceViewModel>($"Substance/{created.Id}");
            // The stored row id of 301 is kept to show below that this row survives the update
            // instead of being recreated.
            var kept = read.Substance_HPhrases.Single(x => x.HPhraseId == "301");

            read.Substance_HPhrases.RemoveAll(x => x.HPhraseId == "370");
            // The new row has no Id, so the server has to add it as a new row.
            read.Substance_HPhrases.Add(new Substance_HPhraseViewModel { SubstanceId = read.Id, HPhraseId = "311" });
            await Put($"Substance/{read.Id}", read);

            var updated = await Get<SubstanceViewModel>($"Substance/{read.Id}");
            CollectionAssert.AreEqual(new[] { "225", "301", "311" }, HPhraseIds(updated));
            Assert.AreEqual(kept.Id, updated.Substance_HPhrases.Single(x => x.HPhraseId == "301").Id);

            // This body holds only one new row without an id, so the stored rows 225, 301 and 311
            // are all left out and removed, leaving just 331.
            updated.Substance_HPhrases = new() { new Substance_HPhraseViewModel { SubstanceId = read.Id, HPhraseId = "331" } };
            await Put($"Substance/{read.Id}", updated);
            CollectionAssert.AreEqual(new[] { "331" }, HPhraseIds(await Get<SubstanceViewModel>($"Substance/{read.Id}")));
        }

        /// <summary>
        /// The two row endpoints save before they answer, and the API keeps serving afterwards.
        /// </summary>
        [TestMethod]
        public async Task HPhraseRowEndpointsSaveRows()
        {
            var user = NewUser();
            var created = await AddSubstance(user, "Formaldehyde", "50-00-0", "200-001-8", null, "301", "314");
            var read = await Get<SubstanceViewModel>($"Substance/{created.Id}");
            var row = read.Substance_HPhrases.Single(x => x.HPhraseId == "301");

            // The row's own endpoint changes one phrase: 301 becomes 350 while 314 is untouched.
            row.HPhraseId = "350";
            await Put($"SubstanceHPhrase/{row.Id}", row);
            CollectionAssert.AreEqual(new[] { "314", "350" }, HPhraseIds(await Get<SubstanceViewModel>($"Substance/{read.Id}")));

            // The body lists only the old row id with the new phrase 317. Afterwards 314 is still
            // stored, so this route updates the listed rows and, unlike Substance/{id}, does not
            // remove rows left out.
            read.Substance_HPhrases = new() { new Substance_HPhraseViewModel { Id = row.Id, SubstanceId = read.Id, HPhraseId = "317" } };
            await Put("Substance/UpdateHPhrases", read);
            CollectionAssert.AreEqual(new[] { "314", "317" }, HPhraseIds(await Get<SubstanceViewModel>($"Substance/{read.Id}")));

            // one phrase by id; an unknown substance is an error, not a success
            await Put<object>($"Substance?substanceId={read.Id}&hPhraseId=331", null);
            // The phrase 331 is added to the two already stored.
            CollectionAssert.AreEqual(new[] { "314", "317", "331" }, HPhraseIds(await Get<SubstanceViewModel>($"Substance/{read.Id}")));
            // A random substance id, never created, gives 500.
            Assert.AreEqual(500, await StatusOf(client.PutAsJsonAsync<object>($"Substance?substanceId={Guid.NewGuid()}&hPhraseId=331", null)));
        }

        [TestMethod]
        public async Task PagingCountsAndSearch()
        {
            var user = NewUser();
            // The user's three substances are added out of name order, plus an Acetone of another
            // user that must not appear in any result or count.
            await AddSubstance(user, "Toluene", "108-88-3", "203-625-9", null, "225");
            await AddSubstance(user, "Acetone", "67-64-1", "200-662-2", null, "225", "319");
            await AddSubstance(user, "Ethanol", "64-17-5", "200-578-6", null, "225");
            await AddSubstance(NewUser(), "Acetone", "67-64-1", "200-662-2", null, "225");

            // The two numbers after the user are start index and page size: 0/2 returns Acetone
            // and Ethanol and 2/2 returns Toluene, so together they are sorted by name.
            var first = await Get<List<SubstanceViewModel>>($"Substance/Paging/User/{user}/0/2");
            var second = await Get<List<SubstanceViewModel>>($"Substance/Paging/User/{user}/2/2");
            CollectionAssert.AreEqual(new[] { "Acetone", "Ethanol", "Toluene" }, first.Concat(second).Select(x => x.SubstanceName).ToArray());
            // Paged entries carry their phrase rows: Acetone was given two.
            Assert.AreEqual(2, first[0].Substance_HPhrases.Count);
            Assert.AreEqual(3, await Get<int>($"Substance/Paging/User/Count/{user}"));

            // Search ignores case: TOLU finds Toluene.
            Assert.AreEqual("Toluene", (await Get<List<SubstanceViewModel>>($"Substance/Paging/User/{user}/0/10/TOLU")).Single().SubstanceName);
            Assert.AreEqual(1, await Get<int>($"Substance/Paging/User/Count/{user}/TOLU"));
            // The term also matches CAS numbers: 64-17 is part of Ethanol's 64-17-5 only.
            Assert.AreEqual("Ethanol", (await Get<List<SubstanceViewModel>>($"Substance/Paging/User/{user}/0/10/64-17")).Single().SubstanceName);
            // Worked: 200- matches the EC numbers of Acetone (200-662-2) and Ethanol (200-578-6)
            // but not Toluene's 203-625-9, giving 2.
            Assert.AreEqual(2, await Get<int>($"Substance/Paging/User/Count/{user}/200-"));
            // A term matching nothing gives the count 0.
            Assert.AreEqual(0, await Get<int>($"Substance/Paging/User/Count/{user}/benzene"));
        }

        [TestMethod]
        public async Task ListsByUserSupplierAndMixture()
        {
            var user = NewUser();
            // Only acetone and ethanol get this supplier; toluene gets none.
            var supplier = await AddSupplier(user, "Merck KGaA");
            var acetone = await AddSubstance(user, "Acetone", "67-64-1", "200-662-2", supplier.Id, "225");
            var ethanol = await AddSubstance(user, "Ethanol", "64-17-5", "200-578-6", supplier.Id, "225");
            var toluene = await AddSubstance(user, "Toluene", "108-88-3", "203-625-9", null, "225");
            var mixture = await AddMixture(user, "Thinner", Component(toluene, 70), Component(ethanol, 30));

            var all = await Get<List<SubstanceViewModel>>($"Substance/User/{user}");
            CollectionAssert.AreEqual(new[] { "Acetone", "Ethanol", "Toluene" }, all.Select(x => x.SubstanceName).ToArray());
            // The small model still carries UserId and SupplierId.
            var part = await Get<List<SubstanceSmallViewModel>>($"Substance/Part/User/{user}");
            Assert.IsTrue(part.All(x => x.UserId == user));
            Assert.AreEqual(supplier.Id, part.Single(x => x.Id == acetone.Id).SupplierId);

            // Start index 1 with page size 5 skips Acetone, the first of the supplier's two
            // substances, and returns Ethanol; the count route still counts both.
            var bySupplier = await Get<List<SubstanceViewModel>>($"Substance/Supplier/{user}/{supplier.Id}/1/5");
            Assert.AreEqual("Ethanol", bySupplier.Single().SubstanceName);
            Assert.AreEqual(2, await Get<int>($"Substance/Paging/Supplier/Count/{user}/{supplier.Id}"));

            // The mixture lists the substances used as its components, sorted by name, and leaves
            // out Acetone, which is not a component.
            var byMixture = await Get<List<SubstanceViewModel>>($"Substance/Mixture/{user}/{mixture.Id}");
            CollectionAssert.AreEqual(new[] { "Ethanol", "Toluene" }, byMixture.Select(x => x.SubstanceName).ToArray());
            // A user without data gets an empty list, not an error status.
            Assert.AreEqual(0, (await Get<List<SubstanceViewModel>>($"Substance/User/{NewUser()}")).Count);
        }
    }
}
