/*
 * Declares the contract for building exam pages from an ExamPageModeEntity, returning a DataSet, a
 * DataTable for a named table, a mode-list collection or an ExamPageFountainEntity.
 */
using System;
using System.Data;

using Sun.WebExam.BusinessEntity.ExamPageEntity;
using Sun.WebExam.BusinessEntity.ExamPageModeEntity;

namespace Sun.WebExam.BusinessLogic.ConstitutesExamPageLogic {
    public interface IConstitutesExamPageLogic {
        /// <summary>
        /// f is passed by ref, so an implementation can write a value back into the caller's
        /// variable.
        /// </summary>
        DataSet ConstitutesExamPage(ref Int32 f,ExamPageModeEntity epme,int count);
        ExamPageModeListEntityCollections ConstitutesExamPage(Int32 count);
        DataTable ConstitutesExamPageSingle(ExamPageModeEntity epme, string TableName);

        ExamPageFountainEntity GetExamPage(ExamPageModeEntity epme);
    }
}
