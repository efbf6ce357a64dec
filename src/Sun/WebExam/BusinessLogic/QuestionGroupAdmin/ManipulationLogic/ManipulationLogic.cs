/*
 * Builds Windows Forms panels from layout descriptions in an XML file and records manipulation
 * questions, copying each question's resource file into a folder under the application directory.
 * The constructor loads the XML into a static document and stores the question group ID in a
 * static field. Every later instance and static call shares those two values, so the constructor
 * must run before the static AddManipulation overloads are used. GetPanel and Gettype read that
 * shared document to build controls and list rows. The remaining helpers pass data to
 * ManipulationDataAccess or copy files.
 */
using System;
using System.IO;
using System.Data;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using Sun.WebExam.BusinessEntity.QuestionGroupAdmin;
using Sun.WebExam.DataAccess.QuestionGroupAdmin;
using System.Collections.Generic;

namespace Sun.WebExam.BusinessLogic.QuestionGroupAdmin.ManipulationLogic
{
    public class ManipulationLogic : ShowLogic
    {
        /// <summary>
        /// Static, so each new instance replaces the group ID that all static methods use.
        /// </summary>
        private static string QuestionGroupID = "";
        /// <summary>
        /// Shared by all instances, so constructing a second instance replaces the layout document
        /// the first one reads from.
        /// </summary>
        private static XmlDocument xd;
        private string prefixStr = "System.Windows.Forms.";
        /// <summary>
        /// Appended after the class name to form an assembly-qualified name, so that Type.GetType
        /// can resolve Windows Forms types such as "System.Windows.Forms.Panel" by reflection.
        /// </summary>
        private string postfix = ", System.Windows.Forms, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";
        QuestionEntity qee = new QuestionEntity();
        public ManipulationLogic(string xmlPath, string QuestionGroupId)
        {
            ManipulationLogic.QuestionGroupID = QuestionGroupId;
            xd = new XmlDocument();
            xd.Load(xmlPath);
        }

        private static void CreateDir(string path)
        {
            // A dot anywhere in the path makes it count as a file path, including a dot in a
            // folder name: "C:\a.b\c" is handled as a file named c.
            if (path.IndexOf(".") != -1)
            {
                Directory.CreateDirectory(path.Substring(0, path.LastIndexOf("\\")));
                // File.Create returns an open stream, and disposing it releases the handle so the
                // empty file can be used elsewhere.
                File.Create(path).Dispose();
            }
            else
                Directory.CreateDirectory(path);
        }

        private static void CreateWindowsDir(QuestionEntity qe)
        {
        }

        /// <summary>
        /// 获取最大的QuestionID
        /// </summary>
        /// <param name="QuestionGroupID"></param>
        /// <returns></returns>
        public static string GetAutoQuestionID(string QuestionGroupID)
        {
            // The group ID is trimmed before the lookup, so " G1 " and "G1" give the same result.
            return ManipulationDataAccess.GetQuestionID(QuestionGroupID.Trim());
        }

        #region AddManipulation
        /// <summary>
        /// 添加资源文件
        /// </summary>
        /// <param name="PathSouse"></param>
        /// <param name="FileName"></param>
        /// <param name="qe"></param>
        public static void AddManipulation(string PathSouse, string FileName, QuestionEntity qe)
        {
            // The database insert runs first because it returns the question ID, which names the
            // folder the resource file is copied into.
            ManipulationLogic.AddManipulationFile(PathSouse.Trim(), ManipulationLogic.QuestionGroupID.Trim(), ManipulationDataAccess.ManipulationQuestionAdd(qe, ManipulationLogic.QuestionGroupID), FileName);
        }

        /// <summary>
        /// 添加试题说明
        /// </summary>
        /// <param name="qe"></param>
        public static void AddManipulation(QuestionEntity qe)
        {
            // Inserts the question record only; no file is copied.
            ManipulationDataAccess.ManipulationQuestionAdd(qe, ManipulationLogic.QuestionGroupID);
        }
        #endregion

        #region GetControl

