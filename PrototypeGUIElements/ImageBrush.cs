/*
 * A brush that paints with an image source. Its opacity defaults to 1.
 */
using System.Xml.Serialization;

namespace PrototypeGUIElements
{
    public class ImageBrush : Brush
    {
        [XmlAttribute]
        public string ImageSource { get; set; }

        [XmlAttribute]
        public double Opacity { get; set; } = 1;
    }
}
