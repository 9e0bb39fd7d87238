/*
 * Produces the XAML markup and the C# code-behind for one prototype page. Serialize writes the
 * page element with XamlWriter, adds the class and namespace declarations, and nests each canvas
 * element's own Serialize output inside a Canvas tag. SerializeCode builds the matching partial
 * class. It reads state that placeholders gather while serializing, so Serialize is to be called
 * first. Name is read as a file path and supplies both the namespace and the class name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Windows;
using System.IO;
using System.Xml;

namespace PrototypeGUIElements
{
    public class Page
    {
        [XmlAttribute]
        [DefaultValue(768)]
        public int Width { get; set; } = 768;

        [XmlAttribute]
        [DefaultValue(432)]
        public int Height { get; set; } = 432;

        /// <summary>
        /// Hidden keeps XamlWriter from writing the canvas; its elements are serialized separately
        /// and wrapped in a hand-written Canvas tag.
        /// </summary>
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Canvas Canvas { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        public string Skin { get; set; }

        [XmlAttribute]
        [DefaultValue(null)]
        public string FontFamily { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        public string Name { get; set; }


        [XmlIgnore]
        private readonly string Imports = "using Windows.UI.Xaml; \r\n using Windows.UI.Xaml.Controls; \r\n using System.Collections.Generic; \r\n " +
            " using Windows.UI.Xaml.Media; \r\n using Windows.UI;";
        public Page()
        {
            Canvas = new Canvas();
        }

        public string Serialize()
        {
            StringBuilder builder = new StringBuilder();
            foreach (PrototypeGUIElement o in Canvas.Elements)
            {
                builder.Append(o.Serialize());
                builder.AppendLine();
            }

            StringBuilder stringBuilder = new StringBuilder();
            string xamlstring = "";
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
                    // Canvas, Skin and Name are hidden from XamlWriter, so this writes the Page
                    // element itself, expected to come out empty and end in "/>".
                    System.Windows.Markup.XamlWriter.Save(this, xmlWriter);
                }
            
                xamlstring = stringWriter.ToString();
            }
            xamlstring = xamlstring.Replace("xmlns=\"clr-namespace:PrototypeGUIElements;assembly=PrototypeGUIElements\"", string.Empty);
            // Example: Name "C:\Proj\Shop\Cart.xaml" gives x:Class="Shop.Cart" and
            // xmlns:Custom="using:Shop", the prefix UserControlPlaceHolder uses for its tags.
            string x_Class = "x:Class=\"" + Path.GetFileNameWithoutExtension(Path.GetDirectoryName(Name)) + "." + Path.GetFileNameWithoutExtension(Name) + "\" \r\n " +
                "xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" \r\n xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" \r\n " +
                "xmlns:d=\"http://schemas.microsoft.com/expression/blend/2008\" \r\n xmlns:mc=\"http://schemas.openxmlformats.org/markup-compatibility/2006\" \r\n" +
                " mc:Ignorable=\"d\" \r\n Background=\"{ ThemeResource ApplicationPageBackgroundThemeBrush}\" \r\n xmlns:Custom=\"using:" + Path.GetFileNameWithoutExtension(Path.GetDirectoryName(Name)) + "\" ";
            // Index 6 is right after "<Page ", so the declarations land before the attributes
            // XamlWriter wrote.
            xamlstring = xamlstring.Insert(6, x_Class);
            // Removes the slash of the closing "/>", so the Page tag stays open for the Canvas and
            // the "</Page>" appended below.
            xamlstring = xamlstring.Remove(xamlstring.Length - 2, 1);
            stringBuilder.Append(xamlstring);
            stringBuilder.AppendLine();
            stringBuilder.Append("<Canvas>");
            stringBuilder.AppendLine();
            stringBuilder.Append(builder.ToString());
            stringBuilder.AppendLine();
            stringBuilder.Append("</Canvas>");
            stringBuilder.AppendLine();
            stringBuilder.Append("</Page>");

            return stringBuilder.ToString();
        }

        public string SerializeCode()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(Imports);
            stringBuilder.AppendLine();
            // Namespace and class names come from Name exactly as in the x:Class attribute of
            // Serialize, so the two partial class halves match.
            stringBuilder.Append("namespace " + Path.GetFileNameWithoutExtension(Path.GetDirectoryName(Name)) + "{");
            stringBuilder.AppendLine();
            stringBuilder.Append("public sealed partial class " + Path.GetFileNameWithoutExtension(Name) + " : Page{");
            stringBuilder.AppendLine();
            stringBuilder.Append("public " + Path.GetFileNameWithoutExtension(Name) + "(){");
            stringBuilder.AppendLine();
            foreach (PrototypeGUIElement element in Canvas.Elements)
            {
                // Combo initializers go before InitializeComponent; each placeholder restarts its
                // item index at 0, so the header and the source list written later use matching
                // indexes.
                if (element is UserControlPlaceHolder)
                {
                    stringBuilder.AppendLine((element as UserControlPlaceHolder).GetComboItemInicializerHeader());
                }
            }
            stringBuilder.AppendLine("this.InitializeComponent();}");
            foreach (PrototypeGUIElement element in Canvas.Elements)
            {
                if (element is UserControlPlaceHolder)
                {
                    stringBuilder.Append((element as UserControlPlaceHolder).GetComboSourceList());
                    stringBuilder.AppendLine();
                }
                // Each active element adds its event handler methods after the constructor; for a
                // placeholder these are the navigation handlers collected in its Serialize.
                if (element.IsActive())
                {
                    stringBuilder.Append(element.GetHandlerString());
                    stringBuilder.AppendLine();
                }
            }
         
            stringBuilder.AppendLine();
            // Closes the class and the namespace opened above.
            stringBuilder.Append("}}");
            return stringBuilder.ToString();
        }
    }
}
