using Blazored.LocalStorage;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;

namespace ChemSelectUI.Shared;

/// <summary>
/// Consent banner, shown while the cascaded ConsentInfo asks for it. Consent is the only way an
/// anonymous account is made: a new Guid is kept in the browser's local storage and AnonLogin
/// creates and signs in the account of that name.
/// </summary>
public partial class CookieConsent
{
    [CascadingParameter]
    public ConsentInfo? consentInfo { get; set; }

    [Inject]
    private ILocalStorageService LocalStorage { get; set; } = null!;

    [Inject]
    private NavigationManager Navigation { get; set; } = null!;

    [Inject]
    private LocService Loc { get; set; } = null!;

    private async Task Consent()
    {
        string anonId = Guid.NewGuid().ToString();
        await LocalStorage.SetItemAsync(AccountService.AnonymousIdentifier, anonId);
        // A full load, so the sign-in cookie that AnonLogin sets reaches the new circuit.
        Navigation.NavigateTo("AnonLogin?id=" + anonId, true);
    }
}
