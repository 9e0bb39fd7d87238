/*
 * Describes a picture element that writes itself as an Image element of page markup, with an
 * optional rotation written as a nested Image.RenderTransform element that holds a
 * RotateTransform. Serialize sends each entry of ChangableProperties through
 * SetAttributesForBinding. That method either stores an x:Bind expression on the object, so
 * XmlSerializer writes it, or resets the property so the caller adds the binding as raw attribute
 * text. The XML is then patched by string replacement before it is returned. RenderTransform and
 * RotateTransform are plain holders, and their shape decides the nested elements the serializer
 * produces.
 */
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace PrototypeGUIElements
{
    /// <summary>
    /// Image element; Filter, Label and Border are never written to the markup.
    /// </summary>
    public class Image : PrototypeGUIElement
    {
        [XmlIgnore]
        public string Filter { get; set; }

        [XmlIgnore]
        public TextBlock Label { get; set; }

        [XmlIgnore]
        public Border Border { get; set; }

        /// <summary>
        /// Written as a property element, e.g. &lt;Image.RenderTransform&gt;&lt;RotateTransform
        /// Angle="45" /&gt;&lt;/Image.RenderTransform&gt;; null leaves it out.
        /// </summary>
        [DefaultValue(null)]
        [XmlElement("Image.RenderTransform")]
        public RenderTransform RenderTransform { get; set; }


        /// <summary>
        /// Stretch has no DefaultValue, so "fill" is written on every Image unless the property is
        /// changed.
        /// </summary>
        [XmlAttribute]
        public string Stretch { get; set; } = "fill";
        [XmlAttribute]
        public string Source { get; set; }
        /// <summary>
        /// Handler name for PointerPressed; ClearEventForUserControl sets it to null so the
        /// attribute is left out.
        /// </summary>
        [DefaultValue(null)]
        [XmlAttribute]
        public string PointerPressed { get; set; }

        public Image()
        {
            // The Angle binding writes into RenderTransform.RotateTransform, so both must exist
            // before Serialize runs with an Angle property.
            IsDependecyProperties.Add("Angle", false);
            IsDependecyProperties.Add("Source", false);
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
        /// The name comes from Name plus the event, e.g. Name "photo" gives "photoPointerPressed".
        /// </summary>
        public override string GetUCHandlerProperty()
        {
            return Name + "PointerPressed";
        }


        /// <summary>
        /// Offset 6 is just past "&lt;Image", where the extra binding attributes are inserted.
        /// </summary>
        public override string Serialize()
        {
            string xml = "";
            StringBuilder MultipleBindings = new StringBuilder();
            StringBuilder fixBorder = new StringBuilder();
            // Example: Source bound to ImgSource sets Source to "{x:Bind ImgSource}". Width bound
            // to ImgWidth resets Width to -1, and the text Width="{x:Bind ImgWidth}" is collected
            // instead.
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
                    var serializer = new XmlSerializer(typeof(Image));
                    var XmlNameSpaces = new XmlSerializerNamespaces();
                    XmlNameSpaces.Add("", "");
                    XmlNameSpaces.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
                    serializer.Serialize(writer, this, XmlNameSpaces);
                }
                xml = sw.ToString();
            }
            // Restores ampersands escaped by the XML writer; the next line drops the x namespace
            // declaration, which the host page supplies.
            xml = xml.Replace("&amp;", "&");
            xml = xml.Replace("xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\"", "");
            xml = xml.Insert(6, MultipleBindings.ToString());
            // fixBorder is never filled, so this removes any BorderThickness="-2" text.
            xml = xml.Replace("BorderThickness=\"-2\"", fixBorder.ToString());

            return xml;
        }

        public override bool SetAttributesForBinding(string Name, string Value)
        {
            switch (Name)
            {
                case "Margin":
                    Margin = Value;
                    return true;

                // Width, Height and ZIndex are integers that cannot hold binding text, so they go
                // back to -1 and return false, and the binding is written as raw text.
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

                case "Source":
                    Source = Value;
                    return true;

                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// Holder written inside the element's RenderTransform property element; its RotateTransform
    /// becomes a child element.
    /// </summary>
    public class RenderTransform
    {
        [XmlElement("RotateTransform")]
        public RotateTransform RotateTransform { get; set; }
    }

    /// <summary>
    /// Angle is a string, so it can hold either a number or an x:Bind expression.
    /// </summary>
    public class RotateTransform
    {
        [XmlAttribute]
        public string Angle { get; set; }
    }
}
