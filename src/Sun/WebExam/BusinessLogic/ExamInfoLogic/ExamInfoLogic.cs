/*
 * Two IExamInfoLogic implementations forward exam-info add, state update, delete and selects to a
 * data-access object. One class is backed by ExamInfoAccessAccess and the other by ExamInfoAccess.
 * Each constructor gives the connection string to its access object and also stores it in its
 * class's static ConnectionString. That field is shared by every instance of the class, so the
 * last one constructed decides its value.
 */
using System.Data;
using Sun.WebExam.BusinessEntity.ExamInfoEntity;
using Sun.WebExam.DataAccess.ExamInfoAccess;
using Sun.WebExam.ExamPointShow.ExamAdmin;

namespace Sun.WebExam.BusinessLogic.ExamInfoLogic
{
    public class ExamInfoAccessLogic : IExamInfoLogic
    {
        public Sun.WebExam.ExamPointShow.ExamAdmin.ExamInfoPoint epShow;
        /// <summary>
        /// The field initializer runs before the constructor body, so the cast in the constructor
        /// always sees this concrete type.
        /// </summary>
        private IExamInfoAccess eia = new ExamInfoAccessAccess();
        public static string ConnectionString = "";
        public ExamInfoAccessLogic(string connectionstring)
        {
            ((ExamInfoAccessAccess)eia).ConnectionString = connectionstring;
            ConnectionString= connectionstring;
        }
        public void ExamInfoAdd(ExamInfoEntity eie)
        {
            eia.ExamInfoAdd(eie);
        }
        public void ExamInfoUpdateState(string ExamInfoID, string State)
        {
            eia.ExamUpdate(ExamInfoID, State);
        }
        public void ExamInfoDelete(string[] idA)
        {
            eia.ExamInfoDelete(idA);
        }
        public System.Data.DataSet ExamInfoSelectActive()
        {
            System.Data.DataSet ds = eia.ExamInfoSelectActive();
            return ds;
        }
        public System.Data.DataSet ExamInfoSelectStiff()
        {
            System.Data.DataSet ds = eia.ExamInfoSelectStiff();
            return ds;
        }
        public System.Data.DataSet ExamInfoSelectAll()
        {
            // Reaches ExamInfoSelectAll through the concrete type via as, not through the
            // interface field.
            return (eia as ExamInfoAccessAccess).ExamInfoSelectAll();
        }
    }
    public class ExamInfoLogic : IExamInfoLogic
    {
        private IExamInfoAccess eia = new ExamInfoAccess();
        public static string ConnectionString = "";
        public ExamInfoLogic(string connectionstring)
        {
           ((ExamInfoAccess)eia).ConnectionString = connectionstring;
            ConnectionString = connectionstring;
        }
        public void ExamInfoAdd(ExamInfoEntity eie)
        {
            eia.ExamInfoAdd(eie);
        }
        public void ExamInfoUpdateState(string ExamInfoID, string State)
        {
            eia.ExamUpdate(ExamInfoID, State);
        }
        public void ExamInfoDelete(string[] idA)
        {
            eia.ExamInfoDelete(idA);
        }
        public System.Data.DataSet ExamInfoSelectActive()
        {
            System.Data.DataSet ds = eia.ExamInfoSelectActive();
            return ds;
        }
        public System.Data.DataSet ExamInfoSelectStiff()
        {
            System.Data.DataSet ds = eia.ExamInfoSelectStiff();
            return ds;
        }
        public System.Data.DataSet ExamInfoSelectAll()
        {
            return (eia as ExamInfoAccess).ExamInfoSelectAll();
        }
    }
}
