/*
 * Overridden properties in ChangableProperties become x:Bind bindings on the serialized TextBox.
 * SetAttributesForBinding either stores the binding text in a serialized property or resets the
 * property and returns false. In the false case, Serialize builds the attribute text itself and
 * inserts it right after the tag name. An Opacity binding instead replaces a "-1" marker left on
 * the background brush. The result is a XAML fragment string rather than an XmlDocument.
 */
using PrototypeGUIElements;
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Xml;
using System.IO;

namespace PrototypeGUIElements
{
    /// <summary>
    /// Text box element; its overridden properties become x:Bind attributes during serialization.
    /// </summary>
    public class TextBox : PrototypeGUIElement
    {

        /// <summary>
        /// FontWeight has no DefaultValue, so XmlSerializer always writes it, "Normal" included.
        /// </summary>
        [XmlAttribute]
        public string FontWeight { get; set; } = "Normal";

        [XmlAttribute]
        public string FontStyle { get; set; } = "Normal";
        
        /// <summary>
        /// The DefaultValue equals the initializer, so this attribute is omitted until it holds
        /// another colour or a binding.
        /// </summary>
        [XmlAttribute]
        [DefaultValue("#000000")]
        public string BorderBrush { get; set; } = "#000000";

        [XmlAttribute]
        public string BorderThickness { get; set; } = "2,2,2,2";


        /// <summary>
        /// True is the default, so the attribute only appears when IsEnabled is false.
        /// </summary>
        [XmlAttribute]
        [DefaultValue(true)]
        public bool IsEnabled { get; set; } = true;

        /// <summary>
        /// The element name follows XAML property-element syntax, and a null Background is left out
        /// of the output.
        /// </summary>
        [DefaultValue(null)]
        [XmlElement("TextBox.Background")]
        public Background Background { get; set; }

        [XmlAttribute]
        [DefaultValue(null)]
        public string Text { get; set; }

        /// <summary>
        /// Underline is never written by the serializer.
        /// </summary>
        [XmlIgnore]
        public bool Underline { get; set; }

        /// <summary>
        /// A FontSize of 0 is treated as unset and left out of the output.
        /// </summary>
        [DefaultValue(0)]
        [XmlAttribute]
        public int FontSize { get; set; }

        [XmlAttribute]
        [DefaultValue(null)]
        public string TextAlignment { get; set; }


        [XmlAttribute]
        [DefaultValue(null)]
        public string Foreground { get; set; }

        /// <summary>
        /// Scrollbar is not serialized itself; SerializationSetUp turns it into
        /// TextWrapping="Wrap".
        /// </summary>
        [XmlIgnore]
        public bool Scrollbar { get; set; }

        [XmlAttribute]
        [DefaultValue(null)]
        public string TextWrapping { get; set; }

        /// <summary>
        /// Properties a user control may rebind on this text box; each key may be added only once.
        /// </summary>
        public TextBox()
        {
            // "Color" and "Opacity" are not TextBox properties; SetAttributesForBinding applies
            // them to Background.SolidColorBrush.
            IsDependecyProperties.Add("Color", false);
            IsDependecyProperties.Add("Text", false);
            IsDependecyProperties.Add("IsEnabled", false);
            IsDependecyProperties.Add("FontStyle", false);
            IsDependecyProperties.Add("FontWeight", false);
            IsDependecyProperties.Add("FontSize", false);
            IsDependecyProperties.Add("TextAlignment", false);
            IsDependecyProperties.Add("BorderBrush", false);
            IsDependecyProperties.Add("BorderThickness", false);
            IsDependecyProperties.Add("Foreground", false);
            IsDependecyProperties.Add("Opacity", false);

        }

        /// <summary>
        /// An existing TextWrapping value is left as it is when Scrollbar is false.
        /// </summary>
        private void SerializationSetUp()
        {
            if (Scrollbar) TextWrapping = "Wrap";
        }

