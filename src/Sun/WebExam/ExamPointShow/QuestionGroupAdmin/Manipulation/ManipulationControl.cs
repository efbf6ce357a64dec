/*
 * Turns the state of form controls into two accumulated strings: a readable description in
 * Describe and a parameter string in par, where each value is followed by a dash separator.
 * ExceClass takes one control or list item per call and picks a branch by its exact runtime type
 * name. It appends to one or both strings and returns the whole Describe so far. Neither string is
 * reset here, so a caller starting a new set must clear Describe and par first.
 */
namespace Sun.WebExam.ExamPointShow.QuestionGroupAdmin.Manipulation {
    using Sun.WebExam.BusinessLogic.QuestionGroupAdmin.ManipulationLogic;

    public class ManipulationControl : IManipulationControl {
        private string describe = "";
        public string ppar = null;
        public string RadioText = "";

        /// <summary>
        /// TextBox 文本框写操作描述
        /// </summary>
        public string ExceClass(object type) {
            // Branches compare GetType().Name exactly, so a subclass with another type name
            // matches no branch and adds nothing; labels, radio buttons, check boxes and list
            // items add to Describe only.
            if (type.GetType().Name == "Label") {
                if (((System.Windows.Forms.Label)type).Enabled)
                    Describe += (type as System.Windows.Forms.Label).Text.Trim();
            } else if (type.GetType().Name == "TextBox") {
                if (((System.Windows.Forms.TextBox)type).Enabled) {
                    // For the PPT and ACC boxes only the text before the first dot is kept and a
                    // fixed extension is appended: "a.b.pptx" gives a.ppt, and text with no dot
                    // gets the extension added whole.
                    if ((type as System.Windows.Forms.TextBox).Name == "PPT") {
                        Describe += "“" + (type as System.Windows.Forms.TextBox).Text.Trim().Split('.')[0] + ".ppt”  ";
                        // par starts null, and concatenating onto null yields just the appended
                        // text, so the first value needs no special case.
                        par += (type as System.Windows.Forms.TextBox).Text.Trim().Split('.')[0] + ".ppt–";
                    } else if ((type as System.Windows.Forms.TextBox).Name == "ACC") {
                        Describe += "“" + (type as System.Windows.Forms.TextBox).Text.Trim().Split('.')[0] + ".mdb”  ";
                        par += (type as System.Windows.Forms.TextBox).Text.Trim().Split('.')[0] + ".mdb–";
                    } else {
                        Describe += "“" + (type as System.Windows.Forms.TextBox).Text.Trim() + "”";
                        string string_TxTmp = (type as System.Windows.Forms.TextBox).Text.Trim();
                        par += string_TxTmp + "–";
                    }
                }
            } else if (type.GetType().Name == "ComboBox") {
                if (((System.Windows.Forms.ComboBox)type).Enabled) {
                    // Recognised by the text of its first item. par gets the selected index and a
                    // separator, like every other value.
                    if ((type as System.Windows.Forms.ComboBox).Items[0].ToString().Trim() == "添加只读，隐藏，存档三种属性") {
                        // Something must be selected and SelectedItem must be a string, otherwise
                        // the as-cast yields null and Trim throws; the same holds in the other
                        // combo branches.
                        Describe += "“" + ((type as System.Windows.Forms.ComboBox).SelectedItem as string).Trim() + "”  ";
                        par += (type as System.Windows.Forms.ComboBox).SelectedIndex + "–";
                    } else if ((type as System.Windows.Forms.ComboBox).Items.Count == 2) {
                        // A two-item box where either item begins with 取 is stored as a flag: par
                        // gets 1 when the shown text does not begin with 取 and 0 when it does.
                        // Both items and the shown text must be non-empty, since Substring(0, 1)
                        // reads their first character.
                        bool bool_Tf = false;
                        if ((type as System.Windows.Forms.ComboBox).Items[0].ToString().Substring(0, 1) == "取") bool_Tf = true; //是否为组卷模式
                        if ((type as System.Windows.Forms.ComboBox).Items[1].ToString().Substring(0, 1) == "取") bool_Tf = true; //是否为组卷模式
                        if (bool_Tf) //本来是否-是
                            if ((type as System.Windows.Forms.ComboBox).Text.Substring(0, 1) != "取") {
                                Describe += "“" + ((type as System.Windows.Forms.ComboBox).SelectedItem as string).Trim() + "”  ";
                                par += "1–";
                            } else {
                                Describe += "“" + ((type as System.Windows.Forms.ComboBox).SelectedItem as string).Trim() + "”  ";
                                par += "0–";
                            }
                        else {
                            // Two-item boxes without that marker, like boxes of any other size,
                            // store their shown text in par instead of an index or flag.
                            Describe += "“" + ((type as System.Windows.Forms.ComboBox).SelectedItem as string).Trim() + "”  ";
                            par += (type as System.Windows.Forms.ComboBox).Text.Trim() + "–";
                        }
                    } else {
                        Describe += "“" + ((type as System.Windows.Forms.ComboBox).SelectedItem as string).Trim() + "”  ";
                        par += (type as System.Windows.Forms.ComboBox).Text.Trim() + "–";
                    }
                }
            } else if (type.GetType().Name == "RadioButton") {
                if (((System.Windows.Forms.RadioButton)type).Checked)
                    Describe += (type as System.Windows.Forms.RadioButton).Text;
            } else if (type.GetType().Name == "CheckBox") {
                if (((System.Windows.Forms.CheckBox)type).Checked)
                    Describe += (type as System.Windows.Forms.CheckBox).Text;
            } else if (type.GetType().Name == "ListViewItem") {
                System.Windows.Forms.ListViewItem item = type as System.Windows.Forms.ListViewItem;
                // Every subitem, the item's own text included, is appended with a trailing comma:
                // subitems a and b add "a,b,".
                for (int i = 0; i < item.SubItems.Count; i++)
                    Describe += item.SubItems[i].Text + ",";
            }
            // Returns the full accumulated description, not only what this call added.
            return Describe;
        }

        public ManipulationControl() {
        }

        #region IManipulationControl 成员

        /// <summary>
        /// Reads and writes the public ppar field, so par and ppar always hold the same value.
        /// </summary>
        public string par {
            get {
                return ppar;
            }
            set {
                ppar = value;
            }
        }

        public string Describe {
            get {
                return describe;
            }
            set {
                describe = value;
            }
        }

        #endregion
    }
}
