/*
 * Code-behind for a Blazor component that receives a use case and its parent UseCaseUpdate as
 * parameters, keeps help-visibility flags, and passes relevance calculation to the parent.
 */
using Microsoft.AspNetCore.Components;
using ChemSelectLib.ViewModel;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;
using ChemSelectUI.Pages;
using Microsoft.AspNetCore.Components.Web;
using System.Net.Http;
using Microsoft.AspNetCore.Mvc.ViewFeatures;

namespace ChemSelectUI.Shared
{
    partial class UseCaseLifeCycle_Backup
    {
        /// <summary>
        /// Each help flag defaults to false.
        /// </summary>
        private bool ShowHelp21;
        private bool ShowHelp221;
        private bool ShowHelp222;
        private bool ShowHelp223;
        private bool ShowHelpProcessing;

        [Parameter]
        public UseCaseViewModel UseCase { get; set; } = null;
        [Parameter]
        public UseCaseUpdate Parent { get; set; } = null;

        private async Task CalculateRelevance()
        {
            // Parent must be supplied by the enclosing component, because the null default would
            // make this call throw.
            await Parent.CalculateRelevance();
        }

        [Inject]
        private ChemSelectUI.Services.LocService Loc { get; set; } = null!;
    }
}
