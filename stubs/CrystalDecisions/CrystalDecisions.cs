// Stand-in for Crystal Reports (CrystalDecisions.CrystalReports.Engine and CrystalDecisions.Windows.Forms),
// a report renderer that cannot be had here: only the members the program uses. A report holds its
// named objects (text objects such as a title), its data tables and its subreports; the viewer shows the
// report's texts and the rows of its tables.
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace CrystalDecisions.CrystalReports.Engine
{
	public class ReportObject
	{
		public string Name;
	}

	public class TextObject : ReportObject
	{
		public string Text = "";
		public TextObject(string name) { Name = name; }
	}

	public class ReportObjects : List<ReportObject>
	{
		public ReportObject this[string name] { get { return Find(o => o.Name == name); } }
	}

	public class ReportDefinition
	{
		public ReportObjects ReportObjects = new ReportObjects();
	}

	/// <summary>A table of the report, filled from the data source's table of the same name.</summary>
	public class Table
	{
		public string Name;
		public DataTable Data;
		public Table(string name) { Name = name; }
	}

	public class Database
	{
		public List<Table> Tables = new List<Table>();
	}

	public class ReportDocument
	{
		public string Name = "";
		public ReportDefinition ReportDefinition = new ReportDefinition();
		public Database Database = new Database();
		public List<ReportDocument> Subreports = new List<ReportDocument>();
		/// <summary>The last data source given.</summary>
		public object DataSource;

		public virtual void SetDataSource(object data)
		{
			DataSet ds = data as DataSet;
			DataTable dt = data as DataTable;
			DataSource = data;
			foreach (Table t in Database.Tables)
			{
				if (ds != null)
					t.Data = ds.Tables[t.Name];
				else if (dt != null)
					t.Data = dt;
			}
		}

		public ReportDocument OpenSubreport(string name)
		{
			ReportDocument sub = Subreports.Find(r => r.Name == name);
			if (sub == null)
				throw new System.ArgumentException("没有子报表 " + name);
			return sub;
		}

		public void Refresh() { }
	}
}

namespace CrystalDecisions.Windows.Forms
{
	using CrystalDecisions.CrystalReports.Engine;

	/// <summary>Shows the report's text objects above the rows of its tables.</summary>
	public class CrystalReportViewer : UserControl
	{
		public Label lblTexts = new Label();
		public DataGrid dgRows = new DataGrid();
		private object reportSource;

		public CrystalReportViewer()
		{
			lblTexts.Dock = DockStyle.Top;
			lblTexts.Height = 32;
			lblTexts.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			dgRows.Dock = DockStyle.Fill;
			dgRows.ReadOnly = true;
			Controls.Add(dgRows);
			Controls.Add(lblTexts);
		}

		public object ReportSource
		{
			get { return reportSource; }
			set { reportSource = value; RefreshReport(); }
		}

		public void RefreshReport()
		{
			ReportDocument rd = reportSource as ReportDocument;
			if (rd == null) return;
			List<string> texts = new List<string>();
			foreach (ReportObject o in rd.ReportDefinition.ReportObjects)
				if (o is TextObject) texts.Add(((TextObject)o).Text);
			lblTexts.Text = string.Join("  ", texts.ToArray());
			dgRows.DataSource = rd.Database.Tables.Count > 0 ? rd.Database.Tables[0].Data : null;
		}
	}
}
