/*
 * Wraps the StackPanel that CheckBox writes as its content element.
 */
using System.Xml.Serialization;

namespace PrototypeGUIElements
{
    public class Content
    {
        [XmlElement("StackPanel")]
        public StackPanel StackPanel { get; set; }
    }
}
