/*
 * Renders an administration page that lists every account known to the Identity UserManager, with
 * its last login date and roles, and lets an administrator narrow the list with three role
 * checkboxes. The markup is built by hand in BuildRenderTree rather than from a template.
 * OnInitializedAsync loads the list once through GetUsers, and later reloads go through
 * ReloadList, which runs GetUsers behind a semaphore and then re-renders. Checkbox changes, row
 * clicks and dialog buttons update the shared fields (the filter flags, ShowPopup, ShowDBCheck and
 * CurrentUserId) before calling ReloadList or StateHasChanged. EditUser must set CurrentUserId
 * before the user dialog's cascading value and delete button can use it.
 */
using ChemSelectUI.Data;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Identity;
using Microsoft.JSInterop;
using System.Linq.Expressions;


namespace ChemSelectUI.Pages
{
    /// <summary>
    /// Routable page at /administration, rendered inside the three-part layout.
    /// </summary>
    [Route("/administration")]
    [Layout(typeof(Shared.Layout3Parts))]
    public class Administration : ComponentBase
    {
        [Inject]
        ChemSelectUI.Services.AccountService Account { get; set; }
        [Inject]
        protected IJSRuntime JsRuntime { get; set; }
        [Inject]
        protected NavigationManager Nav { get; set; }
        [Inject]
        protected AccountService2 AccountService2 { get; set; }
        [Inject] AccountService AccountService { get; set; }
        [Inject] AuthenticationStateProvider AuthenticationStateProvider { get; set; }
        [Inject] RoleManager<IdentityRole> _RoleManager { get; set; }
        /// <summary>
        /// Source of both the user rows and their role names in GetUsers and GetRolesString.
        /// </summary>
        [Inject] UserManager<ApplicationUser> _UserManager { get; set; }

        [Inject] ChemSelectUI.Services.LocService Loc { get; set; }

        /// <summary>
        /// ShowPopup and ShowDBCheck select which modal is drawn. If both are true, only the user
        /// dialog appears, because BuildRenderTree tests ShowPopup first.
        /// </summary>
        private bool ShowPopup = false;
        private bool ShowDBCheck = false;
        /// <summary>
        /// Backing list for the table body. GetUsers replaces it with a fresh list and fills it as
        /// each user's roles arrive.
        /// </summary>
        private List<UserWithRoles> ColUsers = new List<UserWithRoles>();
        /// <summary>
        /// The three filter flags are bound to the side-panel checkboxes and are combined with OR
        /// in GetUsers. When all three are false, no filtering happens.
        /// </summary>
        private bool FilterAnon = false;
        private bool FilterUser = false;
        private bool FilterAdmin = false;
        /// <summary>
        /// Id of the row last clicked. It is set by EditUser and read by the cascading value, by
        /// DeleteAsync and by UserIsCurrentUser. It is null until a row is clicked.
        /// </summary>
        private string CurrentUserId;
        /// <summary>
        /// Display row for the table. LastLogin is already formatted as text, and Roles stays null
        /// when the account cannot be looked up.
        /// </summary>
        private class UserWithRoles
        {
            public string Id;
            public string UserName;
            public string LastLogin;
            public IList<string> Roles;
        }

        /// <summary>
        /// Lays out a side column with the filter checkboxes and the database-check button, and a
        /// main column with the user table and at most one modal dialog. Each sequence number is a
        /// fixed literal tied to its source position, so the diffing can match frames between
        /// renders. The loop body therefore reuses 103–118 for every row.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row h-100");

