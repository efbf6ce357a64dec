// SKELETON (issue 7 replaces it)
using System.Windows.Forms;
namespace Sun.WebExam
{
    public class FmServerConnection : Form
    {
        public TextBox txtIP = new TextBox(), txtPort = new TextBox(), txtPath = new TextBox(), txtUser = new TextBox(), txtPass = new TextBox();
        public RadioButton radioButton1 = new RadioButton(), radioButton2 = new RadioButton();
    }
    public class FmDownLoadPass : Form { }
}
