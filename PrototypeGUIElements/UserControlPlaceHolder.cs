/*
 * Stands for one user control instance on a page and emits it as a Custom-prefixed XAML tag. For
 * the code-behind it also supplies navigation handlers and combo box item sources. Serialize must
 * run first: it records overridden ItemsSource properties and fills the parallel Hrefs and Ids
 * lists that the code-generating methods read later. The matching control definition is looked up
 * by name in Symbols. Handler names follow the pattern Handler, element Id, Instance, placeholder
 * Id, on both the XAML and the C# side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace PrototypeGUIElements
{
    public class UserControlPlaceHolder : PrototypeGUIElement
    {
        /// <summary>
        /// Hrefs and Ids are parallel: entry i of Ids is the element whose navigation target is
        /// entry i of Hrefs.
        /// </summary>
        public List<String> Hrefs { get; set; } = new List<String>();
        public List<int> Ids { get; set; } = new List<int>();

        [XmlIgnore]
        public int ItemCounter { get; set; } = 0;
        public int ItemIncCount {get;set;} = 0;

        /// <summary>
        /// Maps an element Id inside the control to a navigation target that replaces that
        /// element's own Href for this instance.
        /// </summary>
        [XmlIgnore]
        public Dictionary<int, string> OverridenHrefs {get;set;}

        [XmlIgnore]
        public List<UserControl> Symbols {get;set;} = new List<UserControl>();

        private List<UCOverridePropertyData> OverridenComboBoxes = new List<UCOverridePropertyData>();

       public UserControlPlaceHolder()
        {
            OverridenHrefs = new Dictionary<int, string>();
        }

        public string GetComboSourceList()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine();
            foreach (UCOverridePropertyData prop in OverridenComboBoxes)
            {
                // Each combo takes the next index from GetItemIncCount, 0, 1, 2 and so on in list
                // order; the reset below lets GetComboItemInicializerHeader hand out the same
                // indexes.
                stringBuilder.Append((prop.element as ComboBox).GetSourceList(prop.NewComboItems, false, GetItemIncCount(), Name + Id));
                 stringBuilder.AppendLine();
            }
            ItemIncCount = 0;
            stringBuilder.AppendLine();
            return stringBuilder.ToString();

        }

        public string GetComboItemInicializerHeader()
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (UCOverridePropertyData prop in OverridenComboBoxes)
            {
                stringBuilder.AppendLine((prop.element as ComboBox).GetItemInicializerHeader(true, GetItemIncCount(), Name + Id));
            }
            ItemIncCount = 0;
            return stringBuilder.ToString();

        }

        public int GetItemCount()
        {
            int value = ItemCounter;
            ItemCounter += 1;
            return value;
        }

        /// <summary>
        /// Returns the current value and then increments it, so the first call after a reset yields
        /// 0.
        /// </summary>
        public int GetItemIncCount()
        {
            int value = ItemIncCount;
            ItemIncCount += 1;
            return value;
        }

        public override string GetHandlerString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine();
            int count = 0;
            foreach (String href in Hrefs)
            {
                stringBuilder.Append(GetSingleHandler(href, Ids[count]));
                stringBuilder.AppendLine();
                count++;
            }
            // A Href of "active" only marks that handlers exist; it has no navigation target and
            // so gets no handler of its own.
            if (Href != null && Href != "active")
            {
                stringBuilder.Append(GetSingleHandler(Href, Id));
                stringBuilder.AppendLine();
            }
            return stringBuilder.ToString();
        }
        

        public override string GetUserControlHandlerString(){
            return "";
        }
 
        private string GetSingleHandler(string href, int id)
        {
            StringBuilder stringBuilder = new StringBuilder();
            // Example: element 5 in placeholder 2 yields a method Handler5Instance2 that navigates
            // the frame to the given page type.
            stringBuilder.Append("private void Handler" + id + "Instance" + Id + "(object sender, RoutedEventArgs e){");
            stringBuilder.AppendLine();
            stringBuilder.Append("this.Frame.Navigate(typeof(" + href + "));");
            stringBuilder.AppendLine();
            stringBuilder.Append("}");
            return stringBuilder.ToString();
        }

         public override string GetUCHandlerProperty(){
            return "";
        }

        public override string GetUCDependecyProperties(string className){
            return "";
        }

        public override bool SetAttributesForBinding(string Name, string Value){
            return false;
        }

        public override string Serialize()
        {
            StringBuilder builder = new StringBuilder();
            // Width and Height are always written as 100 here, whatever the element's own size.
            builder.Append("<Custom:"+Name + " Margin=\"" + Margin + "\" "  + "Width=\"100\" Height=\"100\" ");
            UserControl sym = null;
        
            foreach (UCOverridePropertyData prop in ChangableProperties)
            {
                if(prop.Name == "ItemsSource") OverridenComboBoxes.Add(prop);
  
                // ItemIncCount is reset right after, so the counter part of the third argument is
                // 0 for every property.
                builder.Append(prop.OverridingPropertyName + "=\"" +  Utils.PrepareAttributeForUserControlXMLSerialization(prop.Name, prop.NewValue, prop.OldValue + GetItemIncCount() + Name + Id)  + "\" ");
                ItemIncCount = 0;
            }

            foreach (UserControl sy in Symbols)
            {
                if (Name.Equals(sy.Name))
                {
                    sym = sy;
                    break;
                }
            }

            if (sym != null)
            {
                if (sym.Href != null)
                {
                    Href = sym.Href;
                    // GetHandlerString writes the handler for Href as "Handler{Id}Instance{Id}".
                    builder.Append("PointerPressed=\"Handler" + Id + "Instance" + Id + "\" ");
                }
                foreach (PrototypeGUIElement element in sym.Canvas.Elements)
                {
                    // An element whose target is overridden for this instance takes the override,
                    // converted by Utils, as its navigation target.
                    if(element.IsHrefDepProp && OverridenHrefs.ContainsKey(element.Id)){
                        if(Href == null) Href = "active";
                        Hrefs.Add(Utils.PrepareAttributeForCSSerialization("Href", OverridenHrefs[element.Id]));
                        Ids.Add(element.Id);
                        builder.Append(element.GetUCHandlerProperty() + "=\"Handler" + element.Id + "Instance" + Id + "\" ");
                    }

                    // Otherwise an active element keeps its own Href unless that is "Placeholder";
                    // the override check keeps an element from being wired twice.
                    if (element.IsActive() && !OverridenHrefs.ContainsKey(element.Id) && element.Href != "Placeholder")
                    {
                        if (Href == null) Href = "active";
                        Hrefs.Add(element.Href);
                        Ids.Add(element.Id);
                        builder.Append(element.GetUCHandlerProperty() + "=\"Handler" + element.Id + "Instance" + Id + "\" ");
                    }
                }
            }


            builder.Append("/>");
            return builder.ToString();

        }

        public override void ClearEventForUserControl(){

        }




    }
}
