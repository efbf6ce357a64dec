/*
 * Turns the controls of a file or folder operation form into a task sentence and a parameter
 * string for that question. ExceClass is called once per control in form order: a Label sets
 * SuperiorPanelControl, and each following TextBox or ComboBox is read by that label's text,
 * adding wording to Describe and a value ending in '–' to par. Both accumulate across calls, so
 * one pass over a folder-creation form with "a" and "b" builds "请在本题位置的“a”文件夹下创建一个新的文件夹，名称为“b”。"
 * with par "a\–b\–".
 */
using System;
using System.Windows.Forms;
using Sun.WebExam.BusinessLogic.QuestionGroupAdmin.ManipulationLogic;

namespace Sun.WebExam.ExamPointShow.QuestionGroupAdmin.Manipulation
{
    public class ManipulationControlWindows:IManipulationControl
    {
        #region
        /// <summary>
        /// Each value is followed by '–'; nothing in this class clears it, so it keeps growing
        /// until the setter replaces it.
        /// </summary>
        private string ppar = "";
        /// <summary>
        /// 考生所操作的参数值
        /// </summary>
        public string par
        {
            get { return ppar;}
            set {ppar=value;}
        }
        /// <summary>
        /// ExceClass appends to this and returns the whole text so far.
        /// </summary>
        private string describe = "";
        /// <summary>
        /// 操作的描述
        /// </summary>
        public string Describe
        {
            get { return describe; }
            set { describe = value; }
        }
        #endregion

        /// <summary>
        /// 上级容器控件
        /// </summary>
        private Control SuperiorPanelControl = null;
        /// <summary>
        /// 新建文件的扩展名
        /// </summary>
        private string fileO = "";
        /// <summary>
        /// 文件夹题的内容
        /// </summary>
        private string DIR1 = "要求考生在指定位置创建一个新文件夹,多级路径请用'\\'分开，如:sun\\www\\，该位置是：（可省略）";
        private string DIR2 = "要求考生在考试文件夹下改变某个文件夹的名称,这个要改变的文件夹是：";
        private string DIR3 = "要求考生把考试文件夹下的某文件夹删除,该文件夹是：";
        private string DIR4 = "请输入源文件夹,多级文件夹用'\\'分开,该文件夹是：";
        private string DIR5 = "要改变属性的文件夹是,多级文件夹用'\\'分开，该路径是：";
        private string DIR6 = "请输入要复制文件夹,多级文件夹用'\\'分开,该文件夹是：";
        private string DIR7 = "请输入新建文件的位置,多级文件夹用'\\'分开,该位置是：";
        /// <summary>
        /// 文件题的内容
        /// </summary>
        private string FILE1 = "请输入要修改的完整文件名（例如:sun\\abc.txt）：";
        private string FILE2 = "请输入要删除的完整文件名（例如:sun\\abc.txt）：";
        private string FILE3 = "请输入要移动的完整文件名（例如:sun\\abc.txt）：";
        private string FILE4 = "请输入要设置属性的完整文件名（例如:sun\\abc.txt）：";
        private string FILE5 = "请输入要复制的完整文件名（例如:sun\\abc.txt）：";
 
