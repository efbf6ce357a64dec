/*
 * Keeps a product licence in an encrypted XML file and decides whether the program counts as
 * registered. CheckRegistryInfo calls ReadRegistInfo, which decrypts the file through CryptoFile
 * and loads user, product id, code and a times counter from the V2.0 node, or from V1.0 when V2.0
 * is empty or missing. It then compares the stored code with one derived from the product id plus
 * the drive serial from GetCpuId, and on failure shows FmRegist with this instance.
 * WriteRegistInfo rebuilds the file from the CreateRegistInfo template and re-encrypts it, and
 * WriteTryTime lowers the encrypted counter by one. The read-only properties expose the fields
 * that a read fills in, so they hold defaults until ReadRegistInfo has run.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Security.Cryptography; 
using Lorririx.API.Classes;
using Lorririx.API.Device;
using Lorririx.API.Registry.Classes;

namespace Lorririx.API.Registry.Classes
{
	
	/// <summary>
	/// RegistClass 的摘要说明。
	/// </summary>
	public class RegistClass
	{
		/// <summary>
		/// Path of the licence file; the parameterless constructor leaves it null, so FileName must
		/// be set before any method builds a FileInfo from it.
		/// </summary>
		private string strFileName;
		private string strUser="";
		private string strProductId="";
		private string strRegistCode="";
		/// <summary>
		/// Decrypted times value; stays "0" unless an Expire node with key "times" is read.
		/// </summary>
		private string strSpairTimes="0";
		/// <summary>
		/// Shared CryptoFile: Read returns the decrypted XmlDocument, and Encrypto encrypts a saved
		/// file in place; CreateRegistInfo uses its own local instance instead.
		/// </summary>
		private Lorririx.API.Classes.CryptoFile cf=new Lorririx.API.Classes.CryptoFile();

		#region 构造函数
		public RegistClass()
		{
		}
		public RegistClass(string _strFileName)
		{
			this.strFileName = _strFileName;
		}
		#endregion

		#region 属性关闭
		public string UserName
		{
			get
			{
				return this.strUser;}
		}
		public string ProdID
		{
			get
			{
				return this.strProductId;}
		}
		public string RegCode
		{
			get
			{
				return this.strRegistCode;}
		}
		public string SpairTimes
		{
			get
			{
				return this.strSpairTimes;}
		}
        public string FileName
        {
            get
            {
                return this.strFileName;
            }
            set
            {
                this.strFileName= value;
            }
        }
		#endregion

		/// <summary>
		/// 检查注册文件的信息
		/// </summary>
		/// <returns>正确返回ture，不正确返回false</returns>
		public  bool CheckRegistryInfo()
		{
			// Any exception from reading the file or from the dialog is shown in a message box and
			// treated as not registered.
			try
			{
				if (this.ReadRegistInfo() == true)
				{
					return true;
				}
				else
				{
					// The dialog is given this instance; only a DialogResult of OK counts as
					// registered, and the file is not read again afterwards.
					FmRegist f = new FmRegist(this);
					if(f.ShowDialog()!= DialogResult.OK)
						return false;
					else
						return true;
				}
			}
			catch
			{
				MessageBox.Show("验证注册信息出现异常！");
				return false;
			}

		}

		/// <summary>
		/// 得到硬盘序列号
		/// </summary>
		/// <returns>字符串格式的错误，成功则返回硬盘号</returns>
		public string GetCpuId()
		{
			try
			{
				// Serial of device 0 as reported by AtapiDevice.GetHddInfo; an empty serial and
				// any exception both return the same fixed string, so every such machine yields
				// the same machine code.
				HardDiskInfo info = AtapiDevice.GetHddInfo(0);
				if(info.SerialNumber.ToString() == string.Empty)
					return "00000000000000000001";
				string retVal = info.SerialNumber.ToString();
				retVal =retVal.Substring(0,retVal.Length);
				return retVal;
			}
			catch
			{
			        return "00000000000000000001";
			}
		}


		/// <summary>
		/// 读取注册信息
		/// </summary>
		/// <returns>正确返回ture，不正确返回false</returns>
		public bool ReadRegistInfo()
		{
			// RV stays false unless a code comparison succeeds; a missing file or an empty cpuCode
			// both leave it false.
			bool RV=false;
			string cpuCode="";
			cpuCode = this.GetCpuId();
			FileInfo fi= new FileInfo(strFileName);
		    if(fi.Exists ) 
			{
				try
				{
					//检查读取注册方式 改动 10/06/2004
					int iReadFlag=0;
					// The ObneDor/SunWebExam/V2.0 path is walked with indexers that return null
					// for a missing element, so a missing level makes the foreach throw and sends
					// control to the catch below.
					XmlDocument xmlDoc1 = cf.Read(fi.FullName);
					
					//读取V2.0版本的注册文件
					foreach(XmlNode xnodeReadFile0 in ((XmlNode)((XmlNode)((XmlNode)((XmlNode)xmlDoc1)["ObneDor"])["SunWebExam"])["V2.0"]))
					{
						// Set as soon as V2.0 has any child, so the V1.0 pass below runs only when
						// V2.0 exists but is empty.
						iReadFlag=1;
						// Children are matched by element name plus their "key" attribute; a child
						// without that attribute makes GetNamedItem return null and throws.
						if (xnodeReadFile0.Name=="User" && xnodeReadFile0.Attributes.GetNamedItem("key").Value=="Name")
						{
							this.strUser= xnodeReadFile0.Attributes.GetNamedItem("value").Value;
						}
						if (xnodeReadFile0.Name=="ProductID" && xnodeReadFile0.Attributes.GetNamedItem("key").Value=="ID" )
						{
							this.strProductId=xnodeReadFile0.Attributes.GetNamedItem("value").Value;
						}
						if (xnodeReadFile0.Name =="RegistCode" && xnodeReadFile0.Attributes.GetNamedItem("key").Value=="code")
						{
							this.strRegistCode=xnodeReadFile0.Attributes.GetNamedItem("value").Value;
						}
						if (xnodeReadFile0.Name =="Expire" && xnodeReadFile0.Attributes["key"].Value=="times")
						{
							// The counter is stored encrypted and decrypted with md5Decrypt under
							// a fixed key.
							this.strSpairTimes=md5Decrypt(xnodeReadFile0.Attributes.GetNamedItem("value").Value,"lorririx");
						}
					}
					
					//读取V1.0版本的注册文件
					if (iReadFlag==0)
					{
						foreach(XmlNode xnodeReadFile1 in ((XmlNode)((XmlNode)((XmlNode)((XmlNode)xmlDoc1)["ObneDor"])["SunWebExam"])["V1.0"]))
						{
							iReadFlag=1;
							if (xnodeReadFile1.Name=="User" && xnodeReadFile1.Attributes.GetNamedItem("key").Value=="Name")
							{
								this.strUser= xnodeReadFile1.Attributes.GetNamedItem("value").Value;
							}
							if (xnodeReadFile1.Name=="ProductID" && xnodeReadFile1.Attributes.GetNamedItem("key").Value=="ID" )
							{
								this.strProductId=xnodeReadFile1.Attributes.GetNamedItem("value").Value;
							}
							if (xnodeReadFile1.Name =="RegistCode" && xnodeReadFile1.Attributes.GetNamedItem("key").Value=="code")
							{
								this.strRegistCode=xnodeReadFile1.Attributes.GetNamedItem("value").Value;
							}
							if (xnodeReadFile1.Name =="Expire" && xnodeReadFile1.Attributes["key"].Value=="times")
							{
								this.strSpairTimes=md5Decrypt(xnodeReadFile1.Attributes.GetNamedItem("value").Value,"lorririx");
							}
						}
					}

					//检查是否已经注册过
					if (cpuCode.Trim() !="")
					{
						// Expected plain text is the trimmed product id followed by the trimmed
						// serial; for example id "P1" and serial "ABC" give "P1ABC", whose
						// encrypted form must equal the stored code.
						string strMacCode = this.strProductId.Trim()+ cpuCode.Trim();
						if (this.CheckRegistCode(strMacCode,this.strRegistCode.Trim()) )
							RV = true;
						else
							RV= false;
					}
				}
				catch
				{
					//处理过渡版本的注册码。
					{
						// Handles files whose V2.0 branch is missing by reading V1.0 only; an
						// exception in here leaves the method and reaches CheckRegistryInfo's
						// handler.
						XmlDocument xmlLinDoc = cf.Read(fi.FullName);
						foreach(XmlNode nod in ((XmlNode)((XmlNode)((XmlNode)((XmlNode)xmlLinDoc)["ObneDor"])["SunWebExam"])["V1.0"]))
						{
							if (nod.Name=="User" && nod.Attributes.GetNamedItem("key").Value=="Name")
							{
								this.strUser= nod.Attributes.GetNamedItem("value").Value;
							}
							if (nod.Name=="ProductID" && nod.Attributes.GetNamedItem("key").Value=="ID" )
							{
								this.strProductId=nod.Attributes.GetNamedItem("value").Value;
							}
							if (nod.Name =="RegistCode" && nod.Attributes.GetNamedItem("key").Value=="code")
							{
								this.strRegistCode=nod.Attributes.GetNamedItem("value").Value;
							}
							if (nod.Name =="Expire" && nod.Attributes["key"].Value == "times")
							{
								this.strSpairTimes=md5Decrypt(nod.Attributes.GetNamedItem("value").Value,"lorririx");
							}
						}
					//检查是否已经注册过
					if (cpuCode.Trim() !="")
					{
						string strMacCode = this.strProductId.Trim()+ cpuCode.Trim();
						if (this.CheckRegistCode(strMacCode,this.strRegistCode.Trim()) )
							RV = true;
						else
							RV= false;
					}
					}
				}
			}
			else
			{
				RV = false;
			}
			 return RV;
		}

		/// <summary>
		/// 写入注册信息
		/// </summary>
		/// <param name="strProductId">产品号</param>
		/// <param name="strRegistCode">注册码</param>
		public void WriteRegistInfo(string strProductId,string strRegistCode)
		{
           // An existing file is deleted first because CreateRegistInfo writes nothing when the
           // file already exists.
           FileInfo fi= new FileInfo(strFileName);
            if(fi.Exists ) fi.Delete();
            try
            {
                this.CreateRegistInfo(strFileName);
            }
            catch
            {
                // If creating the template at strFileName throws, it is created beside the
                // executable instead.
                this.CreateRegistInfo(Application.StartupPath + @"\SunWebExam.licence");
            }
			XmlDocument xmlDoc = cf.Read(fi.FullName);
			// Only ProductID, RegistCode and Expire are filled in; the User node keeps the empty
			// value from the template.
			foreach(XmlNode xnode in ((XmlNode)((XmlNode)((XmlNode)((XmlNode)xmlDoc)["ObneDor"])["SunWebExam"])["V2.0"]))
			{		 
						
				if (xnode.Name =="ProductID" && xnode.Attributes.GetNamedItem("key").Value=="ID")
				{
					xnode.Attributes.GetNamedItem("value").Value = strProductId;
				}
				if (xnode.Name =="RegistCode" && xnode.Attributes.GetNamedItem("key").Value=="code")
				{
					xnode.Attributes.GetNamedItem("value").Value = strRegistCode;
				}
				if (xnode.Name =="Expire" && xnode.Attributes["key"].Value=="times")
				{
					// Expire is reset to a fixed encrypted value instead of one computed here.
					xnode.Attributes.GetNamedItem("value").Value = "7U8zY/+tdZg=";
				}
			}

			// The document is saved as plain XML and then encrypted in place, which is the form
			// that cf.Read takes in ReadRegistInfo.
			xmlDoc.Save(fi.FullName);
			cf.Encrypto(fi.FullName);
            // Copies the result to strFileName and to the licence file in the startup folder,
            // overwriting both; failures of either copy are ignored.
            try
            {
                fi.CopyTo(strFileName,true);
            }
            catch
            {
            }
            try
            {
                fi.CopyTo(Application.StartupPath + @"\SunWebExam.licence", true);
            }
            catch
            {
            }
		}

		/// <summary>
		/// 写入尝试机会
		/// </summary>
		public void WriteTryTime()
		{
			FileInfo fi= new FileInfo(strFileName );
			
			// Does nothing when the file is missing.
			if(fi.Exists )
			{
				XmlDocument xmlDoc = cf.Read(fi.FullName);
                // Only a counter under V2.0 is changed; a file holding only V1.0 is saved back
                // unchanged.
                foreach (XmlNode xnode in ((XmlNode)((XmlNode)((XmlNode)((XmlNode)xmlDoc)["ObneDor"])["SunWebExam"])["V2.0"]))
				{		       
					if (xnode.Name =="Expire" && xnode.Attributes["key"].Value=="times")
					{
						// Decrypts, parses and subtracts one before re-encrypting, for example "5"
						// becomes "4"; a non-numeric value makes int.Parse throw out of this
						// method.
						int iTimes= int.Parse(md5Decrypt(xnode.Attributes.GetNamedItem("value").Value,"lorririx"))-1 ;
						xnode.Attributes.GetNamedItem("value").Value = md5Encrypt(iTimes.ToString(),"lorririx");
					}
				}
				xmlDoc.Save(fi.FullName);
				cf.Encrypto(fi.FullName);
			}

		}
		/// <summary>
		/// 检查注册码
		/// </summary>
		/// <param name="strMacCode">mac码</param>
		/// <param name="strRegistCode">用户输入的注册码</param>
		/// <returns>正确返回true,错误返回false</returns>
		public bool CheckRegistCode(string strMacCode,string strRegistCode)
		{ 
			// Registered only when the encrypted machine code equals the supplied code exactly,
			// compared case-sensitively.
			if( md5Encrypt(strMacCode,"YOUR_REGIST_KEY")==strRegistCode)
				return true;
			else
				return false;		
		}

        /// <summary>
        /// 新建注册文件
        /// </summary>
        /// <param name="strFileName">文件名</param>
        public void CreateRegistInfo(string strFileName)
        {
            CryptoFile cf = new CryptoFile();
            FileInfo fi = new FileInfo(strFileName);
            // Nothing is written when the file already exists, so callers that need a fresh
            // template must delete it first.
            if (fi.Exists == false)
            {
                XmlTextWriter writer = new XmlTextWriter(strFileName, System.Text.Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();

                // Element and attribute names here must match those ReadRegistInfo,
                // WriteRegistInfo and WriteTryTime look for, or their lookups fail.
                writer.WriteStartElement("ObneDor");
                writer.WriteStartElement("SunWebExam");

                writer.WriteStartElement("V2.0");


                writer.WriteStartElement("User");				
                writer.WriteAttributeString("key", "Name");				
                writer.WriteAttributeString("value", "");
                writer.WriteEndElement();
                
                writer.WriteStartElement("ProductID");				
                writer.WriteAttributeString("key", "ID");
                writer.WriteAttributeString("value", "");
                writer.WriteEndElement();
                
				writer.WriteStartElement("RegistCode");				
                writer.WriteAttributeString("key", "code");
                writer.WriteAttributeString("value", "");
                writer.WriteEndElement();
                
                writer.WriteStartElement("Expire");				
                writer.WriteAttributeString("key", "times");
                // The counter starts with a fixed encrypted value.
                writer.WriteAttributeString("value", "llFSWRbzXs0=");
                writer.WriteEndElement();

                writer.WriteEndElement();				
                writer.WriteEndElement();
				writer.WriteEndDocument();
				writer.Flush();
				writer.Close();
				// Encryption runs only after the writer is closed, so the file is complete and no
				// longer held open.
				cf.Encrypto(fi.FullName);
            }

           
        }


		#region 加密，解密函数
		//MD5加密
		private string Encoding(string strOriginal)
		{

			//对传递的字符串进行MD5加密
			byte[] res=new System.Text.UnicodeEncoding().GetBytes(strOriginal);
			byte[] temp=((HashAlgorithm)CryptoConfig.CreateFromName("MD5")).ComputeHash(res);

			return BitConverter.ToString(temp);
		}

		//以上是MD5算法

		/// <summary>
		/// 把字符串转化为系统字符的byte
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		byte[] getbyte(string str)
		{
			// Uses the system default code page, so the key bytes for non-ASCII characters depend
			// on the machine's settings.
			return System.Text.Encoding.Default.GetBytes(str);
		}

		/// <summary>
		/// MD5加密方法
		/// </summary>
		/// <param name="plainText">明文</param>
		/// <param name="strkey">密钥</param>
		/// <returns>密文</returns>
		private string md5Encrypt(string plainText,string strkey)
		{
			// Blank or whitespace-only input returns "" without encrypting.
			if (plainText.Trim()=="") return "";
			string result=null;
			#region Binary处理
			byte[] key = getbyte(strkey);
			#endregion
			try
			{
				#region 处理要加密的明文
				//Binary处理
				byte[] byteText = System.Text.Encoding.ASCII.GetBytes(plainText);
				#endregion
				#region 用MD5处理key，然后加密
				byte[] byteKey    = null;//加密的key
				MD5CryptoServiceProvider cp;
				cp= new MD5CryptoServiceProvider();
				// The 3DES key is the 16-byte MD5 hash of the key text, a length TripleDES
				// accepts.
				byteKey          = cp.ComputeHash(key);
				cp               = null;
				#endregion
				#region 3DES加密
				TripleDESCryptoServiceProvider mytripledes=new TripleDESCryptoServiceProvider();
				mytripledes.Key  = byteKey;
				mytripledes.Mode = CipherMode.ECB;
				// Plain text is taken as ASCII and encrypted in ECB mode with the default PKCS7
				// padding, then Base64-encoded; for example 1 to 7 bytes give one 8-byte block and
				// 12 Base64 characters, while 8 bytes give 16 bytes and 24 characters.
				result =Convert.ToBase64String(mytripledes.CreateEncryptor().TransformFinalBlock(byteText, 0, byteText.Length));
				#endregion
			}
			catch(Exception e)
			{
				// Rethrown as a plain Exception that carries only the message, so callers lose the
				// original exception type.
				throw new Exception(e.Message);
			}
			return result;
		}
		/// <summary>
		/// MD5解密方法
		/// </summary>
		/// <param name="encryptedString">密文</param>
		/// <param name="strkey">密钥</param>
		/// <returns>明文</returns>
		private string md5Decrypt(string encryptedString,string strkey) 
		{
			// Blank input returns "" without decrypting.
			if (encryptedString.Trim()=="") return "";
			string result=null;
			#region 处理要解密的密文
			byte[] byteText = null;//要解密的密文Binary格式
			#endregion
			#region Binary处理
			byte[] key = getbyte(strkey);
			#endregion
			try
			{
				#region 处理要解密的密文
				//Binary处理
				byteText = Convert.FromBase64String(encryptedString);
				#endregion
				#region 用MD5处理key，然后解密
				byte[] byteKey    = null; //解密的key
				MD5CryptoServiceProvider cp;
				cp                = new MD5CryptoServiceProvider();
				byteKey          = cp.ComputeHash(key);
				cp               = null;
				#endregion
				#region 3DES解密
				TripleDESCryptoServiceProvider mytripledes=new TripleDESCryptoServiceProvider();
				mytripledes.Key  = byteKey;
				mytripledes.Mode = CipherMode.ECB;
				// Must mirror md5Encrypt, with the same derived key, ECB mode and ASCII; invalid
				// Base64 or bad padding throws here and is rewrapped below.
				result = System.Text.Encoding.ASCII.GetString(mytripledes.CreateDecryptor().TransformFinalBlock(byteText, 0, byteText.Length));
				#endregion
			}
			catch(Exception e)
			{
				throw new Exception(e.Message);
			}
			return result;
		}





		#endregion

	}
}
