using System;
using System.Data;

using Sun.WebExam.BusinessEntity.QuestionGroupAdmin;
using Sun.WebExam.DataAccess.QuestionGroupAdmin;
using Sun.WebExam.BusinessLogic.QuestionGroupAdmin.ManipulationLogic;

namespace Sun.WebExam.BusinessLogic.QuestionGroupAdmin {
    /// <summary>
    /// Manages question groups and the form control placed for each. The ID types differ: delete
    /// takes an int, while update, ComeIn, select and join take strings, so callers must convert
    /// between them. QuestionGroupEduce exports a whole group entity and returns no success flag,
    /// unlike the other changing methods.
    /// </summary>
    public interface IQuestionGroup {
        /// <summary>
        /// QuestionGroup 题型组添加实现
        /// </summary>
        /// <param name="qg">题型组的实体</param>
        /// <param name="width">控件的宽度</param>
        /// <param name="height">控件的高度</param>
        /// <param name="left">控件的左边距</param>
        /// <param name="top">控件的上边距</param>
        /// <param name="i">控件的Page ID</param>
        /// <param name="j">控件的TabIndex</param>
        Boolean QuestionGroupAdd(QuestionGroupEntity qg, int width, int height,
            int left, int top, int i, int j);

        /// <summary>
        /// QuestionGroup 题型组删除实现
        /// </summary>
        /// <param name="ID">题型组ID（编号）</param>
        /// <returns>True：删除成功</returns>
        Boolean QuestionGroupDel(int ID);       

        /// <summary>
        /// QuestionGroup 题型组更新实现
        /// </summary>
        /// <param name="UpdateID">需要更新的ID（编号）</param>
        /// <param name="UpdateName">需要更新的Name</param>
        /// <returns>True：更新成功</returns>
        Boolean QuestionGroupUpdate(String UpdateID, String UpdateName);
              
        /// <summary>
        /// QuestionGroup 通过ID来得到控件的信息
        /// </summary>
        /// <param name="ID">题型ID（编号）</param>
        /// <returns>True：成功</returns>
        Boolean QuestionGroupComeIn(String ID);

        /// <summary>
        /// QuestionGroup 查看题型组实现
        /// </summary>
        /// <param name="qgID">题型组的主键并且存放于数据库的对应表</param>
        /// <returns>数据集</returns>
        DataSet QuestionGroupSelect(string qgID);

        /// <summary>
        /// QuestionGroup  重新加入题型
        /// </summary>
        /// <param name="questionGroupID">题型组的ID（编号）</param>
        /// <param name="questionName">存储的题型的名字字符串</param>
        /// <returns>True：加入成功</returns>
        Boolean QuestionGroupJoin(string questionGroupID, string questionName);

        /// <summary>
        /// QuestionGroup 导出数据
        /// </summary>
        /// <param name="qg">题型组实体</param>
        void QuestionGroupEduce(QuestionGroupEntity qg);
    }
}
