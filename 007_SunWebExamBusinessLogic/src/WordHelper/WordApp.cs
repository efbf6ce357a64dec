// SKELETON (issue 12 replaces it)
using Sun.WebExam.BusinessEntity.WordTextFont;
namespace Sun.WebExam.BusinessLogic.WordHelper
{
    public class WordApp
    {
        public void Open() { }
        public void InsertText(string text) { }
        public void InsertText(TextFontEntity text) { }
        public void InsertImage(string path) { }
        public void SaveAs(string path) { }
        public void Quit() { }
    }
}