        /// <summary>
        /// 获取套体
        /// </summary>
        /// <param name="ken"></param>
        /// <param name="MC"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public Panel GetPanel(string ken, string MC, Control con)
        {
            string type;
            // Takes the document's third child node and searches its Ken elements rather than
            // using an XPath from the root.
            XmlNodeList kenXn = ((XmlNode)xd).ChildNodes[2].SelectNodes("Ken");
            XmlNode panelXn = null;
            XmlNode kx = null;
            // The loop has no break, so if several Ken elements share the ID, the last one wins.
            // The ken argument is expected to match one of them, because kx is used unguarded
            // below.
            for (int i = 0; i < kenXn.Count; i++)
            {
                if (((XmlNode)kenXn[i].Attributes["ID"]).Value == ken.Trim())
                    kx = kenXn[i];
            }
            XmlNodeList xl = kx.SelectNodes("Panel");
            type = ((XmlNode)xl[0].Attributes["Class"]).Value.Trim();
            // The last Panel whose trimmed ID equals MC is chosen; if none matches, the method
            // returns null.
            for (int i = 0; i < xl.Count; i++)
            {
                if (((XmlNode)xl[i].Attributes["ID"]).Value.Trim() == MC.Trim())
                    panelXn = xl[i];
            }
            if (panelXn != null)
            {
                Control[] cs = new Control[panelXn.ChildNodes.Count];
                object o = Activator.CreateInstance(Type.GetType(prefixStr + "Panel" + postfix));
                for (int i = 0; i < panelXn.ChildNodes.Count; i++)
                {
                    /**
                     * 获取控件
                     */
                    cs[i] = Activator.CreateInstance(Type.GetType(prefixStr + ((XmlNode)panelXn.ChildNodes[i].Attributes["Class"]).Value.Trim() + postfix)) as Control;
                    ((Control)cs[i]).Location = new Point(int.Parse(((XmlNode)panelXn.ChildNodes[i].Attributes["left"]).Value.Trim()), int.Parse(((XmlNode)panelXn.ChildNodes[i].Attributes["top"]).Value.Trim()));
                    ((Control)cs[i]).Size = new Size(int.Parse(((XmlNode)panelXn.ChildNodes[i].Attributes["width"]).Value.Trim()), int.Parse(((XmlNode)panelXn.ChildNodes[i].Attributes["height"]).Value.Trim()));
                    // The optional text and item attributes are only checked when the element has
                    // at least six attributes, five of which are the required ones.
                    if (((XmlNamedNodeMap)panelXn.ChildNodes[i].Attributes).Count >= 6)
                    {
                        if (panelXn.ChildNodes[i].Attributes["text"] != null)
                            ((Control)cs[i]).Text = ((XmlNode)panelXn.ChildNodes[i].Attributes["text"]).Value.Trim();
                        if (panelXn.ChildNodes[i].Attributes["item"] != null)
                        {
                            string str = ((XmlNode)panelXn.ChildNodes[i].Attributes["item"]).Value.Trim();
                            // Items are separated by '/', so "A/B/C" gives three entries with "A"
                            // preselected. The item attribute is expected only on ComboBox
                            // elements, because of the cast.
                            string[] sa = str.Split('/');
                            (cs[i] as ComboBox).Items.AddRange(sa);
                            (cs[i] as ComboBox).DropDownStyle = ComboBoxStyle.DropDownList;
                            ((ListControl)(cs[i] as ComboBox)).SelectedIndex = 0;
                        }
                    }
                }
                Panel pl = o as Panel;
                ((Control)pl).Controls.AddRange((Control[])cs);
                ((Control)pl).Location = new Point(10, 15);
                ((Control)pl).Size = new Size(con.Width - 15, con.Height - 25);
                ((Control)pl).BringToFront();
                return pl;
            }
            else
                return null;
        }

        #region GetDataTable
        /// <summary>
        /// 获取下拉列表的DataSource
        /// </summary>
        /// <param name="xd"></param>
        /// <param name="path"></param>
        /// <param name="Child"></param>
        /// <param name="dc"></param>
        /// <param name="ColNameCollection"></param>
        /// <returns></returns>
        public DataTable Gettype(string ken, string kenID, XmlDocument xd, string path, string Child, DataColumn[] dc, params string[] ColNameCollection)
        {
            XmlNodeList kenXn = GetXmlNodeList(xd, path);
            XmlNode panelXn = null;
            for (int i = 0; i < kenXn.Count; i++)
            {
                // The match uses kenID as the attribute name, and the comparison trims only ken,
                // not the attribute value. If several elements match, the last one is used.
                if (((XmlNode)kenXn[i].Attributes[kenID]).Value == ken.Trim())
                    panelXn = kenXn[i];
            }
            if (panelXn != null)
            {
                XmlNodeList childKen = panelXn.SelectNodes(Child);
                DataTable dt = new DataTable();
                DataColumn[] dcs = dc;
                // The caller's DataColumn objects are added directly, so they must not already
                // belong to another table.
                dt.Columns.AddRange(dcs);
                for (int j = 0; j < childKen.Count; j++)
                {
                    DataRow dr = dt.NewRow();
                    for (int k = 0; k < ColNameCollection.Length; k++)
                    {
                        // Each name in ColNameCollection is used both as a column name and as an
                        // attribute name. Every child node must therefore carry each of these
                        // attributes.
                        dr[ColNameCollection[k]] = ((XmlNode)childKen[j].Attributes[ColNameCollection[k]]).Value;
                    }
                    dt.Rows.Add(dr);
                }
                return dt;
            }
            else
                return null;
        }

        public DataTable Gettype(string ken)
        {
            DataColumn[] dcs = { new DataColumn("ID"), new DataColumn("text") };
            // Lists the ID and text of every Panel under the Ken element whose ID matches. This
            // list can feed a drop-down whose selected ID is then passed to GetPanel.
            return Gettype(ken, "ID", xd, "/Root/Ken", "Panel", dcs, "ID", "text");
        }
        #endregion
        #endregion

