/*
 * Moves exam data between a local OleDb database and an exam centre, either over FTP or through a
 * folder on disk, and packs and unpacks exam-paper archives. Each import reads an XML file through
 * CryptoFile, keeps the rows whose xxdm matches the current school code, and inserts new rows or
 * updates existing ones in the matching local table. The FTP variants first fetch the file into
 * the DownLoad folder under the startup path and usually delete it afterwards, while the folder
 * variants read it in place. Uploads work the other way: a query result is written to XML through
 * CryptoFile and put on the server or copied to a folder. The shared FTPClient must be connected
 * by the caller beforehand, and the ds field is reused by several methods.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Sun.WebExam.Classes;

namespace Sun.WebExam
{
    /// <summary>
    /// Works through shared instance state: the school code, the FTP client, the CryptoFile helper,
    /// the LocalDb helper and a reusable DataSet, so one instance should not run two of these
    /// operations at once.
    /// </summary>
    public class UpAndDown
    {
        /// <summary>
        /// School code read once when the instance is created; later changes to FmMain.SchoolID are
        /// not seen. It filters imported rows, names uploaded files, and an empty value makes the
        /// export methods return at once.
        /// </summary>
        private string theXXDM = FmMain.SchoolID;
        /// <summary>
        /// Callers must connect this client before using the FTP methods. Each of them checks
        /// Connected first and does nothing at all when the client is offline.
        /// </summary>
        public FTPClient ftp = new FTPClient();
        CryptoFile crypt = new CryptoFile();
        /// <summary>
        /// Shared result buffer: LoadData, MsgManage, LoadNetConn, UpLoadFile and OutportFile all
        /// replace it through out parameters, so its contents belong to whichever of these ran
        /// last.
        /// </summary>
        DataSet ds = new DataSet();
        LocalDb db = new LocalDb();
        public UpAndDown()
        { }
        #region 网络连接参数
        /// <summary>
        /// Fills the connection text boxes from the single-row sys_netconn table. The school code
        /// box is always set read-only, and the other boxes get defaults when nothing has been
        /// saved yet.
        /// </summary>
        public void LoadNetConn(TextBox txtKD, TextBox txtHostIP, TextBox txtPort, TextBox txtPath)
        {
            txtKD.Text = theXXDM;
            txtKD.ReadOnly = true; 

            string sqlstr = "select count(*) from sys_netconn";
            // An empty table means no settings have been saved, so the host and path stay blank
            // and the port falls back to the standard FTP port 21.
            if (db.ExecScalar(sqlstr) == 0)
            {
                txtHostIP.Text = "";
                txtPort.Text = "21";
                txtPath.Text = "";
            }
            else
            {
                string sqlstr1 = "select HostIP,Port,Path from sys_netconn";
                db.Exec4DS(sqlstr1, "FTP", out ds);

                // Only the first row is read, which matches SaveConnParameter keeping at most one
                // row in the table.
                txtHostIP.Text = ds.Tables["FTP"].Rows[0]["HostIP"].ToString().Trim();
                txtPort.Text = ds.Tables["FTP"].Rows[0]["Port"].ToString().Trim();
                txtPath.Text = ds.Tables["FTP"].Rows[0]["Path"].ToString().Trim();
            }
        }

        /// <summary>
        /// Keeps sys_netconn as a single-row table: it inserts when the table is empty and
        /// otherwise runs an UPDATE with no WHERE, which overwrites every row that exists.
        /// </summary>
        public void SaveConnParameter(string strHostIP, string strPort, string strPath)
        {
            string sqlstr = "select count(*) from sys_netconn";
            string sql;
            // OleDb binds parameters by position, not by name, so this order must match the order
            // of the placeholders in both the INSERT and the UPDATE statement below.
            OleDbParameter[] parameters = {
                                              new OleDbParameter("@HostIP", strHostIP),
                                              new OleDbParameter("@Port", strPort),
                                              new OleDbParameter("@Path", strPath)
                                          };
            if (db.ExecScalar(sqlstr) == 0)
            {
                sql = "insert into sys_netconn(HostIP,Port,Path) values(@HostIP,@Port,@Path)";
                db.ExecCommand(sql, parameters);
            }
            else
            {
                string sql1 = "update sys_netconn set HostIP=@HostIP,Port=@Port,Path=@Path";
                db.ExecCommand(sql1, parameters);
            }
        }
        #endregion
        #region "考点消息"
        /// <summary>
        /// 载入本地考点消息
        /// </summary>
        /// <returns></returns>
        public DataSet LoadData()
        {
            // Runs three queries into three named tables of one DataSet. MsgID holds the msg field
            // of xx_kdxx, Msg holds the rows of kd_msg, and tkh holds the dm codes of st_tkxx.
            string[] sqlstr ={ "select msg from xx_kdxx", "select id,rq,msg,rd from kd_msg", "select dm from st_tkxx" };
            string[] strTableName ={ "MsgID", "Msg", "tkh" };
            db.ExecXDS(sqlstr, strTableName, out ds);
            return ds;
        }
        #region 消息管理
        /// <summary>
        /// 消息管理
        /// </summary>
        /// <param name="rtb">内容</param>
        /// <param name="lv">消息列表</param>
        public void MsgManage(RichTextBox rtb, ListView lv)
        {
            try
            {
                // Clearing the old contents first stops stale rows from showing if LoadData fails.
                // LoadData then supplies the DataSet that the rest of this method reads.
                ds.Clear();
                ds = LoadData();
                //显示到listview
                lv.Columns.Clear();
                lv.Items.Clear();
                // The columns are rebuilt on every call, so calling MsgManage again does not stack
                // up duplicate headers.
                lv.Columns.Add("消息ID", 70, HorizontalAlignment.Center);
                lv.Columns.Add("日期", 160, HorizontalAlignment.Center);
                lv.Columns.Add("是否已读", 70, HorizontalAlignment.Center);
                lv.Columns.Add("内容", 300, HorizontalAlignment.Left);
                if (ds.Tables["MsgID"].Rows.Count == 0) return;
                // The msg field of xx_kdxx is read as a comma-separated list of kd_msg ids. For
                // example "3,7" puts message 3 in the rich text box and lists rows 3 and 7 in the
                // list view.
                string str = ds.Tables["MsgID"].Rows[0]["MSG"].ToString().Trim();
                string[] idarr = str.Split(Convert.ToChar(","));
                // Split on an empty string gives one empty element, so without this check the
                // Select filter below would become "id=" and throw.
                if (str == string.Empty) return;
                // Each id is placed into the filter as it stands, so a non-numeric id makes Select
                // throw. The catch below then shows that message and stops filling the list.
                foreach (DataRow dr in ds.Tables["Msg"].Select("id=" + idarr[0].ToString().Trim()))
                    rtb.Text = dr["msg"].ToString().Trim();

                for (int i = 0; i < idarr.Length; i++)
                {
                    // The list follows the order of the ids in xx_kdxx rather than table order. An
                    // id that has no kd_msg row is skipped without any message.
                    foreach (DataRow dr1 in ds.Tables["Msg"].Select("id=" + idarr[i].ToString().Trim()))
                    {
                        ListViewItem lvitem = new ListViewItem(dr1["ID"].ToString().Trim());
                        lvitem.SubItems.Add(dr1["rq"].ToString().Trim());
                        lvitem.SubItems.Add(dr1["rd"].ToString().Trim());
                        lvitem.SubItems.Add(dr1["msg"].ToString().Trim());
                        lv.Items.Add(lvitem);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }
        #endregion
        #endregion

        #region 数据交换
        /// <summary>
        /// 取可下载文件
        /// </summary>
        /// <param name="lv">文件列表</param>
        public void ShowCouldDownFiles(ListView lv)
        {
            // Lists which of the four known data files are waiting in the server's Center folder
            // and shows each under a fixed display label with image index 0. Any other XML file is
            // ignored.
            if (ftp.Connected)
            {
                lv.Items.Clear();
                try
                {
                    ftp.ChDir("Center");
                }
                catch
                {
                    // When Center cannot be entered the method returns with the list already
                    // cleared, and the working directory is left unchanged, so no ".." step is
                    // needed.
                    return;
                }
                try
                {
                    string[] dc = ftp.Dir("*.xml");
                    for (int i = 0; i < dc.Length; i++)
                    {
                        if (dc[i].Trim() == "xs_jbxx.xml")
                            lv.Items.Add("考生信息", 0);
                        else if (dc[i].Trim() == "ks_ksxx.xml")
                            lv.Items.Add("考试信息", 0);
                        else if (dc[i].Trim() == "ks_sjcs.xml")
                            lv.Items.Add("试卷信息", 0);
                        else if (dc[i].Trim() == "st_tkxx.xml")
                            lv.Items.Add("试题库", 0);
                    }
                }
                catch { }
                finally
                {
                    // Always steps back to the parent folder, even after a listing error, so the
                    // next FTP method again starts from the folder it expects.
                    ftp.ChDir("..");
                }
            }
        }
        /// <summary>
        /// 取可下载文件(本地目录)
        /// </summary>
        /// <param name="lv">文件列表</param>
        public void ShowCouldDownFiles(ListView lv, string strPath)
        {
            // Folder variant of the listing above. Directory.GetFiles returns full paths, so
            // IndexOf > 0 finds the file name after the directory part. Any path that merely
            // contains the name also matches, for example "x_xs_jbxx.xml".
            lv.Items.Clear();

            string[] dc = Directory.GetFiles(strPath, "*.xml");
            for (int i = 0; i < dc.Length; i++)
            {
                if (dc[i].Trim().IndexOf("xs_jbxx.xml") > 0)
                    lv.Items.Add("考生信息", 0);
                else if (dc[i].Trim().IndexOf("ks_ksxx.xml") > 0)
                    lv.Items.Add("考试信息", 0);
                else if (dc[i].Trim().IndexOf("ks_sjcs.xml") > 0)
                    lv.Items.Add("试卷信息", 0);
                else if (dc[i].Trim().IndexOf("st_tkxx.xml") > 0)
                    lv.Items.Add("试题库", 0);
            }
        }
        #region 从服务器下载数据
        /// <summary>
        /// 从XML中导入考点信息
        /// </summary>
        public bool ImportXX_KDXXFromXml()
        {
            // Result is false when the school row carries a non-empty xxmm value, and true when
            // xxmm is empty or when no file was downloaded.
            bool a = true;
            // A failed or offline download leaves no file behind, because each earlier import
            // deletes its copy, and in that case the File.Exists check skips the whole import.
            DownLoadFile("xx_kdxx.xml");
            if (File.Exists(Application.StartupPath + "\\DownLoad\\xx_kdxx.xml"))
            {
                DataSet dsKd = new DataSet();
                dsKd = crypt.ReadXml(Application.StartupPath + "\\DownLoad\\xx_kdxx.xml");
                // The school code is placed inside quotes in the DataTable filter. Only the first
                // matching row is imported, even when the file holds several rows with that code.
                if (dsKd.Tables[0].Select("xxdm='" + theXXDM + "'").Length > 0)
                {
                    DataRow dr = dsKd.Tables[0].Select("xxdm='" + theXXDM + "'")[0];
                    if (dr["xxmm"].ToString().Trim() != string.Empty)
                        a = false;
                    else
                        a = true;

                    // Twenty values in the column order of both statements below, which the
                    // positional OleDb binding relies on. Each value is trimmed text taken from
                    // the XML row.
                    OleDbParameter[] parameters = {
													  new OleDbParameter("@xxdm",dr["xxdm"].ToString().Trim()),
													  new OleDbParameter("@xxmc",dr["xxmc"].ToString().Trim()),
													  new OleDbParameter("@xxdz",dr["xxdz"].ToString().Trim()),
													  new OleDbParameter("@lxdh",dr["lxdh"].ToString().Trim()),
													  new OleDbParameter("@jkr",dr["jkr"].ToString().Trim()),
													  new OleDbParameter("@zkg",dr["zkg"].ToString().Trim()),
													  new OleDbParameter("@xxqhm",dr["xxqhm"].ToString().Trim()),
													  new OleDbParameter("@ksks",dr["ksks"].ToString().Trim()),
													  new OleDbParameter("@xzsq",dr["xzsq"].ToString().Trim()),
													  new OleDbParameter("@scsj",dr["scsj"].ToString().Trim()),
													  new OleDbParameter("@lrks",dr["lrks"].ToString().Trim()),
													  new OleDbParameter("@scks",dr["scks"].ToString().Trim()),
													  new OleDbParameter("@xzks",dr["xzks"].ToString().Trim()),
													  new OleDbParameter("@xgsj",dr["xgsj"].ToString().Trim()),
													  new OleDbParameter("@yjpf",dr["yjpf"].ToString().Trim()),
													  new OleDbParameter("@ckcj",dr["ckcj"].ToString().Trim()),
													  new OleDbParameter("@zkzh",dr["zkzh"].ToString().Trim()),
													  new OleDbParameter("@csh",dr["csh"].ToString().Trim()),
													  new OleDbParameter("@msg",dr["msg"].ToString().Trim()),
													  new OleDbParameter("@xxmm",dr["xxmm"].ToString().Trim())
												  };

                    try
                    {
                        string sqlstr_Count = "select count(*) from xx_kdxx";
                        // xx_kdxx is kept as one row: an empty table gets an INSERT and otherwise
                        // the unfiltered UPDATE overwrites whatever row is there. A database error
                        // is shown to the user, and the method still returns the xxmm-based
                        // result.
                        if (db.ExecScalar(sqlstr_Count) == 0)
                        {
                            string sql = "insert into xx_kdxx(xxdm,xxmc,xxdz,lxdh,jkr,zkg,xxqhm,ksks,xzsq,scsj,lrks,scks,xzks,xgsj,yjpf,ckcj,zkzh,csh,msg,xxmm) values(@xxdm,@xxmc,@xxdz,@lxdh,@jkr,@zkg,@xxqhm,@ksks,@xzsq,@scsj,@lrks,@scks,@xzks,@xgsj,@yjpf,@ckcj,@zkzh,@csh,@msg,@xxmm)";
                            db.ExecCommand(sql, parameters);
                        }
                        else
                        {
                            string sqlupdate = "update xx_kdxx set xxdm=@xxdm,xxmc=@xxmc,xxdz=@xxdz,lxdh=@lxdh,jkr=@jkr,zkg=@zkg,xxqhm=@xxqhm,ksks=@ksks,xzsq=@xzsq,scsj=@scsj,lrks=@lrks,scks=@scks,xzks=@xzks,xgsj=@xgsj,yjpf=@yjpf,ckcj=@ckcj,zkzh=@zkzh,csh=@csh,msg=@msg,xxmm=@xxmm";
                            db.ExecCommand(sqlupdate, parameters);
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.Message);
                    }
                }
                else
                    throw (new Exception("未获取到考点信息！可能是考点代码有误."));
                try
                {
                    // The temporary copy is removed so a later call cannot import the same file
                    // again by mistake. Delete errors are ignored.
                    File.Delete(Application.StartupPath + "\\DownLoad\\xx_kdxx.xml");
                }
                catch { }
            }
            return a;
        }
        /// <summary>
        /// 从XML中导入考点信息（本地）
        /// </summary>
        /// <param name="strPath">路径</param>
        public bool ImportXX_KDXXFromXml(string strPath)
        {
            // Same import as above, reading xx_kdxx.xml from the given folder, and the file is
            // neither downloaded nor deleted. A missing file is not an error and returns true.
            bool a = true;

            if (File.Exists(strPath + "\\xx_kdxx.xml"))
            {
                DataSet dsKd = new DataSet();
                dsKd = crypt.ReadXml(strPath + "\\xx_kdxx.xml");
                if (dsKd.Tables[0].Select("xxdm='" + theXXDM + "'").Length > 0)
                {
                    DataRow dr = dsKd.Tables[0].Select("xxdm='" + theXXDM + "'")[0];

                    if (dr["xxmm"].ToString().Trim() != string.Empty)
                        a = false;
                    else
                        a = true;

                    OleDbParameter[] parameters = {
													  new OleDbParameter("@xxdm",dr["xxdm"].ToString().Trim()),
													  new OleDbParameter("@xxmc",dr["xxmc"].ToString().Trim()),
													  new OleDbParameter("@xxdz",dr["xxdz"].ToString().Trim()),
													  new OleDbParameter("@lxdh",dr["lxdh"].ToString().Trim()),
													  new OleDbParameter("@jkr",dr["jkr"].ToString().Trim()),
													  new OleDbParameter("@zkg",dr["zkg"].ToString().Trim()),
													  new OleDbParameter("@xxqhm",dr["xxqhm"].ToString().Trim()),
													  new OleDbParameter("@ksks",dr["ksks"].ToString().Trim()),
													  new OleDbParameter("@xzsq",dr["xzsq"].ToString().Trim()),
													  new OleDbParameter("@scsj",dr["scsj"].ToString().Trim()),
													  new OleDbParameter("@lrks",dr["lrks"].ToString().Trim()),
													  new OleDbParameter("@scks",dr["scks"].ToString().Trim()),
													  new OleDbParameter("@xzks",dr["xzks"].ToString().Trim()),
													  new OleDbParameter("@xgsj",dr["xgsj"].ToString().Trim()),
													  new OleDbParameter("@yjpf",dr["yjpf"].ToString().Trim()),
													  new OleDbParameter("@ckcj",dr["ckcj"].ToString().Trim()),
													  new OleDbParameter("@zkzh",dr["zkzh"].ToString().Trim()),
													  new OleDbParameter("@csh",dr["csh"].ToString().Trim()),
													  new OleDbParameter("@msg",dr["msg"].ToString().Trim()),
													  new OleDbParameter("@xxmm",dr["xxmm"].ToString().Trim())
												  };

                    try
                    {
                        string sqlstr_Count = "select count(*) from xx_kdxx";
                        if (db.ExecScalar(sqlstr_Count) == 0)
                        {
                            string sql = "insert into xx_kdxx(xxdm,xxmc,xxdz,lxdh,jkr,zkg,xxqhm,ksks,xzsq,scsj,lrks,scks,xzks,xgsj,yjpf,ckcj,zkzh,csh,msg,xxmm) values(@xxdm,@xxmc,@xxdz,@lxdh,@jkr,@zkg,@xxqhm,@ksks,@xzsq,@scsj,@lrks,@scks,@xzks,@xgsj,@yjpf,@ckcj,@zkzh,@csh,@msg,@xxmm)";
                            db.ExecCommand(sql, parameters);
                        }
                        else
                        {
                            string sqlupdate = "update xx_kdxx set xxdm=@xxdm,xxmc=@xxmc,xxdz=@xxdz,lxdh=@lxdh,jkr=@jkr,zkg=@zkg,xxqhm=@xxqhm,ksks=@ksks,xzsq=@xzsq,scsj=@scsj,lrks=@lrks,scks=@scks,xzks=@xzks,xgsj=@xgsj,yjpf=@yjpf,ckcj=@ckcj,zkzh=@zkzh,csh=@csh,msg=@msg,xxmm=@xxmm";
                            db.ExecCommand(sqlupdate, parameters);
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.Message);
                    }
                }
                else
                    throw (new Exception("未获取到考点信息！可能是考点代码有误."));
            }
            return a;
        }
        /// <summary>
        /// 从XML中导入考点消息
        /// </summary>
        public void ImportKD_MSGFromXml()
        {
            // Copies message rows from the downloaded kd_msg.xml into kd_msg. Only ids that are
            // not yet in the local table are added, so messages already stored are never changed.
            DownLoadFile("kd_msg.xml");
            if (File.Exists(Application.StartupPath + "\\DownLoad\\kd_msg.xml"))
            {
                DataSet dsKd_msg = new DataSet();
                dsKd_msg = crypt.ReadXml(Application.StartupPath + "\\DownLoad\\kd_msg.xml");

                string strColumns, strValues;
                foreach (DataRow dr in dsKd_msg.Tables[0].Rows)
                {
                    try
                    {
                        strColumns = string.Empty; strValues = string.Empty;
                        // Builds the column list and value list from the XML schema itself, with
                        // every value quoted as text. For example, columns id and msg with values
                        // 5 and Hi give "[id],[msg]" and "'5','Hi'".
                        for (int i = 0; i < dsKd_msg.Tables[0].Columns.Count; i++)
                        {
                            if (i == 0)
                            {
                                strColumns = SqlName(dsKd_msg.Tables[0].Columns[0].ToString().Trim());
                                strValues = SqlString(dr[0].ToString().Trim());
                            }
                            else if (i > 0)
                            {
                                strColumns = strColumns + "," + SqlName(dsKd_msg.Tables[0].Columns[i].ColumnName.ToString().Trim());
                                strValues = strValues + "," + SqlString(dr[i].ToString().Trim());
                            }
                        }

                        // The id is checked as a number before it is placed into the SQL. A
                        // non-numeric id throws FormatException, and the catch shows it and goes
                        // on with the next row.
                        string sql_Count = "select count(*) from kd_msg where id=" + SqlNumber(dr["id"].ToString().Trim());
                        if (db.ExecScalar(sql_Count) == 0)
                        {
                            string sql = "insert into kd_msg(" + strColumns + ") values(" + strValues + ")";
                            db.ExecCommand(sql);
                        }
                        else
                        {
                            // Existing ids are skipped rather than updated, so edits to an old
                            // message on the server never reach the local copy.
                            continue;
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.Message);
                    }
                }
                // Runs after every row has been tried, so a file with some failed rows is still
                // deleted.
                try
                {
                    File.Delete(Application.StartupPath + "\\DownLoad\\kd_msg.xml");
                }
                catch { }
            }
        }
        /// <summary>
        /// 从XML中导入考点消息
        /// </summary>
        public void ImportKD_MSGFromXml(string strPath)
        {
            // Folder variant of the message import above. It reads kd_msg.xml from strPath and
            // leaves the file in place, and a missing file does nothing.
            if (File.Exists(strPath + "\\kd_msg.xml"))
            {
                DataSet dsKd_msg = new DataSet();
                dsKd_msg = crypt.ReadXml(strPath + "\\kd_msg.xml");

                string strColumns, strValues;
                foreach (DataRow dr in dsKd_msg.Tables[0].Rows)
                {
                    try
                    {
                        strColumns = string.Empty; strValues = string.Empty;
                        for (int i = 0; i < dsKd_msg.Tables[0].Columns.Count; i++)
                        {
                            if (i == 0)
                            {
                                strColumns = SqlName(dsKd_msg.Tables[0].Columns[0].ToString().Trim());
                                strValues = SqlString(dr[0].ToString().Trim());
                            }
                            else if (i > 0)
                            {
                                strColumns = strColumns + "," + SqlName(dsKd_msg.Tables[0].Columns[i].ColumnName.ToString().Trim());
                                strValues = strValues + "," + SqlString(dr[i].ToString().Trim());
                            }
                        }

                        string sql_Count = "select count(*) from kd_msg where id=" + SqlNumber(dr["id"].ToString().Trim());
                        if (db.ExecScalar(sql_Count) == 0)
                        {
                            string sql = "insert into kd_msg(" + strColumns + ") values(" + strValues + ")";
                            db.ExecCommand(sql);
                        }
                        else
                        {
                            continue;
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// 从XML中导入学生基本信息
        /// </summary>
        public void ImportXS_JBXXFromXml()
        {
            // Imports the current school's student rows from the downloaded xs_jbxx.xml, keyed by
            // xjh. New students are inserted, with their zp value when it is present, and existing
            // students get their other fields updated.
            DownLoadFile("xs_jbxx.xml");
            if (File.Exists(Application.StartupPath + "\\DownLoad\\xs_jbxx.xml"))
            {
                DataSet dsXs_jbxx = new DataSet();
                dsXs_jbxx = crypt.ReadXml(Application.StartupPath + "\\DownLoad\\xs_jbxx.xml");
                foreach (DataRow dr in dsXs_jbxx.Tables[0].Select("xxdm='" + theXXDM + "'"))
                {
                    try
                    {
                        int flag = 0;
                        // DBNull turns into an empty string, so a row with no zp value takes the
                        // INSERT that leaves that column out.
                        if (dr["zp"].ToString().Trim() != string.Empty)
                            flag = 1;

                        // zp is passed as the raw column object and not as trimmed text. When flag
                        // is 0 the INSERT has five placeholders, so only the first five of these
                        // values are bound.
                        OleDbParameter[] parameters = {
														  new OleDbParameter("@pXJH",dr["xjh"].ToString().Trim()),
														  new OleDbParameter("@pXXDM",dr["xxdm"].ToString().Trim()),
														  new OleDbParameter("@pXM",dr["xm"].ToString().Trim()),
														  new OleDbParameter("@pXB",dr["xb"].ToString().Trim()),
														  new OleDbParameter("@pBH",dr["bh"].ToString().Trim()),
														  new OleDbParameter("@pZP",dr["zp"])
													  };

                        string sql_Count;
                        // The key is quoted through SqlString, so an xjh such as O'Neil becomes
                        // 'O''Neil' and does not break the statement.
                        sql_Count = "select count(*) from xs_jbxx where xjh=" + SqlString(dr["xjh"].ToString().Trim());
                        if (db.ExecScalar(sql_Count) == 0)
                        {
                            string sql = "";
                            if (flag == 0)
                                sql = "insert into xs_jbxx(xjh,xxdm,xm,xb,bh) values(@pXJH,@pXXDM,@pXM,@pXB,@pBH)";
                            else if (flag == 1)
                                sql = "insert into xs_jbxx(xjh,xxdm,xm,xb,bh,zp) values(@pXJH,@pXXDM,@pXM,@pXB,@pBH,@pZP)";

                            db.ExecCommand(sql, parameters);
                        }
                        else
                        {
                            // A separate array is needed because OleDb binds by position, and the
                            // UPDATE uses xjh last, in its WHERE clause. zp is never updated, so a
                            // photo stored earlier is kept.
                            OleDbParameter[] updateParameters = {
                                                                    new OleDbParameter("@pXXDM",dr["xxdm"].ToString().Trim()),
                                                                    new OleDbParameter("@pXM",dr["xm"].ToString().Trim()),
                                                                    new OleDbParameter("@pXB",dr["xb"].ToString().Trim()),
                                                                    new OleDbParameter("@pBH",dr["bh"].ToString().Trim()),
                                                                    new OleDbParameter("@pXJH",dr["xjh"].ToString().Trim())
                                                                };
                            string sql = "update xs_jbxx set xxdm=@pXXDM,xm=@pXM,xb=@pXB,bh=@pBH where xjh=@pXJH";
                            db.ExecCommand(sql, updateParameters);
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.Message);
                    }
                }
                try
                {
                    File.Delete(Application.StartupPath + "\\DownLoad\\xs_jbxx.xml");
                }
                catch { }
            }
        }
        /// <summary>
        /// 从XML中导入学生基本信息（本地）
        /// </summary>
        /// <param name="strPath">路径</param>
        public void ImportXS_JBXXFromXml(string strPath)
        {
            // Folder variant of the student import. Unlike the FTP variant, a missing xs_jbxx.xml
            // throws here, so the caller finds out that the folder lacks student data.
            if (File.Exists(strPath + "\\xs_jbxx.xml"))
            {
                DataSet dsXs_jbxx = new DataSet();
                dsXs_jbxx = crypt.ReadXml(strPath + "\\xs_jbxx.xml");
                foreach (DataRow dr in dsXs_jbxx.Tables[0].Select("xxdm='" + theXXDM + "'"))
                {
                    try
                    {
                        int flag = 0;
                        if (dr["zp"].ToString().Trim() != string.Empty)
                            flag = 1;

                        OleDbParameter[] parameters = {
														  new OleDbParameter("@pXJH",dr["xjh"].ToString().Trim()),
														  new OleDbParameter("@pXXDM",dr["xxdm"].ToString().Trim()),
														  new OleDbParameter("@pXM",dr["xm"].ToString().Trim()),
														  new OleDbParameter("@pXB",dr["xb"].ToString().Trim()),
														  new OleDbParameter("@pBH",dr["bh"].ToString().Trim()),
														  new OleDbParameter("@pZP",dr["zp"])
													  };

                        string sql_Count;
                        sql_Count = "select count(*) from xs_jbxx where xjh=" + SqlString(dr["xjh"].ToString().Trim());
                        if (db.ExecScalar(sql_Count) == 0)
                        {
                            string sql = "";
                            if (flag == 0)
                                sql = "insert into xs_jbxx(xjh,xxdm,xm,xb,bh) values(@pXJH,@pXXDM,@pXM,@pXB,@pBH)";
                            else if (flag == 1)
                                sql = "insert into xs_jbxx(xjh,xxdm,xm,xb,bh,zp) values(@pXJH,@pXXDM,@pXM,@pXB,@pBH,@pZP)";

                            db.ExecCommand(sql, parameters);
                        }
                        else
                        {
                            OleDbParameter[] updateParameters = {
                                                                    new OleDbParameter("@pXXDM",dr["xxdm"].ToString().Trim()),
                                                                    new OleDbParameter("@pXM",dr["xm"].ToString().Trim()),
                                                                    new OleDbParameter("@pXB",dr["xb"].ToString().Trim()),
                                                                    new OleDbParameter("@pBH",dr["bh"].ToString().Trim()),
                                                                    new OleDbParameter("@pXJH",dr["xjh"].ToString().Trim())
                                                                };
                            string sql = "update xs_jbxx set xxdm=@pXXDM,xm=@pXM,xb=@pXB,bh=@pBH where xjh=@pXJH";
                            db.ExecCommand(sql, updateParameters);
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.Message);
                    }
                }
            }
            else throw (new Exception("学生信息不存在！"));
        }
        /// <summary>
        /// 从XML中导入学生考试信息
        /// </summary>
        public void ImportXS_KSXXFromXml()
        {
            // Imports the current school's exam entries from xs_ksxx.xml into xs_ksxx, keyed by
            // xjh. It inserts every column of the file and updates a fixed set of named columns
            // when the key already exists.
            DownLoadFile("xs_ksxx.xml");
            if (File.Exists(Application.StartupPath + "\\DownLoad\\xs_ksxx.xml"))
            {
                DataSet dsYs_ksxx = new DataSet();
                dsYs_ksxx = crypt.ReadXml(Application.StartupPath + "\\DownLoad\\xs_ksxx.xml");
                foreach (DataRow dr in dsYs_ksxx.Tables[0].Select("xxdm='" + theXXDM + "'"))
                {
                    try
                    {
                        // Both lists start as null and are set on the first column. Later columns
                        // are appended after a comma, so column 0 never gets a leading separator.
                        string strColumns = null, strValues = null;
                        for (int i = 0; i < dsYs_ksxx.Tables[0].Columns.Count; i++)
                        {
                            if (i == 0)
                            {
                                strColumns = SqlName(dsYs_ksxx.Tables[0].Columns[0].ToString().Trim());
                                strValues = SqlString(dr[0].ToString().Trim());
                            }
                            else if (i > 0)
                            {
                                strColumns = strColumns + "," + SqlName(dsYs_ksxx.Tables[0].Columns[i].ColumnName.ToString().Trim());
                                // The columns at positions 4, 6 and 13 are written as numbers
                                // rather than quoted text, which depends on the column order in
                                // the XML file. An empty value becomes null, "12" stays 12, and
                                // "abc" throws FormatException, so that row is skipped with a
                                // message.
                                if (i == 4)
                                {
                                    if (dr[i].ToString().Trim() == string.Empty)
                                        strValues = strValues + ",null";
                                    else
                                        strValues = strValues + "," + SqlNumber(dr[4].ToString().Trim());
                                }
                                else if (i == 6)
                                {
                                    if (dr[i].ToString().Trim() == string.Empty)
                                        strValues = strValues + ",null";
                                    else
                                        strValues = strValues + "," + SqlNumber(dr[6].ToString().Trim());
                                } 
                                else if (i == 13)
                                {
                                    if (dr[i].ToString().Trim() == string.Empty)
                                        strValues = strValues + ",null";
                                    else
                                        strValues = strValues + "," + SqlNumber(dr[13].ToString().Trim());
                                }
                                else
                                    strValues = strValues + "," + SqlString(dr[i].ToString().Trim());
                            }
                        }
                        // Existence is checked on xjh alone, so each student has at most one row
                        // here, whatever exam the file row names.
                        string sql_Count = "select count(*) from xs_ksxx where xjh=" + SqlString(dr["xjh"].ToString().Trim());
                        if (db.ExecScalar(sql_Count) == 0)
                        {
                            string sql = "insert into xs_ksxx(" + strColumns + ") values(" + strValues + ")";
                            db.ExecCommand(sql);
                        }
                        else
                        {
                            // In the UPDATE path, kch, kc and yksj get the same treatment by name:
                            // empty gives SQL null, and anything else must parse as a number or
                            // the row is skipped.
                            string kch, kc, yksj;
                            if (dr["kch"].ToString().Trim() == string.Empty) kch = "null";
                            else kch = SqlNumber(dr["kch"].ToString().Trim());
                            if (dr["kc"].ToString().Trim() == string.Empty) kc = "null";
                            else kc = SqlNumber(dr["kc"].ToString().Trim());
                            if (dr["yksj"].ToString().Trim() == string.Empty) yksj = "null";
                            else yksj = SqlNumber(dr["yksj"].ToString().Trim());

                            // Every other field is quoted through SqlString. The WHERE clause
                            // matches the xjh used in the existence check above, so exactly the
                            // row found there is rewritten.
                            string sql = "update xs_ksxx set xxdm=" + SqlString(dr["xxdm"].ToString().Trim())
                                + ",zkzh=" + SqlString(dr["zkzh"].ToString().Trim())
                                + ",ksh=" + SqlString(dr["ksh"].ToString().Trim())
                                + ",kch=" + kch
                                + ",kc=" + kc + ",zwh="
                                + SqlString(dr["zwh"].ToString().Trim()) + ",sfpf="
                                + SqlString(dr["sfpf"].ToString().Trim()) + ",kszt="
                                + SqlString(dr["kszt"].ToString().Trim()) + ",jsjm="
                                + SqlString(dr["jsjm"].ToString().Trim()) + ",dlsj="
                                + SqlString(dr["dlsj"].ToString().Trim()) + ",lksj="
                                + SqlString(dr["lksj"].ToString().Trim()) + ",yksj="
                                + yksj + ",zxzt="
                                + SqlString(dr["zxzt"].ToString().Trim()) + " where xjh="
                                + SqlString(dr["xjh"].ToString().Trim());
                            db.ExecCommand(sql);
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.Message);
                    }
                }
                try
                {
                    File.Delete(Application.StartupPath + "\\DownLoad\\xs_ksxx.xml");
                }
                catch { }
            }
        }
        /// <summary>
        /// 从XML中导入学生考试信息（本地）
        /// </summary>
        /// <param name="strPath">搜索路径</param>
        public void ImportXS_KSXXFromXml(string strPath)
        { 
            // Folder variant of the exam-entry import with the same positional and named number
            // rules. It reads xs_ksxx.xml from strPath, leaves it in place, and a missing file
            // does nothing.
            if (File.Exists(strPath + "\\xs_ksxx.xml"))
            {
                DataSet dsYs_ksxx = new DataSet();
                dsYs_ksxx = crypt.ReadXml(strPath + "\\xs_ksxx.xml");
                foreach (DataRow dr in dsYs_ksxx.Tables[0].Select("xxdm='" + theXXDM + "'"))
                {
                    try
                    {
                        string strColumns = null, strValues = null;
                        for (int i = 0; i < dsYs_ksxx.Tables[0].Columns.Count; i++)
                        {
                            if (i == 0)
                            {
                                strColumns = SqlName(dsYs_ksxx.Tables[0].Columns[0].ToString().Trim());
                                strValues = SqlString(dr[0].ToString().Trim());
                            }
                            else if (i > 0)
                            {
                                strColumns = strColumns + "," + SqlName(dsYs_ksxx.Tables[0].Columns[i].ColumnName.ToString().Trim());
                                if (i == 4) 
                                {
                                    if (dr[i].ToString().Trim() == string.Empty)
                                        strValues = strValues + ",null";
                                    else
                                        strValues = strValues + "," + SqlNumber(dr[4].ToString().Trim());
                                }
                                else if (i == 6)
                                {
                                    if (dr[i].ToString().Trim() == string.Empty)
                                        strValues = strValues + ",null";
                                    else
                                        strValues = strValues + "," + SqlNumber(dr[6].ToString().Trim());
				                }

                                 else if (i == 13)
                                {
                                    if (dr[i].ToString().Trim() == string.Empty)
                                        strValues = strValues + ",null";
                                    else
                                        strValues = strValues + "," + SqlNumber(dr[13].ToString().Trim());
                                }
                                else
                                    strValues = strValues + "," + SqlString(dr[i].ToString().Trim());
                            }
                        }
                        string sql_Count = "select count(*) from xs_ksxx where xjh=" + SqlString(dr["xjh"].ToString().Trim());
                        if (db.ExecScalar(sql_Count) == 0)
                        {
                            string sql = "insert into xs_ksxx(" + strColumns + ") values(" + strValues + ")";
                            db.ExecCommand(sql);
                        }
                        else
                        {
                            string kch, kc, yksj;
                            if (dr["kch"].ToString().Trim() == string.Empty) kch = "null";
                            else kch = SqlNumber(dr["kch"].ToString().Trim());
                            if (dr["kc"].ToString().Trim() == string.Empty) kc = "null";
                            else kc = SqlNumber(dr["kc"].ToString().Trim());
                            if (dr["yksj"].ToString().Trim() == string.Empty) yksj = "null";
                            else yksj = SqlNumber(dr["yksj"].ToString().Trim());

                          
                            string sql = "update xs_ksxx set xxdm=" + SqlString(dr["xxdm"].ToString().Trim())
                                + ",zkzh=" + SqlString(dr["zkzh"].ToString().Trim())
                                + ",ksh=" + SqlString(dr["ksh"].ToString().Trim())
                                + ",kch=" + kch
                                + ",kc=" + kc 
                                + ",zwh=" + SqlString(dr["zwh"].ToString().Trim()) 
                                + ",sfpf=" + SqlString(dr["sfpf"].ToString().Trim())
                                + ",kszt=" + SqlString(dr["kszt"].ToString().Trim()) 
                                + ",jsjm=" + SqlString(dr["jsjm"].ToString().Trim())
                                + ",dlsj=" + SqlString(dr["dlsj"].ToString().Trim())
                                + ",lksj=" + SqlString(dr["lksj"].ToString().Trim())
                                + ",yksj=" + yksj
                                + ",zxzt=" + SqlString(dr["zxzt"].ToString().Trim()) + " where xjh="
                                + SqlString(dr["xjh"].ToString().Trim());
                            db.ExecCommand(sql);
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.Message);
                    }
                }
            }
        }
        /// <summary>
        /// 从XML中导入考生班级信息
        /// </summary>
        public void ImportXX_BJFromXml()
        {
            // Imports the current school's class rows from xx_bj.xml. The key is the pair bh and
            // xxdm, and for rows that already exist only the class name bjmc is updated.
            DownLoadFile("xx_bj.xml");
            if (File.Exists(Application.StartupPath + "\\DownLoad\\xx_bj.xml"))
            {
                DataSet ds_bj = new DataSet();
                ds_bj = crypt.ReadXml(Application.StartupPath + "\\DownLoad\\xx_bj.xml");
                foreach (DataRow dr in ds_bj.Tables[0].Select("xxdm='" + theXXDM + "'"))
                {
                    try
                    {
                        string strColumns = null, strValues = null;
                        for (int i = 0; i < ds_bj.Tables[0].Columns.Count; i++)
                        {
                            if (i == 0)
                            {
                                strColumns = SqlName(ds_bj.Tables[0].Columns[0].ToString().Trim());
                                strValues = SqlString(dr[0].ToString().Trim());
                            }
                            else if (i > 0)
                            {
                                strColumns = strColumns + "," + SqlName(ds_bj.Tables[0].Columns[i].ColumnName.ToString().Trim());
                                strValues = strValues + "," + SqlString(dr[i].ToString().Trim());
                            }
                        }
                        // The key is matched on both columns, so classes with the same bh at
                        // different schools are kept apart.
                        string sql_Count = "select count(*) from xx_bj where bh=" + SqlString(dr["bh"].ToString().Trim()) + " and xxdm=" + SqlString(dr["xxdm"].ToString().Trim());
                        if (db.ExecScalar(sql_Count) == 0)
                        {
                            string sql = "insert into xx_bj(" + strColumns + ") values(" + strValues + ")";
                            db.ExecCommand(sql);
                        }
                        else
                        {
                            string sql = "update xx_bj set bjmc=" + SqlString(dr["bjmc"].ToString().Trim()) +
                                    " where bh=" + SqlString(dr["bh"].ToString().Trim())
                                    + " and xxdm=" + SqlString(dr["xxdm"].ToString().Trim());
                            db.ExecCommand(sql);
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.Message);
                    }
                }
                // The file is deleted only after all rows have been tried, whatever their result.
                try
                {
                    File.Delete(Application.StartupPath + "\\DownLoad\\xx_bj.xml");
                }
                catch { }
            }
        }
        /// <summary>
        /// 从XML中导入考生班级信息
        /// </summary>
        public void ImportXX_BJFromXml(string strPath)
        {
            // Folder variant of the class import. It reads xx_bj.xml from strPath, does not delete
            // it, and does nothing when the file is missing.
            if (File.Exists(strPath + "\\xx_bj.xml"))
            {
                DataSet ds_bj = new DataSet();
                ds_bj = crypt.ReadXml(strPath + "\\xx_bj.xml");
                foreach (DataRow dr in ds_bj.Tables[0].Select("xxdm='" + theXXDM + "'"))
                {
                    try
                    {
                        string strColumns = null, strValues = null;
                        for (int i = 0; i < ds_bj.Tables[0].Columns.Count; i++)
                        {
                            if (i == 0)
                            {
                                strColumns = SqlName(ds_bj.Tables[0].Columns[0].ToString().Trim());
                                strValues = SqlString(dr[0].ToString().Trim());
                            }
                            else if (i > 0)
                            {
                                strColumns = strColumns + "," + SqlName(ds_bj.Tables[0].Columns[i].ColumnName.ToString().Trim());
                                strValues = strValues + "," + SqlString(dr[i].ToString().Trim());
                            }
                        }
                        string sql_Count = "select count(*) from xx_bj where bh=" + SqlString(dr["bh"].ToString().Trim()) + " and xxdm=" + SqlString(dr["xxdm"].ToString().Trim());
                        if (db.ExecScalar(sql_Count) == 0)
                        {
                            string sql = "insert into xx_bj(" + strColumns + ") values(" + strValues + ")";
                            db.ExecCommand(sql);
                        }
                        else
                        {
                            string sql = "update xx_bj set bjmc=" + SqlString(dr["bjmc"].ToString().Trim()) +
                                    " where bh=" + SqlString(dr["bh"].ToString().Trim())
                                    + " and xxdm=" + SqlString(dr["xxdm"].ToString().Trim());
                            db.ExecCommand(sql);
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.Message);
                    }
                }
            }
        }
        /// <summary>
        /// 从XML中导入考试信息
        /// </summary>
        public void ImportKS_KSXXFromXml()
        {
            // Imports exam definitions from ks_ksxx.xml, which is fetched into the
            // DownLoad\UniExaminfo subfolder. Unlike the other imports, rows are not filtered by
            // school and the file is not deleted afterwards.
            DownLoadFile("ks_ksxx.xml", "UniExaminfo");
            if (File.Exists(Application.StartupPath + "\\DownLoad\\UniExaminfo\\ks_ksxx.xml"))
            {
                DataSet dsYs_ksxx = new DataSet();
                dsYs_ksxx = crypt.ReadXml(Application.StartupPath + "\\DownLoad\\UniExaminfo\\ks_ksxx.xml");
                foreach (DataRow dr in dsYs_ksxx.Tables[0].Rows)
                {
                    try
                    {
                        string strColumns = null, strValues = null;
                        for (int i = 0; i < dsYs_ksxx.Tables[0].Columns.Count; i++)
                        {
                            if (i == 0)
                            {
                                strColumns = SqlName(dsYs_ksxx.Tables[0].Columns[0].ToString().Trim());
                                strValues = SqlString(dr[0].ToString().Trim());
                            }
                            else if (i > 0)
                            {
                                strColumns = strColumns + "," + SqlName(dsYs_ksxx.Tables[0].Columns[i].ColumnName.ToString().Trim());
                                strValues = strValues + "," + SqlString(dr[i].ToString().Trim());
                            }
                        }
                        // Exams are matched on ksh. New rows are inserted with every value quoted,
                        // while existing rows go through the UPDATE below.
                        string sql_Count = "select count(*) from ks_ksxx where KSH=" + SqlString(dr["ksh"].ToString().Trim());
                        if (db.ExecScalar(sql_Count) == 0)
                        {
                            string sql = "insert into ks_ksxx(" + strColumns + ") values(" + strValues + ")";
                            db.ExecCommand(sql);
                        }
                        else
                        {
                            // kssj and zfs are placed in the SQL without quotes after the
                            // SqlNumber check. An empty or non-numeric value there throws, so that
                            // exam row is not updated and its message is shown.
                            string sql = "update ks_ksxx set ksmc=" + SqlString(dr["ksmc"].ToString().Trim()) +
                                ",ksrq=" + SqlString(dr["ksrq"].ToString().Trim()) +
                                ",jsrq=" + SqlString(dr["jsrq"].ToString().Trim()) +
                                ",kssj=" + SqlNumber(dr["kssj"].ToString().Trim()) +
                                ",cjfs=" + SqlString(dr["cjfs"].ToString().Trim()) +
                                ",mbid=" + SqlString(dr["mbid"].ToString().Trim()) +
                                ",tkh=" + SqlString(dr["tkh"].ToString().Trim()) +
                                ",zfs=" + SqlNumber(dr["zfs"].ToString().Trim()) + //总分数
                                ",dlfs=" + SqlString(dr["dlfs"].ToString().Trim()) +
                                ",qybz=" + SqlString(dr["qybz"].ToString().Trim()) +
                                " where ksh=" + SqlString(dr["ksh"].ToString().Trim());
                            db.ExecCommand(sql);
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// 从XML中导入考试信息
        /// </summary>
        public void ImportKS_KSXXFromXml(string strPath)
        {
            // Folder variant of the exam import. It reads ks_ksxx.xml from strPath and throws when
            // the file is missing, so the caller knows no exam data was found.
            if (File.Exists(strPath + "\\ks_ksxx.xml"))
            {
                DataSet dsYs_ksxx = new DataSet();
                dsYs_ksxx = crypt.ReadXml(strPath + "\\ks_ksxx.xml");
                foreach (DataRow dr in dsYs_ksxx.Tables[0].Rows)
                {
                    try
                    {
                        string strColumns = null, strValues = null;
                        for (int i = 0; i < dsYs_ksxx.Tables[0].Columns.Count; i++)
                        {
                            if (i == 0)
                            {
                                strColumns = SqlName(dsYs_ksxx.Tables[0].Columns[0].ToString().Trim());
                                strValues = SqlString(dr[0].ToString().Trim());
                            }
                            else if (i > 0)
                            {
                                strColumns = strColumns + "," + SqlName(dsYs_ksxx.Tables[0].Columns[i].ColumnName.ToString().Trim());
                                strValues = strValues + "," + SqlString(dr[i].ToString().Trim());
                            }
                        }
                        string sql_Count = "select count(*) from ks_ksxx where KSH=" + SqlString(dr["ksh"].ToString().Trim());
                        if (db.ExecScalar(sql_Count) == 0)
                        {
                            string sql = "insert into ks_ksxx(" + strColumns + ") values(" + strValues + ")";
                            db.ExecCommand(sql);
                        }
                        else
                        {
                            string sql = "update ks_ksxx set ksmc=" + SqlString(dr["ksmc"].ToString().Trim()) +
                                ",ksrq=" + SqlString(dr["ksrq"].ToString().Trim()) +
                                ",jsrq=" + SqlString(dr["jsrq"].ToString().Trim()) +
                                ",kssj=" + SqlNumber(dr["kssj"].ToString().Trim()) +
                                ",cjfs=" + SqlString(dr["cjfs"].ToString().Trim()) +
                                ",mbid=" + SqlString(dr["mbid"].ToString().Trim()) +
                                ",tkh=" + SqlString(dr["tkh"].ToString().Trim()) +
                                ",zfs=" + SqlNumber(dr["zfs"].ToString().Trim()) + //总分数
                                ",dlfs=" + SqlString(dr["dlfs"].ToString().Trim()) +
                                ",qybz=" + SqlString(dr["qybz"].ToString().Trim()) +
                                " where ksh=" + SqlString(dr["ksh"].ToString().Trim());
                            db.ExecCommand(sql);
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.Message);
                    }
                }
            }
            else throw (new Exception("没有找到考试信息！"));
        }
        /// <summary>
        /// 下载压缩试卷文件
        /// </summary>
        public void DownLoadFile()
        {
            // Fetches every .rar archive in the server's Center folder into DownLoad\UniExaminfo,
            // ready for DeCompression. Listing and transfer errors are ignored, and the folder is
            // not created here, so it must already exist.
            if (ftp.Connected)
            {
                // Lets the UI handle pending messages before the transfer, which blocks the
                // thread.
                Application.DoEvents();
                try
                {
                    ftp.ChDir("Center");
                }
                catch
                {
                    return;
                }
                try
                {
                    string[] dc = ftp.Dir("*.rar");
                    for (int i = 0; i < dc.Length; i++)
                        ftp.Get(dc[i], Application.StartupPath + "\\DownLoad\\UniExaminfo", dc[i]);
                }
                catch { }
                finally
                {
                    ftp.ChDir("..");
                }
            }
        }
        /// <summary>
        /// Same as the archive download, but for every .xml file in Center. It also relies on
        /// DownLoad\UniExaminfo already existing and ignores errors.
        /// </summary>
        public void DownLoadXmlFile()
        {
            if (ftp.Connected)
            {
                Application.DoEvents();
                try
                {
                    ftp.ChDir("Center");
                }
                catch
                {
                    return;
                }
                try
                {
                    string[] dc = ftp.Dir("*.xml");
                    for (int i = 0; i < dc.Length; i++)
                        ftp.Get(dc[i], Application.StartupPath + "\\DownLoad\\UniExaminfo", dc[i]);
                }
                catch { }
                finally
                {
                    ftp.ChDir("..");
                }
            }
        }
        /// <summary>
        /// Fetches one named file from Center into the DownLoad folder, creating the folder if
        /// needed. All FTP errors are ignored, so callers test for the file afterwards instead of
        /// expecting an exception.
        /// </summary>
        public void DownLoadFile(string filename)
        {
            if (ftp.Connected)
            {
                Application.DoEvents();
                try
                {
                    ftp.ChDir("Center");
                }
                catch
                {
                    return;
                }
                try
                {
                    string[] dc = ftp.Dir(filename);
                    if (!Directory.Exists(Application.StartupPath + "\\DownLoad"))
                        Directory.CreateDirectory(Application.StartupPath + "\\DownLoad");
                    ftp.Get(filename, Application.StartupPath + "\\DownLoad", filename);
                }
                catch
                { }
                finally
                {
                    // Always returns to the parent folder so the next call can enter Center again
                    // from the same starting point.
                    ftp.ChDir("..");
                }
            }
        }
        /// <summary>
        /// Fetches the names that Dir returns for filename into DownLoad\directory, creating that
        /// subfolder first. ImportKS_KSXXFromXml relies on this to place ks_ksxx.xml under
        /// UniExaminfo.
        /// </summary>
        public void DownLoadFile(string filename, string directory)
        {
            if (ftp.Connected)
            {
                Application.DoEvents();
                try
                {
                    ftp.ChDir("Center");
                }
                catch (Exception e)
                {
                    string str = e.Message.ToString().Trim();
                    return;
                }
                try
                {
                    string[] dc = ftp.Dir(filename);
                    if (!Directory.Exists(Application.StartupPath + "\\DownLoad\\" + directory))
                        Directory.CreateDirectory(Application.StartupPath + "\\DownLoad\\" + directory);
                    for (int i = 0; i < dc.Length - 1; i++)
                        ftp.Get(dc[i], Application.StartupPath + "\\DownLoad\\" + directory, dc[i]);
                }
                catch
                { }
                finally
                {
                    ftp.ChDir("..");
                }
            }
        }
        #endregion
        #region 上传数据到服务器
        /// <summary>
        /// 将数据导入到XML 并上传到服务器
        /// </summary>
        /// <param name="str"></param>
        /// <param name="filename"></param>
        /// <param name="directory">目标路径</param>
        public void UpLoadFile(string str, string filename, string directory)
        {
            // Exports a query result as XML and uploads it. The local name is the school code
            // followed by filename, so code "1001" with "cj_cjqd.xml" gives "1001cj_cjqd.xml". The
            // local file is deleted afterwards even when the client was offline and nothing was
            // sent.
            if (theXXDM == string.Empty) return;
            string strTempFile = theXXDM + filename;
            string strTempFile1 = theXXDM + "temp.xml";
            // The result table is named "0" and replaces the shared ds, so anything read from ds
            // beforehand is gone after this call.
            db.Exec4DS(str, "0", out ds);
            crypt.WriteXml(ds, Application.StartupPath + "\\UpLoad\\" + strTempFile);
            if (ftp.Connected)
            {
                try
                {
                    ftp.ChDir(directory);
                }
                catch
                {
                    // When the remote folder cannot be entered it is created and then entered. If
                    // MkDir fails as well, the exception reaches the caller and the local file is
                    // not deleted.
                    ftp.MkDir(directory);
                    ftp.ChDir(directory);
                }
                ftp.Put(Application.StartupPath + "\\UpLoad", strTempFile);
                // The results list is sent together with a companion file, <code>temp.xml. This
                // method does not create that file, so it must already be in the UpLoad folder, or
                // Put fails.
                if (filename == "cj_cjqd.xml")
                    ftp.Put(Application.StartupPath + "\\UpLoad", strTempFile1);

                Application.DoEvents();
                ftp.ChDir("..");
            }
            try
            {
                File.Delete(Application.StartupPath + "\\UpLoad\\" + strTempFile);
            }
            catch { }
        }
        /// <summary>
        /// 将数据导入到XML 并导出到本地文件夹
        /// </summary>
        /// <param name="str"></param>
        /// <param name="filename"></param>
        /// <param name="directory">目标路径</param>
        public void OutportFile(string str, string filename, string directory)
        {
            // Folder counterpart of the upload: it writes <code><filename> into directory,
            // creating it when needed. For cj_cjqd.xml it also copies <code>temp.xml from UpLoad,
            // overwriting any copy already there.
            if (theXXDM == string.Empty) return;
            string strTempFile = theXXDM + filename;
            db.Exec4DS(str, "0", out ds);
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);
            crypt.WriteXml(ds, directory + "\\" + strTempFile);
            if (filename == "cj_cjqd.xml")
                File.Copy(Application.StartupPath + "\\UpLoad\\" + theXXDM + "temp.xml", directory + "\\" + theXXDM + "temp.xml", true);
        }
        /// <summary>
        /// 上传压缩文件包
        /// </summary>
        public void UpLoadFile()
        {
            // Uploads the archive ExamPage<code>.rar from the startup folder into the remote
            // ExamPage folder, creating that folder if needed. Compression must run first with the
            // same code to produce the archive, and the local archive is deleted afterwards
            // whether or not it was sent.
            if (ftp.Connected)
            {
                try
                {
                    ftp.ChDir("ExamPage");
                }
                catch
                {
                    ftp.MkDir("ExamPage");
                    ftp.ChDir("ExamPage");
                }
                ftp.Put(Application.StartupPath, "ExamPage" + theXXDM + ".rar");
                Application.DoEvents();
                ftp.ChDir("..");
            }
            try
            {
                File.Delete(Application.StartupPath + "\\ExamPage" + theXXDM + ".rar");
            }
            catch { }
        }
        
        #endregion
        #endregion
        #region 解压缩DownLoad下文件
        /// <summary>
        /// 解压缩指定的文件夹
        /// </summary>
        public void DeCompression()
        {
            // Extracts each .rar in DownLoad\UniExaminfo into that same folder using the bundled
            // archiver's x command, one archive at a time. If the process cannot start, the error
            // is rethrown with only its message.
            DirectoryInfo dirInfo = new DirectoryInfo(Application.StartupPath + "\\DownLoad\\UniExaminfo");
            if (dirInfo.Exists)
            {
                FileInfo[] finfo = dirInfo.GetFiles("*.rar");
                foreach (FileInfo fi in finfo)
                {
                    string fileName = fi.Name.ToString().Trim();
                    Process p = new Process();
                    p.StartInfo.FileName = Application.StartupPath + "\\WinRAR.exe";
                    p.StartInfo.CreateNoWindow = true;
                    p.StartInfo.Arguments = "x \"" + Application.StartupPath + "\\DownLoad\\UniExaminfo\\" + fileName + "\"  \"" + Application.StartupPath + "\\DownLoad\\UniExaminfo\"";
                    p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    // WaitForExit makes extraction strictly sequential, so when this method
                    // returns every archive has been processed.
                    try { p.Start(); p.WaitForExit(); }
                    catch (Exception e) { throw (new Exception(e.Message)); }
                    finally
                    {
                        p.Dispose();
                        p.Close();
                    }
                }
            }
        }
        #endregion
        #region 压缩、解压缩、加密、解密

        /// <summary>
        /// 压缩文件夹
        /// </summary>
        /// <param name="strExamPointCode">考点代码</param>
        /// <returns>成功返回true</returns>
        public bool Compression(string strExamPointCode)
        {
            // Archives the ExamPage folder under a name that carries the given code. It copies the
            // folder to ExamPage<code>, runs the archiver's a command on that copy, and then
            // deletes the copy. It returns false and shows a message when the folder is missing or
            // any step throws.
            try
            {
                string tmp = System.Windows.Forms.Application.StartupPath + "\\ExamPage";
                if (Directory.Exists(tmp))
                {
                    FilesAccess.CopyDir(tmp, System.Windows.Forms.Application.StartupPath + "\\ExamPage" + strExamPointCode);
                    System.Diagnostics.Process process1 = new System.Diagnostics.Process();
                    process1.StartInfo.FileName = System.Windows.Forms.Application.StartupPath + "\\WinRAR.exe";
                    // The archive and folder names are relative, so they resolve against the
                    // working directory the archiver inherits. UpLoadFile later looks for the
                    // archive in the startup folder.
                    process1.StartInfo.Arguments = "a \"ExamPage" + strExamPointCode + ".rar\"  \"ExamPage" + strExamPointCode + "\"";
                    process1.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                    process1.Start();
                    process1.WaitForExit();
                    // The exit code is only read and not acted on, so a failed archive still lets
                    // the method return true.
                    if (process1.ExitCode == 0)
                    {
                        process1.Dispose();
                        process1.Close();
                    }
                    else
                    {
                        process1.Dispose();
                        process1.Close();
                    }
                    FilesAccess.DelTree(System.Windows.Forms.Application.StartupPath + "\\ExamPage" + strExamPointCode);
                }
                else
                {
                    MessageBox.Show("试卷文件夹不存在！");
                    return false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
            return true;
        }
        #region 
        /// <summary>
        /// DES加密文件
        /// </summary>
        /// <param name="inFilePath">加密文件的绝对路径</param>
        /// <param name="outFilePath">解密文件的绝对路径</param>
        /// <param name="encryptKey">字节型加密秘钥</param>
        /// <returns>是否完成加密</returns>
        public static bool EncryptDES(string inFilePath, string outFilePath, string encryptKey)
        {
            // Encrypts a file with DES, using the first eight characters of encryptKey as UTF-8
            // bytes and Keys as the IV. A key shorter than eight characters makes Substring throw,
            // which returns false. Characters that encode to more than eight bytes give an invalid
            // DES key size and also return false.
            byte[] rgbIV = Keys;
            FileStream fin = null, fout = null;
            CryptoStream cs = null;
            try
            {
                byte[] rgbKey = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
                fin = new FileStream(inFilePath, FileMode.Open, FileAccess.Read);
                fout = new FileStream(outFilePath, FileMode.OpenOrCreate, FileAccess.Write);
                // OpenOrCreate does not truncate an existing file, so the length is reset to stop
                // old bytes from being left after the new output.
                fout.SetLength(0);
                // Copies in 100-byte chunks until the byte count reaches the input length. A
                // 250-byte file is read as 100, 100 and 50 bytes, and with DES's default padding
                // to 8-byte blocks the output becomes 256 bytes.
                byte[] bin = new byte[100]; long rdlen = 0, totlen = fin.Length; int len;
                DES des = new DESCryptoServiceProvider();
                cs = new CryptoStream(fout, des.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
                while (rdlen < totlen)
                {
                    len = fin.Read(bin, 0, 100); cs.Write(bin, 0, len); rdlen += len;
                }
                // The final padded block is written only when the CryptoStream is closed in the
                // finally block, so the output file is complete only after this method has
                // returned.
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (cs != null) cs.Close();
                if (fout != null) fout.Close();
                if (fin != null) fin.Close();
            }
        }
        /// <summary>
        /// 得到文件夹下的名字
        /// </summary>
        public void GetFolderName()
        {
            // For each .rar in the startup folder: moves it to ExamPage.rar, decrypts that file
            // back under the original name, deletes the encrypted copy, and extracts the result
            // with the archiver. The file list is taken once, so files written during the loop are
            // not visited.
            DirectoryInfo dirInfo = new DirectoryInfo(System.Windows.Forms.Application.StartupPath);
            if (dirInfo.Exists)
            {
                FileInfo[] finfo = dirInfo.GetFiles("*.rar");
                foreach (FileInfo fi in finfo)
                {
                    // The original name has to be saved first, because FileInfo.MoveTo points fi
                    // at the new path and fi.Name then reads ExamPage.rar. If ExamPage.rar already
                    // exists, MoveTo throws and the exception reaches the caller.
                    string fileName = fi.Name.ToString();
                    fi.MoveTo(System.Windows.Forms.Application.StartupPath + "\\ExamPage.rar");
                    // Decrypts with a literal key string, of which DecryptDES uses the first eight
                    // characters. On failure the encrypted ExamPage.rar is left in place and
                    // nothing is extracted.
                    if (DecryptDES(System.Windows.Forms.Application.StartupPath + "\\" + fi.Name.ToString(), System.Windows.Forms.Application.StartupPath + "\\" + fileName, "KEY_HERE"))
                    {
                        System.IO.File.Delete(System.Windows.Forms.Application.StartupPath + "\\ExamPage.rar");
                        System.Diagnostics.Process pss = new System.Diagnostics.Process();
                        pss.StartInfo.FileName = System.Windows.Forms.Application.StartupPath + "\\WinRAR.exe";
                        pss.StartInfo.CreateNoWindow = true;
                        // The archive name is passed as a relative path, so extraction depends on
                        // the working directory the archiver inherits from this process.
                        pss.StartInfo.Arguments = "x " + fileName + " ";
                        pss.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                        pss.Start();
                        pss.WaitForExit();
                        if (pss.ExitCode == 0)
                        {
                            pss.Dispose();
                            pss.Close();
                        }
                        else
                        {
                            pss.Dispose();
                            pss.Close();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// DES解密文件
        /// </summary>
        /// <param name="inFilePath">加密文件的绝对路径</param>
        /// <param name="outFilePath">解密文件的绝对路径</param>
        /// <param name="decryptKey">字节型解密秘钥</param>
        /// <returns>是否完成解密</returns>
        public static bool DecryptDES(string inFilePath, string outFilePath, string decryptKey)
        {
            // Reverses EncryptDES with the same key rule and the same IV from Keys. It returns
            // false when the key is too short or of the wrong size, when a file cannot be opened,
            // or when the data or key does not match.
            byte[] rgbIV = Keys;
            FileStream fin = null, fout = null;
            CryptoStream cs = null;
            try
            {
                byte[] rgbKey = Encoding.UTF8.GetBytes(decryptKey.Substring(0, 8));
                fin = new FileStream(inFilePath, FileMode.Open, FileAccess.Read);
                fout = new FileStream(outFilePath, FileMode.OpenOrCreate, FileAccess.Write);
                // Truncates any existing output, because OpenOrCreate would otherwise leave older
                // trailing bytes after the decrypted data.
                fout.SetLength(0);
                //读取文件(进行解密) 
                byte[] bin = new byte[100]; long rdlen = 0, totlen = fin.Length; int len;
                DES des = new DESCryptoServiceProvider();
                cs = new CryptoStream(fout, des.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
                while (rdlen < totlen)
                {
                    len = fin.Read(bin, 0, 100);
                    cs.Write(bin, 0, len);
                    rdlen += len;
                }
                // Closing inside the try flushes the final block here, so a padding error from a
                // wrong key or damaged file is caught and returns false. The finally block then
                // closes the streams again.
                cs.Close(); fout.Close(); fin.Close();
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (cs != null) cs.Close();
                if (fout != null) fout.Close();
                if (fin != null) fin.Close();
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Wraps an identifier in square brackets and doubles any closing bracket, so "a]b" becomes
        /// "[a]]b]". This keeps column names taken from the XML schema inside a single identifier.
        /// </summary>
        private static string SqlName(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Produces a quoted SQL text literal, doubling every single quote, so "O'Neil" becomes
        /// "'O''Neil'". An empty input gives the empty literal ''.
        /// </summary>
        private static string SqlString(string value)
        {
            return "'" + value.Replace("'", "''") + "'";
        }

        /// <summary>
        /// Returns the input text unchanged, but only after it parses as a decimal under invariant
        /// culture with sign, decimal point, exponent and surrounding whitespace allowed. "1e3"
        /// passes as written, while "1,5", an empty string, or a value too large for decimal, such
        /// as "1e40", throws FormatException.
        /// </summary>
        private static string SqlNumber(string value)
        {
            decimal number;
            if (!decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                throw new FormatException(value);
            return value;
        }

        /// <summary>
        /// Eight-byte IV shared by EncryptDES and DecryptDES. Both directions must use the same
        /// bytes, or decrypted files come out wrong or fail their padding check.
        /// </summary>
        private static byte[] Keys = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
    }
}
