/*
 * Encrypts and decrypts exam XML files with a Rijndael cipher, and reads stored answer sheets from
 * the ks_paper table. Read and ReadXml decrypt a file directly into an XmlDocument or DataSet.
 * Write and WriteXml serialize to memory first and then encrypt that buffer into the target file.
 * Encrypto and Decrypto rewrite a file in place through a temp file. All of these share the key
 * and iv fields, so SetKey and SetIV must run before any call meant to use the new values, and a
 * file decrypts only with the pair it was written under. ReadAccess and ReadAccessTemp load the
 * newest answer sheet for a candidate and exam: one from an encoded column through ldb, the other
 * as plain text through ldb2.
 */
using System;
using System.Xml;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Sun.WebExam.Classes;
using System.Data;
using System.Windows.Forms;

#region 考试端用户登陆采用自己的数据库(ks_paper)保存答卷
namespace Sun.WebExam
{
    /// <summary>
    /// 文件加密类
    /// 具体算法是rijndael
    /// </summary>
    public class CryptoFile
    {
        /// <summary>
        /// Shared by every encrypt and decrypt call. The constructor sizes it at 32 bytes, and
        /// SetKey replaces it with the bytes of a 16-character string.
        /// </summary>
        private byte[] key;
        /// <summary>
        /// Sized at 16 bytes to match Rijndael's default 128-bit block; SetIV replaces it.
        /// </summary>
        private byte[] iv;
        /// <summary>
        /// ldb serves GetDaAn, whose paper column is decoded, and ldb2 serves GetDaAnTemp, whose
        /// column is read as plain text.
        /// </summary>
        LocalDb ldb = new LocalDb();
        LocalDb2 ldb2 = new LocalDb2();
        /// <summary>
        /// RijndaelManaged keeps its default CBC mode and PKCS7 padding, so ciphertext is always
        /// padded up to a multiple of 16 bytes.
        /// </summary>
        SymmetricAlgorithm symm;

        /// <summary>
        /// 初始化密钥和初始化向量
        /// </summary>
        public CryptoFile()
        {
            symm = new RijndaelManaged();
            key = new byte[32];//占位密钥，部署时替换
            iv = new byte[16];//占位向量，部署时替换
        }
        /// <summary>
        /// 读取数据库文件并解密
        /// </summary>
        /// <param name="file">xmlData文件路径</param>
        /// <returns></returns>
        public XmlDocument Read(string file)
        {
            FileStream filestr = File.Open(file, FileMode.Open, FileAccess.Read);

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // Bytes are decrypted as the XML parser pulls them, so no plaintext copy reaches disk;
            // a wrong key or iv surfaces as a padding or parse error inside Load.
            ICryptoTransform ct = symm.CreateDecryptor(key, iv);
            CryptoStream cs = new CryptoStream(filestr, ct, CryptoStreamMode.Read);
            StreamReader srm = new StreamReader(cs, Encoding.UTF8);
            try
            {
                doc.Load(srm);
            }
            catch
            {
                // Any failure inside Load, whether bad padding, a wrong key or malformed XML, is
                // reported under this single message.
                throw new Exception("文件损坏！");
            }
            finally
            {
                filestr.Close();
                srm.Close();
            }
            return doc;
        }
        /// <summary>
        /// 读取数据库
        /// </summary>
        /// <param name="ExamneeID">考生号</param>
        /// <param name="strKSH">考试号</param>
        /// <returns></returns>
        public XmlDocument ReadAccess(string ExamneeID, string strKSH)
        {

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // When no row matches, GetDaAn returns "-1", which LoadXml rejects, so a missing sheet
            // raises the same 答卷损坏 exception as a damaged one.
            string xmlString = GetDaAn(ExamneeID, strKSH);
            try
            {
                doc.LoadXml(xmlString);
            }
            catch
            {
                throw new Exception("答卷损坏！");
            }
            return doc;
        }

        /// <summary>
        /// 读取数据库
        /// </summary>
        /// <param name="ExamneeID">考生号</param>
        /// <param name="strKSH">考试号</param>
        /// <returns></returns>
        public XmlDocument ReadAccessTemp(string ExamneeID, string strKSH)
        {

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // Same path as ReadAccess, but the text comes from GetDaAnTemp through ldb2 and is
            // parsed without decoding.
            string xmlString = GetDaAnTemp(ExamneeID, strKSH);
            try
            {
                doc.LoadXml(xmlString);
            }
            catch
            {
                throw new Exception("答卷损坏！");
            }
            return doc;
        }


