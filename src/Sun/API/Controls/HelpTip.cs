/*
 * A HelpProvider subclass that adds nothing beyond an empty public constructor.
 */
using System.Windows;
using System.Windows.Forms;


namespace Sun.API.Controls
{
    /// <summary>
    /// HelpTip 的摘要说明。
    /// </summary>
    public class HelpTip : System.Windows.Forms.HelpProvider
    {
        public HelpTip()
        {

        }
       
    }
}
