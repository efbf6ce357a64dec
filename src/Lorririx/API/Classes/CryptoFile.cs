/*
 * Encrypts and decrypts XML documents and whole files with Rijndael, using one key and IV held per
 * instance. Read and ReadXml decrypt a file into an XmlDocument or DataSet. Write serializes an
 * XmlDocument to memory, then encrypts it to disk. Encrypto and Decrypto rewrite a file in place
 * through a temporary file. Each method builds a fresh transform from the current key and iv
 * fields, so SetKey and SetIV take effect on the next call.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Data;

namespace Lorririx.API.Classes
{
	/// <summary>
	/// 文件的加密解密操作
	/// </summary>
	public class CryptoFile
	{
		/// <summary>
		/// The constructor makes this 32 bytes, a 256-bit key; SetKey replaces it with the string's
		/// bytes, which is 16 for 16 ASCII characters.
		/// </summary>
		private byte[] key;
		/// <summary>
		/// Must be 16 bytes to match Rijndael's default 128-bit block, or creating a transform
		/// throws.
		/// </summary>
		private byte[] iv;
		/// <summary>
		/// One cipher object serves every call; the key and IV are passed in each time a transform
		/// is made.
		/// </summary>
		private SymmetricAlgorithm symm;
		
		//默认密钥
		public CryptoFile()
		{
			symm=new RijndaelManaged();
			key=new byte[32];
			iv=new byte[16];
		}

		
			//解密加密的Xml
		public XmlDocument Read(string file)
		{
			// Clears read-only and other attributes before opening; a missing file throws here.
			File.SetAttributes(file,FileAttributes.Normal);
			System.IO.FileStream fs=System.IO.File.Open(file, System.IO.FileMode.Open,System.IO.FileAccess.Read);
			XmlDocument doc=new XmlDocument();
			// With no resolver, external DTDs or entities named in the decrypted XML are not
			// fetched.
			doc.XmlResolver=null;
			System.Security.Cryptography.ICryptoTransform ict=symm.CreateDecryptor(key,iv);
			
			CryptoStream cs=new CryptoStream(fs,ict,CryptoStreamMode.Read);
			StreamReader reader=new StreamReader(cs);
		
			doc.Load(reader);
			
			
			fs.Close();
	
			reader.Close();

			return doc;
		}

		//解密加密的Xml
		public DataSet ReadXml(string file)
		{
			File.SetAttributes(file,FileAttributes.Normal);
			System.IO.FileStream fs=System.IO.File.Open(file, System.IO.FileMode.Open,System.IO.FileAccess.Read);
			DataSet doc=new DataSet();
			System.Security.Cryptography.ICryptoTransform ict=symm.CreateDecryptor(key,iv);
			
			CryptoStream cs=new CryptoStream(fs,ict,CryptoStreamMode.Read);
			StreamReader reader=new StreamReader(cs,Encoding.UTF8);


// Any failure, including a CryptographicException from a wrong key or a cut-off file, reaches the
// caller as a plain Exception with the damaged-file message.
try{
			doc.ReadXml(reader,XmlReadMode.Auto);
} catch{
	throw new Exception("文件损坏！");
}
			finally{
				fs.Close();
				reader.Close();
			}
			return doc;
		}


		//用秘钥将Xml加密并写入文件
		public void Write(ref XmlDocument Xdoc,string fileName)
		{
			System.IO.FileStream fs=System.IO.File.Open(fileName,System.IO.FileMode.Create,System.IO.FileAccess.Write);
			File.SetAttributes(fileName,FileAttributes.Normal);
			System.IO.MemoryStream ms=new System.IO.MemoryStream();
			XmlTextWriter writer=new XmlTextWriter(ms,null);
			writer.Formatting=Formatting.Indented;
			Xdoc.Save(writer);
			// Rewinds so ReadBytes starts at the first serialized byte; left at the end it would
			// read nothing.
			ms.Seek(0,System.IO.SeekOrigin.Begin);
			System.Security.Cryptography.ICryptoTransform ict=symm.CreateEncryptor(key,iv);
			CryptoStream cs=new CryptoStream(fs,ict,CryptoStreamMode.Write);
			System.IO.BinaryReader binreader=new System.IO.BinaryReader(ms);
			cs.Write(binreader.ReadBytes((int)ms.Length),0,(int)ms.Length);
			// Adds PKCS7 padding, so the file is the plaintext rounded up to the next multiple of
			// 16: 100 bytes become 112, and 96 also become 112.
			cs.FlushFinalBlock();
			
			cs.Close();
			ms.Close();
			fs.Close();
		}

		//加密文件
		public void Encrypto(string file)
		{
			//取一个临时文件名
			string temp=System.IO.Path.GetTempFileName();
			
			System.IO.FileStream fs=System.IO.File.Open(file,System.IO.FileMode.Open,System.IO.FileAccess.Read);
			// GetTempFileName has already created this empty file, so FileMode.Open succeeds.
			System.IO.FileStream tempfs=System.IO.File.Open(temp,System.IO.FileMode.Open,System.IO.FileAccess.Write);
			System.Security.Cryptography.ICryptoTransform ict=symm.CreateEncryptor(key,iv);

			CryptoStream cs=new CryptoStream(tempfs,ict,CryptoStreamMode.Write);
			System.IO.BinaryReader binreader=new System.IO.BinaryReader(fs);
			
			cs.Write(binreader.ReadBytes((int)fs.Length),0,(int)fs.Length);
			cs.FlushFinalBlock();

			cs.Close();
			fs.Close();
			tempfs.Close();
			
			// All streams are closed first so no open handle blocks the delete and the move.
			System.IO.File.Delete(file);
			System.IO.File.Move(temp,file);
		}
		//解密文件
		public void Decrypto(string file)
		{
			//取一个临时文件名
			string temp=System.IO.Path.GetTempFileName();
			
			System.IO.FileStream fs=System.IO.File.Open(file,System.IO.FileMode.Open,System.IO.FileAccess.Read);
			System.IO.FileStream tempfs=System.IO.File.Open(temp,System.IO.FileMode.Open,System.IO.FileAccess.Write);
			System.Security.Cryptography.ICryptoTransform ict=symm.CreateDecryptor(key,iv);

			CryptoStream cs=new CryptoStream(tempfs,ict,CryptoStreamMode.Write);
			System.IO.BinaryReader binreader=new System.IO.BinaryReader(fs);
			
			cs.Write(binreader.ReadBytes((int)fs.Length),0,(int)fs.Length);
			// Strips the padding; a wrong key or IV usually fails the padding check here and
			// throws before the original file is deleted, leaving it unchanged.
			cs.FlushFinalBlock();

			
			cs.Close();
			fs.Close();
			tempfs.Close();
			
			System.IO.File.Delete(file);
			System.IO.File.Move(temp,file);
		}
	
		//设置密钥IV
		public void SetIV(string s)
		{
			// A length other than 16 is refused: with no IV the cipher would make up a random one.
			if(s.Length!=16)
				throw new ArgumentException("初始向量必须是16个字符");
			else 
			{
				try
				{
					// Encoding.Default is the system code page: 16 ASCII characters give 16 bytes,
					// but other characters can give a different count, which creating a transform
					// then rejects.
					iv=Encoding.Default.GetBytes(s);
				}
				catch(Exception)
				{
					iv=null;
				}
			}
		}
		//设置密钥KEY
		public void SetKey(string s)
		{
			// A length other than 16 is refused: with no key the cipher would make up a random one.
			if(s.Length!=16)
				throw new ArgumentException("密钥必须是16个字符");
			else 
			{
				try
				{
					// After this, files written under the constructor's 32-byte key can no longer
					// be read by this instance.
					key=Encoding.Default.GetBytes(s);
				}
				catch(Exception)
				{
					key=null;
				}
			}
		}
	}
}
