/*
 * Shows the exam sittings from the caller's DataTable and lets the user adjust each one's start
 * (KSSJ) and end (JSSJ) time, writing straight into that table's rows. The constructor first lays
 * every row end to end, each lasting `minutes`, starting from the first row's KSSJ. Moving to a
 * grid row loads its times into the two pickers. Changing the start moves the end to start plus
 * `minutes`, and Update writes both back to the current row as text. Because rows are edited in
 * place, the caller sees every change whatever DialogResult ends up being.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Sun.WebExam
{
	/// <summary>
	/// 考次时间设置：修改生成考次前各考次(KSH,KCH,KC,KSSJ,JSSJ)的开始和结束时间
	/// </summary>
	public class DlgExamTime : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid dgTimes;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn4;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn5;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.DateTimePicker txtStart;
		private System.Windows.Forms.DateTimePicker txtEnd;
		private System.Windows.Forms.Button btnUpdate;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Every time written to KSSJ/JSSJ and shown in the pickers uses this format, so seconds
		/// are dropped and ToTime reads back whole minutes.
		/// </summary>
		private const string TimeFormat = "yyyy-MM-dd HH:mm";
		private DataTable dtTimes;
		private DataView dv;
		private int minutes;

		/// <param name="times">待生成的考次</param>
		/// <param name="minutes">考试时长(分钟)</param>
		public DlgExamTime(DataTable times, int minutes)
		{
			InitializeComponent();
			this.dtTimes = times;
			this.minutes = minutes;
			// 各考次时长为考试时长，第一个考次从考试开始时间开始，其后每个考次接在前一考次之后
			DateTime start = ToTime(dtTimes.Rows.Count > 0 ? dtTimes.Rows[0]["KSSJ"] : null);
			foreach (DataRow dr in dtTimes.Rows)
			{
				dr["KSSJ"] = start.ToString(TimeFormat);
				start = start.AddMinutes(minutes);
				dr["JSSJ"] = start.ToString(TimeFormat);
			}
			// The style only applies when its MappingName equals the bound table's name. Otherwise
			// the grid falls back to default columns and headers.
			dataGridTableStyle1.MappingName = dtTimes.TableName;
			dv = new DataView(dtTimes);
			// The view blocks adding or deleting rows in the grid, so the row set stays exactly
			// what the caller passed.
			dv.AllowNew = false;
			dv.AllowDelete = false;
			dgTimes.DataSource = dv;
			ShowCurrentTime();
		}

		private static DateTime ToTime(object value)
		{
			DateTime t;
			// A null, blank or unparseable value gives today's date at midnight instead of
			// throwing.
			if (value != null && DateTime.TryParse(value.ToString().Trim(), out t))
				return t;
			return DateTime.Today;
		}

		private void InitializeComponent()
		{
			this.dgTimes = new System.Windows.Forms.DataGrid();
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.txtStart = new System.Windows.Forms.DateTimePicker();
			this.txtEnd = new System.Windows.Forms.DateTimePicker();
			this.btnUpdate = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dgTimes)).BeginInit();
			this.SuspendLayout();
			// 
			// dgTimes
			// 
			this.dgTimes.CaptionVisible = false;
			this.dgTimes.Location = new System.Drawing.Point(8, 8);
			this.dgTimes.Name = "dgTimes";
			this.dgTimes.ReadOnly = true;
			this.dgTimes.Size = new System.Drawing.Size(520, 180);
			this.dgTimes.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] { this.dataGridTableStyle1 });
			this.dgTimes.CurrentCellChanged += new System.EventHandler(this.dgTimes_CurrentCellChanged);
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.DataGrid = this.dgTimes;
			this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
				this.dataGridTextBoxColumn1, this.dataGridTextBoxColumn2, this.dataGridTextBoxColumn3, this.dataGridTextBoxColumn4, this.dataGridTextBoxColumn5});
			this.dataGridTableStyle1.ReadOnly = true;
			this.dataGridTextBoxColumn1.HeaderText = "考试号";
			this.dataGridTextBoxColumn1.MappingName = "KSH";
			this.dataGridTextBoxColumn1.Width = 80;
			this.dataGridTextBoxColumn2.HeaderText = "考场号";
			this.dataGridTextBoxColumn2.MappingName = "KCH";
			this.dataGridTextBoxColumn2.Width = 60;
			this.dataGridTextBoxColumn3.HeaderText = "考次";
			this.dataGridTextBoxColumn3.MappingName = "KC";
			this.dataGridTextBoxColumn3.Width = 70;
			this.dataGridTextBoxColumn4.HeaderText = "开始时间";
			this.dataGridTextBoxColumn4.MappingName = "KSSJ";
			this.dataGridTextBoxColumn4.Width = 130;
			this.dataGridTextBoxColumn5.HeaderText = "结束时间";
			this.dataGridTextBoxColumn5.MappingName = "JSSJ";
			this.dataGridTextBoxColumn5.Width = 130;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 202);
			this.label1.Size = new System.Drawing.Size(64, 20);
			this.label1.Text = "开始时间：";
			// 
			// txtStart
			// 
			this.txtStart.CustomFormat = TimeFormat;
			this.txtStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.txtStart.Location = new System.Drawing.Point(72, 198);
			this.txtStart.Name = "txtStart";
			this.txtStart.Size = new System.Drawing.Size(140, 21);
			this.txtStart.ValueChanged += new System.EventHandler(this.txtStart_ValueChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(224, 202);
			this.label2.Size = new System.Drawing.Size(64, 20);
			this.label2.Text = "结束时间：";
			// 
			// txtEnd
			// 
			this.txtEnd.CustomFormat = TimeFormat;
			this.txtEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.txtEnd.Location = new System.Drawing.Point(288, 198);
			this.txtEnd.Name = "txtEnd";
			this.txtEnd.Size = new System.Drawing.Size(140, 21);
			// 
			// btnUpdate
			// 
			this.btnUpdate.Location = new System.Drawing.Point(448, 196);
			this.btnUpdate.Name = "btnUpdate";
			this.btnUpdate.Size = new System.Drawing.Size(80, 24);
			this.btnUpdate.Text = "修改";
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(352, 236);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(80, 24);
			this.btnOK.Text = "确定";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(448, 236);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 24);
			this.btnCancel.Text = "取消";
			// 
			// DlgExamTime
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(536, 270);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.dgTimes, this.label1, this.txtStart, this.label2, this.txtEnd, this.btnUpdate, this.btnOK, this.btnCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgExamTime";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "设置考次时间";
			((System.ComponentModel.ISupportInitialize)(this.dgTimes)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// 当前考次的时间显示到时间框
		/// </summary>
		private void ShowCurrentTime()
		{
			if (dv.Count == 0) return;
			// The row comes from the same BindingContext manager the grid uses on dv, so it
			// follows the grid's selection.
			DataRow dr = ((DataRowView)this.BindingContext[dv].Current).Row;
			// Setting the start picker can raise ValueChanged, which overwrites the end picker
			// with start plus minutes. The stored end is therefore assigned after it so that it
			// wins.
			txtStart.Value = ToTime(dr["KSSJ"]);
			txtEnd.Value = ToTime(dr["JSSJ"]);
		}

		private void dgTimes_CurrentCellChanged(object sender, System.EventArgs e)
		{
			ShowCurrentTime();
		}

		private void txtStart_ValueChanged(object sender, System.EventArgs e)
		{
			// 结束时间随开始时间加考试时长
			txtEnd.Value = txtStart.Value.AddMinutes(minutes);
		}

		private void btnUpdate_Click(object sender, System.EventArgs e)
		{
			if (dv.Count == 0) return;
			// Equal start and end times are rejected as well.
			if (txtStart.Value >= txtEnd.Value)
			{
				MessageBox.Show("结束时间应该晚于开始时间。");
				return;
			}
			DataRow dr = ((DataRowView)this.BindingContext[dv].Current).Row;
			dr["KSSJ"] = txtStart.Value.ToString(TimeFormat);
			dr["JSSJ"] = txtEnd.Value.ToString(TimeFormat);
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}
	}
}
