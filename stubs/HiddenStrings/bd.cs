// Stand-in for the decompressor of the obfuscator runtime that StreamDecryptor calls for packed
// resources. That runtime is not available; nothing is unpacked here.
using System;
using System.IO;

namespace Settings.Crypto
{
	public static class bd
	{
		public static void Ͳ(Stream input, Stream output)
		{
			throw new NotSupportedException();
		}
	}
}
