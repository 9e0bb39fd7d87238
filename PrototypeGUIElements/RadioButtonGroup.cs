/*
 * Holds the radio buttons of one group. The constructor creates the list, so it starts empty
 * rather than null.
 */
using System.Collections.Generic;
using System.Windows.Markup;
using System.Xml.Serialization;

namespace PrototypeGUIElements
{
    public class RadioButtonGroup
    {
        public List<RadioButton> RadioButtons { get; set; }

        public RadioButtonGroup()
        {
            RadioButtons = new List<RadioButton>();
        }
    }
}
