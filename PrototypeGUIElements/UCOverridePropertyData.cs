/*
 * Describes one overridable property of an element. It carries the Name matched by
 * SetAttributesForBinding, a data type, the property that {x:Bind} points to, old and new values,
 * and combo box item lists.
 */
using System.Collections.Generic;

namespace PrototypeGUIElements
{
    public class UCOverridePropertyData
    {
        public string Name { get; set; }
        public string DataType { get; set; }
        /// <summary>
        /// Used as the path inside the generated "{x:Bind ...}" text.
        /// </summary>
        public string OverridingPropertyName { get; set; }
        public string NewValue { get; set; }
        public string OldValue { get; set; }
        public PrototypeGUIElement element { get; set; }
        /// <summary>
        /// Both combo lists start empty rather than null.
        /// </summary>
        public List<ComboBoxItem> NewComboItems { get; set; } = new List<ComboBoxItem>();
        public List<ComboBoxItem> OldComboItems { get; set; } = new List<ComboBoxItem>();

        public UCOverridePropertyData()
        {
        }

        public UCOverridePropertyData(string Name, string DataType, string OverridingPropertyName, string NewValue, string OldValue)
        {
            this.Name = Name;
            this.DataType = DataType;
            this.OverridingPropertyName = OverridingPropertyName;
            this.NewValue = NewValue;
            this.OldValue = OldValue;
        }
    }
}
