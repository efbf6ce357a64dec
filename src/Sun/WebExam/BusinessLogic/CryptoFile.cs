/*
 * Reads and writes Rijndael-encrypted XML using one key and IV per instance. Read and ReadXml
 * decrypt a file into an XmlDocument or DataSet. Write and WriteXml encrypt an XmlDocument or
 * DataSet as UTF-8 XML. Encrypto and Decrypto transform a file in place via a temporary file.
 * Every method makes a fresh transform from the key and iv fields, so SetKey and SetIV apply from
 * the next call on.
 */
using System;
using System.Xml;
using System.Data;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace Sun.WebExam.BusinessLogic
{
	/// <summary>
	/// 加密文件类，提供加密文件的读写
	/// </summary>
	public class CryptoFile
	{
		private byte[] key;
		private byte[] iv;
		private SymmetricAlgorithm symm;


		public CryptoFile()
		{
			symm = new RijndaelManaged();
			//密钥（占位值，部署时替换）
			key = new byte[32];
			//向量（占位值，部署时替换）
			iv = new byte[16];

		}

		public XmlDocument Read(string file)
		{
			// The file is opened as is; a missing file throws before any decryption.
			FileStream fs = File.Open(file, FileMode.Open, FileAccess.Read);
			XmlDocument xmlDoc = new XmlDocument();
			// Stops XmlDocument from fetching external DTDs or entities named in the decrypted
			// text.
			xmlDoc.XmlResolver = null;
			ICryptoTransform transform = symm.CreateDecryptor(key, iv);
			CryptoStream cs = new CryptoStream(fs, transform, CryptoStreamMode.Read);
			StreamReader sr = new StreamReader(cs);
			xmlDoc.Load(sr);
			fs.Close();
			sr.Close();
			return xmlDoc;
		}
		public DataSet ReadXml(string file)
		{
			FileStream fs = File.Open(file, FileMode.Open, FileAccess.Read);
			DataSet ds=new DataSet();
			ICryptoTransform transform = symm.CreateDecryptor(key, iv);
			CryptoStream cs = new CryptoStream(fs, transform, CryptoStreamMode.Read);
			StreamReader sr = new StreamReader(cs);
			// Auto mode uses an inline schema when present, so files from WriteXml get their
			// columns and types back.
			ds.ReadXml(sr,XmlReadMode.Auto);
			fs.Close();
			sr.Close();
			return ds;
		}
		public void Write(ref XmlDocument Xdoc, string fileName)
		{
			FileStream fs = File.Open(fileName, FileMode.Create, FileAccess.Write);
			MemoryStream ms = new MemoryStream();	//建立一个内存流用来过滤
			// The encoding is named, so the XML declaration states UTF-8 and the stream begins
			// with its byte-order mark.
			XmlTextWriter XTW = new XmlTextWriter(ms, Encoding.UTF8);
			XTW.Formatting = Formatting.Indented;
			Xdoc.Save(XTW);

			// Rewinds so the bytes just serialized are the ones encrypted.
			ms.Seek(0, 0);
			ICryptoTransform transform = symm.CreateEncryptor(key, iv);
			CryptoStream cs = new CryptoStream(fs, transform, CryptoStreamMode.Write);
			BinaryReader br = new BinaryReader(ms);
			cs.Write(br.ReadBytes((int)ms.Length), 0, (int)ms.Length);
			cs.FlushFinalBlock();
			cs.Close();
			ms.Close();
			fs.Close();
		}
		public void WriteXml(DataSet ds,string fileName)
		{
			FileStream fs = File.Open(fileName, FileMode.Create, FileAccess.Write);
			MemoryStream ms = new MemoryStream();	//建立一个内存流用来过滤
			XmlTextWriter XTW = new XmlTextWriter(ms, Encoding.UTF8);
			XTW.Formatting = Formatting.Indented;
			
			// WriteSchema writes the table schema ahead of the rows, letting ReadXml restore
			// column types.
			ds.WriteXml(XTW,XmlWriteMode.WriteSchema);
			
			ms.Seek(0, 0);
			ICryptoTransform transform = symm.CreateEncryptor(key, iv);
			CryptoStream cs = new CryptoStream(fs, transform, CryptoStreamMode.Write);
			BinaryReader br = new BinaryReader(ms);
			cs.Write(br.ReadBytes((int)ms.Length), 0, (int)ms.Length);
			// Pads to a 16-byte multiple: 40 bytes of XML become 48 encrypted bytes, and 48 become
			// 64.
			cs.FlushFinalBlock();
			cs.Close();
			ms.Close();
			fs.Close();
		}
		public void Encrypto(string file)
		{
			string tempFile = Path.GetTempFileName();
			FileStream f1 = File.Open(file, FileMode.Open, FileAccess.Read);
			// GetTempFileName has already created this file empty, so opening it works.
			FileStream f2 = File.Open(tempFile, FileMode.Open, FileAccess.Write);
			ICryptoTransform transform = symm.CreateEncryptor(key, iv);
			CryptoStream cs = new CryptoStream(f2, transform, CryptoStreamMode.Write);
			BinaryReader br = new BinaryReader(f1);
			cs.Write(br.ReadBytes((int)f1.Length), 0, (int)f1.Length);
			cs.FlushFinalBlock();
			cs.Close();
			f1.Close();
			f2.Close();
			// Streams are closed first so the paths are unlocked; the original is deleted only
			// after encryption has finished.
			File.Delete(file);
			File.Move(tempFile, file);

		}
		public void Decrypto(string file)
		{
			string tempFile = Path.GetTempFileName();
			FileStream f1 = File.Open(file, FileMode.Open, FileAccess.Read);
			FileStream f2 = File.Open(tempFile, FileMode.Open, FileAccess.Write);
			ICryptoTransform transform = symm.CreateDecryptor(key, iv);
			CryptoStream cs = new CryptoStream(f2, transform, CryptoStreamMode.Write);
			BinaryReader br = new BinaryReader(f1);
			cs.Write(br.ReadBytes((int)f1.Length), 0, (int)f1.Length);
			// A wrong key or IV usually fails the padding check here and throws, before the
			// original file is touched.
			cs.FlushFinalBlock();
			cs.Close();
			f1.Close();
			f2.Close();
			File.Delete(file);
			File.Move(tempFile, file);
		}

		/// <summary>
		/// RijndaelManaged's default BlockSize is 128 bits, so the check needs 128 / 8 = 16
		/// characters; the encoded bytes must also number 16, or creating a transform throws.
		/// </summary>
		public void SetIV( string s )
		{
			// A wrong length is refused: with no IV the cipher would make up a random one.
			if ( s.Length != symm.BlockSize / 8 )
				throw new ArgumentException( "初始向量必须是16个字符" );
			else
			{
				try
				{
					iv = Encoding.Default.GetBytes( s );
				}
				catch ( Exception )
				{
					iv = null;
				}
			}
		}

		public void SetKey( string s )
		{
			// A wrong length is refused: with no key the cipher would make up a random one.
			if ( s.Length != 16 )
				throw new ArgumentException( "密钥必须是16个字符" );
			else
			{
				try
				{
					// Encoding.Default is the system code page: 16 ASCII characters give a
					// 16-byte, 128-bit key in place of the constructor's 32-byte one.
					key = Encoding.Default.GetBytes( s );
				}
				catch ( Exception )
				{
					key = null;
				}
			}
		}
	}
}
