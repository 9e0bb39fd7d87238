/*
 * Holds the check boxes of one group. The constructor creates the list, so it starts empty.
 */
using System.Collections.Generic;
using System.Windows.Markup;
using System.Xml.Serialization;

namespace PrototypeGUIElements
{
    public class CheckBoxGroup
    {
        public List<CheckBox> CheckBoxes { get; set; }

        public CheckBoxGroup()
        {
            CheckBoxes = new List<CheckBox>();
        }
    }
}
