/*
 * Signs a browser in under an anonymous account named by the id query value. When the name is
 * unknown, it first creates that account with no email or password and gives it the anonymous
 * role. Only accounts without an email that are not administrators are signed in, and their
 * last-login time is saved first. Every request ends in a redirect to the site root.
 */
using System;
using System.Threading.Tasks;
using ChemSelectUI.Services;

using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.UI;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System.ComponentModel.DataAnnotations;
using System.Text.Encodings.Web;
using ChemSelectUI.Data;
using Microsoft.AspNetCore.Mvc;
using System.Threading;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;

namespace ChemSelectUI.Pages
{
    public class AnonLoginModel : PageModel
    {
        private readonly SignInManager<ApplicationUser> _signInManager;
        private readonly UserManager<ApplicationUser> _userManager;
        private readonly RoleManager<IdentityRole> _roleManager;
        private readonly IUserStore<ApplicationUser> _userStore;
        private readonly ILogger<AnonLoginModel> _logger;


        public AnonLoginModel(
            UserManager<ApplicationUser> userManager,
            RoleManager<IdentityRole> roleManager,
            IUserStore<ApplicationUser> userStore,
            SignInManager<ApplicationUser> signInManager,
            ILogger<AnonLoginModel> logger,
            ILocalStorageService localStorage)
        {
            _signInManager = signInManager;
            _userManager = userManager;
            _roleManager = roleManager;
            _userStore = userStore;
            _logger = logger;
        }

        /// <summary>
        /// Without an id nothing is looked up, and the browser is only sent to the root.
        /// </summary>
        public async Task OnGetAsync(string id)
        {
            if (id != null)
            {
                var identityUser = await _userManager.FindByNameAsync(id);
                if (identityUser == null)
                {
                    // When CreateAsync does not succeed, the null result skips both the role
                    // assignment and the sign-in.
                    identityUser = await GenerateAnonAsync(id);
                    if (identityUser != null)
                    {
                        await _userManager.AddToRoleAsync(identityUser, "RoleAnonymous");
                    }
                }
                // Existing accounts pass through the same check, so the name of a registered
                // account with an email cannot be used here to sign in.
                if (identityUser != null && await IsAnonymousAccountAsync(identityUser))
                {
                    // Saving LastLogin before sign-in keeps a new account from looking never-used
                    // to the periodic cleanup, which removes anonymous accounts that have no login
                    // date.
                    identityUser.LastLogin = DateTime.Now;
                    await _userManager.UpdateAsync(identityUser);
                    // The false flag makes the sign-in cookie non-persistent.
                    await _signInManager.SignInAsync(identityUser, false, null);
                }
            }
            var returnUrl = "/";

            Response.Redirect(returnUrl);
        }

        private async Task<bool> IsAnonymousAccountAsync(ApplicationUser user)
        {
            var email = await _userManager.GetEmailAsync(user);
            return email == null && !await _userManager.IsInRoleAsync(user, "RoleAdministrator");
        }

        private async Task<ApplicationUser?> GenerateAnonAsync(string anon)
        {
            ApplicationUser regUser = new ApplicationUser();
            await _userStore.SetUserNameAsync(regUser, anon, CancellationToken.None);
            var result = await _userManager.CreateAsync(regUser);
            return result.Succeeded ? regUser : null;
        }
    }
}
