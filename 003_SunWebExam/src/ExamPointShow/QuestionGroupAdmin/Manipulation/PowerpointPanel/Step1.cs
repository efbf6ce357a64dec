// SKELETON (issue 11 replaces it)
namespace Sun.WebExam.ExamPointShow.QuestionGroupAdmin.Manipulation.PowerpointPanel
{
    public class Step1 : System.Windows.Forms.UserControl { public Step1(string id) { Text = id; } }
}
