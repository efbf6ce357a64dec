// Stands in for the FTPClient class (outside code, not in the tree) that UpAndDown uses to talk to
// the exam centre's FTP server: a small working client over the framework's FtpWebRequest.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;

namespace Sun.WebExam
{
    public class FTPClient
    {
        public string RemoteHost = "", RemotePath = "", RemoteUser = "", RemotePass = "";
        public int RemotePort = 21;
        public bool Connected;
        private string current = "/";

        /// <summary>登录并进入 RemotePath；失败时抛出异常</summary>
        public void Connect()
        {
            Connected = false;
            current = "/";
            ChDir(RemotePath);
            Connected = true;
        }

        public void DisConnect()
        {
            Connected = false;
        }

        /// <summary>进入目录；目录不存在时抛出异常</summary>
        public void ChDir(string dir)
        {
            string path = Combine(dir);
            Request(path, WebRequestMethods.Ftp.ListDirectory).Close();
            current = path;
        }

        public void MkDir(string dir)
        {
            Request(Combine(dir), WebRequestMethods.Ftp.MakeDirectory).Close();
        }

        /// <summary>当前目录下与 mask（* ? 通配）相符的文件名，末尾另有一个空项</summary>
        public string[] Dir(string mask)
        {
            Regex match = new Regex("^" + Regex.Escape(mask.Trim()).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);
            List<string> names = new List<string>();
            using (FtpWebResponse response = Request(current, WebRequestMethods.Ftp.ListDirectory))
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8))
                for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
                {
                    string name = line.Trim().Substring(line.Trim().LastIndexOf('/') + 1);
                    if (name != "" && match.IsMatch(name))
                        names.Add(name);
                }
            names.Add("");
            return names.ToArray();
        }

        public void Get(string remote, string localFolder, string localFile)
        {
            using (FtpWebResponse response = Request(Combine(remote), WebRequestMethods.Ftp.DownloadFile))
            using (Stream input = response.GetResponseStream())
            using (FileStream output = File.Create(Path.Combine(localFolder, localFile.Trim())))
                input.CopyTo(output);
        }

        public void Put(string localFolder, string fileName)
        {
            FtpWebRequest request = Create(Combine(fileName), WebRequestMethods.Ftp.UploadFile);
            using (FileStream input = File.OpenRead(Path.Combine(localFolder, fileName)))
            using (Stream output = request.GetRequestStream())
                input.CopyTo(output);
            request.GetResponse().Close();
        }

        /// <summary>相对当前目录（以 / 或 \ 开头时相对根目录）的路径，识别 ..</summary>
        private string Combine(string name)
        {
            name = (name ?? "").Trim().Replace('\\', '/');
            string path = name.StartsWith("/") ? "" : current.TrimEnd('/');
            foreach (string part in name.Split('/'))
            {
                if (part == "..")
                    path = path.Substring(0, Math.Max(0, path.LastIndexOf('/')));
                else if (part != "" && part != ".")
                    path += "/" + part;
            }
            return path == "" ? "/" : path;
        }

        private FtpWebRequest Create(string path, string method)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(new Uri("ftp://" + RemoteHost + ":" + RemotePort + path));
            request.Method = method;
            request.Credentials = new NetworkCredential(RemoteUser, RemotePass);
            request.UseBinary = true;
            request.KeepAlive = false;
            return request;
        }

        private FtpWebResponse Request(string path, string method)
        {
            return (FtpWebResponse)Create(path, method).GetResponse();
        }
    }
}
