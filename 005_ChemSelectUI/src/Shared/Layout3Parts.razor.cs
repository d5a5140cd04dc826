/*
 * Layout with three parts that holds the consent state shown in the page. After the first render,
 * it asks the account service to check consent against local storage, then re-renders so the
 * result is shown.
 */
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Blazored.LocalStorage;

namespace ChemSelectUI.Shared;

public partial class Layout3Parts
{
    /// <summary>
    /// Default state with the banner hidden and no identity, used until the consent check has run.
    /// </summary>
    public ConsentInfo consentInfo = new ()
    {
        ShowBanner = false,
        HasEmail = false, // irredundant mit Anonymous
        AnonId = null,
        ShowName = ""
    };

    [Inject]
    ILogger<MainLayout> Logger { get; set; } = null!;
    [Inject]
    private AccountService accountService { get; set; } = null!;
    [Inject]
    private LocService Loc { get; set; } = null!;

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        Logger.LogTrace($"Render {firstRender}");
        // Browser storage needs the interactive connection, which exists only from the first
        // render on. So the check runs here once and not during initialization.
        if (firstRender) // changes possible per session calls
        {
            // calls into Blazored.Localstorage
            await accountService.CheckConsent(consentInfo); // account/get wird gerufen jedenfalls
            this.StateHasChanged();
        }
    }
}
