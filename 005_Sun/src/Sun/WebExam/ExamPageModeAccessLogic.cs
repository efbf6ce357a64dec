/*
 * Forwards template operations to one ExamPageModeAccessAccess built in the constructor from the
 * given connection string, adding nothing of its own except trimming the template number for
 * deletes. Because that access object runs its loading step at construction and again on each
 * GetExamPageMode call, reads return the rows present at call time. GetExamPageMode returns null
 * when the template number is unknown or loading fails, and the bool overload builds the paper
 * list only when its flag is true.
 */
using System;
using System.Data;
using System.Xml.Serialization;


namespace Sun.WebExam
{
    public class ExamPageModeAccessLogic
    {
        private ExamPageModeAccessAccess epmAccess = null;
        #region 构造函数
        private string ConnectionString = "";
        public ExamPageModeAccessLogic(string connectionString)
        {
            ConnectionString = connectionString;

            // Created once here and used by every method below.
            epmAccess = new ExamPageModeAccessAccess(ConnectionString);
        }
       
        #endregion
        #region 通用方法
        public bool ExamPageModeAdd(ExamPageModeEntity epme)
        {
            return epmAccess.ExamPageModeAdd(epme);

        }
        public bool ExamPageModeDelete(String ExamPageModeID)
        {
            // A null ID throws NullReferenceException here, before the data layer is reached.
            return epmAccess.ExamPageModeDelete(ExamPageModeID.Trim());
        }
        public DataSet ExamPageModeSelect()
        {
            return epmAccess.ExamPageModeSelect();
        }
        public ExamPageModeEntity GetExamPageMode(string ExamPageModeID)
        {
            return epmAccess.GetExamPageMode(ExamPageModeID); 
        }
        /// <summary>
        /// 获取组卷的模板，bRoleValue：指定是否产生组卷项目
        /// </summary>
        /// <param name="ExamPageModeID"></param>
        /// <param name="bRoleValue"></param>
        /// <returns></returns>
        public ExamPageModeEntity GetExamPageMode(string ExamPageModeID, bool bRoleValue)
        {
            return epmAccess.GetExamPageMode(ExamPageModeID, bRoleValue); 
        }
        /// <summary>
        /// 获取组卷规则的相应的知识点
        /// </summary>
        /// <param name="ExamPageModeID"></param>
        /// <returns></returns>
        public string GetModeKen( string ExamPageModeID)
        {
            return epmAccess.GetModeKen( ExamPageModeID);
        }
        /// <summary>
        /// 获取组卷规则的相应的年级段
        /// </summary>
        /// <param name="ExamPageModeID"></param>
        /// <returns></returns>
        public string GetModeStraitGrade(string ExamPageModeID)
        {
            return epmAccess.GetModeStraitGrade(ExamPageModeID);
        }
        #endregion
    }
}
