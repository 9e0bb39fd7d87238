/*
 * Models a check box that writes itself as XAML markup and supplies code-behind fragments for a
 * generated user control. Serialize first turns each entry in ChangableProperties, and each entry
 * of the nested TextBlock and FontIcon, into an {x:Bind} binding. Properties that can hold the
 * binding string take it directly through SetAttributesForBinding. The others are gathered as
 * attribute text and spliced into the XmlSerializer output afterwards. Serialize changes the
 * object's own properties to do this, including FontSize sentinel values on the nested elements,
 * while GetUCDependecyProperties builds code-behind from the same ChangableProperties lists.
 */
using System;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.IO;
using System.Windows.Markup;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace PrototypeGUIElements
{
    public class CheckBox : PrototypeGUIElement
    {
        #region Attributes

        /// <summary>
        /// The "CheckBox.Content" name makes the content a XAML property element.
        /// </summary>
        [DefaultValue(null), XmlElement("CheckBox.Content")]
        public Content Content{ get; set; }
        /// <summary>
        /// With DefaultValue(null), a null value leaves the attribute out of the XML.
        /// ClearEventForUserControl relies on this.
        /// </summary>
        [DefaultValue(null), XmlAttribute]
        public string Checked { get; set; }
        /// <summary>
        /// XmlIgnore keeps the group link out of the serialized markup.
        /// </summary>
        [XmlIgnore]
        public CheckBoxGroup Group { get; set; }
        /// <summary>
        /// Without a DefaultValue, this attribute is written on every serialization, even when it
        /// is "false".
        /// </summary>
        [XmlAttribute]
        public string IsChecked { get; set; } = "false";
        /// <summary>
        /// Because the default is true, the attribute only appears when the value is false.
        /// </summary>
        [DefaultValue(true), XmlAttribute]
        public bool IsEnabled { get; set; } = true;
        /// <summary>
        /// The attribute is written only when the value differs from "Visible".
        /// </summary>
        [DefaultValue("Visible"), XmlAttribute]
        public string Visibility { get; set; } = "Visible";


        #endregion

        #region Overrides

        public CheckBox()
        {
            // Adds both names, each with the value false, to the inherited IsDependecyProperties
            // collection when the object is constructed.
            IsDependecyProperties.Add("IsChecked", false);
            IsDependecyProperties.Add("IsEnabled", false);
        }

        public override string GetUserControlHandlerString()
        {
            return GetHrefRoutedEventHandler("Checked");
        }

        public override void ClearEventForUserControl()
        {
            Checked = null;
        }

        /// <summary>
        /// Concatenates the GetDProp output for the check box's own properties, then for the nested
        /// TextBlock, then for the FontIcon. Missing parts are skipped, and className is passed
        /// through unchanged.
        /// </summary>
        public override string GetUCDependecyProperties(string className)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(GetDProp(className, ChangableProperties));
            // Nested properties are only looked for under Content.StackPanel. Without Content or a
            // panel, only the check box's own part is returned.
            if(Content != null && Content.StackPanel != null)
            {
                if (Content.StackPanel.TextBlock != null)
                {
                    sb.Append(GetDProp(className, Content.StackPanel.TextBlock.ChangableProperties));
                }
                if (Content.StackPanel.FontIcon != null)
                {
                    sb.Append(GetDProp(className, Content.StackPanel.FontIcon.ChangableProperties));
                }
            }

            return sb.ToString();
        }

        public override string GetUCHandlerProperty()
        {
            // For example, a Name of "cb1" gives "cb1Checked".
            return Name + "Checked";
        }

        public override string Serialize()
        {
            string serializedString = "";

            StringBuilder ChangableProps = new StringBuilder();
            StringBuilder TextBlockProp = new StringBuilder();
            StringBuilder FontIconProp = new StringBuilder();

            bool Overriden;
            // Example: for Margin bound to M, Margin becomes "{x:Bind M}" and the serializer
            // writes it. For Width bound to W, Width is set to -1 and the text Width="{x:Bind W}"
            // is collected for later insertion.
            foreach (UCOverridePropertyData data in ChangableProperties)
            {
                Overriden = SetAttributesForBinding(data.Name, "{x:Bind " + data.OverridingPropertyName + "}");
                if (!Overriden)
                {
                    ChangableProps.Append(" " + data.Name + "=\"{x:Bind " + data.OverridingPropertyName + "}\" ");
                }
            }

            if (Content != null && Content.StackPanel != null)
            {
                if (Content.StackPanel.TextBlock != null)
                {
                    foreach (UCOverridePropertyData data in Content.StackPanel.TextBlock.ChangableProperties)
                    {
                        Overriden = Content.StackPanel.TextBlock.SetAttributesForBinding(data.Name, "{x:Bind " + data.OverridingPropertyName + "}");
                        if (!Overriden)
                        {
                            TextBlockProp.Append(" " + data.Name + "=\"{x:Bind " + data.OverridingPropertyName + "}\" ");
                            // A FontSize of -1 marks where the TextBlock's binding attributes go.
                            // After serialization that attribute is swapped for the collected text.
                            Content.StackPanel.TextBlock.FontSize = -1;
                        }
                    }
                }

                if (Content.StackPanel.FontIcon != null)
                {
                    foreach (UCOverridePropertyData data in Content.StackPanel.FontIcon.ChangableProperties)
                    {
                        Overriden = Content.StackPanel.FontIcon.SetAttributesForBinding(data.Name, "{x:Bind " + data.OverridingPropertyName + "}");
                        if (!Overriden)
                        {
                            FontIconProp.Append(" " + data.Name + "=\"{x:Bind " + data.OverridingPropertyName + "}\" ");
                            // -2 marks the FontIcon's place, the same way -1 marks the
                            // TextBlock's.
                            Content.StackPanel.FontIcon.FontSize = -2;
                        }
                    }
                }
            }
            using (StringWriter writer = new StringWriter())
            {
                XmlWriterSettings ws = new XmlWriterSettings();
                ws.Indent = true;
                ws.OmitXmlDeclaration = true;
                ws.NewLineOnAttributes = true;
                using (XmlWriter xmlWriter = XmlWriter.Create(writer, ws))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(CheckBox));
                    XmlSerializerNamespaces XmlNameSpaces = new XmlSerializerNamespaces();

                    // Mapping the empty prefix to the empty namespace stops XmlSerializer from
                    // adding its default xsi and xsd declarations.
                    XmlNameSpaces.Add("", "");
                    // The x prefix declaration is removed from the text again after serialization.
                    XmlNameSpaces.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
                    serializer.Serialize(xmlWriter, this, XmlNameSpaces);
                }
                serializedString = writer.ToString();
            }

            // Turns escaped ampersands in the output back into plain "&".
            serializedString = serializedString.Replace("&amp;", "&");
            serializedString = serializedString.Replace("xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\"", "");
            // "<CheckBox" is 9 characters long, so the collected attributes land right after the
            // element name.
            serializedString = serializedString.Insert(9, ChangableProps.ToString());
            // Replaces each sentinel attribute with the collected binding text. If no sentinel was
            // set, nothing changes.
            serializedString = serializedString.Replace("FontSize=\"-1\"", TextBlockProp.ToString());
            serializedString = serializedString.Replace("FontSize=\"-2\"", FontIconProp.ToString());
            return serializedString;
        }

        /// <summary>
        /// Returns true when the binding string was stored in a property that the serializer writes
        /// itself. For Width, Height and ZIndex it sets -1 and returns false, so the caller
        /// collects the attribute text instead.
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
                    ZIndex = -1;
                    return false;
                case "IsEnabled":
                    // Resetting to the default true leaves the IsEnabled attribute out of the XML,
                    // so the collected binding text is the only IsEnabled.
                    IsEnabled = true;
                    return false;
                case "IsChecked":
                    IsChecked = Value;
                    return true;
                case "Visibility":
                    Visibility = Value;
                    return true;
                default:
                    break;
            }
            return false;
        }

        #endregion
    }
}
