using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ChemSelectUITest
{
    /// <summary>
    /// Runs against the UI started on http://localhost:5000 (scripts/test.sh starts it).
    /// </summary>
    [TestClass]
    public class StartPageTest
    {
        private static Uri hostUi = new Uri("http://localhost:5000/");

        [TestMethod]
        public async Task StartPageAndConsent()
        {
            using var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = hostUi };

            // The prerendered start page; the consent banner is shown by the Blazor circuit that
            // blazor.server.js opens, once it has found no anonymous id in the browser's storage.
            var page = await client.GetStringAsync("/");
            Assert.Contains("id=\"TippsTricksHeader\"", page);
            Assert.Contains("_framework/blazor.server.js", page);

            // What the banner's consent button opens: AnonLogin creates the anonymous account,
            // signs it in and goes back to the start page.
            var response = await client.GetAsync("AnonLogin?id=" + Guid.NewGuid());
            Assert.AreEqual(HttpStatusCode.Redirect, response.StatusCode);
            Assert.AreEqual("/", response.Headers.Location?.ToString());
            Assert.IsTrue(response.Headers.GetValues("Set-Cookie").Any(c => c.StartsWith(".AspNetCore.Identity.Application=")));
        }

        [TestMethod]
        public async Task PageAndLayoutQueryAccountsAtOnce()
        {
            // Program's own registrations on the test's identity database; one scope is one circuit, in
            // which the administration page reads the accounts while the layout's AccountService checks the consent.
            Directory.SetCurrentDirectory(DataAndAdminJobsTest.UiFolder);
            using var factory = new WebApplicationFactory<ChemSelectUI.Program>().WithWebHostBuilder(b =>
                b.UseContentRoot(DataAndAdminJobsTest.UiFolder).UseSetting("Database:Name", "chemselect_identity_test"));
            using var circuit = factory.Services.CreateScope();
            var page = circuit.ServiceProvider.GetRequiredService<UserManager<ApplicationUser>>();
            var layout = circuit.ServiceProvider.GetRequiredService<AccountService>();
            for (var i = 0; i < 5; i++)
                await Task.WhenAll(page.Users.ToListAsync(), layout.AccountExistAsync(Guid.NewGuid().ToString()));
        }
    }
}
