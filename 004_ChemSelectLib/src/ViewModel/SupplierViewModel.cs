/*
 * Holds a supplier's name and three integer responsibility ratings, each starting at 0.
 */
using System.ComponentModel.DataAnnotations;

namespace ChemSelectLib.ViewModel
{
    public class SupplierViewModel
    {
        public Guid Id { get; set; } = Guid.Empty; // Unique Id
        public Guid UserId { get; set; } = Guid.Empty; // Supplier Id
        /// <summary>
        /// SupplierName must be 4 to 500 characters. The empty default fails Required, so a new
        /// instance is invalid until a name is set.
        /// </summary>
        [StringLength(500, ErrorMessage = "Length cannot be more than 500! Minimum length is 4 characters!", MinimumLength = 4), Required]
        public string SupplierName { get; set; } = string.Empty; // Fabriant name
        public int ResponsibilityWorker { get; set; } = 0;
        public int ResponsibilityEnvironment { get; set; } = 0;
        public int ResponsibilitySocial { get; set; } = 0;
    }
}
