using System;

using Sun.WebExam.BusinessEntity.QuestionGroupAdmin;
using Sun.WebExam.DataAccess.QuestionGroupAdmin;
using Sun.WebExam.BusinessEntity;

using System.Windows.Forms;



namespace Sun.WebExam.BusinessLogic.QuestionGroupAdmin {
    /// <summary>
    /// Maintains question types. Add, delete and update return True on success. QuestionSelect
    /// returns nothing, so its results are not handed back to the caller. Copy and Cut take an
    /// array of IDs and one target table name, so all the given types go to the same group in one
    /// call.
    /// </summary>
    public interface IQuestion {
        /// <summary>
        /// Question 题型添加实现
        /// </summary>
        /// <param name="qu">题型实体</param>
        /// <returns>True：添加成功</returns>
        Boolean QuestionAdd(QuestionEntity qu);

        /// <summary>
        /// Question 题型删除实现
        /// </summary>
        /// <param name="ID">提醒ID（编号）</param>
        /// <returns>True：删除成功</returns>
        Boolean QuestionDel(string ID);

        /// <summary>
        /// Question 题型更新实现
        /// </summary>
        /// <param name="qu">题型实体</param>
        /// <returns>True：更新成功</returns>
        Boolean QuestionUpdate(QuestionEntity qu);


        /// <summary>
        /// Question 题型查看赋值这先实现
        /// </summary>
        /// <param name="QuestionType">专本升</param>
        /// <param name="StraitGrade">等级</param>
        /// <param name="Ken">章节</param>
        void QuestionSelect(string QuestionType, string StraitGrade, string Ken);

        /// <summary>
        /// Question 题型copy实现
        /// </summary>
        /// <param name="QuestionsID">题型的ID编号</param>
        /// <param name="QuestionGroupDBTableName">题型组数据库表名</param>
        void Copy(string []QuestionsID, string QuestionGroupDBTableName);

        /// <summary>
        /// Question 题型cut实现
        /// </summary>
        /// <param name="QuestionID">题型ID（编号）</param>
        void Cut(string []QuestionID,string QuestionGroupDBTableName);
    }
}
