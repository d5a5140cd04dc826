using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Authorization;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using ChemSelectAPI.Database;
using Microsoft.Extensions.Configuration;
using Microsoft.OpenApi.Models;
using Microsoft.Extensions.Primitives;
using Swashbuckle.AspNetCore.SwaggerGen;
using NLog.Extensions.Logging;
using NLog.Web;
using Microsoft.Extensions.DependencyInjection;
using ChemSelectLib.ViewModel;
using NLog;
using static NLog.LogManager;

namespace ChemSelectAPI
{
    /// <summary>
    /// ChemSelectAPI: Web Frontend for the ChemSelect Database
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Connection string for the ChemSelect database
        /// </summary>
        public static string DbConnectionString { get; internal set; }

        private static Version _version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

        /// <summary>
        /// Version of the software. General version and alternatives of the build version for specific builds
        /// </summary>
        public static string AppVersion = "?";

        /// <summary>
        /// Default configuration file
        /// </summary>
        public static string DefaultConfigFile = "appsettings.json";

        /// <summary>
        /// Main routine of the backend
        /// </summary>
        /// <param name="args">Command line parameters</param>
        public static void Main(string[] args)
        {
            // Basic configuration needed for instance and log file names
            var config = new ConfigurationBuilder()
                .AddCommandLine(args).Build();
            // Only the command line is read here, so these three settings cannot come from a JSON
            // file.
            string configFile = config.GetValue("configfile", DefaultConfigFile);
            string instanceName = config.GetValue("instance", "ChemSelectAPI");
            string nlogConfig = config.GetValue("nlog", "nlogApi.config");

            // Update application data
            if (_version != null)
                AppVersion = Regex.Replace(_version.ToString(), @"(\d+[.]\d+[.]\d+)[.](\d+)", @"$1 ($2)");

            // Register the instance name for NLog
            NLog.GlobalDiagnosticsContext.Set("InstanceName", instanceName);

            // Startup logger
            var logger = Setup().LoadConfigurationFromFile(nlogConfig, true).GetCurrentClassLogger();

            logger.Info(instanceName + " Version " + AppVersion);

            try
            {
                // Read configuration and populate service container
                var builder = WebApplication.CreateBuilder(args);

                builder.WebHost.UseNLog();
                builder.Host.UseNLog();

                // Read basic configuration
                if (configFile != null && configFile != DefaultConfigFile)
                    builder.Configuration.AddJsonFile(configFile);
                // Added after the extra JSON file, so command-line values override it.
                builder.Configuration.AddCommandLine(args);

                // Add services to the container.
                builder.Services.AddControllers();
                builder.Services.AddControllers().AddJsonOptions(opt =>
                {
                    // Entities that point back at each other serialize without failing; a repeated
                    // reference is written as null.
                    opt.JsonSerializerOptions.ReferenceHandler = ReferenceHandler.IgnoreCycles;
                });

                builder.Services.AddEndpointsApiExplorer();
                builder.Services.AddSwaggerGen(c =>
                {
                    c.SwaggerDoc("v1", new OpenApiInfo
                    {
                        Version = "v1",
                        Title = "ChemSelect API",
                    });

                    var xmlFilename = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + ".xml";
                    c.IncludeXmlComments(Path.Combine(System.AppContext.BaseDirectory, xmlFilename), includeControllerXmlComments: false);
                }
                );

                // Setup DB connection string
                DbConnectionString = ConnectionString(builder.Configuration);
                var optionsBuilder = new DbContextOptionsBuilder<ChemSelectContext>();

                builder.Services.AddDbContext<ChemSelectContext>();
                {
                    // Create or migrate the DB and add initial data
                    using (var context = new ChemSelectContext(optionsBuilder.Options))
                    {
                        // Runs before the app is built, so pending migrations are applied before
                        // any request is served; a failure here is logged by the catch below and
                        // stops startup.
                        context.Database.Migrate();

                        DBInitialize(context);
                        // Persists whatever DBInitialize added to the context.
                        context.SaveChanges();
                    }
                }

                var app = builder.Build();

                // Configure the HTTP request pipeline.
                app.UseSwagger();
                app.UseSwaggerUI();

                app.UseAuthorization();

                app.MapControllers();

                app.Run();
            }
            catch (Exception exception)
            {
                //NLog: catch setup errors
                logger.Error(exception, "Stopped program because of exception");
                // Rethrown after logging so the process still ends with the original error.
                throw;
            }
            finally
            {
                // Ensure to flush and stop internal timers/threads before application-exit (Avoid segmentation fault on Linux)
                NLog.LogManager.Shutdown();
            }
        }

        /// <summary>
        /// Enrich the database with initial data
        /// </summary>
        /// <param name="context"></param>
        public static void DBInitialize(ChemSelectContext context)
        {
            string currentDirectory = System.IO.Directory.GetCurrentDirectory();

            // Add the H-phrases of the base data that the table does not hold yet
            var storedIds = context.HPhrases.Select(x => x.Id).ToList();
            // Resolved against the working directory, not the executable folder, so the service
            // must be started from the directory holding DataSource; a missing file aborts
            // startup.
            var hPhrases = LoadJson(Path.Combine(currentDirectory, "DataSource/BaseData/H_Saetze.json"));
            // Only ids not yet stored are passed, so a restart adds no duplicates, and rows
            // already present are never updated from the file.
            ChemSelectApi.Controllers.HPhraseController.PutHPhrases(context, hPhrases.Where(x => !storedIds.Contains(x.Id)).ToList());
        }


        private static List<HPhraseViewModel> LoadJson(string filename)
        {
            using (StreamReader r = new StreamReader(filename))
            {
                string json = r.ReadToEnd();
                List<HPhraseViewModel> items = Newtonsoft.Json.JsonConvert.DeserializeObject<List<HPhraseViewModel>>(json);
                return items;
            }
        }

        private static string ConnectionString(IConfiguration configuration)
        {
            string connString = "?";
            // SQLite defaults give "Data Source=./ChemSelectDb.db"; otherwise the MySQL form is
            // built, defaulting to server db, port 3306, database chemselect.
            if (configuration.GetValue("Database:UseSqlite", false))
            {
                string sqlite_dir = configuration.GetValue("Sqlite:Dir", ".");
                string sqlite_name = configuration.GetValue("Sqlite:Name", "ChemSelectDb.db");
                connString = $"Data Source={sqlite_dir}/{sqlite_name}";
            }
            else
            {
                string server = configuration.GetValue("Database:Server", "db");
                string database = configuration.GetValue("Database:Name", "chemselect");
                string user = configuration.GetValue("Database:User", "root");
                string password = configuration.GetValue("Database:Password", "__PW__");
                int port = configuration.GetValue("Database:Port", 3306);

                connString = $"Server={server};Port={port};Database={database};User={user};Password={password}";
            }

            return connString;
        }

        /// <summary>
        /// Global MySQL server version: 8
        /// </summary>
        /// <returns></returns>
        public static MySqlServerVersion GetMysqlVersion() 
        {
            // Setup of the correct DB server
            MySqlServerVersion version = new MySqlServerVersion(new Version(8, 0));
            // Fixed at 8.0; not read from configuration or the running server.
            return version;
        }
    }
}
