using Microsoft.AspNetCore.Identity;

namespace ChemSelectUI.Data
{
    /// <summary>
    /// Identity user of the UI; its Id is a Guid string.
    /// </summary>
    public class ApplicationUser : IdentityUser
    {
        /// <summary>
        /// Time of the last login; DateTime.MinValue means never.
        /// </summary>
        public DateTime LastLogin { get; set; }
    }
}
