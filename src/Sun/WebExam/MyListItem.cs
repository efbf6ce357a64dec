/*
 * Holds a display text, a value and a parent key as three plain string properties, with no
 * behavior of its own.
 */
namespace Sun.WebExam
{
    /// <summary>
    /// 模拟ListITme
    /// </summary>
    public class MyListItem
    {
        private string textField;
        private string valueField;
        private string parent;
        public string TextField
        {
            get { return textField; }
            set { textField = value; }
        }
        public string ValueField
        {
            get { return valueField; }
            set { valueField = value; }
        }
        public string Parent
        {
            get { return parent; }
            set { parent = value; }
        }
    }
}
