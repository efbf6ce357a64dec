/*
 * Prints admission tickets for one chosen student number or as a batch, and leaves the printing
 * itself to PaperClass. On load it fills both combos and a one-candidate preview from PaperClass
 * data. The buttons then pass the combos, and the exam check box, to PaperClass, which reads the
 * current selection from them. A load failure is shown as a message and leaves the form empty.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace Sun.WebExam
{
	/// <summary>
	/// 打印准考证：按学籍号个别打印，或批量打印(所有考生，或勾选后只打印所选考试的考生)
	/// </summary>
	public class FmPrintExamNo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cbbXJH;
		private System.Windows.Forms.Button btnOne;
		public System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.ComboBox cbbKSH;
		private System.Windows.Forms.Button btnBatch;
		private System.Windows.Forms.Label lblPreview;
		private System.Windows.Forms.PictureBox picPhoto;
		private System.Windows.Forms.Button btnExit;

		/// <summary>
		/// A single PaperClass instance serves loading, preview and both print actions for the life
		/// of the form.
		/// </summary>
		private PaperClass paper = new PaperClass();

		public FmPrintExamNo()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cbbXJH = new System.Windows.Forms.ComboBox();
			this.btnOne = new System.Windows.Forms.Button();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.cbbKSH = new System.Windows.Forms.ComboBox();
			this.btnBatch = new System.Windows.Forms.Button();
			this.lblPreview = new System.Windows.Forms.Label();
			this.picPhoto = new System.Windows.Forms.PictureBox();
			this.btnExit = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1 个别打印
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.cbbXJH, this.btnOne });
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Size = new System.Drawing.Size(400, 56);
			this.groupBox1.Text = "个别打印";
			this.label1.Location = new System.Drawing.Point(12, 24);
			this.label1.Size = new System.Drawing.Size(56, 20);
			this.label1.Text = "学籍号：";
			this.cbbXJH.Location = new System.Drawing.Point(72, 20);
			this.cbbXJH.Name = "cbbXJH";
			this.cbbXJH.Size = new System.Drawing.Size(200, 20);
			this.btnOne.Location = new System.Drawing.Point(296, 18);
			this.btnOne.Name = "btnOne";
			this.btnOne.Size = new System.Drawing.Size(88, 24);
			this.btnOne.Text = "个别打印";
			this.btnOne.Click += new System.EventHandler(this.btnOne_Click);
			// 
			// groupBox2 批量打印
			// 
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] { this.checkBox1, this.cbbKSH, this.btnBatch });
			this.groupBox2.Location = new System.Drawing.Point(8, 72);
			this.groupBox2.Size = new System.Drawing.Size(400, 56);
			this.groupBox2.Text = "批量打印";
			this.checkBox1.Location = new System.Drawing.Point(12, 22);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(60, 20);
			this.checkBox1.Text = "考试";
			this.cbbKSH.Location = new System.Drawing.Point(72, 20);
			this.cbbKSH.Name = "cbbKSH";
			this.cbbKSH.Size = new System.Drawing.Size(200, 20);
			this.btnBatch.Location = new System.Drawing.Point(296, 18);
			this.btnBatch.Name = "btnBatch";
			this.btnBatch.Size = new System.Drawing.Size(88, 24);
			this.btnBatch.Text = "批量打印";
			this.btnBatch.Click += new System.EventHandler(this.btnBatch_Click);
			// 
			// groupBox3 预览
			// 
			this.groupBox3.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblPreview, this.picPhoto });
			this.groupBox3.Location = new System.Drawing.Point(8, 136);
			this.groupBox3.Size = new System.Drawing.Size(400, 150);
			this.groupBox3.Text = "准考证预览";
			this.lblPreview.Location = new System.Drawing.Point(12, 20);
			this.lblPreview.Name = "lblPreview";
			this.lblPreview.Size = new System.Drawing.Size(280, 120);
			this.picPhoto.Location = new System.Drawing.Point(300, 20);
			this.picPhoto.Name = "picPhoto";
			this.picPhoto.Size = new System.Drawing.Size(88, 120);
			this.picPhoto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// btnExit
			// 
			this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnExit.Location = new System.Drawing.Point(320, 294);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(88, 24);
			this.btnExit.Text = "退出";
			// 
			// FmPrintExamNo
			// 
			this.CancelButton = this.btnExit;
			this.ClientSize = new System.Drawing.Size(416, 326);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.groupBox1, this.groupBox2, this.groupBox3, this.btnExit });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "FmPrintExamNo";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "打印准考证";
			this.Load += new System.EventHandler(this.FmPrintExamNo_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void FmPrintExamNo_Load(object sender, System.EventArgs e)
		{
			try
			{
				DataSet ds = paper.LoadData();
				cbbXJH.DisplayMember = "xjh";
				cbbXJH.DataSource = ds.Tables["XJH"];
				// The exam combo shows the exam name but carries the exam code as its value.
				cbbKSH.DisplayMember = "ksmc";
				cbbKSH.ValueMember = "ksh";
				cbbKSH.DataSource = ds.Tables["KSH"];
				ShowPreview(paper.LoadOneData().Tables["preview"]);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// 预览第一个考生的准考证内容和照片
		/// </summary>
		private void ShowPreview(DataTable dt)
		{
			// An empty preview table leaves the label blank and the picture box empty.
			if (dt.Rows.Count == 0) return;
			DataRow dr = dt.Rows[0];
			lblPreview.Text = "学籍号：" + dr["xjh"].ToString().Trim() + "\n准考证号：" + dr["zkzh"].ToString().Trim()
				+ "\n考点代码：" + dr["xxdm"].ToString().Trim() + "\n姓名：" + dr["xm"].ToString().Trim() + "  性别：" + dr["xb"].ToString().Trim()
				+ "\n考场：" + dr["kcmc"].ToString().Trim() + "  座位号：" + dr["zwh"].ToString().Trim()
				+ "\n考试时间：" + dr["kssj"].ToString().Trim() + " - " + dr["jssj"].ToString().Trim();
			// The as cast yields null when the photo column holds DBNull, so a candidate without a
			// photo skips the image.
			byte[] photo = dr["zp"] as byte[];
			if (photo != null && photo.Length > 0)
			{
				try
				{
					// Photo bytes that do not form a readable image are ignored, and the preview
					// then shows no picture.
					picPhoto.Image = System.Drawing.Image.FromStream(new MemoryStream(photo));
				}
				catch { }
			}
		}

		private void btnOne_Click(object sender, System.EventArgs e)
		{
			paper.PrintOnePaper(cbbXJH);
		}

		private void btnBatch_Click(object sender, System.EventArgs e)
		{
			// The check box is passed along so PaperClass can choose between all candidates and
			// only those of the exam selected in cbbKSH.
			paper.PrintBatchPaper(checkBox1, cbbKSH);
		}
	}
}