            // Side panel with role filters and admin functions
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col-2 pt-3 bg-zenterix-dunkelgrau");
            builder.OpenElement(4, "section");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row");

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "col-2");
            // The checkbox writes its new value back through ValueChanged, which updates the flag
            // and starts a reload. InputBase-derived components require the ValueExpression
            // parameter, which points at the same field.
            builder.OpenComponent<InputCheckbox>(9);
            builder.AddComponentParameter(10, "Value", FilterAnon);
            builder.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<bool>(this, value =>
            {
                FilterAnon = value;
                ReloadList();
            }));
            builder.AddComponentParameter(12, "ValueExpression", (Expression<Func<bool>>)(() => FilterAnon));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(13, "\r\n                ");
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "col-10");
            builder.OpenElement(16, "label");
            builder.AddAttribute(17, "for", "FilterAnon");
            builder.AddAttribute(18, "class", "form-check-label text-white col-10");
            // Label text is looked up through LocService under the given key. The same pattern
            // applies to every visible string on the page.
            builder.AddContent(19, Loc.Localize("FilterAnon"));
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(20, "\r\n                ");

            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "col-2");
            // Same binding pattern as the anonymous filter, writing FilterUser.
            builder.OpenComponent<InputCheckbox>(23);
            builder.AddComponentParameter(24, "Value", FilterUser);
            builder.AddComponentParameter(25, "ValueChanged", EventCallback.Factory.Create<bool>(this, value =>
            {
                FilterUser = value;
                ReloadList();
            }));
            builder.AddComponentParameter(26, "ValueExpression", (Expression<Func<bool>>)(() => FilterUser));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(27, "\r\n                ");
            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "col-10");
            builder.OpenElement(30, "label");
            builder.AddAttribute(31, "for", "FilterUser");
            builder.AddAttribute(32, "class", "form-check-label text-white col-10");
            builder.AddContent(33, Loc.Localize("FilterUser"));
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(34, "\r\n                ");

            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "col-2");
            // Same binding pattern, writing FilterAdmin.
            builder.OpenComponent<InputCheckbox>(37);
            builder.AddComponentParameter(38, "Value", FilterAdmin);
            builder.AddComponentParameter(39, "ValueChanged", EventCallback.Factory.Create<bool>(this, value =>
            {
                FilterAdmin = value;
                ReloadList();
            }));
            builder.AddComponentParameter(40, "ValueExpression", (Expression<Func<bool>>)(() => FilterAdmin));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(41, "\r\n                ");
            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "class", "col-10");
            builder.OpenElement(44, "label");
            builder.AddAttribute(45, "for", "FilterAdmin");
            builder.AddAttribute(46, "class", "form-check-label text-white col-10");
            builder.AddContent(47, Loc.Localize("FilterAdmin"));
            builder.CloseElement();
            builder.CloseElement();

            // Closes the checkbox row and the first section of the side panel.
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(48, "\r\n        ");

            builder.OpenElement(49, "section");
            builder.AddAttribute(50, "class", "mt-3");
            builder.OpenElement(51, "div");
            // The class comes from NavMenuCssClass, which depends on collapseNavMenu.
            builder.AddAttribute(52, "class", NavMenuCssClass);
            builder.AddAttribute(53, "style", "hyphens: auto;");
            builder.OpenElement(54, "nav");
            builder.AddAttribute(55, "class", "flex-column p-1");
            builder.AddAttribute(56, "role", "navigation");
            builder.AddAttribute(57, "aria-label", Loc.Localize("AdminFunctions"));
            builder.OpenElement(58, "ul");
            builder.AddAttribute(59, "style", "list-style-type: none; padding: 0;");
            builder.OpenElement(60, "li");
            builder.AddAttribute(61, "class", "nav-item px-1 pt-0");
            builder.OpenElement(62, "button");
            builder.AddAttribute(63, "class", "btn btn-primary");
            // Opens the database-check dialog through DoDBCheck.
            builder.AddAttribute(64, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DoDBCheck));
            builder.AddContent(65, Loc.Localize("AdminDBCheck"));
            // These seven closes end the button, li, ul, nav, div, the second section and the side
            // column, in that order.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(66, "\r\n    ");

            // Main area with the user list
            builder.OpenElement(67, "div");
            builder.AddAttribute(68, "class", "col-9 m-2");
            builder.OpenElement(69, "div");
            builder.AddAttribute(70, "class", "row");
            builder.OpenElement(71, "div");
            builder.AddAttribute(72, "class", "col rounded bg-zenterix-dunkelfuchsia");
            builder.OpenElement(73, "h1");
            builder.AddAttribute(74, "class", "h5 m-1 text-white");
            builder.OpenElement(75, "span");
            builder.AddContent(76, Loc.Localize("Benutzerverwaltung"));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(77, "\r\n        ");

            builder.OpenElement(78, "div");
            builder.AddAttribute(79, "class", "row");
            builder.OpenElement(80, "div");
            builder.AddAttribute(81, "class", "col-12 pt-3");
            builder.OpenElement(82, "section");
            builder.OpenElement(83, "h2");
            builder.AddAttribute(84, "class", "h4");
            builder.OpenElement(85, "span");
            builder.AddContent(86, Loc.Localize("Benutzerliste"));
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(87, "\r\n                    <hr>\r\n                    <div asp-validation-summary=\"ModelOnly\" class=\"text-danger\" role=\"alert\"></div>\r\n                    ");

            builder.OpenElement(88, "table");
            builder.AddAttribute(89, "class", "table table-sm p-0 m-0");
            builder.OpenElement(90, "thead");
            builder.AddAttribute(91, "class", "bg-zenterix-hellgrau");
            builder.OpenElement(92, "tr");
            builder.OpenElement(93, "th");
            builder.AddContent(94, Loc.Localize("UserName"));
            builder.CloseElement();
            builder.AddMarkupContent(95, "\r\n                                ");
            builder.OpenElement(96, "th");
            builder.AddContent(97, Loc.Localize("LastLogin"));
            builder.CloseElement();
            builder.AddMarkupContent(98, "\r\n                                ");
            builder.OpenElement(99, "th");
            builder.AddContent(100, Loc.Localize("UserRole"));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(101, "\r\n                        ");

            builder.OpenElement(102, "tbody");
            // Rows are drawn from ColUsers as it stands at render time, so a render during a
            // reload can show a partly filled list.
            foreach (var user in ColUsers)
            {
                if (user == null)
                {
                    continue;
                }
                builder.OpenElement(103, "tr");
                // The foreach variable is fresh on each iteration, so each row's click handler
                // captures its own user rather than the last one.
                builder.AddAttribute(104, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditUser(user)));
                builder.OpenElement(105, "td");
                // A user name that parses as a GUID, such as one in the form
                // xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx, is shown small in code style. Any other
                // name is shown as plain text.
                if (Guid.TryParse(user.UserName, out _))
                {
                    builder.OpenElement(106, "small");
                    builder.OpenElement(107, "code");
                    builder.AddContent(108, user.UserName);
                    builder.CloseElement();
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(109, "span");
                    builder.AddContent(110, user.UserName);
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.AddMarkupContent(111, "\r\n                                    ");
                builder.OpenElement(112, "td");
                builder.OpenElement(113, "span");
                builder.AddContent(114, user.LastLogin);
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(115, "\r\n                                    ");
                builder.OpenElement(116, "td");
                // A null Roles list leaves the cell empty. Otherwise, roles are joined with
                // commas, so ["RoleAdministrator","RoleUser"] shows as RoleAdministrator,RoleUser.
                if (user.Roles != null)
                {
                    builder.OpenElement(117, "span");
                    builder.AddContent(118, string.Join(",", user.Roles));
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
            }
            // Closes tbody and table. The modals below are emitted inside the same section.
            builder.CloseElement();
            builder.CloseElement();

            if (ShowPopup)
            {
                builder.OpenElement(119, "div");
                builder.AddAttribute(120, "class", "modal");
                builder.AddAttribute(121, "tabindex", "-1");
                builder.AddAttribute(122, "style", "display:block");
                builder.AddAttribute(123, "role", "dialog");
                builder.OpenElement(124, "div");
                builder.AddAttribute(125, "class", "modal-dialog");
                builder.OpenElement(126, "div");
                builder.AddAttribute(127, "class", "modal-content");
                builder.OpenElement(128, "div");
                builder.AddAttribute(129, "class", "modal-header");
                builder.OpenElement(130, "h3");
                builder.AddAttribute(131, "class", "h4 modal-title");
                builder.AddContent(132, Loc.Localize("UserDetails"));
                builder.CloseElement();
                builder.AddMarkupContent(133, "\r\n                                        \r\n                                        ");
                builder.OpenElement(134, "button");
                builder.AddAttribute(135, "type", "button");
                builder.AddAttribute(136, "class", "close");
                builder.AddAttribute(137, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClosePopup));
                builder.AddMarkupContent(138, "<span aria-hidden=\"true\">X</span>");
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(139, "\r\n                                    \r\n                                    ");
                builder.OpenElement(140, "div");
                builder.AddAttribute(141, "class", "modal-body");
                // AdminUser gets no parameters here. It can only learn which user to show from
                // this cascaded string, which is null if no row has been clicked.
                builder.OpenComponent<CascadingValue<string>>(142);
                builder.AddComponentParameter(143, "Value", CurrentUserId);
                builder.AddComponentParameter(144, "ChildContent", (RenderFragment)(childBuilder =>
                {
                    childBuilder.OpenComponent<AdminUser>(145);
                    childBuilder.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(146, "\r\n                                    ");
                builder.OpenElement(147, "div");
                builder.AddAttribute(148, "class", "modal-footer");
                builder.OpenElement(149, "button");
                builder.AddAttribute(150, "class", "btn btn-danger");
                // Delete asks for confirmation in the browser before acting. See DeleteAsync.
                builder.AddAttribute(151, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteAsync));
                // Blazor omits the disabled attribute when the value is false, so the button is
                // active only when the selected user is not the signed-in one.
                builder.AddAttribute(152, "disabled", UserIsCurrentUser);
                builder.AddContent(153, Loc.Localize("UserDelete"));
                builder.CloseElement();
                builder.AddMarkupContent(154, "\r\n                                        ");
                builder.OpenElement(155, "button");
                builder.AddAttribute(156, "class", "btn btn-primary");
                // The primary footer button runs the same ClosePopup as the X button, which hides
                // the dialog and reloads the list.
                builder.AddAttribute(157, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClosePopup));
                builder.AddContent(158, Loc.Localize("UserSave"));
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            else if (ShowDBCheck)
            {
                builder.OpenElement(159, "div");
                builder.AddAttribute(160, "class", "modal");
                builder.AddAttribute(161, "tabindex", "-1");
                builder.AddAttribute(162, "style", "display:block");
                builder.AddAttribute(163, "role", "dialog");
                builder.OpenElement(164, "div");
                builder.AddAttribute(165, "class", "modal-dialog");
                builder.OpenElement(166, "div");
                builder.AddAttribute(167, "class", "modal-content");
                builder.OpenElement(168, "div");
                builder.AddAttribute(169, "class", "modal-header");
                builder.OpenElement(170, "h3");
                builder.AddAttribute(171, "class", "h4 modal-title");
                builder.AddContent(172, Loc.Localize("AdminDBCheck"));
                builder.CloseElement();
                builder.AddMarkupContent(173, "\r\n                                        \r\n                                        ");
                builder.OpenElement(174, "button");
                builder.AddAttribute(175, "type", "button");
                builder.AddAttribute(176, "class", "close");
                builder.AddAttribute(177, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClosePopup));
                builder.AddMarkupContent(178, "<span aria-hidden=\"true\">X</span>");
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(179, "\r\n                                    \r\n                                    ");
                builder.OpenElement(180, "div");
                builder.AddAttribute(181, "class", "modal-body");
                // The database-check content is a separate component, rendered without parameters.
                builder.OpenComponent<AdminDBCheck>(182);
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(183, "\r\n                                    ");
                builder.OpenElement(184, "div");
                builder.AddAttribute(185, "class", "modal-footer");
                builder.OpenElement(186, "button");
                builder.AddAttribute(187, "class", "btn btn-primary");
                builder.AddAttribute(188, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClosePopup));
                builder.AddContent(189, Loc.Localize("Exit"));
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            // Closes the section, the col-12 div, its row, the main col-9 column and the outer row
            // div.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The first render shows an empty table. Once GetUsers completes, the framework renders
        /// again with the loaded rows.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await GetUsers();
        }

        /// <summary>
        /// Runs on first load and whenever the route parameters are set again, so returning to the
        /// page always starts with both dialogs hidden.
        /// </summary>
        protected override void OnParametersSet()
        {
            ShowPopup = ShowDBCheck = false;
        }

        /// <summary>
        /// Builds display rows from UserManager.Users, fetches each user's roles and keeps the row
        /// if no filter is active or if any role matches an active filter. Each user costs two
        /// awaited calls, FindByIdAsync and GetRolesAsync, through GetRolesString.
        /// </summary>
        public async Task GetUsers()
        {
            ColUsers = new List<UserWithRoles>();
            // The query is materialized with ToList before OrderBy, so sorting runs in memory on
            // the formatted date string. A never-logged-in user has LastLogin equal to
            // DateTime.MinValue, becomes "" and sorts first. The date text follows the current
            // culture's short date format.
            var userList = _UserManager.Users.Select(x => new UserWithRoles
            {
                Id = x.Id,
                UserName = x.UserName,
                LastLogin = (x.LastLogin == DateTime.MinValue) ? "" : x.LastLogin.ToShortDateString()
            }).ToList().OrderBy(x=>x.LastLogin);
            foreach (var user in userList)
            {
                var roles = await GetRolesString(user);
                user.Roles = roles;
                //Filter with Roles
                    if (NoFilter())
                    {
                        ColUsers.Add(user);
                    }
                    else
                    {
                        // Counts matching roles. A user with RoleAdministrator and RoleUser, with
                        // both filters on, reaches 2 but is still added only once. With only
                        // FilterAdmin on, a user holding just RoleUser stays at 0 and is left out.
                        var isAdd = 0;
                        // When any filter is on, a user whose roles could not be resolved (Roles
                        // null) is never added.
                        if (user.Roles != null)
                        {
                            foreach (var role in user.Roles)
                            {
                                if (role == "RoleAdministrator" && FilterAdmin)
                                {
                                    isAdd++;
                                }
                                else
                                if (role == "RoleUser" && FilterUser)
                                {
                                    isAdd++;
                                }
                                else
                                if (role == "RoleAnonymous" && FilterAnon)
                                {
                                    isAdd++;
                                }
                            }
                            if (isAdd > 0)
                            {
                                ColUsers.Add(user);
                            }
                        }
                    }
                

            }
        }
        /// <summary>
        /// Returns true only when all three filter flags are false.
        /// </summary>
        private bool NoFilter()
        {
            if (FilterAdmin) return false;
            else if (FilterUser) return false;
            else if (FilterAnon) return false;
            else return true;
        }
        /// <summary>
        /// A semaphore with a count of one lets only one GetUsers run at a time. Overlapping
        /// triggers, such as quick checkbox clicks, therefore rebuild ColUsers one after another
        /// instead of interleaving their additions.
        /// </summary>
        private readonly System.Threading.SemaphoreSlim _reloadLock = new System.Threading.SemaphoreSlim(1, 1);
        /// <summary>
        /// Fire-and-forget reload used by the checkbox handlers, ClosePopup and EditUser. The
        /// caller's event handling returns and renders before this finishes, and the
        /// StateHasChanged at the end draws the finished list.
        /// </summary>
        public async void ReloadList()
        {
            await _reloadLock.WaitAsync();
            try
            {
                await GetUsers();
            }
            finally
            {
                _reloadLock.Release();
            }
            // Runs after the lock is released, so the render shows the list produced by the reload
            // that just finished.
            StateHasChanged();

        }


        /// <summary>
        /// Looks the account up again by Id and returns its role names. It returns null when Id is
        /// null or no account has that Id, which GetUsers treats as having no roles.
        /// </summary>
        private async Task<IList<string>> GetRolesString(UserWithRoles user)
        {
            if (user.Id != null)
            {
                var ident = await _UserManager.FindByIdAsync(user.Id);
                if (ident != null)
                {
                    var roles = await _UserManager.GetRolesAsync(ident);
                   
                    return roles;
                }
                
            }
            return null;
        }
        /// <summary>
        /// Shared by both dialogs' close buttons, the user dialog's footer button and DeleteAsync.
        /// It hides whichever modal is open and refreshes the list.
        /// </summary>
        private void ClosePopup()
        {
            ShowPopup = ShowDBCheck = false;
            ReloadList();
        }

        /// <summary>
        /// Stores the clicked user's Id before opening the dialog, so the cascading value and
        /// UserIsCurrentUser see the new selection on the next render.
        /// </summary>
        private void EditUser(UserWithRoles user)
        {
            CurrentUserId = user.Id;
            ShowPopup = true;
            ReloadList();
        }
        /// <summary>
        /// Shows the localized ReallyDelete text in the browser's confirm box through JS interop.
        /// Only on a true answer does it delete CurrentUserId through AccountService2 and then
        /// close the dialog, which also reloads the list.
        /// </summary>
        private async void DeleteAsync()
        {
            var txtToDelete = Loc.Localize("ReallyDelete");
            if (await JsRuntime.InvokeAsync<bool>("confirm", txtToDelete))
            {
                await AccountService2.DeleteUserAsync(CurrentUserId);

                ClosePopup();

            }
        }
        /// <summary>
        /// True when the selected Id equals the signed-in account's UserId as a string. This
        /// disables the delete button so administrators cannot delete themselves from this dialog.
        /// </summary>
        public bool UserIsCurrentUser
        {
            get
            {
                return CurrentUserId == Account.UserId.ToString();
            }
        }
        /// <summary>
        /// Clears ShowPopup so the database-check branch in BuildRenderTree is the one drawn, then
        /// requests a render.
        /// </summary>
        public void DoDBCheck()
        {
            ShowPopup = false;
            ShowDBCheck = true;
            StateHasChanged();
        }

        /// <summary>
        /// Starts false. ToggleNavMenu flips it, which changes the class applied to the
        /// admin-function block through NavMenuCssClass.
        /// </summary>
        private bool collapseNavMenu = false;
        private string NavMenuCssClass => collapseNavMenu ? "collapse" : "null";
        private void ToggleNavMenu()
        {
            collapseNavMenu = !collapseNavMenu;
        }


    }
}
