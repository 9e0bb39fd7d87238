/*
 * Produces the XAML for a mockup button and the code-behind pieces a generated user control needs
 * for it. Serialize routes each overridable property two ways: string-typed properties receive the
 * x:Bind markup directly and are written by XmlSerializer, while the rest are collected as
 * attribute text and spliced into the output afterwards. Serialize also overwrites properties on
 * the button and on its nested TextBlock and FontIcon, so the object keeps the binding values
 * after the call. GetUCDependecyProperties, GetUserControlHandlerString and GetUCHandlerProperty
 * supply the matching declarations for the code-behind.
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
    /// <summary>
    /// Button in a mockup. Bindable properties are emitted through the same placeholder scheme that
    /// CheckBox uses.
    /// </summary>
    public class Button : PrototypeGUIElement
    {
        #region Attributes

        /// <summary>
        /// A null Click is omitted from the output because of DefaultValue(null).
        /// </summary>
        [DefaultValue(null), XmlAttribute]
        public string Click { get; set; }
        /// <summary>
        /// Written as the property element Button.Content, so the nested StackPanel appears as
        /// child XML.
        /// </summary>
        [XmlElement("Button.Content")]
        public Content Content { get; set; }
        /// <summary>
        /// Kept out of the XAML output entirely.
        /// </summary>
        [XmlIgnore]
        public bool MenuIcon { get; set; }
        /// <summary>
        /// The DefaultValue matches the initializer, so an untouched background is left out, but an
        /// x:Bind string stored here by SetAttributesForBinding is written.
        /// </summary>
        [DefaultValue("#33000000"), XmlAttribute]
        public string Background { get; set; } = "#33000000";
        [DefaultValue(null), XmlAttribute]
        public string HorizontalContentAlignment { get; set; }
        [DefaultValue(true), XmlAttribute]
        public bool IsEnabled { get; set; } = true;
        /// <summary>
        /// -1 serves as the unset value, so a TabIndex left at -1 is not written.
        /// </summary>
        [DefaultValue(-1), XmlAttribute]
        public int TabIndex { get; set; } = -1;


        #endregion

        #region Overrides

        /// <summary>
        /// Registers the four button-specific names in IsDependecyProperties, each mapped to false.
        /// </summary>
        public Button()
        {
            IsDependecyProperties.Add("IsEnabled", false);
            IsDependecyProperties.Add("TabIndex", false);
            IsDependecyProperties.Add("Background", false);
            IsDependecyProperties.Add("HorizontalContentAlignment", false);
            
        }

        /// <summary>
        /// The event name "Click" is passed to GetHrefRoutedEventHandler, which builds the handler
        /// text placed in the code-behind.
        /// </summary>
        public override string GetUserControlHandlerString()
        {
            return GetHrefRoutedEventHandler("Click");
        }

        /// <summary>
        /// className is passed unchanged to every GetDProp call, so the button's own declarations
        /// and those of its nested TextBlock and FontIcon share one class.
        /// </summary>
        public override string GetUCDependecyProperties(string className)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(GetDProp(className, ChangableProperties));
            // Both the Content wrapper and its panel may be null, so both are checked before
            // nested bindable properties are gathered.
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

        /// <summary>
        /// For example, a button named Save yields SaveClick.
        /// </summary>
        public override string GetUCHandlerProperty()
        {
            return Name + "Click";
        }

        /// <summary>
        /// Serializes the button to XAML. FontSize -1 and -2 act as markers that are later replaced
        /// with the collected TextBlock and FontIcon binding attributes.
        /// </summary>
        public override string Serialize()
        {
            string serializedString = "";

            // Holds attributes for the Button tag itself, inserted after the element name once
            // serialization is done.
            StringBuilder ChangableProps = new StringBuilder();
            StringBuilder FontIconProp = new StringBuilder();
            StringBuilder TextBlockProp = new StringBuilder();

            bool Overriden;
            foreach (UCOverridePropertyData data in ChangableProperties)
            {
                // A false result means the value could not be stored as a string, so the x:Bind
                // attribute is collected for later insertion.
                Overriden = SetAttributesForBinding(data.Name, "{x:Bind " + data.OverridingPropertyName +"}");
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
                            // Setting the marker on each failing property is harmless, because the
                            // FontSize="-1" attribute is replaced by the whole TextBlockProp text
                            // in one step.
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
                            // The FontIcon uses a different marker so that its attributes replace
                            // only its own FontSize attribute.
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
                    // The serializer is built for Button only, so only this element and its
                    // children are written, not the surrounding page.
                    XmlSerializer serializer = new XmlSerializer(typeof(Button));
                    XmlSerializerNamespaces XmlNameSpaces = new XmlSerializerNamespaces();

                    // The empty prefix mapping stops XmlSerializer from adding xsi and xsd
                    // namespace declarations.
                    XmlNameSpaces.Add("", "");
                    XmlNameSpaces.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
                    serializer.Serialize(xmlWriter, this, XmlNameSpaces);
                }
                serializedString = writer.ToString();
            }
                
            // Undoes XmlSerializer's escaping of '&'.
            serializedString = serializedString.Replace("&amp;", "&");
            // The x prefix is declared on the UserControl root that UserControl.Serialize writes,
            // so the declaration is removed from this fragment.
            serializedString = serializedString.Replace("xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\"", "");
            // Offset 7 is the length of "<Button", so the attributes follow the element name.
            serializedString = serializedString.Insert(7, ChangableProps.ToString());
            // Replace acts on every occurrence, and an empty TextBlockProp removes the marker
            // attribute instead of leaving a -1 size.
            serializedString = serializedString.Replace("FontSize=\"-1\"", TextBlockProp.ToString());
            serializedString = serializedString.Replace("FontSize=\"-2\"", FontIconProp.ToString());
            return serializedString;
        }

        /// <summary>
        /// Same contract as CheckBox.SetAttributesForBinding.
        /// </summary>
        public override bool SetAttributesForBinding(string Name, string Value)
        {
            // Cases returning true store Value in a string property. Cases returning false reset
            // the property instead, and Serialize then writes the attribute text itself.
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
                case "Background":
                    Background = Value;
                    return true;
                case "HorizontalContentAlignment":
                    HorizontalContentAlignment = Value;
                    return true;
                case "IsEnabled":
                    // Resetting to true matches DefaultValue(true), so XmlSerializer omits the
                    // literal and only the spliced x:Bind attribute remains.
                    IsEnabled = true;
                    return false;
                case "TabIndex":
                    TabIndex = -1;
                    return false;
                // Unknown names fall through to false, so Serialize adds the attribute by hand.
                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// UserControl.Serialize calls this for active elements, so the Click attribute is dropped
        /// from the XAML and the handler comes only from the code-behind.
        /// </summary>
        public override void ClearEventForUserControl()
        {
            Click = null;
        }

        #endregion
    }
}
