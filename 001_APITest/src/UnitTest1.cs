using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using ChemSelectLib.DbModel;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Newtonsoft.Json;

namespace APITest
{
    /// <summary>
    /// This test run on these terms
    /// 1, ready to ensure enviornment (container start and you know the ip address to test)
    /// 2, locate data to test (seed to remote database) this might vary because not identical type of database
    /// 3, clean invironment after test (if test failed can stay)
    /// </summary>
    [TestClass]
    public class UnitTest1
    {
        private static Uri hostApi = new Uri("http://localhost:6500/api/v1/HPhrase");
        /// <summary>
        /// One HttpClient is shared by every test, so all requests go to the same host and nothing
        /// is disposed between tests.
        /// </summary>
        private static HttpClient client = new();


        public static async Task<string> TestConnection()
        {
            var response = await client.GetAsync(hostApi);
            // A non-success status throws here, so an error body is never parsed as a phrase list.
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStringAsync();
        }

        [TestMethod]
        public async Task TestMethod1()
        {
            var response = await client.DeleteAsync(hostApi);
            response.EnsureSuccessStatusCode();
        }


        [TestMethod]
        public async Task TestMethod2()
        {
            var response = await TestConnection();
            // Expects the store to be empty, which holds only after TestMethod1 has run the
            // delete. A null result makes the comparison false, so the test fails.
            Assert.IsTrue(JsonConvert.DeserializeObject<List<HPhrase>>(response)?.Count == 0);
        }

        [TestMethod]
        public async Task TestMethod3()
        {
            var s = new StringContent(JsonConvert.SerializeObject(new List<HPhrase>()), Encoding.UTF8, "application/json");
            var response = await client.PutAsync(hostApi, s);
            response.EnsureSuccessStatusCode();
            var result = await TestConnection();
            // The count must exceed 80 after the put. A null list also fails.
            Assert.IsTrue(JsonConvert.DeserializeObject<List<HPhrase>>(result)?.Count > 80);
        }
    }
}
