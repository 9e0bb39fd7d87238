/*
 * Holds the list of prototype elements placed on a user control's canvas. The list starts null.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace PrototypeGUIElements
{
    public class Canvas
    {
        [DefaultValue(null), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<PrototypeGUIElement> Elements { get; set; }
    }
}
