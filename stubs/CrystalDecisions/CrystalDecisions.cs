// SKELETON (issue 6 replaces it): stand-in for the Crystal Reports types the code uses.
namespace CrystalDecisions.CrystalReports.Engine
{
    public class TextObject { public string Text; }
    public class ReportObjects { public object this[string name] { get { return null; } } }
    public class ReportDefinition { public ReportObjects ReportObjects = new ReportObjects(); }
    public class ReportDocument
    {
        public ReportDefinition ReportDefinition = new ReportDefinition();
        public virtual void SetDataSource(object data) { }
        public ReportDocument OpenSubreport(string name) { return this; }
        public void Refresh() { }
    }
}
namespace CrystalDecisions.Windows.Forms
{
    public class CrystalReportViewer : System.Windows.Forms.Control { }
}
