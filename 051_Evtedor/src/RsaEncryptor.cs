using System;
using System.Security.Cryptography;
using System.Text;

namespace Evtedor {
	/// <summary>
	/// Encrypts manually keyed track 2 data with the PIN pad's public key (alias, hex modulus and
	/// exponent as the pad reports them) before it is sent back to the pad.
	/// </summary>
	internal class RsaEncryptor {
		private readonly string alias;
		private readonly RSAParameters key;

		public RsaEncryptor(string alias, string modulus, string exponent) {
			this.alias = alias;
			key = new RSAParameters { Modulus = FromHex(modulus), Exponent = FromHex(exponent) };
		}

		public string Track2Encrypt(string track2) {
			using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider()) {
				rsa.ImportParameters(key);
				byte[] cipher = rsa.Encrypt(Encoding.ASCII.GetBytes(track2), false);
				return "E" + alias + ":" + Convert.ToBase64String(cipher);
			}
		}

		private static byte[] FromHex(string hex) {
			byte[] bytes = new byte[hex.Length / 2];
			for (int i = 0; i < bytes.Length; i++) {
				bytes[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
			}
			return bytes;
		}
	}
}
