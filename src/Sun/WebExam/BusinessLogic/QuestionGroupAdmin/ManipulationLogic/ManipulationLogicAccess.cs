/*
 * Builds Windows Forms property panels for manipulation questions from an XML layout file, and
 * stores those questions and their attached files. The constructor loads the XML into a static
 * document and records the question group ID in a static field. GetPanel, Gettype(ken) and the
 * static AddManipulation overloads all read that shared state, so a constructor call must come
 * first, and each new instance replaces the state for every caller. GetPanel finds a Ken node,
 * then a Panel node, and creates that panel's child elements as controls from their type names.
 * The other helpers turn XML nodes or database rows into DataTables and map group codes to names.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.IO;
using Sun.WebExam.BusinessEntity.QuestionGroupAdmin;
using Sun.WebExam.DataAccess.QuestionGroupAdmin;
using Sun.WebExam.BusinessLogic.QuestionGroupAdmin;

namespace Sun.WebExam.BusinessLogic.QuestionGroupAdmin.ManipulationLogic
{
	public class ManipulationLogicAccess : ShowLogic
	{

        #region 字段
        public Sun.WebExam.ExamPointShow.QuestionGroupAdmin.Manipulation.QuestionManipulation qmShow;
		/// <summary>
		/// Joined with a class name from the XML and with postfix to form an assembly-qualified
		/// type name for Type.GetType.
		/// </summary>
		private string prefixStr = "System.Windows.Forms.";
		private static string QuestionGroupID="";
		
		private static XmlDocument xd;
		private string postfix= ", System.Windows.Forms, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";
		private QuestionEntity qee = new QuestionEntity();

        #endregion

        #region 功能函数

        #region 通用函数
        public ManipulationLogicAccess(string xmlPath,string QuestionGroupId)
		{
			QuestionGroupID=QuestionGroupId;
			xd = new XmlDocument();
			// With no resolver, external DTDs and entities referenced by the file are not fetched
			// during loading.
			xd.XmlResolver = null;
			xd.Load(xmlPath);
		}
		#endregion

        #region 添加、获取流水有
			/// <summary>
		/// 添加操做
		/// </summary>
		/// <param name="qe"></param>
        public static void AddManipulation(string PathSouse, string FileName, QuestionEntity qe)
		{
			// The question is inserted first because the ID that the insert returns names the
			// folder the file is copied into.
			AddManipulationFile(PathSouse.Trim(),QuestionGroupID.Trim(),ManipulationDataAccessAccess.ManipulationQuestionAdd(qe,QuestionGroupID),FileName);
		}
		public static void AddManipulation(QuestionEntity qe)
		{
		    ManipulationDataAccessAccess.ManipulationQuestionAdd(qe,QuestionGroupID);
		}
		/// <summary>
		/// 添加文件
		/// </summary>
		/// <param name="PathSouse"></param>
		/// <param name="syid"></param>
		public static void AddManipulationFile(string PathSouse,string QuestionGroupID,string QuestionID,string FileName)
		{
			//文件，添加文件到指定文件夹
			CopyFile(PathSouse,Application.StartupPath + @"\"+QuestionGroupID.Trim() +@"\"+ QuestionID+@"\"+FileName.Trim());
		}
		/// <summary>
		/// 附件复制
		/// </summary>
		/// <param name="PathSouse"></param>
		/// <param name="PathTarget"></param>
		public static void CopyFile(string PathSouse, string PathTarget)
		{
			//检查目录是否存在
			Directory.CreateDirectory(PathTarget.Substring(0,PathTarget.LastIndexOf(@"\")));
			//附件保存
			File.Copy(PathSouse, PathTarget);
		}

		//新建QuestionID的时候
		public static string GetAutoQuestionID(string QuestionGroupID)
		{
			// Only trims the group ID; the new question ID comes from the data layer.
			return ManipulationDataAccessAccess.GetQuestionID(QuestionGroupID.Trim());
		}
		#endregion

        #region 获得题目面板、类型集合

        #region 题目题型面板操作
		/// <summary>
		/// 返回属性面板
		/// </summary>
		/// <param name="ken"></param>
		/// <param name="MC"></param>
		/// <returns></returns>
		public Panel GetPanel(string ken,string MC,Control con)
		{
            string StrClass;

            // Looks for Ken elements under the third child node of the document; the last Ken
            // whose ID equals the trimmed ken wins, because the loop does not stop on a match.
            XmlNodeList x = xd.ChildNodes[2].SelectNodes("Ken");
			XmlNode xn=null;
			XmlNode xn2=null;

            for (int i=0;i<x.Count;i++)
			{
				if(x[i].Attributes["ID"].Value==ken.Trim())
				{
					xn2=x[i];
				}
			}
			//得到Panel值
			XmlNodeList xl =xn2.SelectNodes("Panel");

            StrClass = xl[0].Attributes["Class"].Value.Trim();
           
			// As with Ken, the last Panel whose trimmed ID equals the trimmed MC is kept; if none
			// matches, GetPanel returns null.
			for(int i=0;i<xl.Count;i++)
			{
				if(xl[i].Attributes["ID"].Value.Trim() == MC.Trim())
				{
					xn=xl[i];
				}
			}
			if(xn!=null)
			{
                object[] ct = new Control[xn.ChildNodes.Count];  
                //定义Panel对象
                object objPL = Activator.CreateInstance(Type.GetType(prefixStr + "Panel" +postfix));

				//构建Panel对象
				for (int i=0;i<xn.ChildNodes.Count;i++)
				{
                   
                    //定义对象
                    ct[i] = Activator.CreateInstance(Type.GetType(prefixStr + xn.ChildNodes[i].Attributes["Class"].Value.Trim()+postfix)) as Control;

                    (ct[i] as Control).Location = new Point(int.Parse(xn.ChildNodes[i].Attributes["left"].Value.Trim()), int.Parse(xn.ChildNodes[i].Attributes["top"].Value.Trim()));
                    (ct[i] as Control).Size = new Size(int.Parse(xn.ChildNodes[i].Attributes["width"].Value.Trim()), int.Parse(xn.ChildNodes[i].Attributes["height"].Value.Trim()));
					// Every child element must have left, top, width and height attributes,
					// because they are always parsed as integers. The optional text and item
					// attributes are only looked at when an element has at least six attributes.
					if(xn.ChildNodes[i].Attributes.Count>=6)
					{

						if(xn.ChildNodes[i].Attributes["text"]!=null)
						{
							(ct[i] as Control).Text = xn.ChildNodes[i].Attributes["text"].Value.Trim();

						}
						if(xn.ChildNodes[i].Attributes["item"]!=null)
						{
							string itemschild;
							string[] stritemschild;

                            itemschild = xn.ChildNodes[i].Attributes["item"].Value.Trim();

							// The item list is slash-separated, so "A/B/C" gives three combo
							// entries with A selected, and the list is restricted to those
							// entries.
							stritemschild = itemschild.Split('/');

                            (ct[i] as ComboBox).Items.AddRange(stritemschild);

                            (ct[i] as ComboBox).DropDownStyle = ComboBoxStyle.DropDownList;
                            (ct[i] as ComboBox).SelectedIndex = 0;
						}
					}

				}
                Panel p = objPL as Panel;
                p.Controls.AddRange(ct as Control[]);
			    p.Location = new Point(10,15);
                // The panel sits at (10,15) inside con and is 15 narrower and 25 shorter than it;
                // a 400 by 300 container gives a 385 by 275 panel.
                p.Size = new Size(con.Width-15,con.Height-25);
                p.BringToFront();
			    return p;
			}
			else
			{
				return null;
			}

		}
		/// <summary>
		/// 得到题型，返回数据
		/// </summary>
		/// <param name="ken"></param>
		/// <returns></returns>
		public  DataTable Gettype(string ken,string kenID,XmlDocument xd,string path,string Child,DataColumn[] dc,params string[] ColNameCollection)
		{
			XmlNodeList xl =GetXmlNodeList(xd,path);
			XmlNode xn=null;
			for(int i=0;i<xl.Count;i++)
			{
				// Compares the untrimmed attribute named kenID with the trimmed ken; the last
				// matching node is used, and null is returned when none matches.
				if(xl[i].Attributes[kenID].Value == ken.Trim())
				{
					xn=xl[i];
				}
			}
			if(xn!=null)
			{
				XmlNodeList xnl = xn.SelectNodes(Child);
				//构建显示的表
				DataTable dt = new DataTable();
				//添加列
				DataColumn[] dct = dc;
				// The caller's DataColumn objects are added as they are, so they must not already
				// belong to another DataTable.
				dt.Columns.AddRange(dct);
				for (int i=0;i<xnl.Count;i++)
				{
					//循环添加行
					DataRow dr=dt.NewRow();
					for (int j=0;j<ColNameCollection.Length;j++)
					{
						// Each child node must carry every attribute named in ColNameCollection,
						// and each of those names must also be a column in dc.
						dr[ColNameCollection[j]] = xnl[i].Attributes[ColNameCollection[j]].Value;
					}
					dt.Rows.Add(dr);
				}
				return dt;
			}
			else
			{
				return null;
			}

		}
		/// <summary>
		/// 返回题型和知识点
		/// </summary>
		/// <param name="ken"></param>
		/// <returns></returns>
		public DataTable Gettype(string ken)
		{
			DataColumn[] dc={new DataColumn("ID"),new DataColumn("text")};
		    
		   // Lists the ID and text of every Panel under the Ken whose ID matches ken, searching
		   // the /Root/Ken path of the shared document.
		   return Gettype(ken,"ID",xd,"/Root/Ken","Panel",dc,"ID","text");
		   
		}
			#endregion

        #region 让XML映射出现DataTable

			/// <summary>
		/// 
		/// </summary>
		/// <param name="xd">实例化好的XmlDocument</param>
		/// <param name="path">传入的XmlNode的路径</param>
		/// <param name="StartIndex">要返回的起始索引</param>
		/// <returns></returns>
		public static XmlNode GetXmlNode(XmlDocument xd,string path,string StartIndex)
		{
			XmlNodeList xnl = xd.SelectNodes(path);
			// StartIndex is parsed as a zero-based integer index into the matched nodes.
			return xnl[int.Parse(StartIndex)];
		}
		/// <summary>
		/// 　返回指定XMLNode的集合
		/// </summary>
		/// <param name="path"></param>
		public static XmlNodeList GetXmlNodeList(XmlDocument xd , string path)
		{
			XmlNodeList xnl = xd.SelectNodes(path);
			return xnl;
		}
		/// <summary>
		/// 把XML 装进 DataTble  功能未完成
		/// </summary>
		/// <param name="path"></param>
		public static System.Data.DataTable XmlToDataSet(System.Xml.XmlDocument xd , string path)
		{
			DataTable dt = new DataTable();
            return null;

		}
		/// <summary>
		/// XmlElemetn装进DataSet 功能不完整
		/// </summary>
		/// <returns></returns>
		public static System.Data.DataTable XmlToDataSet(System.Xml.XmlElement xe)
		{
			return null;
		}
		#endregion

        #region 返回符合条件的XML集合
		/// <summary>
		/// 得到XML中本类型下所有的节点  功能未完成
		/// </summary>
		/// <param name="typeID"></param>
		public static void GetWordItemDataSet(string typeID)
		{
		}
		#endregion

        #region Excel，Word 经典结合

		/// <summary>
		/// 返回需要保存的XML信息
		/// </summary>
		/// <param name="cons"></param>
        public static string GetManipulationDescribe(Control pl, IManipulationControl mc)
		{
			//对控件组集合
            Control[] con = new Control[pl.Controls.Count];
            // Copies the panel's child controls into an array so each one can be handed to the
            // IManipulationControl overload.
            pl.Controls.CopyTo(con, 0);
			return GetManipulationDescribe(mc,con);
		}

        /// <summary>
        /// 返回需要保存的XML信息
        /// </summary>
        /// <param name="cons"></param>
        public static string GetManipulationDescribe(IManipulationControl mc, params object[] cons)
        {
            string strbak = "";
            //对控件组集合
            for (int i = 0; i < cons.Length; i++)
            {
                strbak = mc.ExceClass(cons[i]);
            }
            return strbak;
        }

		/// <summary>
		/// 得到数据，char型
		/// </summary>
		/// <param name="QuestionGroupID"></param>
		/// <returns></returns>
		public static DataTable GetManipulationTable(string QuestionGroupID)
		{
			//返回问题题型集合
			DataTable dt=ManipulationDataAccessAccess.ManipulationQuestionSelect(QuestionGroupID);

			//构建返回的DataTable
			DataTable dtback = new DataTable("ManipulationTable");

			for(int i=0;i<dt.Columns.Count;i++)
			{
                // Columns are added by name only, so every column in the copy holds strings.
                dtback.Columns.Add(dt.Columns[i].ColumnName);
			}
			for(int i=0;i<dt.Rows.Count;i++)
			{
				DataRow dr=dtback.NewRow();
                for (int j = 0; j < dt.Columns.Count; j++)
				{
                    // Each value is converted with ToString, so a database null becomes an empty
                    // string and a number such as 5 becomes "5".
                    dr[j]=dt.Rows[i][j].ToString();
				}
				dtback.Rows.Add(dr);
			}
			return dtback;
		}
	
		/// <summary>
		/// Maps the code "1" to SYS and "2" to USER after trimming; any other value is returned as
		/// given and untrimmed, so " 3 " comes back as " 3 ".
		/// </summary>
		public static string ReturnGroupID(string s)
		{
			string strbak ="";
			//SYS不可动
			if(s.Trim()=="1")
			{
				strbak="SYS";
				return strbak.Trim();
			}
			else if(s.Trim()=="2")
			{
				strbak="USER";
				return strbak.Trim();
			}
			else
			{
				return s;
			}
		}

        #endregion
        #endregion

        #endregion

    }
}
