/*
 * Step four of the wizard collects data rows. Add Row reads every LabelTextLabel in qgaRowPanel's
 * inner panel, in control order, into one lvRow item, then clears those boxes. Anything else in
 * the panel is ignored.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sun.WebExam.ExamPointShow.QuestionGroupAdmin.Manipulation.AccessPanel
{
	/// <summary>
	/// Summary description for Step4. 第四步，录入数据：第三步把每个可录入的字段做成qgaRowPanel中的
	/// LabelTextLabel，并把lvRow的列换成这些字段；"添加该行"把各框的值作为lvRow的一行。
	/// </summary>
	public class Step4 : System.Windows.Forms.UserControl
	{

		public Sun.API.Controls.SunGroupBox qgaRowPanel;
		public System.Windows.Forms.Button btnAddRow;
		public System.Windows.Forms.ListView lvRow;
		public string ID;

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.qgaRowPanel = new Sun.API.Controls.SunGroupBox();
			this.btnAddRow = new System.Windows.Forms.Button();
			this.lvRow = new System.Windows.Forms.ListView();
			this.SuspendLayout();
			// 
			// qgaRowPanel
			// 
			this.qgaRowPanel.Location = new System.Drawing.Point(0, 0);
			this.qgaRowPanel.Name = "qgaRowPanel";
			this.qgaRowPanel.Size = new System.Drawing.Size(400, 110);
			this.qgaRowPanel.TabIndex = 0;
			// 
			// btnAddRow
			// 
			this.btnAddRow.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnAddRow.Location = new System.Drawing.Point(0, 114);
			this.btnAddRow.Name = "btnAddRow";
			this.btnAddRow.Size = new System.Drawing.Size(100, 23);
			this.btnAddRow.TabIndex = 1;
			this.btnAddRow.Text = "添加该行";
			this.btnAddRow.Click += new System.EventHandler(this.btnAddRow_Click);
			// 
			// lvRow
			// 
			this.lvRow.FullRowSelect = true;
			this.lvRow.GridLines = true;
			this.lvRow.Location = new System.Drawing.Point(0, 140);
			this.lvRow.Name = "lvRow";
			this.lvRow.Size = new System.Drawing.Size(436, 60);
			this.lvRow.TabIndex = 2;
			this.lvRow.View = System.Windows.Forms.View.Details;
			// 
			// Step4
			// 
			this.Controls.Add(this.qgaRowPanel);
			this.Controls.Add(this.btnAddRow);
			this.Controls.Add(this.lvRow);
			this.Name = "Step4";
			this.Size = new System.Drawing.Size(440, 200);
			this.ResumeLayout(false);

		}
		#endregion

		public Step4(string id)
		{
			this.Text = id;
			this.Location = new Point(5,20);
			InitializeComponent();
			this.BringToFront();
		}

		/// <summary>
		/// 添加该行：各字段框的值依次成为一行(与lvRow的列同序)，第四步的"添加步骤"把每一行写成一个43操作
		/// </summary>
		private void btnAddRow_Click(object sender, System.EventArgs e)
		{
			ListViewItem lvi=null;
			// The order of panel1.Controls sets the column order of the new item, so it must match
			// the order of lvRow's columns.
			foreach(Control c in this.qgaRowPanel.panel1.Controls)
			{
				LabelTextLabel ltl=c as LabelTextLabel;
				if(ltl==null)
					continue;
				// The first box's value becomes the item's text (first column), and each later box
				// becomes a sub-item.
				if(lvi==null)
					lvi=new ListViewItem(ltl.textBox1.Text.Trim());
				else
					lvi.SubItems.Add(ltl.textBox1.Text.Trim());
				ltl.textBox1.Text="";
			}
			// With no LabelTextLabel present nothing is added. If all boxes are empty, a row of
			// empty strings is still added.
			if(lvi!=null)
				this.lvRow.Items.Add(lvi);
		}
	}
}
