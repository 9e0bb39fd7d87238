/*
 * Models a XAML stack panel holding an optional image, font icon and text block, with its
 * orientation written as an attribute.
 */
using System.ComponentModel;
using System.Windows.Markup;
using System.Xml.Serialization;

namespace PrototypeGUIElements
{
    /// <summary>
    /// Marks TextBlock as the content property, so in XAML it is set as the panel's direct content.
    /// </summary>
    [ContentProperty("TextBlock")]
    public class StackPanel
    {
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image Image { get; set; }
        
        /// <summary>
        /// Has no DefaultValue, so XmlSerializer writes this attribute even when it is Horizontal.
        /// </summary>
        [XmlAttribute]
        public string Orientation { get; set; } = "Horizontal";
        

        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FontIcon FontIcon { get; set; }

        [DefaultValue(null)]
        public TextBlock TextBlock { get; set; }
    }
}
