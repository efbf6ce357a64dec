// SKELETON (issue 11 replaces it)
namespace Sun.WebExam.ExamPointShow.QuestionGroupAdmin.Manipulation.AccessPanel
{
    public class Step3 : System.Windows.Forms.UserControl
    {
        public System.Windows.Forms.ListView lvCol = new System.Windows.Forms.ListView();
        public System.Windows.Forms.TextBox txtColSize = new System.Windows.Forms.TextBox();
        public Step3(string id) { Text = id; }
    }
}
