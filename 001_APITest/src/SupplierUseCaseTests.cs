/*
 * Runs create, read, update and delete through the supplier and use case routes. It also checks
 * the refusals: deleting a supplier still named by a substance, and reading ids that do not exist.
 * Each test makes its rows under a fresh user and updates with a PUT to the same Id. It reads back
 * through the per-user list and confirms a delete by a 404 on the single-item route.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ChemSelectLib.ViewModel;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace APITest
{
    [TestClass]
    public class SupplierUseCaseTests : ApiTestBase
    {
        [TestMethod]
        public async Task SupplierCreateReadUpdateDelete()
        {
            var user = NewUser();
            var supplier = await AddSupplier(user, "Merck KGaA");
            // The Responsibility values set by AddSupplier come back unchanged.
            Assert.AreEqual(-1, (await Get<SupplierViewModel>($"Supplier/{supplier.Id}")).ResponsibilityWorker);

            supplier.SupplierName = "Merck Life Science";
            supplier.ResponsibilityWorker = 2;
            // A PUT to the existing Id updates the row. Single on the list afterwards shows that
            // no second supplier was added.
            await Put($"Supplier/{supplier.Id}", supplier);
            var updated = (await Get<List<SupplierViewModel>>($"Supplier/User/{user}")).Single();
            Assert.AreEqual(supplier.Id, updated.Id);
            Assert.AreEqual("Merck Life Science", updated.SupplierName);
            Assert.AreEqual(2, updated.ResponsibilityWorker);

            (await client.DeleteAsync($"Supplier/{supplier.Id}")).EnsureSuccessStatusCode();
            Assert.AreEqual(404, await StatusOf(client.GetAsync($"Supplier/{supplier.Id}")));
        }

        /// <summary>
        /// A supplier that a substance still names is not deleted (the UI checks this first).
        /// </summary>
        [TestMethod]
        public async Task SupplierInUseIsNotDeleted()
        {
            var user = NewUser();
            var supplier = await AddSupplier(user, "Brenntag SE");
            // The substance refers to the supplier through SupplierId, which the Substance table's
            // foreign key ties to Supplier.
            await AddSubstance(user, "Sodium chloride", "7647-14-5", "231-598-3", supplier.Id, "1", "2", "3");

            // The refused delete answers 500. The GET after it still finds the supplier, showing
            // nothing was removed.
            Assert.AreEqual(500, await StatusOf(client.DeleteAsync($"Supplier/{supplier.Id}")));
            Assert.AreEqual(200, await StatusOf(client.GetAsync($"Supplier/{supplier.Id}")));
        }

        [TestMethod]
        public async Task UseCaseCreateReadUpdateDelete()
        {
            var user = NewUser();
            // Several exposure fields are set, so the read-back checks that they are stored and
            // returned.
            var useCase = new UseCaseViewModel { Id = Guid.NewGuid(), UserId = user, UseCaseName = "+Scenario", Expo_Relevance_2_IsProcessAid = true, Expo_Worker_Laboratory = 418001, Expo_Worker_Waste_Manual = 1 };
            await Put($"usecase/{useCase.Id}", useCase);
            var read = await Get<UseCaseViewModel>($"usecase/{useCase.Id}");
            Assert.AreEqual(418001, read.Expo_Worker_Laboratory);
            Assert.AreEqual(1, read.Expo_Worker_Waste_Manual);

            // The object read from the API is edited and sent back, so the fields not touched here
            // keep their stored values.
            read.UseCaseName = "Surface cleaning";
            read.Expo_Use = true;
            await Put($"usecase/{read.Id}", read);
            var listed = (await Get<List<UseCaseViewModel>>($"UseCase/User/{user}")).Single();
            Assert.AreEqual("Surface cleaning", listed.UseCaseName);
            Assert.IsTrue(listed.Expo_Use);

            (await client.DeleteAsync($"UseCase/{read.Id}")).EnsureSuccessStatusCode();
            Assert.AreEqual(404, await StatusOf(client.GetAsync($"usecase/{read.Id}")));
        }

        [TestMethod]
        public async Task UnknownIdsAnswerNotFound()
        {
            // Route casing varies between entries. A random Guid is expected to match no row in
            // any table.
            foreach (var path in new[] { "Substance", "mixture", "Supplier", "usecase" })
            {
                Assert.AreEqual(404, await StatusOf(client.GetAsync($"{path}/{Guid.NewGuid()}")), path);
            }
        }
    }
}
