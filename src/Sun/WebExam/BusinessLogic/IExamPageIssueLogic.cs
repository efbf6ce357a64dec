/*
 * Declares how exam pages are issued for certificate IDs, with both StartIssueExamPage overloads
 * taking a ref counter f and params certificate IDs: one takes a prepared DataSet and question
 * group path, the other an IConstitutesExamPageLogic with an ExamPageModeEntity.
 */
using System;
using System.Data;

using Sun.WebExam.BusinessLogic;
using Sun.WebExam.BusinessEntity.ExamPageModeEntity;
using Sun.WebExam.BusinessLogic.ConstitutesExamPageLogic;

namespace Sun.WebExam.BusinessLogic {
    public interface IExamPageIssueLogic {
        void StartIssueExamPage(ref Int32 f,DataSet epee, String PathStr,String QuestionGroupPath ,string ExamID, params string[] CertificateID);
        void StartIssueExamPage(ref Int32 f, IConstitutesExamPageLogic cep, ExamPageModeEntity epme,string PathStr,string ExamID,params string []CertificateID);

        Boolean ExamPageIssues(ref Int32 f ,params string []CertificateID);
        /// <summary>
        /// Both f and t are ref, so an implementation can write back into two caller variables,
        /// while the string-only overload below has neither.
        /// </summary>
        Boolean ExamPageIssue(ref Int32 f ,ref int t,string CertificateID);
        Boolean ExamPageIssue(string CertificateID);
    }
}
