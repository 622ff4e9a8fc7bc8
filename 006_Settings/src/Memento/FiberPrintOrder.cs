/*
 * Where fiber falls in print order: first, last, or before Inset0.
 */
namespace Settings.Memento {
	public enum FiberPrintOrder {
		FiberFirst,
		FiberLast,
		FiberBeforeInset0,
	}
}
