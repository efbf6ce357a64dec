// SKELETON (issue 5 replaces it)
namespace Lorririx.API.Video
{
    public class FmControlPanel : System.Windows.Forms.Form
    {
        public delegate void DelegateOfSendMsg(byte[] photo);
        public event DelegateOfSendMsg SendMsg;
    }
}
