/*
 * Validates a hotkey Gesture typed into the preferences, returning a localized message from the
 * Preferences resources for each rejected case. The checks run in a fixed order, and the first one
 * that fails decides the message. A value that is not a Gesture, null included, fails with a
 * plain-text message.
 */
using Aura.Managers;
using Aura.Properties;
using GUILib.Localization;
using System;
using System.Configuration;
using System.Windows.Controls;
using System.Windows.Input;

namespace Aura.Themes.Primitives
{
    public class InvalidHotkeyRule : ValidationRule
    {
        public InvalidHotkeyRule() : base()
        {
        }

        /// <summary>
        /// Key.System is rejected first. Key.None is then accepted as a cleared binding before any
        /// modifier or duplicate check can reject it.
        /// </summary>
        public override ValidationResult Validate(Object value, System.Globalization.CultureInfo cultureInfo)
        {
            if (value is Gesture gesture)
            {
                if (gesture.Key == Key.System)
                {
                    return new ValidationResult(false, LocalizationProvider.Instance.GetString("Preferences", "HotkeyTextBoxInvalidSystem"));
                }

                // Clear hotkey binding
                if (gesture.Key == Key.None)
                {
                    return new ValidationResult(true, null);
                }

                // Reject if no modifiers are used without a function key
                if (gesture.ModifierKeys == ModifierKeys.None
                    && gesture.Key != Key.F1 && gesture.Key != Key.F2 && gesture.Key != Key.F3
                    && gesture.Key != Key.F4 && gesture.Key != Key.F5 && gesture.Key != Key.F6
                    && gesture.Key != Key.F7 && gesture.Key != Key.F8 && gesture.Key != Key.F9
                    && gesture.Key != Key.F10 && gesture.Key != Key.F11 && gesture.Key != Key.F12)
                {
                    // Only F1 to F12 may stand alone. A plain A ends here, while a plain F5 falls
                    // through to the later checks.
                    return new ValidationResult(false, LocalizationProvider.Instance.GetString("Preferences", "HotkeyTextBoxInvalidNoModifiers"));
                }

                // Shift and Windows modifiers are not allowed to be used alone.
                if (gesture.ModifierKeys == ModifierKeys.Shift || gesture.ModifierKeys == ModifierKeys.Windows)
                {
                    // The comparison is on the whole flag set, so Shift or Windows combined with
                    // another modifier, such as Ctrl+Shift, passes.
                    return new ValidationResult(false, LocalizationProvider.Instance.GetString("Preferences", "HotkeyTextBoxInvalidShiftWindow"));
                }

                // A gesture equal to any stored hotkey value is refused as a duplicate.
                if (CheckSameValueProperties(gesture))
                {
                    return new ValidationResult(false, LocalizationProvider.Instance.GetString("Preferences", "HotkeyTextBoxInvalidSame"));
                }

                return new ValidationResult(true, null);
            }

            return new ValidationResult(false, "Invalid type");
        }

        /// <summary>
        /// Scans every value in Hotkeys.Default and stops at the first one the gesture Equals; an
        /// empty collection yields false.
        /// </summary>
        private Boolean CheckSameValueProperties(Gesture gesture)
        {
            foreach (SettingsPropertyValue property in Hotkeys.Default.PropertyValues)
            {
                if (gesture.Equals(property.PropertyValue))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
