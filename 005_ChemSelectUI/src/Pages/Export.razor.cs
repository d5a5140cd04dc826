using Blazored.LocalStorage;
using System.Security.Cryptography;
using PdfSharp;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Configuration;
using CsvHelper.TypeConversion;
using ChemSelectUI.Data;
using Microsoft.AspNetCore.Mvc.Rendering;
using ChemSelectLib.ViewModel;

namespace ChemSelectUI.Pages
{
    /// <summary>
    /// Export Data (Backup)
    /// See Login.razor for general info regarding implementation of auth etc...
    /// </summary>
    public partial class Export
    {
        /// <summary>
        /// Container for all filenames downloaded as backup
        /// </summary>
        private List<string> downLoaded = new List<string>();


        /// <summary>
        /// for js access from file downloadFileFromStream in _host.html
        /// </summary>
        [Inject]
        private IJSRuntime JS { get; set; }

        /// <summary>
        /// Gets/sets the navigation manager
        /// </summary>
        [Inject]
        NavigationManager Nav { get; set; }

        /// <summary>
        /// Gets/sets account services to access server
        /// </summary>
        [Inject] AccountService Account { get; set; }

        /// <summary>
        /// Gets/sets the logging properties
        /// </summary>
        [Inject] ILogger<Import> Logger { get; set; }

        /// <summary>
        /// Gets/sets/creates the DataService (for server access)
        /// </summary>
        [Inject] IDataService DataService { get; set; }

        /// <summary>
        /// Container for messages
        /// </summary>
        private string message = string.Empty;


        /// <summary>
        /// Gets/sets localization settings
        /// </summary>
        [Inject] LocService Loc { get; set; }



        /// <summary>
        /// Downloads the data from DB
        /// </summary>
        /// <returns></returns>
        private async Task DoExport()
        {
            //
            // Do the export from server and get json file as stream
            //
            Stream stream;
            // The name is built from the local clock at click time, so two exports in the same
            // second get the same name.
            string filename;
            Stream sms = await DataService.ExportData(Account.UserId, Program.AppVersion);
            stream = sms;
            // Format "yy MM dd HH mm ss" with spaces removed gives twelve digits, e.g. 2024-03-05
            // 14:07:09 becomes "CsExport-240305140709.json".
            filename =
                //
                // Build filename to use (csexport + datetime)
                //
                "CsExport-" + DateTime.Now.ToString("yy MM dd HH mm ss").Replace(" ","") + ".json";
            // Every exported name is kept for the lifetime of the page, so the list grows by one
            // on each click and duplicates are kept.
            downLoaded.Add(filename);
            StateHasChanged();
            // The reference is disposed when the method returns, so the JS download must finish
            // inside the awaited call below.
            using var streamRef = new DotNetStreamReference(stream);

            //
            // Call js and download the file
            //
            await JS.InvokeVoidAsync("downloadFileFromStream", filename, streamRef);

        }

        /// <summary>
        /// DELETES all data in db, 
        /// </summary>
        /// <returns></returns>
        private async Task DeleteAll()
        {
            // The message is set only from the returned flag; an exception from the service is not
            // caught here and no message is shown for it.
            bool success = await DataService.DeleteAll(Account.UserId);
            if (success)
                message = Loc.Localize("Export_Deletion_SuccessMessage");
            else
                message = Loc.Localize("Export_Deletion_ErrorMessage");
        }

    }
}
