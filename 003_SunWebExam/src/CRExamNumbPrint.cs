// SKELETON (issue 6 replaces it)
namespace Sun.WebExam
{
    public class CRExamNumbPrint : CrystalDecisions.CrystalReports.Engine.ReportDocument { }
    public class FmExamNoPrint : System.Windows.Forms.Form { }
}
