/*
 * Enables or disables form buttons from the permission flags stored for the exam site in xx_kdxx.
 * Each Is method reloads the flags through LoadData and reads one column of the first row: "1"
 * enables its buttons, "0" disables them, and any other value leaves them unchanged. When no row
 * exists, the user is told to download the site information first. The methods that handle several
 * buttons also disable them in that case, while the single-button methods leave their button as it
 * was.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

namespace Sun.WebExam
{
    public class LoadClass
    {
        /// <summary>
        /// Holds the flags in its table kdqx and is replaced on every LoadData call.
        /// </summary>
        DataSet ds = new DataSet();
        LocalDb ldb = new LocalDb();
        public LoadClass()
        {
        }

        /// <summary>
        /// Must run before any flag is read. Exec4DS assigns ds through its out parameter, so
        /// afterwards ds is whatever that call produced.
        /// </summary>
        public void LoadData()
        {
            ds.Clear();
            string strSelect="select xzsq,scsj,lrks,scks,xzks,zkzh,csh from xx_kdxx";
            ldb.Exec4DS(strSelect,"kdqx",out ds);
        }

        public void IsDownExamPage(Button btn)
        {
            LoadData();
            if (ds.Tables["kdqx"].Rows.Count == 0)
            {
                MessageBox.Show("请先下载考点信息");
            }
            else
            {
                // Column xzsq controls this button. The other methods read scsj (IsUpExamPage),
                // lrks (IsWriteStudentInfor), scks (IsUpStudentInfor), xzks (IsDownStudentInfor)
                // and zkzh (IsCreateExamNo).
                if (ds.Tables["kdqx"].Rows[0]["xzsq"].ToString().Trim() == "0")
                {
                    btn.Enabled = false;
                }
                else if (ds.Tables["kdqx"].Rows[0]["xzsq"].ToString().Trim() == "1")
                {
                    btn.Enabled = true;
                }
            }
        }

        public void IsUpExamPage(Button btn)
        {
            LoadData();
            if (ds.Tables["kdqx"].Rows.Count == 0)
            {
                MessageBox.Show("请先下载考点信息");
            }
            else
            {
                if (ds.Tables["kdqx"].Rows[0]["scsj"].ToString().Trim() == "0")
                {
                    btn.Enabled = false;
                }
                else if (ds.Tables["kdqx"].Rows[0]["scsj"].ToString().Trim() == "1")
                {
                    btn.Enabled = true;
                }
            }
        }

        /// <summary>
        /// The single lrks flag switches all five student-record buttons together.
        /// </summary>
        public void IsWriteStudentInfor(Button btnSave,Button btnDel,Button btnPhoto,Button btnInput,Button btnOutput)
        {
            LoadData();
            if (ds.Tables["kdqx"].Rows.Count == 0)
            {
                MessageBox.Show("请先下载考点信息");
                // Unlike the single-button methods, this one also locks its buttons when no site
                // row exists.
                btnSave.Enabled = false;
                btnDel.Enabled = false;
                btnPhoto.Enabled = false;
                btnInput.Enabled = false;
                btnOutput.Enabled = false;
            }
            else
            {
                if (ds.Tables["kdqx"].Rows[0]["lrks"].ToString().Trim() == "0")
                {
                    btnSave.Enabled = false;
                    btnDel.Enabled = false;
                    btnPhoto.Enabled = false;
                    btnInput.Enabled = false;
                    btnOutput.Enabled = false;
                }
                else if (ds.Tables["kdqx"].Rows[0]["lrks"].ToString().Trim() == "1")
                {
                    btnSave.Enabled = true;
                    btnDel.Enabled = true;
                    btnPhoto.Enabled = true;
                    btnInput.Enabled = true;
                    btnOutput.Enabled = true;
                }
            }
        }

        public void IsUpStudentInfor(Button btn)
        {
            LoadData();
            if (ds.Tables["kdqx"].Rows.Count == 0)
            {
                MessageBox.Show("请先下载考点信息");
            }
            else
            {
                if (ds.Tables["kdqx"].Rows[0]["scks"].ToString().Trim() == "0")
                {
                    btn.Enabled = false;
                }
                else if (ds.Tables["kdqx"].Rows[0]["scks"].ToString().Trim() == "1")
                {
                    btn.Enabled = true;
                }
            }
        }

        public void IsDownStudentInfor(Button btn)
        {
            LoadData();
            if (ds.Tables["kdqx"].Rows.Count == 0)
            {
                MessageBox.Show("请先下载考点信息");
            }
            else
            {
                if (ds.Tables["kdqx"].Rows[0]["xzks"].ToString().Trim() == "0")
                {
                    btn.Enabled = false;
                }
                else if (ds.Tables["kdqx"].Rows[0]["xzks"].ToString().Trim() == "1")
                {
                    btn.Enabled = true;
                }
            }
        }

        /// <summary>
        /// The zkzh flag switches all three exam-number buttons together, and an empty table
        /// disables them.
        /// </summary>
        public void IsCreateExamNo(Button btnCreate, Button btnCancle, Button btnDelete)
        {
            LoadData();
            if (ds.Tables["kdqx"].Rows.Count == 0)
            {
                MessageBox.Show("请先下载考点信息");
                btnCreate.Enabled = false;
                btnCancle.Enabled = false;
                btnDelete.Enabled = false;
            }
            else
            {
                if (ds.Tables["kdqx"].Rows[0]["zkzh"].ToString().Trim() == "0")
                {
                    btnCreate.Enabled = false;
                    btnCancle.Enabled = false;
                    btnDelete.Enabled = false;
                }
                else if (ds.Tables["kdqx"].Rows[0]["zkzh"].ToString().Trim() == "1")
                {
                    btnCreate.Enabled = true;
                    btnCancle.Enabled = true;
                    btnDelete.Enabled = true;
                }
            }
        }
        /// <summary>
        /// Has an empty body, so calling it changes nothing.
        /// </summary>
        public void IsInitialize()
        { }
    }
}
