/*
 * A 128-bit SymmetricAlgorithm that is also its own ICryptoTransform: both CreateEncryptor and
 * CreateDecryptor return this same instance, because XOR with the same key stream undoes itself.
 */
using System.Security.Cryptography;

namespace Settings.Crypto {
	class XorCryptoAlgorithm : SymmetricAlgorithm, ICryptoTransform {
		readonly RandomNumberGenerator random;
		public XorCryptoAlgorithm() {
			random = RandomNumberGenerator.Create();
			LegalKeySizesValue = new[] { new KeySizes(128, 128, 0) };
			KeySize = 128;
			LegalBlockSizesValue = new[] { new KeySizes(128, 128, 0) };
			BlockSize = 128;
		}
		public override ICryptoTransform CreateEncryptor(byte[] rgbKey, byte[] rgbIV) {
			rgbKey.CopyTo(Key, 0);
			rgbIV.CopyTo(IV, 0);
			return this;
		}
		public override ICryptoTransform CreateDecryptor(byte[] rgbKey, byte[] rgbIV) {
			rgbKey.CopyTo(Key, 0);
			rgbIV.CopyTo(IV, 0);
			return this;
		}
		public override void GenerateIV() {
			var bytes = new byte[128 / 8];
			random.GetBytes(bytes);
			IV = bytes;
		}
		public override void GenerateKey() {
			var bytes = new byte[128 / 8];
			random.GetBytes(bytes);
			Key = bytes;
		}
		/// <summary>
		/// Each output byte is the input byte XOR Key[IV[i % ivLength] % keyLength], with i counted
		/// from zero on every call. For example, with a 16-byte IV, i = 17 reads IV[1]; if IV[1] is
		/// 200 and the Key is 16 bytes, the byte is XORed with Key[8].
		/// </summary>
		public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset) {
			var keyLength = Key.Length;
			var ivLength = IV.Length;
			for(var i = 0; i < inputCount; i++) {
				var idx = IV[i % ivLength];
				outputBuffer[i + outputOffset] = (byte)(inputBuffer[i + inputOffset] ^ Key[idx % keyLength]);
			}
			return inputCount;
		}
		public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount) {
			var outputBuffer = new byte[inputCount];
			TransformBlock(inputBuffer, inputOffset, inputCount, outputBuffer, 0);
			return outputBuffer;
		}
		/// <summary>
		/// No state carries over between calls, so the same transform can be reused.
		/// </summary>
		public bool CanReuseTransform => true;
		public bool CanTransformMultipleBlocks => true;
		public int InputBlockSize => 128 / 8;
		public int OutputBlockSize => 128 / 8;
	}
}
