/*
 * Resolves a host name for the address in ip by reverse DNS and reports it through ul. A lookup
 * failure or an empty name becomes a fixed no-response message.
 */
using System.Net;

namespace Sun.WebExam
{
	public delegate void UpdateList(string ip, string hostName);

	/// <summary>
	/// 主机扫描类
	/// </summary>
	public class ping
	{
		public UpdateList ul;
		public string ip;
		public string HostName;

		public ping()
		{
		}

		/// <summary>
		/// 解析主机名
		/// </summary>
		public void scan()
		{
			IPAddress address=IPAddress.Parse(ip);
			try
			{
				IPHostEntry entry=Dns.GetHostByAddress(address);
				HostName=entry.HostName.ToString();
			}
			catch
			{
				HostName="";
			}
			if(HostName=="")
				HostName=" 主机没有响应！";
			if(ul!=null)
				ul(ip,HostName);
		}
	}
}
