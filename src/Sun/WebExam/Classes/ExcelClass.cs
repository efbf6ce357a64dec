/*
 * Checks an Excel workbook against a list of expected formatting and content operations, then
 * writes a score back into an XML document. OperationExcel drives the run. It opens the workbook
 * through OpenFile and loads the first worksheet with GetExcelSheets and OpenFirstSheet. It then
 * hands each later operation to JudgeExcel, which calls one Get or Judge helper per code and adds
 * a feedback line to the shared strResult. The helpers all read the shared excelWorksheet field,
 * so OpenFile, GetExcelSheets and OpenFirstSheet must run first. The count of passed checks in
 * i_right becomes the score, and exitExcel closes the workbook and quits Excel at the end.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using Microsoft.Office.Core;

namespace Sun.WebExam.Classes
{
	using Excel=Microsoft.Office.Interop.Excel;//在命名空间内,不与007所用的根命名空间Excel冲突
	/// <summary>
	/// Keeps one Excel instance and at most one open workbook and worksheet in fields, and every
	/// check reads those same fields, so one instance grades one workbook at a time.
	/// </summary>
	public class ExcelClass
	{
		/// <summary>
		/// Passed wherever an optional COM argument is left out, so Excel uses its own default for
		/// it.
		/// </summary>
		private static object vk_missing = System.Reflection.Missing.Value;
		private static object vk_visible = true;
		/// <summary>
		/// The booleans are boxed once as objects because the interop Open and Close calls take
		/// their arguments as object.
		/// </summary>
		private static object vk_false = false;
		private static object vk_true = true;

		/// <summary>
		/// Path given to the last OpenFile call; CloseFile also passes it as the file name argument
		/// of Workbook.Close.
		/// </summary>
		private object vk_filename;
		/// <summary>
		/// Feedback text that JudgeExcel builds, one line per checked operation; OperationExcel
		/// resets it to empty and stores it in the KSDA attribute.
		/// </summary>
		private string strResult=null;
		/// <summary>
		/// Count of checks that passed during the current OperationExcel run.
		/// </summary>
		private int i_right = 0;
		private Excel.Application excelApp = null;
		private Excel.Workbook excelWorkbook = null;
		private Excel.Sheets excelSheets = null;
		private Excel.Worksheet excelWorksheet = null;

		private bool vk_app_visible = false;
		private object vk_update_links = 0;
		/// <summary>
		/// The workbook opens read-only, and vk_save_changes is false on close, so the checks never
		/// write to the graded file.
		/// </summary>
		private object vk_read_only = vk_true;
		private object vk_format = 1;
		private object vk_password = vk_missing;
		private object vk_write_res_password = vk_missing;
		private object vk_ignore_read_only_recommend = vk_true;
		private object vk_origin = vk_missing;
		private object vk_delimiter = vk_missing;
		private object vk_editable = vk_false;
		private object vk_notify = vk_false;
		private object vk_converter = vk_missing;
		private object vk_add_to_mru = vk_false;
		private object vk_local = vk_false;
		private object vk_corrupt_load = vk_false;
		private object vk_save_changes = vk_false;
		private object vk_route_workbook = vk_false;

		/// <summary>
		/// Starts a hidden Excel instance as soon as the object is built; a COM error from starting
		/// Excel reaches the caller of the constructor.
		/// </summary>
		public ExcelClass()
		{
            startExcel();
		}
		public ExcelClass(bool visible)
		{
			vk_app_visible = visible;
			startExcel();
		}
		#region 显示、操作Excel
		private void startExcel()
		{
			// Reuses an existing instance and creates a new one only when excelApp is null, as it
			// is after exitExcel.
			if(excelApp==null)
				excelApp = new Excel.ApplicationClass();
			excelApp.Visible = vk_app_visible;
		}

		private void stopExcel()
		{
			if(excelApp!=null)
			{
				String  ss=vk_filename.ToString().Trim();
				excelApp.Workbooks.Application.SaveWorkspace(vk_filename.ToString().Trim());
				excelApp.Workbooks.Close();
				excelApp.Quit();
				excelApp = null;
				
			}
		}
		/// <summary>
		/// The workbook is closed and Excel is quit; OpenFile starts it again. GC.Collect lets the
		/// runtime release COM wrappers that are no longer referenced.
		/// </summary>
		public void exitExcel()
		{
			CloseFile();
			// Clearing the field stops a later CloseFile call from closing the same workbook a
			// second time.
			excelWorkbook = null;
			if(excelApp!=null)
			{
				excelApp.Quit();
				excelApp = null;
			}
			GC.Collect();
		}
		/// <summary>
		/// Opens fileName read-only into excelWorkbook and returns "OK", or the exception message
		/// if Excel cannot open it. An empty password leaves vk_password as it was, which is
		/// Missing unless an earlier call set a password.
		/// </summary>
		public string OpenFile(string fileName, string password)
		{
			vk_filename = fileName;
				startExcel();
				//设置文件属性为普通文件
				File.SetAttributes(fileName,FileAttributes.Normal);
				
				if(password.Length>0)
					vk_password = password;
				try
				{
					// When Excel reports version "9.0", the 13-argument _Open is used; any other
					// version gets Open with the two extra arguments vk_local and vk_corrupt_load.
					if(excelApp.Version.Equals("9.0"))
						excelWorkbook = excelApp.Workbooks._Open(fileName,vk_update_links, vk_read_only,vk_format, vk_password, vk_write_res_password, vk_ignore_read_only_recommend, vk_origin, vk_delimiter, vk_editable, vk_notify, vk_converter, vk_add_to_mru);
					else
						excelWorkbook = excelApp.Workbooks.Open(fileName,vk_update_links, vk_read_only,vk_format, vk_password, vk_write_res_password, vk_ignore_read_only_recommend, vk_origin, vk_delimiter, vk_editable, vk_notify, vk_converter, vk_add_to_mru,vk_local,vk_corrupt_load);
					return "OK";
				}
				catch(Exception e)
				{
					// Closes whatever was assigned and leaves Excel running, so the same instance
					// can try another file.
					CloseFile();
					return e.Message;
				}
		}

		/// <summary>
		/// Closes without saving; does nothing when no workbook is open.
		/// </summary>
		public void CloseFile()
		{
			if(excelWorkbook!=null)
				excelWorkbook.Close(vk_save_changes,vk_filename,vk_route_workbook);
		}
		
		public void GetExcelSheets()
		{
			if(excelWorkbook!=null)
				excelSheets= excelWorkbook.Worksheets;
		}
		/// <summary>
		/// The Sheets collection is 1-based, so item 1 is the first sheet. Activate makes it the
		/// active sheet, which GetShapeType and GetGridLine rely on through ActiveChart and
		/// ActiveWindow.
		/// </summary>
		public void OpenFirstSheet()
		{
			if(excelSheets!=null)
			{
				excelWorksheet=(Excel.Worksheet)excelSheets.get_Item(1);
				excelWorksheet.Activate();
			}
		}
		#endregion
        /// <summary>
        /// Grades one question. Row i of strCZM and strParamValue describes operation i. Row 0 only
        /// opens the workbook at strPat, and each later row is a check whose eight parameter
        /// columns go to JudgeExcel. count picks the question node among the root's children: its
        /// FS attribute holds the full mark, DF receives the score and KSDA the feedback. Any
        /// exception quits Excel and leaves DF and KSDA unchanged.
        /// </summary>
        public void OperationExcel(XmlDocument doc, string[,] strParamValue, string[] strCZM, int count,String strPat)
        {
            try
            {
                strResult = "";
                i_right = 0;               
                for (int i = 0; i < strCZM.Length; i++)
                {

                    // Drops the first character of each code and trims the rest; for example "A12"
                    // becomes "12", which selects case 12 in JudgeExcel.
                    string strOpCode = strCZM[i].Substring(1, strCZM[i].Length - 1).Trim();
                    if (i == 0)
                    {
                        string strfilename = strParamValue[i, 0].ToString();
                        String strreal =  strPat;
                        // If the file exists but OpenFile returns an error message, no worksheet
                        // is loaded. The later checks then read a null worksheet and either report
                        // failure or throw into the outer catch.
                        if (File.Exists(strreal))
                        {
                            if (OpenFile(strreal, "").Equals("OK"))
                            {
                                this.GetExcelSheets();
                                this.OpenFirstSheet();
                            }
                        }
                        else
                        {
                            // For a missing file the message is recorded, Excel is shut down and
                            // the loop ends with i_right at 0, so DF gets 0.00 below. The final
                            // exitExcel call then finds both fields null and only runs GC.Collect.
                            strResult += strOpCode + "文件不存在\n";
                            this.exitExcel();
                            break;
                        }
                    }
                    else
                    {
                        // Only columns 0 to 2 are trimmed; columns 3 to 7 are passed as stored.
                        // strParamValue needs at least eight columns or the indexing throws.
                        if (JudgeExcel(strOpCode, strParamValue[i, 0].Trim(), strParamValue[i, 1].Trim(), strParamValue[i, 2].Trim(), strParamValue[i, 3], strParamValue[i, 4], strParamValue[i, 5], strParamValue[i, 6], strParamValue[i, 7]))
                            i_right += 1;
                    }
                }
                if (i_right > 0)
                {
                    // The score is the share of passed checks, not counting the open step, times
                    // the full mark. Example: five codes (one open plus four checks), three
                    // passed, FS "10": 3 / 4 × 10 = 7.5, written as "7.50". A list holding only
                    // the open step never raises i_right, so it takes the 0.00 branch and never
                    // divides by zero.
                    float dblResult = ((float)i_right / (float)(strCZM.Length - 1)) * (float)Convert.ToDouble(doc.DocumentElement.ChildNodes[count].Attributes["FS"].Value);
                    string strfenshu = dblResult.ToString("f2");
                    doc.DocumentElement.ChildNodes[count].Attributes["DF"].Value = strfenshu;
                    doc.DocumentElement.ChildNodes[count].Attributes["KSDA"].Value = strResult;
                }
                else
                {
                    doc.DocumentElement.ChildNodes[count].Attributes["DF"].Value = "0.00";
                    doc.DocumentElement.ChildNodes[count].Attributes["KSDA"].Value = strResult;
                }
                this.exitExcel();
            }
            catch (Exception ex)
            {                
                this.exitExcel();
            }
        }

		#region 判断EXCEL
		/// <summary>
		/// Runs the check for one operation code and returns whether it passed; each handled case
		/// adds either a success line or an error line to this.strResult. Unlisted codes return
		/// false and add no feedback. Exceptions from helpers without their own try block
		/// (GetColor, GetBorderColor, GetCellName) and from int.Parse in case 15 propagate to
		/// OperationExcel.
		/// </summary>
		public bool JudgeExcel(string strOpCode,string para1,string para2,string para3,string para4,string para5,string para6,string para7,string para8)
		{
            bool flag = false;
            switch (strOpCode)
            {
                case "1": //格式化--数字
                    flag = this.GetNumberFormat(para1, para2);
                    if (flag)
                        this.strResult += "操作正确\n";
                    else
                        this.strResult += "错误:" + para1 + ":" + para2 + "的数字格式的小数位数不是" + para3 + "\n";
                    break;
                case "2": //格式化--货币
                    flag = this.GetCoin(para1, para2);
                    if (flag)
                        this.strResult += "操作正确\n";
                    else
                        this.strResult += "错误:货币格式设置有误\n";

                    break;
                case "3": //格式化--对齐 
                    flag = this.Alignment(para1, para2, para3, para4);
                    if (flag)
                        this.strResult += "操作正确\n";
                    else
                        this.strResult += "错误:文本对齐方式设置有误\n";
                    break;

                case "4":     //字体--字体 
                    {
                        // GetFontName returns an empty string on failure, so the comparison fails
                        // instead of throwing.
                        string strfontname = this.GetFontName(para1, para2);
                        if (strfontname.Equals(para3))
                        {
                            this.strResult += "操作正确\n";
                            flag = true;
                        }
                        else
                            this.strResult += "错误:" + para1 + ":" + para2 + "的字体名称不是" + para3 + "\n";

                        break;
                    }
                case "5": //格式化--边框 
                    flag = this.GetBorderColor(para1, para2, para3);
                    if (flag)
                        this.strResult += "操作正确\n";
                    else
                        this.strResult += "错误:" + para1 + ":" + para2 + "的边框颜色不是" + para3 + "\n";
                    break;

                case "6": //格式化--底纹 
                    flag = this.Shading(para1, para2, para3);
                    if (flag)
                        this.strResult += "操作正确\n";
                    else
                        this.strResult += "错误:底纹设置不正确\n";
                    break;

                case "7": //格式化--列宽 
                    flag = this.JudgeColoumWidth(para1, para2, para3);
                    if (flag)
                        this.strResult += "操作正确\n";
                    else
                        this.strResult += "错误:" + para1 + ":" + para2 + "的列宽不是" + para3 + "\n";
                    break;

                case "8": //格式化--行高 
                    flag = this.JudgeRowHight(para1, para2, para3);
                    if (flag)
                        this.strResult += "操作正确\n";
                    else
                        this.strResult += "错误:" + para1 + ":" + para2 + "的行高不是" + para3 + "\n";
                    break;

                case "9": //输入--结果
                    {
                        // This local strResult hides the field here and in cases 18, 23 and 24,
                        // hence this.strResult for the feedback. GetValue returns null when the
                        // lookup throws, which the null check covers.
                        string strResult = this.GetValue(para1);
                        if (strResult != null && strResult.Equals(para2))
                        {
                            this.strResult += "操作正确\n";
                            flag = true;
                        }
                        else
                            this.strResult += "错误:" + para1 + "的值不是" + para2 + "\n";

                        break;
                    }
                case "10":						//输入--公式
                    flag = this.GetFormula(para1, para2);
                    if (flag)
                        this.strResult += "操作正确\n";
                    else
                        this.strResult += "错误:" + para1 + "的公式不是" + para2 + "\n";
                    break;

                case "11": //输入--批注 
                    {
                        string strComment = this.GetComment(para1);
                        // A substring match: the comment only has to contain para2. An empty para2
                        // gives index 0 and passes.
                        int temp = strComment.IndexOf(para2);
                        if (temp >= 0)
                        {
                            this.strResult += "操作正确\n";
                            flag = true;
                        }
                        else
                            this.strResult += "错误:" + para1 + "批注不是" + para2 + "\n";
                        break;
                    }
                case "12":						//输入--名称
                    // GetCellName also uppercases the workbook names, so the match ignores case.
                    flag = this.GetCellName(para1, para2.ToUpper());
                    if (flag)
                        this.strResult += "操作正确\n";
                    else
                        this.strResult += "错误:" + para1 + "的名字不是" + para2 + "\n";
                    break;
                case "13":
                    break;
                case "14": //数据--筛选 
                    flag = this.DataSelect(para1, para2);
                    if (flag)
                        this.strResult += "操作正确\n";
                    else
                        this.strResult += "错误:筛选不对\n";
                    break;

                case "15": //工作表--更名 
                    // para1 is the 1-based worksheet index; a value that is not a number throws
                    // FormatException here.
                    flag = this.Rename(int.Parse(para1), para2);
                    if (flag)
                        this.strResult += "操作正确\n";
                    else
                        this.strResult += "错误:" + para1 + "工作表名不是" + para2 + "\n";
                    break;
                case "16": //工作表--网格线 
                    flag = this.GetGridLine();
                    if (flag)
                        this.strResult += "操作正确\n";
                    else
                        this.strResult += "错误:没有取消网格线\n";
                    break;

                case "17": //插入图表 
                    flag = this.GetShapeType(para1);
                    if (flag)
                        this.strResult += "插入图表操作正确\n";
                    else
                        this.strResult += "错误:插入图表不是" + para1 + "\n";
                    break;
                case "18": //字体--大小 
                    {
                        string strResult = this.GetFontSize(para1, para2);
                        // The check compares text: a size of 12 reads back as "12", so an expected
                        // "12.0" does not match.
                        if (strResult.Equals(para3))
                        {
                            this.strResult += "操作正确\n";
                            flag = true;
                        }
                        else
                            this.strResult += "错误:" + para1 + ":" + para2 + "的字体大小不是" + para3 + "\n";

                        break;
                    }
                case "19": //字体--样式 
                    flag = this.GetFontStyle(para1, para2, para3);
                    if (flag)
                        this.strResult += "操作正确\n";
                    else
                        this.strResult += "错误：没有设置或取粗体\n";
                    break;
                case "20": //字体--删除线 
                    flag = this.GetStrikethrough(para1, para2);
                    if (flag)
                        this.strResult += "操作正确\n";
                    else
                        this.strResult += "错误:" + para1 + ":" + para2 + "没有删除线\n";
                    break;
                case "21": //字体--上标 
                    flag = this.GetSuperscript(para1, para2);
                    if (flag)
                        this.strResult += "操作正确\n";
                    else
                        this.strResult += "错误:" + para1 + ":" + para2 + "没有上标\n";
                    break;

                case "22": //字体--下标 
                    flag = this.GetSubscript(para1, para2);
                    if (flag)
                        this.strResult += "操作正确\n";
                    else
                        this.strResult += "错误:" + para1 + ":" + para2 + "没有下标\n";
                    break;

                case "23": //字体--下划线 
                    {
                        string strResult = this.GetUnderline(para1, para2);
                        // Underline reads back as a number turned into text; only "2" passes.
                        if (strResult.Equals("2"))
                        {
                            this.strResult += "操作正确\n";
                            flag = true;
                        }
                        else
                            this.strResult += "错误:" + para1 + ":" + para2 + "的没有下划线\n";

                        break;
                    }
                case "24":     //字体--颜色 
                    {
                        string strResult = this.GetColor(para1, para2);
                        // Both sides are numeric colour values as text; a colour name that
                        // SetColor does not know gives an empty string and fails.
                        if (this.SetColor(para3).Trim().Equals(strResult))
                        {
                            this.strResult += "操作正确\n";
                            flag = true;
                        }
                        else
                            this.strResult += "错误:" + para1 + ":" + para2 + "的字体颜色不是" + para3 + "\n";

                        break;
                    }
                
            }
            return flag;
		}
		#endregion

		#region 输入
		/// <summary>
		/// Returns the trimmed comment text of one cell, or an empty string when the cell has no
		/// comment or the lookup fails.
		/// </summary>
		public string GetComment(string strCell)
		{
			string strComment="";
			try
			{                               
                object objComment = "";
                Excel.Range xlBCell = excelWorksheet.get_Range(strCell, Type.Missing);
                if (isHasComment(xlBCell))
                    strComment = xlBCell.Comment.Text(objComment, 1, false).Trim();			
				return strComment;
			}
			catch
			{
				return strComment;
			}
		}
		#endregion
		#region 字体
		public string GetFontSize(string cell1,string cell2)
		{ 
			string strFontSize="";
			try
			{
				Excel.Range excelrange=excelWorksheet.get_Range(cell1,cell2);
				// Font.Size is a boxed number turned into text with ToString, so the decimal form
				// follows the current culture.
				strFontSize = excelrange.Font.Size.ToString();
				return strFontSize;
			}
			catch
			{
				return strFontSize;
			}

		}
		/// <summary>
		/// Has no try block: a bad address or a missing worksheet throws to the caller.
		/// </summary>
		public string GetColor(string cell1,string cell2)
		{
			string strColor="";
			Excel.Range excelrange = excelWorksheet.get_Range(cell1,cell2);
			strColor = excelrange.Font.Color.ToString();
			return strColor;
		}
        /// <summary>
        /// Maps a colour label to a numeric Excel colour value as text, which is compared with the
        /// values read by GetColor, GetBorderColor and Shading. Any other label returns an empty
        /// string.
        /// </summary>
        public string SetColor(string strColor)
        {
            string strResult = "";
            if (strColor.Equals("红")) /*_red*/
            {
                strResult = "255";
            }
            else if (strColor.Equals("绿"))      /*_green*/
            {
                strResult = "32768";
            }
            else if (strColor.Equals("蓝"))      /*_blue*/
            {
                strResult = "16711680";
            }
            else if(strColor.Equals("黄"))     /*_yellow*/
            {
                strResult = "65535";
            }
            return strResult;
        }
		public string GetUnderline(string cell1,string cell2)
		{
			string strUnderline="";
			try
			{
				Excel.Range excelrange = excelWorksheet.get_Range(cell1,cell2);
				strUnderline = excelrange.Font.Underline.ToString();
				return strUnderline;
			}
			catch
			{
				return strUnderline;
			}
		}
		public string GetFontName(string cell1,string cell2)
		{
			string strFontName="";
			try
			{
				Excel.Range excelrange=excelWorksheet.get_Range(cell1,cell2);
				strFontName=excelrange.Font.Name.ToString();
				return strFontName;
			}
			catch
			{
				return strFontName;
			}
		}
		/// <summary>
		/// The four labels test italic only, bold only, both, or neither, and any other label
		/// returns false. The single-style labels read one property only, so a bold italic range
		/// also passes the italic check. A property value that cannot be cast to bool throws and
		/// gives false.
		/// </summary>
		public bool GetFontStyle(string cell1,string cell2,string strFontStyle)
		{
			bool flag=false;
			try
			{
				Excel.Range excelrange = excelWorksheet.get_Range(cell1,cell2);
				if(strFontStyle.Equals("倾斜"))
				{
					flag = (bool)excelrange.Font.Italic;
				}
				else if(strFontStyle.Equals("加粗"))
				{
					flag = (bool)excelrange.Font.Bold;
				}
					//加粗倾斜
				else if(strFontStyle.Equals("加粗倾斜"))
				{
					if((bool)excelrange.Font.Italic && (bool)excelrange.Font.Bold)
						flag=true;				
				}
				else if(strFontStyle.Equals("常规"))
				{
					if(!((bool)excelrange.Font.Italic) && !((bool)excelrange.Font.Bold))
						flag = true;
				}
				return flag;

			}
			catch
			{
				return flag;
			}
		}
		public bool GetSubscript(string cell1,string cell2)
		{
			bool flag=false;
			try
			{
				// Reads Subscript for the whole range; any exception gives false.
				Excel.Range excelrange = excelWorksheet.get_Range(cell1,cell2);
				if((bool)excelrange.Font.Subscript)
					flag = true;
				return flag;

			}
			catch
			{
				return flag;
			}
		}
		public bool GetSuperscript(string cell1,string cell2)
		{
			bool flag=false;
			try
			{
				Excel.Range excelrange=excelWorksheet.get_Range(cell1,cell2);
				if((bool)excelrange.Font.Superscript)
					flag=true;
				return flag;
			}
			catch
			{
				return flag;
			}
		}
		#endregion
		#region 取值
		/// <summary>
		/// Returns the cell's displayed text, so formatting counts: 3.5 shown with format 0.00
		/// reads "3.50". Returns null when the lookup throws.
		/// </summary>
		public string GetValue(string strValue)
		{
			string strresult = null;
			try
			{
				Excel.Range excelrange=excelWorksheet.get_Range(strValue,Type.Missing);
			
				strresult=	excelrange.Text.ToString();
			}
			catch(Exception e)
			{}
			return strresult;
		}
		#endregion
		#region 格式化
		public bool GetStrikethrough(string cell1,string cell2)
		{
			bool flag=false;
			try
			{
				// Only cell1 is examined; cell2 is not passed to get_Range.
				Excel.Range excelrange=excelWorksheet.get_Range(cell1,Type.Missing);
				if((bool)excelrange.Font.Strikethrough)
					flag=true;
				return flag;
			}
			catch
			{
				return flag;
			}
		}
		/// <summary>
		/// Returns true if any chart shape on the worksheet has the chart type named by strChart.
		/// Each chart is selected first so Application.ActiveChart points at it. Its XlChartType
		/// member name is then compared with GetChartType's result. Shapes are indexed from 1.
		/// </summary>
		public bool GetShapeType(string strChart)
		{
			bool flag=false;
			try
			{
				//提取数组
				if(excelWorksheet.Shapes.Count!=0)
				{
                    for (int i = 1; i <= excelWorksheet.Shapes.Count; i++)
                    {
                        //判断插入的图表
                        if (excelWorksheet.Shapes.Item(i).Type == MsoShapeType.msoChart)
                        {
                            excelWorksheet.Shapes.Item(i).Select(Type.Missing);
                            Excel.XlChartType chartType = excelWorksheet.Application.ActiveChart.ChartType;
                            if (chartType.ToString() == GetChartType(strChart))
                            {
                                flag = true;
                                break;
                            }
                        }
                    }
				}
				return flag;
			}
			catch
			{
				return flag;
			}
		}
		/// <summary>
		/// Maps a chart label to an XlChartType member name; unknown labels return an empty string,
		/// which no enum name equals.
		/// </summary>
		public string GetChartType(string strPara)
		{
			string strRsult="";
			if(strPara.Equals("簇状柱形图"))
			{
				strRsult="xlColumnClustered";
			}
			else if(strPara.Equals("饼图"))
			{
				strRsult="xlPie";
			}
			else if(strPara.Equals("簇状条形图"))
			{
				strRsult="xlBarClustered";
			}
			else if(strPara.Equals("簇状柱形圆锥图"))
			{
				strRsult="xlCylinderColClustered";
			}
			else if(strPara.Equals("折线图"))
			{
				strRsult="xlLine";
			}
			return strRsult;
		}
		public bool GetGridLine()
		{
			bool flag=false;
			try
			{
				// Activating first makes ActiveWindow show this sheet; the check passes only when
				// gridlines are hidden.
				excelWorksheet.Activate();
				if(excelWorksheet.Application.ActiveWindow.DisplayGridlines.ToString()=="False")
					flag=true;
				return flag;
			}
			catch
			{
				return flag;
			}
		}
		/// <summary>
		/// TableCode is a 1-based index into the workbook's worksheets; an out-of-range index
		/// throws inside the try and gives false. The name comparison is case-sensitive.
		/// </summary>
		public bool Rename(int TableCode,string strTableNName)
		{
			bool flag=false;
			try
			{
                Excel.Worksheet obj = (Excel.Worksheet)excelWorkbook.Worksheets.get_Item(TableCode);
                if (obj.Name.Equals(strTableNName))
                    flag = true;
				return flag;
			}
			catch
			{
				return flag;
			}
		}
		#endregion
		public bool DataSelect(string Cell1,string Cell2)
		{
			return true;
		}
		public bool GetSort(string cell1,string cell2)
		{
			bool flag=false;
			Excel.Range excelrange = excelWorksheet.get_Range(cell1,cell2);
			return flag;
		}

		/// <summary>
		/// Returns true when any defined name in the active workbook, uppercased, equals
		/// strCellName, which the caller has already uppercased. There is no try block, so COM
		/// errors reach the caller.
		/// </summary>
		public bool GetCellName(string Cell1,string strCellName)
		{
			bool flag=false;
			for(int i=1;i<=excelWorkbook.Names.Count;i++)
			{
				Excel.Range range = excelWorksheet.get_Range(Cell1,Type.Missing);
				string CellName=excelApp.ActiveWorkbook.Names.Item(i,Type.Missing,Type.Missing).Name.ToString().ToUpper();
				if(CellName==strCellName)
					flag=true;
			}
			return flag;
		}

		/// <summary>
		/// Only the expected formula is uppercased; the formula read from the cell is trimmed and
		/// kept as Excel stores it. For example "=sum(a1:a3)" becomes "=SUM(A1:A3)", which matches
		/// the stored form.
		/// </summary>
		public bool GetFormula(string Cell1,string strFormula)
		{
			bool flag=false;
			try
			{
				Excel.Range excelrange=excelWorksheet.get_Range(Cell1,Type.Missing);
				string strFor=excelrange.Formula.ToString().Trim();
				if(strFor.Equals(strFormula.ToUpper()))
					flag=true;

				return flag;
			}
			catch
			{
				return flag;
			}
		}

		/// <summary>
		/// Passes when the expected height contains a digit and equals the RowHeight text exactly,
		/// e.g. a height of 20.25 reads "20.25".
		/// </summary>
		public bool JudgeRowHight(string Cell1,string Cell2,string strRowHight)
		{
			bool flag=false;
			try
			{
				Excel.Range excelrange=excelWorksheet.get_Range(Cell1,Cell2);
				string strH=excelrange.Cells.RowHeight.ToString();
				if(IsValidPhoneno(strRowHight) && strH.Equals(strRowHight))
					flag=true;
				return flag;
			}
			catch
			{
				return flag;
			}
		}

		/// <summary>
		/// Same rule as JudgeRowHight, applied to the ColumnWidth text.
		/// </summary>
		public bool JudgeColoumWidth(string Cell1,string Cell2,string strCWidth)
		{
			bool flag = false;
			try
			{
				Excel.Range excelrange = excelWorksheet.get_Range(Cell1,Cell2);
				string strC= excelrange.ColumnWidth.ToString();
				if(IsValidPhoneno(strCWidth) && strC.Equals(strCWidth))
					flag = true;
				return flag;
			}
			catch
			{
				return flag;
			}
		}

		/// <summary>
		/// All four outer edges must carry the expected colour; inner borders are not read. There
		/// is no try block, so errors reach JudgeExcel's caller.
		/// </summary>
		public bool GetBorderColor(string Cell1,string Cell2,string strColor)
		{
			bool flag=false;
			Excel.Range excelrange=excelWorksheet.get_Range(Cell1,Cell2);
			string Color1 = excelrange.Borders[Excel.XlBordersIndex.xlEdgeBottom].Color.ToString();
			string Color2 = excelrange.Borders[Excel.XlBordersIndex.xlEdgeLeft].Color.ToString();
			string Color3=excelrange.Borders[Excel.XlBordersIndex.xlEdgeRight].Color.ToString();
			string Color4=excelrange.Borders[Excel.XlBordersIndex.xlEdgeTop].Color.ToString();
			string strC=SetColor(strColor).Trim();
			if(Color1.Equals(strC) && Color2.Equals(strC) && Color3.Equals(strC) && Color4.Equals(strC))
				flag = true;
			return flag;
		}
		/// <summary>
		/// Compares the local number format text with the currency pattern from GetNumber; unlike
		/// GetNumberFormat, the format text is not trimmed.
		/// </summary>
		public bool GetCoin(string Cell1,string Cell2)
		{
			bool flag=false;
			try
			{
				Excel.Range excelrange=excelWorksheet.get_Range(Cell1,Cell2);
				string Formate=excelrange.Cells.NumberFormatLocal.ToString();
				if(Formate.Equals(GetNumber("货币")))
					flag = true;
			}
			catch(Exception e)
			{
				return flag;
			}
			return flag;
		}

		

		public bool GetNumberFormat(string Cell1,string Cell2)
		{
			bool flag=false;
			try
			{
				Excel.Range excelrange=excelWorksheet.get_Range(Cell1,Cell2);
				string strNum =excelrange.NumberFormatLocal.ToString().Trim();
				if(strNum.Equals(GetNumber("数字")))
					flag=true;
				return flag;
			}
			catch
			{
				return flag;
			}
		}
		/// <summary>
		/// Returns the expected local number format for the number or currency label; any other
		/// label returns an empty string.
		/// </summary>
		public string GetNumber(string strPara)
		{
			string strReturn="";
			if(strPara.Equals("数字"))
			{
				strReturn="0.00_";
			}
			else if(strPara.Equals("货币"))
			{
				strReturn="￥#,##0.00;￥-#,##0.00";
			}
			return strReturn;
		}
        /// <summary>
        /// Compares the fill colour text with SetColor's value for the label; an unknown label
        /// fails.
        /// </summary>
        public bool Shading(string cell1, string cell2, string strpara)
        {
            bool flag = false;
            try
            {
                string intcolor = "";
                Excel.Range excelrange = excelWorksheet.get_Range(cell1, cell2);
                intcolor = excelrange.Interior.Color.ToString();
                if (intcolor == SetColor(strpara))
                    flag = true;
                return flag;
            }
            catch
            {
                return flag;
            }
        }
		/// <summary>
		/// Horizontal and vertical alignment must both match. The values read back are numbers
		/// turned into text and checked against GetAlignment's strings. An unknown label maps to an
		/// empty string and fails.
		/// </summary>
		public bool Alignment(string cell1,string cell2,string strPara1,string strpara2)
		{
			bool flag=false;
			try
			{
				Excel.Range excelrange = excelWorksheet.get_Range(cell1,cell2);
				string strHo=excelrange.HorizontalAlignment.ToString().Trim();
				string strVe=excelrange.VerticalAlignment.ToString().Trim();
				if(strHo==GetAlignment(strPara1) && strVe==GetAlignment(strpara2))
					flag = true;
				return flag;
			}
			catch
			{
				return flag;
			}
		}
		/// <summary>
		/// Maps alignment labels to numeric alignment values as text; horizontal and vertical
		/// labels share this one table.
		/// </summary>
		public string GetAlignment(string strPara)
		{
			string strReturn="";
			if(strPara=="跨列居中")
			{
				strReturn="7";
			}
			else if(strPara=="居中")
			{
				strReturn="-4108";
			}
			else if(strPara=="分散对齐")
			{
				strReturn="-4117";
			}
			else if(strPara=="靠上")
			{
				strReturn="-4160";
			}
			else if(strPara=="填充")
			{
				strReturn="5";
			}
			else if(strPara=="两端")
			{
				strReturn="-4130";
			}
			else if(strPara=="靠左")
			{
				strReturn="-4131";
			}
			else if(strPara=="靠右")
			{
				strReturn="-4152";
			}
			else if(strPara=="靠下")
			{
				strReturn="-4107";
			}
			return strReturn;
		}
		/// <summary>
		/// True when strN contains at least one digit anywhere: "20" and "a1" pass, "" fails.
		/// </summary>
		private bool IsValidPhoneno(String strN)
		{
			return Regex.IsMatch(strN, @"\d");
			
		}
        /// <summary>
        /// 判断是否存在批注
        /// </summary>
        /// <returns></returns>
        public bool isHasComment(Excel.Range excelrange)
        {
            try
            {
                string strResult = "";
                strResult = excelrange.Comment.Text("", 1, false).Trim();            
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }    
        }

    }
}
