// Exam day: the exam service's part, for one candidate, through Sun.WebExam.Exam (see README, "Exam day").
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

class ExamDay
{
	static int Main(string[] args)
	{
		string zkzh = args[0];
		Sun.WebExam.Exam exam = new Sun.WebExam.Exam(Application.StartupPath);
		Print("考生", exam.LoginCheck(zkzh, "").Tables[0].Select());
		string ksh = exam.GetExamIdByCertitficateID(zkzh);
		DataSet info;
		if (exam.GetExamInfo(zkzh, "", Environment.MachineName, out info))
			Print("考试", info.Tables["exam"].Select("KSH='" + ksh.Replace("'", "''") + "'"));
		try
		{
			if (!exam.ExamPageIssue(zkzh))
			{
				Console.WriteLine("没有可发放的试卷");
				return 1;
			}
		}
		catch (Exception ex)
		{
			Console.WriteLine(ex.Message);
			return 1;
		}
		Console.WriteLine("试卷: " + Path.Combine(Application.StartupPath, "ExamPage", ksh, zkzh, "Paper_" + zkzh + ".epp"));
		return 0;
	}

	static void Print(string title, DataRow[] rows)
	{
		foreach (DataRow row in rows)
		{
			string line = title + ":";
			foreach (DataColumn column in row.Table.Columns)
				line += " " + column.ColumnName + "=" + row[column];
			Console.WriteLine(line);
		}
	}
}
