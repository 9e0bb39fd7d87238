/*
 * Models a border element of the prototype and turns it into a XAML fragment with XmlSerializer.
 * Serialize asks SetAttributesForBinding whether an x:Bind expression can be stored straight in
 * each property listed in ChangableProperties. Where it cannot, the property gets a placeholder
 * value and the binding text is spliced into the output afterwards. GetUCHandlerProperty and
 * ClearEventForUserControl shape how the border appears when it sits inside a user control that a
 * placeholder instance wires up.
 */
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
    public class Border : PrototypeGUIElement
    {

        [XmlAttribute]
        [DefaultValue("#0")]
        public string BorderBrush { get; set; } = "#000000";

        [XmlAttribute]
        [DefaultValue("-1")]
        public string BorderThickness { get; set; } = "2,2,2,2";

        [DefaultValue(null)]
        [XmlElement("Border.Background")]
        public Background Background { get; set; }

        [XmlAttribute]
        [DefaultValue(0)]
        public int CornerRadius { get; set; }

        [XmlIgnore]
        public bool VerticalScrollbar {get;set;}

        [XmlAttribute]
        [DefaultValue(null)]
        public string PointerPressed {get;set;}

        public Border()
        {
            // Registers these property names in IsDependecyProperties, each with the value false.
            IsDependecyProperties.Add("BorderBrush", false);
            IsDependecyProperties.Add("CornerRadius", false);
            IsDependecyProperties.Add("BorderThickness", false);
            IsDependecyProperties.Add("Opacity", false);
            IsDependecyProperties.Add("Color", false);
            
        }

        public override string GetUserControlHandlerString(){
            return GetHrefRoutedEventHandler("PointerPressed");
        }

         /// <summary>
         /// With PointerPressed null the attribute is left out of the XML, since its DefaultValue
         /// is null.
         /// </summary>
         public override void ClearEventForUserControl(){
             PointerPressed = null;
         }

         public override string GetUCDependecyProperties(string className){
            StringBuilder builder = new StringBuilder();
            builder.Append(GetDProp(className, ChangableProperties));
            return builder.ToString();
        }

         /// <summary>
         /// Names the property a user control exposes for this border's pointer handler, e.g. Name
         /// "Frame1" gives "Frame1PointerPressed"; UserControlPlaceHolder.Serialize writes it as an
         /// attribute name.
         /// </summary>
         public override string GetUCHandlerProperty(){
            return Name + "PointerPressed";
        }



        public override string Serialize()
        {
            string serialized = "";
            StringBuilder overrides = new StringBuilder();
            StringBuilder opacityNotSerialized = new StringBuilder();
            foreach (UCOverridePropertyData prop in ChangableProperties)
            {
                // True means the binding now sits in the property itself and the serializer will
                // write it; false means the property was reset and the binding must be added as
                // raw text.
                bool newvalue = SetAttributesForBinding(prop.Name, "{x:Bind " + prop.OverridingPropertyName + "}");
                if (!newvalue)
                {
                    // Opacity belongs to the nested SolidColorBrush, so its binding is kept apart
                    // and later put where the placeholder Opacity="-1" appears rather than on the
                    // Border tag.
                    if (prop.Name != "Opacity")
                    {
                        overrides.Append(" " + prop.Name + "=\"{x:Bind " + prop.OverridingPropertyName + "}\" ");
                    }
                    else
                    {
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
                        XmlSerializer serializer = new XmlSerializer(typeof(Border));
                        XmlSerializerNamespaces XmlNameSpaces = new XmlSerializerNamespaces();
                        XmlNameSpaces.Add("", "");
                        XmlNameSpaces.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
                        serializer.Serialize(xmlWriter, this, XmlNameSpaces);
                    
                }
                serialized = stringWriter.ToString();
                // Undoes the serializer's escaping of ampersands, so any & in attribute values
                // comes out as written.
                serialized = serialized.Replace("&amp;", "&");
                // The x prefix is declared once on the page root by Page.Serialize, so each
                // fragment drops its own declaration.
                serialized = serialized.Replace("xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\"", "");
                // Index 7 is just past "<Border", so the collected bindings become attributes of
                // the Border tag; this assumes the output begins with that element name.
                serialized = serialized.Insert(7, overrides.ToString());
                serialized = serialized.Replace("Opacity=\"-1\"", opacityNotSerialized.ToString());
            }
            
            return serialized;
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
                    this.ZIndex = -1;
                    return false;
                case "Color":
                    // Color is bound on the nested brush, so Background and its SolidColorBrush
                    // must be set before this runs.
                    this.Background.SolidColorBrush.Color = Value;
                    return true;
                case "Opacity":
                    this.Background.SolidColorBrush.Opacity = -1;
                    return false;
                case "BorderBrush":
                    BorderBrush = Value;
                    return true;
                case "BorderThickness":
                    BorderThickness = Value;
                    return true;
                case "CornerRadius":
                    // 0 equals the DefaultValue, so the serializer omits CornerRadius and the
                    // binding supplied through the overrides takes its place.
                    CornerRadius = 0;
                    return false;
                default:
                    return false;
            }
        }







    }
}
