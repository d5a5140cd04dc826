/*
 * Shows an admin view of one user account: user name, id, claims, last login, statistics, and
 * three role checkboxes that write straight to the Identity store. OnInitializedAsync takes the
 * cascaded Id and loads the statistics, the user, its claims and its role names, then seeds the
 * role flags through their backing fields. BuildRenderTree lays each value out as label/value
 * pairs in row and column CSS classes. A checkbox toggle goes through a Role* property setter,
 * which starts RoleChanged and keeps that task in RoleSave so the toggle's callback can await it
 * before the page re-renders.
 */
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Identity;
using System.Security.Claims;

namespace ChemSelectUI.Pages;

#pragma warning disable CS8618
/// <summary>
/// Everything shown is read once at initialization; the role checkboxes are the only path that
/// changes stored data.
/// </summary>
public class AdminUser : ComponentBase
{
	/// <summary>
	/// Has no Name, so it is filled from the nearest ancestor that cascades a string value.
	/// </summary>
	[CascadingParameter]
	public string? Id { get; set; }

	/// <summary>
	/// Stays empty when no user is found or the stored LastLogin is DateTime.MinValue.
	/// </summary>
	public string LastLogin { get; set; } = "";

	public ApplicationUser? User { get; set; }

	/// <summary>
	/// While this is null, each statistic renders as an empty cell because the null-conditional
	/// access yields null.
	/// </summary>
	public Statistic? Stats;

	/// <summary>
	/// Role names as read from the store at load time, and read again only after a refused change;
	/// the checkboxes render the three bool fields, not this list.
	/// </summary>
	public IList<string>? Roles { get; set; }

