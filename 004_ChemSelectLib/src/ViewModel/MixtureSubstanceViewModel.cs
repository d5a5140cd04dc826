/*
 * Links one substance to one mixture through either a fixed concentration or a min/max range, and
 * derives the concentration values used in calculations. It also defines validation attributes for
 * those percentages. Each of the three concentration properties is checked for the 0–100 range and
 * for at most six decimal places. The two comparison attributes read a named sibling property by
 * reflection and compare the value against it.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace ChemSelectLib.ViewModel;

public class MixtureSubstanceViewModel
{    
    public Guid Id { get; set; }
    public Guid MixtureId { get; set; }
    public Guid SubstanceId { get; set; }

    /// <summary>
    /// Range and ConcentrationValid both let null through, so a component may carry only a fixed
    /// value, only a range, or neither.
    /// </summary>
    [Range(0, 100, ErrorMessage = "Please enter a number between 0 and 100!")]
    [ConcentrationValid]    
    public decimal? Concentration { get; set; }

    [Range(0, 100, ErrorMessage = "Please enter a number between 0 and 100!")]
    [ConcentrationValid]
    public decimal? ConcentrationMin { get; set; }

    [Range(0, 100, ErrorMessage = "Please enter a number between 0 and 100!")]
    [ConcentrationValid]
    public decimal? ConcentrationMax { get; set; }

    /// <summary>
    /// A positive fixed concentration wins; otherwise ConcentrationMax is returned as it is, which
    /// may be null.
    /// </summary>
    public decimal? ConcentrationFixOrMax => Concentration > 0 ? Concentration : ConcentrationMax;

    /// <summary>
    /// A positive fixed value wins; otherwise the midpoint of min and max is used if both are set
    /// and non-negative, else 0. For example, null, 10, 20 gives 15, and null, null, 20 gives 0.
    /// </summary>
    public decimal? ConcentrationFixOrAverage => Concentration > 0 ?
            Concentration : ConcentrationMin >= 0 && ConcentrationMax >= 0 ? (ConcentrationMin + ConcentrationMax) / 2 : 0;

    public SubstanceViewModel? Substance { get; set; }
    public MixtureViewModel Mixture { get; set; }

    /// <summary>
    /// Fails when the value is smaller than the named property's value. It passes when either side
    /// is null, and equal values also pass.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ConcentrationBiggerThanAttribute : ValidationAttribute
    {
        private string _propToCompare;

        public ConcentrationBiggerThanAttribute(string propToCompare)
        {
            _propToCompare = propToCompare;
        }

        protected override ValidationResult IsValid(object value, ValidationContext vc)
        {
            if (value != null)
            {
                var number = (decimal)value;
                PropertyInfo property = vc.ObjectType.GetProperty(_propToCompare);

                if (property.GetValue(vc.ObjectInstance) != null)
                {
                    var greaterNumber = (decimal)property.GetValue(vc.ObjectInstance);
                    if (number < greaterNumber)
                    {
                        return new ValidationResult(
                            this.ErrorMessage, new [] { vc.MemberName });
                    }
                }
            }
            return ValidationResult.Success;
        }
    }

    /// <summary>
    /// Fails only when the value is positive and larger than the named property's value, so 0
    /// always passes, as does null on either side.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ConcentrationSmallerThanAttribute : ValidationAttribute
    {
        private string _propToCompare;

        public ConcentrationSmallerThanAttribute(string propToCompare)
        {
            _propToCompare = propToCompare;
        }

        protected override ValidationResult IsValid(object value, ValidationContext vc)
        {
            if (value != null)
            {
                var number = (decimal)value;
                PropertyInfo property = vc.ObjectType.GetProperty(_propToCompare);

                if (property.GetValue(vc.ObjectInstance) != null)
                {
                    var lowerNumber = (decimal)property.GetValue(vc.ObjectInstance);
                    if (number > 0 && number > lowerNumber)
                    {
                        return new ValidationResult(
                            this.ErrorMessage, new[] { vc.MemberName });
                    }
                }
            }
            return ValidationResult.Success;
        }
    }

    /// <summary>
    /// Null passes. Otherwise the value's text must parse as a decimal and stay unchanged after
    /// rounding to six places, e.g. 1.1234567 fails while 1.123456 passes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ConcentrationValidAttribute : ValidationAttribute
    {
        private decimal decNumber;

        protected override ValidationResult IsValid(object? value, ValidationContext validationContext)
        {
            if (value == null)
            {
                return ValidationResult.Success;
            }

            if (decimal.TryParse(value.ToString(), out decNumber))
            {
                if (decimal.Round(decNumber, 6) != decNumber) 
                {
                    errorMessage = "Enter a maximum of 6 decimal places!";
                }
                else
                    return ValidationResult.Success;
            }

            return new ValidationResult(errorMessage, new List<string>() { validationContext.MemberName});
        }

        private string errorMessage = "This is not a valid number!";
    }
}
