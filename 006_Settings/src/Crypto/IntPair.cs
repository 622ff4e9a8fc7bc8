/*
 * Mutable value pair of two ints, First and Second, with no behavior.
 */
namespace Settings.Crypto {
	
	struct IntPair {
		public int First;

		public int Second;
	}
}
