/*
 * Describes a text element that writes itself as a TextBlock element of page markup. It carries
 * text, font and alignment attributes and an optional rotation in a nested
 * TextBlock.RenderTransform element. Serialize sends every entry of ChangableProperties through
 * SetAttributesForBinding. String properties take the x:Bind expression directly and XmlSerializer
 * writes them, while FontSize, Width, Height and ZIndex are reset to a value the serializer omits
 * and their binding is added as raw text in the opening tag. The result is patched by string
 * replacement before it is returned, and the binding values stay on the object afterwards.
 * FontIcon and Image also hold this type as their Label.
 */
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace PrototypeGUIElements
{
    /// <summary>
    /// GetUCDependecyProperties passes ChangableProperties straight to GetDProp with no extra code,
    /// unlike the ComboBox ItemsSource case.
    /// </summary>
    public class TextBlock : PrototypeGUIElement
    {
        /// <summary>
        /// Null text leaves the Text attribute out of the markup.
        /// </summary>
        [DefaultValue(null)]
        [XmlAttribute("Text")]
        public string Text { get; set; }

        /// <summary>
        /// Written only when it is not "#0".
        /// </summary>
        [DefaultValue("#0")]
        [XmlAttribute("Foreground")]
        public string Foreground { get; set; } = "#0";


        [DefaultValue(null)]
        [XmlAttribute("FontWeight")]
        public string FontWeight { get; set; }


        [DefaultValue(null)]
        [XmlAttribute("FontStyle")]
        public string FontStyle { get; set; }


        [DefaultValue(null)]
        [XmlAttribute("TextDecorations")]
        public string TextDecorations { get; set; }

        /// <summary>
        /// DefaultValue is 0 but the initial value is 13, so 13 is always written unless changed to
        /// 0.
        /// </summary>
        [DefaultValue(0)]
        [XmlAttribute("FontSize")]
        public int FontSize { get; set; } = 13;

        [DefaultValue(null)]
        [XmlAttribute("TextAlignment")]
        public string TextAlignment { get; set; }

        /// <summary>
        /// Has no DefaultValue, so TextWrapping="WrapWholeWords" is written on every TextBlock
        /// unless the property is set to null.
        /// </summary>
        [XmlAttribute("TextWrapping")]
        public string TextWrapping { get; set; } = "WrapWholeWords";


        /// <summary>
        /// Written as a property element holding a RotateTransform with an Angle attribute; null
        /// leaves the rotation out.
        /// </summary>
        [DefaultValue(null)]
        [XmlElement("TextBlock.RenderTransform")]
        public RenderTransform RenderTransform { get; set; }


        [DefaultValue(null)]
        [XmlAttribute]
        public string PointerPressed { get; set; }


        /// <summary>
        /// Registers eight keys with false, including Angle, which SetAttributesForBinding writes
        /// into the nested rotation rather than into an attribute of the element itself.
        /// </summary>
        public TextBlock()
        {
            IsDependecyProperties.Add("Foreground", false);
            IsDependecyProperties.Add("Text", false);
            IsDependecyProperties.Add("FontWeight", false);
            IsDependecyProperties.Add("FontStyle", false);
            IsDependecyProperties.Add("TextDecorations", false);
            IsDependecyProperties.Add("FontSize", false);
            IsDependecyProperties.Add("TextAlignment", false);
            IsDependecyProperties.Add("Angle", false);
        }

        public override string GetUserControlHandlerString()
        {
            return GetHrefRoutedEventHandler("PointerPressed");
        }

        public override void ClearEventForUserControl()
        {
            PointerPressed = null;
        }

        public override string GetUCDependecyProperties(string className)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(GetDProp(className, ChangableProperties));
            return sb.ToString();

        }

        /// <summary>
        /// The name comes from Name plus the event, e.g. Name "title" gives "titlePointerPressed".
        /// </summary>
        public override string GetUCHandlerProperty()
        {
            return Name + "PointerPressed";
        }

        public override string Serialize()
        {
            string xml = "";
            StringBuilder MultipleBindings = new StringBuilder();
            // Example: Text bound to Caption sets Text to "{x:Bind Caption}", which is written as
            // a normal attribute. FontSize bound to Size returns false and adds FontSize="{x:Bind
            // Size}" to MultipleBindings, which lands just after "<TextBlock".
            foreach (UCOverridePropertyData prop in ChangableProperties)
            {
                bool success = SetAttributesForBinding(prop.Name, "{x:Bind " + prop.OverridingPropertyName + "}");
                if (!success)
                {
                    MultipleBindings.Append(" " + prop.Name + "=\"{x:Bind " + prop.OverridingPropertyName + "}\" ");
                }
            }
            using (var sw = new StringWriter())
            {
                var settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.OmitXmlDeclaration = true;
                settings.NewLineOnAttributes = true;
                using (XmlWriter writer = XmlWriter.Create(sw, settings))
                {
                    var serializer = new XmlSerializer(typeof(TextBlock));
                    var XmlNameSpaces = new XmlSerializerNamespaces();
                    XmlNameSpaces.Add("", "");
                    XmlNameSpaces.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
                    serializer.Serialize(writer, this, XmlNameSpaces);
                }
                xml = sw.ToString();
            }
            // Restores the ampersands the XML writer escaped; the next line drops the x namespace
            // declaration that the host page provides.
            xml = xml.Replace("&amp;", "&");
            xml = xml.Replace("xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\"", "");
            // Offset 10 is just past "<TextBlock" in the serialized text.
            xml = xml.Insert(10, MultipleBindings.ToString());
            return xml;
        }





        public override bool SetAttributesForBinding(string Name, string Value)
        {
            switch (Name)
            {
                case "Margin":
                    Margin = Value;
                    return true;

                // Width, Height and ZIndex are integers that cannot hold binding text, so they are
                // reset to -1 and the binding is written as raw text.
                case "Width":
                    Width = -1;
                    return false;

                case "Height":
                    Height = -1;
                    return false;

                case "ZIndex":
                    ZIndex = -1;
                    return false;

                case "Angle":
                    // Throws NullReferenceException if RenderTransform or its RotateTransform is
                    // null.
                    RenderTransform.RotateTransform.Angle = Value;
                    return true;

                case "FontWeight":
                    FontWeight = Value;
                    return true;

                case "Text":
                    Text = Value;
                    return true;

                case "Foreground":
                    Foreground = Value;
                    return true;

                // Alternate margin key that sets Margin the same way as "Margin".
                case "Margin:LP":
                    Margin = Value;
                    return true;

                case "TextDecorations":
                    TextDecorations = Value;
                    return true;

                case "FontStyle":
                    FontStyle = Value;
                    return true;

                case "FontSize":
                    // FontSize is set to 0, its DefaultValue, rather than -1, so the serializer
                    // leaves it out.
                    FontSize = 0;
                    return false;

                // TextAlignment takes the binding expression directly, like the other string
                // properties above.
                case "TextAlignment":
                    TextAlignment = Value;
                    return true;

                // Any other name returns false, so Serialize adds it unchanged as raw attribute
                // text in the opening tag.
                default:
                    return false;
            }
        }
    }
}
