/*
 * Describes a glyph icon that writes itself as a single FontIcon element of page markup and
 * supplies the names and property code used when it is placed in a reusable control. Serialize
 * first sends each entry of ChangableProperties through SetAttributesForBinding. A property either
 * stores its x:Bind expression on the object, where XmlSerializer writes it as a normal attribute,
 * or is reset and collected as raw attribute text. The serializer output is then patched by string
 * replacement, and the collected text is spliced into the opening tag. Serialize leaves binding
 * expressions behind in properties such as Foreground, Glyph and Margin.
 */
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace PrototypeGUIElements
{
    /// <summary>
    /// Icon element drawn as a font glyph. The default font family has no DefaultValue, so it is
    /// always written.
    /// </summary>
    public class FontIcon : PrototypeGUIElement
    {
        /// <summary>
        /// Label and Border are skipped by XmlSerializer, so they never appear in the markup.
        /// </summary>
        [XmlIgnore]
        public TextBlock Label { get; set; }

        [XmlIgnore]
        public Border Border { get; set; }


        /// <summary>
        /// Written only when it differs from "#000000", so a bound value such as {x:Bind IconColor}
        /// is always written.
        /// </summary>
        [DefaultValue("#000000")]
        [XmlAttribute]
        public string Foreground { get; set; } = "#000000";      

        [XmlAttribute]
        public string FontFamily { get; set; } = "Segoe MDL2 Assets";

        /// <summary>
        /// At -1 the size is left out, which leaves the font size to the control.
        /// </summary>
        [DefaultValue(-1)]
        [XmlAttribute]
        public int FontSize { get; set; } = -1;

        [DefaultValue(null)]
        [XmlAttribute]
        public string Glyph { get; set; }

        /// <summary>
        /// Handler name for the PointerPressed attribute; ClearEventForUserControl sets it back to
        /// null, which leaves the attribute out.
        /// </summary>
        [DefaultValue(null)]
        [XmlAttribute]
        public string PointerPressed { get; set; }

        public FontIcon()
        {
            IsDependecyProperties.Add("FontSize", false);
            IsDependecyProperties.Add("Foreground", false);
            IsDependecyProperties.Add("Glyph", false);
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
        /// The name comes from Name plus the event, e.g. Name "icon" gives "iconPointerPressed".
        /// </summary>
        public override string GetUCHandlerProperty()
        {
            return Name + "PointerPressed";
        }


        public override string Serialize()
        {
            string xml = "";
            StringBuilder MultipleBindings = new StringBuilder();
            // Worked case: Glyph bound to IconGlyph stores "{x:Bind IconGlyph}" in Glyph, and the
            // serializer writes it. FontSize bound to IconSize returns false, so the text
            // FontSize="{x:Bind IconSize}" is added to MultipleBindings instead.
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
                // Indent and NewLineOnAttributes put each attribute on its own line, and
                // OmitXmlDeclaration keeps the fragment free of an XML prolog so it can be placed
                // inside a page.
                settings.NewLineOnAttributes = true;
                using (XmlWriter writer = XmlWriter.Create(sw, settings))
                {
                    var serializer = new XmlSerializer(typeof(FontIcon));
                    var XmlNameSpaces = new XmlSerializerNamespaces();
                    XmlNameSpaces.Add("", "");
                    XmlNameSpaces.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
                    serializer.Serialize(writer, this, XmlNameSpaces);
                }
                xml = sw.ToString();
            }
            // Undoes the XML writer's escaping of ampersands in attribute values; the next line
            // removes the x namespace declaration, so the fragment relies on the host page
            // declaring it.
            xml = xml.Replace("&amp;", "&");
            xml = xml.Replace("xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\"", "");
            // Offset 9 is just past "<FontIcon" in the serialized text.
            xml = xml.Insert(9, MultipleBindings.ToString());
            return xml;
        }

        public override bool SetAttributesForBinding(string Name, string Value)
        {
            switch (Name)
            {
                case "Margin":
                    Margin = Value;
                    return true;

                case "Width":
                    Width = -1;
                    return false;

                case "Height":
                    Height = -1;
                    return false;

                case "ZIndex":
                    ZIndex = -1;
                    return false;

                case "Foreground":
                    Foreground = Value;
                    return true;

                case "FontSize":
                    // Resetting to -1 drops FontSize from the markup so the binding added as text
                    // is not duplicated.
                    FontSize = -1;
                    return false;

                case "Glyph":
                    Glyph = Value;
                    return true;


                default:
                    return false;
            }
        }
    }
}
