using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using ChemSelectLib;
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using CsvHelper;

using System;
using System.Net.Http;
using System.Text.Json;
using System.Collections.Immutable;
using ChemSelectLib.ViewModel;

namespace ChemSelectUI.Pages
{
    /// <summary>
    /// For administration of H-Phrases
    /// </summary>
    public partial class HPhrases
    {
        /// <summary>
        /// Gets/sets the id of the edit/detail view to display
        /// </summary>
        [Parameter]
        public string? Id { get; set; }

        /// <summary>
        /// Gets/sets the navigation manager
        /// </summary>
        [Inject]
        NavigationManager Nav { get; set; }

        /// <summary>
        /// for container of server connection
        /// </summary>
        [Inject]
        IDataService Data { get; set; }

        /// <summary>
        /// For controlling the editform
        /// </summary>
        private EditForm? editForm;

        /// <summary>
        /// Gets/sets the error flag, set when loading from the server failed
        /// </summary>
        private bool Error;

        /// <summary>
        /// Indicator for busy mode - not used
        /// </summary>
        public bool Busy { get; set; }

        /// <summary>
        /// Gets/sets the error message as string
        /// </summary>
        private string ErrorMessage = string.Empty;


        /// <summary>
        /// show a check mark if saving was successful = true
        /// </summary>
        private bool Success;

        /// <summary>
        /// Gets/sets the localized message 
        /// </summary>
        private string Message { get; set; } = string.Empty;

        /// <summary>
        /// Gets/sets the list of HPhrases
        /// </summary>
        public List<ChemSelectLib.ViewModel.HPhraseViewModel>? HPhrasesList { get; set; } = new();


        /// <summary>
        /// Localization settings
        /// </summary>
        [Inject] LocService Loc { get; set; }

        /// <summary>
        /// Calcs the background color for the evaluation column of a H-Phrase
        /// </summary>
        /// <param name="value">value from DB to evaluate</param>
        /// <returns>resulting color as #fefefe or color name</returns>
        public string EvaluationColor(int? value)
        {
            string ret = "White";

            // A missing value is rated "LightGray" to tell it apart from a known value that has no
            // listed colour.
            if (value.HasValue)
            {
                // Only -2, -1, 1, 3, 4 and 5 have a colour; any other value, including 0 and 2,
                // keeps the default "White".
                switch (value)
                {
                    case -2:
                        ret = "LightBlue";
                        break;
                    case -1:
                        ret = "Gray";
                        break;
                    case 1:
                        ret = "Green";
                        break;
                    case 3:
                        // A hex code is used here instead of a colour name, and it is written as
                        // is into the inline background-color style.
                        ret = "#FEDB00";
                        break;
                    case 4:
                        ret = "Pink";
                        break;
                    case 5:
                        ret = "Red";
                        break;
                }
            }
            else
                ret = "LightGray";

            return ret;
        }

        /// <summary>
        /// Loads the hphrase index data
        /// </summary>
        /// <returns></returns>
        protected override async Task OnInitializedAsync()
        {
            // Any failure while loading or sorting is caught, and the page then shows the
            // exception text instead of the table.
            try
            {
                Success = false;
                // If the service returns null, the OrderBy below throws, so Error is set and the
                // markup shows neither the loading text nor the table.
                HPhrasesList = await Data.hPhraseIndex();
                
                // Rows are sorted by series and then by Id, so rows within one series keep a
                // stable, predictable order.
                HPhrasesList = HPhrasesList.OrderBy(x =>  x.Serie).ThenBy(x => x.Id).ToList();  // L, E, P, HSäzte


            }
            catch (Exception ex)
            {
                // Only the exception's message is shown; the stack trace is dropped and nothing is
                // logged here.
                ErrorMessage = ex.Message;
                Error = true;
            }
        }
    }
}
