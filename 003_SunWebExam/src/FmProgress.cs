// SKELETON (issue 6 replaces it)
using System.Windows.Forms;
namespace Sun.WebExam
{
    public class FmProgress : Form { public Label label1 = new Label(); public ProgressBar progressBar1 = new ProgressBar(), progressBar2 = new ProgressBar(); }
    public class DlgExamTime : Form { public DlgExamTime(System.Data.DataTable times, int minutes) { } }
    public class FmAddKC : Form { }
    public class FmPrintExamNo : Form { public CheckBox checkBox1 = new CheckBox(); }
}
