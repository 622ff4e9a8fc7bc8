/*
 * Unwraps a framed stream into a MemoryStream positioned at zero. DecryptStream XORs a
 * length-prefixed header with a pad stored right after it, and reads from that header flags, an
 * algorithm id and a key. By the flags, the rest of the input is then decrypted, passed through
 * bd.Ͳ, or copied as is.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;

namespace Settings.Crypto {
	static class StreamDecryptor {
		public static Stream DecryptStream(Stream stream) {
			var reader = new BinaryReader(stream);
			var crypted = reader.ReadUInt16();

			var bytes = new byte[crypted];
			reader.Read(bytes, 0, bytes.Length);

			var sizeCrypto = reader.ReadByte();
			var xor = new byte[sizeCrypto];
			reader.Read(xor, 0, xor.Length);
			// The pad repeats: with sizeCrypto 4, header byte 5 is XORed with xor[1].
			for(int i = 0; i < crypted; i++) {
				bytes[i] = (byte)(bytes[i] ^ xor[i % sizeCrypto]);
			}

			byte flags = default;
			SymmetricAlgorithm crypt = null;
			using(var decryptedReader = new BinaryReader(new MemoryStream(bytes, false))) {
				decryptedReader.ReadString();
				flags = decryptedReader.ReadByte();
				var cryptID = decryptedReader.ReadByte();
				var iVmethod = decryptedReader.ReadByte();
				var sizeKey = decryptedReader.ReadByte();
				var key = new byte[sizeKey];
				decryptedReader.Read(key, 0, sizeKey);
				// Below 64 the key comes from the decrypted header; otherwise it is copied from
				// the executing assembly's public key, starting at offset iVmethod + 12.
				if(iVmethod < 64) {
					decryptedReader.Read(key, 0, sizeKey);
				} else {
					var array = Assembly.GetExecutingAssembly().GetName().GetPublicKey();
					if(array == null) {
						throw new InvalidOperationException();
					}
					Buffer.BlockCopy(array, iVmethod + 12, key, 0, sizeKey);
				}
				crypt = GetCryptAlgo(cryptID);
				// The XOR pad doubles as the cipher IV.
				crypt.IV = xor;
				crypt.Key = key;
			}

			var memoryStream = new MemoryStream();
			// Flag value 2 decrypts the rest of the input, and value 1 then also runs bd.Ͳ on the
			// result; without value 2, only flags exactly equal to 1 use bd.Ͳ.
			if((flags & 2) != 0) {
				using(CryptoStream stream2 = new CryptoStream(reader.BaseStream, crypt.CreateDecryptor(), CryptoStreamMode.Read)) {
					CopyStreamCore(stream2, memoryStream);
				}
				if((flags & 1) != 0) {
					memoryStream.Position = 0L;
					var unpackedStream = new MemoryStream();
					bd.Ͳ(memoryStream, unpackedStream);
					memoryStream = unpackedStream;
				}
			} else
				if(flags == 1) {
				bd.Ͳ(reader.BaseStream, memoryStream);
			} else {
				CopyStreamCore(reader.BaseStream, memoryStream);
			}
			memoryStream.Position = 0L;
			return memoryStream;
		}
		/// <summary>
		/// Unknown ids yield null.
		/// </summary>
		public static SymmetricAlgorithm GetCryptAlgo(byte id) {
			return id switch { 1 => DES.Create(), 2 => Aes.Create(), 3 => TripleDES.Create(), 4 => Rijndael.Create(), 5 => RC2.Create(), 6 => new XorCryptoAlgorithm(), _ => null, };
		}
		public static void CopyStreamCore(Stream input, Stream output) {
			var array = new byte[4096];
			while(true) {
				int num = input.Read(array, 0, array.Length);
				if(num <= 0) {
					break;
				}
				output.Write(array, 0, num);
			}
		}
	}
}
