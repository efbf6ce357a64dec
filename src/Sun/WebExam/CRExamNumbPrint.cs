using System;
using CrystalDecisions.CrystalReports.Engine;

namespace Sun.WebExam
{
	/// <summary>
	/// 准考证报表：标题TxtTitle，数据表zkz（每个考生一张准考证），子报表CRcg（存根）和CRzkz（准考证）显示照片
	/// </summary>
	public class CRExamNumbPrint : ReportDocument
	{
		public CRExamNumbPrint()
		{
			this.Name = "CRExamNumbPrint";
			this.ReportDefinition.ReportObjects.Add(new TextObject("TxtTitle"));
			this.Database.Tables.Add(new Table("zkz"));
			ReportDocument cg = new ReportDocument();
			cg.Name = "CRcg";
			ReportDocument zkz = new ReportDocument();
			zkz.Name = "CRzkz";
			this.Subreports.Add(cg);
			this.Subreports.Add(zkz);
		}
	}
}
