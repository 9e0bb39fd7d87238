/*
 * Holds an optional solid-color brush or image brush, each written as its own XML element.
 */
using System.Xml.Serialization;

namespace PrototypeGUIElements
{
    public class Background
    {
        [XmlElement("SolidColorBrush")]
        public PrototypeGUIElements.SolidColorBrush SolidColorBrush;
        [XmlElement("ImageBrush")]
        public PrototypeGUIElements.ImageBrush ImageBrush;
    }
}
