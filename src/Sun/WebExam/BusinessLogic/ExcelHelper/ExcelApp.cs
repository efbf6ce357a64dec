/*
 * Exports one or more DataTables into the worksheets of a new Excel workbook through Excel
 * automation and saves it. It also reads one named sheet of an Excel file into a DataSet through
 * the Jet OLE DB provider. Export writes each table to the worksheet at the same position as its
 * argument, with column names in row 1 and values below. Import returns null instead of throwing.
 */
using System;
using System.Data;
using System.Data.OleDb;
		
namespace Sun.WebExam.BusinessLogic.ExcelHelper
{
	public class ExcelApp
	{
		public ExcelApp()
		{
		}
		//导出Excel文件
		public static void doExport(string strExcelFileName,params DataTable[] dt)
		{
			object missing = System.Reflection.Missing.Value;    
            //首先创建一个新的excel程序
			Excel.Application app = new Excel.Application();
			try
			{

			app.Workbooks.Add(missing);
            
			//获得当前的工作表
			Excel.Sheets sheets = app.Workbooks[1].Worksheets;
			Excel.Worksheet worksheet = null;
            //循环多个表
            for(int k=0;k<dt.Length;k++)
            {
                //获得一个页！其中Sheet的序列是从1开始的！
                 if (k+1 > sheets.Count)
                     sheets.Add(missing, sheets[sheets.Count], missing, missing);
                 // Sheets are numbered from 1, so table k goes to sheet k+1. A sheet is appended
                 // after the last one when the workbook has fewer sheets than tables.
                 worksheet = (Excel.Worksheet)sheets[k+1];
			    
			    //写入数据
				    int r = 1;
				    int j=0;
				    app.Workbooks.Add(true);
				    DataTable source = new DataTable();
				    source=dt[k].Copy();
				    foreach(DataColumn   column   in   source.Columns)
				    {
					    j++;
					    
					    ((Excel.Worksheet)sheets[k+1]).Cells[1,j]=column.ColumnName;

				    }
				    foreach (DataRow row in source.Rows)
				    {
					    // Row 1 holds the headers, so the first data row is written at r = 2.
					    r++;
					    j = 0;
					    // Each value is prefixed with an apostrophe, so Excel stores it as text
					    // rather than as a parsed number or date.
					    foreach(DataColumn column in source.Columns)
					    {
						    j++;
						    ((Excel.Worksheet)sheets[k+1]).Cells[r,j]="'"+row[column.ColumnName].ToString() ;
					    }
				    }
            }
			worksheet._SaveAs(strExcelFileName,missing,missing, missing, missing,missing, missing, missing, missing);
			}
			finally
			{
		    // Quit is in finally so it is called even when writing or saving throws.
		    app.Quit();
		    app = null;
		    GC.Collect();
			}
		}
		///从Excel中导入
		/**
		* strFileName: 要导入的文件名
		* strDSTable:  对应到DataSet中的表名
		* 
		* 返回：对应到Excel的DataSet,当查询不到或异常时返回为 null
		*/
		public static DataSet doImport(string strFileName,string strDSTable,string Sheet)
		{
			string myConnString="";
	   
			if (strFileName=="") {return null;}
			// The sheet name is placed inside square brackets in the query, so a name containing
			// ']' is rejected.
			if (Sheet!=null && Sheet.IndexOf(']')>=0) {return null;}

			myConnString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="
				+strFileName+";Extended Properties=Excel 8.0;";
            
			OleDbDataAdapter myOleDBDataAdapter;
			DataSet myDataSet;
			// Jet addresses a worksheet as [Name$]. For example, Sheet "Sheet1" gives SELECT *
			// FROM [Sheet1$].
			myOleDBDataAdapter = new OleDbDataAdapter("SELECT * FROM ["+Sheet+"$]",myConnString);
			myDataSet = new DataSet();
			try
			{
				myOleDBDataAdapter.Fill(myDataSet,strDSTable);
			}
			catch
			{
				// Any failure while filling, such as a missing file or sheet, yields null.
				return null;
			}
			return myDataSet;
		}
	}
}
