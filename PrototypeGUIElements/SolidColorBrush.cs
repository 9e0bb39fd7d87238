/*
 * Holds the color and opacity of a solid brush, written as XML attributes of its element.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace PrototypeGUIElements
{
    public class SolidColorBrush : Brush
    {

        [XmlAttribute]
        public double Opacity { get; set; } = 1.0;

        [XmlAttribute]
        [DefaultValue("#FFFFFF")]
        public string Color{get;set;} = "#FFFFFF";
        

        public SolidColorBrush() {}
    }
}
