/*
 * Marks every candidate's exam paper found on this machine and collects the scores into a results
 * table that is written out as an upload file. A grading click reads the candidate list. For each
 * candidate it loads the paper XML, scores each question by its type against that exam's
 * question-bank tables, and writes the score, key and answer back onto the question node. It then
 * totals the paper through a GradeClass instance and rewrites the paper file. The scoring helpers
 * share the current paper through the doc and nm fields, so TestGrade or TestGradeTemp must set
 * these before any helper runs. Two background threads drive the progress bars from counters that
 * the click handler advances, and the outer thread re-enables the buttons once the last candidate
 * is reached.
 */
namespace Sun.WebExam.Forms
{
	/// <summary>
	/// FmTestGrade 的摘要说明。
	/// </summary>
	public partial class FmTestGrade : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnGrade;
		private System.Windows.Forms.ProgressBar pgbTitle;
		private System.Windows.Forms.ProgressBar pgbWhole;
		/// <summary>
		/// Exam table loaded in Load from qac.Getks_ksxx; each candidate's ksh selects a row here,
		/// and that row's zfs value becomes strZFS.
		/// </summary>
		System.Data.DataSet dsKS_KSXX=new System.Data.DataSet();

		/// <summary>
		/// Candidates to mark, one row per candidate in table XS_KSXX with ZKZH and KSH columns; it
		/// is reloaded on every grading run.
		/// </summary>
		System.Data.DataSet dsXS_KSXX=new System.Data.DataSet();
		/// <summary>
		/// Working copy of the current exam's question-bank table; every answer helper reads its
		/// first table and finds the key row by TH.
		/// </summary>
		System.Data.DataSet dsTK=new System.Data.DataSet();
		System.Data.DataSet dsKSH=new System.Data.DataSet();
		/// <summary>
		/// Working copy of the current exam's operation-question table, handed to OSG.Opreation for
		/// each operation question.
		/// </summary>
		System.Data.DataSet dsOperation=new System.Data.DataSet();
		/// <summary>
		/// All question-bank tables, loaded once in Load; each table is named by an exam number and
		/// is looked up with the paper's KSH.
		/// </summary>
		System.Data.DataSet dsExamTK=new System.Data.DataSet();
		/// <summary>
		/// All operation-question tables, loaded once in Load and also looked up by exam number.
		/// </summary>
		System.Data.DataSet dsAllOperTK=new System.Data.DataSet();
		private System.Windows.Forms.Label lblTotalGrogress;
		private System.Windows.Forms.Label lblSubjectProgress;

		Sun.WebExam.Classes.GradeClass gc=new Sun.WebExam.Classes.GradeClass();
		/// <summary>
		/// The paper being marked; TestGrade or TestGradeTemp replaces it for each candidate, and
		/// the helpers below read and write its question nodes by child index.
		/// </summary>
		System.Xml.XmlDocument doc=null;
		/// <summary>
		/// Namespace manager for doc, rebuilt with each paper; every XPath query in this form uses
		/// its mxh prefix.
		/// </summary>
		System.Xml.XmlNamespaceManager nm=null;
        /// <summary>
        /// Replaced with a new instance before each candidate in TestGrade and TestGradeTemp.
        /// </summary>
        private Sun.WebExam.Classes.OperationClass OSG = new Sun.WebExam.Classes.OperationClass();
        private CryptoFile crypt = new CryptoFile();
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.PictureBox picGif;
		private System.Windows.Forms.Label lblTotal;
		private System.Windows.Forms.Label lblCurrent;
		
		/// <summary>
		/// Folder of the current exam, StartupPath\ExamPage\{KSH}\; each candidate's files sit in a
		/// subfolder named by candidate number.
		/// </summary>
		string strRootPath="";
		/// <summary>
		/// Counters shared with the progress threads: i_FolderNO rises when a candidate starts,
		/// i_currentNo when one finishes, and i_TotalNO holds the candidate count.
		/// </summary>
		int i_FolderNO=0;
		int i_TotalNO=0;
        int i_currentNo = 0;

		string[] strZKZ=null;

		Sun.WebExam.Classes.QueryAnalsClass qac=new Sun.WebExam.Classes.QueryAnalsClass();

		/// <summary>
		/// Built for each operation question from the exam folder, the paper's ZKZH value and the
		/// question's WJ attribute.
		/// </summary>
		string strPath="";
		string strZSD="";
		string strKSH="";
		private System.Windows.Forms.Button btnDetail;
		private System.Windows.Forms.RichTextBox rchDetail;

		/// <summary>
		/// Number of blanks answered correctly in the current fill-in question; FillBlank resets it
		/// and FillBAnswerSign adds to it.
		/// </summary>
		int i_FillBAright=0;
		/// <summary>
		/// Reset to four empty strings before each fuzzy fill-in match.
		/// </summary>
		string[] strIndex=null;

		/// <summary>
		/// Results table with one row per marked candidate; it is attached to dsCj the first time
		/// results are written out.
		/// </summary>
		System.Data.DataSet dsCj=new System.Data.DataSet();
		System.Data.DataTable tblCj=new System.Data.DataTable();
        Sun.WebExam.Classes.LocalDb ldb = new Sun.WebExam.Classes.LocalDb();
		private System.Windows.Forms.Button btnGradeTemp;

				
		/// <summary>
		/// Total score for the current candidate's exam, passed to StatAchievement; it keeps the
		/// previous candidate's value when the exam table has no matching row.
		/// </summary>
		string strZFS="";

