/*
 * Background job that prunes stale accounts. A timer fires once at start-up and then every six
 * hours, and each run opens a fresh dependency-injection scope to get the account services.
 * Anonymous-role members are removed after 7 days without login and user-role members after 730;
 * both limits can be overridden in configuration. Deletion goes through AccountService2, which
 * also removes the account's stored data, and StopAsync halts the timer.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ChemSelectUI.Data;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace ChemSelectUI.Services
{
    public class MaintenanceService: IHostedService, IDisposable
    {
        private readonly ILogger _logger;
        private Timer? _timer = null;
        private readonly IServiceScopeFactory _scopeFactory;
        private readonly IConfiguration _configuration;

        public MaintenanceService(ILogger<MaintenanceService> logger, IServiceScopeFactory scopeFactory, IConfiguration configuration)
        {
            _logger = logger;
            _scopeFactory = scopeFactory;
            _configuration = configuration;
        }

        public Task StartAsync(CancellationToken cancellationToken)
        {
            _logger.LogInformation("Maintenance Service is starting.");
            // A zero due time runs the first pass immediately; the period then repeats it every
            // six hours.
            _timer = new Timer(DoWorkAsync, null, TimeSpan.Zero,  TimeSpan.FromHours(6));
            return Task.CompletedTask;
        }

        /// <summary>
        /// The timer cannot await this callback, so exceptions are caught and logged here instead
        /// of escaping the timer thread.
        /// </summary>
        private async void DoWorkAsync(object? state)
        {
            _logger.LogInformation("Maintenance Service is working.");
            try
            {
                // deal with all anonymous users
                using var scope = _scopeFactory.CreateScope();
                // A scope per run lets scoped services be resolved from this long-lived service
                // and disposes them when the run ends.
                var _loc = scope.ServiceProvider.GetRequiredService<LocService>();
                var app_dataService = scope.ServiceProvider.GetRequiredService<IDataService>();
                var accountService2 = scope.ServiceProvider.GetRequiredService<AccountService2>();

                int thresold;
                IList<ApplicationUser>? users;

                users  = await accountService2.UsersInRole("RoleAnonymous");
                // Thresholds are days since last login and are read again on each run.
                thresold = _configuration.GetValue<int>("AutoClean:Anonymous", 7);
                await Autoclean(accountService2, users, thresold, true);

                users  = await accountService2.UsersInRole("RoleUser");
                thresold = _configuration.GetValue<int>("AutoClean:NormalUser", 730);
                await Autoclean(accountService2, users, thresold, false);
            }
            catch (Exception e)
            {
                _logger.LogError($"Crash {e}");
            }
        }

        /// <summary>
        /// Deletes each listed user whose last login is older than the threshold; a null list or a
        /// null service does nothing.
        /// </summary>
        private async Task Autoclean(
            AccountService2 service, 
            IList<ApplicationUser> users,
            int thresold,
            bool deleteNoLastLogin)
        {
            if (users != null)
            {
                foreach (var user in users)
                {
                    var lastLogin = user.LastLogin;
                    // MinValue is the unset default; such accounts are deleted only for the
                    // anonymous pass, while normal users without a login date are kept.
                    if (lastLogin == DateTime.MinValue)
                    {
                        if (deleteNoLastLogin && service != null)
                        {
                            _logger.LogInformation("user "+user.UserName+" has no lastLogin Date. Will remove data.");
                            await service.DeleteUserAsync(user.Id);
                        }
                    }
                    else
                    {
                        // For example, a last login 8 days ago with threshold 7 gives an end date
                        // one day in the past, so the account is deleted; a login 5 days ago
                        // leaves two days, and the account is kept.
                        DateTime enddate = user.LastLogin.AddDays(thresold);
                        if (enddate > DateTime.Now)
                        {
                            _logger.LogDebug($"user {user.UserName} has not reached enddate {enddate}");
                        }
                        else if (service != null)
                        {
                            _logger.LogInformation($"user {user.UserName} has reached enddate {enddate}. Will remove data.");
                            await service.DeleteUserAsync(user.Id);
                        }
                    }
                }
            }
        }
    
        public Task StopAsync(CancellationToken cancellationToken)
        {
            _logger.LogInformation("Timed Background Service is stopping.");
            // Timeout.Infinite stops further callbacks without disposing the timer.
            _timer?.Change(Timeout.Infinite, 0);
            return Task.CompletedTask;
        }

        public void Dispose()
        {
            _timer?.Dispose();
        }
    }
}