        /// <summary>
        /// Takes the newest row by updatetime for the candidate and exam pair and passes it through
        /// SecurityNs.Security.Decode; "-1" signals that no row was found.
        /// </summary>
        private string GetDaAn(string ExamneeID, string strKSH)
        {
            string fname = "";
            //初始化
            string sql = "select top 1 paper from ks_paper where ExamneeID='" + SqlText(ExamneeID) + "' and ExamID ='"
                                    + SqlText(strKSH) + "'  order by updatetime desc ";
            //查询ks_paper
            Object obj = ldb.ExecuteScalar(sql);
            if (obj != null)
                fname = SecurityNs.Security.Decode(obj.ToString());//先解密
            else
                fname = "-1";
            return fname;
        }
        /// <summary>
        /// Same query as GetDaAn, run against ldb2 and returned undecoded, since that store holds
        /// the paper text as is.
        /// </summary>
        private string GetDaAnTemp(string ExamneeID, string strKSH)
        {
            string fname = "";
            //初始化
            string sql = "select top 1 paper from ks_paper where ExamneeID='" + SqlText(ExamneeID) + "' and ExamID ='"
                                    + SqlText(strKSH) + "'  order by updatetime desc ";
            //查询ks_paper
            Object obj = ldb2.ExecuteScalar(sql);
            if (obj != null)
                fname = obj.ToString();//明文
            else
                fname = "-1";
            return fname;
        }

        /// <summary>
        /// SQL字符串值中的单引号转义
        /// </summary>
        private static string SqlText(string s)
        {
            // Doubles each single quote so the value stays inside its '...' literal, e.g. O'Neil
            // becomes O''Neil; null passes through unchanged.
            return s == null ? null : s.Replace("'", "''");
        }

        /// <summary>
        ///  读取加密的XML文件(非本地xmlData文件的读取)
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public DataSet ReadXml(string file)
        {
            FileStream filestr = File.Open(file, FileMode.Open, FileAccess.Read);
            DataSet doc = new DataSet();
            ICryptoTransform ct = symm.CreateDecryptor(key, iv);
            CryptoStream cs = new CryptoStream(filestr, ct, CryptoStreamMode.Read);
            StreamReader srm = new StreamReader(cs, Encoding.UTF8);
             
            try
            {
                // XmlReadMode.Auto reads an inline schema when present, which WriteXml writes with
                // XmlWriteMode.WriteSchema, so column types survive the round trip.
                doc.ReadXml(srm, XmlReadMode.Auto);
            }
            catch
            {
                throw new Exception("文件损坏！");
            }
            finally
            {
                filestr.Close();
                srm.Close();
            }
            return doc;
        }

        /// <summary>
        /// 写入加密的XML文件
        /// </summary>
        /// <param name="xdoc"></param>
        public void Write(ref XmlDocument Xdoc, string fileName)
        {
            // FileMode.Create empties an existing file as soon as it is opened, before
            // serialization starts.
            FileStream nfilestr = File.Open(fileName, FileMode.Create, FileAccess.Write);
            MemoryStream mfilestr = new MemoryStream();
            XmlTextWriter writer = new XmlTextWriter(mfilestr, Encoding.UTF8);
            writer.Formatting = Formatting.Indented;

            try
            {
                //将xml写入内存
                Xdoc.Save(writer);
                //移动到文头
                mfilestr.Seek(0, SeekOrigin.Begin);
                //加密后写入文件
                ICryptoTransform ct = symm.CreateEncryptor(key, iv);
                CryptoStream cs = new CryptoStream(nfilestr, ct, CryptoStreamMode.Write);
                // ReadBytes reads from the current position, which is why the memory stream was
                // rewound to 0 above; otherwise it would return nothing.
                BinaryReader breader = new BinaryReader(mfilestr);
                cs.Write(breader.ReadBytes((int)mfilestr.Length), 0, (int)mfilestr.Length);
                // FlushFinalBlock pads and writes the last partial block; without it the file
                // would end short and could not be decrypted.
                cs.FlushFinalBlock();

                //关闭
                cs.Close();
            }
            catch
            {
                // Any failure during serialization or encryption is reported under this one
                // message.
                throw new Exception("写入失败！");
            }
            finally
            {

                mfilestr.Close();
                nfilestr.Close();
            }
        }

