/*
 * Lists user ids that have stored data but no matching account in the identity store, each with
 * counts of substances, mixtures, suppliers and use cases. When the component initializes,
 * OnInitializedAsync takes every id from the data service's user index and looks it up with the
 * user manager. Each id with no account is stored in Zombies together with statistics from the
 * account service. BuildRenderTree then shows a localized heading and, for each entry, the id
 * followed by its four counts.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using ChemSelectUI.Data;
using ChemSelectUI.Services;

namespace ChemSelectUI.Pages
{
    public class AdminDBCheck : ComponentBase
    {
        /// <summary>
        /// Starts empty, so a render before loading finishes shows only the heading and an empty
        /// row.
        /// </summary>
        public List<Zombie> Zombies { get; set; } = [];
        [Inject] private UserManager<ApplicationUser> userManager { get; set; }
        [Inject] private AccountService2 accountService2 { get; set; }
        [Inject] private IDataService dataService { get; set; }
        [Inject] private LocService Loc { get; set; }
        /// <summary>
        /// A value type pairing an id from the index with the statistics fetched for it.
        /// </summary>
        public struct Zombie
        {
            public string UserId;
            public Statistic Stats;
        }

        /// <summary>
        /// Sequence numbers are fixed per position in the code, so each loop iteration reuses 5 to
        /// 42; the renderer's diffing relies on them staying constant.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "h5");
            builder.AddContent(1, Loc.Localize("Zombies"));
            builder.CloseElement();
            builder.AddMarkupContent(2, "\n");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "row");
            // Each entry renders a full-width line with the id, then four label/value pairs split
            // into col-5 and col-6 columns, then a spacer div.
            foreach (var zombie in Zombies)
            {
                builder.OpenElement(5, "label");
                builder.AddAttribute(6, "class", "col-12");
                builder.OpenElement(7, "small");
                builder.OpenElement(8, "code");
                builder.AddContent(9, zombie.UserId);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(10, "\n        ");

                builder.OpenElement(11, "label");
                builder.AddAttribute(12, "class", "col-5");
                builder.AddContent(13, Loc.Localize("Substances"));
                builder.CloseElement();
                builder.AddMarkupContent(14, "\n        ");
                builder.OpenElement(15, "div");
                builder.AddAttribute(16, "class", "col-6");
                builder.AddContent(17, zombie.Stats.NoOfSubstances);
                builder.CloseElement();
                builder.AddMarkupContent(18, "\n        ");

                builder.OpenElement(19, "label");
                builder.AddAttribute(20, "class", "col-5");
                builder.AddContent(21, Loc.Localize("Mixtures"));
                builder.CloseElement();
                builder.AddMarkupContent(22, "\n        ");
                builder.OpenElement(23, "div");
                builder.AddAttribute(24, "class", "col-6");
                builder.AddContent(25, zombie.Stats.NoOfMixtures);
                builder.CloseElement();
                builder.AddMarkupContent(26, "\n        ");

                builder.OpenElement(27, "label");
                builder.AddAttribute(28, "class", "col-5");
                builder.AddContent(29, Loc.Localize("Suppliers"));
                builder.CloseElement();
                builder.AddMarkupContent(30, "\n        ");
                builder.OpenElement(31, "div");
                builder.AddAttribute(32, "class", "col-6");
                builder.AddContent(33, zombie.Stats.NoOfSuppliers);
                builder.CloseElement();
                builder.AddMarkupContent(34, "\n        ");

                builder.OpenElement(35, "label");
                builder.AddAttribute(36, "class", "col-5");
                builder.AddContent(37, Loc.Localize("UseCases"));
                builder.CloseElement();
                builder.AddMarkupContent(38, "\n        ");
                builder.OpenElement(39, "div");
                builder.AddAttribute(40, "class", "col-6");
                builder.AddContent(41, zombie.Stats.NoOfUsecases);
                builder.CloseElement();
                builder.AddMarkupContent(42, "\n        <div class=\"m-2\"></div>");
            }
            // Closes the row div opened before the loop, even when there are no entries.
            builder.CloseElement();
        }

        /// <summary>
        /// Entries are added to Zombies in place; they appear once the method completes and the
        /// component renders again.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            List<Guid> userIds;
            userIds = await dataService.userIndex();
            // A null or empty index leaves Zombies empty.
            if (userIds != null)
            {
                foreach (var _u in userIds)
                {
                    string userId = _u.ToString();
                    // A null result means no account exists for this id; lookups and statistics
                    // calls run one after another, so 50 ids can mean up to 100 awaited calls.
                    var user = await userManager.FindByIdAsync(userId);
                    if (user == null)
                    {
                        Zombie _z;
                        // Because Zombie is a struct, Add stores a copy, so both fields must be
                        // set before it is added.
                        _z = new Zombie();
                        _z.UserId = userId;
                        var _s = await accountService2.GetStatistics(userId);
                        _z.Stats = _s;
                        Zombies.Add(_z);
                    }
                }
            }
        }
    }
}
