/*
 * Account handling for the UI. AccountService reads the signed-in identity and an anonymous id
 * kept in browser local storage to decide whether a visitor has consented. It fills a ConsentInfo
 * with what to display, records consent as a claim, keeps last-login times and remembers the
 * current user name and GUID id. AccountService2 removes accounts together with their stored data,
 * counts a user's records and lists role members minus administrators, which the maintenance
 * service uses. CurrentSupplierService holds one selected supplier id, and EmailSender delivers
 * HTML mail through an SMTP server on the local machine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ChemSelectUI.Data;
using ChemSelectLib.ViewModel;

using Microsoft.Extensions.Logging;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.UI.Services;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components;
using System.Security.Claims;
using System.Net;
using MimeKit;
using MailKit.Net.Smtp;
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Authorization;
using Blazored.LocalStorage;
using Microsoft.Extensions.Localization;
using System.Net.NetworkInformation;

namespace ChemSelectUI.Services
{
    /// <summary>
    /// Filled in place by CheckConsent; members start as false or null, and each branch sets only
    /// the ones it needs.
    /// </summary>
    public class ConsentInfo
    {
        public bool ShowBanner;
        public bool HasEmail;
        public string? AnonId;
        public string? ShowName;
    }

    public class AccountService
    {

        /// <summary>
        /// Key under which CheckConsent reads the anonymous id from browser local storage.
        /// </summary>
        public static readonly string AnonymousIdentifier = "anon.chemselect.zenterix.de"; // any string that will not be an email (no @)
        /// <summary>
        /// Claim type whose value is the consent timestamp; its presence on an account also marks
        /// that the account's first login has been handled.
        /// </summary>
        public static readonly string ConsentType = "ConsentDate"; 

        // ASP services
        private UserManager<ApplicationUser>? _userManager;
        private ILogger<AccountService> _logger;
        private NavigationManager _navigationManager;
        private ILocalStorageService _localStorage;
        private AuthenticationStateProvider _authenticationStateProvider;
        private readonly LocService _loc;


        /// <summary>
        /// Role names; AnonLogin and the maintenance service use the same strings as literals.
        /// </summary>
        public static readonly string RoleAnonymous = "RoleAnonymous";
        public static readonly string RoleUser = "RoleUser";
        public static readonly string RoleAdministrator = "RoleAdministrator";

        public AccountService(UserManager<ApplicationUser>? userManager, ILogger<AccountService> logger, 
                                NavigationManager navigationManager,
                                ILocalStorageService localStorage, AuthenticationStateProvider authenticationStateProvider,
                                LocService localizer)
        {
            _userManager = userManager;
            _logger = logger;
            _navigationManager = navigationManager;
            _localStorage = localStorage;
            _authenticationStateProvider = authenticationStateProvider;
            _loc = localizer;
        }

        private string? _username;
        public string? UserName
        {
            get { return _username; }
            set { 
                  _logger.LogTrace("SET UserName "+value); 
                  _username = value; 
                  // at this point we can generate the correct user id
                  SetUserId();
                }
        }

        private Guid _anonId = Guid.Empty;

        private Guid _userId = Guid.Empty;
        public Guid UserId { 
            get { return _userId; } 
            }

        /// <summary>
        /// A property setter cannot await, so this runs the async lookup on the thread pool and
        /// blocks for the result. A null name, a failed lookup, an unknown user or an id that is
        /// not a GUID all leave _userId at its previous value, which starts as Guid.Empty.
        /// </summary>
        private void SetUserId()
        {
            if (_username != null)
            {
                string name = _username;
                ApplicationUser? user = null;
                try
                {
                    user = Task.Run(() => _userManager.FindByNameAsync(name)).GetAwaiter().GetResult();
                }
                catch (Exception e)
                {
                    _logger.LogWarning(e, "Lookup of "+name+" failed");
                }
                if (user != null)
                {
                    try
                    {
                        _userId = new Guid(user.Id);
                        _logger.LogTrace($"Set UserId {_userId}");
                    }
                    catch (Exception e)
                    {
                        _logger.LogWarning(e, "UserId of "+_username+" was expected to be a GUID");
                    }
                }
            }
        }


        /// <summary>
        /// Blocks on the lookup; returns false when no name is set or no account exists, and true
        /// only when the account has an email.
        /// </summary>
        public bool UserHasEmail()
        {
            bool hasEmail = false;
            if (_username != null)
            {
                Task.Run(async () => {
                                    var user = await _userManager.FindByNameAsync(_username);
                                    if (user != null)
                                    {
                                        var email = await _userManager.GetEmailAsync(user);
                                        hasEmail = email != null; 
                                    }
                            }).Wait();
                Console.WriteLine($"UserHasEmail? {hasEmail} ");
            }
            return hasEmail;
        }

        public async Task<bool> AccountExistAsync(string? name)
        {
            if (name == null) return false;
            var user = await _userManager.FindByNameAsync(name);
            return (user != null);
        }

        /// <summary>
        /// Null for a null name, an unknown account or an account without email; CheckConsent
        /// treats a non-null result as a signed-in registered user.
        /// </summary>
        public async Task<string?> AccountHasEmail(string? name)
        {
            if (name != null)
            {
                var user = await _userManager.FindByNameAsync(name);
                if (user != null)
                {
                    var email = await _userManager.GetEmailAsync(user);
                    return email;
                }
            }
            return null;
        }

        public async Task<bool> AccountConfirmed(string? name)
        {
            if (name != null)
            {
                var user = await _userManager.FindByNameAsync(name);
                if (user != null)
                {
                    var confirm = await _userManager.IsEmailConfirmedAsync(user);
                    return confirm;
                }
            }
            return false;
        }

        /// <summary>
        /// Each call adds another consent claim, and HasConsentDate returns whichever matching
        /// claim comes first; null names and unknown accounts are ignored.
        /// </summary>
        public async Task SetConsentDate(string? userIdentityName)
        {
            if (userIdentityName != null)
            {
                // ToString renders local time in the current culture's format, so the stored text
                // depends on the server culture.
                string date = DateTime.Now.ToString();
                Claim? claim = new Claim(ConsentType, date);
                var user = await _userManager.FindByNameAsync(userIdentityName);
                if (user != null)
                {
                    _logger.LogTrace("Set claim "+claim.Type+"/"+claim.Value);
                    await _userManager.AddClaimAsync(user, claim);
                }
            }
        }

        /// <summary>
        /// Returns the first consent claim's value, or null when the name is null, the account is
        /// unknown or no such claim exists.
        /// </summary>
        public async Task<string?> HasConsentDate(string? userIdentityName)
        {
            if (userIdentityName != null)
            {
                var user = await _userManager.FindByNameAsync(userIdentityName);
                if (user != null)
                {
                    IList<Claim> claims = await _userManager.GetClaimsAsync(user);
                    foreach (var c in claims)
                    {
                        if (c.Type == ConsentType) return c.Value;
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Decides the visitor's state from the signed-in name, the stored anonymous id and the
        /// consent claim. The branches are tested in order and the first match wins, so each later
        /// branch may assume the earlier ones failed. For example, a visitor who is not signed in,
        /// with a stored id whose account has a consent claim, skips the first three branches and
        /// reconnects under that id.
        /// </summary>
        public async Task CheckConsent(ConsentInfo consentInfo)
        {            
            AuthenticationState authState = await _authenticationStateProvider.GetAuthenticationStateAsync();
            ClaimsPrincipal? user = authState.User;
            string? userIdentityName = user?.Identity?.Name;
            // Null when the browser has never stored an id; each helper below treats a null name
            // as absent.
            string anonId = await _localStorage.GetItemAsync<string>(AccountService.AnonymousIdentifier);
            string? consentDate = await HasConsentDate(anonId);
            string? email = await AccountHasEmail(userIdentityName);
            bool anonIdHasAccount = await AccountExistAsync(anonId);
            _logger.LogTrace($"Name {userIdentityName}, Anon {anonId}, anonIdHasAccount {anonIdHasAccount}, consentDate {consentDate}, email {email}");

            // logged in as user
            if (email != null)
            {
                // A non-null email means the signed-in name is a registered account, whatever
                // local storage holds.
                consentInfo.ShowName = email;
                consentInfo.HasEmail = true;
                var hasWritten = await AccountConfirmed(userIdentityName);
                if (!hasWritten)
                {
                    consentInfo.ShowName = email+" ("+_loc.Localize("unconfirmed")+")";
                }
                // if not, set 
                consentDate = await HasConsentDate(userIdentityName);
                // No consent claim yet means this is the account's first handled login, so consent
                // is recorded and the user role is added; later logins find the claim and skip
                // both.
                if (consentDate == null)
                {
                    await SetConsentDate(userIdentityName);
                    // first login of a registered account: it is a normal user from now on (anonymous accounts get their role in AnonLogin)
                    await _userManager.AddToRoleAsync((await _userManager.FindByNameAsync(userIdentityName))!, RoleUser);
                }
                _logger.LogTrace("StateHasChanged "+consentInfo.ShowName);

                await SetLastLogin(userIdentityName);
                UserName = userIdentityName;
            }
            // not logged in
            else if (anonId == null || (anonId != null && !anonIdHasAccount)) 
            {
                // Reached when no email was found and the stored id is missing or has no account,
                // which also covers a signed-in name without an email; only the banner flag and
                // the id are set, nothing is written.
                consentInfo.ShowBanner = true;
                consentInfo.AnonId = anonId;
                _logger.LogTrace("StateHasChanged "+anonId+ " ShowBanner");
            }
            // anonId is in use, but we have no consent date yet
            else if (anonId != null && anonIdHasAccount && consentDate == null) 
            {
                // only needed for old anons, we do not offer setting the date for users
                await SetConsentDate(anonId);
                // The stored id has an account here, so consent is recorded now instead of showing
                // the banner; unlike the reconnect branch, the last-login time is not refreshed.
                consentInfo.ShowName = anonId;    
                _logger.LogTrace("StateHasChanged "+anonId+ " Consented");
                UserName = anonId ;
            }


            // re-connect with the anon id
            else if ((userIdentityName != null && anonId != null && consentDate != null && userIdentityName == anonId) ||
                     (userIdentityName == null && anonId != null && consentDate != null))
            {
                // Reached with an existing, consented anonymous account when the visitor is either
                // not signed in or signed in under that same id.
                consentInfo.ShowName = anonId;    
                _logger.LogTrace("StateHasChanged "+anonId+ " Consented Re-connect");
                // Refreshing LastLogin keeps an active anonymous account out of the age-based
                // cleanup.
                await SetLastLogin(anonId);
                UserName = anonId ;
            }
            // first logon with login name not anon, but name is not yet present in DB
            else if (userIdentityName != null && anonId != null && userIdentityName != anonId && 
                        (await AccountExistAsync(userIdentityName)) == false)
            {
                // The stored id has a consented account and the signed-in name differs from it; a
                // full reload to AnonLogin creates the missing account for that name and signs it
                // in, with the name escaped for the query string.
                consentInfo.ShowName = userIdentityName;    
                _logger.LogTrace("Login "+userIdentityName);
            _navigationManager.NavigateTo("AnonLogin?id="+Uri.EscapeDataString(userIdentityName), true);
            }

            else
            {
                // unhandled
                _logger.LogError("Unhandled situation");
            }
        }


        /// <summary>
        /// A null name is ignored, while an unknown name is logged as an error.
        /// </summary>
        private async Task SetLastLogin(string? name)
        {
            if (name != null)
            {
                var user = await _userManager.FindByNameAsync(name);
                if (user != null)
                {
                    user.LastLogin = DateTime.Now;
                    await _userManager.UpdateAsync(user);
                }
                else
                {
                    _logger.LogError("No DB entry for "+name+"!");
                }
            }
        }

    }


    /// <summary>
    ///  Deal with data services
    /// </summary>
    public class AccountService2
    {
        // ASP services
        private UserManager<ApplicationUser>? _userManager;
        private ILogger<AccountService> _logger;
        private IDataService _dataService;

        public AccountService2(UserManager<ApplicationUser>? userManager, ILogger<AccountService> logger,
            IDataService dataService) {
            _userManager = userManager;
            _logger = logger;
            _dataService = dataService;
        }

        /// <summary>
        /// Looks the account up by id and deletes its stored data only when the id parses as a
        /// GUID, then deletes the identity account in either case; a null or unknown id does
        /// nothing.
        /// </summary>
        public async Task DeleteUserAsync(string? userId)
        {
            if (userId != null)
            {
                var user = await _userManager.FindByIdAsync(userId);
                if (user != null)
                {
                    if (System.Guid.TryParse(user.Id, out var Id))
                    {
                        await _dataService.DeleteAll(Id);
                    }
                    await _userManager.DeleteAsync(user);
                }
            }
        }

        // Get statistics for a user
        public async Task<Statistic> GetStatistics(string? Id)
        {
            // Each count starts at zero, so a null id or a null index yields zero; every field is
            // assigned before the return, as a local struct requires.
            Statistic S;
            S.NoOfSubstances = 0;
            S.NoOfMixtures = 0;
            S.NoOfSuppliers = 0;
            S.NoOfUsecases = 0;
            if (Id != null)
            {
                var substances = await _dataService.substanceIndexByUser(Id);
                S.NoOfSubstances = substances != null? substances.Count() : 0;
                var mixtures = await _dataService.mixtureIndexById(Id);
                S.NoOfMixtures = mixtures != null? mixtures.Count() : 0;
                var suppliers = await _dataService.supplierIndexById(Id);
                S.NoOfSuppliers = suppliers != null? suppliers.Count() : 0;
                var usecases = await _dataService.usecaseIndexById(Id);
                S.NoOfUsecases = usecases != null? usecases.Count() : 0;
            }
            return S;
        }

        /// <summary>
        /// Except removes users equal to any administrator-role member, and removes duplicates as
        /// well.
        /// </summary>
        public async Task<IList<ApplicationUser>> UsersInRole(string? role)
        {
            var users = await _userManager.GetUsersInRoleAsync(role);
            var admins = await _userManager.GetUsersInRoleAsync("RoleAdministrator");

            var withoutAdmins = users.Except(admins);
            return withoutAdmins.ToList();
        }
    }
    
    public class CurrentSupplierService
    {
        public string? CurrentSupplierId { get; private set; } = string.Empty;

        public void SetCurrentSupplier(string? supplierId)
        {
            CurrentSupplierId = supplierId;
        }
    }
    

    public class EmailSender : IEmailSender
    {
        private readonly IConfiguration _configuration;
        private ILogger<EmailSender> _logger;
        private SmtpClient _smtpClient;

        public EmailSender(ILogger<EmailSender> logger, IConfiguration configuration)
        {
            _logger = logger;
            _smtpClient = new SmtpClient();
            _configuration = configuration;
        }

        public Task SendEmailAsync(string to, string? subject, string? message)
        {
            return Execute(subject, message, to);
        }

        private async Task Execute(
            string? subject,
            string? body,
            string to)
        {
            // Any failure, from the host name lookup to sending, is logged and not rethrown, so
            // callers always get a completed task.
            try
            {
                var hostname = Dns.GetHostName();

                // The sender is the ROBOT setting (default robot) at this machine's host name, for
                // example robot@web1 on a host named web1.
                var robot = _configuration.GetValue<string>("ROBOT", "robot");

                var message = new MimeMessage();
                message.From.Add(new MailboxAddress("Chemselect Robot", 
                  robot+"@"+hostname));
                message.To.Add(new MailboxAddress("", to));
                message.Subject = subject;
                message.Body = new TextPart("HTML") {
                    Text = body
                };

                // for simple mail sent from localhost
                using (var client = new MailKit.Net.Smtp.SmtpClient())
                {
                    // Plain connection to port 25 on this machine with no TLS and no
                    // authentication.
                    client.Connect("localhost", 25, false);

                    await client.SendAsync(message);
                    client.Disconnect(true);
                }
                _logger.LogInformation($"Sent mail to {to}: {subject}");
            }
            catch (Exception e) {
                _logger.LogError($"Could not sent mail to {to}: {subject}\n{e}");
            }
        }
    }
}
