using System.Windows.Forms;
using Sun.WebExam;
using Xunit;

namespace SunWebExam.Tests
{
    public class FmMainTests
    {
        [Fact]
        public void LoginRefusesWrongPasswordAndLetsTheSiteAccountIn()
        {
            Ui.Arm();
            FmMain.SchoolID = "";
            FmMain main = new FmMain();
            main.txtSchoolID.Text = "0001";
            main.txtPassword.Text = "wrong";
            Ui.Click(main, "btnLogin_Click");
            Assert.Single(Ui.Messages);
            Assert.Equal("", FmMain.SchoolID);
            Assert.Null(main.Menu);

            main.txtPassword.Text = "0001";
            Ui.Click(main, "btnLogin_Click");
            Assert.Equal("0001", FmMain.SchoolID);
            Assert.NotNull(main.Menu);
            main.Dispose();
        }
    }
}
