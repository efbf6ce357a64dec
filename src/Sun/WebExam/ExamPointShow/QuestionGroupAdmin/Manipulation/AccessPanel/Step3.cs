/*
 * Step three of a table-building wizard. Each click of the add button turns the name, data-type
 * label and size boxes into one lvCol row, and lvCol accumulates the field list. The constructor
 * keeps its id in Text and preselects the first type, so cbColType.Text is never empty.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sun.WebExam.ExamPointShow.QuestionGroupAdmin.Manipulation.AccessPanel
{
	/// <summary>
	/// Summary description for Step3. 第三步，创建字段：每个字段是lvCol的一行(字段名称,数据类型,字段大小)。
	/// </summary>
	public class Step3 : System.Windows.Forms.UserControl
	{

		public System.Windows.Forms.Label label1;
		public System.Windows.Forms.TextBox txtColName;
		public System.Windows.Forms.Label label2;
		public System.Windows.Forms.ComboBox cbColType;
		public System.Windows.Forms.Label label3;
		public System.Windows.Forms.TextBox txtColSize;
		public System.Windows.Forms.Button btnAddCol;
		public System.Windows.Forms.ListView lvCol;
		public string ID;

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.txtColName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.cbColType = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtColSize = new System.Windows.Forms.TextBox();
			this.btnAddCol = new System.Windows.Forms.Button();
			this.lvCol = new System.Windows.Forms.ListView();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(0, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "字段名称:";
			// 
			// txtColName
			// 
			this.txtColName.Location = new System.Drawing.Point(64, 4);
			this.txtColName.Name = "txtColName";
			this.txtColName.Size = new System.Drawing.Size(100, 21);
			this.txtColName.TabIndex = 1;
			this.txtColName.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(176, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 20);
			this.label2.TabIndex = 2;
			this.label2.Text = "数据类型:";
			// 
			// cbColType
			// 
			this.cbColType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbColType.Items.AddRange(new object[] {"文本", "备注", "数字", "日期/时间", "货币", "自动编号", "是/否", "OLE 对象", "超级链接"});
			this.cbColType.Location = new System.Drawing.Point(240, 4);
			this.cbColType.Name = "cbColType";
			this.cbColType.Size = new System.Drawing.Size(100, 20);
			this.cbColType.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(0, 36);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 20);
			this.label3.TabIndex = 4;
			this.label3.Text = "字段大小:";
			// 
			// txtColSize
			// 
			this.txtColSize.Location = new System.Drawing.Point(64, 32);
			this.txtColSize.MaxLength = 3;
			this.txtColSize.Name = "txtColSize";
			this.txtColSize.Size = new System.Drawing.Size(100, 21);
			this.txtColSize.TabIndex = 5;
			this.txtColSize.Text = "50";
			// 
			// btnAddCol
			// 
			this.btnAddCol.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnAddCol.Location = new System.Drawing.Point(240, 32);
			this.btnAddCol.Name = "btnAddCol";
			this.btnAddCol.Size = new System.Drawing.Size(100, 23);
			this.btnAddCol.TabIndex = 6;
			this.btnAddCol.Text = "添加字段";
			this.btnAddCol.Click += new System.EventHandler(this.btnAddCol_Click);
			// 
			// lvCol
			// 
			this.lvCol.Columns.Add("字段名称", 140, HorizontalAlignment.Left);
			this.lvCol.Columns.Add("数据类型", 140, HorizontalAlignment.Left);
			this.lvCol.Columns.Add("字段大小", 120, HorizontalAlignment.Left);
			this.lvCol.FullRowSelect = true;
			this.lvCol.GridLines = true;
			this.lvCol.Location = new System.Drawing.Point(0, 62);
			this.lvCol.Name = "lvCol";
			this.lvCol.Size = new System.Drawing.Size(436, 136);
			this.lvCol.TabIndex = 7;
			this.lvCol.View = System.Windows.Forms.View.Details;
			// 
			// Step3
			// 
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtColName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cbColType);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txtColSize);
			this.Controls.Add(this.btnAddCol);
			this.Controls.Add(this.lvCol);
			this.Name = "Step3";
			this.Size = new System.Drawing.Size(440, 200);
			this.ResumeLayout(false);

		}
		#endregion

		public Step3(string id)
		{
			this.Text = id;
			this.Location = new Point(5,20);
			InitializeComponent();
			this.cbColType.SelectedIndex = 0;
			this.BringToFront();
		}

		/// <summary>
		/// 添加字段：名称、类型、大小成为lvCol的一行，第三步的"添加步骤"把每一行写成一个42操作
		/// </summary>
		private void btnAddCol_Click(object sender, System.EventArgs e)
		{
			// A blank name adds nothing. The size is taken as typed, and a repeated name becomes a
			// second row.
			if(this.txtColName.Text.Trim()=="")
				return;
			ListViewItem lvi=new ListViewItem(this.txtColName.Text.Trim());
			lvi.SubItems.Add(this.cbColType.Text.Trim());
			lvi.SubItems.Add(this.txtColSize.Text.Trim());
			this.lvCol.Items.Add(lvi);
			// Only the name is cleared, so the chosen type and size carry over to the next field.
			this.txtColName.Text="";
		}
	}
}