	/// <summary>
	/// The claims loop dereferences this, so it must be non-null before the first render;
	/// OnInitializedAsync sets it before its first await.
	/// </summary>
	private IList<Claim>? Claims = null;

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// Sequence numbers mark source positions for render diffing, not output order. Loop
		// iterations reuse 26–32, and new elements need numbers not used elsewhere.
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "row");

		// User name
		builder.OpenElement(2, "label");
		builder.AddAttribute(3, "class", "col-4");
		builder.AddContent(4, Loc.Localize("UserName"));
		builder.CloseElement();
		builder.AddMarkupContent(5, "\n    ");
		builder.OpenElement(6, "div");
		builder.AddAttribute(7, "class", "col-8");
		// TryParse returns false for null, so a missing user falls into the plain span and renders
		// nothing.
		if (Guid.TryParse(User?.UserName, out _))
		{
			builder.OpenElement(8, "small");
			builder.OpenElement(9, "code");
			builder.AddContent(10, User?.UserName);
			builder.CloseElement();
			builder.CloseElement();
		}
		else
		{
			builder.OpenElement(11, "span");
			builder.AddContent(12, User?.UserName);
			builder.CloseElement();
		}
		builder.CloseElement();
		builder.AddMarkupContent(13, "\n    ");

		// User id
		builder.OpenElement(14, "label");
		builder.AddAttribute(15, "class", "col-4");
		builder.AddContent(16, Loc.Localize("UserId"));
		builder.CloseElement();
		builder.AddMarkupContent(17, "\n    ");
		builder.OpenElement(18, "div");
		builder.AddAttribute(19, "class", "col-8");
		if (Guid.TryParse(User?.Id, out _))
		{
			builder.OpenElement(20, "small");
			builder.OpenElement(21, "code");
			builder.AddContent(22, User?.Id);
			builder.CloseElement();
			builder.CloseElement();
		}
		else
		{
			builder.OpenElement(23, "span");
			builder.AddContent(24, User?.Id);
			builder.CloseElement();
		}
		builder.CloseElement();
		builder.AddMarkupContent(25, "\n    <div class=\"m-2\"></div>");

		// Claims
		foreach (var claim in Claims)
		{
			builder.OpenElement(26, "label");
			builder.AddAttribute(27, "class", "col-5");
			builder.AddContent(28, claim.Type);
			builder.CloseElement();
			builder.AddMarkupContent(29, "\n        ");
			builder.OpenElement(30, "div");
			builder.AddAttribute(31, "class", "col-7");
			builder.AddContent(32, claim.Value);
			builder.CloseElement();
		}

		// Last login
		builder.OpenElement(33, "label");
		builder.AddAttribute(34, "class", "col-5");
		builder.AddContent(35, Loc.Localize("LastLogin"));
		builder.CloseElement();
		builder.AddMarkupContent(36, "\n    ");
		builder.OpenElement(37, "div");
		builder.AddAttribute(38, "class", "col-7");
		builder.AddContent(39, LastLogin);
		builder.CloseElement();
		builder.AddMarkupContent(40, "\n    <div class=\"m-2\"></div>\n    ");

		// Statistics
		builder.OpenElement(41, "label");
		builder.AddAttribute(42, "class", "col-5");
		builder.AddContent(43, Loc.Localize("Substances"));
		builder.CloseElement();
		builder.AddMarkupContent(44, "\n    ");
		builder.OpenElement(45, "div");
		builder.AddAttribute(46, "class", "col-7");
		builder.AddContent(47, Stats?.NoOfSubstances);
		builder.CloseElement();
		builder.AddMarkupContent(48, "\n    ");
		builder.OpenElement(49, "label");
		builder.AddAttribute(50, "class", "col-5");
		builder.AddContent(51, Loc.Localize("Mixtures"));
		builder.CloseElement();
		builder.AddMarkupContent(52, "\n    ");
		builder.OpenElement(53, "div");
		builder.AddAttribute(54, "class", "col-7");
		builder.AddContent(55, Stats?.NoOfMixtures);
		builder.CloseElement();
		builder.AddMarkupContent(56, "\n    ");
		builder.OpenElement(57, "label");
		builder.AddAttribute(58, "class", "col-5");
		builder.AddContent(59, Loc.Localize("Suppliers"));
		builder.CloseElement();
		builder.AddMarkupContent(60, "\n    ");
		builder.OpenElement(61, "div");
		builder.AddAttribute(62, "class", "col-7");
		builder.AddContent(63, Stats?.NoOfSuppliers);
		builder.CloseElement();
		builder.AddMarkupContent(64, "\n    ");
		builder.OpenElement(65, "label");
		builder.AddAttribute(66, "class", "col-5");
		builder.AddContent(67, Loc.Localize("UseCases"));
		builder.CloseElement();
		builder.AddMarkupContent(68, "\n    ");
		builder.OpenElement(69, "div");
		builder.AddAttribute(70, "class", "col-7");
		builder.AddContent(71, Stats?.NoOfUsecases);
		builder.CloseElement();
		builder.AddMarkupContent(72, "\n    <div class=\"m-2\"></div>\n    ");

		// Roles
		builder.OpenElement(73, "label");
		builder.AddAttribute(74, "class", "col-5");
		builder.AddContent(75, Loc.Localize("UserRole"));
		builder.CloseElement();
		builder.AddMarkupContent(76, "\n    ");
		builder.OpenElement(77, "div");
		builder.AddAttribute(78, "class", "col-7");
		builder.OpenElement(79, "table");
		builder.OpenElement(80, "tbody");

		builder.OpenElement(81, "tr");
		builder.OpenElement(82, "td");
		builder.OpenComponent<InputCheckbox>(83);
		// ValueChanged writes through the Role* property setters. A user toggle therefore reaches
		// RoleChanged, and a re-render with an unchanged value does not. The callback awaits the
		// role change that the setter started.
		builder.AddComponentParameter(84, "Value", RoleAnon);
		builder.AddComponentParameter(85, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => { RoleAnon = value; return RoleSave; }));
		// InputBase components require ValueExpression; the lambda identifies RoleAnon as the
		// edited field.
		builder.AddComponentParameter(86, "ValueExpression", (System.Linq.Expressions.Expression<Func<bool>>)(() => RoleAnon));
		builder.CloseComponent();
		builder.AddMarkupContent(87, "\n                        ");
		builder.OpenElement(88, "label");
		builder.AddContent(89, Loc.Localize("RoleAnon"));
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.AddMarkupContent(90, "\n                ");

		builder.OpenElement(91, "tr");
		builder.OpenElement(92, "td");
		builder.OpenComponent<InputCheckbox>(93);
		builder.AddComponentParameter(94, "Value", RoleUser);
		builder.AddComponentParameter(95, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => { RoleUser = value; return RoleSave; }));
		builder.AddComponentParameter(96, "ValueExpression", (System.Linq.Expressions.Expression<Func<bool>>)(() => RoleUser));
		builder.CloseComponent();
		builder.AddMarkupContent(97, "\n                        ");
		builder.OpenElement(98, "label");
		builder.AddContent(99, Loc.Localize("RoleUser"));
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.AddMarkupContent(100, "\n                ");

		builder.OpenElement(101, "tr");
		builder.OpenElement(102, "td");
		builder.OpenComponent<InputCheckbox>(103);
		builder.AddComponentParameter(104, "Value", RoleAdmin);
		builder.AddComponentParameter(105, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => { RoleAdmin = value; return RoleSave; }));
		builder.AddComponentParameter(106, "ValueExpression", (System.Linq.Expressions.Expression<Func<bool>>)(() => RoleAdmin));
		builder.CloseComponent();
		builder.AddMarkupContent(107, "\n                        ");
		builder.OpenElement(108, "label");
		builder.AddContent(109, Loc.Localize("RoleAdmin"));
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();

		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
	}

	/// <summary>
	/// Blazor renders once when the first await yields, so every field the render reads must be
	/// valid before that point.
	/// </summary>
	protected async override Task OnInitializedAsync()
	{
		Claims = new List<Claim>();
		// Runs before the Id null check, so it is called even when no Id was cascaded.
		Stats = await _AccountService2.GetStatistics(Id);
		if (Id != null)
		{
			User = await _UserManager.FindByIdAsync(Id);
			if (User != null)
			{
				// DateTime.MinValue is treated as no recorded login; any other value is shown with
				// ToString, using the current culture.
				if (User.LastLogin != DateTime.MinValue)
				{
					LastLogin = User.LastLogin.ToString();
				}
				// User is non-null here, so GetClaims returns the stored list rather than null.
				Claims = await GetClaims();
				Roles = await _UserManager.GetRolesAsync(User);
				// Sets the backing fields, not the properties, so seeding the checkboxes starts no
				// RoleChanged. Names other than the three matched here are ignored.
				foreach (var role in Roles)
				{
					switch (role)
					{
						case "RoleAdministrator":
							_roleAdmin = true;
							break;
						case "RoleUser":
							_roleUser = true;
							break;
						case "RoleAnonymous":
							_roleAnon = true;
							break;
					}
				}
			}
		}
	}

	#region Roles
	private bool _roleAnon, _roleUser, _roleAdmin;

	// The role change that the last toggle started.
	private Task RoleSave = Task.CompletedTask;
	#endregion

	// Anonymous role
	public bool RoleAnon
	{
		get
		{
			return _roleAnon;
		}
		set
		{
			// A setter that gets its current value does nothing. For example, false to true starts
			// AddToRoleAsync, while true to true starts nothing and leaves RoleSave as it was.
			if (value != _roleAnon)
			{
				_roleAnon = value;
				RoleSave = RoleChanged(_roleAnon, "RoleAnonymous");
			}
		}
	}

	// User role
	public bool RoleUser
	{
		get
		{
			return _roleUser;
		}
		set
		{
			if (value != _roleUser)
			{
				_roleUser = value;
				RoleSave = RoleChanged(_roleUser, "RoleUser");
			}
		}
	}

	// Administrator role
	public bool RoleAdmin
	{
		get
		{
			return _roleAdmin;
		}
		set
		{
			if (value != _roleAdmin)
			{
				_roleAdmin = value;
				RoleSave = RoleChanged(_roleAdmin, "RoleAdministrator");
			}
		}
	}

	/// <summary>
	/// A true value adds the user to the role and false removes it. Nothing happens while no user
	/// has been loaded, for example when Id is null or unknown. A refused change puts the
	/// checkboxes back to the stored roles.
	/// </summary>
	private async Task RoleChanged(bool store, string role)
	{
		// Runs on a task held in RoleSave; the checkbox callback awaits it, so the re-render after
		// the toggle sees any reset made below.
		if (User != null)
		{
			IdentityResult result;
			// Example: unticking RoleUser calls RemoveFromRoleAsync with "RoleUser". Ticking it
			// calls AddToRoleAsync, which the store can refuse, for example when the user already
			// holds the role.
			if (store)
			{
				result = await _UserManager.AddToRoleAsync(User, role);
			}
			else
			{
				result = await _UserManager.RemoveFromRoleAsync(User, role);
			}
			// Reads the store back rather than flipping the one flag, so all three flags match the
			// stored roles, including changes made elsewhere.
			if (!result.Succeeded)
			{
				Roles = await _UserManager.GetRolesAsync(User);
				_roleAnon = Roles.Contains("RoleAnonymous");
				_roleUser = Roles.Contains("RoleUser");
				_roleAdmin = Roles.Contains("RoleAdministrator");
			}
		}
	}

    /// <summary>
    /// Returns null only when no user is loaded; OnInitializedAsync calls it only after User is
    /// set.
    /// </summary>
    private async Task<IList<Claim>?> GetClaims()
	{
		if (User != null)
		{
			IList<Claim> x = await _UserManager.GetClaimsAsync(User);
			return x;
		}
		return null;
	}

	#region Services & DI
	/// <summary>
	/// Injected properties are set by the framework before OnInitializedAsync runs. The CS8618
	/// suppression around the class covers them being non-nullable without an initializer.
	/// </summary>
	[Inject]
	private AccountService2 _AccountService2 { get; set; }

	[Inject]
	private IDataService DataService { get; set; }

	[Inject]
	private RoleManager<IdentityRole> _RoleManager { get; set; }

	[Inject]
	private UserManager<ApplicationUser> _UserManager { get; set; }

	[Inject]
	private NavigationManager Nav { get; set; }

	[Inject]
	private LocService Loc { get; set; }
	#endregion

}
#pragma warning restore
