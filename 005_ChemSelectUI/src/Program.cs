using System;
using System.IO;
using System.Text.RegularExpressions;
using Blazored.LocalStorage;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.AspNetCore.Identity.UI.Services;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using PdfSharp.Fonts;

namespace ChemSelectUI
{
    /// <summary>
    /// ChemSelectUI: Blazor Server front end of the ChemSelect API
    /// </summary>
    public class Program
    {
        private static Version? _version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

        /// <summary>
        /// Version of this build, sent along with each data export.
        /// </summary>
        public static string AppVersion = "?";

        /// <summary>
        /// Main routine of the front end
        /// </summary>
        /// <param name="args">Command line parameters</param>
        public static void Main(string[] args)
        {
            // Update application data
            if (_version != null)
                AppVersion = Regex.Replace(_version.ToString(), @"(\d+[.]\d+[.]\d+)[.](\d+)", @"$1 ($2)");

            var builder = WebApplication.CreateBuilder(args);
            // Serve blazor.server.js and the Identity pages' assets from the build output in every environment
            builder.WebHost.UseStaticWebAssets();

            // Identity on its own database of the API's MariaDB server. Each component and service that
            // injects a UserManager gets its own store and context: in one circuit a page and the layout use theirs at once.
            builder.Services.AddDbContext<IdentityDbContext<ApplicationUser>>(options =>
                options.UseMySql(ConnectionString(builder.Configuration), new MySqlServerVersion(new Version(8, 0))), ServiceLifetime.Transient);
            builder.Services.AddDefaultIdentity<ApplicationUser>(options => options.SignIn.RequireConfirmedAccount = false)
                .AddRoles<IdentityRole>()
                .AddEntityFrameworkStores<IdentityDbContext<ApplicationUser>>();
            builder.Services.AddTransient<IUserStore<ApplicationUser>, UserStore<ApplicationUser, IdentityRole, IdentityDbContext<ApplicationUser>>>();
            builder.Services.AddTransient<UserManager<ApplicationUser>>();

            builder.Services.AddRazorPages(options => options.RootDirectory = "/src/Pages");
            builder.Services.AddServerSideBlazor();
            builder.Services.AddLocalization();
            builder.Services.AddBlazoredLocalStorage();

            // Services the components inject
            builder.Services.AddScoped<LocService>();
            builder.Services.AddScoped<IDataService, RestService>();
            builder.Services.AddScoped<SubstanceEvaluation>();
            builder.Services.AddScoped<MixtureEvaluation>();
            builder.Services.AddScoped<UseCaseEvaluation>();
            builder.Services.AddScoped<PdfService>();
            builder.Services.AddScoped<AccountService>();
            builder.Services.AddScoped<AccountService2>();
            builder.Services.AddScoped<CurrentSupplierService>();
            builder.Services.AddTransient<IEmailSender, EmailSender>();
            builder.Services.AddHostedService<MaintenanceService>();

            // PDF reports take their fonts from the embedded resources
            GlobalFontSettings.FontResolver = new PdfService.CustomFontResolver();

            var app = builder.Build();

            // Create the identity database and the roles
            using (var scope = app.Services.CreateScope())
            {
                scope.ServiceProvider.GetRequiredService<IdentityDbContext<ApplicationUser>>().Database.EnsureCreated();
                var roleManager = scope.ServiceProvider.GetRequiredService<RoleManager<IdentityRole>>();
                foreach (var role in new[] { AccountService.RoleAnonymous, AccountService.RoleUser, AccountService.RoleAdministrator })
                {
                    if (!roleManager.RoleExistsAsync(role).Result)
                        roleManager.CreateAsync(new IdentityRole(role)).Wait();
                }
            }

            // Configure the HTTP request pipeline.
            app.UseExceptionHandler("/Error");
            app.UseStaticFiles();
            // Bootstrap and Open Iconic, installed by npm beside the project file
            app.UseStaticFiles(new StaticFileOptions
            {
                FileProvider = new PhysicalFileProvider(Path.GetFullPath("../node_modules")),
                RequestPath = "/lib"
            });

            app.UseRouting();
            app.UseAuthentication();
            app.UseAuthorization();

            app.MapRazorPages();
            app.MapBlazorHub();
            app.MapFallbackToPage("/_Host");

            app.Run();
        }

        private static string ConnectionString(IConfiguration configuration)
        {
            string server = configuration.GetValue("Database:Server", "localhost");
            string database = configuration.GetValue("Database:Name", "chemselect_identity");
            string user = configuration.GetValue("Database:User", "chemselect");
            string password = configuration.GetValue("Database:Password", "chemselect");
            int port = configuration.GetValue("Database:Port", 3306);

            return $"Server={server};Port={port};Database={database};User={user};Password={password}";
        }
    }
}
