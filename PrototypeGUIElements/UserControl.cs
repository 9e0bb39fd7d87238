/*
 * Turns a user control and the elements on its Canvas into two texts: XAML markup from Serialize
 * and C# code-behind from SerializeCode. Serialize gets the root element from XamlWriter, which
 * skips properties marked Hidden, then strips the CLR namespace and inserts the x:Class and XAML
 * namespace header. It then places each element's own serialized markup inside a Canvas element.
 * SerializeCode writes the using lines, a namespace taken from FilePath's file name, and a partial
 * class named Name whose constructor fills combo box items before InitializeComponent, followed by
 * handler and dependency-property code. Both walk Canvas.Elements, and Serialize changes active
 * elements by clearing their events.
 */
using System;
using System.Collections.Generic;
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
    public class UserControl
    {
        #region Attributes

        /// <summary>
        /// Ensures Canvas is never null here, though its Elements list is not created.
        /// </summary>
        public UserControl()
        {
            Canvas = new Canvas();
        }

        #region UCAttributes

        /// <summary>
        /// Hidden from XamlWriter, this value is written by hand as d:DesignWidth in the class
        /// header; the same goes for DesignHeight.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int DesignWidth { get; set; } = 768;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int DesignHeight { get; set; } = 432;
        [XmlIgnore,DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Href { get; set; } = null;
        /// <summary>
        /// Hidden from XamlWriter, so the canvas and its elements are written by hand in Serialize.
        /// </summary>
        [DefaultValue(null), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Canvas Canvas { get; set; }
        [DefaultValue(null), XmlAttribute]
        public string FontFamily { get; set; }

        #endregion

        #region PrototypeAttributes

        /// <summary>
        /// These properties are excluded from both the XML and the XAML output.
        /// </summary>
        [XmlIgnore,DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int BalsamiqID { get; set; }

        [XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Skin { get; set; }

        [XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Name { get; set; }

        [XmlIgnore,DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FilePath { get; set; }



        #endregion
        /// <summary>
        /// The using directives placed at the top of the generated code-behind, separated by CRLF.
        /// </summary>
        [XmlIgnore]
        private readonly String Imports = "using Windows.UI.Xaml; \r\n using Windows.UI.Xaml.Controls; \r\n using Windows.UI.Xaml.Media; \r\n using System; \r\n using Windows.UI; \r\n using Windows.UI.Text; \r\n using System.Collections.Generic; \r\n using Windows.UI.Xaml.Media.Imaging; \r\n using Windows.UI.Xaml.Media.Imaging; \r\n using Windows.UI.Xaml.Input;";

        #endregion

        #region Methods
        public String Serialize()
        {
            StringBuilder BalsamiqElements = new StringBuilder();

            #region ElementSerialization 
            // Events of active elements are cleared before they are serialized. Each element's
            // markup ends with a line break.
            foreach (PrototypeGUIElement element in Canvas.Elements)
            {
                if (element.IsActive())
                {
                    element.ClearEventForUserControl();
                }
                BalsamiqElements.Append(element.Serialize());

                BalsamiqElements.AppendLine();
            }

            #endregion

            StringBuilder UserControlPage = new StringBuilder();
            string serializedString = "";
            using (StringWriter writer = new StringWriter())
            {
                XmlWriterSettings ws = new XmlWriterSettings();
                ws.Indent = true;
                ws.OmitXmlDeclaration = true;
                ws.NewLineOnAttributes = true;
                using (XmlWriter xmlWriter = XmlWriter.Create(writer, ws))
                {
                    // Writes only the root element. Canvas and the design sizes are skipped
                    // because they are marked Hidden.
                    XamlWriter.Save(this, xmlWriter);
                }
                serializedString = writer.ToString();
            }

            // Drops the CLR namespace that XamlWriter adds, so that the XAML namespaces in the
            // header apply instead.
            serializedString = serializedString.Replace("xmlns=\"clr-namespace:PrototypeGUIElements;assembly=PrototypeGUIElements\"", string.Empty);

            // Example: FilePath "src/MyApp.csproj" with Name "Page1" gives x:Class="MyApp.Page1".
            // This matches the namespace and class name that SerializeCode writes.
            var classHeader = "\r\n x:Class=\"" + Path.GetFileNameWithoutExtension(FilePath) + "." 
                + Path.GetFileNameWithoutExtension(Name) + 
                "\" \r\n xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" \r\n xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" \r\n xmlns:d=\"http://schemas.microsoft.com/expression/blend/2008\" \r\n xmlns:mc=\"http://schemas.openxmlformats.org/markup-compatibility/2006\" \r\n mc:Ignorable=\"d\" \r\n Background=\"{ ThemeResource ApplicationPageBackgroundThemeBrush}\" \r\n d:DesignHeight=\"" 
                + DesignHeight + "\" \r\n d:DesignWidth=\"" + DesignWidth + "\" ";

            // "<UserControl" is 12 characters, so index 13 places the header one character past
            // the tag name.
            serializedString = serializedString.Insert(13, classHeader);
            // The empty root ends in "/>", so removing the "/" leaves the element open for the
            // Canvas content and the closing tag appended below.
            serializedString = serializedString.Remove(serializedString.Length - 2, 1);

            UserControlPage.Append(serializedString);

            UserControlPage.AppendLine();

            // The element markup is wrapped in a Canvas, and the UserControl element opened above
            // is closed.
            UserControlPage.Append("<Canvas>");

            UserControlPage.AppendLine();

            UserControlPage.Append(BalsamiqElements.ToString());

            UserControlPage.AppendLine();

            UserControlPage.Append("</Canvas>");

            UserControlPage.AppendLine();

            UserControlPage.Append("</UserControl>");

            return UserControlPage.ToString();

        }

        /// <summary>
        /// Generates the code-behind as text. The namespace is FilePath's folder name, as in the
        /// x:Class that Serialize writes, and the class is Name.
        /// </summary>
        public String SerializeCode()
        {
            System.Text.StringBuilder CodeFile = new System.Text.StringBuilder();

            CodeFile.Append(Imports);
            CodeFile.AppendLine();
            // Uses the same FilePath-derived name as the x:Class prefix in Serialize.
            CodeFile.Append("namespace " + System.IO.Path.GetFileNameWithoutExtension(FilePath) + "{");
            CodeFile.AppendLine();
            CodeFile.Append("public sealed partial class " + Name + " : UserControl{");
            CodeFile.AppendLine();
            CodeFile.Append("public " + Name + "(){");

            CodeFile.AppendLine();

            #region ComboBoxItemInitialization
            // Combo box item setup is written into the constructor before InitializeComponent is
            // called.
            foreach (PrototypeGUIElement element in Canvas.Elements)
            {
                if (element is ComboBox)
                {
                    CodeFile.AppendLine(((ComboBox)element).GetItemInicializerHeader(false, 0,""));
                }
            }
            #endregion

            // Closes the constructor opened above.
            CodeFile.AppendLine("this.InitializeComponent();}");

            CodeFile.AppendLine();

            // Handler code is written only for active elements. Dependency-property code is
            // written for every element, with Name passed as the owning class.
            foreach (PrototypeGUIElement element in Canvas.Elements)
            {
                if (element.IsActive())
                {
                    CodeFile.Append(element.GetUserControlHandlerString());
                    CodeFile.AppendLine();
                }
                CodeFile.Append(element.GetUCDependecyProperties(Name));
                CodeFile.AppendLine();
            }

            CodeFile.AppendLine();
            // Closes the class and then the namespace.
            CodeFile.Append("}}");

            return CodeFile.ToString();
        }
        #endregion
    }
}
