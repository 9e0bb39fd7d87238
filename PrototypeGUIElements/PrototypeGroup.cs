/*
 * Groups a list of child elements under one element, together with a control type name. It
 * inherits identity, layout and navigation properties from the base element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PrototypeGUIElements
{
    public class PrototypeGroup : PrototypeGUIElement
    {
        public string ControlType { get; set; }
        public List<PrototypeGUIElement> Elements { get; set; }

        /// <summary>
        /// Contributes no event-forwarding text, so a group adds nothing to the events of the
        /// generated user control.
        /// </summary>
        public override string GetUserControlHandlerString()
        {
            return "";
        }
        public override string GetUCDependecyProperties(string className)
        {
            throw new System.NotImplementedException();
        }

        public override string GetUCHandlerProperty()
        {
            throw new System.NotImplementedException();
        }

        public override string Serialize()
        {
            throw new System.NotImplementedException();
        }

        public override bool SetAttributesForBinding(string Name, string Value)
        {
            throw new System.NotImplementedException();
        }

        public override void ClearEventForUserControl()
        {
            throw new System.NotImplementedException();
        }
    }
}
