namespace Sun.WebExam
{
    /// <summary>
    /// 该类是做为试卷模板的存储和加载
    /// 所以需要参数列表{题型,知识点个数,年级段,题目数量}以及模板列表(对每种试卷都存储这样一种信息)
    /// </summary>
    public class ExamPageModeEntity
    {
        /// <summary>
        /// 主键--唯一的
        /// </summary>
        public string ModeID = "";
        /// <summary>
        /// 模板描述
        /// </summary>
        public string ModeName = "";
        /// <summary>
        /// 该模板的问题组
        /// </summary>
        public string QuestionGroupID = "";
        /// <summary>
        /// 该方式所具有的知识点是多少个
        /// 一种知识点对应一种组卷方式
        /// </summary>
        public string ModeKens = "";
        /// <summary>
        /// 试卷的默认分数,该模板的每张卷子的默认分数
        /// </summary>
        public string PageMark = "";
        /// <summary>
        /// 模板类型
        /// 计算机模板--显示{高级}
        /// 随机卷模板--{普通模板}
        /// 配置按规则组卷 -- {自定义模板}
        /// 该部分的{删除和修改一定要注意相应的过程}
        /// </summary>
        public string ModeType = "";
        /// <summary>
        /// Both collections are created in the constructor and are never null after construction.
        /// </summary>
        public ExamPageModeParamEntityCollections PageParams;
        public ExamPageModeListEntityCollections PageList;
        /// <summary>
        /// 模板所含有的试卷数
        /// </summary>
        public string ModeExamPageCount = "";
        public ExamPageModeEntity()
        {
            PageParams = new ExamPageModeParamEntityCollections();
            PageList = new ExamPageModeListEntityCollections();
        }



    }
}