        /// <summary>
        /// 写入加密的XML文件(非本地xmlData文件写入)
        /// </summary>
        /// <param name="xdoc"></param>
        public void WriteXml(DataSet ds, string fileName)
        {
         
            FileStream nfilestr = File.Open(fileName, FileMode.Create, FileAccess.Write);
            MemoryStream mfilestr = new MemoryStream();
            XmlTextWriter writer = new XmlTextWriter(mfilestr, Encoding.UTF8);
            writer.Formatting = Formatting.Indented;

            try
            {
                //将xml写入内存
                ds.WriteXml(writer, XmlWriteMode.WriteSchema);
                //移动到文头
                mfilestr.Seek(0, SeekOrigin.Begin);
                //加密后写入文件
                ICryptoTransform ct = symm.CreateEncryptor(key, iv);
                CryptoStream cs = new CryptoStream(nfilestr, ct, CryptoStreamMode.Write);
                BinaryReader breader = new BinaryReader(mfilestr);
                // Same memory-then-encrypt path as Write, but the DataSet is written together with
                // its schema so that ReadXml can restore it.
                cs.Write(breader.ReadBytes((int)mfilestr.Length), 0, (int)mfilestr.Length);
                cs.FlushFinalBlock();

                //关闭
                cs.Close();
            }
            catch
            {
                throw new Exception("写入失败！");
            }
            finally
            {

                mfilestr.Close();
                nfilestr.Close();
            }


        }

        /// <summary>
        /// 对文件进行加密
        /// </summary>
        /// <param name="file">要进行加密的xml文件路径</param>
        public void Encrypto(string file)
        {
            // GetTempFileName creates an empty file on disk, which is why the temp file below can
            // be opened with FileMode.Open.
            string tmpFile = Path.GetTempFileName();
            FileStream filestr = File.Open(file, FileMode.Open, FileAccess.Read);

            //用一个临时文件保存加密内容
            FileStream tmpfilestr = File.Open(tmpFile, FileMode.Open, FileAccess.Write);
            ICryptoTransform ct = symm.CreateEncryptor(key, iv);
            CryptoStream cs = new CryptoStream(tmpfilestr, ct, CryptoStreamMode.Write);

            BinaryReader br = new BinaryReader(filestr);
            // Reads the whole source file in one call; the (int) cast ties the size to the int
            // range.
            cs.Write(br.ReadBytes((int)filestr.Length), 0, (int)filestr.Length);
            cs.FlushFinalBlock();

            cs.Close();
            filestr.Close();
            tmpfilestr.Close();

            //覆盖原来的文件
            File.Delete(file);
            // The original is deleted only after the encrypted copy has been flushed and closed;
            // Move then puts that copy under the original name.
            File.Move(tmpFile, file);
        }

        /// <summary>
        /// 对文件进行解密
        /// </summary>
        /// <param name="file">要进行合密的xml文件路径</param>
        public void Decrypto(string file)
        {
            string tmpFile = Path.GetTempFileName();
            FileStream filestr = File.Open(file, FileMode.Open, FileAccess.Read);

            //用一个临时文件保存解密内容
            FileStream tmpfilestr = File.Open(tmpFile, FileMode.Open, FileAccess.Write);
            // Runs in write mode, so ciphertext goes in and plaintext reaches the temp file.
            // FlushFinalBlock removes the padding and throws on a wrong key or corrupt data before
            // the original file is touched.
            ICryptoTransform ct = symm.CreateDecryptor(key, iv);
            CryptoStream cs = new CryptoStream(tmpfilestr, ct, CryptoStreamMode.Write);

            BinaryReader br = new BinaryReader(filestr);
            cs.Write(br.ReadBytes((int)filestr.Length), 0, (int)filestr.Length);
            cs.FlushFinalBlock();

            cs.Close();
            filestr.Close();
            tmpfilestr.Close();

            //覆盖原来的文件
            File.Delete(file);
            File.Move(tmpFile, file);
        }

        /// <summary>
        /// 更改加密的初始向量,向量长度为16个字节
        /// </summary>
        /// <param name="s"></param>
        public void SetIV(string s)
        {
            // Exactly 16 characters are required; any other length is refused, as with no IV the
            // cipher would make up a random one. Encoding.Default can yield more bytes than
            // characters for non-ASCII text.
            if (s.Length != 16)
                throw new ArgumentException("初始向量必须是16个字符");
            else
            {
                try
                {
                    // For 16 ASCII characters, e.g. "abcdefghijklmnop", this gives exactly 16
                    // bytes, the block size the cipher requires for its iv.
                    iv = Encoding.Default.GetBytes(s);
                }
                catch (Exception)
                {
                    iv = null;
                }
            }
        }

        /// <summary>
        /// 更改加密的密钥,密钥长度为16个字节
        /// </summary>
        /// <param name="s"></param>
        public void SetKey(String s)
        {
            // Exactly 16 characters are required; any other length is refused, as with no key the
            // cipher would make up a random one.
            if (s.Length != 16)
                throw new ArgumentException("密钥必须是16个字符");
            else
            {
                try
                {
                    // With 16 ASCII characters this yields a 16-byte, 128-bit key in place of the
                    // constructor's 32-byte one; files written under one key cannot be read under
                    // the other.
                    key = Encoding.Default.GetBytes(s);
                }
                catch (Exception)
                {
                    key = null;
                }
            }
        }
    }
}
#endregion
