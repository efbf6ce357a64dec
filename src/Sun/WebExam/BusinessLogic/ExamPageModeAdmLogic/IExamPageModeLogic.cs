using System;
using System.Data;

using Sun.WebExam.BusinessEntity.ExamPageModeEntity;
using Sun.WebExam.DataAccess;
using Sun.WebExam.BusinessEntity.QuestionGroupAdmin;

namespace Sun.WebExam.BusinessLogic.ExamPageModeAdmLogic {
    /// <summary>
    /// Manages paper templates. Add, delete and update report success as True. A template can be
    /// looked up by ID, in full or, through the bool overload, split into its single-choice or
    /// other questions. Its chapter (Ken) and grade can also be read separately as strings.
    /// </summary>
    public interface IExamPageModeLogic {
        /// <summary>
        /// PaperPageMode 试卷页模式添加实现
        /// </summary>
        /// <param name="epme">试卷页模式实体</param>
        /// <returns>True: 添加成功</returns>
        Boolean ExamPageModeAdd(ExamPageModeEntity epme);


        /// <summary>
        /// PaperPageMode 试卷页模式删除实现
        /// </summary>
        /// <param name="ExamPageModeID">试卷页模式ID(编号)</param>
        /// <returns>True:删除成功</returns>
        Boolean ExamPageModeDelete(string ExamPageModeID);

        /// <summary>
        /// PaperPageMode 试卷页模式更新实现
        /// </summary>
        /// <param name="epme">试卷页模式实体</param>
        /// <returns>True:更新成功</returns>
        Boolean ExamPageModeUpdate(ExamPageModeEntity epme);

        /// <summary>
        /// PaperPageMode 试卷页模式查看实现
        /// </summary>
        /// <returns>试卷页模式查看数据集</returns>
        DataSet ExamPageModeSelect();


        /// <summary>
        /// PaperPageMode 取得试卷页模式
        /// </summary>
        /// <param name="ExamPageModeID">试卷模式ID</param>
        ExamPageModeEntity GetExamPageMode(string ExamPageModeID);

        /// <summary>
        /// PaperPageMode 取得试卷页模式
        /// </summary>
        /// <param name="b">true 取得非单选 false 取得单选</param>
        ExamPageModeEntity GetExamPageMode(string ExamPageModeID, bool b);


        /// <summary>
        /// PaperPageMode 取得对应的章节
        /// </summary>
        /// <param name="ExamPageModeID">试卷页模式ID</param>
        string GetModeKen(string ExamPageModeID);


        /// <summary>
        /// PaperPageMode 取得对应的等级
        /// </summary>
        /// <param name="ExamPageModeID">试卷页模式ID</param>
        string GetModeStraitGrade(string ExamPageModeID);
    }
}
