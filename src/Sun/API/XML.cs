using System;
using System.Xml;

namespace Sun.API
{
	/// <summary>
	/// XML (Extensible Markup Language) class
	/// </summary>
	public class XML
	{
		/// <summary>
		/// XML
		/// </summary>
		public XML()
		{
		}

		#region Funcations
      //------------------------------------
		/// <summary>
		/// Get XmlNode
		/// </summary>
		/// <param name="xd">XMLDocument</param>
		/// <param name="path">XPath</param>
		/// <param name="StartIndex">The node index</param>
		/// <returns>XmlNode</returns>
		public static XmlNode GetXmlNode(XmlDocument xd, string path, string StartIndex)
		{
			// StartIndex is parsed as a zero-based int; non-numeric text throws FormatException,
			// and an index past the last match returns null.
			return xd.SelectNodes(path)[Int32.Parse(StartIndex)];
		}

		/// <summary>
		/// Get XmlNodeList
		/// </summary>
		/// <param name="xd">XMLDocument</param>
		/// <param name="path">XPath</param>
		/// <returns>XmlNodeList</returns>
		public static XmlNodeList GetXmlNodeList(XmlDocument xd, string path)
		{
			// Returns an empty list, not null, when nothing matches.
			return xd.SelectNodes(path);
		}
		#endregion
	}
}
