/*
 * Wraps a COM chat control in a Windows Forms host so the rest of the program can call it and
 * receive its callbacks as .NET events. AxChat holds the control's _DChat interface once
 * AttachInterfaces has fetched it, and each public method forwards its arguments to that interface
 * or throws if it is missing. For callbacks, CreateSink registers an AxChatEventMulticaster on the
 * control's _DChatEvents connection point. The control calls the multicaster, which packs the
 * arguments into one of the event-argument classes and hands them to AxChat's Raise methods, which
 * fire the public events. DetachSink removes that registration.
 */
namespace AxCHATLib
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    
    
    /// <summary>
    ///The AxChat control acts as a Windows Forms container for the Chat ActiveX control. Instead of using the class directly, we recommend that you write your code to use the System.Windows.Forms.Control class, using the Chat type only in methods that require an argument of the associated ActiveX class type.
    ///</summary>
    [System.Windows.Forms.AxHost.ClsidAttribute("{94efe58c-e678-4808-ad65-24ce4b94c1fe}")]
    [System.ComponentModel.DefaultEventAttribute("TextMsg")]
    [System.ComponentModel.DesignTimeVisibleAttribute(true)]
    public class AxChat : System.Windows.Forms.AxHost
    {
        /// <summary>
        /// Typed interface to the hosted control; stays null until AttachInterfaces succeeds, and
        /// every public method checks it before forwarding.
        /// </summary>
        private CHATLib._DChat ocx;
        /// <summary>
        /// Callback receiver created in CreateSink and handed to the connection point together with
        /// the control.
        /// </summary>
        private AxChatEventMulticaster eventMulticaster;
        /// <summary>
        /// Registration handle for the event connection, used by DetachSink to disconnect; still
        /// null if CreateSink failed before assigning it.
        /// </summary>
        private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;
        
        /// <summary>
        ///Event of the CHATLib control
        ///</summary>
        public event _DChatEvents_ProxySettingEventHandler ProxySetting;

        /// <summary>
        ///Event of the CHATLib control
        ///</summary>
        public event _DChatEvents_ReturnMsgEventHandler ReturnMsg;

        /// <summary>
        ///Event of the CHATLib control
        ///</summary>
        public event _DChatEvents_ListenPortEventHandler ListenPort;

        /// <summary>
        ///Event of the CHATLib control
        ///</summary>
        public event _DChatEvents_UserInfoEventHandler UserInfo;

        /// <summary>
        ///Event of the CHATLib control
        ///</summary>
        public event _DChatEvents_TextMsgEventHandler TextMsg;
        
        /// <summary>
        /// Passes the control's class id to AxHost, which uses it to create the underlying COM
        /// object.
        /// </summary>
        public AxChat()
            : 
                base("94efe58c-e678-4808-ad65-24ce4b94c1fe")
        {
        }
        
        /// <summary>
        ///ClientSend(string buf)
        ///</summary>
        public virtual void ClientSend(string buf)
        {
            // A null ocx means AttachInterfaces has not run or its cast failed; throwing here
            // names the method and marks it as a method call, instead of surfacing a
            // NullReferenceException.
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ClientSend", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // buf is passed through unchanged; no check on its content is made here.
            this.ocx.ClientSend(buf);
        }
        
        /// <summary>
        ///LocalSaveStop()
        ///</summary>
        public virtual void LocalSaveStop()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LocalSaveStop", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LocalSaveStop();
        }
        
        /// <summary>
        ///LocalSavetoPort(int port)
        ///</summary>
        public virtual void LocalSavetoPort(int port)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LocalSavetoPort", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // port is forwarded as given; any range check is left to the control.
            this.ocx.LocalSavetoPort(port);
        }
        
        /// <summary>
        ///ChangeProxySetting()
        ///</summary>
        public virtual void ChangeProxySetting()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ChangeProxySetting", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ChangeProxySetting();
        }
        
        /// <summary>
        ///SetProxy(string proxyHost, int nProxyPort, int nProxyType, short nUseAuth, string proxyUser, 
        ///         string proxyPass)
        ///</summary>
        public virtual void SetProxy(string proxyHost, int nProxyPort, int nProxyType, short nUseAuth, string proxyUser, string proxyPass)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetProxy", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // Arguments go to the control in the same order they arrive; nUseAuth stays a short to
            // match the interface's parameter type.
            this.ocx.SetProxy(proxyHost, nProxyPort, nProxyType, nUseAuth, proxyUser, proxyPass);
        }
        
        /// <summary>
        ///Logout()
        ///</summary>
        public virtual void Logout()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Logout", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Logout();
        }
        
        /// <summary>
        ///Login(string host, string port, string roomid, string name, string pass)
        ///</summary>
        public virtual void Login(string host, string port, string roomid, string name, string pass)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Login", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // Here port is a string, unlike Start and LocalSavetoPort, which take an int.
            this.ocx.Login(host, port, roomid, name, pass);
        }
        
        /// <summary>
        ///Stop()
        ///</summary>
        public virtual void Stop()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Stop", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Stop();
        }
        
        /// <summary>
        ///Start(int port)
        ///</summary>
        public virtual void Start(int port)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Start", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Start(port);
        }
        
        /// <summary>
        /// Reads this.ocx, so it relies on AttachInterfaces having set it first. If ocx is null or
        /// the connection cannot be made, the exception is swallowed: no events will ever be
        /// raised, though method calls still work when ocx is set.
        /// </summary>
        protected override void CreateSink()
        {
            try
            {
                this.eventMulticaster = new AxChatEventMulticaster(this);
                // Advises the multicaster on the control's _DChatEvents connection point so the
                // control's callbacks reach it.
                this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(CHATLib._DChatEvents));
            }
            catch (System.Exception )
            {
            }
        }
        
        protected override void DetachSink()
        {
            try
            {
                // If CreateSink failed, cookie is null and the resulting exception is caught here,
                // so detaching never throws.
                this.cookie.Disconnect();
            }
            catch (System.Exception )
            {
            }
        }
        
        protected override void AttachInterfaces()
        {
            try
            {
                // GetOcx returns the hosted COM object; if the cast fails the exception is
                // swallowed and ocx stays null, so later method calls throw
                // InvalidActiveXStateException.
                this.ocx = ((CHATLib._DChat)(this.GetOcx()));
            }
            catch (System.Exception )
            {
            }
        }
        
        /// <summary>
        /// Called by the multicaster; does nothing when no handler is subscribed, otherwise runs
        /// the handlers synchronously inside the control's callback.
        /// </summary>
        internal void RaiseOnProxySetting(object sender, _DChatEvents_ProxySettingEvent e)
        {
            if ((this.ProxySetting != null))
            {
                this.ProxySetting(sender, e);
            }
        }
        
        internal void RaiseOnReturnMsg(object sender, _DChatEvents_ReturnMsgEvent e)
        {
            if ((this.ReturnMsg != null))
            {
                this.ReturnMsg(sender, e);
            }
        }
        
        internal void RaiseOnListenPort(object sender, _DChatEvents_ListenPortEvent e)
        {
            if ((this.ListenPort != null))
            {
                this.ListenPort(sender, e);
            }
        }
        
        internal void RaiseOnUserInfo(object sender, _DChatEvents_UserInfoEvent e)
        {
            if ((this.UserInfo != null))
            {
                this.UserInfo(sender, e);
            }
        }
        
        /// <summary>
        /// TextMsg is the class's declared default event, so this is the handler the designer wires
        /// by default.
        /// </summary>
        internal void RaiseOnTextMsg(object sender, _DChatEvents_TextMsgEvent e)
        {
            if ((this.TextMsg != null))
            {
                this.TextMsg(sender, e);
            }
        }
    }
    
    /// <summary>
    /// Carries the ProxySetting callback's six arguments as public fields; the constructor copies
    /// each one as given, with no checks.
    /// </summary>
    public class _DChatEvents_ProxySettingEvent
    {
        
        public string proxyHost;
        
        public int nProxyPort;
        
        public int nProxyType;
        
        public short nUseAuth;
        
        public string proxyUser;
        
        public string proxyPass;
        
        public _DChatEvents_ProxySettingEvent(string proxyHost, int nProxyPort, int nProxyType, short nUseAuth, string proxyUser, string proxyPass)
        {
            this.proxyHost = proxyHost;
            this.nProxyPort = nProxyPort;
            this.nProxyType = nProxyType;
            this.nUseAuth = nUseAuth;
            this.proxyUser = proxyUser;
            this.proxyPass = proxyPass;
        }
    }
    
    /// <summary>
    /// Holds a ReturnMsg callback's short type and text; this code gives type no meaning and passes
    /// it through unchanged.
    /// </summary>
    public class _DChatEvents_ReturnMsgEvent
    {
        
        public short type;
        
        public string msg;
        
        public _DChatEvents_ReturnMsgEvent(short type, string msg)
        {
            this.type = type;
            this.msg = msg;
        }
    }
    
    /// <summary>
    /// Holds the port number reported by the ListenPort callback.
    /// </summary>
    public class _DChatEvents_ListenPortEvent
    {
        
        public int port;
        
        public _DChatEvents_ListenPortEvent(int port)
        {
            this.port = port;
        }
    }
    
    /// <summary>
    /// Holds the single info string reported by the UserInfo callback.
    /// </summary>
    public class _DChatEvents_UserInfoEvent
    {
        
        public string info;
        
        public _DChatEvents_UserInfoEvent(string info)
        {
            this.info = info;
        }
    }
    
    /// <summary>
    /// Same shape as the ReturnMsg arguments: a short type and a message string, passed through
    /// unchanged.
    /// </summary>
    public class _DChatEvents_TextMsgEvent
    {
        
        public short type;
        
        public string msg;
        
        public _DChatEvents_TextMsgEvent(short type, string msg)
        {
            this.type = type;
            this.msg = msg;
        }
    }
    
    /// <summary>
    /// Implements the control's event interface so it can be advised on the connection point. Each
    /// method wraps its arguments in the matching event class and forwards it to the owning AxChat.
    /// </summary>
    public class AxChatEventMulticaster : CHATLib._DChatEvents
    {
        
        /// <summary>
        /// Owning wrapper, set once in the constructor and used for every forwarded event.
        /// </summary>
        private AxChat parent;
        
        public AxChatEventMulticaster(AxChat parent)
        {
            this.parent = parent;
        }
        
        public virtual void ProxySetting(string proxyHost, int nProxyPort, int nProxyType, short nUseAuth, string proxyUser, string proxyPass)
        {
            _DChatEvents_ProxySettingEvent e = new _DChatEvents_ProxySettingEvent(proxyHost, nProxyPort, nProxyType, nUseAuth, proxyUser, proxyPass);
            // The sender is the AxChat, not this multicaster, so handlers see the control they
            // subscribed to.
            this.parent.RaiseOnProxySetting(this.parent, e);
        }
        
        public virtual void ReturnMsg(short type, string msg)
        {
            _DChatEvents_ReturnMsgEvent e = new _DChatEvents_ReturnMsgEvent(type, msg);
            this.parent.RaiseOnReturnMsg(this.parent, e);
        }
        
        public virtual void ListenPort(int port)
        {
            _DChatEvents_ListenPortEvent e = new _DChatEvents_ListenPortEvent(port);
            this.parent.RaiseOnListenPort(this.parent, e);
        }
        
        public virtual void UserInfo(string info)
        {
            _DChatEvents_UserInfoEvent e = new _DChatEvents_UserInfoEvent(info);
            this.parent.RaiseOnUserInfo(this.parent, e);
        }
        
        public virtual void TextMsg(short type, string msg)
        {
            _DChatEvents_TextMsgEvent e = new _DChatEvents_TextMsgEvent(type, msg);
            this.parent.RaiseOnTextMsg(this.parent, e);
        }
    }
    /// <summary>
    /// Handler signatures for the five events; each takes the AxChat as sender and the matching
    /// event-argument object.
    /// </summary>
    public delegate void _DChatEvents_ListenPortEventHandler(object sender, AxCHATLib._DChatEvents_ListenPortEvent e);
    public delegate void _DChatEvents_ProxySettingEventHandler(object sender, AxCHATLib._DChatEvents_ProxySettingEvent e);
    public delegate void _DChatEvents_ReturnMsgEventHandler(object sender, AxCHATLib._DChatEvents_ReturnMsgEvent e);
    public delegate void _DChatEvents_TextMsgEventHandler(object sender, AxCHATLib._DChatEvents_TextMsgEvent e);
    public delegate void _DChatEvents_UserInfoEventHandler(object sender, AxCHATLib._DChatEvents_UserInfoEvent e);
}
