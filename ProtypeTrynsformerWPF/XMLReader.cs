/*
 * Turns mockup XML files into PrototypeGUIElements objects. ReadPrototype is the entry point. It
 * creates the id counter and CC, optionally reads a symbols file into UserControls, and then turns
 * each mockup file into a Page through ReadMockup. Both paths go through ReadControls, which
 * dispatches on each control's controlTypeID to one Read* method. Each Read* method starts with
 * ReadBasicElement for id, size, margin, z-order and href, then maps its own properties. Some
 * readers also push extra elements, such as labels, borders or group members, straight into the
 * list being built. Symbols are read before mockups so that component placeholders can refer to
 * them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using PrototypeGUIElements;
using System.Text.RegularExpressions;
using Button = PrototypeGUIElements.Button;
using StackPanel = PrototypeGUIElements.StackPanel;
using TextBox = PrototypeGUIElements.TextBox;
using Image = PrototypeGUIElements.Image;
using ComboBox = PrototypeGUIElements.ComboBox;
using ComboBoxItem = PrototypeGUIElements.ComboBoxItem;
using RadioButton = PrototypeGUIElements.RadioButton;
using RadioButtonGroup = PrototypeGUIElements.RadioButtonGroup;
using CheckBox = PrototypeGUIElements.CheckBox;

namespace ProtypeTrynsformerWPF
{
    /// <summary>
    /// Holds per-run state: one XmlDocument reused for every file load, the id counter, CC and the
    /// UserInterface result. The counter and CC are created only in ReadPrototype. Calling
    /// ReadSymbols, ReadMockup or a Read* method on a fresh instance without it first fails as soon
    /// as ReadBasicElement asks the null counter for an id.
    /// </summary>
    internal class XMLReader
    {
        /// <summary>
        /// One logger shared by all instances, named after the declaring type that reflection finds
        /// when the static field is initialized.
        /// </summary>
        static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// A single document is reused by ReadSymbols and ReadMockup, and each Load replaces its
        /// previous content. Nodes taken from one file must be fully read before the next file is
        /// loaded.
        /// </summary>
        XmlDocument data = new System.Xml.XmlDocument();

        /// <summary>
        /// ReadPrototype replaces this list with its argument and reads the files in this order, so
        /// the order of the pages follows it.
        /// </summary>
        public List<string> Mockups { get; set; } = new List<string>();
        public List<Page> Pages { get; set; } = new List<Page>();
        /// <summary>
        /// ReadSymbols appends its symbols here. The same list object is handed to UI and to every
        /// placeholder made by ReadComponent, so later additions show through all of them. Reading
        /// a symbols file twice appends its symbols twice.
        /// </summary>
        public List<UserControl> UserControls { get; set; } = new List<UserControl>();
        public List<string> Images { get; set; } = new List<string>();

        /// <summary>
        /// Source of element ids, created anew in each ReadPrototype call and reset after each
        /// mockup. Element names such as Button3 and handler names such as Handler3 are built from
        /// the ids it hands out.
        /// </summary>
        private ProtypeTrynsformerWPF.Support.Counter counter;
        private ProtypeTrynsformerWPF.Support.UIComponentComparator CC;
        /// <summary>
        /// The result object is created once per reader. ReadPrototype gives it a new Pages list on
        /// every call but keeps it pointing at the same UserControls list.
        /// </summary>
        private Support.UserInterface UI = new Support.UserInterface();
        /// <summary>
        /// ReadSymbols copies this property, not ReadPrototype's Dir parameter, into each symbol's
        /// FilePath. It must be set on the instance for symbols to carry a path.
        /// </summary>
        public string Dir { get; set; }

        #region Manage Input

        //read data from MUI file
        public Support.UserInterface ReadPrototype(List<string> mockups, List<string> images, string Symbols, string Dir)
        {
            log.Info("Start of prototype transformation");
            // counter and CC are created before anything is read, because ReadBasicElement uses
            // counter and ReadComponent uses CC. Each call gets a new counter object.
            counter = new Support.Counter();
            CC = new Support.UIComponentComparator();
            this.Mockups = mockups;

            // Symbols are read before any mockup so ReadComponent can look them up when a page
            // uses a component. With a null path no symbols file is loaded, and UserControls keeps
            // whatever it already held.
            if (Symbols != null)
            {
                ReadSymbols(Symbols);
            }
            // UI.Pages is replaced on every call, so pages from an earlier call are dropped.
            // UserControls keeps everything that earlier calls appended.
            UI.UserControls = UserControls;
            UI.Pages = new List<Page>();
            // Each mockup path is loaded into the shared XmlDocument in turn, and the pages are
            // added in list order. No exception is caught here, so a failure in one file ends the
            // whole call.
            foreach (string Mockup in this.Mockups)
            {
                UI.Pages.Add(ReadMockup(Mockup));
                // The reset runs after ReadMockup returns, so every element of a page has its id
                // before the counter is reset for the next mockup.
                counter.ResetCounter();
            }
            return (UI);
        }

        /// <summary>
        /// Reads a symbols file in which each top-level control is one symbol whose parts sit under
        /// groupChildrenDescriptors. Each symbol becomes a UserControl with its design size from
        /// the w and h attributes and its name from controlProperties/controlName. A symbol lacking
        /// either node raises a NullReferenceException.
        /// </summary>
        public void ReadSymbols(string filePath)
        {
            log.Info("Loading Symbols");
            data.Load(filePath);
            UserControl userControl;
            // The path is absolute from the document root, so the file's root element must be
            // mockup. Otherwise controls is null and the next line throws.
            XmlNode controls = data.SelectSingleNode("/mockup/controls");
            XmlNodeList Controls = controls.SelectNodes("control");

            foreach (XmlNode control in Controls)
            {
                XmlNode child = control.SelectSingleNode("groupChildrenDescriptors");
                XmlNodeList children = child.SelectNodes("control");
                XmlNode properties = control.SelectSingleNode("controlProperties");
                XmlNode name = properties.SelectSingleNode("controlName");
                userControl = new UserControl()
                {
                    Canvas = new Canvas() { Elements = new List<PrototypeGUIElement>() }
                };
                // The design size is read before the children because ReadControls measures each
                // child's right and bottom margins against a page of this size. For example, a
                // symbol 300 wide with a child at x 40 gives that child a right margin of 300 - 40
                // = 260.
                userControl.DesignWidth = Convert.ToInt32(control.Attributes.GetNamedItem("w").InnerText);
                userControl.DesignHeight = Convert.ToInt32(control.Attributes.GetNamedItem("h").InnerText);
                userControl.Canvas.Elements = ReadControls(children, new Page() { Height = userControl.DesignHeight, Width = userControl.DesignWidth }, true);
                userControl.Name = name.InnerText;
                userControl.FilePath = Dir;

                // Symbols are appended in file order, and nothing here prevents two symbols with
                // the same name.
                UserControls.Add(userControl);
            }
        }

        //read mockup from mockup file path
        public Page ReadMockup(string filePath)
        {
            log.Info("Loading new Mockup");
            Page page = new Page();
            //Load data 
            data.Load(filePath);
            // Selecting "mockup" from the document finds the root element. Its fontFace,
            // measuredW, measuredH and skin attributes are all required, because reading InnerText
            // from a missing attribute throws.
            XmlNode mockup = data.SelectSingleNode("mockup");
            XmlNode controls = data.SelectSingleNode("/mockup/controls");
            //Select all controls
            XmlNodeList Controls = controls.SelectNodes("control");

            if (Controls.Count > 0)
            {
                page.Canvas.Elements = new List<PrototypeGUIElement>();
            }

            page.FontFamily = mockup.Attributes.GetNamedItem("fontFace").InnerText;

            //Add to the obtained values a calback and botom bar
            //obtained values: measuredH = height of mockup drawing area | measuredW = width of the mockup drawing area
            Int32 measuredH = Convert.ToInt32(mockup.Attributes.GetNamedItem("measuredH").InnerText);
            Int32 measuredW = Convert.ToInt32(mockup.Attributes.GetNamedItem("measuredW").InnerText);
            // Both sizes get 50 pixels added before any control is read. For example, measuredW
            // 1000 gives a page Width of 1050, and a control at x 100 then gets a right margin of
            // 950 in ReadBasicElement.
            page.Height = measuredH + 50;
            page.Width = measuredW + 50;
            page.Skin = mockup.Attributes.GetNamedItem("skin").InnerText;
            // The page is named by its full file path, not by any title inside the file.
            page.Name = filePath;
            // This call must come after Width and Height are set, because ReadBasicElement
            // computes each control's right and bottom margins from them.
            page.Canvas.Elements = ReadControls(Controls, page, false);

            return page;
        }

        //read a list of controls
        public List<PrototypeGUIElement> ReadControls(XmlNodeList controls, Page page, Boolean Symbols)
        {
            log.Info("Loading controls");
            List<PrototypeGUIElement> elements = new List<PrototypeGUIElement>();

            // Controls are handled in file order, and each reader's result is appended in that
            // order. Readers that receive the list (ReadImage, ReadIcon and the two group readers)
            // add their extra elements while they run. A label or border therefore lands in the
            // list before the element it belongs to.
            foreach (XmlNode control in controls)
            {
                XmlNode properties = control.SelectSingleNode("controlProperties");
                // The controlTypeID attribute is the dispatch key, and every control node must
                // have it, or reading Value from the null attribute throws. Types not listed below
                // are logged as a warning and produce no element.
                switch (control.Attributes.GetNamedItem("controlTypeID").Value)
                {
                    case "com.balsamiq.mockups::Button":
                        log.Info("Reading Button");
                        elements.Add(ReadButton(control, properties, page));
                        break;
                    case "com.balsamiq.mockups::TextInput":
                        log.Info("Reading TextInput");
                        elements.Add(ReadTextInput(control, properties, page));
                        break;
                    case "com.balsamiq.mockups::CheckBox":
                        log.Info("Reading CheckBox");
                        elements.Add(ReadCheckBox(control, properties, page));
                        break;
                    case "com.balsamiq.mockups::RadioButton":
                        log.Info("Reading RadioButton");
                        elements.Add(ReadRadioButton(control, properties, page));
                        break;
                    case "com.balsamiq.mockups::ComboBox":
                        log.Info("Reading ComboBox");
                        elements.Add(ReadComboBox(control, properties, page));
                        break;
                    case "com.balsamiq.mockups::Image":
                        log.Info("Reading Image");
                        elements.Add(ReadImage(control, properties, elements, page));
                        break;
                    case "com.balsamiq.mockups::Paragraph":
                        log.Info("Reading Paragraph");
                        elements.Add(ReadParagraph(control, properties, page));
                        break;
                    case "com.balsamiq.mockups::Label":
                        log.Info("Reading Label");
                        elements.Add(ReadLabel(control, properties, page));
                        break;
                    case "com.balsamiq.mockups::TextArea":
                        log.Info("Reading TextArea");
                        elements.Add(ReadTextArea(control, properties, page));
                        break;
                    case "com.balsamiq.mockups::Canvas":
                        log.Info("Reading Canvas");
                        elements.Add(ReadRectangle(control, properties, page));
                        break;
                    // The group readers return nothing. They add one element per marked line of
                    // their text straight into elements.
                    case "com.balsamiq.mockups::RadioButtonGroup":
                        log.Info("Reading RadioButtonGroup");
                        ReadRadioButtonGroup(control, properties, elements, page);
                        break;
                    case "com.balsamiq.mockups::CheckBoxGroup":
                        log.Info("Reading CheckBoxGroup");
                        ReadCheckBoxGroup(control, properties, elements, page);
                        break;
                    // Components become placeholders that refer to symbols loaded earlier by
                    // ReadSymbols.
                    case "com.balsamiq.mockups::Component":
                        log.Info("Reading Component");
                        elements.Add(ReadComponent(control, properties, page));
                        break;
                    case "com.balsamiq.mockups::IconLabel":
                        log.Info("Reading IconLabel");
                        // A non-empty customID makes the icon a font glyph. Without one, or with
                        // an empty one, the control is read as an image whose source comes from
                        // its src or icon property.
                        if (properties.SelectSingleNode("customID") != null && properties.SelectSingleNode("customID").InnerText != "")
                        {
                            elements.Add(ReadIcon(control, properties, elements, page));
                        }
                        else
                        {
                            elements.Add(ReadImage(control, properties, elements, page));
                        }
                        break;
                    case "com.balsamiq.mockups::Icon":
                        log.Info("Reading Icon");
                        if (properties.SelectSingleNode("customID") != null && properties.SelectSingleNode("customID").InnerText != "")
                        {
                            elements.Add(ReadIcon(control, properties, elements, page));
                        }
                        else
                        {
                            elements.Add(ReadImage(control, properties, elements, page));
                        }
                        break;
                    // A group's children are read recursively and flattened into this list with
                    // adjusted margins. The group adds no element of its own.
                    case "__group__":
                        log.Info("Reading Group");
                        if (Symbols)
                        {
                            elements.AddRange(ReadGroup(control, properties, page));
                        }
                        else
                        {
                            elements.AddRange(ReadGroup(control, properties, page));
                        }
                        break;
                    default:
                        log.Warn("Unrecognizable element");
                        break;
                }
            }
            return (elements);
        }

        #endregion

        #region Read Controls

        /// <summary>
        /// Reads a group by reading its children against the same page, shifting their margins by
        /// the group's position and tagging each child with the group's controlID. Nested groups
        /// recurse through ReadControls. Their children are shifted first by their own group and
        /// then again by each enclosing group, and they end up with the outermost group's id.
        /// </summary>
        public List<PrototypeGUIElement> ReadGroup(XmlNode control, XmlNode properties, Page page)
        {
            PrototypeGroup group = new PrototypeGroup();
            XmlNodeList children = control.SelectSingleNode("groupChildrenDescriptors").SelectNodes("control");
            // The group's own controlID becomes the GroupId of every child below; it is a file id,
            // not a counter id.
            int id = Convert.ToInt32(control.Attributes.GetNamedItem("controlID").Value);

            int groupX = Convert.ToInt32(control.Attributes.GetNamedItem("x").Value);
            int groupY = Convert.ToInt32(control.Attributes.GetNamedItem("y").Value);

            // ReadBasicElement runs on the group object only for its side effects. It takes an id
            // from the counter before any child does, but the group object itself is never
            // returned.
            ReadBasicElement(group, control, properties, page);

            group.Elements = ReadControls(children, page, false);

            String[] split;
            int[] margin = new int[4];
            // Each margin is rewritten in the order left, top, right, bottom. The left value is
            // offset by groupX and the top value by groupY when it is smaller than them. Right is
            // reduced by groupX and bottom by groupY when it is larger. A slot that meets no
            // condition keeps its own value.
            foreach (PrototypeGUIElement i in group.Elements)
            {
                // For example, with the group at x 100, y 50 and a child margin of
                // 10,20,1040,1030, the steps are: 10 < 100 gives 110, 20 < 50 gives 70, 1040 > 100
                // gives 940 and 1030 > 50 gives 980. The child ends up with 110,70,940,980.
                split = Regex.Split(i.Margin, ",");
                int x = 0;
                int n;
                foreach (string s in split)
                {
                    // A part that does not parse becomes 0 through TryParse and then goes through
                    // the same rules. A left value of 0 under a group at x 100 therefore becomes
                    // 100.
                    int.TryParse(s, out n);
                    if (x == 0 && n < groupX)
                    {
                        margin[x] = n + groupX;
                    }
                    else if (x == 1 && n < groupY)
                    {
                        margin[x] = n + groupY;
                    }
                    else if (x == 2 && n > groupX)
                    {
                        margin[x] = n - groupX;
                    }
                    else if (x == 3 && n > groupY)
                    {
                        margin[x] = n - groupY;
                    }
                    else
                    {
                        margin[x] = n;
                    }
                    x++;
                }
                i.Margin = margin[0] + "," + margin[1] + "," + margin[2] + "," + margin[3];
                // In nested groups the outer call runs last, so it overwrites the GroupId set by
                // the inner group.
                i.GroupId = id;
            }
            return (group.Elements);
        }

        /// <summary>
        /// Reads all common element properties
        /// </summary>
        /// <param name="element"> PrototypeGUI element that is being read</param>
        /// <param name="control"> Current element's control node</param>
        /// <param name="properties"> Current element's properties node</param>
        /// <param name="page"> The page to which this element will belong </param>
        public void ReadBasicElement(PrototypeGUIElement element, XmlNode control, XmlNode properties, Page page)
        {
            // BalsamiqId keeps the file's controlID, the numbering that override ids in
            // ReadComponent refer to. Id comes from the counter and feeds the element and handler
            // names built by each reader.
            element.BalsamiqId = Convert.ToInt32(control.Attributes.GetNamedItem("controlID").Value);
            element.Id = counter.GetId();

            int x = Convert.ToInt32(control.Attributes.GetNamedItem("x").Value);
            int y = Convert.ToInt32(control.Attributes.GetNamedItem("y").Value);
            int width = Convert.ToInt32(control.Attributes.GetNamedItem("w").Value);
            int height = Convert.ToInt32(control.Attributes.GetNamedItem("h").Value);

            // A width of -1 falls back to measuredW when that is non-zero, and every result gets 5
            // added. For example, w -1 with measuredW 80 gives 85, w 120 gives 125, and w -1 with
            // measuredW 0 gives 4. Because of the short-circuit, measuredW is read only when w is
            // -1.
            if (width == -1 && Convert.ToInt32(control.Attributes.GetNamedItem("measuredW").Value) != 0)
            {
                element.Width = Convert.ToInt32(control.Attributes.GetNamedItem("measuredW").Value) + 5;
            }
            else
                element.Width = width + 5;
            // Height follows the same rule with measuredH: h -1 with measuredH 22 gives 27.
            if (height == -1 && Convert.ToInt32(control.Attributes.GetNamedItem("measuredH").Value) != 0)
            {
                element.Height = Convert.ToInt32(control.Attributes.GetNamedItem("measuredH").Value) + 5;
            }
            else
                element.Height = height + 5;


            // Right and bottom are distances from the page edges to the control's top-left corner;
            // width and height are not subtracted. With a 1050 by 850 page and a control at 100,
            // 40, the margin string is 100,40,950,810.
            int right = page.Width - x;
            int bottom = page.Height - y;

            element.Margin = x + "," + y + "," + right + "," + bottom;
            // zOrder is optional. Without it, ZIndex keeps whatever default the element has.
            if (control.Attributes.GetNamedItem("zOrder") != null)
            {
                element.ZIndex = Convert.ToInt32(control.Attributes.GetNamedItem("zOrder").Value);
            }
            // properties may be null here, in which case the href step is skipped.
            if (properties != null)
            {
                if (properties.SelectSingleNode("href") != null)
                {
                    string href = properties.SelectSingleNode("href").InnerText;
                    // Only the part of the href before the first '%' is kept, so any encoded
                    // suffix is cut off; an href without '%' is kept whole.
                    element.Href = Utils.PrepareAttributeForCSSerialization("Href", href);
                }
            }
        }

        /// <summary>
        /// Reads the icon properties
        /// </summary>
        /// <param name="control"> Current element's control node</param>
        /// <param name="properties"> Current element's properties node</param>
        /// <param name="elements"> List of all elements </param>
        /// <param name="page"> The page to which this element will belong </param>
        public FontIcon ReadIcon(XmlNode control, XmlNode properties, List<PrototypeGUIElement> elements, Page page)
        {
            // Everything except the label and border is set before they are built, because both
            // copy values from the icon when they are created.
            FontIcon Icon = new FontIcon();
            ReadBasicElement(Icon, control, properties, page);

            // The name and the handler name share the counter id, so Icon7 is paired with
            // Handler7.
            Icon.Name = "Icon" + Icon.Id;

            if (properties.SelectSingleNode("href") != null)
            {
                Icon.PointerPressed = "Handler" + Icon.Id;
            }

            // Reads the icon used in the element and its design
            if (properties.SelectSingleNode("customID") != null)
            {
                // The customID is inserted as a hexadecimal XML character reference. A customID of
                // ABC becomes &#xABC;.
                Icon.Glyph = "&#x" + properties.SelectSingleNode("customID").InnerText + ";";
            }
            if (properties.SelectSingleNode("color") != null)
            {
                // A color of "0" is skipped, which leaves Foreground unset rather than black.
                if (properties.SelectSingleNode("color").InnerText != "0")
                {
                    // Colors are written in decimal in the file and converted to six hex digits. For
                    // example, 16711680 becomes "#FF0000" and 255 becomes "#0000FF".
                    Icon.Foreground = "#" + Convert.ToInt32(properties.SelectSingleNode("color").InnerText).ToString("X6");
                }
            }
            if (properties.SelectSingleNode("icon") != null)
            {
                // The icon property's text is turned into a font size by Utils.ResolveIconSize.
                Icon.FontSize = Utils.ResolveIconSize(properties.SelectSingleNode("icon").InnerText);
            }
            if (properties.SelectSingleNode("text") != null)
            {
                // Foreground, Margin and ZIndex must be settled before this point, because the
                // label copies them when it is created. The label's BalsamiqId is -1 rather than
                // the icon's controlID.
                TextBlock textBlock = new TextBlock();
                Icon.Label = textBlock;
                textBlock.BalsamiqId = -1;
                textBlock.Foreground = Icon.Foreground;
                textBlock.Margin = Icon.Margin;
                textBlock.Text = Uri.UnescapeDataString(properties.SelectSingleNode("text").InnerText);
                textBlock.ZIndex = Icon.ZIndex;
                // Any labelPosition other than right or left, including a missing one, puts the
                // label below the icon.
                string labelPosition = "";
                if (properties.SelectSingleNode("labelPosition") != null)
                {
                    labelPosition = properties.SelectSingleNode("labelPosition").InnerText;
                }
                string[] margin = Icon.Margin.Split(',');
                int x = int.Parse(margin[0]);
                int y = int.Parse(margin[1]);
                if (labelPosition == "right")
                {
                    // The icon's width is reduced by half the font size for each label character.
                    // For example, a 4-character label at size 12 takes 24 off the width. Without
                    // a size property the label's own font size is used.
                    Icon.Width -= textBlock.Text.Length * (properties.SelectSingleNode("size") != null ? Convert.ToInt32(properties.SelectSingleNode("size").InnerText) : textBlock.FontSize) / 2;
                    // After the width cut, the label starts 5 pixels past the icon's right edge.
                    // An icon at x 100 whose width was cut to 40 puts the label at x 145.
                    x = x + 5 + Icon.Width;
                }
                else if (labelPosition == "left")
                {
                    Icon.Width -= textBlock.Text.Length * (properties.SelectSingleNode("size") != null ? Convert.ToInt32(properties.SelectSingleNode("size").InnerText) : textBlock.FontSize) / 2;
                    // For a left label, x moves back by 20, by the reduced width and by one pixel
                    // per character. With x 100, width 40 and a 4-character label, the label lands
                    // at 100 - 20 - 40 - 4 = 36.
                    x = x - 20 - Icon.Width - textBlock.Text.Length;
                }
                else
                {
                    // Below the icon, the label keeps x and moves down by the icon height plus 5.
                    // With y 60 and height 35, the label's y is 100.
                    y = y + 5 + Icon.Height;
                }
                // Only the left and top parts change; the right and bottom margin parts stay those
                // of the icon.
                textBlock.Margin = x + "," + y + "," + margin[2] + "," + margin[3];
                if (properties.SelectSingleNode("bold") != null)
                {
                    textBlock.FontWeight = "Bold";
                }
                if (properties.SelectSingleNode("italic") != null)
                {
                    textBlock.FontStyle = "Italic";
                }
                if (properties.SelectSingleNode("underline") != null)
                {
                    textBlock.TextDecorations = "Underline";
                }
                if (properties.SelectSingleNode("size") != null)
                {
                    // The label's FontSize is assigned only here, after the width cut above. The
                    // cut therefore used the size from the file directly, or the label's earlier
                    // FontSize when there was none.
                    textBlock.FontSize = Convert.ToInt32(properties.SelectSingleNode("size").InnerText);
                }
                // The label enters the shared list now, so it comes before the icon, which the
                // caller adds only after this method returns.
                elements.Add(textBlock);
            }
            // The border is built after the label code, so it takes the already reduced icon
            // width. Only borderStyle none sets a zero thickness; any other style keeps Border's
            // default thickness with a black brush.
            if (properties.SelectSingleNode("borderStyle") != null)
            {
                Border border = new Border();
                if (properties.SelectSingleNode("borderStyle").InnerText == "none")
                {
                    border.BorderThickness = "0,0,0,0";
                }
                border.BalsamiqId = -1;
                border.BorderBrush = "Black";
                border.Margin = Icon.Margin;
                elements.Add(border);
                border.Height = Icon.Height;
                border.Width = Icon.Width;
                Icon.Border = border;
            }
            return (Icon);
        }

        /// <summary>
        /// Reads the button properties
        /// </summary>
        /// <param name="control"> Current element's control node</param>
        /// <param name="properties"> Current element's properties node</param>
        /// <param name="page"> The page to which this element will belong </param>
        public Button ReadButton(XmlNode control, XmlNode properties, Page page)
        {
            Button button = new Button();
            ReadBasicElement(button, control, properties, page);

            // The name uses the counter id, which the href handler below also uses, so Button5
            // pairs with Handler5.
            button.Name = "Button" + button.Id;

            // Only the disabled and focused states change anything. Focused puts the button at
            // TabIndex 0, and every other state text is ignored.
            if (properties.SelectSingleNode("state") != null)
            {
                if (properties.SelectSingleNode("state").InnerText == "disabled")
                {
                    button.IsEnabled = false;
                }
                else if (properties.SelectSingleNode("state").InnerText == "focused")
                {
                    button.TabIndex = 0;
                }

            }
            if (properties.SelectSingleNode("color") != null)
            {
                // For a button the color property sets the background, not the text color. A color
                // of "0" yields #000000.
                button.Background = "#" + Convert.ToInt32(properties.SelectSingleNode("color").InnerText).ToString("X6");
            }
            if (properties.SelectSingleNode("href") != null)
            {
                // Only the handler name is set here; the href value itself was stored by
                // ReadBasicElement.
                button.Click = "Handler" + button.Id;
            }

            // Content and its StackPanel exist only when there is an icon or text. The two blocks
            // below write into them, so this creation must stay ahead of both.
            if (properties.SelectSingleNode("icon") != null || properties.SelectSingleNode("text") != null)
            {
                button.Content = new Content();
                button.Content.StackPanel = new PrototypeGUIElements.StackPanel();
            }
            if (properties.SelectSingleNode("icon") != null)
            {
                // customID is consulted only when an icon is present. With it the icon is a font
                // glyph sized from the icon value; without it the icon is an image whose source is
                // resolved from the icon value.
                if (properties.SelectSingleNode("customID") != null)
                {
                    button.Content.StackPanel.FontIcon = new FontIcon();
                    button.Content.StackPanel.FontIcon.Glyph = "&#x" + properties.SelectSingleNode("customID").InnerText + ";";
                    button.Content.StackPanel.FontIcon.FontSize = Utils.ResolveIconSize(properties.SelectSingleNode("icon").InnerText);
                }
                else
                {
                    button.Content.StackPanel.Image = new Image();
                    button.Content.StackPanel.Image.Source = Utils.ResolveImageSource(properties.SelectSingleNode("icon").InnerText);
                }
            }
            if (properties.SelectSingleNode("text") != null)
            {
                button.Content.StackPanel.TextBlock = new TextBlock();
                // Text in the file is percent-encoded and is decoded here, so Save%20as becomes
                // "Save as".
                button.Content.StackPanel.TextBlock.Text = Uri.UnescapeDataString(properties.SelectSingleNode("text").InnerText);
                if (properties.SelectSingleNode("bold") != null)
                {
                    button.Content.StackPanel.TextBlock.FontWeight = "Bold";
                }
                if (properties.SelectSingleNode("italic") != null)
                {
                    button.Content.StackPanel.TextBlock.FontStyle = "Italic";
                }
                if (properties.SelectSingleNode("underline") != null)
                {
                    button.Content.StackPanel.TextBlock.TextDecorations = "Underline";
                }
                if (properties.SelectSingleNode("size") != null)
                {
                    button.Content.StackPanel.TextBlock.FontSize = Convert.ToInt32(properties.SelectSingleNode("size").InnerText);
                }
            }
            if (properties.SelectSingleNode("align") != null)
            {
                // align is copied into HorizontalContentAlignment exactly as written in the file.
                button.HorizontalContentAlignment = properties.SelectSingleNode("align").InnerText;
            }
            return (button);
        }

        /// <summary>
        /// Reads the TextBox properties
        /// </summary>
        /// <param name="control"> Current element's control node</param>
        /// <param name="properties"> Current element's properties node</param>
        /// <param name="page"> The page to which this element will belong </param>
        public TextBox ReadTextInput(XmlNode control, XmlNode properties, Page page)
        {
            TextBox textBox = new TextBox();
            ReadBasicElement(textBox, control, properties, page);

            // The TextBox prefix plus the counter id gives names such as TextBox4, the same naming
            // scheme used for text areas.
            textBox.Name = "TextBox" + textBox.Id;

            // The background objects are created when either color or backgroundAlpha is present.
            // Both later writes go through Background.SolidColorBrush, which would be null without
            // this step.
            if (properties.SelectSingleNode("color") != null || properties.SelectSingleNode("backgroundAlpha") != null)
            {
                textBox.Background = new Background();
                textBox.Background.SolidColorBrush = new PrototypeGUIElements.SolidColorBrush();
            }
            
            if (properties.SelectSingleNode("color") != null)
            {
                textBox.Background.SolidColorBrush.Color = "#" + Convert.ToInt32(properties.SelectSingleNode("color").InnerText).ToString("X6");
            }

            if (properties.SelectSingleNode("text") != null)
            {
                textBox.Text = Uri.UnescapeDataString(properties.SelectSingleNode("text").InnerText);
            }
            if (properties.SelectSingleNode("bold") != null)
            {
                textBox.FontWeight = "Bold";
            }
            if (properties.SelectSingleNode("italic") != null)
            {
                textBox.FontStyle = "Italic";
            }
            if (properties.SelectSingleNode("underline") != null)
            {
                // underline is parsed as a boolean here, so its text must be True or False in any
                // letter case; other text throws FormatException. The button and label readers
                // instead treat the mere presence of the node as underlined.
                textBox.Underline = Convert.ToBoolean(properties.SelectSingleNode("underline").InnerText);
            }
            if (properties.SelectSingleNode("size") != null)
            {
                textBox.FontSize = Convert.ToInt32(properties.SelectSingleNode("size").InnerText);
            }
            if (properties.SelectSingleNode("align") != null)
            {
                textBox.TextAlignment = properties.SelectSingleNode("align").InnerText;
            }
            if (properties.SelectSingleNode("borderColor") != null)
            {
                textBox.BorderBrush = "#" + Convert.ToInt32(properties.SelectSingleNode("borderColor").InnerText).ToString("X6");
            }
            if (properties.SelectSingleNode("backgroundAlpha") != null)
            {
                // Invariant culture keeps the dot as the decimal separator on any system locale,
                // so 0.5 always reads as one half.
                textBox.Background.SolidColorBrush.Opacity = Convert.ToDouble(properties.SelectSingleNode("backgroundAlpha").InnerText, CultureInfo.InvariantCulture);
            }
            if (properties.SelectSingleNode("textColor") != null)
            {
                textBox.Foreground = "#" + Convert.ToInt32(properties.SelectSingleNode("textColor").InnerText).ToString("X6");
            }
            if (properties.SelectSingleNode("borderStyle") != null)
            {
                if (properties.SelectSingleNode("borderStyle").InnerText == "line")
                {
                    // A line border style keeps only the bottom edge, because the thickness is
                    // given as left, top, right, bottom.
                    textBox.BorderThickness = "0,0,0,1";
                }
            }
            if (properties.SelectSingleNode("state") != null)
            {
                if (properties.SelectSingleNode("state").InnerText == "disabled")
                {
                    textBox.IsEnabled = false;
                }
            }
            return (textBox);
        }

        /// <summary>
        /// Reads the ComboBox properties
        /// </summary>
        /// <param name="control"> Current element's control node</param>
        /// <param name="properties"> Current element's properties node</param>
        /// <param name="page"> The page to which this element will belong </param>
        public ComboBox ReadComboBox(XmlNode control, XmlNode properties, Page page)
        {
            ComboBox comboBox = new ComboBox();
            ReadBasicElement(comboBox, control, properties, page);

            comboBox.Name = "ComboBox" + comboBox.Id;

            // As with buttons, disabled clears IsEnabled and focused sets TabIndex 0, while other
            // states are ignored.
            if (properties.SelectSingleNode("state") != null)
            {
                if (properties.SelectSingleNode("state").InnerText == "disabled")
                {
                    comboBox.IsEnabled = false;
                }
                else if (properties.SelectSingleNode("state").InnerText == "focused")
                {
                    comboBox.TabIndex = 0;
                }
            }
            if (properties.SelectSingleNode("href") != null)
            {
                // A linked combo box names its handler on SelectionChanged rather than on Click.
                comboBox.SelectionChanged = "Handler" + comboBox.Id;
            }
            if (properties.SelectSingleNode("color") != null)
            {
                // For a combo box, color sets the border brush.
                comboBox.BorderBrush = "#" + Convert.ToInt32(properties.SelectSingleNode("color").InnerText).ToString("X6");
            }

            // Reads combobox options

            if (properties.SelectSingleNode("text") != null)
            {
                // There is one item per line. Encoded newlines %0A become semicolons and the text
                // is split there, so Alpha%0ABeta gives two items. Split always returns at least
                // one part, so the item list is never empty.
                String[] text = (properties.SelectSingleNode("text").InnerText.Replace("%0A", ";").Split(';'));

                List<ComboBoxItem> items = new List<ComboBoxItem>();
                string textFontWeight = null;
                string textFontStyle = null;
                string textTextDecorations =null;
                // Without a size property, every item's FontSize is set to 0.
                int textSize = 0;
                // "#0" is a marker meaning no text color. A real color is "#" plus at least six
                // hex digits, so it can never equal "#0".
                string textTextColor = "#0";
                if (properties.SelectSingleNode("bold") != null)
                {
                    textFontWeight = "Bold";
                }
                if (properties.SelectSingleNode("italic") != null)
                {
                    textFontStyle = "Italic";
                }
                if (properties.SelectSingleNode("underline") != null)
                {
                    textTextDecorations = "Underline";
                }
                if (properties.SelectSingleNode("size") != null)
                {
                    textSize = Convert.ToInt32(properties.SelectSingleNode("size").InnerText);
                }
                if (properties.SelectSingleNode("textColor") != null)
                {
                    textTextColor = "#" + Convert.ToInt32(properties.SelectSingleNode("textColor").InnerText).ToString("X6");
                }

                // There are three item layouts. Icon and customID give glyph plus text; icon alone
                // gives image plus text; otherwise items are text only. All items share the same
                // font settings and text color.
                if (properties.SelectSingleNode("icon") != null)
                {
                    if (properties.SelectSingleNode("customID") != null)
                    {
                        for (int i = 0; i < text.Length; i++)
                        {
                            ComboBoxItem c = new ComboBoxItem();
                            c.Content = new Content();
                            c.Content.StackPanel = new PrototypeGUIElements.StackPanel();
                            c.Content.StackPanel.TextBlock = new TextBlock();
                            c.Content.StackPanel.FontIcon = new PrototypeGUIElements.FontIcon();
                            c.Content.StackPanel.FontIcon.Glyph = "&#x" + properties.SelectSingleNode("customID").InnerText + ";";
                            c.Content.StackPanel.FontIcon.FontSize = Utils.ResolveIconSize(properties.SelectSingleNode("icon").InnerText);
                            if (textTextColor != "#0")
                            {
                                // Only the glyph layout applies the text color to the icon as
                                // well.
                                c.Content.StackPanel.FontIcon.Foreground = textTextColor;
                            }
                            c.Content.StackPanel.TextBlock.Text = Uri.UnescapeDataString(text[i]).Replace("%20", " ");
                            c.Content.StackPanel.TextBlock.FontWeight = textFontWeight;
                            c.Content.StackPanel.TextBlock.FontStyle = textFontStyle;
                            c.Content.StackPanel.TextBlock.TextDecorations = textTextDecorations;
                            c.Content.StackPanel.TextBlock.FontSize = textSize;
                            if (textTextColor != "#0")
                            {
                                c.Content.StackPanel.TextBlock.Foreground = textTextColor;
                            }
                            items.Add(c);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < text.Length; i++)
                        {
                            ComboBoxItem c = new ComboBoxItem();
                            c.Content = new Content();
                            c.Content.StackPanel = new PrototypeGUIElements.StackPanel();
                            c.Content.StackPanel.TextBlock = new TextBlock();
                            c.Content.StackPanel.Image = new Image();
                            c.Content.StackPanel.Image.Source = Utils.ResolveImageSource(properties.SelectSingleNode("icon").InnerText);
                            c.Content.StackPanel.TextBlock.Text = Uri.UnescapeDataString(text[i]);
                            c.Content.StackPanel.TextBlock.FontWeight = textFontWeight;
                            c.Content.StackPanel.TextBlock.FontStyle = textFontStyle;
                            c.Content.StackPanel.TextBlock.TextDecorations = textTextDecorations;
                            c.Content.StackPanel.TextBlock.FontSize = textSize;
                            if (textTextColor != "#0")
                            {
                                c.Content.StackPanel.TextBlock.Foreground = textTextColor;
                            }
                            items.Add(c);
                        }
                    }
                }
                else
                {


                    for (int i = 0; i < text.Length; i++)
                    {
                        ComboBoxItem c = new ComboBoxItem();
                        c.Content = new Content();
                        c.Content.StackPanel = new PrototypeGUIElements.StackPanel();
                        c.Content.StackPanel.TextBlock = new TextBlock();
                        c.Content.StackPanel.TextBlock.Text = Uri.UnescapeDataString(text[i]);
                        c.Content.StackPanel.TextBlock.FontWeight = textFontWeight;
                        c.Content.StackPanel.TextBlock.FontStyle = textFontStyle;
                        c.Content.StackPanel.TextBlock.TextDecorations = textTextDecorations;
                        c.Content.StackPanel.TextBlock.FontSize = textSize;
                        if (textTextColor != "#0")
                        {
                            c.Content.StackPanel.TextBlock.Foreground = textTextColor;
                        }
                        items.Add(c);
                    }
                }
                if (properties.SelectSingleNode("selectedIndex") != null)
                {
                    // selectedIndex is a zero-based index into the items list. A value outside the
                    // list throws ArgumentOutOfRangeException, and without the property the first
                    // item is selected.
                    items[Convert.ToInt32(properties.SelectSingleNode("selectedIndex").InnerText)].IsSelected = true;
                }
                else
                {
                    items[0].IsSelected = true;
                }
                comboBox.Items = items;
            }
            if (properties.SelectSingleNode("value") != null)
            {
                // value is parsed as an integer, so non-numeric text throws FormatException.
                comboBox.Value = Convert.ToInt32(properties.SelectSingleNode("value").InnerText);

            }
            if (properties.SelectSingleNode("verticalScrollbar") != null)
            {
                comboBox.VerticalScrollbar = Convert.ToBoolean(properties.SelectSingleNode("verticalScrollbar").InnerText);
            }
            return (comboBox);
        }

        /// <summary>
        /// Reads the CheckBox properties
        /// </summary>
        /// <param name="control"> Current element's control node</param>
        /// <param name="properties"> Current element's properties node</param>
        /// <param name="page"> The page to which this element will belong </param>
        public CheckBox ReadCheckBox(XmlNode control, XmlNode properties, Page page)
        {
            CheckBox checkBox = new CheckBox();
            ReadBasicElement(checkBox, control, properties, page);

            checkBox.Name = "CheckBox" + checkBox.Id;

            if (properties.SelectSingleNode("href") != null)
            {
                // A linked check box names its handler on Checked.
                checkBox.Checked = "Handler" + checkBox.Id;
            }
            if (properties.SelectSingleNode("text") != null || properties.SelectSingleNode("icon") != null)
            {
                checkBox.Content = new Content();
                checkBox.Content.StackPanel = new PrototypeGUIElements.StackPanel();
            }
            if (properties.SelectSingleNode("text") != null)
            {
                checkBox.Content.StackPanel.TextBlock = new TextBlock();
                checkBox.Content.StackPanel.TextBlock.Text = Uri.UnescapeDataString(properties.SelectSingleNode("text").InnerText);
                // color applies only to the text, and only when text exists; a check box with just
                // an icon ignores it.
                if (properties.SelectSingleNode("color") != null)
                {
                    checkBox.Content.StackPanel.TextBlock.Foreground = "#" + Convert.ToInt32(properties.SelectSingleNode("color").InnerText).ToString("X6");
                }
                if (properties.SelectSingleNode("bold") != null)
                {
                    checkBox.Content.StackPanel.TextBlock.FontWeight = "Bold";
                }
                if (properties.SelectSingleNode("italic") != null)
                {
                    checkBox.Content.StackPanel.TextBlock.FontStyle = "Italic";
                }
                if (properties.SelectSingleNode("underline") != null)
                {
                    checkBox.Content.StackPanel.TextBlock.TextDecorations = "Underline";
                }
                if (properties.SelectSingleNode("size") != null)
                {
                    checkBox.Content.StackPanel.TextBlock.FontSize = Convert.ToInt32(properties.SelectSingleNode("size").InnerText);
                }
            }
            if (properties.SelectSingleNode("icon") != null)
            {

                if (properties.SelectSingleNode("customID") != null)
                {
                    checkBox.Content.StackPanel.FontIcon = new PrototypeGUIElements.FontIcon();
                    checkBox.Content.StackPanel.FontIcon.Glyph = "&#x" + properties.SelectSingleNode("customID").InnerText + ";";
                    checkBox.Content.StackPanel.FontIcon.FontSize = Utils.ResolveIconSize(properties.SelectSingleNode("icon").InnerText);
                }
                else
                {
                    checkBox.Content.StackPanel.Image = new PrototypeGUIElements.Image();
                    checkBox.Content.StackPanel.Image.Source = Utils.ResolveImageSource(properties.SelectSingleNode("icon").InnerText);
                }
            }
            if (properties.SelectSingleNode("state") != null)
            {
                // The state text is compared three separate times. IsChecked is a string so it can
                // hold "true" or the XAML markup {x:Null} for the indeterminate state.
                if (properties.SelectSingleNode("state").InnerText == "selected")
                {
                    checkBox.IsChecked = "true";
                }
                if (properties.SelectSingleNode("state").InnerText == "disabled")
                {
                    checkBox.IsEnabled = false;
                }
                if (properties.SelectSingleNode("state").InnerText == "indeterminate")
                {
                    checkBox.IsChecked = "{x:Null}";
                }
            }
            return (checkBox);
        }

        /// <summary>
        /// Read Image properties
        /// </summary>
        /// <param name="control"> Current element's control node</param>
        /// <param name="properties"> Current element's properties node</param>
        /// <param name="elements"> List of all elements </param>
        /// <param name="page"> The page to which this element will belong </param>
        public Image ReadImage(XmlNode control, XmlNode properties, List<PrototypeGUIElement> elements, Page page)
        {
            Image image = new Image();
            ReadBasicElement(image, control, properties, page);

            // The Image prefix plus the counter id gives names such as Image2; the PointerPressed
            // handler below reuses the same id.
            image.Name = "Image" + image.Id;

            if (properties.SelectSingleNode("text") != null)
            {
                // The label starts with the image's margin and ZIndex. It is moved only when an
                // icon property is present; otherwise it stays at the image's top-left corner.
                TextBlock textBlock = new TextBlock();
                textBlock.Margin = image.Margin;
                textBlock.Text = Uri.UnescapeDataString(properties.SelectSingleNode("text").InnerText);
                textBlock.ZIndex = image.ZIndex;
                image.Label = textBlock;
                if (properties.SelectSingleNode("icon") != null)
                {
                    string labelPosition = "";
                    if (properties.SelectSingleNode("labelPosition") != null)
                    {
                        labelPosition = properties.SelectSingleNode("labelPosition").InnerText;
                    }
                    string[] margin = image.Margin.Split(',');
                    int x = int.Parse(margin[0]);
                    int y = int.Parse(margin[1]);
                    if (labelPosition == "right")
                    {
                        // Each label character takes 6 pixels off the image width. A 5-character
                        // label on the right shortens the width by 30, and the label then starts 5
                        // pixels past the shortened image.
                        image.Width -= textBlock.Text.Length * 6;
                        x = x + 5 + image.Width;
                    }
                    else if (labelPosition == "left")
                    {
                        image.Width -= textBlock.Text.Length * 6;
                        x = x - 5 - image.Width;
                    }
                    else
                    {
                        // Below is the default placement. The height shrinks by 6 per character,
                        // and the label's y becomes image y + 5 + new height. For y 40, height 105
                        // and a 5-character label, the height becomes 75 and the label y becomes
                        // 120.
                        image.Height -= textBlock.Text.Length * 6;
                        y = y + 5 + image.Height;
                    }
                    textBlock.Margin = x + "," + y + "," + margin[2] + "," + margin[3];
                }
                if (properties.SelectSingleNode("bold") != null)
                {
                    textBlock.FontWeight = "Bold";
                }
                if (properties.SelectSingleNode("italic") != null)
                {
                    textBlock.FontStyle = "Italic";
                }
                if (properties.SelectSingleNode("underline") != null)
                {
                    textBlock.TextDecorations = "Underline";
                }
                if (properties.SelectSingleNode("size") != null)
                {
                    textBlock.FontSize = Convert.ToInt32(properties.SelectSingleNode("size").InnerText);
                }
                // The label enters the shared list before the image, which the caller adds after
                // this method returns.
                elements.Add(textBlock);
            }
            if (properties.SelectSingleNode("href") != null)
            {
                image.PointerPressed = "Handler" + image.Id;
            }
            // The border is made after the label code has changed the size, so it matches the
            // shortened image.
            if (properties.SelectSingleNode("borderStyle") != null)
            {
                Border border = new Border();
                if (properties.SelectSingleNode("borderStyle").InnerText == "none")
                {
                    border.BorderThickness = "0,0,0,0";
                }
                border.BorderBrush = "Black";
                border.Margin = image.Margin;
                elements.Add(border);
                border.Height = image.Height;
                border.Width = image.Width;
                image.Border = border;
            }
            if (properties.SelectSingleNode("filter") != null)
            {
                image.Filter = properties.SelectSingleNode("filter").InnerText;
            }
            if (properties.SelectSingleNode("rotation") != null)
            {
                image.RenderTransform = new RenderTransform();
                image.RenderTransform.RotateTransform = new PrototypeGUIElements.RotateTransform();
                // rotation is copied as text into the transform angle without parsing.
                image.RenderTransform.RotateTransform.Angle = properties.SelectSingleNode("rotation").InnerText;
            }
            // src wins when both src and icon are present; both are turned into a source by
            // Utils.ResolveImageSource.
            if (properties.SelectSingleNode("src") != null || properties.SelectSingleNode("icon") != null)
            {
                if (properties.SelectSingleNode("src") != null)
                {
                    image.Source = Utils.ResolveImageSource(properties.SelectSingleNode("src").InnerText);
                }
                else
                {
                    image.Source = Utils.ResolveImageSource(properties.SelectSingleNode("icon").InnerText);
                }
            }
            
            return (image);
        }

        /// <summary>
        /// Reads Label properties
        /// </summary>
        /// <param name="control"> Current element's control node</param>
        /// <param name="properties"> Current element's properties node</param>
        /// <param name="page"> The page to which this element will belong </param>
        public TextBlock ReadLabel(XmlNode control, XmlNode properties, Page page)
        {
            TextBlock textBlock = new TextBlock();
            ReadBasicElement(textBlock, control, properties, page);

            // Labels and paragraphs share the TextBlock name prefix; the counter id keeps the
            // names apart.
            textBlock.Name = "TextBlock" + textBlock.Id;

            if (properties.SelectSingleNode("color") != null)
            {
                textBlock.Foreground = "#" + Convert.ToInt32(properties.SelectSingleNode("color").InnerText).ToString("X6");
            }
            // The text node is required here; without it InnerText is read from null and throws.
            // %B0 is swapped for a degree sign before decoding because a lone %B0 byte is not
            // valid UTF-8, and UnescapeDataString would leave it escaped.
            textBlock.Text = Uri.UnescapeDataString(properties.SelectSingleNode("text").InnerText.Replace("%B0", "°"));
            if (properties.SelectSingleNode("bold") != null)
            {
                textBlock.FontWeight = "Bold";
            }
            if (properties.SelectSingleNode("href") != null)
            {
                // A linked label gets a PointerPressed handler named after its own counter id.
                textBlock.PointerPressed = "Handler" + textBlock.Id;
            }
            if (properties.SelectSingleNode("italic") != null)
            {
                textBlock.FontStyle = "Italic";
            }
            if (properties.SelectSingleNode("underline") != null)
            {
                textBlock.TextDecorations = "Underline";
            }
            if (properties.SelectSingleNode("size") != null)
            {
                textBlock.FontSize = Convert.ToInt32(properties.SelectSingleNode("size").InnerText);
            }
            if (properties.SelectSingleNode("align") != null)
            {
                textBlock.TextAlignment = properties.SelectSingleNode("align").InnerText;
            }
            if (properties.SelectSingleNode("textOrientation") != null)
            {
                textBlock.RenderTransform = new RenderTransform();
                textBlock.RenderTransform.RotateTransform = new PrototypeGUIElements.RotateTransform();
                // textOrientation is mapped to an angle by Utils.ResolveTextOrientation and
                // applied as a rotation.
                textBlock.RenderTransform.RotateTransform.Angle = Utils.ResolveTextOrientation(properties.SelectSingleNode("textOrientation").InnerText);
            }
            return (textBlock);
        }

        /// <summary>
        /// Reads Paragraph properties
        /// </summary>
        /// <param name="control"> Current element's control node</param>
        /// <param name="properties"> Current element's properties node</param>
        /// <param name="page"> The page to which this element will belong </param>
        public TextBlock ReadParagraph(XmlNode control, XmlNode properties, Page page)
        {
            TextBlock textBlock = new TextBlock();
            ReadBasicElement(textBlock, control, properties, page);

            textBlock.Name = "TextBlock" + textBlock.Id;

            if (properties.SelectSingleNode("href") != null)
            {
                textBlock.PointerPressed = "Handler" + textBlock.Id;
            }
            if (properties.SelectSingleNode("color") != null)
            {
                textBlock.Foreground = "#" + Convert.ToInt32(properties.SelectSingleNode("color").InnerText).ToString("X6");
            }
            // Unlike ReadLabel, text is optional here, and %B0 is not replaced before decoding.
            if (properties.SelectSingleNode("text") != null)
            {
                textBlock.Text = Uri.UnescapeDataString(properties.SelectSingleNode("text").InnerText);
            }
            if (properties.SelectSingleNode("bold") != null)
            {
                textBlock.FontWeight = "Bold";
            }
            if (properties.SelectSingleNode("italic") != null)
            {
                textBlock.FontStyle = "Italic";
            }
            if (properties.SelectSingleNode("underline") != null)
            {
                textBlock.TextDecorations = "Underline";
            }
            if (properties.SelectSingleNode("size") != null)
            {
                textBlock.FontSize = Convert.ToInt32(properties.SelectSingleNode("size").InnerText);
            }
            if (properties.SelectSingleNode("align") != null)
            {
                textBlock.TextAlignment = properties.SelectSingleNode("align").InnerText;
            }
            return (textBlock);
        }

        /// <summary>
        /// Reads RadioButton properties
        /// </summary>
        /// <param name="control"> Current element's control node</param>
        /// <param name="properties"> Current element's properties node</param>
        /// <param name="page"> The page to which this element will belong </param>
        public RadioButton ReadRadioButton(XmlNode control, XmlNode properties, Page page)
        {
            RadioButton radioButton = new RadioButton();
            ReadBasicElement(radioButton, control, properties, page);

            radioButton.Name = "RadioButton" + radioButton.Id;

            if (properties.SelectSingleNode("href") != null)
            {
                // A linked radio button names its handler on Checked, like a check box.
                radioButton.Checked = "Handler" + radioButton.Id;
            }
            if (properties.SelectSingleNode("text") != null || properties.SelectSingleNode("icon") != null)
            {
                radioButton.Content = new Content();
                radioButton.Content.StackPanel = new PrototypeGUIElements.StackPanel();
            }
            if (properties.SelectSingleNode("text") != null)
            {
                radioButton.Content.StackPanel.TextBlock = new TextBlock();
                radioButton.Content.StackPanel.TextBlock.Text = Uri.UnescapeDataString(properties.SelectSingleNode("text").InnerText);
                if (properties.SelectSingleNode("color") != null)
                {
                    radioButton.Content.StackPanel.TextBlock.Foreground = "#" + Convert.ToInt32(properties.SelectSingleNode("color").InnerText).ToString("X6");
                }
                if (properties.SelectSingleNode("bold") != null)
                {
                    radioButton.Content.StackPanel.TextBlock.FontWeight = "Bold";
                }
                if (properties.SelectSingleNode("italic") != null)
                {
                    radioButton.Content.StackPanel.TextBlock.FontStyle = "Italic";
                }
                if (properties.SelectSingleNode("underline") != null)
                {
                    radioButton.Content.StackPanel.TextBlock.TextDecorations = "Underline";
                }
                if (properties.SelectSingleNode("size") != null)
                {
                    radioButton.Content.StackPanel.TextBlock.FontSize = Convert.ToInt32(properties.SelectSingleNode("size").InnerText);
                }
            }
            if (properties.SelectSingleNode("icon") != null)
            {
                if (properties.SelectSingleNode("customID") != null)
                {
                    radioButton.Content.StackPanel.FontIcon = new PrototypeGUIElements.FontIcon();
                    radioButton.Content.StackPanel.FontIcon.Glyph = "&#x" + properties.SelectSingleNode("customID").InnerText + ";";
                    radioButton.Content.StackPanel.FontIcon.FontSize = Utils.ResolveIconSize(properties.SelectSingleNode("icon").InnerText);
                }
                else
                {
                    radioButton.Content.StackPanel.Image = new PrototypeGUIElements.Image();
                    radioButton.Content.StackPanel.Image.Source = Utils.ResolveImageSource(properties.SelectSingleNode("icon").InnerText);
                }
            }
            if (properties.SelectSingleNode("state") != null)
            {
                if (properties.SelectSingleNode("state").InnerText == "selected")
                {
                    // IsChecked is a bool for radio buttons, whereas check boxes store it as a
                    // string.
                    radioButton.IsChecked = true;
                }
                if (properties.SelectSingleNode("state").InnerText == "disabled")
                {
                    radioButton.IsEnabled = false;
                }
            }
            return (radioButton);
        }

        /// <summary>
        /// Reads radio button group properties
        /// </summary>
        /// <param name="control"> Current element's control node</param>
        /// <param name="properties"> Current element's properties node</param>
        /// <param name="elements"> List of all elements </param>
        /// <param name="page"> The page to which this element will belong </param>
        public void ReadRadioButtonGroup(XmlNode control, XmlNode properties, List<PrototypeGUIElement> elements, Page page)
        {
            // %20 is turned into a space before splitting, so the marker for an empty choice, ( )
            // encoded as %28 %29, can be matched with a literal space. Lines are split at encoded
            // newlines.
            String[] text = (properties.SelectSingleNode("text").InnerText.Replace("%20", " ").Replace("%0A", ";").Split(';'));

            // hrefs starts empty, so the index check in the loop needs no null test when the
            // property is missing.
            string[] hrefs = new string[0];

            RadioButtonGroup radioButtonGroup = new RadioButtonGroup();
            RadioButton radioButton = new RadioButton();
            Boolean first = true;
            // One counter id is taken before the loop and used in every button's GroupName, so all
            // buttons of this control share the same Group name.
            int count = counter.GetId();

            if (properties.SelectSingleNode("hrefs") != null)
            {
                // hrefs are separated by commas once %2C is decoded. They line up with text lines
                // by index, including lines that carry no marker.
                hrefs = (properties.SelectSingleNode("hrefs").InnerText.Replace("%2C", ",").Split(','));

            }
            for (int i = 0; i < text.Length; i++)
            {
                // Only lines holding (o), ( ) or (-) become buttons. Other lines are skipped, but
                // they still count in i, so they leave a gap in the layout and use up an href
                // slot.
                if (text[i].Contains("%28o%29") || text[i].Contains("%28 %29") || text[i].Contains("%28-%29"))
                {
                    RadioButton newRadioButton = new RadioButton();
                    // ReadBasicElement gives each button its own counter id and href. The margin,
                    // size and BalsamiqId it sets are overwritten below.
                    ReadBasicElement(newRadioButton, control, properties, page);
                    if (first)
                    {
                        radioButton = newRadioButton;
                        first = false;
                    }
                    else
                    {
                        newRadioButton.BalsamiqId = -1;
                    }
                    newRadioButton.Name = "RadioButton" + newRadioButton.Id;
                    radioButtonGroup.RadioButtons.Add(newRadioButton);
                    newRadioButton.Group = radioButtonGroup;
                    newRadioButton.LineNumber = i;
                    // Width and Height of -1 replace the sizes computed by ReadBasicElement.
                    newRadioButton.Width = -1;
                    newRadioButton.Height = -1;
                    int posX = Convert.ToInt32(control.Attributes.GetNamedItem("x").Value);
                    int posY = Convert.ToInt32(control.Attributes.GetNamedItem("y").Value) + (30 * i);
                    newRadioButton.Margin = posX + "," + posY + ",0,0";
                    TextBlock textBlock = new TextBlock();
                    newRadioButton.GroupName = "Group" + count;
                    // Every button of the group carries the control's controlID as BalsamiqId.
                    newRadioButton.BalsamiqId = Convert.ToInt32(control.Attributes.GetNamedItem("controlID").Value);
                    if (text[i].Contains("%28o%29"))
                    {
                        newRadioButton.IsChecked = true;
                        // Only (o) checks a button. ( ) and (-) both leave it unchecked, and their
                        // markers are simply removed.
                        text[i] = text[i].Replace("%28o%29", "");
                    }
                    else if (text[i].Contains("%28 %29") || text[i].Contains("%28-%29"))
                    {
                        text[i] = text[i].Replace("%28 %29", "");
                        text[i] = text[i].Replace("%28-%29", "");
                    }
                    // Text wrapped in dashes after marker removal marks a disabled choice. Trim
                    // removes every leading and trailing dash, so -Off- becomes Off.
                    if (text[i].StartsWith("-") && text[i].EndsWith("-"))
                    {
                        newRadioButton.IsEnabled = false;
                        text[i] = text[i].Trim('-');
                    }
                    else
                    {
                        newRadioButton.IsEnabled = true;
                    }

                    if (properties.SelectSingleNode("size") != null)
                    {
                        textBlock.FontSize = Convert.ToInt32(properties.SelectSingleNode("size").InnerText);

                    }
                    if (properties.SelectSingleNode("color") != null)
                    {
                        textBlock.Foreground = "#" + Convert.ToInt32(properties.SelectSingleNode("color").InnerText).ToString("X6");
                    }
                    if (properties.SelectSingleNode("bold") != null)
                    {
                        textBlock.FontWeight = "Bold";
                    }
                    if (properties.SelectSingleNode("italic") != null)
                    {
                        textBlock.FontStyle = "Italic";
                    }
                    if (properties.SelectSingleNode("underline") != null)
                    {
                        textBlock.TextDecorations = "Underline";
                    }
                    // Lines past the end of hrefs have no link.
                    if (i < hrefs.Length && hrefs[i] != "")
                    {
                        // A linked button gets both the href and a Checked handler named after its
                        // own counter id.
                        newRadioButton.Href = Utils.PrepareAttributeForCSSerialization("Href", hrefs[i]);
                        newRadioButton.Checked = "Handler" + newRadioButton.Id;
                    }
                    // The degree sign is handled as in ReadLabel, and then the text is
                    // percent-decoded.
                    textBlock.Text = Uri.UnescapeDataString(text[i].Replace("%B0", "°"));
                    newRadioButton.Content = new Content();
                    newRadioButton.Content.StackPanel = new PrototypeGUIElements.StackPanel();
                    newRadioButton.Content.StackPanel.TextBlock = textBlock;

                    elements.Add(newRadioButton);

                }
            }
            radioButton.Group = radioButtonGroup;
        }

        /// <summary>
        /// Reads checkbox group properties
        /// </summary>
        /// <param name="control"> Current element's control node</param>
        /// <param name="properties"> Current element's properties node</param>
        /// <param name="elements"> List of all elements </param>
        /// <param name="page"> The page to which this element will belong </param>
        public void ReadCheckBoxGroup(XmlNode control, XmlNode properties, List<PrototypeGUIElement> elements, Page page)
        {
            // Check box lines use bracket markers [x], [ ] and [-], encoded as %5Bx%5D, %5B %5D
            // and %5B-%5D. These are matched after %20 has become a space.
            String[] text = (properties.SelectSingleNode("text").InnerText.Replace("%20", " ").Replace("%0A", ";").Split(';'));

            string[] hrefs = new string[0];

            PrototypeGUIElements.CheckBoxGroup checkBoxGroup = new PrototypeGUIElements.CheckBoxGroup();
            PrototypeGUIElements.CheckBox checkBox = new PrototypeGUIElements.CheckBox();
            Boolean first = true;

            if (properties.SelectSingleNode("hrefs") != null)
            {
                // As in radio groups, hrefs are matched to text lines by index after %2C is
                // decoded.
                hrefs = (properties.SelectSingleNode("hrefs").InnerText.Replace("%2C", ",").Split(','));
            }
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i].Contains("%5Bx%5D") || text[i].Contains("%5B %5D") || text[i].Contains("%5B-%5D"))
                {
                    PrototypeGUIElements.CheckBox newCheckBox = new PrototypeGUIElements.CheckBox();
                    // Each box gets its own counter id from ReadBasicElement. Only the first box
                    // keeps the control's controlID, and later boxes get -1.
                    ReadBasicElement(newCheckBox, control, properties, page);
                    if (first)
                    {
                        checkBox = newCheckBox;
                        first = false;
                    }
                    else
                    {
                        newCheckBox.BalsamiqId = -1;
                    }
                    checkBoxGroup.CheckBoxes.Add(newCheckBox);
                    newCheckBox.Name = "CheckBox" + newCheckBox.Id;
                    newCheckBox.Width = -1;
                    newCheckBox.Height = -1;
                    int posX = Convert.ToInt32(control.Attributes.GetNamedItem("x").Value);
                    // Boxes use the same 30-pixel stacking by line index as radio groups, with
                    // right and bottom margin parts of 0.
                    int posY = Convert.ToInt32(control.Attributes.GetNamedItem("y").Value) + (30 * i);
                    newCheckBox.Margin = posX + "," + posY + ",0,0";
                    TextBlock textBlock = new TextBlock();
                    // The three markers map to the string values true, false and {x:Null}; the
                    // last is XAML for an indeterminate box.
                    if (text[i].Contains("%5Bx%5D"))
                    {
                        newCheckBox.IsChecked = "true";
                        text[i] = text[i].Replace("%5Bx%5D", "");
                    }
                    else if (text[i].Contains("%5B %5D"))
                    {
                        newCheckBox.IsChecked = "false";
                        text[i] = text[i].Replace("%5B %5D", "");
                    }
                    else if (text[i].Contains("%5B-%5D"))
                    {
                        newCheckBox.IsChecked = "{x:Null}";
                        text[i] = text[i].Replace("%5B-%5D", "");
                    }
                    // Dash-wrapped text after marker removal disables the box, and all leading and
                    // trailing dashes are trimmed.
                    if (text[i].StartsWith("-") && text[i].EndsWith("-"))
                    {
                        newCheckBox.IsEnabled = false;
                        text[i] = text[i].Trim('-');
                    }
                    else
                    {
                        newCheckBox.IsEnabled = true;
                    }

                    if (properties.SelectSingleNode("size") != null)
                    {
                        textBlock.FontSize = Convert.ToInt32(properties.SelectSingleNode("size").InnerText);

                    }
                    if (properties.SelectSingleNode("color") != null)
                    {
                        textBlock.Foreground = "#" + Convert.ToInt32(properties.SelectSingleNode("color").InnerText).ToString("X6");
                    }
                    if (properties.SelectSingleNode("bold") != null)
                    {
                        textBlock.FontWeight = "Bold";
                    }
                    if (properties.SelectSingleNode("italic") != null)
                    {
                        textBlock.FontStyle = "Italic";
                    }
                    if (properties.SelectSingleNode("underline") != null)
                    {
                        textBlock.TextDecorations = "Underline";
                    }
                    // Lines past the end of hrefs, or with an empty entry, get no link and no
                    // Checked handler.
                    if (i < hrefs.Length && hrefs[i] != "")
                    {
                        newCheckBox.Href = Utils.PrepareAttributeForCSSerialization("Href", hrefs[i]);
                        newCheckBox.Checked = "Handler" + newCheckBox.Id;
                    }
                    textBlock.Text = Uri.UnescapeDataString(text[i].Replace("%B0", "°"));
                    newCheckBox.Content = new Content();
                    newCheckBox.Content.StackPanel = new PrototypeGUIElements.StackPanel();
                    newCheckBox.Content.StackPanel.TextBlock = textBlock;

                    elements.Add(newCheckBox);
                }
            }
            // Only the first box is given a reference to the group object. All boxes are listed in
            // checkBoxGroup.CheckBoxes.
            checkBox.Group = checkBoxGroup;
        }

        /// <summary>
        /// Reads Canvas (rectangle) properties
        /// </summary>
        /// <param name="control"> Current element's control node</param>
        /// <param name="properties"> Current element's properties node</param>
        /// <param name="page"> The page to which this element will belong </param>
        public Border ReadRectangle(XmlNode control, XmlNode properties, Page page)
        {
            Border border = new Border();
            ReadBasicElement(border, control, properties, page);

            border.Name = "Border" + border.Id;

            // A white background is set first, so a rectangle without a color property still gets
            // one.
            border.Background = new Background();
            border.Background.SolidColorBrush = new PrototypeGUIElements.SolidColorBrush();
            border.Background.SolidColorBrush.Color = "#FFFFFF";
            if (properties != null)
            {
                if (properties.SelectSingleNode("color") != null)
                {
                    SolidColorBrush solidColorBrush = new PrototypeGUIElements.SolidColorBrush();
                    // A color of "0" becomes explicit black.
                    if (properties.SelectSingleNode("color").InnerText != "0")
                    {
                        solidColorBrush.Color = "#" + Convert.ToInt32(properties.SelectSingleNode("color").InnerText).ToString("X6");
                    }
                    else
                    {
                        solidColorBrush.Color = "#000000";
                    }
                    // backgroundAlpha is read only together with color. An alpha without a color
                    // keeps the default white brush.
                    if (properties.SelectSingleNode("backgroundAlpha") != null)
                    {
                        solidColorBrush.Opacity = Convert.ToDouble(properties.SelectSingleNode("backgroundAlpha").InnerText, CultureInfo.InvariantCulture);
                    }
                    border.Background = new Background();
                    border.Background.SolidColorBrush = solidColorBrush;
                }
                if (properties.SelectSingleNode("verticalScrollbar") != null)
                {
                    // verticalScrollbar must read True or False in any letter case, or
                    // Convert.ToBoolean throws FormatException.
                    border.VerticalScrollbar = Convert.ToBoolean(properties.SelectSingleNode("verticalScrollbar").InnerText);
                }
                if (properties.SelectSingleNode("href") != null)
                {
                    border.PointerPressed = "Handler" + border.Id;
                }
                if (properties.SelectSingleNode("borderColor") != null)
                {
                    border.BorderBrush = "#" + Convert.ToInt32(properties.SelectSingleNode("borderColor").InnerText).ToString("X6");
                }
                if (properties.SelectSingleNode("borderStyle") != null)
                {
                    if (properties.SelectSingleNode("borderStyle").InnerText == "roundedSolid")
                    {
                        // roundedSolid gives a fixed corner radius of 25.
                        border.CornerRadius = 25;
                    }
                    if (properties.SelectSingleNode("borderStyle").InnerText == "none")
                    {
                        // none clears the border in two ways: the "#0" brush value and a zero
                        // thickness on all four sides.
                        border.BorderBrush = "#0";
                        border.BorderThickness = "0,0,0,0";
                    }
                }
            }
            return (border);
        }

        /// <summary>
        /// Reads TextArea properties
        /// </summary>
        /// <param name="control"> Current element's control node</param>
        /// <param name="properties"> Current element's properties node</param>
        /// <param name="page"> The page to which this element will belong </param>
        public PrototypeGUIElements.TextBox ReadTextArea(XmlNode control, XmlNode properties, Page page)
        {
            PrototypeGUIElements.TextBox textBox = new PrototypeGUIElements.TextBox();
            ReadBasicElement(textBox, control, properties, page);

            textBox.Name = "TextBox" + textBox.Id;

            // As in ReadTextInput, the background objects are created when either color or
            // backgroundAlpha is present, because both writes below go through
            // Background.SolidColorBrush.
            if (properties.SelectSingleNode("color") != null || properties.SelectSingleNode("backgroundAlpha") != null)
            {
                textBox.Background = new Background();
                textBox.Background.SolidColorBrush = new PrototypeGUIElements.SolidColorBrush();
            }
                
            if (properties.SelectSingleNode("color") != null)
            {
                textBox.Background.SolidColorBrush.Color = "#" + Convert.ToInt32(properties.SelectSingleNode("color").InnerText).ToString("X6");
            }

            if (properties.SelectSingleNode("backgroundAlpha") != null)
            {
                textBox.Background.SolidColorBrush.Opacity = Convert.ToDouble(properties.SelectSingleNode("backgroundAlpha").InnerText, CultureInfo.InvariantCulture);
            }
            if (properties.SelectSingleNode("text") != null)
            {
                // The degree sign is replaced before decoding, as in ReadLabel.
                textBox.Text = Uri.UnescapeDataString(properties.SelectSingleNode("text").InnerText.Replace("%B0", "°"));
            }
            if (properties.SelectSingleNode("bold") != null)
            {
                textBox.FontWeight = "Bold";
            }
            if (properties.SelectSingleNode("italic") != null)
            {
                textBox.FontStyle = "Italic";
            }
            if (properties.SelectSingleNode("underline") != null)
            {
                // underline is parsed as a boolean, as in ReadTextInput, so text other than True
                // or False throws FormatException.
                textBox.Underline = Convert.ToBoolean(properties.SelectSingleNode("underline").InnerText);
            }
            if (properties.SelectSingleNode("size") != null)
            {
                textBox.FontSize = Convert.ToInt32(properties.SelectSingleNode("size").InnerText);
            }
            if (properties.SelectSingleNode("align") != null)
            {
                textBox.TextAlignment = properties.SelectSingleNode("align").InnerText;
            }
            
            if (properties.SelectSingleNode("borderColor") != null)
            {
                textBox.BorderBrush = "#" + Convert.ToInt32(properties.SelectSingleNode("borderColor").InnerText).ToString("X6");
            }
            if (properties.SelectSingleNode("textColor") != null)
            {
                textBox.Foreground = "#" + Convert.ToInt32(properties.SelectSingleNode("textColor").InnerText).ToString("X6");
            }
            if (properties.SelectSingleNode("verticalScrollbar") != null)
            {
                // verticalScrollbar maps to Scrollbar on the text box and is parsed as a boolean.
                textBox.Scrollbar = Convert.ToBoolean(properties.SelectSingleNode("verticalScrollbar").InnerText);
            }
            // Text areas always wrap; text inputs leave TextWrapping unset.
            textBox.TextWrapping = "Wrap";

            return (textBox);
        }

        /// <summary>
        /// Reads Symbol properties
        /// </summary>
        /// <param name="control"> Current element's control node</param>
        /// <param name="properties"> Current element's properties node</param>
        /// <param name="page"> The page to which this element will belong </param>
        public UserControlPlaceHolder ReadComponent(XmlNode control, XmlNode properties, Page page)
        {
            log.Info("Reading Symbol");
            UserControlPlaceHolder userControlPlaceHolder = new UserControlPlaceHolder();
            ReadBasicElement(userControlPlaceHolder, control, properties, page);

            XmlNode controlProperties = control.SelectSingleNode("controlProperties");
            XmlNodeList overrides = null;
            // controlProperties/src is required. The symbol name is the part after the last #.
            // With no #, LastIndexOf returns -1 and the whole src is kept. For example, lib#Header
            // gives Header.
            string sym = control.SelectSingleNode("controlProperties").SelectSingleNode("src").InnerText;
            userControlPlaceHolder.Name = sym.Substring(sym.LastIndexOf('#') + 1);


            if (controlProperties != null)
            {
                // Each override names a part of the symbol by controlID, either as two numbers
                // joined by a colon or as a single number.
                overrides = controlProperties.SelectNodes("override");

                if (overrides.Count > 0)
                {
                    foreach (XmlNode over in overrides)
                    {
                        string targetID = over.Attributes.GetNamedItem("controlID").InnerText;
                        string[] targetIDSplit = targetID.Split(':');
                        // The symbol is looked up by the placeholder's name once per override.
                        // When CC.FindUserControlByName returns null, that override is skipped.
                        UserControl userControl = CC.FindUserControlByName(userControlPlaceHolder.Name, UserControls);

                        if (userControl == null)
                        {
                            continue;
                        }
                        PrototypeGUIElement target = null;
                        // Two parts are passed to CC.FindElementByBalsamiqID as written. A single
                        // part is passed with -1 in the first position, except a single -1, which
                        // is skipped. For example, 12:7 passes 12 and 7, while 7 passes -1 and 7.
                        if (targetIDSplit.Length == 2)
                        {
                            target = CC.FindElementByBalsamiqID(Convert.ToInt32(targetIDSplit[0]), Convert.ToInt32(targetIDSplit[1]), userControl);
                        }
                        else
                        {
                            //do not add child
                            if (Convert.ToInt32(targetIDSplit[0]) == -1)
                            {
                                continue;
                            }
                            else
                            {
                                target = CC.FindElementByBalsamiqID(-1, Convert.ToInt32(targetIDSplit[0]), userControl);
                            }
                        }
                        if (target != null)
                        {
                            // Only overrides whose target was found reach
                            // CC.MarkChangableAttributes, along with the override node, this
                            // placeholder and the symbol.
                            CC.MarkChangableAttributes(target, over, userControlPlaceHolder, userControl);
                        }

                    }
                }
            }
            // The placeholder gets the reader's shared UserControls list itself, so it also sees
            // symbols appended after this call.
            userControlPlaceHolder.Symbols = UserControls;

            return (userControlPlaceHolder);
        }
        # endregion
    }
}