        #region Xml操作方法

        /// <summary>
        /// 获取特定节点
        /// </summary>
        /// <param name="xd"></param>
        /// <param name="path"></param>
        /// <param name="StartIndex"></param>
        /// <returns></returns>
        public static XmlNode GetXmlNode(XmlDocument xd, string path, string StartIndex)
        {
            // StartIndex is parsed as an integer position in the matched node list. For example,
            // "0" returns the first match.
            return xd.SelectNodes(path)[int.Parse(StartIndex)];
        }

        /// <summary>
        /// 获取节点List
        /// </summary>
        /// <param name="xd"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static XmlNodeList GetXmlNodeList(XmlDocument xd, string path)
        {
            return xd.SelectNodes(path);
        }

        public static DataTable XmlToDataSet(XmlDocument xd, string path)
        {
            DataTable dt = new DataTable();
            return null;
        }

        public static DataTable XmlToDataSet(XmlElement xe)
        {
            return null;
        }
        #endregion

        #region Word运行
        /// <summary>
        /// 从Word文档中解析出试题
        /// </summary>
        /// <param name="typeID"></param>
        public static void GetWordItemDataSet(string typeID)
        {
        }
        #endregion

        #region 辅助方法
        /// <summary>
        /// 获取描述
        /// </summary>
        /// <param name="pl"></param>
        /// <returns></returns>
        public static string GetManipulationDescribe(Control pl, IManipulationControl mc)
        {
            Control[] cs = new Control[pl.Controls.Count];
            // Copies the panel's child controls into an array so they can be passed to the params
            // overload.
            pl.Controls.CopyTo((Array)cs, 0);
            return ManipulationLogic.GetManipulationDescribe(mc, cs);
        }

        /// <summary>
        /// 取出某一布局里的内容值－－格式化为查字典格式类型
        /// </summary>
        /// <param name="mc"></param>
        /// <param name="cons"></param>
        /// <returns></returns>
        public static string GetManipulationDescribe(IManipulationControl mc, params object[] cons)
        {
            string str = "";
            // Each pass overwrites str, so the result is what ExceClass returns for the last
            // element. When there are no elements, the result is an empty string.
            for (int i = 0; i < cons.Length; i++)
            {
                str = mc.ExceClass(cons[i]);
            }
            return str;
        }

        /// <summary>
        /// 根据Table获取相关的数据表
        /// </summary>
        /// <param name="QuestionGroupID"></param>
        /// <returns></returns>
        public static DataTable GetManipulationTable(string QuestionGroupID)
        {
            DataTable sd = ManipulationDataAccess.ManipulationQuestionSelect(QuestionGroupID);
            DataTable dt = new DataTable("ManipulationTable");
            for (int i = 0; i < sd.Columns.Count; i++)
            {
                // Columns are added by name only, so every column in the new table holds strings
                // whatever its type in the source.
                dt.Columns.Add(sd.Columns[i].ColumnName);
            }
            for (int i = 0; i < sd.Rows.Count; i++)
            {
                DataRow dr = dt.NewRow();
                for (int j = 0; j < sd.Columns.Count; j++)
                {
                    // Each value is converted with ToString, so database nulls become empty
                    // strings.
                    dr[j] = sd.Rows[i][j].ToString();
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }

        public static string ReturnGroupID(string s)
        {
            string str = "";
            // The input is trimmed before comparison: " 1 " maps to "SYS" and "2" maps to "USER".
            // Any other value is returned unchanged, without trimming.
            if (s.Trim() == "1")
            {
                str = "SYS";
                return str.Trim();
            }
            else if (s.Trim() == "2")
            {
                str = "USER";
                return str.Trim();
            }
            else
                return s;
        }

        #endregion

        #region 拷贝文件
        public static void AddManipulationFile(string PathSouse, string QuestionGroupID, string QuestionID, string FileName)
        {
            // The target is StartupPath\GroupID\QuestionID\FileName. For example, group "G1",
            // question "5" and file "a.doc" give StartupPath\G1\5\a.doc.
            CopyFile(PathSouse, (Application.StartupPath + "\\" + QuestionGroupID.Trim() + "\\" + QuestionID + "\\" + FileName.Trim()));
        }

        public static void CopyFile(string PathSouse, string PathTarget)
        {
            // The target must contain a backslash, since the folder is taken as everything before
            // the last one. File.Copy is called without overwrite, so an existing target file
            // makes the copy throw.
            if (Directory.Exists(PathTarget.Substring(0, PathTarget.LastIndexOf("\\"))))
                File.Copy(PathSouse, PathTarget);
            else
            {
                // Creates the missing folder chain before copying, because File.Copy does not
                // create directories.
                Directory.CreateDirectory(PathTarget.Substring(0, PathTarget.LastIndexOf("\\")));
                File.Copy(PathSouse, PathTarget);
            }
        }
        #endregion
    }
}