        public override string Serialize()
        {
            string serialized = "";
            StringBuilder overrides = new StringBuilder();
            StringBuilder opacityNotSerialized = new StringBuilder();

            // Properties stored through SetAttributesForBinding are emitted by the serializer
            // itself; the others are collected as raw attribute text.
            foreach (UCOverridePropertyData prop in ChangableProperties)
            {
                // For an OverridingPropertyName of "MyText" the value passed is "{x:Bind MyText}".
                bool newvalue = SetAttributesForBinding(prop.Name, "{x:Bind " + prop.OverridingPropertyName + "}");
                if (!newvalue)
                {
                    // Opacity lives on the nested brush, so its binding replaces the "-1" marker
                    // there instead of being inserted into the TextBox tag.
                    if (prop.Name != "Opacity")
                    {
                        // Each fragment has a space on both sides, e.g. ' FontSize="{x:Bind Size}"
                        // ', so consecutive inserts stay separate attributes.
                        overrides.Append(" " + prop.Name + "=\"{x:Bind " + prop.OverridingPropertyName + "}\" ");
                    }
                    else
                    {
                        // No padding spaces are added because this text takes the exact place of
                        // an existing attribute.
                        opacityNotSerialized.Append(prop.Name + "=\"{x:Bind " + prop.OverridingPropertyName + "}\"");
                    }
                }

            }

            using (StringWriter stringWriter = new StringWriter())
            {
                XmlWriterSettings settings = new XmlWriterSettings
                {
                    Indent = true,
                    OmitXmlDeclaration = true,
                    NewLineOnAttributes = true
                };

                using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter, settings))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(TextBox));
                    XmlSerializerNamespaces XmlNameSpaces = new XmlSerializerNamespaces();
                    // Empty-prefix mapping keeps the xsi and xsd declarations out of the output.
                    XmlNameSpaces.Add("", "");
                    XmlNameSpaces.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
                    // OmitXmlDeclaration makes the output start directly with "<TextBox", which
                    // the fixed insert offset below depends on.
                    serializer.Serialize(xmlWriter, this, XmlNameSpaces);

                }
                serialized = stringWriter.ToString();

                // Restores the "&" that XmlSerializer escaped in attribute values.
                serialized = serialized.Replace("&amp;", "&");
                // Removes the x prefix declaration that the serializer placed on the root tag.
                serialized = serialized.Replace("xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\"","");
                // Offset 8 is just after "<TextBox" (eight characters).
                serialized = serialized.Insert(8, overrides.ToString());
                // With no Opacity override the builder is empty, and only the brush set to -1 by
                // SetAttributesForBinding carries this marker.
                serialized = serialized.Replace("Opacity=\"-1\"", opacityNotSerialized.ToString());
            }
            
            return serialized;
        }

        /// <summary>
        /// A TextBox exposes no event for user controls, so this method, the empty clear method and
        /// GetUCHandlerProperty produce nothing.
        /// </summary>
        public override string GetUserControlHandlerString(){
            return "";
        }

        public override void ClearEventForUserControl(){

        }

        public override string GetUCHandlerProperty(){
            return "";
        }

         /// <summary>
         /// Only this element's own ChangableProperties feed the dependency property text.
         /// </summary>
         public override string GetUCDependecyProperties(string className){
            StringBuilder builder = new StringBuilder();
            builder.Append(GetDProp(className, ChangableProperties));
            return builder.ToString();
        }

        /// <summary>
        /// True means the binding text now sits in a property the serializer writes. False means
        /// Serialize adds the attribute itself. Names not listed here return false and go through
        /// the override text.
        /// </summary>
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
                    this.ZIndex = -1;
                    return false;
                // FontWeight, FontStyle and BorderThickness are always serialized, so storing the
                // binding in them avoids writing the attribute twice.
                case "FontWeight":
                    FontWeight = Value;
                    return true;
                case "Text":
                    Text = Value;
                    return true;
                case "Foreground":
                    Foreground = Value;
                    return true;
                case "Opacity":
                    // -1 is the marker that Serialize later replaces; this needs Background and
                    // its brush to be non-null.
                    this.Background.SolidColorBrush.Opacity = -1;
                    return false;
                case "BorderBrush":
                    BorderBrush = Value;
                    return true;
                case "FontStyle":
                    FontStyle = Value;
                    return true;
                case "FontSize":
                    // 0 matches DefaultValue(0), so the serializer omits FontSize and the inserted
                    // binding is the only FontSize attribute.
                    FontSize = 0;
                    return false;
                case "TextAlignment":
                    TextAlignment = Value;
                    return true;
                case "IsEnabled":
                    // IsEnabled is reset here, and the binding attribute for it is added by
                    // Serialize.
                    IsEnabled = true;
                    return false;
                case "BorderThickness":
                    BorderThickness = Value;
                    return true;
                case "Color":
                    // Like Opacity, this assumes Background and its SolidColorBrush are set; the
                    // binding becomes the brush's Color attribute.
                    this.Background.SolidColorBrush.Color = Value;
                    return true;
                default:
                    return false;
            }
        }





    }
}
