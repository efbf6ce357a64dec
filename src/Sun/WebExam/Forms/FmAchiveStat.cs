/*
 * Shows score statistics for one exam code, or for the "所有考试" entry, as a read-only candidate
 * grid, a side panel of band counts with the pass rate and average, and a five-band chart that can
 * be printed. Loading fills the exam combo from qac.StatTestCode, and each combo selection drives
 * the work: it stores the code in strKSH, fetches the candidate table with qac.Achievement, fills
 * the labels through ScoreStat, counts the bands into i_count, and redraws the chart through
 * CakyPicture. It then appends average and total rows through AddDataRow and binds the grid. The
 * grade radio buttons re-query only the grid through qac.RateAchviement, using the same strKSH.
 * Printing copies the chart's screen pixels into a bitmap, which the PrintPage handler then draws.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Runtime.InteropServices;
using System.Data;

namespace Sun.WebExam.Forms
{
	/// <summary>
	/// FmAchiveStat 的摘要说明。
	/// </summary>
	public class FmAchiveStat : System.Windows.Forms.Form
	{
		/// <summary>
		/// Every data query and the score total go through this one instance.
		/// </summary>
		Sun.WebExam.Classes.QueryAnalsClass qac = new Sun.WebExam.Classes.QueryAnalsClass();	
		/// <summary>
		/// The chart data is rebuilt on each CakyPicture call as a 6 by 2 grid of label and count.
		/// </summary>
		private object[,] Sales;
		/// <summary>
		/// Holds the chart bitmap from btnPrint_Click until printDocument1_PrintPage draws it.
		/// </summary>
		private Image currentImage;
		private System.Drawing.Printing.PrintDocument printDocument1;
		private System.Drawing.Printing.PrintDocument printDocument2;
		private System.Windows.Forms.Panel panMain;

		private System.Windows.Forms.RadioButton rbtnChartMode;
		private System.Windows.Forms.RadioButton rbtnDataMode;
		private System.Windows.Forms.ComboBox cmbTestCode;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button btnReturn;
		//公用数据集
		private DataSet dsAchvi = new DataSet();
		/// <summary>
		/// Holds the table currently being worked on; each grade button and each combo change
		/// replaces it with a fresh query result.
		/// </summary>
		private DataSet dsAchviPart = null;
		private System.Windows.Forms.Panel panTop;
		private System.Windows.Forms.Panel panRight;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label lblPassN;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lblAverageScore;
		private System.Windows.Forms.Label lblPassPercent;
		private System.Windows.Forms.Label lbl79;
		private System.Windows.Forms.Label lbl69;
		private System.Windows.Forms.Label lblNoPassNO;
		private System.Windows.Forms.Label lbl89;
		private System.Windows.Forms.Label lbl90;
		private System.Windows.Forms.Label lblStudentNo;
		private System.Windows.Forms.Label lblA;
		private System.Windows.Forms.Label lblPercent;
		private System.Windows.Forms.Label lbl9;
		private System.Windows.Forms.Label lbl8;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lblNoPass;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel pnlDataMode;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton btnNopass;
		private System.Windows.Forms.RadioButton rbtC;
		private System.Windows.Forms.RadioButton rbtGood;
		private System.Windows.Forms.RadioButton rbtVeryG;
		private System.Windows.Forms.RadioButton rbtPass;
		private System.Windows.Forms.RadioButton rbtAll;
		private System.Windows.Forms.DataGrid dgAchieStat;
		private System.Windows.Forms.Panel pnlChartMode;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.GroupBox groupBox4;
		private AxMSChart20Lib.AxMSChart axMSChart1;
		private System.Windows.Forms.Button btnPrint;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn4;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn5;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn6;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn7;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn8;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn9;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn10;
		/// <summary>
		/// This exam code list is the combo's DataSource, so the combo's items follow it.
		/// </summary>
		private System.Collections.ArrayList al = new System.Collections.ArrayList();
		/// <summary>
		/// Holds the selected exam code used by every query and by the chart title; it is "" before
		/// the first selection and null when the list is empty.
		/// </summary>
		string strKSH = "";
		/// <summary>
		/// These five filter expressions are indexed in step with i_count and with chart rows 1 to
		/// 5.
		/// </summary>
		string[] strSelectCodtion = new string[]  {"百分制总分数<60","百分制总分数>=60 and 百分制总分数<70","百分制总分数>=70 and 百分制总分数<80","百分制总分数>=80 and 百分制总分数<90","百分制总分数>=90"};
		/// <summary>
		/// Starts as five zeros, so a chart drawn before any exam is counted shows empty bars.
		/// </summary>
		int[] i_count =new int[5];
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.PictureBox picHelp;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Panel panel6;
		/// <summary>
		/// Owns toolTip1, which is created with it, so Dispose(true) releases the tooltip as well.
		/// </summary>
		private System.ComponentModel.IContainer components;
		public FmAchiveStat()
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
			// Child components are released only on an explicit dispose, not from a finalizer
			// path.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Shows the main window again whenever this form is disposed, whichever way it was
			// closed.
			FmMain.TheMain.Visible = true;
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FmAchiveStat));
			this.printDocument1 = new System.Drawing.Printing.PrintDocument();
			this.printDocument2 = new System.Drawing.Printing.PrintDocument();
			this.panMain = new System.Windows.Forms.Panel();
			this.pnlDataMode = new System.Windows.Forms.Panel();
			this.dgAchieStat = new System.Windows.Forms.DataGrid();
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn6 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn7 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn8 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn9 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn10 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnNopass = new System.Windows.Forms.RadioButton();
			this.rbtC = new System.Windows.Forms.RadioButton();
			this.rbtGood = new System.Windows.Forms.RadioButton();
			this.rbtVeryG = new System.Windows.Forms.RadioButton();
			this.rbtPass = new System.Windows.Forms.RadioButton();
			this.rbtAll = new System.Windows.Forms.RadioButton();
			this.pnlChartMode = new System.Windows.Forms.Panel();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.axMSChart1 = new AxMSChart20Lib.AxMSChart();
			this.panel2 = new System.Windows.Forms.Panel();
			this.btnPrint = new System.Windows.Forms.Button();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panRight = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.lblPassN = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.lblAverageScore = new System.Windows.Forms.Label();
			this.lblPassPercent = new System.Windows.Forms.Label();
			this.lbl79 = new System.Windows.Forms.Label();
			this.lbl69 = new System.Windows.Forms.Label();
			this.lblNoPassNO = new System.Windows.Forms.Label();
			this.lbl89 = new System.Windows.Forms.Label();
			this.lbl90 = new System.Windows.Forms.Label();
			this.lblStudentNo = new System.Windows.Forms.Label();
			this.lblA = new System.Windows.Forms.Label();
			this.lblPercent = new System.Windows.Forms.Label();
			this.lbl9 = new System.Windows.Forms.Label();
			this.lbl8 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.lblNoPass = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.panTop = new System.Windows.Forms.Panel();
			this.rbtnChartMode = new System.Windows.Forms.RadioButton();
			this.rbtnDataMode = new System.Windows.Forms.RadioButton();
			this.cmbTestCode = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.btnReturn = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.label9 = new System.Windows.Forms.Label();
			this.picHelp = new System.Windows.Forms.PictureBox();
			this.panel6 = new System.Windows.Forms.Panel();
			this.panMain.SuspendLayout();
			this.pnlDataMode.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgAchieStat)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.pnlChartMode.SuspendLayout();
			this.groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.axMSChart1)).BeginInit();
			this.panel2.SuspendLayout();
			this.panRight.SuspendLayout();
			this.panel1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.panTop.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel6.SuspendLayout();
			this.SuspendLayout();
			// 
			// printDocument1
			// 
			this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
			// 
			// panMain
			// 
			this.panMain.Controls.Add(this.pnlDataMode);
			this.panMain.Controls.Add(this.pnlChartMode);
			this.panMain.Controls.Add(this.splitter1);
			this.panMain.Controls.Add(this.panRight);
			this.panMain.Controls.Add(this.panTop);
			this.panMain.Location = new System.Drawing.Point(0, 64);
			this.panMain.Name = "panMain";
			this.panMain.Size = new System.Drawing.Size(792, 536);
			this.panMain.TabIndex = 0;
			// 
			// pnlDataMode
			// 
			this.pnlDataMode.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.pnlDataMode.Controls.Add(this.dgAchieStat);
			this.pnlDataMode.Controls.Add(this.groupBox1);
			this.pnlDataMode.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlDataMode.Location = new System.Drawing.Point(0, 48);
			this.pnlDataMode.Name = "pnlDataMode";
			this.pnlDataMode.Size = new System.Drawing.Size(658, 488);
			this.pnlDataMode.TabIndex = 10;
			// 
			// dgAchieStat
			// 
			this.dgAchieStat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.dgAchieStat.CaptionBackColor = System.Drawing.SystemColors.Control;
			this.dgAchieStat.CaptionVisible = false;
			this.dgAchieStat.DataMember = "";
			this.dgAchieStat.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgAchieStat.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgAchieStat.Location = new System.Drawing.Point(0, 40);
			this.dgAchieStat.Name = "dgAchieStat";
			this.dgAchieStat.ReadOnly = true;
			this.dgAchieStat.Size = new System.Drawing.Size(658, 448);
			this.dgAchieStat.TabIndex = 6;
			this.dgAchieStat.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																									 this.dataGridTableStyle1});
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.DataGrid = this.dgAchieStat;
			this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																												  this.dataGridTextBoxColumn1,
																												  this.dataGridTextBoxColumn2,
																												  this.dataGridTextBoxColumn3,
																												  this.dataGridTextBoxColumn4,
																												  this.dataGridTextBoxColumn5,
																												  this.dataGridTextBoxColumn6,
																												  this.dataGridTextBoxColumn7,
																												  this.dataGridTextBoxColumn8,
																												  this.dataGridTextBoxColumn9,
																												  this.dataGridTextBoxColumn10});
			this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle1.MappingName = "vx";
			// 
			// dataGridTextBoxColumn1
			// 
			this.dataGridTextBoxColumn1.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.dataGridTextBoxColumn1.Format = "";
			this.dataGridTextBoxColumn1.FormatInfo = null;
			this.dataGridTextBoxColumn1.HeaderText = "考试号";
			this.dataGridTextBoxColumn1.MappingName = "考试号";
			this.dataGridTextBoxColumn1.NullText = "";
			this.dataGridTextBoxColumn1.ReadOnly = true;
			this.dataGridTextBoxColumn1.Width = 75;
			// 
			// dataGridTextBoxColumn2
			// 
			this.dataGridTextBoxColumn2.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.dataGridTextBoxColumn2.Format = "";
			this.dataGridTextBoxColumn2.FormatInfo = null;
			this.dataGridTextBoxColumn2.HeaderText = "准考证号";
			this.dataGridTextBoxColumn2.MappingName = "准考证号";
			this.dataGridTextBoxColumn2.NullText = "";
			this.dataGridTextBoxColumn2.ReadOnly = true;
			this.dataGridTextBoxColumn2.Width = 75;
			// 
			// dataGridTextBoxColumn3
			// 
			this.dataGridTextBoxColumn3.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.dataGridTextBoxColumn3.Format = "";
			this.dataGridTextBoxColumn3.FormatInfo = null;
			this.dataGridTextBoxColumn3.HeaderText = "学籍号";
			this.dataGridTextBoxColumn3.MappingName = "学籍号";
			this.dataGridTextBoxColumn3.NullText = "";
			this.dataGridTextBoxColumn3.ReadOnly = true;
			this.dataGridTextBoxColumn3.Width = 1;
			// 
			// dataGridTextBoxColumn4
			// 
			this.dataGridTextBoxColumn4.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.dataGridTextBoxColumn4.Format = "";
			this.dataGridTextBoxColumn4.FormatInfo = null;
			this.dataGridTextBoxColumn4.HeaderText = "姓名";
			this.dataGridTextBoxColumn4.MappingName = "姓名";
			this.dataGridTextBoxColumn4.NullText = "";
			this.dataGridTextBoxColumn4.ReadOnly = true;
			this.dataGridTextBoxColumn4.Width = 75;
			// 
			// dataGridTextBoxColumn5
			// 
			this.dataGridTextBoxColumn5.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.dataGridTextBoxColumn5.Format = "";
			this.dataGridTextBoxColumn5.FormatInfo = null;
			this.dataGridTextBoxColumn5.HeaderText = "单选题";
			this.dataGridTextBoxColumn5.MappingName = "单选题";
			this.dataGridTextBoxColumn5.NullText = "0";
			this.dataGridTextBoxColumn5.ReadOnly = true;
			this.dataGridTextBoxColumn5.Width = 56;
			// 
			// dataGridTextBoxColumn6
			// 
			this.dataGridTextBoxColumn6.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.dataGridTextBoxColumn6.Format = "";
			this.dataGridTextBoxColumn6.FormatInfo = null;
			this.dataGridTextBoxColumn6.HeaderText = "多选题";
			this.dataGridTextBoxColumn6.MappingName = "多选题";
			this.dataGridTextBoxColumn6.NullText = "0";
			this.dataGridTextBoxColumn6.Width = 56;
			// 
			// dataGridTextBoxColumn7
			// 
			this.dataGridTextBoxColumn7.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.dataGridTextBoxColumn7.Format = "";
			this.dataGridTextBoxColumn7.FormatInfo = null;
			this.dataGridTextBoxColumn7.HeaderText = "填空题";
			this.dataGridTextBoxColumn7.MappingName = "填空题";
			this.dataGridTextBoxColumn7.NullText = "0";
			this.dataGridTextBoxColumn7.ReadOnly = true;
			this.dataGridTextBoxColumn7.Width = 56;
			// 
			// dataGridTextBoxColumn8
			// 
			this.dataGridTextBoxColumn8.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.dataGridTextBoxColumn8.Format = "";
			this.dataGridTextBoxColumn8.FormatInfo = null;
			this.dataGridTextBoxColumn8.HeaderText = "判断题";
			this.dataGridTextBoxColumn8.MappingName = "判断题";
			this.dataGridTextBoxColumn8.NullText = "0";
			this.dataGridTextBoxColumn8.ReadOnly = true;
			this.dataGridTextBoxColumn8.Width = 56;
			// 
			// dataGridTextBoxColumn9
			// 
			this.dataGridTextBoxColumn9.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.dataGridTextBoxColumn9.Format = "";
			this.dataGridTextBoxColumn9.FormatInfo = null;
			this.dataGridTextBoxColumn9.HeaderText = "操作题";
			this.dataGridTextBoxColumn9.MappingName = "操作题";
			this.dataGridTextBoxColumn9.NullText = "0";
			this.dataGridTextBoxColumn9.Width = 56;
			// 
			// dataGridTextBoxColumn10
			// 
			this.dataGridTextBoxColumn10.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.dataGridTextBoxColumn10.Format = "";
			this.dataGridTextBoxColumn10.FormatInfo = null;
			this.dataGridTextBoxColumn10.HeaderText = "总分";
			this.dataGridTextBoxColumn10.MappingName = "总分";
			this.dataGridTextBoxColumn10.NullText = "0";
			this.dataGridTextBoxColumn10.Width = 75;
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.groupBox1.Controls.Add(this.btnNopass);
			this.groupBox1.Controls.Add(this.rbtC);
			this.groupBox1.Controls.Add(this.rbtGood);
			this.groupBox1.Controls.Add(this.rbtVeryG);
			this.groupBox1.Controls.Add(this.rbtPass);
			this.groupBox1.Controls.Add(this.rbtAll);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(658, 40);
			this.groupBox1.TabIndex = 13;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "成绩等级";
			// 
			// btnNopass
			// 
			this.btnNopass.Location = new System.Drawing.Point(162, 16);
			this.btnNopass.Name = "btnNopass";
			this.btnNopass.Size = new System.Drawing.Size(62, 20);
			this.btnNopass.TabIndex = 5;
			this.btnNopass.Text = "不及格";
			this.btnNopass.CheckedChanged += new System.EventHandler(this.btnNopass_CheckedChanged);
			// 
			// rbtC
			// 
			this.rbtC.Location = new System.Drawing.Point(342, 16);
			this.rbtC.Name = "rbtC";
			this.rbtC.Size = new System.Drawing.Size(48, 20);
			this.rbtC.TabIndex = 4;
			this.rbtC.Text = "中";
			this.rbtC.MouseEnter += new System.EventHandler(this.rbtC_MouseEnter);
			this.rbtC.CheckedChanged += new System.EventHandler(this.rbtC_CheckedChanged);
			// 
			// rbtGood
			// 
			this.rbtGood.Location = new System.Drawing.Point(432, 16);
			this.rbtGood.Name = "rbtGood";
			this.rbtGood.Size = new System.Drawing.Size(48, 20);
			this.rbtGood.TabIndex = 3;
			this.rbtGood.Text = "良";
			this.rbtGood.MouseEnter += new System.EventHandler(this.rbtGood_MouseEnter);
			this.rbtGood.CheckedChanged += new System.EventHandler(this.rbtGood_CheckedChanged);
			// 
			// rbtVeryG
			// 
			this.rbtVeryG.Location = new System.Drawing.Point(522, 16);
			this.rbtVeryG.Name = "rbtVeryG";
			this.rbtVeryG.Size = new System.Drawing.Size(48, 20);
			this.rbtVeryG.TabIndex = 2;
			this.rbtVeryG.Text = "优";
			this.rbtVeryG.MouseEnter += new System.EventHandler(this.rbtVeryG_MouseEnter);
			this.rbtVeryG.CheckedChanged += new System.EventHandler(this.rbtVeryG_CheckedChanged);
			// 
			// rbtPass
			// 
			this.rbtPass.Location = new System.Drawing.Point(252, 16);
			this.rbtPass.Name = "rbtPass";
			this.rbtPass.Size = new System.Drawing.Size(48, 20);
			this.rbtPass.TabIndex = 1;
			this.rbtPass.Text = "及格";
			this.rbtPass.CheckedChanged += new System.EventHandler(this.rbtPass_CheckedChanged);
			// 
			// rbtAll
			// 
			this.rbtAll.Checked = true;
			this.rbtAll.Location = new System.Drawing.Point(72, 16);
			this.rbtAll.Name = "rbtAll";
			this.rbtAll.Size = new System.Drawing.Size(48, 20);
			this.rbtAll.TabIndex = 0;
			this.rbtAll.TabStop = true;
			this.rbtAll.Text = "全部";
			this.rbtAll.CheckedChanged += new System.EventHandler(this.rbtAll_CheckedChanged);
			// 
			// pnlChartMode
			// 
			this.pnlChartMode.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.pnlChartMode.Controls.Add(this.groupBox4);
			this.pnlChartMode.Controls.Add(this.panel2);
			this.pnlChartMode.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlChartMode.Location = new System.Drawing.Point(0, 48);
			this.pnlChartMode.Name = "pnlChartMode";
			this.pnlChartMode.Size = new System.Drawing.Size(658, 488);
			this.pnlChartMode.TabIndex = 9;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.axMSChart1);
			this.groupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox4.Location = new System.Drawing.Point(0, 0);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(658, 456);
			this.groupBox4.TabIndex = 2;
			this.groupBox4.TabStop = false;
			// 
			// axMSChart1
			// 
			this.axMSChart1.ContainingControl = this;
			this.axMSChart1.DataSource = null;
			this.axMSChart1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.axMSChart1.Location = new System.Drawing.Point(3, 17);
			this.axMSChart1.Name = "axMSChart1";
			this.axMSChart1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axMSChart1.OcxState")));
			this.axMSChart1.Size = new System.Drawing.Size(652, 436);
			this.axMSChart1.TabIndex = 9;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.btnPrint);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 456);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(658, 32);
			this.panel2.TabIndex = 0;
			// 
			// btnPrint
			// 
			this.btnPrint.Location = new System.Drawing.Point(267, 5);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Size = new System.Drawing.Size(75, 24);
			this.btnPrint.TabIndex = 3;
			this.btnPrint.Text = "打印";
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitter1.Location = new System.Drawing.Point(658, 48);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(6, 488);
			this.splitter1.TabIndex = 8;
			this.splitter1.TabStop = false;
			// 
			// panRight
			// 
			this.panRight.Controls.Add(this.panel1);
			this.panRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.panRight.Location = new System.Drawing.Point(664, 48);
			this.panRight.Name = "panRight";
			this.panRight.Size = new System.Drawing.Size(128, 488);
			this.panRight.TabIndex = 7;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.groupBox3);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(128, 488);
			this.panel1.TabIndex = 4;
			// 
			// groupBox3
			// 
			this.groupBox3.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.groupBox3.Controls.Add(this.lblPassN);
			this.groupBox3.Controls.Add(this.label2);
			this.groupBox3.Controls.Add(this.lblAverageScore);
			this.groupBox3.Controls.Add(this.lblPassPercent);
			this.groupBox3.Controls.Add(this.lbl79);
			this.groupBox3.Controls.Add(this.lbl69);
			this.groupBox3.Controls.Add(this.lblNoPassNO);
			this.groupBox3.Controls.Add(this.lbl89);
			this.groupBox3.Controls.Add(this.lbl90);
			this.groupBox3.Controls.Add(this.lblStudentNo);
			this.groupBox3.Controls.Add(this.lblA);
			this.groupBox3.Controls.Add(this.lblPercent);
			this.groupBox3.Controls.Add(this.lbl9);
			this.groupBox3.Controls.Add(this.lbl8);
			this.groupBox3.Controls.Add(this.label4);
			this.groupBox3.Controls.Add(this.label3);
			this.groupBox3.Controls.Add(this.lblNoPass);
			this.groupBox3.Controls.Add(this.label1);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox3.Location = new System.Drawing.Point(0, 0);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(128, 488);
			this.groupBox3.TabIndex = 3;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "统计数据";
			// 
			// lblPassN
			// 
			this.lblPassN.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.lblPassN.Location = new System.Drawing.Point(96, 112);
			this.lblPassN.Name = "lblPassN";
			this.lblPassN.Size = new System.Drawing.Size(24, 23);
			this.lblPassN.TabIndex = 19;
			this.lblPassN.Text = "0";
			this.lblPassN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 112);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 23);
			this.label2.TabIndex = 18;
			this.label2.Text = "及 格 人数：";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblAverageScore
			// 
			this.lblAverageScore.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.lblAverageScore.Location = new System.Drawing.Point(80, 376);
			this.lblAverageScore.Name = "lblAverageScore";
			this.lblAverageScore.Size = new System.Drawing.Size(40, 16);
			this.lblAverageScore.TabIndex = 17;
			this.lblAverageScore.Text = "0";
			this.lblAverageScore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblPassPercent
			// 
			this.lblPassPercent.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.lblPassPercent.Location = new System.Drawing.Point(80, 336);
			this.lblPassPercent.Name = "lblPassPercent";
			this.lblPassPercent.Size = new System.Drawing.Size(40, 16);
			this.lblPassPercent.TabIndex = 16;
			this.lblPassPercent.Text = "0";
			this.lblPassPercent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbl79
			// 
			this.lbl79.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.lbl79.Location = new System.Drawing.Point(96, 200);
			this.lbl79.Name = "lbl79";
			this.lbl79.Size = new System.Drawing.Size(24, 23);
			this.lbl79.TabIndex = 15;
			this.lbl79.Text = "0";
			this.lbl79.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbl69
			// 
			this.lbl69.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.lbl69.Location = new System.Drawing.Point(96, 152);
			this.lbl69.Name = "lbl69";
			this.lbl69.Size = new System.Drawing.Size(24, 23);
			this.lbl69.TabIndex = 14;
			this.lbl69.Text = "0";
			this.lbl69.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblNoPassNO
			// 
			this.lblNoPassNO.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.lblNoPassNO.Location = new System.Drawing.Point(96, 68);
			this.lblNoPassNO.Name = "lblNoPassNO";
			this.lblNoPassNO.Size = new System.Drawing.Size(24, 23);
			this.lblNoPassNO.TabIndex = 13;
			this.lblNoPassNO.Text = "0";
			this.lblNoPassNO.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbl89
			// 
			this.lbl89.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.lbl89.Location = new System.Drawing.Point(96, 240);
			this.lbl89.Name = "lbl89";
			this.lbl89.Size = new System.Drawing.Size(24, 23);
			this.lbl89.TabIndex = 12;
			this.lbl89.Text = "0";
			this.lbl89.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbl90
			// 
			this.lbl90.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.lbl90.Location = new System.Drawing.Point(96, 288);
			this.lbl90.Name = "lbl90";
			this.lbl90.Size = new System.Drawing.Size(24, 23);
			this.lbl90.TabIndex = 11;
			this.lbl90.Text = "0";
			this.lbl90.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblStudentNo
			// 
			this.lblStudentNo.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.lblStudentNo.Location = new System.Drawing.Point(96, 24);
			this.lblStudentNo.Name = "lblStudentNo";
			this.lblStudentNo.Size = new System.Drawing.Size(24, 23);
			this.lblStudentNo.TabIndex = 9;
			this.lblStudentNo.Text = "0";
			this.lblStudentNo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblA
			// 
			this.lblA.Location = new System.Drawing.Point(8, 376);
			this.lblA.Name = "lblA";
			this.lblA.Size = new System.Drawing.Size(56, 16);
			this.lblA.TabIndex = 7;
			this.lblA.Text = "平均分：";
			this.lblA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblPercent
			// 
			this.lblPercent.Location = new System.Drawing.Point(8, 336);
			this.lblPercent.Name = "lblPercent";
			this.lblPercent.Size = new System.Drawing.Size(72, 16);
			this.lblPercent.TabIndex = 6;
			this.lblPercent.Text = "及 格 率：";
			this.lblPercent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbl9
			// 
			this.lbl9.Location = new System.Drawing.Point(8, 288);
			this.lbl9.Name = "lbl9";
			this.lbl9.Size = new System.Drawing.Size(96, 23);
			this.lbl9.TabIndex = 5;
			this.lbl9.Text = "90分以上人数：";
			this.lbl9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbl8
			// 
			this.lbl8.Location = new System.Drawing.Point(16, 244);
			this.lbl8.Name = "lbl8";
			this.lbl8.Size = new System.Drawing.Size(79, 23);
			this.lbl8.TabIndex = 4;
			this.lbl8.Text = "80--90人数：";
			this.lbl8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 200);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 23);
			this.label4.TabIndex = 3;
			this.label4.Text = "70--80人数：";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 156);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(79, 23);
			this.label3.TabIndex = 2;
			this.label3.Text = "60--70人数：";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblNoPass
			// 
			this.lblNoPass.Location = new System.Drawing.Point(16, 68);
			this.lblNoPass.Name = "lblNoPass";
			this.lblNoPass.Size = new System.Drawing.Size(80, 23);
			this.lblNoPass.TabIndex = 1;
			this.lblNoPass.Text = "不及格人数：";
			this.lblNoPass.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "参加考试人数：";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panTop
			// 
			this.panTop.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panTop.Controls.Add(this.rbtnChartMode);
			this.panTop.Controls.Add(this.rbtnDataMode);
			this.panTop.Controls.Add(this.cmbTestCode);
			this.panTop.Controls.Add(this.label5);
			this.panTop.Controls.Add(this.btnReturn);
			this.panTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panTop.Location = new System.Drawing.Point(0, 0);
			this.panTop.Name = "panTop";
			this.panTop.Size = new System.Drawing.Size(792, 48);
			this.panTop.TabIndex = 6;
			// 
			// rbtnChartMode
			// 
			this.rbtnChartMode.Appearance = System.Windows.Forms.Appearance.Button;
			this.rbtnChartMode.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.rbtnChartMode.Image = ((System.Drawing.Image)(resources.GetObject("rbtnChartMode.Image")));
			this.rbtnChartMode.Location = new System.Drawing.Point(360, 8);
			this.rbtnChartMode.Name = "rbtnChartMode";
			this.rbtnChartMode.Size = new System.Drawing.Size(80, 32);
			this.rbtnChartMode.TabIndex = 10;
			this.rbtnChartMode.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rbtnChartMode.Click += new System.EventHandler(this.rbtnDataMode_CheckedChanged);
			this.rbtnChartMode.CheckedChanged += new System.EventHandler(this.rbtnDataMode_CheckedChanged);
			// 
			// rbtnDataMode
			// 
			this.rbtnDataMode.Appearance = System.Windows.Forms.Appearance.Button;
			this.rbtnDataMode.Checked = true;
			this.rbtnDataMode.Image = ((System.Drawing.Image)(resources.GetObject("rbtnDataMode.Image")));
			this.rbtnDataMode.Location = new System.Drawing.Point(248, 8);
			this.rbtnDataMode.Name = "rbtnDataMode";
			this.rbtnDataMode.Size = new System.Drawing.Size(88, 32);
			this.rbtnDataMode.TabIndex = 9;
			this.rbtnDataMode.TabStop = true;
			this.rbtnDataMode.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rbtnDataMode.Click += new System.EventHandler(this.rbtnDataMode_CheckedChanged);
			this.rbtnDataMode.CheckedChanged += new System.EventHandler(this.rbtnDataMode_CheckedChanged);
			// 
			// cmbTestCode
			// 
			this.cmbTestCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbTestCode.ItemHeight = 12;
			this.cmbTestCode.Location = new System.Drawing.Point(88, 16);
			this.cmbTestCode.Name = "cmbTestCode";
			this.cmbTestCode.Size = new System.Drawing.Size(121, 20);
			this.cmbTestCode.TabIndex = 8;
			this.cmbTestCode.SelectedIndexChanged += new System.EventHandler(this.cmbTestCode_SelectedIndexChanged);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(24, 16);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(56, 23);
			this.label5.TabIndex = 7;
			this.label5.Text = "考试号";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnReturn
			// 
			this.btnReturn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnReturn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnReturn.Image = ((System.Drawing.Image)(resources.GetObject("btnReturn.Image")));
			this.btnReturn.Location = new System.Drawing.Point(664, 8);
			this.btnReturn.Name = "btnReturn";
			this.btnReturn.Size = new System.Drawing.Size(80, 32);
			this.btnReturn.TabIndex = 4;
			this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click_1);
			// 
			// panel3
			// 
			this.panel3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel3.BackgroundImage")));
			this.panel3.Controls.Add(this.panel4);
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(792, 40);
			this.panel3.TabIndex = 2;
			// 
			// panel4
			// 
			this.panel4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel4.BackgroundImage")));
			this.panel4.Controls.Add(this.label9);
			this.panel4.Controls.Add(this.picHelp);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel4.Location = new System.Drawing.Point(0, 0);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(792, 40);
			this.panel4.TabIndex = 2;
			// 
			// label9
			// 
			this.label9.BackColor = System.Drawing.Color.Transparent;
			this.label9.Location = new System.Drawing.Point(752, 24);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(32, 16);
			this.label9.TabIndex = 15;
			this.label9.Text = "帮助";
			this.label9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// picHelp
			// 
			this.picHelp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.picHelp.BackColor = System.Drawing.Color.Transparent;
			this.picHelp.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picHelp.Image = ((System.Drawing.Image)(resources.GetObject("picHelp.Image")));
			this.picHelp.Location = new System.Drawing.Point(712, 0);
			this.picHelp.Name = "picHelp";
			this.picHelp.Size = new System.Drawing.Size(32, 32);
			this.picHelp.TabIndex = 10;
			this.picHelp.TabStop = false;
			this.picHelp.Click += new System.EventHandler(this.picHelp_Click);
			// 
			// panel6
			// 
			this.panel6.Controls.Add(this.panel3);
			this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel6.Location = new System.Drawing.Point(0, 0);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(792, 40);
			this.panel6.TabIndex = 5;
			// 
			// FmAchiveStat
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.CancelButton = this.btnReturn;
			this.ClientSize = new System.Drawing.Size(792, 600);
			this.Controls.Add(this.panel6);
			this.Controls.Add(this.panMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FmAchiveStat";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = " 成绩统计";
			this.Load += new System.EventHandler(this.FmAchiveStat_Load);
			this.panMain.ResumeLayout(false);
			this.pnlDataMode.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgAchieStat)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.pnlChartMode.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.axMSChart1)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panRight.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.panTop.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel6.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void FmAchiveStat_Load(object sender, System.EventArgs e)
		{
			// Starts as an empty DataSet so that a Tables.Count check run before any query sees
			// zero tables.
			dsAchviPart=new DataSet();
			// With no exam codes the chart is drawn once with zero counts, because binding an
			// empty list may never raise SelectedIndexChanged.
			al = qac.StatTestCode();
			if (al.Count ==0)
				CakyPicture(this.axMSChart1);
			// Binding a non-empty list can already select its first entry and run the selection
			// handler before "所有考试" is chosen.
			cmbTestCode.DataSource=al;
			// Selecting "所有考试" raises SelectedIndexChanged, which loads the statistics.
			cmbTestCode.SelectedItem = "所有考试";
		}

		/// <summary>
		/// Fills the statistics labels from the first table; the bands split on 百分制总分数 at 60, 70,
		/// 80 and 90, the lower bound inclusive.
		/// </summary>
		private void ScoreStat(DataSet ds)
		{
			// Runs first so that a table with no rows does not keep the previous exam's pass rate
			// and average.
			Initial();
			
			// Counts every row in the table, including rows whose 百分制总分数 is null.
			lblStudentNo.Text = ds.Tables[0].Rows.Count.ToString() ;
			
			// A null 百分制总分数 matches neither this filter nor the >= 60 one, so the fail and pass
			// counts can add up to less than the student count.
			DataRow[] drs_Fail = ds.Tables[0].Select("百分制总分数 < 60");
			lblNoPassNO.Text= drs_Fail.Length.ToString() ;			
			
			DataRow[] drs_Pass = ds.Tables[0].Select("百分制总分数 >= 60");
			lblPassN.Text = drs_Pass.Length.ToString();	
						
			DataRow[] drs60 = ds.Tables[0].Select("百分制总分数 >= 60 and 百分制总分数 < 70");
			lbl69.Text = drs60.Length.ToString();
			
			DataRow[] drs70 = ds.Tables[0].Select("百分制总分数 >=70 and 百分制总分数 < 80");
			lbl79.Text = drs70.Length.ToString();
						
			DataRow[] drs80 = ds.Tables[0].Select("百分制总分数 >=80 and 百分制总分数 < 90");
			lbl89.Text = drs80.Length.ToString();
				
			DataRow[] drs90 = ds.Tables[0].Select("百分制总分数 >=90");
			lbl90.Text = drs90.Length.ToString();
						
			float i;
			float rangeTotal,averageScore;
			// With no rows the pass rate stays blank and the average stays "0", as set by Initial,
			// which avoids dividing by zero.
			if(ds.Tables[0].Rows.Count!=0)
			{
				// Integer arithmetic before the float assignment truncates the rate: 2 passes out
				// of 3 gives 200/3 = 66, shown as "66%".
				i = drs_Pass.Length * 100 /ds.Tables[0].Rows.Count;
				lblPassPercent.Text = i.ToString()+"%";
				//及格率
				
				rangeTotal = qac.ScoreTotal(strKSH);
				// The total comes from a separate ScoreTotal query for the same exam code, while
				// the divisor is the row count of the table passed in.
				averageScore = rangeTotal/ds.Tables[0].Rows.Count ;
				// A worked case: a total of 2150 over 30 rows gives 71.66667, which has more than
				// four characters and is cut to "71.6", truncated rather than rounded.
				string stTemp;
				// Pads or cuts the average to at most four characters: 7 becomes "7.00", 72
				// becomes "72.0", 72.456 becomes "72.4", and 100 stays "100".
				if(averageScore.ToString().Length>0 &&averageScore.ToString().Length<3)
				{
					stTemp = averageScore.ToString()+".00";
                    lblAverageScore.Text = stTemp.Trim().Substring(0, 4);
				}
				else if(averageScore.ToString().Length ==0)
					lblAverageScore.Text = "0";
				else if(averageScore.ToString().Length>4)
					lblAverageScore.Text = averageScore.ToString().Substring(0,4);
				else
					lblAverageScore.Text = averageScore.ToString().Substring(0,averageScore.ToString().Length);
			}
						
		}

		/// <summary>
		/// Only the pass rate and the average are reset; ScoreStat overwrites every count label on
		/// each call.
		/// </summary>
		private void Initial()
		{
			lblPassPercent.Text="";
			lblAverageScore.Text="0";
		}

		private void btnReturn_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// None of the grade handlers tests Checked, so each one also runs when its button is
		/// unchecked, and switching bands issues two RateAchviement queries.
		/// </summary>
		private void rbtAll_CheckedChanged(object sender, System.EventArgs e)
		{
			dsAchviPart=new DataSet();
			// The bounds are passed as strings; the grade buttons use 59.99, 74.99 and 84.99 as
			// upper limits so that adjacent bands do not share an endpoint.
			dsAchviPart = qac.RateAchviement("0","100",strKSH);
			// When no table comes back, the grid keeps its previous data source.
			if(dsAchviPart.Tables.Count!=0)
				dgAchieStat.DataSource=dsAchviPart.Tables[0];
		}

		private void btnNopass_CheckedChanged(object sender, System.EventArgs e)
		{
			dsAchviPart=new DataSet();
			dsAchviPart = qac.RateAchviement("0","59.99",strKSH);
			if(dsAchviPart.Tables.Count!=0)
				dgAchieStat.DataSource=dsAchviPart.Tables[0];
		}

		private void rbtPass_CheckedChanged(object sender, System.EventArgs e)
		{
			dsAchviPart=new DataSet();
			dsAchviPart = qac.RateAchviement("60","100",strKSH);
			if(dsAchviPart.Tables.Count!=0)
				dgAchieStat.DataSource=dsAchviPart.Tables[0];
		}

		private void rbtC_CheckedChanged(object sender, System.EventArgs e)
		{
			dsAchviPart=new DataSet();
			// The grade buttons split at 60, 75 and 85, while the side labels and the chart split
			// at 60, 70, 80 and 90, so their counts do not line up.
			dsAchviPart = qac.RateAchviement("60","74.99",strKSH);
			if(dsAchviPart.Tables.Count!=0)
				dgAchieStat.DataSource=dsAchviPart.Tables[0];
		}

		private void rbtGood_CheckedChanged(object sender, System.EventArgs e)
		{
			dsAchviPart=new DataSet();
			dsAchviPart = qac.RateAchviement("75","84.99",strKSH);
			if(dsAchviPart.Tables.Count!=0)
				dgAchieStat.DataSource=dsAchviPart.Tables[0];
		}

		private void rbtVeryG_CheckedChanged(object sender, System.EventArgs e)
		{
			dsAchviPart=new DataSet();
			dsAchviPart = qac.RateAchviement("85","100",strKSH);
			if(dsAchviPart.Tables.Count!=0)
				dgAchieStat.DataSource=dsAchviPart.Tables[0];
		}

		private void cmbTestCode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// strKSH becomes null only when the list is empty; setting rbtAll.Checked afterwards
			// reloads the grid through RateAchviement with this exam code.
			strKSH = cmbTestCode.Items.Count >0 ? cmbTestCode.SelectedItem.ToString():null;
			// If rbtAll is already checked, no CheckedChanged fires and no RateAchviement query
			// runs; the grid is set at the end of this handler instead.
			rbtAll.Checked =true;
			// Returns the full candidate table for the code, which is then used for the labels,
			// the band counts and the summary rows.
			dsAchviPart=qac.Achievement(strKSH);
			if(dsAchviPart.Tables.Count!=0)
				ScoreStat(dsAchviPart);
			// The five counts in i_count follow strSelectCodtion order (below 60, 60-70, 70-80,
			// 80-90, 90 and up) and feed rows 1 to 5 of the chart data in CakyPicture.
			if(dsAchviPart.Tables.Count!=0)
			{
				// Counting happens before AddDataRow, so the two summary rows never fall into a
				// band.
				for(int i=0;i<strSelectCodtion.Length;i++)
				{
					DataRow[] drs_count= dsAchviPart.Tables[0].Select(strSelectCodtion[i]);
					i_count[i] = drs_count.Length;   
				}
			}
			// Redrawn even when the query returned no tables, in which case i_count still holds
			// the previous exam's counts.
			CakyPicture(this.axMSChart1);
			// When the list is empty, strKSH is null, and the grid is left with whatever
			// rbtAll_CheckedChanged bound.
			if(strKSH!=null)
				if(dsAchviPart.Tables.Count!=0)
				{
					// The average and total rows are appended only when real rows exist; Compute
					// over zero rows gives an empty result that float.Parse cannot read.
					if(dsAchviPart.Tables[0].Rows.Count >0)
						if(strKSH=="所有考试")
							AddDataRow("");
						else
							AddDataRow("考试号='" + strKSH + "'");
					// The grid binds the same table that now ends with the two summary rows, so
					// the pass and band counts shown on the right were taken before they were
					// added.
					dgAchieStat.DataSource=dsAchviPart.Tables[0];
				}
				else
					dgAchieStat.DataSource=null;
		}

		/// <summary>
		/// Appends two rows to the current table: per-column averages labelled in 姓名, then
		/// per-column sums with the candidate count in 准考证号. The filter is empty for all exams or
		/// 考试号='code' for one exam.
		/// </summary>
		private void AddDataRow(string strFilter)
		{
			// The average row is built first but added after the sums are computed, so neither
			// summary row is counted in the other's aggregates.
			DataRow dr = dsAchviPart.Tables[0].NewRow(); 
			dr["姓名"] = "平均分";
			// Each cell holds an average over the rows the filter matches, written with two
			// decimals; for example, an average of 7.3333 is stored as "7.33".
			dr["单选题"] = float.Parse(dsAchviPart.Tables[0].Compute("avg(单选题)",strFilter).ToString()).ToString("f2");
			dr["多选题"] = float.Parse(dsAchviPart.Tables[0].Compute("avg(多选题)",strFilter).ToString()).ToString("f2");
			dr["填空题"] = float.Parse(dsAchviPart.Tables[0].Compute("avg(填空题)",strFilter).ToString()).ToString("f2");
			dr["判断题"] = float.Parse(dsAchviPart.Tables[0].Compute("avg(判断题)",strFilter).ToString()).ToString("f2");
			dr["操作题"] = float.Parse(dsAchviPart.Tables[0].Compute("avg(操作题)",strFilter).ToString()).ToString("f2");
            dr["总分"] = float.Parse(dsAchviPart.Tables[0].Compute("avg(总分)", strFilter).ToString()).ToString("f2");
            
			// The sum row is built from the same table, which at this point holds no summary rows.
			DataRow dr2 = dsAchviPart.Tables[0].NewRow(); 
			// count() skips nulls, so the figure counts rows with an admission number; e.g. 40
			// rows gives "40人".
			dr2["准考证号"] = dsAchviPart.Tables[0].Compute("count(准考证号)",strFilter) + "人";
			dr2["姓名"] = "总  计";
			dr2["单选题"] = float.Parse(dsAchviPart.Tables[0].Compute("sum(单选题)",strFilter).ToString()).ToString("f2");
			dr2["多选题"] = float.Parse(dsAchviPart.Tables[0].Compute("sum(多选题)",strFilter).ToString()).ToString("f2");
			dr2["填空题"] = float.Parse(dsAchviPart.Tables[0].Compute("sum(填空题)",strFilter).ToString()).ToString("f2");
			dr2["判断题"] = float.Parse(dsAchviPart.Tables[0].Compute("sum(判断题)",strFilter).ToString()).ToString("f2");
			dr2["操作题"] = float.Parse(dsAchviPart.Tables[0].Compute("sum(操作题)",strFilter).ToString()).ToString("f2");
			dr2["总分"] = float.Parse(dsAchviPart.Tables[0].Compute("sum(总分)",strFilter).ToString()).ToString("f2");
            
			// Every selection fetches a new table through Achievement, so these rows are not
			// carried over into the next exam's figures.
			dsAchviPart.Tables[0].Rows.Add(dr);
			dsAchviPart.Tables[0].Rows.Add(dr2);
		}

		/// <summary>
		/// Wired to btnReturn, which is also the form's CancelButton, so pressing Esc reaches this
		/// handler too.
		/// </summary>
		private void btnReturn_Click_1(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Attached to both Click and CheckedChanged of both mode buttons; it shows exactly one of
		/// the two panels according to rbtnDataMode.
		/// </summary>
		private void rbtnDataMode_CheckedChanged(object sender, System.EventArgs e)
		{
			// Each mode click can run this several times, once per event and per button, and every
			// run leaves the same panel state.
			if (this.rbtnDataMode.Checked)
			{
				this.pnlDataMode.Visible=true;
				this.pnlChartMode.Visible=false ;
			}
			else
			{
				this.pnlDataMode.Visible=false;
				this.pnlChartMode.Visible=true;
			}

		}
	

		#region 图表
		/// <summary>
		/// 初始化画图区，包括参数设置，图各项初始化，图例项，背景设置等。
		/// </summary>
		/// <param name="axMSChart">本次需要处理的图表</param>
		private void CakyPicture(AxMSChart20Lib.AxMSChart axMSChart)
		{
			#region 图表1
				//生成图表中的数据
			
				Sales = new object[6, 2];
				// Row 0 holds the header: its second cell names the series ("人数") and rows 1 to 5
				// hold label and count pairs for the chart.
				Sales[0, 0] = "A";  
				Sales[0, 1] = "人数";

				// Rows 1 to 5 take i_count in the order of strSelectCodtion: below 60, 60–70,
				// 70–80, 80–90, and 90 and up.
				Sales[1, 0] = "不及格";
				Sales[1, 1] = i_count[0];

				Sales[2, 0] = "60-70分";
				Sales[2, 1] = i_count[1];

				Sales[3, 0] = "70-80分";
				Sales[3, 1] = i_count[2];

				Sales[4, 0] = "80-90分";
				Sales[4, 1] = i_count[3];

				Sales[5, 0] = "90分以上";
				Sales[5, 1] = i_count[4];

			// Passing the array replaces all series data at once; the first row and first column
			// supply the labels.
			axMSChart.ChartData = Sales;
			axMSChart.Column = Int16.Parse("1");
			// strKSH is null when the combo list is empty; that case gets the plain title.
			if(strKSH =="所有考试")
				axMSChart.Title.Text = strKSH + "的成绩统计指标图";
			else if(strKSH != null && strKSH.Length !=0)
				axMSChart.Title.Text = "考试号为"+strKSH+"的成绩统计指标图";
			else
				axMSChart.Title.Text = "成绩统计指标图";

			// The legend is placed under the plot area.
			axMSChart.Legend.Location.LocationType = MSChart20Lib.VtChLocationType.VtChLocationTypeBottom;
			
			axMSChart.Legend.Location.Visible = true;
			axMSChart.AllowDithering = true;
			axMSChart.AllowDynamicRotation = true;
			axMSChart.AllowSelections = true;
			axMSChart.AllowSeriesSelection = false;
			axMSChart.AutoIncrement = true;
			axMSChart.DoSetCursor = true;
			// HelpButton is set on this form, not on the chart.
			this.HelpButton = true;
			axMSChart.MousePointer = MSChart20Lib.VtMousePointer.VtMousePointerArrowHourGlass;
			axMSChart.RandomFill = true;
			
			// The chart is disabled so it cannot take mouse input; it is only shown and printed.
			axMSChart.Enabled = false;
		
			#endregion
			
		}

		#endregion

		private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			// Draws the bitmap captured in btnPrint_Click at the page origin; currentImage must be
			// set before Print is called.
			e.Graphics.DrawImage(currentImage,0,0);
		}

		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The form is brought to the front so the screen pixels copied by BitBlt belong to
				// the chart rather than to a window covering it.
				TopMost=true;
				TopLevel=true;
				axMSChart1.Focus();
				// The bitmap is sized from the chart's full Size, while BitBlt copies only its
				// ClientRectangle.
				Graphics g = axMSChart1.CreateGraphics();
				Size s = axMSChart1.Size;
				Image imageVessel = new Bitmap(s.Width,s.Height,g);
				Graphics tempGraphics = Graphics.FromImage(imageVessel); 
				IntPtr formHdc = g.GetHdc(); 
				IntPtr tempHdc = tempGraphics.GetHdc(); 
				// 0xcc0020 is SRCCOPY, a plain copy of the chart's on-screen pixels into the
				// bitmap.
				BitBlt(tempHdc,0,0,this.axMSChart1.ClientRectangle.Width,this.axMSChart1.ClientRectangle.Height,formHdc,0,0,0xcc0020);
				// Both HDCs are released before printing, because a Graphics cannot be drawn with
				// while its HDC is held.
				g.ReleaseHdc(formHdc) ;
				tempGraphics.ReleaseHdc(tempHdc) ; 
				currentImage = imageVessel; 
				// StandardPrintController prints without the default progress dialog.
				PrintController pc=new StandardPrintController();
				printDocument1.PrintController=pc;
				printDocument1.Print();
			}
			catch
			{
				MessageBox.Show("未安装打印机");
				return;
			}
			
		}
		/// <summary>
		/// A P/Invoke into GDI's BitBlt, which copies a rectangle of pixels between two device
		/// contexts using the raster operation in dwRop.
		/// </summary>
		[DllImport("gdi32.dll")]
		private static extern bool BitBlt(IntPtr hdcDest ,
			int nXDest ,
			int nYDest ,
			int nWidth ,
			int nHeight ,
			IntPtr hdcSrc ,
			int nXSrc ,
			int nYSrc ,
			int dwRop );

		/// <summary>
		/// The tooltip text gives the same 60–74 range that rbtC queries.
		/// </summary>
		private void rbtC_MouseEnter(object sender, System.EventArgs e)
		{
			this.toolTip1.SetToolTip(this.rbtC, "60-74分");
		}

		private void rbtGood_MouseEnter(object sender, System.EventArgs e)
		{
			this.toolTip1.SetToolTip(this.rbtGood, "75-84分");
		}

		private void rbtVeryG_MouseEnter(object sender, System.EventArgs e)
		{
			this.toolTip1.SetToolTip(this.rbtVeryG, "85-100分");	
		}

		private void picHelp_Click(object sender, System.EventArgs e)
		{
			// Opens a named topic in help.chm, with this form as the help window's parent.
			System.Windows.Forms.Help.ShowHelp(this, "help.chm", "5.4.3统计分析.htm");
		}
		# region 窗体无边框移动
		/// <summary>
		/// User32 imports used together to let a mouse press start a window move.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		public static extern bool ReleaseCapture() ;
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		public static extern bool SendMessage(IntPtr hwnd ,int wMsg,int wParm,int lParam);
		
		/// <summary>
		/// The cursor passed in is shown only during the call and is then reset to the default.
		/// </summary>
		private void formMove_changeSize(int sysCom,System.Windows.Forms.Cursor currType)
		{
			this.Cursor = currType;
			ReleaseCapture();									//释放Cursor的Capture 
			// 0x112 is WM_SYSCOMMAND; with 0xF012 it starts a system move of the window, which is
			// why mouse capture is released first.
			SendMessage(this.Handle,0x112,sysCom,0);		//发消息给windows 
			this.Cursor = System.Windows.Forms.Cursors.Default;	//重设鼠标指针 
		}
		/// <summary>
		/// Starts a drag-move of the form with the four-way sizing cursor.
		/// </summary>
		private void panel5_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			formMove_changeSize(0xF012,System.Windows.Forms.Cursors.SizeAll);
		}
		#endregion
	}
}
