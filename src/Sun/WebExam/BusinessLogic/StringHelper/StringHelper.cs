/*
 * Static string helpers: the text after the last separator, doubling a character, and a keypress
 * filter for digits and backspace.
 */
using System;

namespace Sun.WebExam.BusinessLogic.StringHelper
{
    public class StringHelper
    {
        public StringHelper()
        {

        }//截取一个字符串

        public static string GetIndexOfLastString(string str, string strC)
        {
            // "D:\out\bank.xls" with "\" gives "bank.xls"; without the separator LastIndexOf is -1
            // and the whole string returns.
            string tstr = str.Substring(str.LastIndexOf(strC) + 1, str.Length - str.LastIndexOf(strC) - 1);
            return tstr;
        }

        public static string InsertString(string s, string Char)
        {
            int i = 0;
            if (s != null)
                while (s.Trim().IndexOf(Char, i) >= 0)
                {
                    //字符串插入	
                    i = s.Trim().IndexOf(Char, i) + 2;
                    // Inserts a copy after each match and resumes past it: "a'b" with "'" becomes
                    // "a''b".
                    s = s.Trim().Insert(i - 1, Char);
                }
            return s;
        }

        //文本框输入控制
        public static bool TxtValidate(char ch)
        {
            if (!(((ch >= '0') & (ch <= '9')) || ((int)ch == 8))) return false;

            return true;

        }
    }
}
