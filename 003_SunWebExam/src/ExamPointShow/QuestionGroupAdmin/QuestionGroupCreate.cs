// SKELETON (issue 10 replaces it)
namespace Sun.WebExam.ExamPointShow.QuestionGroupAdmin
{
    public class QuestionGroupCreate : System.Windows.Forms.Form
    {
        public string act = "";
        public static bool TxtValidate(char ch) { return char.IsDigit(ch) || ch == '\b'; }
    }
}
