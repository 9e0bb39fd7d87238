/*
 * Base for prototype GUI elements that serialize to XAML through XmlSerializer and generate C#
 * text for user controls. Id and Name map to x:Uid and x:Name in the XAML namespace, and
 * properties marked XmlIgnore stay out of the markup. ChangableProperties lists the properties
 * exposed on a user control. Subclasses use it in Serialize, via SetAttributesForBinding, and in
 * GetUCDependecyProperties, where GetDProp supplies the shared dependency property text. Href
 * drives navigation through GetHandlerString and IsActive.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace PrototypeGUIElements
{
    public abstract class PrototypeGUIElement
    {
        #region XML
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int BalsamiqId { get; set; }
        
        /// <summary>
        /// A value of -1 equals DefaultValue, so no x:Uid is written until an id is assigned.
        /// </summary>
        [DefaultValue(-1)]
        [XmlAttribute("Uid", Namespace = "http://schemas.microsoft.com/winfx/2006/xaml")]
        public int Id { get; set; } = -1;

        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int GroupId { get; set; } = -1;

        [DefaultValue(null)]
        [XmlAttribute("Name", Namespace = "http://schemas.microsoft.com/winfx/2006/xaml")]
        public string Name { get; set; }

        [DefaultValue(null)]
        [XmlAttribute("Margin")]
        public string Margin { get; set; }

        [DefaultValue(-1)]
        [XmlAttribute("Height")]
        public int Height { get; set; } = -1;

        [DefaultValue(-1)]
        [XmlAttribute("Width")]
        public int Width { get; set; } = -1;

        /// <summary>
        /// Written as a Canvas.ZIndex child element rather than an attribute, and left out only
        /// when it is -1.
        /// </summary>
        [DefaultValue(-1)]
        [XmlElement("Canvas.ZIndex")]
        public int ZIndex { get; set; }
        #endregion XML

        #region UserControlLogic
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasUCChangableProperites { get; set; }

        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<string> UCChangableProperitesTypes { get; set; } = new List<string>(); 

        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<UCOverridePropertyData> ChangableProperties { get; set; } = new List<UCOverridePropertyData>();
        

        /// <summary>
        /// Keys are property names. The base constructor adds five and subclasses add their own, so
        /// each name may be added only once.
        /// </summary>
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Dictionary<string, bool> IsDependecyProperties { get; set; }
        #endregion UserControlLogic

        #region Navigation
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string NewPage { get; set; }

        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Href { get; set; }

        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsHrefDepProp { get; set; } = false;
        #endregion Navigation




        public PrototypeGUIElement()
        {
            // Created here, before any subclass constructor body runs, so subclass constructors
            // can add their keys to it.
            IsDependecyProperties = new Dictionary<string, bool>();

            IsDependecyProperties.Add("Margin", false);
            IsDependecyProperties.Add("ZIndex", false);
            IsDependecyProperties.Add("Height", false);
            IsDependecyProperties.Add("Width", false);
            IsDependecyProperties.Add("Href", false);
        }

        /// <summary>
        /// Emits a C# event that forwards add and remove to the named control's event of the same
        /// name. For Name btn and EventType Click it writes public event RoutedEventHandler
        /// btnClick{ add { btn.Click += value; } remove { btn.Click -= value; } }. Only
        /// PointerPressed uses PointerEventHandler.
        /// </summary>
        public string GetHrefRoutedEventHandler(string EventType)
        {
            StringBuilder sb = new StringBuilder();
            if (EventType == "PointerPressed")
            {
                sb.Append("public event PointerEventHandler " + Name + EventType + "{");
            }
            else
            {
                sb.Append("public event RoutedEventHandler " + Name + EventType + "{");
            }
            sb.AppendLine();
            sb.Append("add { " + Name + "." + EventType + " += value; }");
            sb.AppendLine();
            sb.Append("remove { " + Name + "." + EventType + " -= value; }");
            sb.AppendLine();
            sb.Append("}");
            sb.AppendLine();
            return sb.ToString();
        }

        /// <summary>
        /// Emits a handler named after Id that navigates the page's Frame to the type named by
        /// Href. For example, Id 5 and Href Page2 give Handler5 calling
        /// this.Frame.Navigate(typeof(Page2)).
        /// </summary>
        public virtual string GetHandlerString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("private void Handler" + Id + "(object sender, RoutedEventArgs e){");
            sb.AppendLine();
            sb.Append("this.Frame.Navigate(typeof(" + Href + "));");
            sb.AppendLine();
            sb.Append("}");
            return sb.ToString();
        }

        /// <summary>
        /// An element counts as active once a navigation target is set.
        /// </summary>
        public bool IsActive()
        {
            return Href != null;
        }


        /// <summary>
        /// For each entry, writes a property whose getter and setter go through GetValue and
        /// SetValue on a static DependencyProperty named after the property plus Property. An empty
        /// value from Utils.PrepareAttributeForCSSerialization registers with null metadata;
        /// otherwise PropertyMetadata wraps that text as the default.
        /// </summary>
        protected string GetDProp(string className, List<UCOverridePropertyData> propData)
        {
            StringBuilder sb = new StringBuilder();
            foreach (UCOverridePropertyData prop in propData)
            {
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
        /// Returns the element's XAML markup.
        /// </summary>
        public abstract string Serialize();

        public abstract string GetUCHandlerProperty();

        /// <summary>
        /// Returns the C# dependency property text for the user control class named by className.
        /// </summary>
        public abstract string GetUCDependecyProperties(string className);

        // Set attributes from ChangableProperties to be bindable
        // Returns true if the directive is in XML, otherwise inits the property to default values.
        // In other words, sets the class property for serialization and returns a boolean value
        // whether the property needs to be in the class serialization or can be omited.
        public abstract bool SetAttributesForBinding(string Name, string Value);

        public abstract string GetUserControlHandlerString();

        public abstract void ClearEventForUserControl();
    }
}
