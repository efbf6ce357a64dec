/*
 * Encrypts a string with DES under a fixed key and IV and returns the ciphertext as Base64. Decode
 * reverses this and returns the plain text. Both methods build the key and IV bytes from the same
 * two constants, so text from Encode can only be read back while those constants stay unchanged.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace SecurityNs
{
	public class Security
	{
		/// <summary>
		/// Each constant must stay exactly 8 ASCII characters, because DES takes a 64-bit key and a
		/// 64-bit IV.
		/// </summary>
		private const string KEY_64 = "KEY_8CHR";
		private const string IV_64  = "IV_8CHAR";

        public Security()
        {
        }

        public static string Encode(string data)
		{
            byte[] byKey = System.Text.ASCIIEncoding.ASCII.GetBytes(KEY_64);
			byte[] byIV = System.Text.ASCIIEncoding.ASCII.GetBytes(IV_64);
			
			DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
			int i = cryptoProvider.KeySize;
			MemoryStream ms = new MemoryStream();
            CryptoStream cst = new CryptoStream(ms, cryptoProvider.CreateEncryptor(byKey, byIV), CryptoStreamMode.Write);
            StreamWriter sw = new StreamWriter(cst);
						
            sw.Write(data);
            sw.Flush();
            // FlushFinalBlock pads and writes the last cipher block; without it the tail of the
            // text would be missing from ms.
            cst.FlushFinalBlock();
            sw.Flush();
			
			// GetBuffer can return a buffer longer than the data written, so only the first
			// ms.Length bytes are encoded.
			return Convert.ToBase64String(ms.GetBuffer(), 0, (int)ms.Length);
			
		} // end of Encode

		public static string Decode(string data)
		{
			byte[] byKey = System.Text.ASCIIEncoding.ASCII.GetBytes(KEY_64);
			byte[] byIV = System.Text.ASCIIEncoding.ASCII.GetBytes(IV_64);

			byte[] byEnc;
			try
			{
                byEnc = Convert.FromBase64String(data);
			}	
			catch
			{
				// Input that is not valid Base64 yields null instead of an exception; errors
				// raised later while decrypting are not caught here.
				return null;
			}

            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
            MemoryStream ms = new MemoryStream(byEnc);
            CryptoStream cst = new CryptoStream(ms, cryptoProvider.CreateDecryptor(byKey, byIV), CryptoStreamMode.Read);
            StreamReader sr = new StreamReader(cst);

            return sr.ReadToEnd();				
		}

	} // end of Security
} // end of namespace
