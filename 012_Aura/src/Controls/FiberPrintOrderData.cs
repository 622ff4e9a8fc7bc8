/*
 * Holds one fiber print order value with its caption string.
 */
using Aura.Models.Enums;
using SettingsDB.Enums;

namespace Aura.Controls {
	public class FiberPrintOrderData {
		public FiberPrintOrder FiberPrintOrder { get; set; }
		public string FiberPrintOrderCaption { get; set; }
	}
}
