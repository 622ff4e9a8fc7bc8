using System.Globalization;
using System.Windows.Controls;
using GUILib.Localization;

namespace Aura.Controls.ValidationRules
{
    /// <summary>
    /// Reads the text a rule is given as a number in the culture the binding passes.
    /// </summary>
    internal static class RuleValue
    {
        public static bool TryGetDouble(object value, CultureInfo cultureInfo, out double result)
        {
            if (value is double d)
            {
                result = d;
                return true;
            }

            return double.TryParse(value?.ToString(), NumberStyles.Float, cultureInfo, out result);
        }
    }

    /// <summary>
    /// Accepts whole numbers only.
    /// </summary>
    public class IsIntRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (int.TryParse(value?.ToString(), NumberStyles.Integer, cultureInfo, out _))
            {
                return ValidationResult.ValidResult;
            }

            return new ValidationResult(false, LocalizationProvider.Instance.GetString("Errors", "NotInteger"));
        }
    }

    /// <summary>
    /// Accepts decimal numbers.
    /// </summary>
    public class IsDoubleRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (RuleValue.TryGetDouble(value, cultureInfo, out _))
            {
                return ValidationResult.ValidResult;
            }

            return new ValidationResult(false, LocalizationProvider.Instance.GetString("Errors", "NotNumber"));
        }
    }

    /// <summary>
    /// Rejects a number strictly between Minimum and Maximum: the band is the invalid range, so
    /// with both ends 0 every number passes. Text that is not a number is left to the type rule.
    /// </summary>
    public class InvalidRangeRule : ValidationRule
    {
        public double Minimum { get; set; }
        public double Maximum { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (RuleValue.TryGetDouble(value, cultureInfo, out double number) && number > Minimum && number < Maximum)
            {
                return new ValidationResult(false, LocalizationProvider.Instance.GetString("Errors", "InvalidRange"));
            }

            return ValidationResult.ValidResult;
        }
    }

    /// <summary>
    /// Rejects a new value that differs from OldValue by less than MinStepValue; the unchanged
    /// value passes, and so does any value while MinStepValue is 0.
    /// </summary>
    public class SmallChangeValueRule : ValidationRule
    {
        public double MinStepValue { get; set; }
        public double OldValue { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (!RuleValue.TryGetDouble(value, cultureInfo, out double number))
            {
                return new ValidationResult(false, LocalizationProvider.Instance.GetString("Errors", "NotNumber"));
            }

            double step = System.Math.Abs(number - OldValue);
            if (step > 0 && step < MinStepValue)
            {
                return new ValidationResult(false, LocalizationProvider.Instance.GetString("Errors", "SmallChange"));
            }

            return ValidationResult.ValidResult;
        }
    }
}
