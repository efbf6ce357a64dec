/*
 * Declares exam page administration: add, delete and update report success as a Boolean, selection
 * returns a DataSet, and ExamPagePrintWord writes to savePath using a collection of text font
 * entities.
 */
using System;
using System.Data;

using Sun.WebExam.BusinessEntity.ExamPageEntity;
using Sun.WebExam.BusinessEntity.WordTextFont;

using System.Windows.Forms;



namespace Sun.WebExam.BusinessLogic.ExamPageAdmLogic {
    public interface IExamPageLogic {
        Boolean ExamPageAdmAdd(ExamPageFountainEntity epe);
        Boolean ExamPageDelect(string ExamPageID);
        Boolean ExamPageUpdate(ExamPageFountainEntity epe);
        DataSet ExamPageSelect();
        void ExamPagePrintWord(string savePath, TextFontEntityCollections tfee);
    }
}
