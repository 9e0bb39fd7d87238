/*
 * Models a combo box element that serializes to a XAML ComboBox element through XmlSerializer and
 * also writes C# source text for a user control built around it. Serialize first calls
 * SetAttributesForBinding for each entry in ChangableProperties, then serializes the object and
 * patches the resulting string. GetUCDependecyProperties and GetSourceList emit the matching C#
 * side: dependency properties, and a list field with an initializer method for the items.
 * GetItemInicializerHeader produces the call to that method. Item ids come from ItemCounter, which
 * is shared by every GetSourceList call on the same instance.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace PrototypeGUIElements
{
    public class ComboBox : PrototypeGUIElement
    {

        /// <summary>
        /// XmlSerializer leaves out a property whose value equals its DefaultValue, so an enabled
        /// box, TabIndex -1 and the default border brush add no attributes.
        /// </summary>
        [DefaultValue(true)]
        [XmlAttribute]
        public bool IsEnabled { get; set; } = true;

        [DefaultValue(-1)]
        [XmlAttribute("TabIndex")]
        public int TabIndex { get; set; } = -1;

        [DefaultValue("#33000000")]
        [XmlAttribute("BorderBrush")]
        public string BorderBrush { get; set; } = "#33000000";

        /// <summary>
        /// Written as an Items wrapper element holding ComboBoxItem children. Serialize strips the
        /// wrapper tags, and a null list writes nothing.
        /// </summary>
        [DefaultValue(null)]
        [XmlArray]
        public List<ComboBoxItem> Items { get; set; }

        /// <summary>
        /// Next id handed out by GetItemCount. Ids keep rising across GetSourceList calls unless
        /// the caller resets this value.
        /// </summary>
        [XmlIgnore]
        public int ItemCounter { get; set; } = 0;

        [XmlIgnore]
        public int Value { get; set; }

        [XmlIgnore]
        public bool VerticalScrollbar { get; set; }

        /// <summary>
        /// GetItemInicializerHeader returns a call to the generated initializer only when this is
        /// true.
        /// </summary>
        [XmlIgnore]
        public bool HasOverridenItems { get; set; } = false;

        [DefaultValue(null)]
        [XmlAttribute]
        public string SelectionChanged { get; set; }

        [DefaultValue(null)]
        [XmlAttribute]
        public string ItemsSource{ get; set; }


        /// <summary>
        /// The base constructor has already created IsDependecyProperties with its own keys.
        /// Dictionary.Add throws on a duplicate, so these four names must not repeat those.
        /// </summary>
        public ComboBox()
        {
            IsDependecyProperties.Add("IsEnabled", false);
            IsDependecyProperties.Add("TabIndex", false);
            IsDependecyProperties.Add("BorderBrush", false);
            IsDependecyProperties.Add("ItemsSource", false);
        }
        /// <summary>
        /// Builds C# text for a list field and an initializer method that fills it from comboItems.
        /// In static mode both names come from Name alone and the list is cleared first; otherwise
        /// MethodNum and UCPName are appended. For Name cb, MethodNum 2 and UCPName P, the instance
        /// form declares cbItems2P and the method InicbItems2P().
        /// </summary>
        public string GetSourceList(List<ComboBoxItem> comboItems, bool isStatic, int MethodNum, string UCPName)
        {
            StringBuilder sb = new StringBuilder();
            if (isStatic)
            {
                sb.Append("public static List<ComboBoxItem> " + Name + "Items = new List<ComboBoxItem>();");
            }
            else
            {
                sb.Append("public List<ComboBoxItem> " + Name + "Items" + MethodNum + UCPName + " = new List<ComboBoxItem>();");
            }
            sb.AppendLine();
            if (isStatic)
            {
                sb.AppendLine("private static void Ini" + Name + "Items(){");
                sb.AppendLine(Name + "Items.Clear();");
            }
            else
            {
                sb.AppendLine("private void Ini" + Name + "Items" + MethodNum + UCPName + "(){");
            }
            // Each item receives the next id from GetItemCount and the name of the list it should
            // add itself to.
            foreach(ComboBoxItem item in comboItems)
            {
                if (isStatic)
                {
                    sb.Append(item.GetCSRepresentation(GetItemCount() , Name + "Items"));
                }
                else
                {
                    sb.Append(item.GetCSRepresentation(GetItemCount(), Name + "Items" + MethodNum + UCPName));
                }
                sb.AppendLine();
            }
            sb.AppendLine("}");
            sb.AppendLine();
            return sb.ToString();
        }

        /// <summary>
        /// Returns the call statement for the method that GetSourceList generated. newItems picks
        /// the instance name with MethodNum and UCPName; otherwise the static name is used. Without
        /// overridden items, nothing is called.
        /// </summary>
        public string GetItemInicializerHeader(bool newItems, int MethodNum, string UCPName)
        {
            if (HasOverridenItems)
            {
                if (newItems)
                {
                    return "Ini" + Name + "Items" + MethodNum + UCPName +"();";
                } else
                {
                    return "Ini" + Name + "Items();";
                }
            }

            return "";
        }

        public int GetItemCount()
        {
            int id = ItemCounter;
            ItemCounter++;
            return id;
        }

        /// <summary>
        /// SelectionChanged is not PointerPressed, so the forwarded event is typed
        /// RoutedEventHandler.
        /// </summary>
        public override string GetUserControlHandlerString()
        {
            return GetHrefRoutedEventHandler("SelectionChanged");
        }

        /// <summary>
        /// A null value equals the DefaultValue, so the SelectionChanged attribute is dropped from
        /// the markup.
        /// </summary>
        public override void ClearEventForUserControl()
        {
            SelectionChanged = null;
        }

        /// <summary>
        /// Emits a CLR wrapper and a DependencyProperty registration for each overridable property.
        /// For ItemsSource, the static list and initializer built from the old items are written
        /// first. The default metadata comes from Utils.PrepareAttributeForCSSerialization, and an
        /// empty result registers with null metadata.
        /// </summary>
        public override string GetUCDependecyProperties(string className)
        {
            StringBuilder sb = new StringBuilder();
            foreach (UCOverridePropertyData prop in ChangableProperties)
            {
                if (prop.Name == "ItemsSource")
                {
                    sb.Append(GetSourceList(prop.OldComboItems, true, 0, ""));
                }
                sb.Append("public " + prop.DataType + " " + prop.OverridingPropertyName + "{");
                sb.AppendLine();
                sb.Append("get { return (" + prop.DataType + ")GetValue(" + prop.OverridingPropertyName + "Property); }");
                sb.AppendLine();
                sb.Append("set { SetValue(" + prop.OverridingPropertyName + "Property, value); }");
                sb.AppendLine();
                sb.Append("}");
                sb.AppendLine();
                sb.Append("public static readonly DependencyProperty " + prop.OverridingPropertyName + "Property =");
                string propValue = Utils.PrepareAttributeForCSSerialization(prop.Name, prop.OldValue);
                if (propValue == "")
                {
                    sb.Append(" DependencyProperty.Register(\"" + prop.OverridingPropertyName + "\", typeof(" + prop.DataType + "), typeof(" + className + "), null);");
                }
                else
                {
                    sb.Append(" DependencyProperty.Register(\"" + prop.OverridingPropertyName + "\", typeof(" + prop.DataType + "), typeof(" + className + "), new PropertyMetadata(" + propValue + "));");
                }
                sb.AppendLine();
            }
            return sb.ToString();
        }

        /// <summary>
        /// Matches the event name that GetUserControlHandlerString declares: Name followed by
        /// SelectionChanged.
        /// </summary>
        public override string GetUCHandlerProperty()
        {
            return Name + "SelectionChanged";
        }


        /// <summary>
        /// Returns the ComboBox element as an XAML fragment with x:Bind bindings for every
        /// overridden property.
        /// </summary>
        public override string Serialize()
        {
            string xml = "";
            StringBuilder MultipleBindings = new StringBuilder();
            // Each property that SetAttributesForBinding cannot store gets a raw attribute, such
            // as Width="{x:Bind W}", collected in MultipleBindings.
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
                    var serializer = new XmlSerializer(typeof(ComboBox));
                    var XmlNameSpaces = new XmlSerializerNamespaces();
                    // An empty prefix and namespace suppress the xsi and xsd declarations that
                    // XmlSerializer adds by default. The x prefix lets x:Uid and x:Name be written
                    // with that prefix.
                    XmlNameSpaces.Add("", "");
                    XmlNameSpaces.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
                    serializer.Serialize(writer, this, XmlNameSpaces);
                }
                xml = sw.ToString();
            }
            // Undoes the serializer's escaping of ampersands and removes the x namespace
            // declaration, so the fragment carries none. It also removes the Items wrapper, so
            // ComboBoxItem elements sit directly inside ComboBox.
            xml = xml.Replace("&amp;", "&");
            xml = xml.Replace("xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\"", "");
            xml = xml.Replace("</Items>", "");
            xml = xml.Replace("<Items>", "");
            // With the declaration omitted, the text starts with <ComboBox, which is nine
            // characters long, so the collected bindings land right after the element name.
            xml = xml.Insert(9, MultipleBindings.ToString());
            return xml;
        }

        /// <summary>
        /// Width, Height, ZIndex, IsEnabled and TabIndex are reset to their defaults so the serializer
        /// leaves them out, and false is returned so the caller writes the binding text itself.
        /// </summary>
        public override bool SetAttributesForBinding(string Name, string Value)
        {
            switch (Name)
            {
                // Margin and BorderBrush take the binding text as their value, so it serializes as
                // an ordinary attribute and true is returned.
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

                case "BorderBrush":
                    BorderBrush = Value;
                    return true;

                case "IsEnabled":
                    IsEnabled = true;
                    return false;

                case "TabIndex":
                    TabIndex = -1;
                    return false;

                // Nulling Items keeps item children out of the markup, leaving only the
                // ItemsSource binding.
                case "ItemsSource":
                    Items = null;
                    ItemsSource = Value;
                    return true;



                default:
                    return false;
            }
        }
    }
}
