/*
 * Declares exam info operations: adding an ExamInfoEntity, setting a record's state by ID string,
 * deleting several IDs in one call, and three DataSet queries.
 */
using System.Data;

using Sun.WebExam.BusinessEntity.ExamInfoEntity;

namespace Sun.WebExam.BusinessLogic.ExamInfoLogic {
    public interface IExamInfoLogic {
        void ExamInfoAdd(ExamInfoEntity eie);
        void ExamInfoUpdateState(string ExamInfoID, string State);
        void ExamInfoDelete(string[] IDA);
        DataSet ExamInfoSelectActive();
        DataSet ExamInfoSelectStiff();
        DataSet ExamInfoSelectAll();
    }
}
