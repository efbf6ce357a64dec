/*
 * Maintains exam rooms and their seats. DataBind loads both tables into one data set. The room
 * grid decides which seats the seat grid shows, and the text boxes mirror the current room and
 * seat. Add, update and delete go through PlaceClass and then reload everything through DataBind,
 * which selects the room again by its number. Setting a seat address writes through PlaceClass and
 * patches the cached row instead of reloading. DataBind must have run before any button handler,
 * because they read ds and the views it creates.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Sun.WebExam
{
	/// <summary>
	/// 考场维护：考场(ks_kc)的排数、列数、容纳人数，座位(ks_kcip)对应的计算机地址
	/// </summary>
	public class FmAddKC : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid dgKC;
		private System.Windows.Forms.DataGrid dgIP;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtKCH;
		private System.Windows.Forms.TextBox txtKCMC;
		private System.Windows.Forms.TextBox txtPS;
		private System.Windows.Forms.TextBox txtLS;
		private System.Windows.Forms.TextBox txtRS;
		private System.Windows.Forms.TextBox txtIP;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnUpdate;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnIP;
		private System.Windows.Forms.Button btnExit;

		private LocalDb ldb = new LocalDb();
		private PlaceClass place = new PlaceClass();
		/// <summary>
		/// Replaced as a whole on every DataBind; dvKC and dvIP are views over it and are rebuilt
		/// with it, so neither may be kept across a reload.
		/// </summary>
		private DataSet ds = new DataSet();
		private DataView dvKC;
		private DataView dvIP;

		public FmAddKC()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.dgKC = new System.Windows.Forms.DataGrid();
			this.dgIP = new System.Windows.Forms.DataGrid();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.txtKCH = new System.Windows.Forms.TextBox();
			this.txtKCMC = new System.Windows.Forms.TextBox();
			this.txtPS = new System.Windows.Forms.TextBox();
			this.txtLS = new System.Windows.Forms.TextBox();
			this.txtRS = new System.Windows.Forms.TextBox();
			this.txtIP = new System.Windows.Forms.TextBox();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnUpdate = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnIP = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dgKC)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dgIP)).BeginInit();
			this.SuspendLayout();
			// 
			// dgKC 考场
			// 
			this.dgKC.CaptionText = "考场";
			this.dgKC.Location = new System.Drawing.Point(8, 8);
			this.dgKC.Name = "dgKC";
			this.dgKC.ReadOnly = true;
			this.dgKC.Size = new System.Drawing.Size(360, 240);
			this.dgKC.CurrentCellChanged += new System.EventHandler(this.dgKC_CurrentCellChanged);
			// 
			// dgIP 座位
			// 
			this.dgIP.CaptionText = "座位";
			this.dgIP.Location = new System.Drawing.Point(376, 8);
			this.dgIP.Name = "dgIP";
			this.dgIP.ReadOnly = true;
			this.dgIP.Size = new System.Drawing.Size(240, 240);
			this.dgIP.CurrentCellChanged += new System.EventHandler(this.dgIP_CurrentCellChanged);
			SetColumns(this.dgKC, "kc", new string[] { "kch", "kcmc", "ps", "ls", "rs" }, new string[] { "考场号", "考场名称", "排数", "列数", "人数" });
			SetColumns(this.dgIP, "kcip", new string[] { "zwh", "jsj" }, new string[] { "座位号", "计算机地址" });
			// 
			// 考场信息
			// 
			this.label1.Location = new System.Drawing.Point(8, 262);
			this.label1.Size = new System.Drawing.Size(60, 20);
			this.label1.Text = "考场号：";
			this.txtKCH.Location = new System.Drawing.Point(72, 258);
			this.txtKCH.Name = "txtKCH";
			this.txtKCH.Size = new System.Drawing.Size(100, 21);
			this.label2.Location = new System.Drawing.Point(184, 262);
			this.label2.Size = new System.Drawing.Size(72, 20);
			this.label2.Text = "考场名称：";
			this.txtKCMC.Location = new System.Drawing.Point(256, 258);
			this.txtKCMC.Name = "txtKCMC";
			this.txtKCMC.Size = new System.Drawing.Size(112, 21);
			this.label3.Location = new System.Drawing.Point(8, 292);
			this.label3.Size = new System.Drawing.Size(60, 20);
			this.label3.Text = "排数：";
			this.txtPS.Location = new System.Drawing.Point(72, 288);
			this.txtPS.Name = "txtPS";
			this.txtPS.Size = new System.Drawing.Size(50, 21);
			this.label4.Location = new System.Drawing.Point(130, 292);
			this.label4.Size = new System.Drawing.Size(44, 20);
			this.label4.Text = "列数：";
			this.txtLS.Location = new System.Drawing.Point(174, 288);
			this.txtLS.Name = "txtLS";
			this.txtLS.Size = new System.Drawing.Size(50, 21);
			this.label5.Location = new System.Drawing.Point(232, 292);
			this.label5.Size = new System.Drawing.Size(72, 20);
			this.label5.Text = "容纳人数：";
			this.txtRS.Location = new System.Drawing.Point(304, 288);
			this.txtRS.Name = "txtRS";
			this.txtRS.Size = new System.Drawing.Size(64, 21);
			// 
			// 座位计算机地址
			// 
			this.label6.Location = new System.Drawing.Point(376, 262);
			this.label6.Size = new System.Drawing.Size(72, 20);
			this.label6.Text = "计算机地址：";
			this.txtIP.Location = new System.Drawing.Point(448, 258);
			this.txtIP.Name = "txtIP";
			this.txtIP.Size = new System.Drawing.Size(168, 21);
			this.btnIP.Location = new System.Drawing.Point(536, 286);
			this.btnIP.Name = "btnIP";
			this.btnIP.Size = new System.Drawing.Size(80, 24);
			this.btnIP.Text = "设置地址";
			this.btnIP.Click += new System.EventHandler(this.btnIP_Click);
			// 
			// 按钮
			// 
			this.btnAdd.Location = new System.Drawing.Point(8, 324);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(80, 24);
			this.btnAdd.Text = "添加";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.btnUpdate.Location = new System.Drawing.Point(96, 324);
			this.btnUpdate.Name = "btnUpdate";
			this.btnUpdate.Size = new System.Drawing.Size(80, 24);
			this.btnUpdate.Text = "修改";
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			this.btnDelete.Location = new System.Drawing.Point(184, 324);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(80, 24);
			this.btnDelete.Text = "删除";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.btnExit.Location = new System.Drawing.Point(536, 324);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(80, 24);
			this.btnExit.Text = "退出";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// FmAddKC
			// 
			this.ClientSize = new System.Drawing.Size(624, 360);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.dgKC, this.dgIP, this.label1, this.txtKCH, this.label2, this.txtKCMC, this.label3, this.txtPS, this.label4, this.txtLS,
				this.label5, this.txtRS, this.label6, this.txtIP, this.btnIP, this.btnAdd, this.btnUpdate, this.btnDelete, this.btnExit});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "FmAddKC";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "考场维护";
			this.Load += new System.EventHandler(this.FmAddKC_Load);
			((System.ComponentModel.ISupportInitialize)(this.dgKC)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dgIP)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// 表格的列及其标题
		/// </summary>
		private static void SetColumns(DataGrid dg, string table, string[] columns, string[] headers)
		{
			// One style per grid, mapped to the table name given to ExecXDS, so the grid shows
			// only the listed columns and in this order.
			DataGridTableStyle ts = new DataGridTableStyle();
			ts.MappingName = table;
			for (int i = 0; i < columns.Length; i++)
			{
				DataGridTextBoxColumn c = new DataGridTextBoxColumn();
				c.MappingName = columns[i];
				c.HeaderText = headers[i];
				c.NullText = "";
				// Headers longer than three characters get a wide column: 考场名称 (4 characters) gets
				// 110 and 计算机地址 gets 110, while 座位号 (3) and 排数 (2) get 60.
				c.Width = headers[i].Length > 3 ? 110 : 60;
				ts.GridColumnStyles.Add(c);
			}
			dg.TableStyles.Add(ts);
		}

		/// <summary>
		/// 读取考场和座位，kch不为null时选中该考场
		/// </summary>
		private void DataBind(string kch)
		{
			// Both queries fill one data set; their results are named kc and kcip, the same names
			// the table styles from SetColumns map to.
			ldb.ExecXDS(new string[] { "select kch,kcmc,ps,ls,rs from ks_kc order by kch", "select id,kch,zwh,jsj from ks_kcip order by kch,id" },
				new string[] { "kc", "kcip" }, out ds);
			dvKC = new DataView(ds.Tables["kc"]);
			dvKC.AllowNew = dvKC.AllowDelete = false;
			dgKC.DataSource = dvKC;
			// Room numbers are compared as trimmed strings, so 5 matches 5 but not 05. A null kch
			// matches no row, and the position stays where the new binding starts.
			for (int i = 0; i < dvKC.Count; i++)
				if (dvKC[i]["kch"].ToString().Trim() == kch)
					this.BindingContext[dvKC].Position = i;
			// Refreshes the text boxes and the seat view for whichever room is current after
			// rebinding.
			ShowPlace();
		}

		/// <summary>
		/// 当前考场显示到文本框，座位表只显示该考场的座位
		/// </summary>
		private void ShowPlace()
		{
			DataRow dr = CurrentRow(dvKC);
			if (dr == null)
			{
				// With no current room, the seat view and seat grid are cleared, but the room text
				// boxes keep their previous values.
				dvIP = null;
				dgIP.DataSource = null;
				return;
			}
			txtKCH.Text = dr["kch"].ToString().Trim();
			txtKCMC.Text = dr["kcmc"].ToString().Trim();
			txtPS.Text = dr["ps"].ToString().Trim();
			txtLS.Text = dr["ls"].ToString().Trim();
			txtRS.Text = dr["rs"].ToString().Trim();
			// The room number goes into the filter without quotes, so it works as a numeric
			// comparison; room 12 gives the filter kch=12.
			dvIP = new DataView(ds.Tables["kcip"], "kch=" + dr["kch"].ToString().Trim(), "", DataViewRowState.CurrentRows);
			dvIP.AllowNew = dvIP.AllowDelete = false;
			dgIP.DataSource = dvIP;
			ShowSeat();
		}

		private void ShowSeat()
		{
			DataRow dr = CurrentRow(dvIP);
			// Cleared when the room has no seats or no seat is current.
			txtIP.Text = dr == null ? "" : dr["jsj"].ToString().Trim();
		}

		/// <summary>
		/// 表格当前行，没有时为null
		/// </summary>
		private DataRow CurrentRow(DataView dv)
		{
			if (dv == null) return null;
			// Both grids bind directly to these views, so the form's BindingContext entry for a
			// view holds the same position the grid shows.
			CurrencyManager cm = (CurrencyManager)this.BindingContext[dv];
			// Position is -1 for an empty list; the upper bound keeps a position left over from a
			// longer list from being read.
			if (cm.Position < 0 || cm.Position >= dv.Count) return null;
			return ((DataRowView)cm.Current).Row;
		}

		private void FmAddKC_Load(object sender, System.EventArgs e)
		{
			DataBind(null);
		}

		private void dgKC_CurrentCellChanged(object sender, System.EventArgs e)
		{
			ShowPlace();
		}

		private void dgIP_CurrentCellChanged(object sender, System.EventArgs e)
		{
			ShowSeat();
		}

		/// <summary>
		/// 添加考场并产生座位
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			string kch = txtKCH.Text.Trim();
			long n;
			// Only whether the room number parses as a long matters; n is not used. Row, column
			// and capacity text is passed on as typed.
			if (!long.TryParse(kch, out n) || txtKCMC.Text.Trim() == string.Empty)
			{
				MessageBox.Show("请输入考场号(数字)和考场名称！");
				return;
			}
			// The duplicate check runs against the cached table, so a room added by anything else
			// since the last DataBind is not seen here.
			if (ds.Tables["kc"].Select("kch=" + kch).Length > 0)
			{
				MessageBox.Show("考场号" + kch + "已存在！");
				return;
			}
			try
			{
				place.AddPlace(kch, txtKCMC.Text.Trim(), txtPS.Text.Trim(), txtLS.Text.Trim(), txtRS.Text.Trim());
			}
			catch (Exception ex)
			{
				MessageBox.Show("添加考场失败！\n" + ex.Message);
			}
			// Rebinds even after a failed add, so the grids show what the database holds.
			DataBind(kch);
		}

		/// <summary>
		/// 修改考场；排数或列数改变时重新产生座位
		/// </summary>
		private void btnUpdate_Click(object sender, System.EventArgs e)
		{
			DataRow dr = CurrentRow(dvKC);
			if (dr == null) return;
			// The room number comes from the selected row, not txtKCH, so editing the number box
			// never changes which room is updated.
			string kch = dr["kch"].ToString().Trim();
			try
			{
				place.UpdatePlace(kch, txtKCMC.Text.Trim(), txtPS.Text.Trim(), txtLS.Text.Trim(), txtRS.Text.Trim());
				// The cached row still holds the old counts here. If the row or column count
				// changed, the room's seats are deleted and generated again from the new counts; a
				// change to capacity alone keeps them.
				if (dr["ps"].ToString().Trim() != txtPS.Text.Trim() || dr["ls"].ToString().Trim() != txtLS.Text.Trim())
				{
					place.DelPlaceSeat(kch);
					place.GenPlaceSeat(kch, txtPS.Text.Trim(), txtLS.Text.Trim());
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("修改考场失败！\n" + ex.Message);
			}
			DataBind(kch);
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			DataRow dr = CurrentRow(dvKC);
			if (dr == null) return;
			if (MessageBox.Show("确定要删除考场" + dr["kcmc"].ToString().Trim() + "及其座位吗？", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// After the delete, DataBind(null) leaves no particular room selected.
				place.DelPlace(dr["kch"].ToString().Trim());
				DataBind(null);
			}
		}

		/// <summary>
		/// 设置当前座位的计算机地址
		/// </summary>
		private void btnIP_Click(object sender, System.EventArgs e)
		{
			DataRow dr = CurrentRow(dvIP);
			if (dr == null) return;
			// Only when UpdateIP reports success is the in-memory row patched, so the seat grid
			// shows the new address without a reload.
			if (place.UpdateIP(dr["id"].ToString().Trim(), txtIP.Text.Trim()))
				dr["jsj"] = txtIP.Text.Trim();
			else
				MessageBox.Show("计算机地址" + txtIP.Text.Trim() + "已被其他座位使用！");
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
