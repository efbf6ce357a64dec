// Compile-level stand-in for the CHATLib ActiveX interop assembly (the Chat control that
// src/AxCHATLib wraps). There is no COM here; nothing in the program creates AxChat.
namespace CHATLib
{
    public interface _DChat
    {
        void ClientSend(string buf);
        void LocalSaveStop();
        void LocalSavetoPort(int port);
        void ChangeProxySetting();
        void SetProxy(string proxyHost, int nProxyPort, int nProxyType, short nUseAuth, string proxyUser, string proxyPass);
        void Logout();
        void Login(string host, string port, string roomid, string name, string pass);
        void Stop();
        void Start(int port);
    }

    public interface _DChatEvents
    {
        void ProxySetting(string proxyHost, int nProxyPort, int nProxyType, short nUseAuth, string proxyUser, string proxyPass);
        void ReturnMsg(short type, string msg);
        void ListenPort(int port);
        void UserInfo(string info);
        void TextMsg(short type, string msg);
    }
}
