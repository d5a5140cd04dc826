/*
 * Code-behind state for a Blazor page routed at /usecase/update, with an optional Id segment: a
 * form reference plus error, success and environment-dialog flags.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using ChemSelectUI.Services;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using Blazored.LocalStorage;
using NLog;
using ChemSelectUI.Components;
using ChemSelectLib.Repositories;
using ChemSelectLib.Contracts;
using ChemSelectLib.Services;
using ChemSelectLib.Model;
using ChemSelectLib.Contracts.DTO;
using System.Net.NetworkInformation;

namespace ChemSelectUI.Pages
{
    [Route("/usecase/update/{Id?}")]
    public partial class UseCaseUpdate : ComponentBase
    {
        EditForm EditForm;

        bool Error = false;
        bool Success = false;

        /// <summary>
        /// Public, unlike the other fields, so code outside this class can read or set it.
        /// </summary>
        public bool ShowEnvironmentDialog = false;
    }
}
