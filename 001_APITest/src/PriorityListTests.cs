/*
 * Queries the read-only list routes of the API and checks single fields of the JSON answers.
 * Newtonsoft's JToken is used so no model types are needed. Most lists go through AssertListed,
 * which asks for a listed number, an unknown one and the listed number minus its first character.
 * It expects the field to be empty for the last two. Lists with other answer shapes, the picklist
 * and the template download have their own checks. The class has its own client and no base class,
 * so it creates no users and cleans nothing up.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Newtonsoft.Json.Linq;

namespace APITest
{
    /// <summary>
    /// Looks substances up on the priority lists of the base data: a listed CAS number returns its
    /// entry, an unknown one or a part of a listed one the empty answer of the controller.
    /// </summary>
    [TestClass]
    public class PriorityListTests
    {
        /// <summary>
        /// A CAS-shaped value that the tests expect to be absent from every list.
        /// </summary>
        private const string Unknown = "1-1-1";
        private static readonly HttpClient client = new() { BaseAddress = new Uri("http://localhost:6500/api/v1/") };

        /// <summary>
        /// Parses the body loosely, so each test can index objects by field name or cast arrays as
        /// needed.
        /// </summary>
        private static async Task<JToken> GetAsync(string path)
        {
            var response = await client.GetAsync(path);
            response.EnsureSuccessStatusCode();
            return JToken.Parse(await response.Content.ReadAsStringAsync());
        }

        private static async Task AssertListed(string list, string cas, string field, string expected)
        {
            Assert.AreEqual(expected, (string)(await GetAsync(list + "/" + cas))[field]);
            Assert.AreEqual("", (string)(await GetAsync(list + "/" + Unknown))[field]);
            // For example, "80-05-7" becomes "0-05-7", which must not match the listed entry.
            Assert.AreEqual("", (string)(await GetAsync(list + "/" + cas.Substring(1)))[field]);
        }

        [TestMethod]
        public Task CandidateList() => AssertListed("CandidateList", "80-05-7", "eu", "201-245-8");

        [TestMethod]
        public Task ClpListByCas() => AssertListed("ClpList", "50-00-0", "ec", "200-001-8");

        [TestMethod]
        public Task ClpListByEc() => AssertListed("ClpList/ClpByECnumber", "200-001-8", "cas", "50-00-0");

        [TestMethod]
        public async Task EdList()
        {
            // This list answers with an array, so a miss is an empty array instead of an object
            // with an empty field.
            Assert.AreEqual("Yes", (string)(await GetAsync("EdList/80-05-7"))[0]["health"]);
            Assert.AreEqual(0, ((JArray)await GetAsync("EdList/" + Unknown)).Count);
            Assert.AreEqual(0, ((JArray)await GetAsync("EdList/0-05-7")).Count);
        }

        [TestMethod]
        public Task KmrList() => AssertListed("KmrList", "50-00-0", "stoff", "Formaldehyd");

        [TestMethod]
        public Task MontrealList() => AssertListed("MontrealList", "75-69-4", "cas", "75-69-4");

        [TestMethod]
        public Task PopList() => AssertListed("PopList", "58-89-9", "eg", "200-401-2");

        [TestMethod]
        public Task ReachAnnex17List() => AssertListed("ReachAnnex17List", "71-43-2", "cas", "71-43-2");

        [TestMethod]
        public async Task SinList()
        {
            Assert.AreEqual("Formaldehyd", (string)(await GetAsync("SinList/50-00-0/200-001-8"))["stoffname"]);
            // The lookup takes a CAS and an EC number in the path. A miss returns an object whose
            // cas field is empty.
            Assert.AreEqual("", (string)(await GetAsync("SinList/" + Unknown + "/" + Unknown))["cas"]);
        }

        [TestMethod]
        public Task StrukturverwandtList() => AssertListed("StrukturverwandtList", "80-09-1", "casNumber", "80-09-1");

        [TestMethod]
        public Task TedxColbornList() => AssertListed("TedxColborn", "80-05-7", "casNos", "80-05-7");

        [TestMethod]
        public async Task TreibhauspotenzialList()
        {
            await AssertListed("TreibhauspotenzialList", "74-82-8", "stoffname", "Methan");
            // Without a number in the path, the route returns the whole list.
            Assert.IsTrue(((JArray)await GetAsync("TreibhauspotenzialList")).Count > 1);
        }

        [TestMethod]
        public async Task Picklist()
        {
            var rows = (JArray)await GetAsync("Picklist/401");
            Assert.IsTrue(rows.Count > 1);
            // Every row must carry the requested picklist id and a non-empty idLocalize.
            Assert.IsTrue(rows.All(x => (int)x["picklistId"] == 401 && !string.IsNullOrEmpty((string)x["idLocalize"])));
        }

        [TestMethod]
        public async Task ImportTemplateDownload()
        {
            var bytes = await client.GetByteArrayAsync("Interchange/download");
            // An xlsx file is a zip archive
            Assert.AreEqual("PK", System.Text.Encoding.ASCII.GetString(bytes, 0, 2));
        }
    }
}
