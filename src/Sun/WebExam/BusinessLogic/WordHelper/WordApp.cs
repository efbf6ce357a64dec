using System;
using System.Drawing;
using System.IO;
using NPOI.XWPF.UserModel;
using Sun.WebExam.BusinessEntity.WordTextFont;

namespace Sun.WebExam.BusinessLogic.WordHelper
{
    /// <summary>
    /// 生成Word文档: writes the text, fonts and images given in order into a Word document
    /// (NPOI's XWPF writer). Text goes on at the current paragraph; "\n" ends it.
    /// </summary>
    public class WordApp
    {
        private XWPFDocument doc;
        private XWPFParagraph para;

        public void Open()
        {
            doc = new XWPFDocument();
            para = null;
        }

        public void InsertText(string text)
        {
            string[] lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                if (i > 0) para = null;
                if (lines[i] != "") GetParagraph().CreateRun().SetText(lines[i]);
            }
        }

        /// <summary>
        /// 按字体插入一段: font name, size, colour (红/绿/黄/蓝/黑) and alignment (Left/Center/Right)
        /// from the entity; the paragraph ends after the text.
        /// </summary>
        public void InsertText(TextFontEntity text)
        {
            XWPFParagraph p = GetParagraph();
            if (text.alignment == "Center") p.Alignment = ParagraphAlignment.CENTER;
            else if (text.alignment == "Right") p.Alignment = ParagraphAlignment.RIGHT;
            else p.Alignment = ParagraphAlignment.LEFT;
            XWPFRun run = p.CreateRun();
            run.SetText(text.strTextContent);
            run.SetFontFamily(text.fontName, FontCharRange.None);
            run.FontSize = text.fontSize;
            run.SetColor(GetColor(text.fontColor));
            para = null;
        }

        public void InsertImage(string path)
        {
            string ext = Path.GetExtension(path).ToLower();
            int type = (int)PictureType.PNG;
            if (ext == ".jpg" || ext == ".jpeg") type = (int)PictureType.JPEG;
            else if (ext == ".gif") type = (int)PictureType.GIF;
            else if (ext == ".bmp") type = (int)PictureType.BMP;
            // Read through managed IO (MONO_IOMAP maps the "\\" paths there, not in GDI+); sizes in EMU.
            byte[] data = File.ReadAllBytes(path);
            int width, height;
            using (Image img = Image.FromStream(new MemoryStream(data)))
            {
                width = img.Width * 9525;
                height = img.Height * 9525;
            }
            GetParagraph().CreateRun().AddPicture(new MemoryStream(data), type, Path.GetFileName(path), width, height);
        }

        public void SaveAs(string path)
        {
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
                doc.Write(fs);
        }

        public void Quit()
        {
            doc.Close();
            doc = null;
        }

        private XWPFParagraph GetParagraph()
        {
            if (para == null) para = doc.CreateParagraph();
            return para;
        }

        private static string GetColor(string color)
        {
            switch (color)
            {
                case "红": return "FF0000";
                case "绿": return "00FF00";
                case "黄": return "FFFF00";
                case "蓝": return "0000FF";
                default: return "000000";
            }
        }
    }
}
