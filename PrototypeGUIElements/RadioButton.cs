/*
 * Models a radio button of the prototype and serializes it to a XAML fragment. It handles x:Bind
 * bindings on the button itself and on the TextBlock and FontIcon of its content's StackPanel.
 * Bindings that cannot be stored in a property are collected as text, and their properties get
 * placeholder values. After XmlSerializer runs, the text is spliced into the output by string
 * insertion and replacement. GetUCDependecyProperties covers the same three property sets, so a
 * user control built from this button exposes its nested properties too.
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
    public class RadioButton : PrototypeGUIElement
    {

        [XmlAttribute]
        [DefaultValue(true)]
        public bool IsEnabled { get; set; } = true;

        [XmlAttribute]
        [DefaultValue(false)]
        public bool IsChecked { get; set; } = false;

        [DefaultValue(null)]
        [XmlElement("RadioButton.Content")]
        public Content Content { get; set; }

        [XmlAttribute]
        [DefaultValue(null)]
        public string GroupName {get;set;}

        [XmlAttribute]
        [DefaultValue(null)]
        public string Checked {get;set;}

        [XmlIgnore]
        public int LineNumber {get;set;}

        [XmlIgnore]
        public RadioButtonGroup Group { get; set; }

        [XmlAttribute]
        [DefaultValue("Visible")]
        public string Visibility { get; set; } = "Visible";

        public RadioButton(){
            IsDependecyProperties.Add("IsChecked", false);
            IsDependecyProperties.Add("IsEnabled", false);
        }

        /// <summary>
        /// Checked is the event forwarded when the button sits inside a user control;
        /// GetUCHandlerProperty names it Name plus "Checked".
        /// </summary>
        public override string GetUserControlHandlerString(){
            return GetHrefRoutedEventHandler("Checked");
        }

        public override void ClearEventForUserControl(){
            Checked = null;
        }

        /// <summary>
        /// Concatenates the dependency property code for the button's own properties and, where
        /// present, for those of the nested TextBlock and FontIcon, all under className.
        /// </summary>
        public override string GetUCDependecyProperties(string className){
            StringBuilder builder = new StringBuilder();
            builder.Append(GetDProp(className, ChangableProperties));
            // Content and StackPanel are optional; with either missing only the button's own
            // properties are emitted.
            if(Content != null && Content.StackPanel != null){
                if(Content.StackPanel.TextBlock != null){
                    builder.Append(GetDProp(className, Content.StackPanel.TextBlock.ChangableProperties));
                }
                if(Content.StackPanel.FontIcon != null){
                    builder.Append(GetDProp(className, Content.StackPanel.FontIcon.ChangableProperties));
                }
            }
          
            return builder.ToString();
        }

        public override string GetUCHandlerProperty(){
            return Name + "Checked";
        }

        public override string Serialize()
        {
            
            string serialized = "";
           
            StringBuilder overrides = new StringBuilder();
            StringBuilder textblockAttributes = new StringBuilder();
            StringBuilder fonticonAttributes = new StringBuilder();
         

            foreach (UCOverridePropertyData prop in ChangableProperties)
            {
                // A false result means the property was reset to a value the serializer leaves
                // out, so the binding goes to overrides for insertion on the RadioButton tag.
                bool newvalue = SetAttributesForBinding(prop.Name, "{x:Bind " + prop.OverridingPropertyName + "}");
                if (!newvalue)
                {
                    overrides.Append(" " + prop.Name + "=\"{x:Bind " + prop.OverridingPropertyName + "}\" ");
                }

            }
            if(Content != null && Content.StackPanel != null){
                if(Content.StackPanel.TextBlock != null){
                    foreach( UCOverridePropertyData prop in Content.StackPanel.TextBlock.ChangableProperties)
                    {
                        bool newvalue = Content.StackPanel.TextBlock.SetAttributesForBinding(prop.Name, "{x:Bind " + prop.OverridingPropertyName + "}");
                        if (!newvalue)
                        {
                            textblockAttributes.Append(" " + prop.Name + "=\"{x:Bind " + prop.OverridingPropertyName + "}\" ");
                            // -1 marks the spot for the TextBlock's collected bindings; after
                            // serialization the FontSize attribute carrying it is replaced by
                            // them.
                            Content.StackPanel.TextBlock.FontSize = -1;
                        }
                    }
                }
                if(Content.StackPanel.FontIcon != null){
                    foreach( UCOverridePropertyData prop in Content.StackPanel.FontIcon.ChangableProperties)
                    {
                        bool newvalue = Content.StackPanel.FontIcon.SetAttributesForBinding(prop.Name, "{x:Bind " + prop.OverridingPropertyName + "}");
                        if (!newvalue)
                        {
                            fonticonAttributes.Append(" " + prop.Name + "=\"{x:Bind " + prop.OverridingPropertyName + "}\" ");
                            // -2 differs from the TextBlock marker, so each nested element's
                            // bindings are put back into its own tag and never into the other's.
                            Content.StackPanel.FontIcon.FontSize = -2;
                        }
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
                        XmlSerializer serializer = new XmlSerializer(typeof(RadioButton));
                        XmlSerializerNamespaces XmlNameSpaces = new XmlSerializerNamespaces();
                        XmlNameSpaces.Add("", "");
                        XmlNameSpaces.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
                        serializer.Serialize(xmlWriter, this, XmlNameSpaces);
                    
                }
                serialized = stringWriter.ToString();
                serialized = serialized.Replace("&amp;", "&");
                serialized = serialized.Replace("xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\"", "");
                // Index 12 is just past "<RadioButton", the length of the tag name, so the
                // overrides become attributes of the button tag.
                serialized = serialized.Insert(12, overrides.ToString());
                // Each marker attribute is swapped for the bindings gathered for that nested
                // element; if none were gathered the marker was never set and nothing is replaced.
                serialized = serialized.Replace("FontSize=\"-1\"", textblockAttributes.ToString());
                serialized = serialized.Replace("FontSize=\"-2\"", fonticonAttributes.ToString());
            }
            return serialized;
        }

        public override bool SetAttributesForBinding (string Name, string Value)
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
                case "IsEnabled":
                    // true and false equal the DefaultValues of IsEnabled and IsChecked, so the
                    // serializer omits them and the x:Bind text from overrides stands alone on the
                    // tag.
                    IsEnabled = true;
                    return false;
                case "IsChecked":
                    IsChecked = false;
                    return false;
                case "Visibility":
                    // Visibility is a string, so the binding text itself can be stored and
                    // serialized as the attribute value.
                    Visibility = Value;
                    return true;
                default:
                    return false;
            }
        }




    }
}
