/*
 * Maps a bool source onto checkable controls that each carry a bool parameter: Convert reports a
 * match, where two nulls match and one null doesn't.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Aura.ViewModels {
	public class ResizeDimensionsConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			if (value == null && parameter == null) {
				return true;
			}

			if (value == null || parameter == null) {
				return false;
			}

			return System.Convert.ToBoolean(value) == System.Convert.ToBoolean(parameter);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			if (value is bool isChecked && isChecked) {
				return parameter == null ? null : (object)System.Convert.ToBoolean(parameter);
			}

			// Unchecking a control writes nothing back to the source.
			return Binding.DoNothing;
		}
	}
}
