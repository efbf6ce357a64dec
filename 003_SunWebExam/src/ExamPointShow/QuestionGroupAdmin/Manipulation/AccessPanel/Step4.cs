// SKELETON (issue 11 replaces it)
namespace Sun.WebExam.ExamPointShow.QuestionGroupAdmin.Manipulation.AccessPanel
{
    public class Step4 : System.Windows.Forms.UserControl
    {
        public System.Windows.Forms.ListView lvRow = new System.Windows.Forms.ListView();
        public Sun.API.Controls.SunGroupBox qgaRowPanel = new Sun.API.Controls.SunGroupBox();
        public Step4(string id) { Text = id; }
    }
}
