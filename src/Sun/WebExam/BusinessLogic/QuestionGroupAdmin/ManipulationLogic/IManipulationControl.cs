/*
 * Declares what a manipulation control must provide: a readable and writable Describe string, a
 * readable and writable par string, and ExceClass, which accepts any object and returns a string.
 */
using System;

namespace Sun.WebExam.BusinessLogic.QuestionGroupAdmin.ManipulationLogic {
    public interface IManipulationControl {

        #region ManipulationControl的实现者必须提供以下属性并实现对应的功能

        /// <summary>
        /// 获取或设置其描述成份
        /// </summary>
        String Describe { get; set; }

        /// <summary>
        /// 获取或设置能数数组
        /// </summary>
        String par { get; set; }

        #endregion

        #region ManipulationControl的实现者必须提供以下方法并实现对应的功能

        /// <summary>
        /// PaperManipulation 数据转换
        /// PaperGroupManipulationControl
        /// </summary>
        String ExceClass(object type);

        #endregion
    }
}
