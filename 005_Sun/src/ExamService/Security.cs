/*
 * Encrypts strings with DES under a fixed 8-byte key and IV and returns Base64 text, and reverses
 * that. Encode writes text through a writing CryptoStream into memory and Base64-encodes the
 * bytes. Decode Base64-decodes, then reads the text back through a decrypting CryptoStream. Both
 * static methods rebuild the key and IV from the same constants, so Decode only recovers strings
 * made by Encode.
 */
using System;
using System.Text;
using System.Data;
using System.IO;
using System.Security;
using System.Security.Cryptography;

namespace ExamService
{
	public class Security
	{
		/// <summary>
		/// ASCII gives one byte per character, so each 8-character constant becomes the 8-byte key
		/// or IV that DES takes.
		/// </summary>
		private const string	KEY_64 = "KEYPLCHD";		// 注意了，是8个字符，64位
		private const string	IV_64 = "IVPLCHLD";

		public Security()
		{
		}

		#region 加密解密数据
		
		#region 加密静态方法
		/// <summary>
		/// 加密数据
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		public static string Encode(string data)
		{
			byte[] byKey = ASCIIEncoding.ASCII.GetBytes(KEY_64);
			byte[] byIV = ASCIIEncoding.ASCII.GetBytes(IV_64);

			//创建默认的 Provider
			DESCryptoServiceProvider oTrip = new DESCryptoServiceProvider();

			int oKeyLength=oTrip.KeySize;


			// Collects the ciphertext; GetBuffer below returns the stream's whole internal array,
			// which can be longer than what was written, hence the ms.Length bound.
			MemoryStream ms = new MemoryStream();

			//使用内存流实例化加密流对象
			CryptoStream encStream = new CryptoStream(
				ms,
				oTrip.CreateEncryptor(byKey, byIV), 
				CryptoStreamMode.Write
				);

			//实例化一个写入器（将数据流信息写入内存）
			StreamWriter sw = new StreamWriter(encStream);

			//加密...
			sw.Write(data);

			//请求清理当前的 StreamWriter 的所有缓冲区，使得所有缓冲数据写入基础流
			sw.Flush();

			//写入最后一个加密块
			encStream.FlushFinalBlock();

			//请求清理当前的 StreamWriter 的所有缓冲区，使得所有缓冲数据写入基础流
			sw.Flush();

			//下面是将加密后的信息从内存中提取出来……
			//Base64格式编码...Base64使用64个字符( A - Z, a - z, 0 - 9, + 和 / )来对 6 个二进制位的值进行编码。
			return Convert.ToBase64String(
				ms.GetBuffer(), 
				0, 
				(int) ms.Length
				);
		}
		
		#endregion

		#region 解密静态方法
		/// <summary>
		/// 解密数据
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		public static string Decode(string data)
		{
			byte[] byKey = ASCIIEncoding.ASCII.GetBytes(KEY_64);
			byte[] byIV = ASCIIEncoding.ASCII.GetBytes(IV_64);

			//判断数据合法性
			byte[] byEnc;
			try
			{
				byEnc = Convert.FromBase64String(data);
			}
			catch
			{
				// Text that is not valid Base64 yields null instead of an exception; only this
				// step is guarded, not the decryption below.
				return null;
			}

			DESCryptoServiceProvider cryptoProvider 
				= new DESCryptoServiceProvider();

			//下面就是正常的解密过程……
			MemoryStream ms = new MemoryStream(byEnc); 
			/*****
			 * 这里内存流是需要采用Byte[]类型数据构造的。  
			 ***/
		
			CryptoStream cs = new CryptoStream(ms,
				cryptoProvider.CreateDecryptor(byKey, byIV), 
				CryptoStreamMode.Read
				);

			StreamReader sr = new StreamReader(cs);

			// ReadToEnd pulls every byte through the decryptor, which strips the final block's
			// padding, and decodes the result to text.
			return sr.ReadToEnd();
		}
		#endregion
		#endregion

	}
}
