/*
 * Lets an operator review every exam sitting in a read-only grid, reset a sitting's start and end
 * times, delete sittings, and leave only once every sitting has its times. Choosing a row reads
 * that exam's date range and length into a label and the two time pickers, and moving the start
 * picker then recomputes the end from the exam length. The update button checks the chosen times
 * against the same exam record before writing them. Both update and delete rebind the grid from
 * ExamClass. The ds field is shared: loading, row selection, start changes and updates each
 * overwrite it, so it holds whichever table was read last.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Sun.WebExam.BusinessLogic;
using Sun.WebExam.BusinessEntity;

namespace Sun.WebExam
{
	/// <summary>
	/// FmExamTimeAndSeatNo 的摘要说明。
	/// </summary>
	public class FmExamTimeAndSeatNo : System.Windows.Forms.Form
	{
		/// <summary>
		/// The view bound to the grid. DataBind replaces it each time, and the handlers reach the
		/// current row through its binding manager.
		/// </summary>
		private System.Data.DataView dv;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.DataGrid dgKC;
		private System.Windows.Forms.Button btnUpdate;
		public System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
		private System.Windows.Forms.DateTimePicker txtStart;
		private System.Windows.Forms.DateTimePicker txtEnd;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn4;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn5;
        public System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Label lblExamTime;
        private Label lblKc;
        private Panel panel5;
        private PictureBox pictureBox1;

        [System.Runtime.InteropServices.DllImport("user32.dll")]//拖动窗体不可缺的动态链接库
        public static extern bool ReleaseCapture();//当窗体在拖动时把拖动信息暂时释放，调用dll中的指定函数并返回对应值
        [System.Runtime.InteropServices.DllImport("User32.dll")]//拖动窗体不可缺的动态链接库
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParm, int lParam); //传送对窗口将要执行的特定动作

        /// <summary>
        /// exam reads the sitting and exam records and deletes sittings, while ldb runs the SQL
        /// this form builds itself.
        /// </summary>
        ExamClass exam = new ExamClass();
        Sun.WebExam.Classes.LocalDb ldb = new Sun.WebExam.Classes.LocalDb();
		/// <summary>
		/// Holds either the sitting list table kcsj or an exam record table KSXX, depending on
		/// which handler ran last.
		/// </summary>
		private System.Data.DataSet ds = new System.Data.DataSet();

		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FmExamTimeAndSeatNo()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FmExamTimeAndSeatNo));
            this.dgKC = new System.Windows.Forms.DataGrid();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.lblKc = new System.Windows.Forms.Label();
            this.btnExit = new System.Windows.Forms.Button();
            this.txtStart = new System.Windows.Forms.DateTimePicker();
            this.txtEnd = new System.Windows.Forms.DateTimePicker();
            this.btnDelete = new System.Windows.Forms.Button();
            this.lblExamTime = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.dgKC)).BeginInit();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgKC
            // 
            this.dgKC.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dgKC.CaptionVisible = false;
            this.dgKC.DataMember = "";
            this.dgKC.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgKC.Location = new System.Drawing.Point(8, 32);
            this.dgKC.Name = "dgKC";
            this.dgKC.Size = new System.Drawing.Size(472, 208);
            this.dgKC.TabIndex = 0;
            this.dgKC.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle1});
            this.dgKC.Click += new System.EventHandler(this.dgKC_CurrentCellChanged);
            this.dgKC.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dgKC_MouseUp);
            this.dgKC.CurrentCellChanged += new System.EventHandler(this.dgKC_CurrentCellChanged);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.DataGrid = this.dgKC;
            this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridTextBoxColumn4,
            this.dataGridTextBoxColumn5,
            this.dataGridTextBoxColumn1,
            this.dataGridTextBoxColumn2,
            this.dataGridTextBoxColumn3});
            this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle1.MappingName = "kcsj";
            // 
            // dataGridTextBoxColumn4
            // 
            this.dataGridTextBoxColumn4.Format = "";
            this.dataGridTextBoxColumn4.FormatInfo = null;
            this.dataGridTextBoxColumn4.HeaderText = "考试号";
            this.dataGridTextBoxColumn4.MappingName = "ksh";
            this.dataGridTextBoxColumn4.NullText = "";
            this.dataGridTextBoxColumn4.Width = 60;
            // 
            // dataGridTextBoxColumn5
            // 
            this.dataGridTextBoxColumn5.Format = "";
            this.dataGridTextBoxColumn5.FormatInfo = null;
            this.dataGridTextBoxColumn5.HeaderText = "考场号";
            this.dataGridTextBoxColumn5.MappingName = "kch";
            this.dataGridTextBoxColumn5.NullText = "";
            this.dataGridTextBoxColumn5.Width = 60;
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.dataGridTextBoxColumn1.Format = "";
            this.dataGridTextBoxColumn1.FormatInfo = null;
            this.dataGridTextBoxColumn1.HeaderText = "考次";
            this.dataGridTextBoxColumn1.MappingName = "kc";
            this.dataGridTextBoxColumn1.NullText = "";
            this.dataGridTextBoxColumn1.Width = 50;
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.dataGridTextBoxColumn2.Format = "";
            this.dataGridTextBoxColumn2.FormatInfo = null;
            this.dataGridTextBoxColumn2.HeaderText = "开始时间";
            this.dataGridTextBoxColumn2.MappingName = "kssj";
            this.dataGridTextBoxColumn2.NullText = "";
            this.dataGridTextBoxColumn2.Width = 120;
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.dataGridTextBoxColumn3.Format = "";
            this.dataGridTextBoxColumn3.FormatInfo = null;
            this.dataGridTextBoxColumn3.HeaderText = "结束时间";
            this.dataGridTextBoxColumn3.MappingName = "jssj";
            this.dataGridTextBoxColumn3.NullText = "";
            this.dataGridTextBoxColumn3.Width = 120;
            // 
            // btnUpdate
            // 
            this.btnUpdate.Enabled = false;
            this.btnUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnUpdate.Image = ((System.Drawing.Image)(resources.GetObject("btnUpdate.Image")));
            this.btnUpdate.Location = new System.Drawing.Point(240, 280);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(40, 23);
            this.btnUpdate.TabIndex = 5;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(144, 280);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(16, 23);
            this.label2.TabIndex = 4;
            this.label2.Text = "到";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblKc
            // 
            this.lblKc.Location = new System.Drawing.Point(8, 280);
            this.lblKc.Name = "lblKc";
            this.lblKc.Size = new System.Drawing.Size(72, 23);
            this.lblKc.TabIndex = 0;
            this.lblKc.Text = "考次时间：";
            this.lblKc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnExit
            // 
            this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnExit.Image = ((System.Drawing.Image)(resources.GetObject("btnExit.Image")));
            this.btnExit.Location = new System.Drawing.Point(408, 280);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(64, 23);
            this.btnExit.TabIndex = 5;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // txtStart
            // 
            this.txtStart.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.txtStart.Location = new System.Drawing.Point(64, 280);
            this.txtStart.Name = "txtStart";
            this.txtStart.Size = new System.Drawing.Size(72, 21);
            this.txtStart.TabIndex = 6;
            this.txtStart.ValueChanged += new System.EventHandler(this.txtStart_ValueChanged);
            // 
            // txtEnd
            // 
            this.txtEnd.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.txtEnd.Location = new System.Drawing.Point(168, 280);
            this.txtEnd.Name = "txtEnd";
            this.txtEnd.Size = new System.Drawing.Size(72, 21);
            this.txtEnd.TabIndex = 7;
            // 
            // btnDelete
            // 
            this.btnDelete.Enabled = false;
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.Image")));
            this.btnDelete.Location = new System.Drawing.Point(336, 280);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(64, 23);
            this.btnDelete.TabIndex = 8;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // lblExamTime
            // 
            this.lblExamTime.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblExamTime.Location = new System.Drawing.Point(8, 248);
            this.lblExamTime.Name = "lblExamTime";
            this.lblExamTime.Size = new System.Drawing.Size(472, 23);
            this.lblExamTime.TabIndex = 9;
            this.lblExamTime.Text = "您可以选择考次重新设置起止时间或删除它.";
            this.lblExamTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel5
            // 
            this.panel5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel5.BackgroundImage")));
            this.panel5.Controls.Add(this.pictureBox1);
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(488, 24);
            this.panel5.TabIndex = 46;
            this.panel5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel5_MouseDown);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
            this.pictureBox1.Location = new System.Drawing.Point(464, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(17, 17);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // FmExamTimeAndSeatNo
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(488, 306);
            this.ControlBox = false;
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.lblExamTime);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.txtEnd);
            this.Controls.Add(this.txtStart);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.dgKC);
            this.Controls.Add(this.lblKc);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnUpdate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FmExamTimeAndSeatNo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.FmExamTimeAndSeatNo_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgKC)).EndInit();
            this.panel5.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		private void LoadData()
		{
			// The grid's table style maps the name kcsj, so the table of that name in this data
			// set is the one whose ksh, kch, kc, kssj and jssj columns are shown.
			ds = exam.ReadExamTimesInfo();		
		}

		/// <summary>
		/// Reloads from the database on every call, so rows written by update or delete show at
		/// once.
		/// </summary>
		private void DataBind()
		{
			LoadData();

			// The view is read-only; times are changed only through the pickers and the update
			// button.
			dv = new DataView(ds.Tables["kcsj"],"","",System.Data.DataViewRowState.CurrentRows);
			dv.AllowNew = false;
			dv.AllowDelete = false;
			dv.AllowEdit = false;
			dgKC.DataSource = dv;

			// The pickers and buttons are usable only while at least one sitting is listed.
			if (dv.Count > 0)
				btnDelete.Enabled = txtStart.Enabled = txtEnd.Enabled = btnUpdate.Enabled = true;
			else
				btnDelete.Enabled = txtStart.Enabled = txtEnd.Enabled = btnUpdate.Enabled = false;
		}

		private void FmExamTimeAndSeatNo_Load(object sender, System.EventArgs e)
		{
			DataBind();
			btnExit.Focus();
		}		

		/// <summary>
		/// Saves the pickers' times to the current sitting after three checks: the times must fall
		/// within the exam's date range, the end must come after the start, and the span must cover
		/// the exam length, though a short span only asks for confirmation.
		/// </summary>
		private void btnUpdate_Click(object sender, System.EventArgs e)
		{
			int currentRow = dgKC.CurrentRowIndex;
			// A value of -1 means no row is current, so there is nothing to save.
			if (currentRow == -1) return;

			// This local hides the dv field, which is still used through this.dv.
			DataRowView dv = (DataRowView)this.BindingContext[this.dv].Current;		
			DataRow dr = dv.Row;

			// This replaces the shared data set with the exam record that the checks below read.
			ds = exam.ReadExamBaseInfo(dr["ksh"].ToString().Trim());

			// The picker values carry a date part as well as the time, so they are compared whole
			// against the exam's start and end dates.
			if (Convert.ToDateTime(ds.Tables["KSXX"].Rows[0]["ksrq"].ToString().Trim()) > txtStart.Value
				|| Convert.ToDateTime(ds.Tables["KSXX"].Rows[0]["ksrq"].ToString().Trim()) > txtEnd.Value
				|| Convert.ToDateTime(ds.Tables["KSXX"].Rows[0]["jsrq"].ToString().Trim()) < txtStart.Value
				|| Convert.ToDateTime(ds.Tables["KSXX"].Rows[0]["jsrq"].ToString().Trim()) < txtEnd.Value )
			{
				MessageBox.Show("设置的时间段不在该考试的时间范围之内，请重新设置");
				return;
			}

            // Equal times are rejected too, so a saved sitting always spans some time.
            if (txtStart.Value >= txtEnd.Value)
            {
                MessageBox.Show("结束时间应该晚于开始时间。");
                return;
            }

            // Minutes are taken from hour and minute only, so 09:00 to 11:00 gives 120. An exam
            // length of 150 would then ask for confirmation, and Cancel leaves the sitting
            // unsaved.
            if (Convert.ToInt32(Convert.ToInt32(ds.Tables["KSXX"].Rows[0]["kssj"].ToString().Trim())) > txtEnd.Value.Hour * 60 + txtEnd.Value.Minute - (txtStart.Value.Hour * 60 + txtStart.Value.Minute))
            {
                if (MessageBox.Show("设置的考次时间小于整场考试时间？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                    return;
            }            

            // Only the exam number has its quotes doubled; the times, room number and sitting
            // number are put into the statement as they are.
            string strSql = "update ks_kcsj set kssj='" + txtStart.Value.ToString().Trim() + "',jssj='" + txtEnd.Value.ToString().Trim()
				+ "' where ksh='" + dr["ksh"].ToString().Trim().Replace("'", "''") + "'"+ "and kch=" + dr["kch"].ToString().Trim() +  " and kc=" + dr["kc"].ToString().Trim();

			// The sitting is matched by exam number, room number and sitting number together.
			ldb.ExecCommand(strSql);
			DataBind();

			// DataBind replaces the view and resets the grid position, so the row the user was
			// editing is selected again.
			dgKC.CurrentRowIndex = currentRow;
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			string strSql = "select count(*) from ks_kcsj where kssj is null or jssj is null";
			// The form closes only when no sitting in the whole table lacks a start or end time.
			if ((int)ldb.ExecScalar(strSql)==0)
				this.Close();
			else
				MessageBox.Show("您未设置好所有的考次时间");
		}

		private void dgKC_CurrentCellChanged(object sender, System.EventArgs e)
		{
			// The grid reports -1 when no row is current.
			if (dgKC.CurrentRowIndex == -1) return;

			DataRowView dv = (DataRowView)this.BindingContext[this.dv].Current;		
			DataRow dr = dv.Row;

			// Reads the exam record for the selected row's exam into ds under the table name KSXX;
			// the label and the start fallback below both read it.
			string strSql = "select ksrq,jsrq,kssj from ks_ksxx where ksh='" + dr["ksh"].ToString().Trim().Replace("'", "''") + "'";
			ldb.Exec4DS(strSql,"KSXX",out ds);
			// The exam label changes only when exactly one exam record matches.
			if (ds.Tables["KSXX"].Rows.Count == 1)
			{
                lblExamTime.Text = "考试时间从:" + ds.Tables["KSXX"].Rows[0]["ksrq"].ToString().Trim() + "到" + ds.Tables["KSXX"].Rows[0]["jsrq"].ToString().Trim() + "  考试时间"
                   + ds.Tables["KSXX"].Rows[0]["kssj"].ToString().Trim() + "分钟";
			}

			// For example, sitting 2 shows 考次2: beside the pickers.
			lblKc.Text = "考次" + dr["kc"].ToString() + ":";
			// Setting the start time raises txtStart_ValueChanged, which recomputes the end time,
			// so the stored end time must be applied after it. A sitting with no time yet starts
			// at the exam's start, as the pickers show the time only and keep the date they hold.
			if (dr["kssj"].ToString().Trim() != string.Empty)
				txtStart.Value = Convert.ToDateTime(dr["kssj"].ToString().Trim());
			else if (ds.Tables["KSXX"].Rows.Count == 1)
				txtStart.Value = Convert.ToDateTime(ds.Tables["KSXX"].Rows[0]["ksrq"].ToString().Trim());
			// With no stored end time, the end picker keeps its current value. That is the start
			// plus the exam length whenever setting the start above changed the picker.
			if (dr["jssj"].ToString().Trim() != string.Empty)
				txtEnd.Value = Convert.ToDateTime(dr["jssj"].ToString().Trim());

			btnUpdate.Enabled = true;
			btnDelete.Enabled = true;
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if(MessageBox.Show("确定要删除选中的考次信息吗?","",MessageBoxButtons.OKCancel,MessageBoxIcon.Question)==DialogResult.OK)
			{
				// Every selected row is deleted. A failure on one row is ignored so the rest still
				// go, and the grid is rebound once at the end.
				for (int i = 0; i < dv.Count; i++){
					// Rows are selected by clicks in dgKC_MouseUp. Moving the binding position to
					// i makes Current return that row.
					if (dgKC.IsSelected(i)){
						this.BindingContext[this.dv].Position=i;
						DataRowView dv = (DataRowView)this.BindingContext[this.dv].Current;		
						DataRow dr = dv.Row;

						try
						{
							// The key values are passed as trimmed text taken from the row as
							// bound.
							exam.DeleteExamTime(dr["ksh"].ToString().Trim(),dr["kch"].ToString().Trim(),dr["kc"].ToString().Trim());
						}
						catch {}
					}
				}

				DataBind();
			}
		}

		private void txtStart_ValueChanged(object sender, System.EventArgs e)
		{
			// Runs on every start change, including the ones dgKC_CurrentCellChanged makes from
			// code. It reads the exam record again for the current row.
			DataRowView dv = (DataRowView)this.BindingContext[this.dv].Current;		
			DataRow dr = dv.Row;

			string strSql = "select ksrq,jsrq,kssj from ks_ksxx where ksh='" + dr["ksh"].ToString().Trim().Replace("'", "''") + "'";
			ldb.Exec4DS(strSql,"KSXX",out ds);
			// With no exam record, the end time is left as it is.
			if (ds.Tables["KSXX"].Rows.Count == 0 ) return;

			// The exam record's kssj is its length in minutes, the same field the update check
			// compares against.
			TimeSpan t = TimeSpan.FromMinutes(Convert.ToDouble(ds.Tables["KSXX"].Rows[0]["kssj"].ToString().Trim()));
			// The end time follows the start time plus the exam length in minutes. For example,
			// 09:00 with a length of 90 gives 10:30.
			txtEnd.Value = txtStart.Value + t;
		}
        
		#region MouseMove
		private void dgKC_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Point pt = new Point(e.X,e.Y);
			DataGrid.HitTestInfo hitTest = this.dgKC.HitTest(pt);
			// Only a click on a cell moves the current cell and selects its row. Clicks on headers
			// or empty space still reach the refresh below.
			if(hitTest.Type == DataGrid.HitTestType.Cell )
			{
				dgKC.CurrentCell = new DataGridCell(hitTest.Row,hitTest.Column);
				dgKC.Select(hitTest.Row);
			}
			// Clicking a cell that is already current raises no CurrentCellChanged, so the labels
			// and pickers are refreshed here every time.
			dgKC_CurrentCellChanged(sender ,e);
		}
		#endregion

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            // Closes without the unset-time check that btnExit_Click makes.
            this.Close();
        }

        private void formMove_changeSize(int sysCom, Cursor currType)
        {
            this.Cursor = currType; //获得光标的类型 
            ReleaseCapture(); //当窗体在拖动时把拖动信息暂时释放，调用dll中的指定函数并返回对应值
            // WM_SYSCOMMAND with the given command lets the system drag the window after the mouse
            // capture is released.
            SendMessage(this.Handle, 0x0112, sysCom, 0); //传送对窗口将要执行的特定动作
            // SendMessage returns only once the system has finished moving the window, so the move
            // cursor stays up for the whole drag.
            this.Cursor = Cursors.Default; //获得光标的类型 
        }

        private void panel5_MouseDown(object sender, MouseEventArgs e)
        {
            // The borderless title panel moves the form as a caption bar would.
            formMove_changeSize(0xF012, Cursors.SizeAll);
        }

	}
}