		/// <summary>
		/// Win32 imports used by formMove_changeSize to release mouse capture and send a message to
		/// this window.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
		public static extern bool ReleaseCapture();
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage")]
		public static extern bool SendMessage(System.IntPtr hwnd, int wMsg, int wParm, int lParam);
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FmTestGrade()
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FmTestGrade));
			this.btnClose = new System.Windows.Forms.Button();
			this.btnGrade = new System.Windows.Forms.Button();
			this.pgbTitle = new System.Windows.Forms.ProgressBar();
			this.pgbWhole = new System.Windows.Forms.ProgressBar();
			this.lblTotalGrogress = new System.Windows.Forms.Label();
			this.lblSubjectProgress = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.picGif = new System.Windows.Forms.PictureBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lblCurrent = new System.Windows.Forms.Label();
			this.lblTotal = new System.Windows.Forms.Label();
			this.btnDetail = new System.Windows.Forms.Button();
			this.rchDetail = new System.Windows.Forms.RichTextBox();
			this.btnGradeTemp = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.BackColor = System.Drawing.SystemColors.Control;
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnClose.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.btnClose.ForeColor = System.Drawing.Color.Black;
			this.btnClose.Image = ((System.Drawing.Image)(resources.GetObject("btnClose.Image")));
			this.btnClose.Location = new System.Drawing.Point(320, 216);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(88, 27);
			this.btnClose.TabIndex = 9;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnGrade
			// 
			this.btnGrade.BackColor = System.Drawing.SystemColors.Control;
			this.btnGrade.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnGrade.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.btnGrade.ForeColor = System.Drawing.Color.Black;
			this.btnGrade.Location = new System.Drawing.Point(112, 216);
			this.btnGrade.Name = "btnGrade";
			this.btnGrade.Size = new System.Drawing.Size(88, 27);
			this.btnGrade.TabIndex = 8;
			this.btnGrade.Text = "评分";
			this.btnGrade.Click += new System.EventHandler(this.btnGrade_Click);
			// 
			// pgbTitle
			// 
			this.pgbTitle.Location = new System.Drawing.Point(16, 104);
			this.pgbTitle.Name = "pgbTitle";
			this.pgbTitle.Size = new System.Drawing.Size(376, 24);
			this.pgbTitle.TabIndex = 7;
			// 
			// pgbWhole
			// 
			this.pgbWhole.Location = new System.Drawing.Point(16, 40);
			this.pgbWhole.Name = "pgbWhole";
			this.pgbWhole.Size = new System.Drawing.Size(376, 24);
			this.pgbWhole.TabIndex = 6;
			// 
			// lblTotalGrogress
			// 
			this.lblTotalGrogress.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblTotalGrogress.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.lblTotalGrogress.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblTotalGrogress.Location = new System.Drawing.Point(16, 16);
			this.lblTotalGrogress.Name = "lblTotalGrogress";
			this.lblTotalGrogress.Size = new System.Drawing.Size(280, 20);
			this.lblTotalGrogress.TabIndex = 10;
			this.lblTotalGrogress.Text = "评分总进度条";
			// 
			// lblSubjectProgress
			// 
			this.lblSubjectProgress.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblSubjectProgress.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.lblSubjectProgress.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblSubjectProgress.Location = new System.Drawing.Point(16, 80);
			this.lblSubjectProgress.Name = "lblSubjectProgress";
			this.lblSubjectProgress.Size = new System.Drawing.Size(375, 23);
			this.lblSubjectProgress.TabIndex = 11;
			this.lblSubjectProgress.Text = "题目评分进度条";
			// 
			// panel1
			// 
			this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
			this.panel1.Controls.Add(this.picGif);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(434, 40);
			this.panel1.TabIndex = 12;
			// 
			// picGif
			// 
			this.picGif.BackColor = System.Drawing.Color.Transparent;
			this.picGif.Image = ((System.Drawing.Image)(resources.GetObject("picGif.Image")));
			this.picGif.Location = new System.Drawing.Point(392, 8);
			this.picGif.Name = "picGif";
			this.picGif.Size = new System.Drawing.Size(32, 32);
			this.picGif.TabIndex = 0;
			this.picGif.TabStop = false;
			this.picGif.Visible = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lblCurrent);
			this.groupBox1.Controls.Add(this.lblTotal);
			this.groupBox1.Controls.Add(this.pgbTitle);
			this.groupBox1.Controls.Add(this.pgbWhole);
			this.groupBox1.Controls.Add(this.lblTotalGrogress);
			this.groupBox1.Controls.Add(this.lblSubjectProgress);
			this.groupBox1.Location = new System.Drawing.Point(13, 48);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(408, 152);
			this.groupBox1.TabIndex = 13;
			this.groupBox1.TabStop = false;
			// 
			// lblCurrent
			// 
			this.lblCurrent.Location = new System.Drawing.Point(304, 16);
			this.lblCurrent.Name = "lblCurrent";
			this.lblCurrent.Size = new System.Drawing.Size(40, 20);
			this.lblCurrent.TabIndex = 13;
			this.lblCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblTotal
			// 
			this.lblTotal.Location = new System.Drawing.Point(344, 16);
			this.lblTotal.Name = "lblTotal";
			this.lblTotal.Size = new System.Drawing.Size(48, 20);
			this.lblTotal.TabIndex = 12;
			this.lblTotal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnDetail
			// 
			this.btnDetail.BackColor = System.Drawing.SystemColors.Control;
			this.btnDetail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDetail.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.btnDetail.ForeColor = System.Drawing.Color.Black;
			this.btnDetail.Image = ((System.Drawing.Image)(resources.GetObject("btnDetail.Image")));
			this.btnDetail.Location = new System.Drawing.Point(16, 216);
			this.btnDetail.Name = "btnDetail";
			this.btnDetail.Size = new System.Drawing.Size(84, 27);
			this.btnDetail.TabIndex = 14;
			this.btnDetail.Visible = false;
			this.btnDetail.Click += new System.EventHandler(this.btnDetail_Click);
			// 
			// rchDetail
			// 
			this.rchDetail.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.rchDetail.Location = new System.Drawing.Point(16, 256);
			this.rchDetail.Name = "rchDetail";
			this.rchDetail.Size = new System.Drawing.Size(408, 120);
			this.rchDetail.TabIndex = 15;
			this.rchDetail.Text = "Office操作题评分,请在安装好Office2003光盘版的电脑上进行！";
			// 
			// btnGradeTemp
			// 
			this.btnGradeTemp.BackColor = System.Drawing.SystemColors.Control;
			this.btnGradeTemp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnGradeTemp.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.btnGradeTemp.ForeColor = System.Drawing.Color.Black;
			this.btnGradeTemp.Location = new System.Drawing.Point(232, 216);
			this.btnGradeTemp.Name = "btnGradeTemp";
			this.btnGradeTemp.Size = new System.Drawing.Size(80, 27);
			this.btnGradeTemp.TabIndex = 16;
			this.btnGradeTemp.Text = "评分(备用)";
			this.btnGradeTemp.Click += new System.EventHandler(this.btnGradeTemp_Click);
			// 
			// FmTestGrade
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(434, 390);
			this.Controls.Add(this.btnGradeTemp);
			this.Controls.Add(this.rchDetail);
			this.Controls.Add(this.btnDetail);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnGrade);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "FmTestGrade";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = " 阅卷评分";
			this.Load += new System.EventHandler(this.FmTestGrade_Load);
			this.panel1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// btnClose is also the form's CancelButton, so Esc closes the form the same way; both are
		/// disabled while marking runs.
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void FmTestGrade_Load(object sender, System.EventArgs e)
		{

			// Each column is added by name only, so each one holds strings; scores go in as the
			// text that StatAchievement returns.
			tblCj.Columns.Add("ID");
			tblCj.Columns.Add("XJH");
			tblCj.Columns.Add("ZKZH");
			tblCj.Columns.Add("KSH");
			tblCj.Columns.Add("XZT1");
			tblCj.Columns.Add("XZT2");
			tblCj.Columns.Add("TKT");
			tblCj.Columns.Add("PDT");
			tblCj.Columns.Add("CZT");
			tblCj.Columns.Add("YYT");
			tblCj.Columns.Add("ZF");
			tblCj.Columns.Add("DJ");
			tblCj.Columns.Add("BZ");
			tblCj.Columns.Add("PercentScore");

			try
			{
				// If the first load throws, the message is shown and the fields keep their empty
				// DataSets, so a later grading run fails at dsKS_KSXX.Tables[0] and ends in the
				// click handler's outer catch.
				dsKS_KSXX=qac.Getks_ksxx();
				dsExamTK=gc.QueryAllTK();
				dsAllOperTK=OSG.QueryAllTK();
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}


		#region 立即评分
		/// <summary>
		/// 评分函数
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnGrade_Click(object sender, System.EventArgs e)
		{


			string ExamneeId="";
			int failGrad=0;				// 失败评分的人数
			System.Threading.Thread ProTotal=null;
			try
			{

				// Counters are reset before the progress thread starts, because progressTotal
				// reads i_TotalNO for its maximum and stops once i_FolderNO reaches it.
				i_TotalNO=0;	
				i_FolderNO=0;	
				i_currentNo=0;	
				pgbWhole.Value=0;
				dsXS_KSXX=gc.QueryKSXX();				//从Xml内存数据库取出试题
				gc.DeleteAchivement(dsXS_KSXX);				//删除以前的成绩
				// 设置按纽不可用
				btnGrade.Enabled=btnClose.Enabled=false;

				// 评分
				if (dsXS_KSXX.Tables.Count >0) 
				{
					// If the returned DataSet has tables but none named XS_KSXX, this throws and
					// the outer catch reports the run as aborted.
					if(dsXS_KSXX.Tables["XS_KSXX"].Rows.Count >0)
					{
						this.picGif.Visible=true;
						strZKZ=new string[dsXS_KSXX.Tables["XS_KSXX"].Rows.Count];
						i_TotalNO=dsXS_KSXX.Tables["XS_KSXX"].Rows.Count;
						this.lblTotal.Text="/"+i_TotalNO.ToString();
						System.Windows.Forms.Application.DoEvents();
						for(int i=0;i<dsXS_KSXX.Tables["XS_KSXX"].Rows.Count;i++)  
							strZKZ[i]=dsXS_KSXX.Tables["XS_KSXX"].Rows[i]["ZKZH"].ToString().Trim();
						// The total-progress thread starts only after i_TotalNO and lblTotal are
						// set. It starts the per-question bar thread itself and re-enables the
						// buttons at the end, which this handler does not do on the normal path.
						ProTotal=new System.Threading.Thread(new  System.Threading.ThreadStart(progressTotal));
						ProTotal.Start();
						ProTotal.IsBackground=true;
						for(int i=0;i<dsXS_KSXX.Tables["XS_KSXX"].Rows.Count;i++)
						{
							// Exam number of this candidate; it selects the exam-table row, the
							// question-bank tables and the exam folder.
							strKSH=dsXS_KSXX.Tables["XS_KSXX"].Rows[i]["KSH"].ToString().Trim();
							
							if(dsKS_KSXX.Tables[0].Rows.Count!=0)
							{
								// Only the first matching row's zfs is used.
								System.Data.DataRow[] myRows=dsKS_KSXX.Tables[0].Select("ksh='"+strKSH+"'");
								if(myRows.Length!=0)
									strZFS=myRows[0]["zfs"].ToString();
							}

							ExamneeId=dsXS_KSXX.Tables["XS_KSXX"].Rows[i]["ZKZH"].ToString().Trim();
							strRootPath=System.Windows.Forms.Application.StartupPath+"\\ExamPage\\"+strKSH+"\\";
							// i_FolderNO counts candidates that have started and i_currentNo,
							// below, counts those that have finished.
							i_FolderNO++;
							
							this.lblTotalGrogress.Text="正在对["+ExamneeId+"]号考生进行评分";
							// DoEvents lets the label repaint and other UI messages run while
							// marking continues on this thread; the progress threads marshal their
							// updates onto this same thread.
							System.Windows.Forms.Application.DoEvents();
							try
							{
								// A failure for one candidate is logged to rchDetail and counted,
								// and marking moves on to the next candidate.
								this.TestGrade(ExamneeId,strKSH);
							}
							catch(System.Exception ex)
							{
								failGrad++;
								this.rchDetail.Text+=ExamneeId+"号考生: "+ex.Message+"\n";
							}
						

							i_currentNo++;
							// pgbWhole's maximum is set by progressTotal through Invoke; each
							// finished candidate, failed or not, advances the bar by one.
							pgbWhole.Value+=1;
							this.lblCurrent.Text=System.Convert.ToString(i_currentNo);
							System.Windows.Forms.Application.DoEvents();
						}//向下

						this.picGif.Visible=false;
						// Both outcomes write the results file; they differ only in their messages
						// and in whether the details button is shown.
						if(failGrad>0)
						{
							System.Windows.Forms.MessageBox.Show("评分完毕,共发生"+failGrad.ToString()+"个错误!");
							this.rchDetail.Text+="以上共 "+failGrad.ToString()+" 个考生的评分出现异常!";
							this.btnDetail.Visible=true;
							// tblCj is attached to dsCj on the first run only, so a second run in the
							// same form writes the file again.
							if(tblCj.DataSet==null)
								dsCj.Tables.Add(tblCj);
							// The upload file name is the school code from GetXxdm followed by
							// temp.xml, for example 1234temp.xml, or -1temp.xml when no code is
							// found; the file is deleted and rewritten whole through crypt.
							System.IO.File.Delete(System.Windows.Forms.Application.StartupPath+"\\UpLoad\\"+this.GetXxdm()+"temp.xml");
							crypt.WriteXml(dsCj,System.Windows.Forms.Application.StartupPath+"\\UpLoad\\"+this.GetXxdm()+"temp.xml");
						}
						else
						{
							if(tblCj.DataSet==null)
								dsCj.Tables.Add(tblCj);
							System.IO.File.Delete(System.Windows.Forms.Application.StartupPath+"\\UpLoad\\"+this.GetXxdm()+"temp.xml");
							crypt.WriteXml(dsCj,System.Windows.Forms.Application.StartupPath+"\\UpLoad\\"+this.GetXxdm()+"temp.xml");
							System.Windows.Forms.MessageBox.Show("评分完毕!");
						}
					}
					else
					{
						// With no candidates, no progress thread was started, so the buttons are
						// re-enabled here.
						System.Windows.Forms.MessageBox.Show(this,"没有需要评分的考生！","提示",System.Windows.Forms.MessageBoxButtons.OK ,System.Windows.Forms.MessageBoxIcon.Information);
						btnGrade.Enabled=btnClose.Enabled=true;
						return;
					}
				}
			}
			catch
			{
				// Aborting the progress thread keeps it from re-enabling the buttons, so after an
				// aborted run only Close is enabled again.
				if(ProTotal!=null)
					ProTotal.Abort();	
				System.Windows.Forms.MessageBox.Show("评分意外终止!\n\n可能是试卷文件损坏,或无法查找试题库.");
				this.btnClose.Enabled=true;		
			}

		}
		#endregion

		#region 评分
		/// <summary>
		/// 评分
		/// </summary>
		/// <param name="ExamneeId"></param>
		private void TestGrade(string ExamneeId,string strKSH)
		{

            OSG = new Sun.WebExam.Classes.OperationClass();
			// Reads candidate ExamneeId's paper for exam strKSH into the shared doc field that
			// every scoring helper reads.
			doc=crypt.ReadAccess(ExamneeId,strKSH);
			nm = new System.Xml.XmlNamespaceManager(doc.NameTable);
			// The mxh prefix maps to the empty namespace URI, so the prefixed queries here and in
			// the helpers address the paper's unqualified elements.
			nm.AddNamespace("mxh","");
			// ZKZH and KSH on the root element give the candidate folder name and the
			// question-bank table to use; a missing KSH leaves KshNode null, the table lookup
			// below throws, and this candidate fails.
			System.Xml.XmlNode ZKZHNode=doc.DocumentElement.SelectSingleNode("@ZKZH",nm);	//准考证

			System.Xml.XmlNode KshNode=doc.DocumentElement.SelectSingleNode("@KSH",nm);      //考试号

			// The i-th TX attribute is taken to belong to the i-th child of the root. Every child
			// must therefore be a TM element carrying TX, in document order, or the question type
			// and the node scored fall out of step.
			System.Xml.XmlNodeList qtxNodes=doc.SelectNodes("/mxh:CJ_CJXQ/mxh:TM/@TX",nm);	//取得所有打题型节点
			System.Xml.XmlNodeList fsNodes=doc.SelectNodes("/mxh:CJ_CJXQ/mxh:TM/@FS",nm);	//取得所有打分数节点		
			System.Xml.XmlNodeList thNodes=doc.SelectNodes("/mxh:CJ_CJXQ/mxh:TM/@TH",nm);   //取得所有打题号节点
            // Before scoring, every question node gets DF set to 0 plus empty DA and KSDA. Append
            // replaces any of these left from an earlier marking of the same paper, so regrading
            // starts from zero, and a question that fails or has an unknown type keeps 0.
            for (int i = 0; i < doc.DocumentElement.ChildNodes.Count; i++)
            {

                doc.DocumentElement.ChildNodes[i].Attributes.Append(doc.CreateAttribute("DF"));		//加入DF得分属性
                doc.DocumentElement.ChildNodes[i].Attributes["DF"].Value = "0";						//初始为0

                doc.DocumentElement.ChildNodes[i].Attributes.Append(doc.CreateAttribute("DA"));		//加入DA标准答案属性

                doc.DocumentElement.ChildNodes[i].Attributes.Append(doc.CreateAttribute("KSDA"));	//加入KSDA为考生答案属性
            }

			// dsTK and dsOperation hold copies of this exam's tables only; Tables[name] gives null
			// for an unknown exam number, the Copy call then throws, and this candidate fails.
			if(dsTK.Tables.Count!=0)
				dsTK.Tables.Clear();
			dsTK.Tables.Add(dsExamTK.Tables[KshNode.Value].Copy());

			if(	this.dsOperation.Tables.Count!=0)
				this.dsOperation.Tables.Clear();

			this.dsOperation.Tables.Add(this.dsAllOperTK.Tables[KshNode.Value.Trim()].Copy());	//放置操作题目
            // Questions are dispatched on TX: 1 single choice, 2 multiple choice, 3 true/false, 4
            // fill-in, 5 operation; any other value leaves the question at 0.
            if (qtxNodes != null)
            {
			    for (int i = 0; i < qtxNodes.Count; i++)
			    {
				    if (qtxNodes[i].Value.Equals("1"))
				    {	//单选
                        // An exception in the choice, true/false or fill-in helpers is swallowed,
                        // and the question keeps whatever DF, DA and KSDA it already had, normally
                        // 0 and empty.
                        try
                        {
                            System.Xml.XmlNode ansNode = doc.DocumentElement.ChildNodes[i].SelectSingleNode("mxh:XXS/mxh:XX/@KSDA", nm);	//考生答案节点
                            System.Xml.XmlNode thNode = doc.DocumentElement.ChildNodes[i].SelectSingleNode("@TH", nm);	//题号节点
                            string ksda = "";
                            if (ansNode != null)
                                ksda = ansNode.Value.Trim();
                            string[] strReturn = this.AnswerChoice(ksda, thNode.Value.Trim(), i);
                            // The helper returns the raw mark text or 0.00; parsing and formatting
                            // store it with two decimals, so a mark of 5 is stored as 5.00.
                            doc.DocumentElement.ChildNodes[i].Attributes["DF"].Value = float.Parse(strReturn[0].ToString()).ToString("f2");
                            doc.DocumentElement.ChildNodes[i].Attributes["DA"].Value = strReturn[1];
                            doc.DocumentElement.ChildNodes[i].Attributes["KSDA"].Value = strReturn[2];
                        }
                        catch
                        {

                        }
				    }
				    else if (qtxNodes[i].Value.Equals("2"))
				    {	//多选
                        try
                        {
                            string[] strReturn = this.AnswerManyChoice(i);
                            doc.DocumentElement.ChildNodes[i].Attributes["DF"].Value = float.Parse(strReturn[0].ToString()).ToString("f2");
                            doc.DocumentElement.ChildNodes[i].Attributes["DA"].Value = strReturn[1];
                            doc.DocumentElement.ChildNodes[i].Attributes["KSDA"].Value = strReturn[2];
                        }
                        catch
                        {

                        }
				    }
				    else if (qtxNodes[i].Value.Equals("3"))
				    {	//判断

                        try
                        {
                            string[] strReturn = this.Judge(i);
                            doc.DocumentElement.ChildNodes[i].Attributes["DF"].Value = float.Parse(strReturn[0].ToString()).ToString("f2");
                            doc.DocumentElement.ChildNodes[i].Attributes["DA"].Value = strReturn[1];
                            doc.DocumentElement.ChildNodes[i].Attributes["KSDA"].Value = strReturn[2];
                        }
                        catch
                        {

                        }
				    }
				    else if (qtxNodes[i].Value.Equals("4"))
				    {	//填空题

                        try
                        {
                            this.FillBlank(i);
                        }
                        catch
                        {

                        }
				    }
				    else if (qtxNodes[i].Value.Equals("5"))
				    {	//操作题
                        try
                        {
                            // A question without ZSD throws here and is reported in a message box
                            // prefixed 089, and marking goes on with the next question.
                            strZSD = doc.DocumentElement.ChildNodes[i].Attributes["ZSD"].Value.ToString().Trim();
                            if (this.GetAttribute("WJ", i))
                            {
                                string appFileName = doc.DocumentElement.ChildNodes[i].Attributes["WJ"].Value;
                                // Doubled backslashes in WJ are collapsed first so that the split
                                // below sees single separators.
                                appFileName = appFileName.Replace(@"\\", @"\");
                                // For ZSD 4 only the first path segment is kept, so WJ abc\def.x
                                // yields {root}{ZKZH}\\abc joined with the verbatim two-backslash
                                // separator; for any other ZSD the whole WJ is appended after a
                                // single backslash.
                                if (strZSD == "4")
                                {
                                    string[] strRt = appFileName.Split('\\');
                                    strPath = this.strRootPath + ZKZHNode.Value + @"\\" + strRt[0];
                                }
                                else
                                {
                                    strPath = this.strRootPath + ZKZHNode.Value + @"\" + appFileName;
                                }

                                // Throws if the file is missing, which skips scoring this
                                // question; setting the attributes to Normal clears read-only and
                                // similar flags before the file is opened.
                                System.IO.File.SetAttributes(strPath, System.IO.FileAttributes.Normal);

                                this.OSG.Opreation(doc, this.dsOperation, i, strPath, strZSD);
                            }
                            else
                                this.OSG.Opreation(doc, this.dsOperation, i, strPath, strZSD);
                        }
                        catch (System.Exception error)
                        {
                            System.Windows.Forms.MessageBox.Show("089" + error.Message);
                        }
				    }
			    }
            }
			// The returned array is read by position: 0 goes to XJH and ZKZH, 1 to KSH, 2 to 5 to
			// XZT1, XZT2, TKT and PDT, 6 to both CZT and YYT, and 7 to both ZF and PercentScore.
			string[] returnStr=gc.StatAchievement(doc,ZKZHNode.Value,KshNode.Value,strZFS);

			System.Data.DataRow newRow=tblCj.NewRow();

			// ID is the same for every row.
			newRow["ID"]="1";
			newRow["XJH"]=returnStr[0].ToString();
			newRow["ZKZH"]=returnStr[0].ToString();
			newRow["KSH"]=returnStr[1].ToString();
			newRow["XZT1"]=returnStr[2].ToString();
			newRow["XZT2"]=returnStr[3].ToString();
			newRow["TKT"]=returnStr[4].ToString();
			newRow["PDT"]=returnStr[5].ToString();
			newRow["CZT"]=returnStr[6].ToString();
			newRow["YYT"]=returnStr[6].ToString();
			newRow["ZF"]=returnStr[7].ToString();
			// DJ holds the marking time as text in the current culture's format, and BZ holds the
			// school code, which GetXxdm queries once per candidate.
			newRow["DJ"]=System.DateTime.Now.ToString();
			newRow["BZ"]=this.GetXxdm();
			newRow["PercentScore"]=returnStr[7].ToString();

			tblCj.Rows.Add(newRow);
			
			// The marked paper, now carrying DF, DA and KSDA on each question, replaces the
			// candidate's .epp file; this folder comes from ExamneeId, while operation file paths
			// used ZKZH from the paper.
			System.IO.File.Delete(strRootPath+ExamneeId+"\\Paper_"+ExamneeId+".epp");
			crypt.Write(ref doc,strRootPath+ExamneeId+"\\Paper_"+ExamneeId+".epp");
		}
		/// <summary>
		/// 对考生模板进行评分(备用)
		/// </summary>
		/// <param name="ExamneeId"></param>
		private void TestGradeTemp(string ExamneeId,string strKSH)
		{
            // Identical to TestGrade except that the paper is read with crypt.ReadAccessTemp; any
            // change to question scoring or to the results row has to be made in both methods.
            OSG = new Sun.WebExam.Classes.OperationClass();
			doc=crypt.ReadAccessTemp(ExamneeId,strKSH);
			nm = new System.Xml.XmlNamespaceManager(doc.NameTable);
			nm.AddNamespace("mxh","");
			System.Xml.XmlNode ZKZHNode=doc.DocumentElement.SelectSingleNode("@ZKZH",nm);	//准考证

			System.Xml.XmlNode KshNode=doc.DocumentElement.SelectSingleNode("@KSH",nm);      //考试号

			System.Xml.XmlNodeList qtxNodes=doc.SelectNodes("/mxh:CJ_CJXQ/mxh:TM/@TX",nm);	//取得所有打题型节点
			System.Xml.XmlNodeList fsNodes=doc.SelectNodes("/mxh:CJ_CJXQ/mxh:TM/@FS",nm);	//取得所有打分数节点		
			System.Xml.XmlNodeList thNodes=doc.SelectNodes("/mxh:CJ_CJXQ/mxh:TM/@TH",nm);   //取得所有打题号节点

			//对节点进行插入属性DF、DA、KSDA操作
			for(int i=0;i<doc.DocumentElement.ChildNodes.Count;i++)
			{
				doc.DocumentElement.ChildNodes[i].Attributes.Append(doc.CreateAttribute("DF"));		//加入DF得分属性
				doc.DocumentElement.ChildNodes[i].Attributes["DF"].Value="0";						//初始为0

				doc.DocumentElement.ChildNodes[i].Attributes.Append(doc.CreateAttribute("DA"));		//加入DA标准答案属性

				doc.DocumentElement.ChildNodes[i].Attributes.Append(doc.CreateAttribute("KSDA"));	//加入KSDA为考生答案属性
			}

			if(dsTK.Tables.Count!=0)
				dsTK.Tables.Clear();
			// Same exam-table lookup as in TestGrade: an unknown exam number makes Copy throw and
			// fails the candidate.
			dsTK.Tables.Add(dsExamTK.Tables[KshNode.Value].Copy());

			if(	this.dsOperation.Tables.Count!=0)
				this.dsOperation.Tables.Clear();

			this.dsOperation.Tables.Add(this.dsAllOperTK.Tables[KshNode.Value.Trim()].Copy());	//放置操作题目

			if(qtxNodes!=null)
			{
				for(int i=0;i<qtxNodes.Count;i++)
				{
					if(qtxNodes[i].Value.Equals("1"))
					{	//单选
						try
						{
							System.Xml.XmlNode ansNode=doc.DocumentElement.ChildNodes[i].SelectSingleNode("mxh:XXS/mxh:XX/@KSDA",nm);	//考生答案节点
							System.Xml.XmlNode thNode=doc.DocumentElement.ChildNodes[i].SelectSingleNode("@TH",nm);	//题号节点
							string ksda="";
							if(ansNode!=null)
								ksda=ansNode.Value.Trim();
							string[] strReturn=this.AnswerChoice(ksda,thNode.Value.Trim(),i);
							doc.DocumentElement.ChildNodes[i].Attributes["DF"].Value=float.Parse(strReturn[0].ToString()).ToString("f2");
							doc.DocumentElement.ChildNodes[i].Attributes["DA"].Value=strReturn[1];
							doc.DocumentElement.ChildNodes[i].Attributes["KSDA"].Value=strReturn[2];
						}
						catch
						{

						}
					}
					else if(qtxNodes[i].Value.Equals("2"))
					{	//多选
						try
						{
							string[] strReturn=this.AnswerManyChoice(i);
							doc.DocumentElement.ChildNodes[i].Attributes["DF"].Value=float.Parse(strReturn[0].ToString()).ToString("f2");
							doc.DocumentElement.ChildNodes[i].Attributes["DA"].Value=strReturn[1];
							doc.DocumentElement.ChildNodes[i].Attributes["KSDA"].Value=strReturn[2];
						}
						catch
						{

						}
					}
					else if (qtxNodes[i].Value.Equals("3"))
					{	//判断

						try
						{
							string[] strReturn=this.Judge(i);
							doc.DocumentElement.ChildNodes[i].Attributes["DF"].Value=float.Parse(strReturn[0].ToString()).ToString("f2");
							doc.DocumentElement.ChildNodes[i].Attributes["DA"].Value=strReturn[1];
							doc.DocumentElement.ChildNodes[i].Attributes["KSDA"].Value=strReturn[2];
						}
						catch
						{

						}
					}
					else if(qtxNodes[i].Value.Equals("4"))
					{	//填空题

						try
						{
							this.FillBlank(i);
						}
						catch
						{

						}
					}
					else if(qtxNodes[i].Value.Equals("5"))
					{	//操作题
						try
						{
							this.strZSD=doc.DocumentElement.ChildNodes[i].Attributes["ZSD"].Value.ToString().Trim();
							if(this.GetAttribute("WJ",i))
							{
								string appFileName=doc.DocumentElement.ChildNodes[i].Attributes["WJ"].Value;
								appFileName=appFileName.Replace(@"\\",@"\");
								if(strZSD=="4")
								{
									string[] strRt=appFileName.Split('\\');
									this.strPath=this.strRootPath+ZKZHNode.Value+@"\\"+strRt[0];
								}
								else
								{
									this.strPath=this.strRootPath+ZKZHNode.Value+@"\"+appFileName;
								}

								System.IO.File.SetAttributes(this.strPath,System.IO.FileAttributes.Normal);

								this.OSG.Opreation(doc,this.dsOperation,i,this.strPath,strZSD);
							}
							else
								this.OSG.Opreation(doc,this.dsOperation,i,this.strPath,strZSD);
						}
						catch(System.Exception error)
						{
							System.Windows.Forms.MessageBox.Show("089"+error.Message);
						}
					}
				}
			}
			// Same positional mapping of StatAchievement's array onto the results columns as in
			// TestGrade.
			string[] returnStr=gc.StatAchievement(doc,ZKZHNode.Value,KshNode.Value,strZFS);

			System.Data.DataRow newRow=tblCj.NewRow();

			newRow["ID"]="1";
			newRow["XJH"]=returnStr[0].ToString();
			newRow["ZKZH"]=returnStr[0].ToString();
			newRow["KSH"]=returnStr[1].ToString();
			newRow["XZT1"]=returnStr[2].ToString();
			newRow["XZT2"]=returnStr[3].ToString();
			newRow["TKT"]=returnStr[4].ToString();
			newRow["PDT"]=returnStr[5].ToString();
			newRow["CZT"]=returnStr[6].ToString();
			newRow["YYT"]=returnStr[6].ToString();
			newRow["ZF"]=returnStr[7].ToString();
			newRow["DJ"]=System.DateTime.Now.ToString();
			newRow["BZ"]=this.GetXxdm();
			newRow["PercentScore"]=returnStr[7].ToString();
			this.tblCj.Rows.Add(newRow);
			
			// Overwrites the same Paper_{id}.epp file that TestGrade writes.
			System.IO.File.Delete(this.strRootPath+ExamneeId+"\\Paper_"+ExamneeId+".epp");
			this.crypt.Write(ref doc,this.strRootPath+ExamneeId+"\\Paper_"+ExamneeId+".epp");
		}
		#endregion

		/// <summary>
		/// 读取学校代码
		/// </summary>
		/// <returns></returns>
		private string GetXxdm()
		{
			string strReturn="";
			string strSql="select xxdm from xx_kdxx";
			// A null result yields -1, which then appears in the upload file name and in the BZ
			// column.
			object obj=this.ldb.ExecuteScalar(strSql);
			if(obj!=null)
				strReturn=obj.ToString();
			else 
				strReturn="-1";
			return strReturn;
		}

		#region 单选操作
		/// <summary>
		/// 单选操作
		/// </summary>
		/// <param name="count"></param>
		private string[] AnswerChoice(string strStuentAnswer,string strTH,int count)
		{
			// Result triple: [0] mark text, [1] key, [2] candidate answer. IniData presets 0.00,
			// an empty key and the answer, and that is returned unchanged when the bank has no row
			// for TH.
			string[] strAns=new string[3];
			string strAs="";
			this.IniData(strAns,strAs,strStuentAnswer);

			if(dsTK.Tables.Count!=0)
			{
				if(dsTK.Tables[0].Rows.Count!=0)
				{
					// The key row is found by question number, and only the first match is used.
					System.Data.DataRow[] drs=dsTK.Tables[0].Select("TH='"+strTH.Trim()+"'");
					if(drs.Length!=0)
					{
					
						strAs=drs[0]["DA"].ToString().Trim();
						// Exact, case-sensitive comparison with the trimmed key, so key B with
						// answer b scores 0.
						if(strAs.Equals(strStuentAnswer))
						{
							// FS is returned untrimmed; the caller parses and formats it.
							strAns[0]=((System.Xml.XmlNode)this.doc.DocumentElement.ChildNodes[count].Attributes["FS"]).Value.ToString();
							strAns[1]=strAs;
							strAns[2]=strStuentAnswer;
						}
						else
						{
							strAns[0]="0.00";
							strAns[1]=strAs;
							strAns[2]=strStuentAnswer;
						}
					}
					
				}
			}
			return strAns;
		}

		#region 初始化数据
		/// <summary>
		/// Fills a three-slot result array in place; strAs arrives by value, so the caller's empty
		/// key is what lands in slot 1.
		/// </summary>
		private void IniData(string[] strAns,string strAs,string strStudentAs)
		{
			strAns[0]="0.00";
			strAns[1]=strAs;
			strAns[2]=strStudentAs;

		}
		#endregion
		#endregion

		#region 多选操作







		/// <summary>
		/// 多选题评分
		/// </summary>
		/// <param name="count"></param>
		private string[] AnswerManyChoice(int count)
		{
			string[] strAns=new string[3];
			// Every KSDA under the question's options is joined in document order without
			// separators, so options A and C give AC.
			System.Xml.XmlNodeList thNodes=doc.DocumentElement.ChildNodes[count].SelectNodes("mxh:XXS/mxh:XX/@KSDA",nm);	//考生答案节点
			System.Xml.XmlNode t=doc.DocumentElement.ChildNodes[count].SelectSingleNode("@TH",nm);						    //题号节点

			string StuAnswer="";													//学生答案
			string strAs="";
			if(thNodes.Count!=0)
			{
				for(int t_i=0;t_i<thNodes.Count;t_i++)
				{
					StuAnswer+=
						thNodes[t_i].Value.Trim();
				}

			}

			IniData(strAns,strAs,StuAnswer);

			// An empty bank returns 0.00 with an empty key.
			if(dsTK.Tables.Count==0)
			{
				strAns[0]=int.Parse("0").ToString("f2");
				strAns[1]=strAs;
				strAns[2]=StuAnswer;
				return strAns;
			}

			else
			{
				if(dsTK.Tables[0].Rows.Count!=0)
				{
					
					System.Data.DataRow[] rows=dsTK.Tables[0].Select("TH='"+t.Value.Trim()+"'");
					if(rows.Length!=0)
					{

						strAs=rows[0]["DA"].ToString().Trim();

						string strScore=((System.Xml.XmlNode)this.doc.DocumentElement.ChildNodes[count].Attributes["FS"]).Value.ToString().Trim();

						// An exact string match gives full marks. Any other answer of one up to
						// key-length characters goes to the subset check, so CA against key AC
						// still earns 2/2 of the mark.
						if(strAs.Equals(StuAnswer))
						{
							strAns[0]=float.Parse(strScore).ToString("f2");
							strAns[1]=strAs;
							strAns[2]=StuAnswer;
							return strAns;
						}
						else if(StuAnswer.Length>0 && StuAnswer.Length<=strAs.Length)		//多选题中标准答案可能是8个
						{
							if(this.AnswerCompare(StuAnswer,strAs))						//只要有正确选项,按正确答案个数得分
							{
								// The score grows with the number of options picked, not with how
								// many of them are right. Example: key "ABCD", answer "AB", 4
								// points gives 2/4*4 = 2.00; a mark of 4.5 gives 2.25.
								float fScore=((float)StuAnswer.Length)/((float)strAs.Length)*float.Parse(strScore);
								strAns[0]=fScore.ToString("f2");
								strAns[1]=strAs;
								strAns[2]=StuAnswer;
							}
							else								
							{
								strAns[0]=int.Parse("0").ToString("f2");
								strAns[1]=strAs;
								strAns[2]=StuAnswer;
							}
						}
						else
						{
							// Empty answers and answers longer than the key score 0.
							strAns[0]=int.Parse("0").ToString("f2");
							strAns[1]=strAs;
							strAns[2]=StuAnswer;
						}
					}
				}

				return strAns;
			}
		}

		/// <summary>
		/// True when every character of the candidate answer occurs somewhere in the key: AD
		/// against ABCD is true and AE is false. An empty answer gives 0 == 0 and true, but
		/// AnswerManyChoice never passes one.
		/// </summary>
		private bool AnswerCompare(string strKSDA,string strDA)
		{
			int rightAnswer=0;
			for(int i=0;i<strKSDA.Length;i++)
			{
				for(int j=0;j<strDA.Length;j++)
					if(strKSDA[i].ToString().Trim().Equals(strDA[j].ToString().Trim()))
					{rightAnswer++;break;}
			}
			if(rightAnswer==strKSDA.Length)
					return true;
			else
				return false;
			
		}
		#endregion



		/// <summary>
		/// 填空题
		/// </summary>
		/// <param name="count"></param>
		private void FillBlank(int count)
		{
			// One KSDA per blank in document order; strStu keeps them for matching, and StuAnswer
			// joins them with commas, so a and b give a,b.
			System.Xml.XmlNodeList thNodes=doc.DocumentElement.ChildNodes[count].SelectNodes("mxh:XXS/mxh:XX/@KSDA",nm);	//考生答案节点
			System.Xml.XmlNode t=doc.DocumentElement.ChildNodes[count].SelectSingleNode("@TH",nm);						    //题号节点


			string StuAnswer="";													//学生答案
			string strAnswer="";

			string[] strStu=null;          //用于保存学生的答案

			int i_c=0;				//填空个数.

			this.i_FillBAright=0;


			// The blank count includes XX elements without a KSDA attribute, so unanswered blanks
			// still lower the ratio used in Score.
			i_c=doc.DocumentElement.ChildNodes[count].SelectNodes("mxh:XXS/mxh:XX",nm).Count;

			strStu=new string[thNodes.Count];

			if(thNodes.Count!=0)
			{
				for(int j=0;j<thNodes.Count;j++)
				{
					strStu[j]=(thNodes[j].Value.Trim().Length >0)? thNodes[j].Value.Trim():"";
					if(j>0 && j<thNodes.Count)
					{	
						StuAnswer+=","+thNodes[j].Value.Trim();
					}
					else
					{	
						StuAnswer+=thNodes[j].Value.Trim();
					}
				}
			}
			else
			{
				for(int j=0;j<thNodes.Count;j++)
				{
					strStu[j]="";
				}
			}

			//开始取标准答案
			if(dsTK.Tables.Count!=0)
			{
				if(dsTK.Tables[0].Rows.Count!=0)
				{

					System.Data.DataRow[] rows=dsTK.Tables[0].Select("TH='"+t.Value.Trim()+"'");

					if(rows.Length!=0)
					{
						//循环匹配
						string strYN=rows[0]["DA"].ToString().Trim();	//规则 是否区分大小写 1区分 0 不区分

						string[] strDA=new string[4];					//申明正确的答案.

						// At most four keyed blanks are read, and empty columns become empty
						// strings. The DA text written back puts a space before each key, so keys
						// a, b and two empty ones give " a b  ".
						string[] strColumnName={"XX1","XX2","XX3","XX4"};
						for(int j=0;j<strDA.Length;j++)
						{
							strDA[j]=(rows[0][strColumnName[j]].ToString().Trim().Length >0)? rows[0][strColumnName[j]].ToString().Trim():"";

							strAnswer=strAnswer+" "+ strDA[j];

						}

						string strScore=((System.Xml.XmlNode)this.doc.DocumentElement.ChildNodes[count].Attributes["FS"]).Value.ToString().Trim();

						// strStu is sized from the answer nodes, so this is false only when the
						// question has no KSDA at all, and Score is then called with no correct
						// blanks.
						if(strStu.Length!=0)				//考到学生有空白的,那么要匹配
						{

							// Rule 1 matches blank j against key j only, through FillBAnswerSign,
							// which ignores case; any other rule value passes all four keys to
							// FillB for each answer. Empty answers are skipped in both branches.
							if(strYN=="1")			//完全匹配
							{
								for(int j=0;j<strStu.Length;j++)
								{
									if(strStu[j].Length!=0)
										FillBAnswerSign(strStu[j].Trim(),strDA[j]);
								}
							}
							else					//模糊匹配
							{
								this.strIndex=new string[]{"","","",""};
								for(int j=0;j<strStu.Length;j++)
								{
									if(strStu[j].Length!=0)
										FillB(strStu[j].Trim(),strDA);
								}
							}

						}
						// Score writes DF, DA and KSDA; nothing is written when the bank has no
						// row for TH, which leaves the defaults set in TestGrade.
						this.Score(this.i_FillBAright,i_c,count,strAnswer,StuAnswer);
					}
				}
			}

		}
		/// <summary>
		/// 对填空题评分
		/// </summary>
		/// <param name="i_True"></param>
		/// <param name="i_C"></param>
		/// <param name="i_count"></param>
		/// <param name="strDA"></param>
		private void Score(int i_True,int i_C,int i_count,string strDA,string strKSDA)
		{
			if(i_True>0)
			{
				// Partial credit is right blanks over total blanks times the full mark. Example: 2
				// of 4 blanks on a 6-point question gives 2/4*6 = 3.00, and on a 2.5-point one 1.25.
				float f=((float)i_True)/((float)i_C)*float.Parse(((System.Xml.XmlNode)this.doc.DocumentElement.ChildNodes[i_count].Attributes["FS"]).Value);

				doc.DocumentElement.ChildNodes[i_count].Attributes["DF"].Value=f.ToString("f2");	//得分属性
				doc.DocumentElement.ChildNodes[i_count].Attributes["DA"].Value=strDA;				//标答属性
				doc.DocumentElement.ChildNodes[i_count].Attributes["KSDA"].Value=strKSDA;			//考生答案属性

			}
			else
			{
				// With no correct blanks the mark is 0.00, but the key and answer text are still
				// recorded.
				doc.DocumentElement.ChildNodes[i_count].Attributes["DA"].Value=strDA;
				doc.DocumentElement.ChildNodes[i_count].Attributes["DF"].Value="0.00";
				doc.DocumentElement.ChildNodes[i_count].Attributes["KSDA"].Value=strKSDA;
			}

		}

		/// <summary>
		/// 对填空题进行确切匹配
		/// </summary>
		/// <param name="strKSDA">考生的单个答案</param>
		/// <param name="strDA">标准答案如a,b,c该种格式</param>
		private void FillBAnswerSign(string strKSDA,string strDA)
		{
			// The key for one blank may list alternatives separated by commas. The answer counts
			// once if it equals any of them, ignoring case and surrounding spaces: key
			// colour,color with answer COLOR adds 1.
			string[] strMyDa=strDA.Split(',');

			for(int i=0;i<strMyDa.Length;i++)
			{
				if(strMyDa[i]==null)
					strMyDa[i]="";

				if(strKSDA.Trim().ToUpper().Equals(strMyDa[i].Trim().ToUpper()))
				{
					this.i_FillBAright++;
					// Stopping at the first match keeps one blank from counting twice.
					break;
				}

			}
		}
		#region 判断题
		/// <summary>
		/// 判断题
		/// </summary>
		/// <param name="count"></param>
		private string[] Judge(int count)
		{
			string[] strAns=new string[3];
			// Only the first KSDA under the question is read.
			System.Xml.XmlNode KsdaNode=doc.DocumentElement.ChildNodes[count].SelectSingleNode("mxh:XXS/mxh:XX/@KSDA",nm);
			System.Xml.XmlNode thNode=doc.DocumentElement.ChildNodes[count].SelectSingleNode("@TH",nm);

			string StudentAnswer="";
			if(KsdaNode!=null)
				StudentAnswer=KsdaNode.Value;
			string strAs="";
			this.IniData(strAns,strAs,StudentAnswer);


			// Both empty-bank cases return 0.00 with an empty key.
			if(dsTK.Tables.Count==0)
			{

				strAns[0]="0.00";
				strAns[1]=strAs;
				strAns[2]=StudentAnswer;
				return strAns;
			}

			
			else
			{
				if(dsTK.Tables[0].Rows.Count==0)
				{

					strAns[0]="0.00";
					strAns[1]=strAs;
					strAns[2]=StudentAnswer;
					return strAns;
				}


				else
				{

					System.Data.DataRow[] rows=dsTK.Tables[0].Select("TH='"+thNode.Value+"'");
					if(rows.Length!=0)
					{
						strAs=rows[0]["DA"].ToString().Trim();
						// Trimmed, case-sensitive comparison; KSDA is returned untrimmed, so the
						// stored answer keeps any spaces.
						if(strAs.Equals(StudentAnswer.Trim()))
						{
							strAns[0]=((System.Xml.XmlNode)this.doc.DocumentElement.ChildNodes[count].Attributes["FS"]).Value.ToString();
							strAns[1]=strAs;
							strAns[2]=StudentAnswer;
						}
						else
						{
							strAns[0]="0.00";
							strAns[1]=strAs;
							strAns[2]=StudentAnswer;
						}
					}


					return strAns;
				}

			}
		}
		#endregion

	
	
		/// <summary>
		/// 查看进度条
		/// </summary>
		private void ProgressTitle()
		{
			// 进度条和标签都在界面线程上改(Invoke);窗口已关时不再改
			try{pgbTitle.Invoke(new System.Windows.Forms.MethodInvoker(delegate{
			pgbTitle.Maximum=80;
			pgbTitle.Minimum=0;
			pgbTitle.Value=pgbTitle.Minimum;}));}
			catch(System.InvalidOperationException){return;}
			// Sweeps the bar from 0 to 79 and back with no delay between steps, as feedback that
			// work is going on. On reaching 79 it stops if every candidate has finished and
			// otherwise restarts from 0.
			while(pgbTitle.Value<pgbTitle.Maximum)
			{
				if(pgbTitle.Value==79)
				{
					// i_currentNo is advanced by the click handler after each candidate, so the
					// label changes only after the last one completes.
					if(i_currentNo==i_TotalNO)
					{
						try{lblSubjectProgress.Invoke(new System.Windows.Forms.MethodInvoker(delegate{this.lblSubjectProgress.Text="评分完毕";}));}
						catch(System.InvalidOperationException){}
						break;
					}
					try{pgbTitle.Invoke(new System.Windows.Forms.MethodInvoker(delegate{pgbTitle.Value=0;}));}
					catch(System.InvalidOperationException){break;}
				}
				// 在界面线程上推进进度条(Windows下跨线程改控件本由界面线程执行;Mono下在工作线程上改会与界面的绘制冲突)
				try{pgbTitle.Invoke(new System.Windows.Forms.MethodInvoker(delegate{pgbTitle.Value+=1;}));}
				catch(System.InvalidOperationException){break;}
			}
		}

		/// <summary>
		/// 总进度条
		/// </summary>
		private void progressTotal()
		{
			// 控件都在界面线程上改(Invoke);窗口已关时不再改
			try
			{
				// pgbWhole.Maximum must be set before the loop that reads it; i_TotalNO was set by
				// the click handler before this thread started.
				this.Invoke(new System.Windows.Forms.MethodInvoker(delegate{
				pgbWhole.Maximum=i_TotalNO;
				pgbWhole.Minimum=0;}));

				// The per-question bar runs on a thread of its own.
				System.Threading.Thread th=new System.Threading.Thread(new System.Threading.ThreadStart(ProgressTitle));
				th.Start();
				th.IsBackground=true;
				// Polls every 50 ms and invokes DoEvents on the window's thread on each pass.
				while(pgbWhole.Value<pgbWhole.Maximum)
				{
					System.Threading.Thread.Sleep(50);
					// The loop ends once the last candidate has started, even before that candidate
					// has been marked. The buttons are then enabled again on the window's thread.
					if(i_FolderNO==i_TotalNO)
					{
						this.Invoke(new System.Windows.Forms.MethodInvoker(delegate{this.lblTotalGrogress.Text="所有考生都已评完";}));
						break;
					}
					this.Invoke(new System.Windows.Forms.MethodInvoker(System.Windows.Forms.Application.DoEvents));
				}
				// Reached both when the last candidate has started and when pgbWhole fills first;
				// the catch below ends the thread quietly if Invoke fails.
				this.Invoke(new System.Windows.Forms.MethodInvoker(delegate{btnGrade.Enabled=btnClose.Enabled=true;}));
			}
			catch(System.InvalidOperationException){}
		}


		/// <summary>
		/// 取得属性值
		/// </summary>
		/// <param name="strAttributeName">属性名</param>
		/// <param name="cou">题序</param>
		/// <returns>true 如果存在</returns>
		private bool GetAttribute(string strAttributeName,int cou)
		{
			bool flag=false;
			// Linear scan of the question node's attributes by exact, case-sensitive name.
			for(int i=0;i<this.doc.DocumentElement.ChildNodes[cou].Attributes.Count;i++)
				if(this.doc.DocumentElement.ChildNodes[cou].Attributes[i].Name==strAttributeName)
				{
					flag=true;
					break;
				}
			return flag;
		}

		private void btnDetail_Click(object sender, System.EventArgs e)
		{
			// Toggles between the short layout and one tall enough to show rchDetail below the
			// buttons; any other height goes to the short one.
			if(this.Height==296)
				this.Height=376;
			else this.Height=296;
		}

		private void formMove_changeSize(int sysCom,System.Windows.Forms.Cursor currType)
		{
			// currType is shown while the message is handled; SendMessage returns only after the
			// window has handled it, so the default cursor comes back afterwards.
			this.Cursor=currType;
			ReleaseCapture();
			SendMessage(this.Handle,0x112,sysCom,0);
			this.Cursor=System.Windows.Forms.Cursors.Default;
		}

		private void panel5_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Forwards its fixed command value together with the four-way arrow cursor.
			this.formMove_changeSize(0xf012,System.Windows.Forms.Cursors.SizeAll);
		}

		/// <summary>
		/// Same flow as btnGrade_Click, but each candidate is marked with TestGradeTemp; the
		/// counters, threads, failure log and upload file are shared, so both buttons write the
		/// same upload file.
		/// </summary>
		private void btnGradeTemp_Click(object sender, System.EventArgs e)
		{
			string ExamneeId="";
			int failGrad=0;				// 失败评分的人数
			System.Threading.Thread ProTotal=null;
			try
			{
				i_TotalNO=0;	
				i_FolderNO=0;	
				i_currentNo=0;	
				pgbWhole.Value=0;
				dsXS_KSXX=gc.QueryKSXX();				//从Xml内存数据库取出试题
				gc.DeleteAchivement(dsXS_KSXX);				//删除以前的成绩
				// 设置按纽不可用
				btnGrade.Enabled=btnClose.Enabled=false;

				// 评分
				if (dsXS_KSXX.Tables.Count >0) 
				{
					if(dsXS_KSXX.Tables["XS_KSXX"].Rows.Count >0)
					{
						this.picGif.Visible=true;
						strZKZ=new string[dsXS_KSXX.Tables["XS_KSXX"].Rows.Count];
						i_TotalNO=dsXS_KSXX.Tables["XS_KSXX"].Rows.Count;
						this.lblTotal.Text="/"+i_TotalNO.ToString();
						System.Windows.Forms.Application.DoEvents();
						for(int i=0;i<dsXS_KSXX.Tables["XS_KSXX"].Rows.Count;i++)  
							strZKZ[i]=dsXS_KSXX.Tables["XS_KSXX"].Rows[i]["ZKZH"].ToString().Trim();
						ProTotal=new System.Threading.Thread(new  System.Threading.ThreadStart(progressTotal));
						ProTotal.Start();
						ProTotal.IsBackground=true;
						for(int i=0;i<dsXS_KSXX.Tables["XS_KSXX"].Rows.Count;i++)
						{
							strKSH=dsXS_KSXX.Tables["XS_KSXX"].Rows[i]["KSH"].ToString().Trim();

							if(dsKS_KSXX.Tables[0].Rows.Count!=0)
							{
								System.Data.DataRow[] myRows=dsKS_KSXX.Tables[0].Select("ksh='"+strKSH+"'");
								if(myRows.Length!=0)
									strZFS=myRows[0]["zfs"].ToString();
							}

							ExamneeId=dsXS_KSXX.Tables["XS_KSXX"].Rows[i]["ZKZH"].ToString().Trim();
							strRootPath=System.Windows.Forms.Application.StartupPath+"\\ExamPage\\"+strKSH+"\\";
							i_FolderNO++;

							this.lblTotalGrogress.Text="正在对["+ExamneeId+"]号考生进行评分";
							System.Windows.Forms.Application.DoEvents();
							try
							{
								// Failures here are logged and counted exactly as in
								// btnGrade_Click.
								this.TestGradeTemp(ExamneeId,strKSH);
							}
							catch(System.Exception ex)
							{
								failGrad++;
								this.rchDetail.Text+=ExamneeId+"号考生: "+ex.Message+"\n";
							}


							i_currentNo++;
							pgbWhole.Value+=1;
							this.lblCurrent.Text=System.Convert.ToString(i_currentNo);
							System.Windows.Forms.Application.DoEvents();
						}//向下

						this.picGif.Visible=false;
						if(failGrad>0)
						{
							System.Windows.Forms.MessageBox.Show("评分完毕,共发生"+failGrad.ToString()+"个错误!");
							this.rchDetail.Text+="以上共 "+failGrad.ToString()+" 个考生的评分出现异常!";
							this.btnDetail.Visible=true;
							// tblCj is attached to dsCj on the first write only, as in
							// btnGrade_Click.
							if(tblCj.DataSet==null)
								dsCj.Tables.Add(tblCj);

							System.IO.File.Delete(System.Windows.Forms.Application.StartupPath+"\\UpLoad\\"+this.GetXxdm()+"temp.xml");
							crypt.WriteXml(dsCj,System.Windows.Forms.Application.StartupPath+"\\UpLoad\\"+this.GetXxdm()+"temp.xml");
						}
						else
						{
							if(tblCj.DataSet==null)
								dsCj.Tables.Add(tblCj);

							System.IO.File.Delete(System.Windows.Forms.Application.StartupPath+"\\UpLoad\\"+this.GetXxdm()+"temp.xml");
							crypt.WriteXml(dsCj,System.Windows.Forms.Application.StartupPath+"\\UpLoad\\"+this.GetXxdm()+"temp.xml");
							System.Windows.Forms.MessageBox.Show("评分完毕!");
						}
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(this,"没有需要评分的考生！","提示",System.Windows.Forms.MessageBoxButtons.OK ,System.Windows.Forms.MessageBoxIcon.Information);
						btnGrade.Enabled=btnClose.Enabled=true;
						return;
					}
				}
			}
			catch
			{
				if(ProTotal!=null)
					ProTotal.Abort();	
				System.Windows.Forms.MessageBox.Show("评分意外终止!\n\n可能是试卷文件损坏,或无法查找试题库.");
				this.btnClose.Enabled=true;		
			}
		}
	}
}
