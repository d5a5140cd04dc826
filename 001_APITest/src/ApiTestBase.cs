/*
 * Helpers for the test classes that drive the API over HTTP. Each helper builds a view model and
 * sends it as JSON with PUT. Where the server assigns or reshapes data, the helper reads it back
 * with GET. Tests call NewUser for each owner they need. After each test, RemoveUsers walks those
 * ids and deletes each user's data through the Interchange route. All requests share one static
 * HttpClient, so routes are written relative to its base address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using ChemSelectLib.ViewModel;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace APITest
{
    /// <summary>
    /// Calls the running API the way the UI's RestService does (JSON bodies, same routes). Every
    /// test works under users of its own, and all their data is deleted after the test, so no
    /// substance or mixture is left pointing at an H-phrase when UnitTest1 deletes them all.
    /// </summary>
    public abstract class ApiTestBase
    {
        /// <summary>
        /// Static, so every test instance reuses one client. The trailing slash on the base address
        /// lets relative paths such as "Supplier/..." append to it instead of replacing its last
        /// segment.
        /// </summary>
        protected static readonly HttpClient client = new() { BaseAddress = new Uri("http://localhost:6500/api/v1/") };
        /// <summary>
        /// Filled only by NewUser. MSTest creates a new instance for each test method, so this list
        /// holds just the current test's users.
        /// </summary>
        private readonly List<Guid> users = new();

        protected Guid NewUser()
        {
            var user = Guid.NewGuid();
            users.Add(user);
            return user;
        }

        /// <summary>
        /// Runs after each test. A failing delete throws and fails the test, and the users after it
        /// in the list are not deleted.
        /// </summary>
        [TestCleanup]
        public async Task RemoveUsers()
        {
            foreach (var user in users)
            {
                (await client.DeleteAsync($"Interchange/{user}")).EnsureSuccessStatusCode();
            }
        }

        protected static async Task<T> Get<T>(string path)
        {
            var response = await client.GetAsync(path);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadFromJsonAsync<T>();
        }

        protected static async Task Put<T>(string path, T body) => (await client.PutAsJsonAsync(path, body)).EnsureSuccessStatusCode();

        /// <summary>
        /// Returns the status as a number instead of throwing, for tests that expect 404 or 500.
        /// </summary>
        protected static async Task<int> StatusOf(Task<HttpResponseMessage> call) => (int)(await call).StatusCode;

        protected static async Task<SubstanceViewModel> AddSubstance(Guid user, string name, string cas, string ec, Guid? supplierId, params string[] hPhraseIds)
        {
            // The Id is chosen here and sent in the route, and the object is not read back.
            // Callers such as Component therefore rely on the server keeping this Id.
            var substance = new SubstanceViewModel { Id = Guid.NewGuid(), UserId = user, SubstanceName = name, CAS = cas, EC = ec, SupplierId = supplierId };
            substance.Substance_HPhrases = hPhraseIds.Select(h => new Substance_HPhraseViewModel { SubstanceId = substance.Id, HPhraseId = h }).ToList();
            await Put($"Substance/{substance.Id}", substance);
            return substance;
        }

        protected static async Task<SupplierViewModel> AddSupplier(Guid user, string name)
        {
            // The supplier is sent to the empty-Guid route with no Id, so its new Id is not known
            // here. It is found again by name in the user's list, and Single throws if the user
            // has two suppliers with that name.
            await Put($"Supplier/{Guid.Empty}", new SupplierViewModel { UserId = user, SupplierName = name, ResponsibilityEnvironment = -1, ResponsibilitySocial = -1, ResponsibilityWorker = -1 });
            return (await Get<List<SupplierViewModel>>($"Supplier/User/{user}")).Single(x => x.SupplierName == name);
        }

        protected static async Task<MixtureViewModel> AddMixture(Guid user, string name, params MixtureSubstanceViewModel[] components)
        {
            // The mixture is stored first so that each component PUT below can refer to its
            // MixtureId. The final GET returns the mixture with its components as the server holds
            // them.
            var mixture = new MixtureViewModel { Id = Guid.NewGuid(), UserId = user, MixtureName = name, IsChanged = true };
            mixture.Mixture_HPhrases.Add(new Mixture_HPhraseViewModel { MixtureId = mixture.Id, HPhraseId = "-1" });
            await Put($"Mixture/{mixture.Id}", mixture);
            foreach (var component in components)
            {
                // The component objects passed in are changed in place: each gets a new Id and
                // this mixture's Id.
                component.Id = Guid.NewGuid();
                component.MixtureId = mixture.Id;
                await Put($"Component/{component.Id}", component);
            }
            return await Get<MixtureViewModel>($"mixture/{mixture.Id}");
        }

        protected static MixtureSubstanceViewModel Component(SubstanceViewModel substance, decimal? concentration, decimal? min = null, decimal? max = null) =>
            new() { SubstanceId = substance.Id, Concentration = concentration, ConcentrationMin = min, ConcentrationMax = max };

        /// <summary>
        /// The ordinal sort makes the order predictable for CollectionAssert.AreEqual. For example,
        /// {"350","301"} becomes {"301","350"}, and "3" sorts before "304".
        /// </summary>
        protected static string[] HPhraseIds(SubstanceViewModel substance) => substance.Substance_HPhrases.Select(x => x.HPhraseId).OrderBy(x => x, StringComparer.Ordinal).ToArray();
    }
}
