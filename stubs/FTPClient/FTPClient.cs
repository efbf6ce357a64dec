// SKELETON (issue 7 replaces it)
namespace Sun.WebExam
{
    public class FTPClient
    {
        public string RemoteHost, RemotePath, RemoteUser, RemotePass;
        public int RemotePort;
        public bool Connected;
        public void Connect() { }
        public void DisConnect() { }
        public void ChDir(string dir) { }
        public void MkDir(string dir) { }
        public string[] Dir(string mask) { return new string[] { "" }; }
        public void Get(string remote, string localFolder, string localFile) { }
        public void Put(string localFolder, string fileName) { }
    }
    public class UcProgress : System.Windows.Forms.UserControl
    {
        public void StartDownThreading() { }
        public void StartUpThreading() { }
    }
}
