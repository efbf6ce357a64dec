/*
 * Maintains this school's categories in xx_bj. Load and every change rebind the grid from a query
 * filtered by FmMain.SchoolID into table "BJ". Selecting a grid row copies its bh and bjmc into
 * the text boxes, and those boxes are the input for add, update and delete. Each change goes
 * straight to the database through ldb, then sets changed and reloads the whole list. Both the
 * exit button and the Closing handler turn changed into DialogResult.OK.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace Sun.WebExam
{
	/// <summary>
	/// 设置类别：本考点（FmMain.SchoolID）的班级 xx_bj（bh 编号，bjmc 名称，xxdm 考点代码）的列表、添加、修改和删除。
	/// 列表有改动时 ShowDialog 返回 OK，考生信息窗体据此重新绑定类别。
	/// </summary>
	public class FmAddClass : System.Windows.Forms.Form
	{
		private Sun.WebExam.Classes.LocalDb ldb=new Sun.WebExam.Classes.LocalDb();
		/// <summary>
		/// Each DataBind replaces this with the DataSet returned through Exec4DS's out parameter.
		/// </summary>
		private DataSet ds=new DataSet();
		/// <summary>
		/// Once set, this flag is never cleared, so a single change makes the dialog return OK.
		/// </summary>
		private bool changed=false;
		private System.Windows.Forms.DataGrid dgBJ;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtBH;
		private System.Windows.Forms.TextBox txtBJMC;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnUpdate;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnExit;

		public FmAddClass()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.dgBJ=new System.Windows.Forms.DataGrid();
			this.label1=new System.Windows.Forms.Label();
			this.label2=new System.Windows.Forms.Label();
			this.txtBH=new System.Windows.Forms.TextBox();
			this.txtBJMC=new System.Windows.Forms.TextBox();
			this.btnAdd=new System.Windows.Forms.Button();
			this.btnUpdate=new System.Windows.Forms.Button();
			this.btnDelete=new System.Windows.Forms.Button();
			this.btnExit=new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dgBJ)).BeginInit();
			this.SuspendLayout();
			this.dgBJ.CaptionText="考生类别";
			this.dgBJ.Location=new System.Drawing.Point(8,8);
			this.dgBJ.Size=new System.Drawing.Size(336,200);
			this.dgBJ.ReadOnly=true;
			DataGridTableStyle style=new DataGridTableStyle();
			style.MappingName="BJ";
			DataGridTextBoxColumn columnBH=new DataGridTextBoxColumn();
			columnBH.MappingName="bh";
			columnBH.HeaderText="类别编号";
			columnBH.Width=120;
			DataGridTextBoxColumn columnBJMC=new DataGridTextBoxColumn();
			columnBJMC.MappingName="bjmc";
			columnBJMC.HeaderText="类别名称";
			columnBJMC.Width=170;
			style.GridColumnStyles.AddRange(new DataGridColumnStyle[]{columnBH,columnBJMC});
			this.dgBJ.TableStyles.Add(style);
			this.dgBJ.CurrentCellChanged+=new System.EventHandler(this.dgBJ_CurrentCellChanged);
			this.label1.Text="类别编号";
			this.label1.Location=new System.Drawing.Point(8,220);
			this.label1.Size=new System.Drawing.Size(64,20);
			this.txtBH.Location=new System.Drawing.Point(76,218);
			this.txtBH.Size=new System.Drawing.Size(90,21);
			this.txtBH.MaxLength=20;
			this.label2.Text="类别名称";
			this.label2.Location=new System.Drawing.Point(176,220);
			this.label2.Size=new System.Drawing.Size(64,20);
			this.txtBJMC.Location=new System.Drawing.Point(244,218);
			this.txtBJMC.Size=new System.Drawing.Size(100,21);
			this.txtBJMC.MaxLength=50;
			this.btnAdd.Text="添加";
			this.btnAdd.Location=new System.Drawing.Point(8,252);
			this.btnAdd.Size=new System.Drawing.Size(75,25);
			this.btnAdd.Click+=new System.EventHandler(this.btnAdd_Click);
			this.btnUpdate.Text="修改";
			this.btnUpdate.Location=new System.Drawing.Point(95,252);
			this.btnUpdate.Size=new System.Drawing.Size(75,25);
			this.btnUpdate.Click+=new System.EventHandler(this.btnUpdate_Click);
			this.btnDelete.Text="删除";
			this.btnDelete.Location=new System.Drawing.Point(182,252);
			this.btnDelete.Size=new System.Drawing.Size(75,25);
			this.btnDelete.Click+=new System.EventHandler(this.btnDelete_Click);
			this.btnExit.Text="退出";
			this.btnExit.Location=new System.Drawing.Point(269,252);
			this.btnExit.Size=new System.Drawing.Size(75,25);
			this.btnExit.Click+=new System.EventHandler(this.btnExit_Click);
			this.ClientSize=new System.Drawing.Size(352,288);
			this.Controls.AddRange(new Control[]{this.dgBJ,this.label1,this.txtBH,this.label2,this.txtBJMC,this.btnAdd,this.btnUpdate,this.btnDelete,this.btnExit});
			this.FormBorderStyle=System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox=false;
			this.MinimizeBox=false;
			this.StartPosition=System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text="设置类别";
			this.Load+=new System.EventHandler(this.FmAddClass_Load);
			this.Closing+=new System.ComponentModel.CancelEventHandler(this.FmAddClass_Closing);
			((System.ComponentModel.ISupportInitialize)(this.dgBJ)).EndInit();
			this.ResumeLayout(false);
		}

		private void FmAddClass_Load(object sender, System.EventArgs e)
		{
			DataBind();
		}

		/// <summary>
		/// 绑定本考点的类别
		/// </summary>
		private void DataBind()
		{
			string cmdText="select bh,bjmc from xx_bj where xxdm=@xxdm order by bh";
			ldb.Exec4DS(cmdText,"BJ",new OleDbParameter[]{new OleDbParameter("@xxdm",FmMain.SchoolID)},out ds);
			// This hides the grid's blank new-row line, so CurrentRowIndex always indexes a real
			// row of DefaultView.
			ds.Tables["BJ"].DefaultView.AllowNew=false;
			dgBJ.DataSource=ds.Tables["BJ"];
		}

		private void dgBJ_CurrentCellChanged(object sender, System.EventArgs e)
		{
			// A row index outside DefaultView, such as -1 with an empty list, leaves the text
			// boxes unchanged.
			if(dgBJ.CurrentRowIndex<0 || dgBJ.CurrentRowIndex>=ds.Tables["BJ"].DefaultView.Count)
				return;
			DataRowView drv=ds.Tables["BJ"].DefaultView[dgBJ.CurrentRowIndex];
			txtBH.Text=drv["bh"].ToString().Trim();
			txtBJMC.Text=drv["bjmc"].ToString().Trim();
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			if(txtBH.Text.Trim()==string.Empty || txtBJMC.Text.Trim()==string.Empty)
			{
				MessageBox.Show("请将类别编号和类别名称填写完整！","提示");
				return;
			}
			// 考生按编号关联类别，所以编号在所有考点中唯一
			if(ldb.ExecScalar("select count(*) from xx_bj where bh=@bh",new OleDbParameter[]{new OleDbParameter("@bh",txtBH.Text.Trim())})>0)
			{
				MessageBox.Show("类别编号已经存在！","提示");
				return;
			}
			ldb.ExecCommand("insert into xx_bj(bh,bjmc,xxdm) values(@bh,@bjmc,@xxdm)",new OleDbParameter[]{
				new OleDbParameter("@bh",txtBH.Text.Trim()),
				new OleDbParameter("@bjmc",txtBJMC.Text.Trim()),
				new OleDbParameter("@xxdm",FmMain.SchoolID)});
			changed=true;
			DataBind();
		}

		private void btnUpdate_Click(object sender, System.EventArgs e)
		{
			if(txtBH.Text.Trim()==string.Empty || txtBJMC.Text.Trim()==string.Empty)
			{
				MessageBox.Show("请先选择类别，并填写类别名称！","提示");
				return;
			}
			// Only the name changes, with bh as the key. If the typed bh has no row in this
			// school, nothing is updated, but changed is still set.
			ldb.ExecCommand("update xx_bj set bjmc=@bjmc where bh=@bh and xxdm=@xxdm",new OleDbParameter[]{
				new OleDbParameter("@bjmc",txtBJMC.Text.Trim()),
				new OleDbParameter("@bh",txtBH.Text.Trim()),
				new OleDbParameter("@xxdm",FmMain.SchoolID)});
			changed=true;
			DataBind();
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if(txtBH.Text.Trim()==string.Empty)
			{
				MessageBox.Show("请先选择类别！","提示");
				return;
			}
			if(MessageBox.Show("您确定要删除类别"+txtBH.Text.Trim()+"吗？","信息提示",MessageBoxButtons.OKCancel,MessageBoxIcon.Information)!=DialogResult.OK)
				return;
			// Deletes only within this school, by the number currently in txtBH.
			ldb.ExecCommand("delete from xx_bj where bh=@bh and xxdm=@xxdm",new OleDbParameter[]{
				new OleDbParameter("@bh",txtBH.Text.Trim()),
				new OleDbParameter("@xxdm",FmMain.SchoolID)});
			// The boxes are cleared so that a second delete needs a new selection.
			txtBH.Text="";
			txtBJMC.Text="";
			changed=true;
			DataBind();
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			// Exit returns Cancel only when no add, update or delete was performed.
			this.DialogResult=changed?DialogResult.OK:DialogResult.Cancel;
			this.Close();
		}

		private void FmAddClass_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Covers closing by the title bar as well. Without changes, DialogResult is left as
			// the close set it.
			if(changed)
				this.DialogResult=DialogResult.OK;
		}
	}
}
