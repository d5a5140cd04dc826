/*
 * Tests the mixture and component endpoints of the API over HTTP. Each test makes substances for a
 * user from NewUser() with the base class helpers and builds a mixture from them. It then changes,
 * reads and deletes the mixture or its components and checks the stored values and status codes.
 * Counts and lists are read per user, so they hold only the rows that test created.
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
    public class MixtureTests : ApiTestBase
    {
        [TestMethod]
        public async Task MixtureWithTwoComponents()
        {
            var user = NewUser();
            var formaldehyde = await AddSubstance(user, "Formaldehyde", "50-00-0", "200-001-8", null, "301", "350");
            var methanol = await AddSubstance(user, "Methanol", "67-56-1", "200-659-6", null, "225");
            // Formaldehyde gets the single concentration 37. Methanol gets none, only a range
            // whose upper end, 15, comes back below as ConcentrationMax.
            var mixture = await AddMixture(user, "Formalin", Component(formaldehyde, 37), Component(methanol, null, 10, 15));

            // The component can be picked by Concentration == 37 only because methanol's component
            // has no single value; it carries its substance, whose name is read through it.
            Assert.AreEqual("Formaldehyde", mixture.MixtureSubstances.Single(x => x.Concentration == 37).Substance.SubstanceName);
            Assert.IsTrue(mixture.IsChanged);
            Assert.AreEqual(15, mixture.MixtureSubstances.Single(x => x.SubstanceId == methanol.Id).ConcentrationMax);
            // The user is new, so the list of that user's mixtures holds exactly this one.
            Assert.AreEqual("Formalin", (await Get<List<MixtureViewModel>>($"Mixture/User/{user}")).Single().MixtureName);

            // The components go back without their substances, as the component form builds them.
            mixture.MixtureName = "Formalin 37%";
            mixture.MixtureSubstances.ForEach(x => x.Substance = null);
            // The H-phrase rows are replaced as a whole. The read-back shows only 350 and still
            // two components, so sending components without their substances does not drop them.
            mixture.Mixture_HPhrases = new() { new Mixture_HPhraseViewModel { MixtureId = mixture.Id, HPhraseId = "350" } };
            await Put($"Mixture/{mixture.Id}", mixture);
            var updated = await Get<MixtureViewModel>($"mixture/{mixture.Id}");
            Assert.AreEqual("Formalin 37%", updated.MixtureName);
            Assert.AreEqual("350", updated.Mixture_HPhrases.Single().HPhraseId);
            Assert.AreEqual(2, updated.MixtureSubstances.Count);
            // picked for the comparison
            await Put($"Mixture/Selected/{mixture.Id}", true);
            // Reading the mixture again shows that the flag was stored, not only accepted.
            Assert.IsTrue((await Get<MixtureViewModel>($"mixture/{mixture.Id}")).IsSelected);

            (await client.DeleteAsync($"Mixture/{mixture.Id}")).EnsureSuccessStatusCode();
            // After the delete, the mixture answers 404 and its component list is empty, while the
            // user still has two substances: deleting a mixture removes its components but keeps
            // the substances.
            Assert.AreEqual(404, await StatusOf(client.GetAsync($"mixture/{mixture.Id}")));
            Assert.AreEqual(0, (await Get<List<MixtureSubstanceViewModel>>($"Component/{mixture.Id}")).Count);
            Assert.AreEqual(2, await Get<int>($"Substance/Paging/User/Count/{user}"));
        }

        /// <summary>
        /// An update of a component changes its concentrations only; delete answers 204, then 404.
        /// </summary>
        [TestMethod]
        public async Task ComponentUpdateAndDelete()
        {
            var user = NewUser();
            var acetone = await AddSubstance(user, "Acetone", "67-64-1", "200-662-2", null, "225", "319");
            var ethanol = await AddSubstance(user, "Ethanol", "64-17-5", "200-578-6", null, "225");
            // Ethanol's component is added first, yet the check below expects the acetone
            // component first.
            var mixture = await AddMixture(user, "Cleaner", Component(ethanol, 50), Component(acetone, 20));

            var component = mixture.MixtureSubstances.Single(x => x.SubstanceId == acetone.Id);
            component.Concentration = null;
            component.ConcentrationMin = 10;
            component.ConcentrationMax = 30;
            // This new substance id is sent, but the id check below still finds acetone, so the
            // component stays linked to its substance.
            component.SubstanceId = ethanol.Id;
            await Put($"Component/{component.Id}", component);

            var components = await Get<List<MixtureSubstanceViewModel>>($"Component/{mixture.Id}");
            CollectionAssert.AreEqual(new[] { acetone.Id, ethanol.Id }, components.Select(x => x.SubstanceId).ToArray());
            // The single value is stored as null, so after the update only the range 10 to 30
            // describes the component.
            Assert.IsNull(components[0].Concentration);
            Assert.AreEqual(30, components[0].ConcentrationMax);

            Assert.AreEqual(204, await StatusOf(client.DeleteAsync($"Component/{component.Id}")));
            Assert.AreEqual(404, await StatusOf(client.DeleteAsync($"Component/{component.Id}")));
            // Only ethanol's component is left in the mixture.
            Assert.AreEqual(ethanol.Id, (await Get<List<MixtureSubstanceViewModel>>($"Component/{mixture.Id}")).Single().SubstanceId);

            // A component of a mixture that does not exist is not stored, and the caller is told so.
            var orphan = Component(ethanol, 5);
            orphan.MixtureId = Guid.NewGuid();
            // The missing parent mixture gives 500, not a 4xx status.
            Assert.AreEqual(500, await StatusOf(client.PutAsJsonAsync($"Component/{orphan.Id}", orphan)));
        }
    }
}