        /// <summary>
        /// 单个类型操作实现的方法(文件题和文件夹题)
        /// </summary>
        public string ExceClass(object type)
        {
            TextBox txt = null;
            Label lb = null;
            ComboBox ccb=null;
            // Dispatch uses the runtime type's short name, so only exact Label, TextBox and
            // ComboBox instances are handled; a subclass with another name adds nothing.
            if (type.GetType().Name.Equals("Label"))
            {
               lb = type as Label;
               // The prompts are matched by exact text; a label with any other text adds nothing
               // to Describe.
               if (lb.Text == DIR1)
                   Describe += "请在本题位置";
               else if (lb.Text == DIR2)
                   Describe += "请将本题位置的文件夹";
               else if (lb.Text == DIR3)
                   Describe += "请删除本题位置的文件夹";
               else if (lb.Text == DIR4)
                   Describe += "请将本题位置的文件夹";
               else if (lb.Text == DIR5)
                   Describe += "请将本题位置的文件夹";
               else if (lb.Text == DIR6)
                   Describe += "请将本题位置的文件夹";
               else if (lb.Text == DIR7)
                   Describe += "请在本题位置";
               else if (lb.Text == FILE1)
                   Describe += "请将本题位置的文件";
               else if (lb.Text == FILE2)
                   Describe += "请将本题位置的文件";
               else if (lb.Text == FILE3)
                   Describe += "请将本题位置的文件";
               else if (lb.Text == FILE4)
                   Describe += "请将本题位置的文件";
               else if (lb.Text == FILE5)
                   Describe += "请将本题位置的文件";
               // Every Label becomes the reference for the inputs that follow, even when its text
               // matched none of the prompts above.
               SuperiorPanelControl = lb;
            }
            else if (type.GetType().Name.Equals("TextBox"))
            {
                txt = type as TextBox;
                // A TextBox or ComboBox needs a Label passed before it, since SuperiorPanelControl
                // starts null and is read here.
                if (SuperiorPanelControl.Text == DIR1)
                    if (txt.Text.Trim() != "")
                    {
                        Describe += "的“" + txt.Text + "”文件夹下创建一个新的文件夹，名称为";
                        // Folder paths go through getDirName, so par stores them with a trailing
                        // backslash; e.g. "sun\www" is stored as "sun\www\–".
                        par += this.getDirName(txt.Text) + "–";
                    }
                    else
                    {
                        Describe += "创建一个新的文件夹，名称为";
                        // An empty location still adds one empty '–'-terminated entry to par.
                        par += "–";
                    }
                else if (SuperiorPanelControl.Text == ("请输入要创建的文件夹名称："))
                {
                    Describe += "“" + txt.Text.Trim() + "”。";
                    par += this.getDirName(txt.Text) + "–";
                }
                else if (SuperiorPanelControl.Text == DIR2)
                {
                    Describe += "“" + txt.Text + "”,改名为";
                    par += this.getDirName(txt.Text) + "–";
                }
                else if (SuperiorPanelControl.Text == ("请输入改变后的文件夹名称："))
                {
                    Describe += "“" + txt.Text + "”。";
                    par += this.getDirName(txt.Text) + "–";
                }
                else if (SuperiorPanelControl.Text == DIR3)
                {
                    Describe += "“" + txt.Text + "”。";
                    par += this.getDirName(txt.Text) + "–";
                }
                else if (SuperiorPanelControl.Text == DIR4)
                {
                    Describe += "“" + txt.Text + "” 移动到文件夹";
                    par += this.getDirName(txt.Text) + "–";
                }
                else if (SuperiorPanelControl.Text == ("请输入文件夹的新位置，多级文件夹用'\\'分开,该位置是："))
                {
                    Describe += "“" + txt.Text + "”中。";
                    par += this.getDirName(txt.Text) + "–";
                }
                else if (SuperiorPanelControl.Text == DIR5)
                {
                    Describe += "“" + txt.Text + "”的属性设置为：";
                    par += this.getDirName(txt.Text) + "–";
                }
                else if (SuperiorPanelControl.Text == DIR6)
                {
                    Describe += "“" + txt.Text + "”复制到文件夹";
                    par += this.getDirName(txt.Text) + "–";
                }
                else if (SuperiorPanelControl.Text == ("请输入复制到的位置，多级文件夹用'\\'分开,该位置是："))
                {
                    Describe += "“" + txt.Text + "”中。";
                    par += this.getDirName(txt.Text) + "–";
                }
                else if (SuperiorPanelControl.Text == (DIR7))
                    if (txt.Text.Trim() != string.Empty)
                    {
                        Describe += "的文件夹“" + txt.Text + "”中新建一个";
                        par += this.getDirName(txt.Text) + "–";
                    }
                    else
                    {
                        Describe += "新建一个";
                        par += "–";
                    }
                else if (SuperiorPanelControl.Text == ("请输入新建文件的名称："))
                {
                    // Only the part before the first dot is kept, and fileO from the file-type
                    // ComboBox is appended; e.g. "abc.doc" with index 0 chosen gives "abc.txt", so
                    // the type must be chosen earlier in the pass.
                    Describe += "“" + txt.Text.Split('.')[0] + fileO+ "”。";
                    par += txt.Text.Split('.')[0] + fileO + "–";
                }
                else if (SuperiorPanelControl.Text == FILE1)
                {
                    Describe += "“" + txt.Text + "”改名为";
                    // File names are stored as typed, without getDirName, unlike folder paths.
                    par += txt.Text + "–";
                }
                else if (SuperiorPanelControl.Text == ("请输入文件修改后的名称 如（efg.txt）："))
                {
                    Describe += "“" + txt.Text + "”。";
                    par += txt.Text + "–";
                }
                else if (SuperiorPanelControl.Text == FILE2)
                {
                    Describe += "“" + txt.Text + "”删除。";
                    par += txt.Text + "–";
                }
                else if (SuperiorPanelControl.Text == FILE3)
                {
                    Describe += "“" + txt.Text + "”移动到文件夹";
                    par += txt.Text + "–";
                }
                else if (SuperiorPanelControl.Text == ("请输入移动后文件存放的位置（例如:sun\\soft\\）："))
                {
                    // For the target folder, both Describe and par show the path with a trailing
                    // backslash.
                    Describe += "“" + this.getDirName(txt.Text) + "”下面。";
                    par += this.getDirName(txt.Text) + "–";
                }
                else if (SuperiorPanelControl.Text == FILE4)
                {
                    Describe += "“" + txt.Text + "”属性设置为： ";
                    par += txt.Text + "–"; ;
                }
                else if (SuperiorPanelControl.Text == FILE5)
                {
                    Describe += "“" + txt.Text + "”复制到文件夹";
                    par += txt.Text + "–";
                }
                else if (SuperiorPanelControl.Text == ("请输入复制到的位置（例如:sun\\soft\\）："))
                {
                    // Describe shows the text as typed, while par gets the path with a trailing
                    // backslash.
                    Describe += "“" + txt.Text + "”下面。";
                    par += this.getDirName(txt.Text) + "–";
                }
            }
            else if (type.GetType().Name.Equals("ComboBox"))
            {
                ccb = type as ComboBox;
                if (SuperiorPanelControl.Text == ("请选择设置的属性"))
                {
                    Describe += "“" + ccb.Text + "”";
                    // For attributes, par records the selected index rather than the shown text;
                    // e.g. the third item gives "2–".
                    par += ccb.SelectedIndex.ToString().Trim()+"–";
                }
                else if (SuperiorPanelControl.Text == "请选择文件的类型:")
                {
                    Describe += "“" + ccb.Text + "”名称为：";
                    string[] strS="文本文件/Doc Word文档/Xls 电子表格/Ppt 幻灯片/Jpg 图像文件/Bmp 图像文件/Gif 图像文件/Htm 网页文件/Wps WPS文档".Split('/');
                    // The body breaks on its first pass, so the extension is picked once from
                    // SelectedIndex 0–8 (.txt through .wps, in strS order); any other index leaves
                    // fileO as it was.
                    for(int i=0;i<strS.Length;i++)
                    {
                        if (ccb.SelectedIndex == 0)
                        {
                            fileO = ".txt";
                            break;
                        }
                        else if (ccb.SelectedIndex == 1)
                        {
                            fileO = ".doc";
                            break;
                        }
                        else if (ccb.SelectedIndex == 2)
                        {
                            fileO = ".xls";
                            break;
                        }
                        else if (ccb.SelectedIndex == 3)
                        {
                            fileO = ".ppt";
                            break;
                        }
                        else if (ccb.SelectedIndex == 4)
                        {
                            fileO = ".jpg";
                            break;
                        }
                        else if (ccb.SelectedIndex == 5)
                        {
                            fileO = ".bmp";
                            break;
                        }
                        else if (ccb.SelectedIndex == 6)
                        {
                            fileO = ".gif";
                            break;
                        }
                        else if (ccb.SelectedIndex == 7)
                        {
                            fileO = ".htm";
                            break;
                        }
                        else if (ccb.SelectedIndex == 8)
                        {
                            fileO = ".wps";
                            break;
                        }
                    }

                }
            }
          
            // Returns all wording gathered so far, not only this call's part.
            return Describe;
        }
        //获取文件夹的名称
        private string getDirName(string ss)
        {
            // The last segment decides: "sun\www" ends in "www" and gains a backslash, "sun\www\"
            // ends in an empty segment and is returned unchanged, and "" comes back as "".
            string[] ssP=ss.Split('\\');
            if (ssP[ss.Split('\\').Length-1].Length > 0)//如果数组中最后一个长度大于0,表示这个路径的最后一个为文件夹
                return ss + "\\";
            else
                return ss;
        }
    }
}
