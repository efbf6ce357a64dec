/*
 * Loads every student record into a read-only view sorted by xjh, shows it in a grid, and prints
 * it as a paged roster through one PrintDocument shared by the preview and print buttons.
 * BeginPrint resets printRow and printPage at the start of each pass. Each PrintPage call then
 * draws as many rows as fit and sets HasMorePages, so the printing system calls it again for the
 * rows that remain. This is why a preview followed by a print starts again from the first row.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Sun.WebExam
{
	/// <summary>
	/// 打印考生名单：列出考生信息，经 PrintDocument 打印预览和打印（学籍号、准考证号、姓名、性别、类别）。
	/// </summary>
	public class FmStudentInforPrint : System.Windows.Forms.Form
	{
		private StudentClass student=new StudentClass();
		private DataView dv=null;
		private int printRow=0;//下一个要打印的行
		private int printPage=0;//已打印的页数
		/// <summary>
		/// headers has one more entry than columns, for the row number, so column i uses
		/// headers[i+1] and widths[i+1]; widths are fractions of the page width and add up to 1.0.
		/// </summary>
		private string[] columns={"xjh","zkzh","xm","xb","bjmc"};
		private string[] headers={"序号","学籍号","准考证号","姓名","性别","类别"};
		private float[] widths={0.08f,0.22f,0.22f,0.18f,0.1f,0.2f};
		private System.Windows.Forms.DataGrid dgList;
		private System.Windows.Forms.Button btnPreview;
		private System.Windows.Forms.Button btnPrint;
		private System.Windows.Forms.Button btnExit;
		private System.Drawing.Printing.PrintDocument printDocument1;
		private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
		private System.Windows.Forms.PrintDialog printDialog1;

		public FmStudentInforPrint()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.dgList=new System.Windows.Forms.DataGrid();
			this.btnPreview=new System.Windows.Forms.Button();
			this.btnPrint=new System.Windows.Forms.Button();
			this.btnExit=new System.Windows.Forms.Button();
			this.printDocument1=new System.Drawing.Printing.PrintDocument();
			this.printPreviewDialog1=new System.Windows.Forms.PrintPreviewDialog();
			this.printDialog1=new System.Windows.Forms.PrintDialog();
			((System.ComponentModel.ISupportInitialize)(this.dgList)).BeginInit();
			this.SuspendLayout();
			this.dgList.CaptionText="考生名单";
			this.dgList.Location=new System.Drawing.Point(8,8);
			this.dgList.Size=new System.Drawing.Size(576,360);
			this.dgList.ReadOnly=true;
			DataGridTableStyle style=new DataGridTableStyle();
			style.MappingName="XS_KSXX";
			for(int i=0;i<columns.Length;i++)
			{
				DataGridTextBoxColumn column=new DataGridTextBoxColumn();
				column.MappingName=columns[i];
				column.HeaderText=headers[i+1];
				column.Width=100;
				column.NullText="";
				style.GridColumnStyles.Add(column);
			}
			this.dgList.TableStyles.Add(style);
			this.btnPreview.Text="打印预览";
			this.btnPreview.Location=new System.Drawing.Point(332,376);
			this.btnPreview.Size=new System.Drawing.Size(80,25);
			this.btnPreview.Click+=new System.EventHandler(this.btnPreview_Click);
			this.btnPrint.Text="打印";
			this.btnPrint.Location=new System.Drawing.Point(418,376);
			this.btnPrint.Size=new System.Drawing.Size(80,25);
			this.btnPrint.Click+=new System.EventHandler(this.btnPrint_Click);
			this.btnExit.Text="关闭";
			this.btnExit.Location=new System.Drawing.Point(504,376);
			this.btnExit.Size=new System.Drawing.Size(80,25);
			this.btnExit.Click+=new System.EventHandler(this.btnExit_Click);
			this.printDocument1.DocumentName="考生名单";
			this.printDocument1.BeginPrint+=new System.Drawing.Printing.PrintEventHandler(this.printDocument1_BeginPrint);
			this.printDocument1.PrintPage+=new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
			this.printPreviewDialog1.Document=this.printDocument1;
			this.printPreviewDialog1.ClientSize=new System.Drawing.Size(640,720);
			this.printDialog1.Document=this.printDocument1;
			this.ClientSize=new System.Drawing.Size(592,410);
			this.Controls.AddRange(new Control[]{this.dgList,this.btnPreview,this.btnPrint,this.btnExit});
			this.FormBorderStyle=System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox=false;
			this.StartPosition=System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text="打印考生名单";
			this.Load+=new System.EventHandler(this.FmStudentInforPrint_Load);
			((System.ComponentModel.ISupportInitialize)(this.dgList)).EndInit();
			this.ResumeLayout(false);
		}

		private void FmStudentInforPrint_Load(object sender, System.EventArgs e)
		{
			DataSet ds=student.ReadAllStudents();
			// The table must be named XS_KSXX, the name the grid style maps, or the headers set in
			// InitializeComponent are not applied.
			dv=new DataView(ds.Tables["XS_KSXX"],"","xjh",DataViewRowState.CurrentRows);
			dv.AllowDelete=dv.AllowEdit=dv.AllowNew=false;
			dgList.DataSource=dv;
		}

		private void btnPreview_Click(object sender, System.EventArgs e)
		{
			PrintController controller=printDocument1.PrintController;
			printPreviewDialog1.ShowDialog();
			// Mono 的预览把它自己的 PrintController 留在文档上，不换回来的话之后的打印只画进预览
			printDocument1.PrintController=controller;
		}

		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The job is printed only when the dialog is confirmed; printer errors are shown
				// in a message box instead of escaping the handler.
				if(printDialog1.ShowDialog()==DialogResult.OK)
					printDocument1.Print();
			}
			catch(Exception ex)
			{
				MessageBox.Show("打印失败："+ex.Message,"提示");
			}
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void printDocument1_BeginPrint(object sender, PrintEventArgs e)
		{
			printRow=0;
			printPage=0;
		}

		/// <summary>
		/// 每页：标题、表头，然后逐行打印直到页底，余下的行在下一页继续；页脚为页码。
		/// 整页先画在位图上（每单位1/100英寸，2个像素）再整体印出：Mono 的打印机绘图把文字按1/72英寸而不是1/100英寸定位。
		/// </summary>
		private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
		{
			// The rectangle starts at 0,0 because drawing goes onto a bitmap that is later
			// stretched into MarginBounds, which puts it at the margin offset.
			Rectangle bounds=new Rectangle(0,0,e.MarginBounds.Width,e.MarginBounds.Height);
			// Worked example: a 650 by 900 margin area gives a 1300 by 1800 bitmap, and the 2x
			// scale lets the code keep drawing in page units.
			Bitmap page=new Bitmap(bounds.Width*2,bounds.Height*2);
			Graphics g=Graphics.FromImage(page);
			g.Clear(Color.White);
			g.ScaleTransform(2,2);
			// 字号换算成1/100英寸：1磅=100/72
			Font font=new Font(this.Font.FontFamily,this.Font.SizeInPoints*100/72,GraphicsUnit.Pixel);
			Font titleFont=new Font(this.Font.FontFamily,14*100/72f,FontStyle.Bold,GraphicsUnit.Pixel);
			// The row height is one glyph's height plus 6 units of spacing.
			float lineHeight=g.MeasureString("考",font).Height+6;
			float y=bounds.Top;
			printPage++;
			g.DrawString("考生名单",titleFont,Brushes.Black,bounds.Left+(bounds.Width-g.MeasureString("考生名单",titleFont).Width)/2,y);
			y+=g.MeasureString("考生名单",titleFont).Height+10;
			DrawLine(g,font,headers,bounds,y);
			y+=lineHeight;
			g.DrawLine(Pens.Black,bounds.Left,y-3,bounds.Right,y-3);
			// A row is drawn only if a full line is still free below it, which is kept for the
			// footer. With a bottom of 900 and a line height of 20, a row at y=860 is drawn and
			// one at y=861 is not.
			while(printRow<dv.Count && y+lineHeight<=bounds.Bottom-lineHeight)
			{
				string[] values=new string[headers.Length];
				// The sequence number comes from printRow, so it runs on across pages instead of
				// restarting at 1.
				values[0]=(printRow+1).ToString();
				for(int i=0;i<columns.Length;i++)
					values[i+1]=dv[printRow][columns[i]].ToString().Trim();
				DrawLine(g,font,values,bounds,y);
				y+=lineHeight;
				printRow++;
			}
			g.DrawString("第"+printPage+"页",font,Brushes.Black,bounds.Left,bounds.Bottom-lineHeight+6);
			font.Dispose();
			titleFont.Dispose();
			g.Dispose();
			e.Graphics.DrawImage(page,e.MarginBounds);
			page.Dispose();
			// With an empty view, one page is printed with only the title, the header and the page
			// number.
			e.HasMorePages=printRow<dv.Count;
		}

		private void DrawLine(Graphics g,Font font,string[] values,Rectangle bounds,float y)
		{
			float x=bounds.Left;
			for(int i=0;i<values.Length;i++)
			{
				g.DrawString(values[i],font,Brushes.Black,x,y);
				// Each column starts at its fraction of the width, for example 0.08 of 600, which
				// puts the student number column at 48.
				x+=bounds.Width*widths[i];
			}
		}
	}
}
