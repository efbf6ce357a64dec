/*
 * Checks a login by counting SYS_USER rows whose yhid and yhmm match the given values, using a
 * parameterized query through a LocalDb instance.
 */
using Sun.WebExam.BusinessEntity;
using Sun.WebExam.BusinessLogic;
using Sun.WebExam.DataAccess;
using Sun.WebExam.Classes;
namespace Sun.WebExam
{
	public class UserClass
	{
        private LocalDb ldb = new LocalDb();

		public UserClass()
		{
		}
		
		public bool Login(string strUid, string strPwd)
		{
            System.Data.OleDb.OleDbParameter[] pramEmps = null;
            string strSql;

            // OleDb binds parameters by position, so uid must stay before pwd to match the
            // placeholder order.
            System.Data.OleDb.OleDbParameter[] p = new System.Data.OleDb.OleDbParameter[2];
            p[0] = new System.Data.OleDb.OleDbParameter("@uid", strUid);
            p[1] = new System.Data.OleDb.OleDbParameter("@pwd", strPwd);
            pramEmps = p;

            strSql = "select count(*) from SYS_USER where yhid=@uid and yhmm=@pwd";

            // Any matching row count above zero means success.
            if (ldb.ExecScalar(strSql, pramEmps) > 0)
                return true;
            else
                return false;
        }
	}
}
