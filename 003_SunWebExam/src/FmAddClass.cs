// SKELETON (issue 5 replaces it)
namespace Sun.WebExam
{
    public class FmAddClass : System.Windows.Forms.Form { }
    public class FmStudentInforPrint : System.Windows.Forms.Form { }
}
