/*
 * Compares one placed instance of a reusable component, read from an XML node, with the matching
 * element of the component's definition. For each value the instance supplies, it hands a new
 * value, an old value, the element, the placeholder and an override name to
 * Utils.PrepareUCOverridePropertyData. MarkChangableAttributes is the entry point. It works out
 * the element type from the element name, runs the shared geometry check, and then runs a
 * type-specific check that may also estimate a larger size or add helper borders and labels to the
 * component canvas. Group elements are matched line by line to their members. The lookup methods
 * return the first match, or log an error and return null.
 */
using PrototypeGUIElements;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ProtypeTrynsformerWPF.Support
{
    /// <summary>
    /// Compares each placed instance of a reusable screen component with the component's own
    /// definition and records every differing property through Utils.PrepareUCOverridePropertyData,
    /// so that per-instance overrides can be generated later. Several checks also add helper
    /// elements (borders, labels, content panels) to the component's canvas so that an override has
    /// a target to point at.
    /// </summary>
    class UIComponentComparator
    {

        /// <summary>
        /// A single logger shared by every instance of the class and named after the declaring
        /// type. Failed lookups are logged as errors, each dispatched element type as info, and
        /// unrecognised types as warnings.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// This method try to find a matching user control within a list of user control using the on the given name
        /// </summary>
        /// <param name="Name">Name of the sought usercontrol</param>
        /// <param name="controls">List of user controls</param>
        /// <returns>
        /// Returns the user control, if it was found, otherwise returns null
        /// </returns>
        public UserControl FindUserControlByName(String Name, List<UserControl> controls)
        {
            // The first control whose name matches exactly (case-sensitive) wins.
            foreach (UserControl item in controls)
            {
                // String.Equals with one argument is an ordinal, case-sensitive comparison, so a
                // control named "Header" does not match a request for "header". Callers must pass
                // the exact spelling stored on the control.
                if (item.Name.Equals(Name))
                {
                    // Returning from inside the loop stops at the first match in list order. If
                    // two controls share a name, the later one can never be found through this
                    // method.
                    return item;

                }
            }
            // No match is logged as an error and null is returned. Callers must handle null.
            log.Error("There is no match for given name.");
            // This is reached when the list is empty or nothing matches. Both cases log the same
            // error and return null, and nothing is thrown.
            return null;

        }

        /// <summary>
        /// This method try to find a matching user control within a list of user control using the on the given Balsamiq ID
        /// </summary>
        /// <param name="Id">The given Balsamiq ID</param>
        /// <param name="controls">List of user controls</param>
        /// <returns>
        /// Returns the user control, if it was found, otherwise returns null
        /// </returns>
        public UserControl FindUserControlByBalsamiqID(int Id, List<UserControl> controls)
        {
            // A linear scan in list order. Ids are compared as plain integers, so zero or negative
            // ids are matched like any other value.
            foreach (UserControl item in controls)
            {
                // The first control with that id wins.
                if (item.BalsamiqID == Id)
                {
                    // The early return keeps the first of several controls that carry the same id.
                    // Any duplicates later in the list are never returned.
                    return item;

                }
            }
            // Logging and returning null is the only failure signal. Callers that dereference the
            // result must test for null first.
            log.Error("There is no match given id.");
            return null;

        }

        /// <summary>
        /// This method try to find a matching userControl element within a user control using the on the given Balsamiq ID and the group ID if the user control is a part of a group
        /// </summary>
        /// <param name="GroupId">Group ID of the sought element</param>
        /// <param name="Id">The given Balsamiq ID</param>
        /// <param name="uc">The user control where we look for the element</param>
        /// <returns>
        /// Returns the UserControlElement, if it was found, otherwise returns null
        /// </returns>
        public PrototypeGUIElement FindElementByBalsamiqID(int GroupId, int Id, UserControl uc)
        {

            // Both the Balsamiq id and the group id must match. Elements outside a group need the
            // same group id as the one passed in.
            foreach (PrototypeGUIElement item in uc.Canvas.Elements)
            {
                // The canvas is scanned in insertion order, so the helper borders and labels that
                // the icon and image checks append come after the definition's own elements. They
                // are reached only if no earlier element has the same id pair.
                if (item.BalsamiqId == Id && item.GroupId == GroupId)
                {
                    // When two elements share both the Balsamiq id and the group id, the first one
                    // on the canvas is returned and the rest are never reached.
                    return item;
                }
            }
            // Both ids are written into the error so that a failed lookup can be traced to a
            // specific group member. The method then returns null like the other lookups.
            log.Error("There is no match for given ID: " + Id+ " given group ID: "+GroupId);
            return null;
        }

        /// <summary>
        /// This method decides what functions should it call to resolve UIComponents if there is any changes between the UserControlInstance and the userControl.
        /// Since the Elements within UserControlInstances are just change proxies they have element type like TextBox, from this we can decide what functions to call or not. 
        /// For example: If we have Button and we have the corresponding 'change proxy' in the UserControlInstance we need to check the Text attribute of the element if it is not equal with the actual value of the text bound on the root UserControl Button.Text we need to call the checkButtonChanges().
        /// 
        /// As soon as we recognize any difference between the two Element we call the prepareUCOverridePropertyData() method which will mark the Element, so the compareUserControls() method will create all neccessary Xmls for the UserControl instances.
        /// </summary>
        /// <param name="el">Root UserControl's element which we using as reference</param>
        /// <param name="ctrProp">UserControlInstance's element which we looking for changes</param>
        /// <param name="UCPlaceholder">UCPlaceholder is needed since we use prepareUCOverridePropertyData() which self handle the mark process</param>
        public void MarkChangableAttributes(PrototypeGUIElement el, XmlNode ctrProp, UserControlPlaceHolder UCPlaceholder, UserControl uc)
        {


            // Matching naming convention, we can resolve the object type
            string typeCheck = el.Name.Replace("" + el.Id, "");


            // We add an excpetion in case of RadioButtonGroup and CheckBoxGroup due to the usage of different syntax - the deelement and the deelement group has the same name
            if (el is RadioButton && ((RadioButton)el).Group != null) typeCheck = "RadioButtonGroup";
            // A check box that belongs to a group is also rerouted to the group case. Its own
            // position and size are then not compared by the basic check below.
            if (el is CheckBox && ((CheckBox)el).Group != null) typeCheck = "CheckBoxGroup";

            // The element type comes from the element name with its numeric Id removed, e.g. Name
            // "Button12" with Id 12 gives "Button". Group members are rerouted to the group cases
            // above, because a group and its members share the same name pattern.
            switch (typeCheck)
            {
                // Every single-element case calls CheckBasicElementChanges before its type check.
                // The basic check records the margin entry that the icon and image checks later
                // read from ChangableProperties.
                case "Button":
                    log.Info("Checking Button");
                    CheckBasicElementChanges(el, ctrProp, UCPlaceholder, uc);
                    // The cast relies on the name-derived type matching the element's class. An
                    // element whose name reduces to "Button" but is another class would raise
                    // InvalidCastException here.
                    CheckButtonChanges((Button)el, ctrProp, UCPlaceholder);
                    break;

                // For a text box, the type check compares text, font, colours, border style and
                // state. It also estimates a larger size when longer text or a bigger font needs
                // room.
                case "TextBox":
                    log.Info("Checking TextBox");
                    CheckBasicElementChanges(el, ctrProp, UCPlaceholder, uc);
                    CheckTextBoxChanges((TextBox)el, ctrProp, UCPlaceholder);
                    break;

                // This case is reached only for check boxes without a Group, because grouped ones
                // were renamed to CheckBoxGroup above.
                case "CheckBox":
                    log.Info("Checking CheckBox");
                    CheckBasicElementChanges(el, ctrProp, UCPlaceholder, uc);
                    CheckCheckBoxChanges((CheckBox)el, ctrProp, UCPlaceholder,uc);
                    break;

                // This case is reached only for a radio button without a Group. Grouped radio
                // buttons take the RadioButtonGroup case instead.
                case "RadioButton":
                    log.Info("Checking RadioButton");
                    CheckBasicElementChanges(el, ctrProp, UCPlaceholder, uc);
                    CheckRadioButtonChanges((RadioButton)el, ctrProp, UCPlaceholder, uc);
                    break;

                // Combo boxes get no width or height estimate. Only state, border colour and the
                // item list are compared, and item text replaces the whole list.
                case "ComboBox":
                    log.Info("Checking ComboBox");
                    CheckBasicElementChanges(el, ctrProp, UCPlaceholder, uc);
                    CheckComboBoxChanges((ComboBox)el, ctrProp, UCPlaceholder);
                    break;

                case "Image":
                    log.Info("Checking Image");
                    // The order matters here. CheckImageChanges takes the moved position for the
                    // image's helper border from the Margin entry that the basic check has just
                    // recorded.
                    CheckBasicElementChanges(el, ctrProp, UCPlaceholder, uc);
                    CheckImageChanges((Image)el, ctrProp, UCPlaceholder, uc);
                    break;

                // A slanted textOrientation affects both calls. The basic check shifts the
                // recorded top margin by 70, and CheckTextBlockChanges records the orientation as
                // the rotation Angle.
                case "TextBlock":
                    log.Info("Checking TextBlock");
                    CheckBasicElementChanges(el, ctrProp, UCPlaceholder, uc);
                    CheckTextBlockChanges((TextBlock)el, ctrProp, UCPlaceholder);
                    break;

                // Border instances are compared for background colour and alpha, border colour and
                // border style. Alpha is read only inside the colour branch of the type check.
                case "Border":
                    log.Info("Checking Border");
                    CheckBasicElementChanges(el, ctrProp, UCPlaceholder, uc);
                    CheckBorderChanges((Border)el, ctrProp, UCPlaceholder);
                    break;

                // The element is cast to FontIcon, the class that carries Glyph, FontSize and the
                // optional helper Border and Label used by the icon check.
                case "Icon":
                    log.Info("Checking Icon");
                    CheckBasicElementChanges(el, ctrProp, UCPlaceholder, uc);
                    CheckIconChanges((FontIcon)el, ctrProp, UCPlaceholder, uc);
                    break;
                // Group cases skip CheckBasicElementChanges. Their changes are spread over the
                // group members by index, so no single margin or size applies.
                case "RadioButtonGroup":
                    log.Info("Checking Icon");
                    // No basic geometry is compared for a group, so moving or resizing a grouped
                    // instance records no Margin, Width or Height override. Only member states,
                    // texts, styles and links are handled.
                    CheckRadioButtonGroupChanges((RadioButton)el, ctrProp, UCPlaceholder, uc);
                    break;

                case "CheckBoxGroup":
                    log.Info("Checking Icon");
                    // Whichever member is passed in, the whole check box group is processed
                    // through its Group.CheckBoxes list. Each call therefore covers every member.
                    CheckCheckBoxGroupChanges((CheckBox)el, ctrProp, UCPlaceholder, uc);
                    break;
                default:
                    // Names that reduce to no known type fall here and record nothing. For
                    // example, Name "Label3" with Id 3 gives "Label", which no case handles.
                    log.Warn("Unrecognizable element");
                    break;

            }
        }

        /// <summary>
        /// Records what all single elements share: margin from the x and y attributes, width and
        /// height from w and h (or from the measured sizes when no explicit ones exist), stacking
        /// order from zOrder, and a link from the href child node. Position and size are attributes
        /// of the instance node, while href is a child element.
        /// </summary>
        private void CheckBasicElementChanges(PrototypeGUIElement element, XmlNode ctrProp, UserControlPlaceHolder UCPlaceholder,UserControl uc)
        {
            //Margin
            if (ctrProp.Attributes.GetNamedItem("x") != null && ctrProp.Attributes.GetNamedItem("y") != null)
            {
                // The element Margin is stored as "x,y,right,bottom". Only the first two parts are
                // parsed. int.Parse throws if either part is not an integer.
                string[] MarginStringValues = element.Margin.Split(',');
                // Only the left and top parts of the stored margin are needed to detect a move.
                // The right and bottom parts are recomputed from the design size when an override
                // is built.
                int ElementMarginX = int.Parse(MarginStringValues[0]);
                int ElementMarginY = int.Parse(MarginStringValues[1]);
                // The margin override is built only when x or y differs from the stored margin.
                // Width, height and zOrder below are passed whenever they are present, without a
                // comparison here.
                if (Convert.ToInt32(ctrProp.Attributes.GetNamedItem("x").InnerText) != ElementMarginX
                    || Convert.ToInt32(ctrProp.Attributes.GetNamedItem("y").InnerText) != ElementMarginY)
                {

                    // The instance coordinates replace the parsed ones, so the right and bottom
                    // margins and the slanted shift below start from the new position.
                    ElementMarginX = Convert.ToInt32(ctrProp.Attributes.GetNamedItem("x").InnerText);
                    ElementMarginY = Convert.ToInt32(ctrProp.Attributes.GetNamedItem("y").InnerText);
                    if (ctrProp.SelectSingleNode("textOrientation") != null)
                    {
                        if (ctrProp.SelectSingleNode("textOrientation").InnerText == "slanted")
                        {
                            // A slanted text orientation shifts the stored Y down by 70 before the
                            // override is built, so the recorded top margin differs from the raw
                            // mockup y.
                            ElementMarginY += 70;
                        }
                    }
                    // Right and bottom margins are measured from the component's design size. For
                    // example, DesignWidth 800 with x 120 gives a right margin of 680, and
                    // DesignHeight 600 with y 50 gives a bottom margin of 550.
                    int ElementRightMargin = uc.DesignWidth - ElementMarginX;
                    // The bottom margin uses the shifted top. For example, y 40 with slanted
                    // orientation gives a top of 110, and with DesignHeight 600 a bottom of 490.
                    // An x or y beyond the design size gives a negative right or bottom margin,
                    // e.g. x 900 with DesignWidth 800 gives -100.
                    int ElementBottomMargin = uc.DesignHeight - ElementMarginY;
                    // The override name joins the element name and the property, e.g.
                    // "Button12Margin". The value string has four comma-separated parts in left,
                    // top, right, bottom order.
                    Utils.PrepareUCOverridePropertyData(
                        "Thickness",
                        "Margin",
                        ElementMarginX + "," + ElementMarginY + "," + ElementRightMargin + "," + ElementBottomMargin,
                        element.Margin,
                        element,
                        UCPlaceholder,
                        element.Name + "Margin"
                        );



                }

            }
            //Width
            if (ctrProp.Attributes.GetNamedItem("w") != null)
            {
                // A width of "-1" means the mockup left the width automatic, so no width override
                // is recorded.
                if (ctrProp.Attributes.GetNamedItem("w").InnerText != "-1")
                {
                    // The raw w text goes to the helper as the new width, with the element's
                    // current Width as text for the old value. Only the literal "-1" is filtered
                    // out, so any other text is passed unchanged.
                    Utils.PrepareUCOverridePropertyData(
                        "int",
                        "Width",
                        ctrProp.Attributes.GetNamedItem("w").InnerText,
                        element.Width.ToString(),
                        element,
                        UCPlaceholder,
                        element.Name + "Width"
                        );
                }
            }
            // Height
            if (ctrProp.Attributes.GetNamedItem("h") != null)
            {
                // Same rule as for width: "-1" leaves the height automatic and records nothing,
                // and any other h text is passed as the new Height.
                if (ctrProp.Attributes.GetNamedItem("h").InnerText != "-1")
                {
                    Utils.PrepareUCOverridePropertyData(
                        "int",
                        "Height",
                        ctrProp.Attributes.GetNamedItem("h").InnerText,
                        element.Height.ToString(),
                        element,
                        UCPlaceholder,
                        element.Name + "Height"
                        );
                }
            }
            // Textblock measure width

            if (ctrProp.Attributes.GetNamedItem("w") == null && ctrProp.Attributes.GetNamedItem("measuredW") != null)
            {

                // measuredW is used only when the w attribute is missing entirely. A w of "-1"
                // blocks both the explicit width above and this measured width, because this test
                // asks for a null attribute.
                Utils.PrepareUCOverridePropertyData(
                "int",
                "Width",
                ctrProp.Attributes.GetNamedItem("measuredW").InnerText,
                element.Width.ToString(),
                element,
                UCPlaceholder,
                element.Name + "Width"
                );
            }

            // Textblock measure height

            if (ctrProp.Attributes.GetNamedItem("h") == null && ctrProp.Attributes.GetNamedItem("measuredH") != null)
            {
                // The measured height follows the same rule. It applies only when no h attribute
                // exists, so an explicit "-1" suppresses it.
                Utils.PrepareUCOverridePropertyData(
                    "int",
                    "Height",
                    ctrProp.Attributes.GetNamedItem("measuredH").InnerText,
                    element.Height.ToString(),
                    element,
                    UCPlaceholder,
                    element.Name + "Height"
                    );
            }

            // Z-Index

            if (ctrProp.Attributes.GetNamedItem("zOrder") != null)
            {
                // zOrder becomes ZIndex whenever present, even if it matches the definition's
                // value. Old and new values are passed as text.
                Utils.PrepareUCOverridePropertyData(
                    "Int32",
                    "ZIndex",
                    ctrProp.Attributes.GetNamedItem("zOrder").InnerText,
                    element.ZIndex.ToString(),
                    element,
                    UCPlaceholder,
                    element.Name + "ZIndex");
            }

            // Inter-linking href attribute

            if (ctrProp.SelectSingleNode("href") != null)
            {
                //in case of the element has href attribute add the element to the Href markedlist,  and the current href attribute also
                element.IsHrefDepProp = true;
                if (!element.IsActive())
                {
                    element.Href = "Placeholder";
                }
                // The instance link is stored against the element Id. Elements that are not active
                // get the "Placeholder" href first, so that a bindable link property exists on the
                // component.
                UCPlaceholder.OverridenHrefs.Add(element.Id, ctrProp.SelectSingleNode("href").InnerText);
            }
        }

        /// <summary>
        /// Compares the text-related child nodes of an instance with a TextBlock. When the text
        /// gets longer or the font larger and the instance fixes no width or height, it estimates a
        /// new size from the character count and font size. Each estimate is recorded only when it
        /// exceeds the current value.
        /// </summary>
        private void CheckTextBlockChanges(TextBlock textBlock, XmlNode ctrProp, UserControlPlaceHolder UCPlaceholder)
        {
            // On a TextBlock the color node maps to Foreground. The colour text is passed as is,
            // with the current Foreground as the old value.
            if (ctrProp.SelectSingleNode("color") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "SolidColorBrush",
                    "Foreground",
                    ctrProp.SelectSingleNode("color").InnerText,
                    textBlock.Foreground,
                    textBlock,
                    UCPlaceholder,
                    textBlock.Name + "Foreground"
                    );
            }
            // The text override is recorded first. The width estimate that follows compares the
            // new length with the definition's text.
            if (ctrProp.SelectSingleNode("text") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "string",
                    "Text",
                    ctrProp.SelectSingleNode("text").InnerText,
                    textBlock.Text,
                    textBlock,
                    UCPlaceholder,
                    textBlock.Name + "Text"
                    );

                // if we have to change the text, calculate the width of the element be cause the size of the text can be broader than the element's width
                if (ctrProp.SelectSingleNode("text").InnerText.Length > textBlock.Text.Length
                    && (ctrProp.Attributes.GetNamedItem("w") == null || ctrProp.Attributes.GetNamedItem("w").InnerText=="-1"))
                {
                    // A size given on the instance is used for the estimate instead of the
                    // definition's FontSize, because the new text is shown at that size.
                    if (ctrProp.SelectSingleNode("size") != null)
                    {
                        // Estimated text width is half the font size per character. For example,
                        // 12 characters at size 16 give 12 * 16 / 2 = 96. The width is only
                        // raised, never lowered, and only when the instance gives no fixed width.
                        int twl = (ctrProp.SelectSingleNode("text").InnerText.Length) * (Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText)) / 2;
                        // The arithmetic is integer and truncates. For example, 7 characters at
                        // size 13 give 91 / 2 = 45, which is recorded only if the TextBlock is
                        // narrower than 45.
                        if (twl > textBlock.Width)
                        {
                            Utils.PrepareUCOverridePropertyData(
                                "int",
                                "Width",
                                twl+"",
                                textBlock.Width + "",
                                textBlock,
                                UCPlaceholder,
                                textBlock.Name + "Width");
                        }
                    }
                    else
                    {
                        // Without a "size" in the instance, the component's own FontSize drives
                        // the estimate.
                        int twl = (ctrProp.SelectSingleNode("text").InnerText.Length) * textBlock.FontSize / 2;
                        // For example, with FontSize 14 and 9 characters, 9 * 14 / 2 = 63 is
                        // recorded only when the current Width is below 63.
                        if (twl > textBlock.Width)
                        {
                            Utils.PrepareUCOverridePropertyData(
                                "int",
                                "Width",
                                twl + "",
                                textBlock.Width + "",
                                textBlock,
                                UCPlaceholder,
                                textBlock.Name + "Width");
                        }
                    }


                }
            }

            //Attribute changed and set as TextBlock.FontWeight because there is no other class - eg. class Bold, Italic, Underline
            if (ctrProp.SelectSingleNode("bold") != null)
            {
                // The bold node's own text, not a fixed word, is passed to the helper as the new
                // FontWeight, with the TextBlock's current FontWeight as the old value.
                Utils.PrepareUCOverridePropertyData(
                    "FontWeight",
                    "FontWeight",
                    ctrProp.SelectSingleNode("bold").InnerText,
                    textBlock.FontWeight,
                    textBlock,
                    UCPlaceholder,
                    textBlock.Name + "FontWeight"
                    );
            }
            // The italic node's text goes in as the new FontStyle, with the current FontStyle as
            // the old value.
            if (ctrProp.SelectSingleNode("italic") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "FontStyle",
                    "FontStyle",
                    ctrProp.SelectSingleNode("italic").InnerText,
                    textBlock.FontStyle,
                    textBlock,
                    UCPlaceholder,
                    textBlock.Name + "FontStyle"
                    );
            }
            // The underline node's text is passed as the new TextDecorations value.
            if (ctrProp.SelectSingleNode("underline") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "TextDecorations",
                    "TextDecorations",
                    ctrProp.SelectSingleNode("underline").InnerText,
                    textBlock.TextDecorations,
                    textBlock,
                    UCPlaceholder,
                    textBlock.Name + "TextDecorations"
                    );
            }
            // FontSize is recorded whenever size is present. The two checks below only act when
            // the new size is larger, so a smaller font records no height or width change.
            if (ctrProp.SelectSingleNode("size") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "Int32",
                    "FontSize",
                    ctrProp.SelectSingleNode("size").InnerText,
                    textBlock.FontSize + "",
                    textBlock,
                    UCPlaceholder,
                    textBlock.Name + "FontSize"
                    );

                //if we have to change the size, calculate the height be cause the size of the text can be taller than the element's height
                if (Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText) > textBlock.FontSize
                    && (ctrProp.Attributes.GetNamedItem("h") == null || ctrProp.Attributes.GetNamedItem("h").InnerText=="-1"))
                {
                    // Estimated height is the new font size plus 10. For example, size 24 gives
                    // 34, which is applied only if it exceeds the current height.
                    int th = Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText) + 10;
                    // The height only grows. At size 24 the estimate is 34, so a TextBlock already
                    // 40 high gets no Height override.
                    if (th > textBlock.Height)
                    {
                        Utils.PrepareUCOverridePropertyData(
                            "int",
                            "Height",
                            th+"",
                            textBlock.Height + "",
                            textBlock,
                            UCPlaceholder,
                            textBlock.Name + "Height"
                            );
                    }
                }
                //if we have to change the size, calculate the width because the size of the text can be broader than the element's width
                if (Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText) > textBlock.FontSize && (ctrProp.Attributes.GetNamedItem("w") == null || ctrProp.Attributes.GetNamedItem("w").InnerText == "-1"))
                {
                    // The width is re-estimated here only when the text did not grow, because the
                    // text branch above already handled longer text. The same field is not
                    // estimated twice.
                    if (ctrProp.SelectSingleNode("text") != null && !(ctrProp.SelectSingleNode("text").InnerText.Length > textBlock.Text.Length))
                    {
                        // For example, text kept at 6 characters with a new size of 30 gives 6 *
                        // 30 / 2 = 90, recorded only when the TextBlock is narrower.
                        int tw = (ctrProp.SelectSingleNode("text").InnerText.Length) * (Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText)) / 2;
                        if (tw > textBlock.Width)
                        {
                            Utils.PrepareUCOverridePropertyData(
                                "int",
                                "Width",
                                tw+"",
                                textBlock.Width + "",
                                textBlock,
                                UCPlaceholder,
                                textBlock.Name + "Width");
                        }
                    }
                    else if (ctrProp.SelectSingleNode("text") == null)
                    {
                        // With no text override, the component's existing text length is combined
                        // with the new size. For example, 8 characters at size 20 give 80.
                        int tw = (textBlock.Text.Length) * (Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText)) / 2;
                        // This branch reads textBlock.Text.Length, so the definition's TextBlock
                        // is expected to hold text whenever a larger size arrives without a text
                        // override.
                        if (tw > textBlock.Width)
                        {
                            Utils.PrepareUCOverridePropertyData(
                                "int",
                                "Width",
                                tw+"",
                                textBlock.Width + "",
                                textBlock,
                                UCPlaceholder,
                                textBlock.Name + "Width");
                        }
                    }
                }
            }
            // The align text is passed as the new TextAlignment, with the TextBlock's current
            // alignment as the old value.
            if (ctrProp.SelectSingleNode("align") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "TextAlignment",
                    "TextAlignment",
                    ctrProp.SelectSingleNode("align").InnerText,
                    textBlock.TextAlignment,
                    textBlock,
                    UCPlaceholder,
                    textBlock.Name + "TextAlignment"
                    );

            }
            if (ctrProp.SelectSingleNode("textOrientation") != null)
            {

                // The transform objects are created so that the current angle can be read as the
                // old value. After this call the component's TextBlock always carries a
                // RotateTransform.
                if (textBlock.RenderTransform == null)
                {
                    textBlock.RenderTransform = new RenderTransform();
                }
                if (textBlock.RenderTransform.RotateTransform == null)
                {
                    textBlock.RenderTransform.RotateTransform = new RotateTransform();
                }
                // The textOrientation text becomes the new Angle. The old value is the
                // RotateTransform's current Angle, which exists after the two checks above.
                Utils.PrepareUCOverridePropertyData(
                    "int",
                    "Angle",
                    ctrProp.SelectSingleNode("textOrientation").InnerText,
                    textBlock.RenderTransform.RotateTransform.Angle,
                    textBlock,
                    UCPlaceholder,
                    textBlock.Name + "Angle");
            }
        }
        /// <summary>
        /// Compares the state, background colour, icon, text, text style, size and alignment of a
        /// button instance. Icon and text live in a StackPanel inside the button's Content, which
        /// is created on demand. The width grows by 30 plus the text estimate, plus the icon's font
        /// size when an icon node is present, and the height grows to the font size plus 30.
        /// </summary>
        private void CheckButtonChanges(Button button, XmlNode ctrProp, UserControlPlaceHolder UCPlaceholder)
        {
            if (ctrProp.SelectSingleNode("state") != null)
            {
                // Only the "disabled" state is turned into an IsEnabled override. Other button
                // states leave IsEnabled untouched.
                if (ctrProp.SelectSingleNode("state").InnerText == "disabled")
                {
                    // The state word "disabled" itself is passed as the new value, and the
                    // button's IsEnabled converted to text is passed as the old value.
                    Utils.PrepareUCOverridePropertyData(
                        "bool",
                        "IsEnabled",
                        ctrProp.SelectSingleNode("state").InnerText,
                        button.IsEnabled+"",
                        button,
                        UCPlaceholder,
                        button.Name + "IsEnabled"
                        );
                }
            }
            if (ctrProp.SelectSingleNode("color") != null)
            {
                // On a button the color node maps to Background, while on text elements the same
                // node maps to Foreground.
                Utils.PrepareUCOverridePropertyData(
                    "SolidColorBrush",
                    "Background",
                    ctrProp.SelectSingleNode("color").InnerText,
                    button.Background,
                    button,
                    UCPlaceholder,
                    button.Name + "Background"
                    );
            }
            // A content panel is created before icon or text overrides are applied, because both
            // live inside the button's StackPanel.
            if ((ctrProp.SelectSingleNode("icon") != null || ctrProp.SelectSingleNode("text") != null) && button.Content == null)
            {
                button.Content = new Content();
                // Content and StackPanel are created together, so later code can reach the panel
                // whenever Content was null before.
                button.Content.StackPanel = new StackPanel();
            }
            if (ctrProp.SelectSingleNode("icon") != null)
            {
                // The glyph is taken from customID. An "icon" entry without customID records
                // nothing for the button icon.
                if (ctrProp.SelectSingleNode("customID") != null)        //Check if it si an icon element
                {
                    //Sometimes a button has Icon element becaue we replaced an icon with another, so it is a child of a Button


                    if (button.Content.StackPanel.FontIcon == null)
                    {
                        // When the definition had no icon, the old Glyph and FontSize are read
                        // from this freshly created FontIcon.
                        button.Content.StackPanel.FontIcon = new FontIcon();
                    }
                    Utils.PrepareUCOverridePropertyData(
                        "string",
                        "Glyph",
                        ctrProp.SelectSingleNode("customID").InnerText,
                        button.Content.StackPanel.FontIcon.Glyph,
                        button.Content.StackPanel.FontIcon,
                        UCPlaceholder,
                        button.Name + "IconGlyph"
                        );

                    // The raw icon value is converted to a font size first. A size override is
                    // recorded only when it differs from the current icon size.
                    string oldnewFontSize = Utils.PrepareAttributeForUserControlXMLSerialization("FontSize", ctrProp.SelectSingleNode("icon").InnerText);
                    // Convert.ToInt32 throws FormatException if the converted icon size is not a
                    // whole number.
                    if (button.Content.StackPanel.FontIcon.FontSize != Convert.ToInt32(oldnewFontSize))
                    {
                        // The raw icon text, not the converted number, is passed as the new
                        // FontSize. The conversion above only decides whether anything is
                        // recorded.
                        Utils.PrepareUCOverridePropertyData(
                            "Int32",
                            "FontSize",
                            ctrProp.SelectSingleNode("icon").InnerText,
                            button.Content.StackPanel.FontIcon.FontSize + "",
                            button.Content.StackPanel.FontIcon,
                            UCPlaceholder,
                            button.Name + "IconFontSize"
                            );
                    }

                }
            }

            if (ctrProp.SelectSingleNode("text") != null)
            {
                //Sometimes a button has TextBlock element becaue we replaced an icon with text, so it is a child of a Button


                if (button.Content.StackPanel.TextBlock == null)
                {
                    // Content exists at this point because the block above creates it whenever a
                    // text node is present. Only the TextBlock may still be missing.
                    button.Content.StackPanel.TextBlock = new TextBlock();
                }
                Utils.PrepareUCOverridePropertyData(
                    "string",
                    "Text",
                    ctrProp.SelectSingleNode("text").InnerText,
                    button.Content.StackPanel.TextBlock.Text,
                    button.Content.StackPanel.TextBlock,
                    UCPlaceholder,
                    button.Name + "TextBlockText"
                    );
                // The width grows only for longer text and only when w is absent or "-1". The four
                // branches below differ only in which of the icon and size nodes exist.
                if (ctrProp.SelectSingleNode("text").InnerText.Length > button.Content.StackPanel.TextBlock.Text.Length && (ctrProp.Attributes.GetNamedItem("w") == null || ctrProp.Attributes.GetNamedItem("w").InnerText == "-1"))
                {
                    // This branch handles a new size without an icon. The icon branches add the
                    // converted icon size to the estimate.
                    if (ctrProp.SelectSingleNode("size") != null && ctrProp.SelectSingleNode("icon") == null)
                    {
                        // Button width is 30 of padding plus the text estimate. For example, 10
                        // characters at size 14 give 30 + 70 = 100.
                        int twl = 30 + (ctrProp.SelectSingleNode("text").InnerText.Length) * (Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText)) / 2;
                        if (twl > button.Width)
                        {
                            Utils.PrepareUCOverridePropertyData(
                                "int",
                                "Width",
                                twl + "",
                                button.Width + "",
                                button,
                                UCPlaceholder,
                                button.Name + "Width"
                                );
                        }
                    }
                    else if (ctrProp.SelectSingleNode("icon") != null && ctrProp.SelectSingleNode("size") != null)
                    {
                        string oldnewFontSizeW = Utils.PrepareAttributeForUserControlXMLSerialization("FontSize", ctrProp.SelectSingleNode("icon").InnerText);
                        // With an icon, the icon's font size is added as well. For example, icon
                        // size 16, 10 characters and size 14 give 30 + 16 + 70 = 116.
                        int twl = 30 + Convert.ToInt32(oldnewFontSizeW) + (ctrProp.SelectSingleNode("text").InnerText.Length) * (Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText)) / 2;
                        if (twl > button.Width)
                        {
                            Utils.PrepareUCOverridePropertyData(
                                "int",
                                "Width",
                                twl + "",
                                button.Width + "",
                                button,
                                UCPlaceholder,
                                button.Name + "Width");
                        }
                    }
                    else if (ctrProp.SelectSingleNode("icon") != null)
                    {
                        string oldnewFontSizeW = Utils.PrepareAttributeForUserControlXMLSerialization("FontSize", ctrProp.SelectSingleNode("icon").InnerText);
                        // Without a size override, the current text FontSize stands in for the
                        // instance size.
                        int twl = 30 + Convert.ToInt32(oldnewFontSizeW) + (ctrProp.SelectSingleNode("text").InnerText.Length) * (button.Content.StackPanel.TextBlock.FontSize) / 2;
                        // Without a size node, the current TextBlock FontSize is used. For
                        // example, icon size 16 with 10 characters at FontSize 12 gives 30 + 16 +
                        // 60 = 106.
                        if (twl > button.Width)
                        {
                            Utils.PrepareUCOverridePropertyData(
                                "int",
                                "Width",
                                twl + "",
                                button.Width + "",
                                button,
                                UCPlaceholder,
                                button.Name + "Width");
                        }
                    }
                    else
                    {
                        // This branch runs when there is neither an icon nor a size node. For
                        // example, 8 characters at FontSize 12 give 30 + 48 = 78.
                        int twl = 30 + (ctrProp.SelectSingleNode("text").InnerText.Length) * (button.Content.StackPanel.TextBlock.FontSize) / 2;
                        if (twl > button.Width)
                        {
                            Utils.PrepareUCOverridePropertyData(
                                "int",
                                "Width",
                                twl + "",
                                button.Width + "",
                                button,
                                UCPlaceholder,
                                button.Name + "Width");
                        }
                    }


                }
            }


            // Style overrides target the TextBlock inside the button content. Their names carry a
            // "TextBlock" infix, e.g. "Button3TextBlockFontWeight", so they do not collide with
            // the button's own properties.
            if (ctrProp.SelectSingleNode("bold") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "FontWeight",
                    "FontWeight",
                    ctrProp.SelectSingleNode("bold").InnerText,
                    button.Content.StackPanel.TextBlock.FontWeight,
                    button.Content.StackPanel.TextBlock,
                    UCPlaceholder,
                    button.Name + "TextBlockFontWeight"
                    );
            }
            if (ctrProp.SelectSingleNode("italic") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "FontStyle",
                    "FontStyle",
                    ctrProp.SelectSingleNode("italic").InnerText,
                    button.Content.StackPanel.TextBlock.FontStyle,
                    button.Content.StackPanel.TextBlock,
                    UCPlaceholder,
                    button.Name + "TextBlockFontStyle"
                    );
            }
            if (ctrProp.SelectSingleNode("underline") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "TextDecorations",
                    "TextDecorations",
                    ctrProp.SelectSingleNode("underline").InnerText,
                    button.Content.StackPanel.TextBlock.TextDecorations,
                    button.Content.StackPanel.TextBlock,
                    UCPlaceholder,
                    button.Name + "TextBlockTextDecorations"
                    );
            }
            // The size becomes the content TextBlock's FontSize. The height and width estimates
            // below apply only when the new size is larger than that FontSize.
            if (ctrProp.SelectSingleNode("size") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "Int32",
                    "FontSize",
                    ctrProp.SelectSingleNode("size").InnerText,
                    button.Content.StackPanel.TextBlock.FontSize + "",
                    button.Content.StackPanel.TextBlock,
                    UCPlaceholder,
                    button.Name + "TextBlockFontSize"
                    );

                if (Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText) > button.Content.StackPanel.TextBlock.FontSize
                    && (ctrProp.Attributes.GetNamedItem("h") == null || ctrProp.Attributes.GetNamedItem("h").InnerText=="-1"))
                {
                    // Button height is the font size plus 30. For example, size 20 gives 50.
                    int th = Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText) + 30;
                    // The height only grows. For example, size 20 gives 50, so a button already 60
                    // high keeps its height.
                    if (th > button.Height)
                    {
                        Utils.PrepareUCOverridePropertyData(
                            "int",
                            "Height",
                            th + "",
                            button.Height + "",
                            button,
                            UCPlaceholder,
                            button.Name + "Height");
                    }
                }
                if (Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText) > button.Content.StackPanel.TextBlock.FontSize && (ctrProp.Attributes.GetNamedItem("w") == null || ctrProp.Attributes.GetNamedItem("w").InnerText == "-1"))
                {
                    if (ctrProp.SelectSingleNode("text") != null && !(ctrProp.SelectSingleNode("text").InnerText.Length > button.Content.StackPanel.TextBlock.Text.Length))
                    {
                        // This branch runs only when the text did not grow. Longer text is
                        // estimated in the text branch above.
                        int twl = 30 + (ctrProp.SelectSingleNode("text").InnerText.Length) * (Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText)) / 2;
                        if (twl > button.Width)
                        {
                            Utils.PrepareUCOverridePropertyData(
                                "int",
                                "Width",
                                twl + "",
                                button.Width + "",
                                button,
                                UCPlaceholder,
                                button.Name + "Width"
                                );
                        }
                    }
                    else if (ctrProp.SelectSingleNode("text") == null)
                    {
                        // For example, the existing text of 5 characters at a new size of 24 gives
                        // 30 + 60 = 90.
                        int twl = 30 + (button.Content.StackPanel.TextBlock.Text.Length) * (Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText)) / 2;
                        if (twl > button.Width)
                        {
                            Utils.PrepareUCOverridePropertyData(
                                "int",
                                "Width",
                                twl + "",
                                button.Width + "",
                                button,
                                UCPlaceholder,
                                button.Name + "Width"
                                );
                        }
                    }
                }
            }
            if (ctrProp.SelectSingleNode("align") != null)
            {
                // Alignment is mapped onto the button's content alignment, not onto the text
                // inside it.
                Utils.PrepareUCOverridePropertyData(
                    "HorizontalAlignment",
                    "HorizontalContentAlignment",
                    ctrProp.SelectSingleNode("align").InnerText,
                    button.HorizontalContentAlignment,
                    button,
                    UCPlaceholder,
                    button.Name + "HorizontalContentAlignment"
                    );


            }
        }

        /// <summary>
        /// Compares an icon instance and keeps two helper elements in step with it: a Border, added
        /// to the canvas when a borderStyle first appears, and a label TextBlock, which is added on
        /// the first call. Local width, height and margin follow the instance's new geometry, so
        /// the border size and the label position use the instance values rather than the
        /// definition's.
        /// </summary>
        private void CheckIconChanges(FontIcon icon, XmlNode ctrProp, UserControlPlaceHolder UCPlaceholder, UserControl uc)
        {

            // These locals carry the instance geometry forward. The virtual border and the label
            // position below use them instead of the component values.
            int iconWidth = icon.Width;
            int iconHeight = icon.Height;
            string iconMargin = icon.Margin;

            if (ctrProp.Attributes.GetNamedItem("x") != null && ctrProp.Attributes.GetNamedItem("y") != null)
            {

                // This relies on CheckBasicElementChanges having run first for the same element.
                // Only then is a "Margin" entry present in ChangableProperties, carrying the
                // instance's new position as x,y,right,bottom.
                foreach (UCOverridePropertyData prop in icon.ChangableProperties)
                {
                    //because the margin is typed as a string changed it adaptively to Thikness

                    if (prop.Name == "Margin")
                    {
                        // NewValue is the "x,y,right,bottom" string built by the basic check. If
                        // several Margin entries exist, the loop keeps the last one.
                        iconMargin = prop.NewValue;
                        // An existing border follows the icon's new margin. A border created
                        // further down starts directly at this margin.
                        if (icon.Border != null)
                        {
                            Utils.PrepareUCOverridePropertyData(
                                "Thickness",
                                "Margin",
                                iconMargin,
                                icon.Border.Margin,
                                icon.Border,
                                UCPlaceholder,
                                icon.Name + "BorderMargin"
                                );
                        }
                    }

                }
            }

            // Unlike the basic check, a w of "-1" is not skipped here, so an existing border also
            // receives a width override for that text.
            if (ctrProp.Attributes.GetNamedItem("w") != null)
            {
                // The local width is converted through the same serialization helper as the
                // override, so later calculations see the value that will be emitted.
                iconWidth = Convert.ToInt32(Utils.PrepareAttributeForUserControlXMLSerialization("Width", ctrProp.Attributes.GetNamedItem("w").InnerText));
                // in case of we have a border around the icon, the border has to adapt to the new icon width proportions ex: change in width or height
                if (icon.Border != null)
                {
                    // The border's width override carries the raw w text and is named after the
                    // icon with a "BorderWidth" suffix.
                    Utils.PrepareUCOverridePropertyData(
                        "int",
                        "Width",
                        ctrProp.Attributes.GetNamedItem("w").InnerText,
                        icon.Border.Width+"",
                        icon.Border,
                        UCPlaceholder,
                        icon.Name + "BorderWidth"
                        );



                }
            }
            if (ctrProp.Attributes.GetNamedItem("h") != null)
            {
                // The height is handled like the width. iconHeight holds the converted value for
                // the label offset and for the border created below.
                iconHeight = Convert.ToInt32(Utils.PrepareAttributeForUserControlXMLSerialization("Height", ctrProp.Attributes.GetNamedItem("h").InnerText));
                if (icon.Border != null)
                {
                    Utils.PrepareUCOverridePropertyData(
                        "int",
                        "Height",
                        ctrProp.Attributes.GetNamedItem("h").InnerText,
                        icon.Border.Height+"",
                        icon.Border,
                        UCPlaceholder,
                        icon.Name + "BorderHeight"
                        );



                }
            }
            // The customID text is passed as the new Glyph.
            if (ctrProp.SelectSingleNode("customID") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "string",
                    "Glyph",
                    ctrProp.SelectSingleNode("customID").InnerText,
                    icon.Glyph,
                    icon,
                    UCPlaceholder,
                    icon.Name + "Glyph"
                    );

            }
            if (ctrProp.SelectSingleNode("icon") != null)
            {
                string oldnewFontSize = Utils.PrepareAttributeForUserControlXMLSerialization("FontSize", ctrProp.SelectSingleNode("icon").InnerText);
                // When the converted size equals the current FontSize, nothing is recorded,
                // neither FontSize nor any growth.
                if (icon.FontSize != Convert.ToInt32(oldnewFontSize))
                {
                    //if the font is bigger then any widht or height attribute change the size of the icon auto too

                    Utils.PrepareUCOverridePropertyData(
                        "Int32",
                        "FontSize",
                        ctrProp.SelectSingleNode("icon").InnerText,
                        icon.FontSize + "",
                        icon,
                        UCPlaceholder,
                        icon.Name + "FontSize"
                        );
                    // The icon is grown only when the font gets larger. Width becomes font size
                    // plus 10, and height becomes the font size. For example, size 40 gives width
                    // 50 and height 40.
                    if (icon.FontSize < Convert.ToInt32(oldnewFontSize))
                    {
                        // Growth is skipped when the instance fixes a width. For example, w 48
                        // keeps the icon at 48 even when its font grows.
                        if (ctrProp.Attributes.GetNamedItem("w") == null || ctrProp.Attributes.GetNamedItem("w").InnerText == "-1")
                        {
                            int tw = 10 + Convert.ToInt32(oldnewFontSize);
                            // Only a larger width is applied. Font size 20 gives 30, which records
                            // nothing for an icon already 40 wide.
                            if (tw > icon.Width)
                            {
                                Utils.PrepareUCOverridePropertyData(
                                    "int",
                                    "Width",
                                    tw + "",
                                    icon.Width + "",
                                    icon,
                                    UCPlaceholder,
                                    icon.Name + "Width"
                                    );
                                // The local width follows the grown icon, so a later label offset
                                // uses the enlarged size.
                                iconWidth = 10 + Convert.ToInt32(oldnewFontSize);

                            }
                        }
                        if (ctrProp.Attributes.GetNamedItem("h") == null || ctrProp.Attributes.GetNamedItem("h").InnerText == "-1")
                        {
                            int th = Convert.ToInt32(oldnewFontSize);
                            // The height becomes the font size itself and is applied only when it
                            // exceeds the current Height.
                            if (th > icon.Height)
                            {
                                Utils.PrepareUCOverridePropertyData(
                                    "int",
                                    "Height",
                                    th + "",
                                    icon.Height + "",
                                    icon,
                                    UCPlaceholder,
                                    icon.Name + "Height"
                                    );
                                // iconHeight is updated so that a below-placed label and any
                                // border created later use the grown height.
                                iconHeight = Convert.ToInt32(oldnewFontSize);



                            }


                        }


                    }


                }
            }
            if (ctrProp.SelectSingleNode("borderStyle") != null)
            {
                // workaround: since we can not have a border of an element by default we have to create this virtual border
                if (icon.Border == null)
                {
                    // A border object is added to the component's canvas with zero thickness. The
                    // component itself shows no frame, while instances can override the thickness.
                    Border border = new Border();
                    // Black brush and zero thickness are set on the definition, so every instance
                    // sees these as its old values.
                    border.BorderBrush = "Black";
                    border.BorderThickness = "0,0,0,0";
                    // The new border takes the instance margin and size tracked above, not the
                    // component's original geometry.
                    border.Margin = iconMargin;
                    uc.Canvas.Elements.Add(border);
                    border.Height = iconHeight;
                    border.Width = iconWidth;
                    // Storing the border on the icon makes later calls reuse it instead of adding
                    // another border to the canvas.
                    icon.Border = border;
                }
                string newBorderStyle;
                if (ctrProp.SelectSingleNode("borderStyle").InnerText == "none")
                {
                    // "none" turns the frame off. Any other border style gets a fixed 2-pixel
                    // frame.
                    newBorderStyle = "0,0,0,0";
                }
                else
                {
                    // This kind of border thickness looks the best
                    newBorderStyle = "2,2,2,2";
                }
                // The thickness override is always attached to the helper border, never to the
                // icon itself, and its name ends in "BorderBorderThickness".
                Utils.PrepareUCOverridePropertyData(
                    "Thickness",
                    "BorderThickness",
                    newBorderStyle,
                    icon.Border.BorderThickness,
                    icon.Border,
                    UCPlaceholder,
                    icon.Name + "BorderBorderThickness"
                    );
            }

            // workaround
            if (icon.Label == null)
            {
                // Every icon gets a label TextBlock on the canvas, even with no text override, so
                // instance label properties have a target. BalsamiqId -1 means
                // FindElementByBalsamiqID only returns it when asked for Id -1.
                TextBlock tb = new TextBlock();
                // The label copies Foreground, Margin and ZIndex from the icon's definition, not
                // from the instance's new margin. Later calls reuse this same label.
                icon.Label = tb;
                tb.BalsamiqId = (-1);
                tb.Foreground = icon.Foreground;
                tb.Margin = icon.Margin;
                tb.ZIndex = icon.ZIndex;
                uc.Canvas.Elements.Add(tb);


            }
            if (ctrProp.SelectSingleNode("text") != null)
            {

                // The label text is compared against the label's current text, which is empty or
                // unset for a label created just above.
                Utils.PrepareUCOverridePropertyData(
                    "string",
                    "Text",
                    ctrProp.SelectSingleNode("text").InnerText,
                    icon.Label.Text,
                    icon.Label,
                    UCPlaceholder,
                    icon.Name + "TextBlockText"
                    );
            }
            if (ctrProp.SelectSingleNode("color") != null)
            {
                // The icon Foreground override is recorded before the matching border and label
                // overrides.
                Utils.PrepareUCOverridePropertyData(
                    "SolidColorBrush",
                    "Foreground",
                    ctrProp.SelectSingleNode("color").InnerText,
                    icon.Foreground,
                    icon,
                    UCPlaceholder,
                    icon.Name + "Foreground"
                    );
                // The colour also applies to the virtual border and to the label, so the whole
                // icon group takes one colour.
                if (icon.Border != null)
                    Utils.PrepareUCOverridePropertyData(
                        "SolidColorBrush",
                        "BorderBrush",
                        ctrProp.SelectSingleNode("color").InnerText,
                        icon.Border.BorderBrush,
                        icon.Border,
                        UCPlaceholder,
                        icon.Name + "BorderBorderBrush"
                        );
                // Label is always set by this point, since it was created above when missing, so
                // the label colour is recorded whenever color is given.
                if (icon.Label != null)
                    Utils.PrepareUCOverridePropertyData(
                        "SolidColorBrush",
                        "Foreground",
                        ctrProp.SelectSingleNode("color").InnerText,
                        icon.Label.Foreground,
                        icon.Label,
                        UCPlaceholder,
                        icon.Name + "TextBlockForeground"
                        );

            }

            if (ctrProp.SelectSingleNode("labelPosition") != null)
            {
                //workaround - in this way we can be sure that the icon will have the pretty and expected values
                string LabelPosition = ctrProp.SelectSingleNode("labelPosition").InnerText;
                // The label is placed relative to the icon's instance margin. For example, for
                // "right" with x 100 and icon width 32, x becomes 100 + 5 + 32 = 137. Any position
                // other than left or right places the label below the icon.
                string[] MarginStringValues = iconMargin.Split(',');
                // MarginStringValues must hold at least four parts, because the right and bottom
                // values are copied unchanged from parts 2 and 3.
                int ElementMarginX = int.Parse(MarginStringValues[0]);
                int ElementMarginY = int.Parse(MarginStringValues[1]);

                if (LabelPosition == "right")
                {
                    ElementMarginX = ElementMarginX + 5 + iconWidth;
                }
                else if (LabelPosition == "left")
                {
                    // For example, "left" with x 100 and icon width 32 gives 100 - 5 - 32 = 63.
                    ElementMarginX = ElementMarginX - 5 - iconWidth;
                }
                else
                {
                    // Below the icon, for example y 20 with icon height 32 gives 20 + 5 + 32 = 57,
                    // while x stays the same.
                    ElementMarginY += 5 + iconHeight;

                }
                // The "Margin:LP" name sets this override apart from a plain Margin override on
                // the same label.
                Utils.PrepareUCOverridePropertyData(
                    "Thickness",
                    "Margin:LP",
                    ElementMarginX + "," + ElementMarginY + "," + MarginStringValues[2] + "," + MarginStringValues[3],
                    icon.Label.Margin,
                    icon.Label,
                    UCPlaceholder,
                    icon.Name + "TextBlockMargin"

                    );
            }

            // The icon's style nodes are applied to its label TextBlock, not to the glyph.
            if (ctrProp.SelectSingleNode("bold") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "FontWeight",
                    "FontWeight",
                    ctrProp.SelectSingleNode("bold").InnerText,
                    icon.Label.FontWeight,
                    icon.Label,
                    UCPlaceholder,
                    icon.Name + "TextBlockFontWeight"
                    );
            }
            if (ctrProp.SelectSingleNode("italic") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "FontStyle",
                    "FontStyle",
                    ctrProp.SelectSingleNode("italic").InnerText,
                    icon.Label.FontStyle,
                    icon.Label,
                    UCPlaceholder,
                    icon.Name + "TextBlockFontStyle"
                    );
            }
            if (ctrProp.SelectSingleNode("underline") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "TextDecorations",
                    "TextDecorations",
                    ctrProp.SelectSingleNode("underline").InnerText,
                    icon.Label.TextDecorations,
                    icon.Label,
                    UCPlaceholder,
                    icon.Name + "TextBlockTextDecorations");
            }
            // size sets the label's FontSize. The glyph's own size comes from the icon node above.
            if (ctrProp.SelectSingleNode("size") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "Int32",
                    "FontSize",
                    ctrProp.SelectSingleNode("size").InnerText,
                    icon.Label.FontSize + "",
                    icon.Label,
                    UCPlaceholder,
                    icon.Name + "TextBlockFontSize"
                    );
            }
        }

        /// <summary>
        /// Compares a text box instance. It recreates the background brush when colour or alpha
        /// change, grows the width by 30 plus the text estimate and the height by 20 plus the font
        /// size, maps a "line" border style to a bottom border, and maps a disabled state to
        /// IsEnabled.
        /// </summary>
        private void CheckTextBoxChanges(TextBox textBox, XmlNode ctrProp, UserControlPlaceHolder UCPlaceholder)
        {

            // Workaround: This is needed as no Background controller gonna be deserialized
            if (ctrProp.SelectSingleNode("color") != null || ctrProp.SelectSingleNode("backgroundAlpha") != null)
            {
                // A fresh background and brush are created whenever colour or alpha change, so the
                // old Color and Opacity values come from the new brush rather than from any
                // previous one.
                textBox.Background = new Background();
                textBox.Background.SolidColorBrush = new SolidColorBrush();
            }
            if (ctrProp.SelectSingleNode("color") != null)
            {
                // The old Color comes from the brush created just above, and the override is
                // attached to the text box itself rather than to the brush.
                Utils.PrepareUCOverridePropertyData(
                    "Color",
                    "Color",
                    ctrProp.SelectSingleNode("color").InnerText,
                    textBox.Background.SolidColorBrush.Color,
                    textBox,
                    UCPlaceholder,
                    textBox.Name + "Color"
                    );
            }
            if (ctrProp.SelectSingleNode("text") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "string",
                    "Text",
                    ctrProp.SelectSingleNode("text").InnerText,
                    textBox.Text,
                    textBox,
                    UCPlaceholder,
                    textBox.Name + "Text"
                    );
                // A null Text counts as empty, so any non-empty instance text is treated as longer
                // than an empty definition.
                if (ctrProp.SelectSingleNode("text").InnerText.Length > (textBox.Text ?? "").Length && (ctrProp.Attributes.GetNamedItem("w") == null || ctrProp.Attributes.GetNamedItem("w").InnerText == "-1"))
                {
                    if (ctrProp.SelectSingleNode("size") != null)
                    {
                        // Text box width is 30 of padding plus half the font size per character.
                        // For example, 20 characters at size 12 give 30 + 120 = 150.
                        int twl = 30 + (ctrProp.SelectSingleNode("text").InnerText.Length) * (Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText)) / 2;
                        if (twl > textBox.Width)
                        {
                            Utils.PrepareUCOverridePropertyData(
                                "int",
                                "Width",
                                twl + "",
                                textBox.Width + "",
                                textBox,
                                UCPlaceholder,
                                textBox.Name + "Width"
                                );
                        }
                    }
                    else
                    {
                        // Without a size node, the text box's current FontSize is used. For
                        // example, 12 characters at FontSize 10 give 30 + 60 = 90.
                        int twl = 30 + (ctrProp.SelectSingleNode("text").InnerText.Length) * (textBox.FontSize) / 2;
                        if (twl > textBox.Width)
                        {
                            Utils.PrepareUCOverridePropertyData(
                                "int",
                                "Width",
                                twl + "",
                                textBox.Width + "",
                                textBox,
                                UCPlaceholder,
                                textBox.Name + "Width"
                                );
                        }
                    }
                }
            }
            if (ctrProp.SelectSingleNode("bold") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "FontWeight",
                    "FontWeight",
                    ctrProp.SelectSingleNode("bold").InnerText,
                    textBox.FontWeight,
                    textBox,
                    UCPlaceholder,
                    textBox.Name + "FontWeight"
                    );
            }
            if (ctrProp.SelectSingleNode("italic") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "FontStyle",
                    "FontStyle",
                    ctrProp.SelectSingleNode("italic").InnerText,
                    textBox.FontStyle,
                    textBox,
                    UCPlaceholder,
                    textBox.Name + "FontStyle"
                    );
            }
            if (ctrProp.SelectSingleNode("size") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "Int32",
                    "FontSize",
                    ctrProp.SelectSingleNode("size").InnerText,
                    textBox.FontSize + "",
                    textBox,
                    UCPlaceholder,
                    textBox.Name + "FontSize"
                    );
                if (Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText) > textBox.FontSize && (ctrProp.Attributes.GetNamedItem("h") == null || ctrProp.Attributes.GetNamedItem("h").InnerText=="-1"))
                {
                    // Text box height is the font size plus 20.
                    int th = Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText) + 20;
                    // For example, size 18 gives 38, which is recorded only when it exceeds the
                    // current Height.
                    if (th > textBox.Height)
                    {
                        Utils.PrepareUCOverridePropertyData(
                            "int",
                            "Height",
                            th + "",
                            textBox.Height + "",
                            textBox,
                            UCPlaceholder,
                            textBox.Name + "Height"
                            );
                    }
                }
                if (Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText) > textBox.FontSize && (ctrProp.Attributes.GetNamedItem("w") == null || ctrProp.Attributes.GetNamedItem("w").InnerText == "-1"))
                {
                    if (ctrProp.SelectSingleNode("text") != null && !(ctrProp.SelectSingleNode("text").InnerText.Length > (textBox.Text ?? "").Length))
                    {
                        int twl = 30 + (ctrProp.SelectSingleNode("text").InnerText.Length) * (Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText)) / 2;
                        if (twl > textBox.Width)
                        {
                            Utils.PrepareUCOverridePropertyData(
                                "int",
                                "Width",
                                twl + "",
                                textBox.Width + "",
                                textBox,
                                UCPlaceholder,
                                textBox.Name + "Width"
                                );
                        }
                    }
                    else if (ctrProp.SelectSingleNode("text") == null)
                    {
                        // A null Text counts as length 0, so an empty definition gives an estimate
                        // of just 30.
                        int twl = 30 + ((textBox.Text ?? "").Length) * (Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText)) / 2;
                        if (twl > textBox.Width)
                        {
                            Utils.PrepareUCOverridePropertyData(
                                "int",
                                "Width",
                                twl + "",
                                textBox.Width + "",
                                textBox,
                                UCPlaceholder,
                                textBox.Name + "Width"
                                );
                        }
                    }
                }
            }
            if (ctrProp.SelectSingleNode("align") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "TextAlignment",
                    "TextAlignment",
                    ctrProp.SelectSingleNode("align").InnerText,
                    textBox.TextAlignment,
                    textBox,
                    UCPlaceholder,
                    textBox.Name + "TextAlignment"
                    );
            }
            // borderColor maps to BorderBrush, while the color node above sets the background
            // colour.
            if (ctrProp.SelectSingleNode("borderColor") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "SolidColorBrush",
                    "BorderBrush",
                    ctrProp.SelectSingleNode("borderColor").InnerText,
                    textBox.BorderBrush,
                    textBox,
                    UCPlaceholder,
                    textBox.Name + "BorderBrush"
                    );
            }
            // The background always exists here, because a backgroundAlpha node triggers its
            // creation at the start of the method. The old Opacity therefore comes from the new
            // brush.
            if (ctrProp.SelectSingleNode("backgroundAlpha") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "Double",
                    "Opacity",
                    ctrProp.SelectSingleNode("backgroundAlpha").InnerText,
                    textBox.Background.SolidColorBrush.Opacity + "",
                    textBox,
                    UCPlaceholder,
                    textBox.Name + "Opacity"
                    );
            }
            // On a text box, textColor rather than color maps to Foreground.
            if (ctrProp.SelectSingleNode("textColor") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "SolidColorBrush",
                    "Foreground",
                    ctrProp.SelectSingleNode("textColor").InnerText,
                    textBox.Foreground,
                    textBox,
                    UCPlaceholder,
                    textBox.Name + "Foreground"
                    );

            }
            if (ctrProp.SelectSingleNode("borderStyle") != null)
            {
                // create a fake border
                if (ctrProp.SelectSingleNode("borderStyle").InnerText == "line")
                {
                    // The "line" style is shown as a bottom-only border. Other styles record
                    // nothing.
                    Utils.PrepareUCOverridePropertyData(
                        "Thickness",
                        "BorderThickness",
                        "0,0,0,1",
                        textBox.BorderThickness,
                        textBox,
                        UCPlaceholder,
                        textBox.Name + "BorderThickness"
                        );
                }
            }
            if (ctrProp.SelectSingleNode("state") != null)
            {
                // Only the word "disabled" is mapped. Other state values record nothing for the
                // text box.
                if (ctrProp.SelectSingleNode("state").InnerText == "disabled")
                {
                    Utils.PrepareUCOverridePropertyData(
                        "bool",
                        "IsEnabled",
                        ctrProp.SelectSingleNode("state").InnerText,
                        textBox.IsEnabled+"",
                        textBox,
                        UCPlaceholder,
                        textBox.Name + "IsEnabled"
                        );
                }
            }

        }
        /// <summary>
        /// Compares the state, border colour and item text of a combo box. A text change replaces
        /// the whole item list with one built by RenewComboBoxItems. That override is assembled by
        /// hand instead of through the helper.
        /// </summary>
        private void CheckComboBoxChanges(ComboBox comboBox, XmlNode ctrProp, UserControlPlaceHolder UCPlaceholder)
        {

            if (ctrProp.SelectSingleNode("state") != null)
            {
                if (ctrProp.SelectSingleNode("state").InnerText == "disabled")
                {
                    Utils.PrepareUCOverridePropertyData(
                        "bool",
                        "IsEnabled",
                        ctrProp.SelectSingleNode("state").InnerText,
                        comboBox.IsEnabled+"",
                        comboBox, UCPlaceholder, comboBox.Name + "IsEnabled");
                }
            }
            // On a combo box, color maps to BorderBrush rather than to a background or foreground.
            if (ctrProp.SelectSingleNode("color") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "SolidColorBrush",
                    "BorderBrush",
                    ctrProp.SelectSingleNode("color").InnerText,
                    comboBox.BorderBrush,
                    comboBox,
                    UCPlaceholder,
                    comboBox.Name + "BorderBrush"
                    );

            }

            // if there is any change in the text attribute, we have to create an ComboBoxItem out of it.
            // if there is any change in the bold/italic/underline/align/size/textcolor then it has to be applied to each item
            if (ctrProp.SelectSingleNode("text") != null)
            {

                // ItemsSource is built by hand because its value is a list of items, not a single
                // string. The element gets the entry only once, while the placeholder receives one
                // on every call.
                comboBox.HasOverridenItems = true;
                comboBox.HasUCChangableProperites = true;
                // This entry holds the items in NewComboItems and OldComboItems. OldValue holds a
                // name, e.g. "ComboBox4Items", rather than a value.
                UCOverridePropertyData overridingProperty = new UCOverridePropertyData();
                overridingProperty.DataType = "List<ComboBoxItem>";
                overridingProperty.Name = "ItemsSource";
                overridingProperty.NewComboItems = RenewComboBoxItems(ctrProp);
                overridingProperty.OldComboItems = comboBox.Items;
                overridingProperty.OldValue= comboBox.Name + "Items";
                // The override name is the element name plus "ItemsSource", following the same
                // pattern as the helper-built names.
                overridingProperty.OverridingPropertyName= comboBox.Name + overridingProperty.Name;
                overridingProperty.element = comboBox;

                bool hasExistingDepProp = false;
                // TryGetValue leaves the flag false when the key is absent.
                comboBox.IsDependecyProperties.TryGetValue("ItemsSource", out hasExistingDepProp);

                if (!hasExistingDepProp)
                {
                    comboBox.ChangableProperties.Add(overridingProperty);
                    comboBox.IsDependecyProperties["ItemsSource"] = true;
                }
                UCPlaceholder.ChangableProperties.Add(overridingProperty);
            }

        }
        /// <summary>
        /// Builds one ComboBoxItem per text line. Each item gets its own Content, StackPanel and
        /// TextBlock, all sharing the same style values. With an icon node, every item also gets a
        /// FontIcon when customID exists, or an Image otherwise.
        /// </summary>
        private List<ComboBoxItem> RenewComboBoxItems(XmlNode ctrProp)
        {
            // Encoded line breaks become item separators. A literal ';' inside an item text also
            // splits it.
            string[] comboItems = ctrProp.SelectSingleNode("text").InnerText.Replace("%0A", ";").Split(';');
            // An empty text node yields one item with empty text, because splitting an empty
            // string returns one element. A trailing separator adds an empty last item.
            List<ComboBoxItem> newItems = new List<ComboBoxItem>();
            //sometimes property without a value set, mainly than when it is a default value, this is why we have to initalize it with a default value explicetly
            string bold = null;
            string italic = null;
            string underline = null;
            // Size 0 stands for a missing size node and is written to each TextBlock as is.
            int size = 0;
            // These defaults are used when the instance omits a style, so every generated item
            // carries a full set of values.
            string textColor = "#0";
            if (ctrProp.SelectSingleNode("bold") != null)
            {
                bold = "Bold";
            }
            if (ctrProp.SelectSingleNode("italic") != null)
            {
                italic = "Italic";
            }
            if (ctrProp.SelectSingleNode("underline") != null)
            {
                underline = "Underline";
            }
            if (ctrProp.SelectSingleNode("size") != null)
            {
                // Convert.ToInt32 throws FormatException if the size text is not a whole number.
                size = Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText);
            }
            if (ctrProp.SelectSingleNode("textColor") != null)
            {
                // The numeric colour is written as six hex digits. For example, 16711680 gives
                // "#FF0000" and 255 gives "#0000FF".
                textColor = "#" + Convert.ToInt32(ctrProp.SelectSingleNode("textColor").InnerText).ToString("X6");
            }

            if (ctrProp.SelectSingleNode("icon") != null)
            {
                if(ctrProp.SelectSingleNode("customID") != null)
                {
                    // Every item gets the same glyph and icon size. Only the text differs from
                    // line to line.
                    for (int i = 0; i < comboItems.Length; i++)
                    {
                        ComboBoxItem item = new ComboBoxItem();
                        item.Content = new Content();
                        item.Content.StackPanel = new StackPanel();
                        item.Content.StackPanel.TextBlock = new TextBlock();
                        item.Content.StackPanel.FontIcon = new FontIcon();
                        item.Content.StackPanel.FontIcon.Glyph = ctrProp.SelectSingleNode("customID").InnerText;
                        // Item icon sizes come from Utils.ResolveIconSize, while the element
                        // checks above use PrepareAttributeForUserControlXMLSerialization for the
                        // icon size.
                        item.Content.StackPanel.FontIcon.FontSize = Utils.ResolveIconSize(ctrProp.SelectSingleNode("icon").InnerText);
                        // The icon uses the text colour, so glyph and text of an item share one
                        // colour.
                        item.Content.StackPanel.FontIcon.Foreground = textColor;
                        // UnescapeDataString decodes percent escapes in each line. For example,
                        // "Item%201" becomes "Item 1".
                        item.Content.StackPanel.TextBlock.Text =Uri.UnescapeDataString(comboItems[i]);
                        item.Content.StackPanel.TextBlock.FontWeight = bold;
                        item.Content.StackPanel.TextBlock.FontStyle = italic;
                        item.Content.StackPanel.TextBlock.TextDecorations = underline;
                        item.Content.StackPanel.TextBlock.FontSize = size;
                        item.Content.StackPanel.TextBlock.Foreground = textColor;
                        newItems.Add(item);
                    }
                }
                else
                {
                    for (int i = 0; i < comboItems.Length; i++)
                    {


                        ComboBoxItem item = new ComboBoxItem();
                        item.Content = new Content();
                        item.Content.StackPanel = new StackPanel();
                        item.Content.StackPanel.TextBlock = new TextBlock();
                        item.Content.StackPanel.Image = new Image();
                        // Without customID, the icon value is treated as an image source rather
                        // than a glyph.
                        item.Content.StackPanel.Image.Source = Utils.ResolveImageSource(ctrProp.SelectSingleNode("icon").InnerText);

                        item.Content.StackPanel.TextBlock.Text = Uri.UnescapeDataString(comboItems[i]);
                        item.Content.StackPanel.TextBlock.FontWeight = bold;
                        item.Content.StackPanel.TextBlock.FontStyle = italic;
                        item.Content.StackPanel.TextBlock.TextDecorations = underline;
                        item.Content.StackPanel.TextBlock.FontSize = size;
                        item.Content.StackPanel.TextBlock.Foreground = textColor;
                        newItems.Add(item);
                    }
                }
            }
            else
            {
                // Without an icon node, the items hold only a TextBlock.
                for (int i = 0; i < comboItems.Length; i++)
                {
                    ComboBoxItem item = new ComboBoxItem();
                    item.Content = new Content();
                    item.Content.StackPanel = new StackPanel();
                    item.Content.StackPanel.TextBlock = new TextBlock();
                    item.Content.StackPanel.TextBlock.Text = Uri.UnescapeDataString(comboItems[i]);
                    item.Content.StackPanel.TextBlock.FontWeight = bold;
                    item.Content.StackPanel.TextBlock.FontStyle = italic;
                    item.Content.StackPanel.TextBlock.TextDecorations = underline;
                    item.Content.StackPanel.TextBlock.FontSize = size;
                    item.Content.StackPanel.TextBlock.Foreground = textColor;
                    newItems.Add(item);
                }
            }
            // The items keep the order of the text lines.
            return newItems;
        }

        /// <summary>
        /// Compares a check box instance. Text, icon and styles go to the TextBlock and FontIcon
        /// inside its content. The width grows by 60 plus the text estimate (plus the icon size
        /// when an icon is present), the height grows to the font size plus 20, and the state maps
        /// to IsChecked or IsEnabled.
        /// </summary>
        private void CheckCheckBoxChanges(CheckBox checkBox, XmlNode ctrProp, UserControlPlaceHolder UCPlaceholder,UserControl uc)
        {

            // Everything except state sits inside this block, so colour, style and size nodes are
            // ignored unless a text or icon node is also present.
            if (ctrProp.SelectSingleNode("text") != null || ctrProp.SelectSingleNode("icon") != null)
            {
                // The content panel and text block are created before any icon or text override,
                // because both attach to them.
                if (checkBox.Content == null)
                {
                    checkBox.Content = new Content();
                    checkBox.Content.StackPanel = new StackPanel();
                }
                if (checkBox.Content.StackPanel.TextBlock == null)
                {
                    checkBox.Content.StackPanel.TextBlock = new TextBlock();
                }

                if (ctrProp.SelectSingleNode("icon") != null)
                {

                    if (ctrProp.SelectSingleNode("customID") != null)
                    {
                        if (checkBox.Content.StackPanel.FontIcon == null)
                        {
                            checkBox.Content.StackPanel.FontIcon = new FontIcon();
                        }
                        Utils.PrepareUCOverridePropertyData(
                            "string",
                            "Glyph",
                            ctrProp.SelectSingleNode("customID").InnerText,
                            checkBox.Content.StackPanel.FontIcon.Glyph,
                            checkBox.Content.StackPanel.FontIcon,
                            UCPlaceholder,
                            checkBox.Name + "IconGlyph"
                            );
                        // Unlike the button check, the icon FontSize is recorded without first
                        // comparing the converted size.
                        Utils.PrepareUCOverridePropertyData(
                            "Int32",
                            "FontSize",
                            ctrProp.SelectSingleNode("icon").InnerText,
                            checkBox.Content.StackPanel.FontIcon.FontSize + "",
                            checkBox.Content.StackPanel.FontIcon,
                            UCPlaceholder,
                            checkBox.Name + "IconFontSize"
                            );
                    }
                    else
                    {
                        // An icon without customID aborts the whole comparison with
                        // IconCustomIDException.
                        throw new IconCustomIDException();
                    }
                }
                if (ctrProp.SelectSingleNode("text") != null)
                {
                    Utils.PrepareUCOverridePropertyData(
                        "string",
                        "Text",
                        ctrProp.SelectSingleNode("text").InnerText,
                        checkBox.Content.StackPanel.TextBlock.Text,
                        checkBox.Content.StackPanel.TextBlock,
                        UCPlaceholder,
                        checkBox.Name + "TextBlockText"
                        );
                    // As for the other elements, the width estimate applies only to longer text
                    // when w is absent or "-1".
                    if (ctrProp.SelectSingleNode("text").InnerText.Length > checkBox.Content.StackPanel.TextBlock.Text.Length && (ctrProp.Attributes.GetNamedItem("w") == null || ctrProp.Attributes.GetNamedItem("w").InnerText == "-1"))
                    {
                        if (ctrProp.SelectSingleNode("size") != null && ctrProp.SelectSingleNode("icon") == null)
                        {
                            // Check box width is 60 plus the text estimate, which leaves room for
                            // the box itself. For example, 10 characters at size 12 give 60 + 60 =
                            // 120.
                            int twl = 60 + (ctrProp.SelectSingleNode("text").InnerText.Length) * (Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText)) / 2;
                            if (twl > checkBox.Width)
                            {
                                Utils.PrepareUCOverridePropertyData(
                                    "int",
                                    "Width",
                                    twl + "",
                                    checkBox.Width + "",
                                    checkBox,
                                    UCPlaceholder,
                                    checkBox.Name + "Width"
                                    );
                            }
                        }
                        else if (ctrProp.SelectSingleNode("icon") != null && ctrProp.SelectSingleNode("size") != null)
                        {
                            string oldnewFontSizeW = Utils.PrepareAttributeForUserControlXMLSerialization("FontSize", ctrProp.SelectSingleNode("icon").InnerText);
                            // For example, icon size 16 with 10 characters at size 12 gives 60 +
                            // 16 + 60 = 136.
                            int twl = 60 + Convert.ToInt32(oldnewFontSizeW) + (ctrProp.SelectSingleNode("text").InnerText.Length) * (Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText)) / 2;
                            if (twl > checkBox.Width)
                            {
                                Utils.PrepareUCOverridePropertyData(
                                    "int",
                                    "Width",
                                    twl + "",
                                    checkBox.Width + "",
                                    checkBox,
                                    UCPlaceholder,
                                    checkBox.Name + "Width"
                                    );
                            }
                        }
                        else if (ctrProp.SelectSingleNode("icon") != null)
                        {
                            string oldnewFontSizeW = Utils.PrepareAttributeForUserControlXMLSerialization("FontSize", ctrProp.SelectSingleNode("icon").InnerText);
                            // Without a size node, the content TextBlock's current FontSize fills
                            // in.
                            int twl = 60 + Convert.ToInt32(oldnewFontSizeW) + (ctrProp.SelectSingleNode("text").InnerText.Length) * (checkBox.Content.StackPanel.TextBlock.FontSize) / 2;
                            if (twl > checkBox.Width)
                            {
                                Utils.PrepareUCOverridePropertyData(
                                    "int",
                                    "Width",
                                    twl + "",
                                    checkBox.Width + "",
                                    checkBox,
                                    UCPlaceholder,
                                    checkBox.Name + "Width"
                                    );
                            }
                        }
                        else
                        {
                            // This branch runs with neither icon nor size. For example, 6
                            // characters at FontSize 12 give 60 + 36 = 96.
                            int twl = 60 + (ctrProp.SelectSingleNode("text").InnerText.Length) * (checkBox.Content.StackPanel.TextBlock.FontSize) / 2;
                            if (twl > checkBox.Width)
                            {
                                Utils.PrepareUCOverridePropertyData(
                                    "int",
                                    "Width",
                                    twl + "",
                                    checkBox.Width + "",
                                    checkBox,
                                    UCPlaceholder,
                                    checkBox.Name + "Width"
                                    );
                            }
                        }


                    }
                }
                if (ctrProp.SelectSingleNode("color") != null)
                {
                    // On a check box, color goes to the text's Foreground here and to the icon's
                    // Foreground just after.
                    Utils.PrepareUCOverridePropertyData(
                        "SolidColorBrush",
                        "Foreground",
                        ctrProp.SelectSingleNode("color").InnerText,
                        checkBox.Content.StackPanel.TextBlock.Foreground,
                        checkBox.Content.StackPanel.TextBlock,
                        UCPlaceholder,
                        checkBox.Name + "TextBlockForeground"
                        );
                    // An icon is created even when no icon override exists, so the colour can be
                    // recorded on both the text and the icon.
                    if (checkBox.Content.StackPanel.FontIcon == null)
                    {
                        checkBox.Content.StackPanel.FontIcon = new FontIcon();
                    }
                    Utils.PrepareUCOverridePropertyData(
                        "SolidColorBrush",
                        "Foreground",
                        ctrProp.SelectSingleNode("color").InnerText,
                        checkBox.Content.StackPanel.FontIcon.Foreground,
                        checkBox.Content.StackPanel.FontIcon,
                        UCPlaceholder,
                        checkBox.Name + "IconForeground"
                        );

                }
                // Style overrides target the content TextBlock and carry the "TextBlock" infix in
                // their names.
                if (ctrProp.SelectSingleNode("bold") != null)
                {
                    Utils.PrepareUCOverridePropertyData(
                        "FontWeight",
                        "FontWeight",
                        ctrProp.SelectSingleNode("bold").InnerText,
                        checkBox.Content.StackPanel.TextBlock.FontWeight,
                        checkBox.Content.StackPanel.TextBlock,
                        UCPlaceholder,
                        checkBox.Name + "TextBlockFontWeight"
                        );
                }
                if (ctrProp.SelectSingleNode("italic") != null)
                {
                    Utils.PrepareUCOverridePropertyData(
                        "FontStyle",
                        "FontStyle",
                        ctrProp.SelectSingleNode("italic").InnerText,
                        checkBox.Content.StackPanel.TextBlock.FontStyle,
                        checkBox.Content.StackPanel.TextBlock,
                        UCPlaceholder,
                        checkBox.Name + "TextBlockFontStyle"
                        );
                }
                if (ctrProp.SelectSingleNode("underline") != null)
                {
                    Utils.PrepareUCOverridePropertyData(
                        "TextDecorations",
                        "TextDecorations",
                        ctrProp.SelectSingleNode("underline").InnerText,
                        checkBox.Content.StackPanel.TextBlock.TextDecorations,
                        checkBox.Content.StackPanel.TextBlock,
                        UCPlaceholder,
                        checkBox.Name + "TextBlockTextDecorations"
                        );
                }
                if (ctrProp.SelectSingleNode("size") != null)
                {
                    Utils.PrepareUCOverridePropertyData(
                        "Int32",
                        "FontSize",
                        ctrProp.SelectSingleNode("size").InnerText,
                        checkBox.Content.StackPanel.TextBlock.FontSize + "",
                        checkBox.Content.StackPanel.TextBlock,
                        UCPlaceholder,
                        checkBox.Name + "TextBlockFontSize"
                        );

                    if (Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText) > checkBox.Content.StackPanel.TextBlock.FontSize
                        && (ctrProp.Attributes.GetNamedItem("h") == null || ctrProp.Attributes.GetNamedItem("h").InnerText=="-1"))
                    {
                        // Check box height is the font size plus 20.
                        int th = Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText) + 20;
                        // For example, size 22 gives 42, which is recorded only above the current
                        // Height.
                        if (th > checkBox.Height)
                        {
                            Utils.PrepareUCOverridePropertyData(
                                "int",
                                "Height",
                                th + "",
                                checkBox.Height + "",
                                checkBox,
                                UCPlaceholder,
                                checkBox.Name + "Height"
                                );
                        }
                    }
                    if (Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText) > checkBox.Content.StackPanel.TextBlock.FontSize && (ctrProp.Attributes.GetNamedItem("w") == null || ctrProp.Attributes.GetNamedItem("w").InnerText == "-1"))
                    {
                        // This branch runs only when the text did not grow. Longer text was
                        // already estimated in the text branch.
                        if (ctrProp.SelectSingleNode("text") != null && !(ctrProp.SelectSingleNode("text").InnerText.Length > checkBox.Content.StackPanel.TextBlock.Text.Length))
                        {
                            int twl = 60 + (ctrProp.SelectSingleNode("text").InnerText.Length) * (Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText)) / 2;
                            if (twl > checkBox.Width)
                            {
                                Utils.PrepareUCOverridePropertyData(
                                    "int",
                                    "Width",
                                    twl + "",
                                    checkBox.Width + "",
                                    checkBox,
                                    UCPlaceholder,
                                    checkBox.Name + "Width"
                                    );
                            }
                        }
                        else if (ctrProp.SelectSingleNode("text") == null)
                        {
                            // For example, existing text of 4 characters at size 20 gives 60 + 40
                            // = 100.
                            int twl = 60 + (checkBox.Content.StackPanel.TextBlock.Text.Length) * (Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText)) / 2;
                            if (twl > checkBox.Width)
                            {
                                Utils.PrepareUCOverridePropertyData(
                                    "int",
                                    "Width",
                                    twl + "",
                                    checkBox.Width + "",
                                    checkBox,
                                    UCPlaceholder,
                                    checkBox.Name + "Width"
                                    );
                            }
                        }
                    }



                }
            }
            if (ctrProp.SelectSingleNode("state") != null)
            {
                // Both "selected" and "indeterminate" go to IsChecked. The state string is passed
                // as is for conversion.
                if (ctrProp.SelectSingleNode("state").InnerText == "selected")
                {
                    // The new value is the raw state word. The old value is the stored IsChecked,
                    // passed as is.
                    Utils.PrepareUCOverridePropertyData(
                        "bool",
                        "IsChecked",
                        ctrProp.SelectSingleNode("state").InnerText,
                        checkBox.IsChecked,
                        checkBox,
                        UCPlaceholder,
                        checkBox.Name + "IsChecked"
                        );
                }
                if (ctrProp.SelectSingleNode("state").InnerText == "disabled")
                {
                    Utils.PrepareUCOverridePropertyData(
                        "bool",
                        "IsEnabled",
                        ctrProp.SelectSingleNode("state").InnerText,
                        checkBox.IsEnabled+"",
                        checkBox,
                        UCPlaceholder,
                        checkBox.Name + "IsEnabled"
                        );
                }
                // "indeterminate" uses the same IsChecked override name. Since the state is a
                // single word, at most one IsChecked entry comes from it.
                if (ctrProp.SelectSingleNode("state").InnerText == "indeterminate")
                {
                    Utils.PrepareUCOverridePropertyData(
                        "bool",
                        "IsChecked",
                        ctrProp.SelectSingleNode("state").InnerText,
                        checkBox.IsChecked,
                        checkBox,
                        UCPlaceholder,
                        checkBox.Name + "IsChecked"
                        );
                }
            }
        }
        /// <summary>
        /// Compares an image instance and, like the icon check, keeps a helper Border and a label
        /// TextBlock next to it on the canvas. The border geometry follows the instance's new
        /// margin and size. Rotation, source, label text and label styles are also compared.
        /// </summary>
        private void CheckImageChanges(Image image, XmlNode ctrProp, UserControlPlaceHolder UCPlaceholder, UserControl uc)
        {

            // These locals follow the instance geometry, so the border overrides below use the new
            // width and height.
            var imageWidth = image.Width;
            var imageHeight = image.Height;
            var imageMargin = image.Margin;
            if (ctrProp.Attributes.GetNamedItem("x") != null && ctrProp.Attributes.GetNamedItem("y") != null)
            {

                foreach (UCOverridePropertyData prop in image.ChangableProperties)
                {
                    if (prop.Name == "Margin")
                    {
                        // If several Margin entries exist, the last one wins, as in the icon
                        // check.
                        imageMargin = prop.NewValue;
                        if (image.Border != null)
                        {
                            Utils.PrepareUCOverridePropertyData(
                                "Thickness",
                                "Margin",
                                imageMargin,
                                image.Border.Margin,
                                image.Border,
                                UCPlaceholder,
                                image.Name + "BorderMargin"
                                );
                        }
                    }

                }
            }

            if (ctrProp.Attributes.GetNamedItem("w") != null)
            {
                // The converted width is kept for a border created below. An existing border gets
                // the raw w text as its override.
                imageWidth = Convert.ToInt32(Utils.PrepareAttributeForUserControlXMLSerialization("Width", ctrProp.Attributes.GetNamedItem("w").InnerText));
                if (image.Border != null)
                {
                    Utils.PrepareUCOverridePropertyData(
                        "int",
                        "Width",
                        ctrProp.Attributes.GetNamedItem("w").InnerText,
                        image.Border.Width+"",
                        image.Border,
                        UCPlaceholder,
                        image.Name + "BorderWidth"
                        );

                }
            }
            if (ctrProp.Attributes.GetNamedItem("h") != null)
            {
                // The height is handled like the width, and imageHeight feeds the border created
                // later in this method.
                imageHeight = Convert.ToInt32(Utils.PrepareAttributeForUserControlXMLSerialization("Height", ctrProp.Attributes.GetNamedItem("h").InnerText));
                if (image.Border != null)
                {
                    Utils.PrepareUCOverridePropertyData(
                       "int",
                       "Height",
                       ctrProp.Attributes.GetNamedItem("h").InnerText,
                       image.Border.Height+"",
                       image.Border,
                       UCPlaceholder,
                       image.Name + "BorderHeight"
                       );

                }
            }
            // Every image gets a label TextBlock on the canvas, with BalsamiqId -1, so label
            // overrides always have a target.
            if (image.Label == null)
            {
                // The label copies the definition's Margin and ZIndex, but unlike the icon label
                // it takes no Foreground.
                TextBlock tb = new TextBlock();
                image.Label = tb;
                tb.BalsamiqId = (-1);
                tb.Margin = image.Margin;
                tb.ZIndex = image.ZIndex;
                uc.Canvas.Elements.Add(tb);
            }
            if (ctrProp.SelectSingleNode("text") != null)
            {
                // The label text is compared with the label's current text, which is unset for a
                // label created just above.
                Utils.PrepareUCOverridePropertyData(
                    "string",
                    "Text",
                    ctrProp.SelectSingleNode("text").InnerText,
                    image.Label.Text,
                    image.Label,
                    UCPlaceholder,
                    image.Name + "TextBlockText"
                    );
            }
            if (ctrProp.SelectSingleNode("bold") != null)
            {
                // Style nodes on an image apply to its label TextBlock, with "TextBlock" in the
                // override names.
                Utils.PrepareUCOverridePropertyData(
                    "FontWeight",
                    "FontWeight",
                    ctrProp.SelectSingleNode("bold").InnerText,
                    image.Label.FontWeight,
                    image.Label,
                    UCPlaceholder,
                    image.Name + "TextBlockFontWeight"
                    );
            }
            if (ctrProp.SelectSingleNode("italic") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "FontStyle",
                    "FontStyle",
                    ctrProp.SelectSingleNode("italic").InnerText,
                    image.Label.FontStyle,
                    image.Label,
                    UCPlaceholder,
                    image.Name + "TextBlockFontStyle"
                    );
            }
            if (ctrProp.SelectSingleNode("underline") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "TextDecorations",
                    "TextDecorations",
                    ctrProp.SelectSingleNode("underline").InnerText,
                    image.Label.TextDecorations,
                    image.Label,
                    UCPlaceholder,
                    image.Name + "TextBlockTextDecorations"
                    );
            }
            if (ctrProp.SelectSingleNode("size") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "Int32",
                    "FontSize",
                    ctrProp.SelectSingleNode("size").InnerText,
                    image.Label.FontSize + "",
                    image.Label,
                    UCPlaceholder,
                    image.Name + "TextBlockFontSize"
                    );
            }

            if (ctrProp.SelectSingleNode("borderStyle") != null)
            {
                // create fake border
                if (image.Border == null)
                {
                    // The fake border starts with zero thickness and the instance margin and size
                    // tracked above. Instances switch it on through BorderThickness.
                    Border border = new Border();
                    border.BorderBrush = "Black";
                    border.BorderThickness = "0,0,0,0";
                    border.Margin = imageMargin;
                    // The border is added to the canvas once. Later instances find it on
                    // image.Border and reuse it.
                    uc.Canvas.Elements.Add(border);
                    border.Height = imageHeight;
                    border.Width = imageWidth;
                    image.Border = border;
                }
                string newBorderStyle;
                if (ctrProp.SelectSingleNode("borderStyle").InnerText == "none")
                {
                    newBorderStyle = "0,0,0,0";
                }
                else
                {
                    // Any style other than "none" gets a fixed 2-pixel frame.
                    newBorderStyle = "2,2,2,2";
                }
                // The thickness override is attached to the helper border. Any style other than
                // "none" gives the fixed 2-pixel frame set above.
                Utils.PrepareUCOverridePropertyData(
                   "Thickness",
                   "BorderThickness",
                   newBorderStyle,
                   image.Border.BorderThickness,
                   image.Border,
                   UCPlaceholder,
                   image.Name + "BorderBorderThickness"
                   );
            }
            // On an image, the rotation node plays the role that textOrientation plays on a
            // TextBlock.
            if (ctrProp.SelectSingleNode("rotation") != null)
            {
                if (image.RenderTransform == null)
                {
                    image.RenderTransform = new RenderTransform();
                }
                if (image.RenderTransform.RotateTransform == null)
                {
                    image.RenderTransform.RotateTransform = new RotateTransform();
                }
                // The transform objects created above stay on the image after this call, so the
                // definition then carries a RotateTransform.
                Utils.PrepareUCOverridePropertyData(
                    "int",
                    "Angle",
                    ctrProp.SelectSingleNode("rotation").InnerText,
                    image.RenderTransform.RotateTransform.Angle,
                    image,
                    UCPlaceholder,
                    image.Name + "Angle"
                    );
            }



            // The src text is passed raw as the new ImageSource, with the image's current Source
            // as the old value.
            if (ctrProp.SelectSingleNode("src") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "ImageSource",
                    "Source",
                    ctrProp.SelectSingleNode("src").InnerText,
                    image.Source,
                    image,
                    UCPlaceholder,
                    image.Name + "Source"
                    );

            }

        }
        /// <summary>
        /// Compares a single radio button much like the check box check: the width grows by 60 plus
        /// the text estimate and the height grows to 10 plus the font size. Unlike the check box,
        /// the content and text block are created whether or not text or icon is present, so style
        /// and colour nodes always apply.
        /// </summary>
        private void CheckRadioButtonChanges(RadioButton radioButton, XmlNode ctrProp, UserControlPlaceHolder UCPlaceholder, UserControl uc)
        {
            // Checking and creating all surruounding element if needed
            if (radioButton.Content == null || radioButton.Content.StackPanel == null)
            {
                // If Content exists but its StackPanel is null, a new Content replaces the old one
                // entirely.
                radioButton.Content = new Content();
                radioButton.Content.StackPanel = new StackPanel();
            }
            if (radioButton.Content.StackPanel.TextBlock == null)
            {
                radioButton.Content.StackPanel.TextBlock = new TextBlock();
            }
            // Creating and interlinking the Icon if exist 
            // Compare the element's XML to the changed attributes and override the values in the RadioButton

            if (ctrProp.SelectSingleNode("icon") != null)
            {

                if (ctrProp.SelectSingleNode("customID") != null)
                {
                    if (radioButton.Content.StackPanel.FontIcon == null)
                    {
                        radioButton.Content.StackPanel.FontIcon = new FontIcon();
                    }
                    Utils.PrepareUCOverridePropertyData(
                        "string",
                        "Glyph",
                        ctrProp.SelectSingleNode("customID").InnerText,
                        radioButton.Content.StackPanel.FontIcon.Glyph,
                        radioButton.Content.StackPanel.FontIcon,
                        UCPlaceholder,
                        radioButton.Name + "IconGlyph"
                        );
                    // The icon FontSize is recorded with the raw icon text, without a size
                    // comparison first.
                    Utils.PrepareUCOverridePropertyData(
                        "Int32",
                        "FontSize",
                        ctrProp.SelectSingleNode("icon").InnerText,
                        radioButton.Content.StackPanel.FontIcon.FontSize + "",
                        radioButton.Content.StackPanel.FontIcon,
                        UCPlaceholder,
                        radioButton.Name + "IconFontSize"
                        );
                }
                else
                {
                    // An icon without customID aborts the comparison.
                    throw new IconCustomIDException();
                }
            }
            if (ctrProp.SelectSingleNode("text") != null)
            {
                // The override name ends in "TextText", e.g. "RadioButton2TextText", matching the
                // names used by the group check.
                Utils.PrepareUCOverridePropertyData(
                    "string",
                    "Text",
                    ctrProp.SelectSingleNode("text").InnerText,
                    radioButton.Content.StackPanel.TextBlock.Text,
                    radioButton.Content.StackPanel.TextBlock,
                    UCPlaceholder,
                    radioButton.Name + "TextText"
                    );
                if (ctrProp.SelectSingleNode("text").InnerText.Length > radioButton.Content.StackPanel.TextBlock.Text.Length && (ctrProp.Attributes.GetNamedItem("w") == null || ctrProp.Attributes.GetNamedItem("w").InnerText == "-1"))
                {
                    if (ctrProp.SelectSingleNode("size") != null && ctrProp.SelectSingleNode("icon") == null)
                    {
                        // Radio button width is 60 plus the text estimate, with the same numbers
                        // as the check box.
                        int twl = 60 + (ctrProp.SelectSingleNode("text").InnerText.Length) * (Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText)) / 2;
                        if (twl > radioButton.Width)
                        {
                            Utils.PrepareUCOverridePropertyData(
                                "int",
                                "Width",
                                twl + "",
                                radioButton.Width + "",
                                radioButton,
                                UCPlaceholder,
                                radioButton.Name + "Width"
                                );
                        }
                    }
                    else if (ctrProp.SelectSingleNode("icon") != null && ctrProp.SelectSingleNode("size") != null)
                    {
                        string oldnewFontSizeW = Utils.PrepareAttributeForUserControlXMLSerialization("FontSize", ctrProp.SelectSingleNode("icon").InnerText);
                        // For example, icon size 16 with 8 characters at size 14 gives 60 + 16 +
                        // 56 = 132.
                        int twl = 60 + Convert.ToInt32(oldnewFontSizeW) + (ctrProp.SelectSingleNode("text").InnerText.Length) * (Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText)) / 2;
                        if (twl > radioButton.Width)
                        {
                            Utils.PrepareUCOverridePropertyData(
                                "int",
                                "Width",
                                twl + "",
                                radioButton.Width + "",
                                radioButton,
                                UCPlaceholder,
                                radioButton.Name + "Width"
                                );
                        }
                    }
                    else if (ctrProp.SelectSingleNode("icon") != null)
                    {
                        string oldnewFontSizeW = Utils.PrepareAttributeForUserControlXMLSerialization("FontSize", ctrProp.SelectSingleNode("icon").InnerText);
                        // Without a size node, the content TextBlock's current FontSize is used
                        // with the icon size.
                        int twl = 60 + Convert.ToInt32(oldnewFontSizeW) + (ctrProp.SelectSingleNode("text").InnerText.Length) * (radioButton.Content.StackPanel.TextBlock.FontSize) / 2;
                        if (twl > radioButton.Width)
                        {
                            Utils.PrepareUCOverridePropertyData(
                                "int",
                                "Width",
                                twl + "",
                                radioButton.Width + "",
                                radioButton,
                                UCPlaceholder,
                                radioButton.Name + "Width"
                                );
                        }
                    }
                    else
                    {
                        // This branch runs with neither icon nor size. For example, 10 characters
                        // at FontSize 12 give 60 + 60 = 120.
                        int twl = 60 + (ctrProp.SelectSingleNode("text").InnerText.Length) * (radioButton.Content.StackPanel.TextBlock.FontSize) / 2;
                        if (twl > radioButton.Width)
                        {
                            Utils.PrepareUCOverridePropertyData(
                                "int",
                                "Width",
                                twl + "",
                                radioButton.Width + "",
                                radioButton,
                                UCPlaceholder,
                                radioButton.Name + "Width"
                                );
                        }
                    }


                }
            }
            if (ctrProp.SelectSingleNode("color") != null)
            {
                // An icon is created so that the colour can also be recorded as the icon
                // foreground.
                if (radioButton.Content.StackPanel.FontIcon == null)
                {
                    radioButton.Content.StackPanel.FontIcon = new FontIcon();
                }
                // The colour is recorded on the text first and then on the icon, which was created
                // above if missing.
                Utils.PrepareUCOverridePropertyData(
                    "SolidColorBrush",
                    "Foreground",
                    ctrProp.SelectSingleNode("color").InnerText,
                    radioButton.Content.StackPanel.TextBlock.Foreground,
                    radioButton.Content.StackPanel.TextBlock,
                    UCPlaceholder,
                    radioButton.Name + "TextForeground"
                    );
                Utils.PrepareUCOverridePropertyData(
                    "SolidColorBrush",
                    "Foreground",
                    ctrProp.SelectSingleNode("color").InnerText,
                    radioButton.Content.StackPanel.FontIcon.Foreground,
                    radioButton.Content.StackPanel.FontIcon,
                    UCPlaceholder,
                    radioButton.Name + "IconForeground"
                    );

            }
            // Style overrides go to the content TextBlock with "Text" in the name, e.g.
            // "RadioButton2TextFontWeight".
            if (ctrProp.SelectSingleNode("bold") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "FontWeight",
                    "FontWeight",
                    ctrProp.SelectSingleNode("bold").InnerText,
                    radioButton.Content.StackPanel.TextBlock.FontWeight,
                    radioButton.Content.StackPanel.TextBlock,
                    UCPlaceholder,
                    radioButton.Name + "TextFontWeight"
                    );
            }
            if (ctrProp.SelectSingleNode("italic") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "FontStyle",
                    "FontStyle",
                    ctrProp.SelectSingleNode("italic").InnerText,
                    radioButton.Content.StackPanel.TextBlock.FontStyle,
                    radioButton.Content.StackPanel.TextBlock,
                    UCPlaceholder,
                    radioButton.Name + "TextFontStyle"
                    );
            }
            if (ctrProp.SelectSingleNode("underline") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "TextDecorations",
                    "TextDecorations",
                    ctrProp.SelectSingleNode("underline").InnerText,
                    radioButton.Content.StackPanel.TextBlock.TextDecorations,
                    radioButton.Content.StackPanel.TextBlock,
                    UCPlaceholder,
                    radioButton.Name + "TextTextDecorations"
                    );
            }
            if (ctrProp.SelectSingleNode("size") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "Int32",
                    "FontSize",
                    ctrProp.SelectSingleNode("size").InnerText,
                    radioButton.Content.StackPanel.TextBlock.FontSize + "",
                    radioButton.Content.StackPanel.TextBlock,
                    UCPlaceholder,
                    radioButton.Name + "TextFontSize"
                    );

                if (Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText) > radioButton.Content.StackPanel.TextBlock.FontSize
                    && (ctrProp.Attributes.GetNamedItem("h") == null || ctrProp.Attributes.GetNamedItem("h").InnerText=="-1"))
                {
                    // Radio button height is the font size plus 10.
                    int th = Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText) + 10;
                    // For example, size 18 gives 28, applied only when the radio button is lower
                    // than that.
                    if (th > radioButton.Height)
                    {
                        Utils.PrepareUCOverridePropertyData(
                            "int",
                            "Height",
                            th + "",
                            radioButton.Height + "",
                            radioButton,
                            UCPlaceholder,
                            radioButton.Name + "Height"
                            );
                    }
                }
                if (Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText) > radioButton.Content.StackPanel.TextBlock.FontSize
                    && (ctrProp.Attributes.GetNamedItem("w") == null || ctrProp.Attributes.GetNamedItem("w").InnerText == "-1"))
                {
                    if (ctrProp.SelectSingleNode("text") != null && !(ctrProp.SelectSingleNode("text").InnerText.Length > radioButton.Content.StackPanel.TextBlock.Text.Length))
                    {
                        // This branch runs only for text that did not grow, using the new size.
                        int twl = 60 + (ctrProp.SelectSingleNode("text").InnerText.Length) * (Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText)) / 2;
                        if (twl > radioButton.Width)
                        {
                            Utils.PrepareUCOverridePropertyData(
                                "int",
                                "Width",
                                twl + "",
                                radioButton.Width + "",
                                radioButton,
                                UCPlaceholder,
                                radioButton.Name + "Width"
                                );
                        }
                    }
                    else if (ctrProp.SelectSingleNode("text") == null)
                    {
                        // For example, existing text of 5 characters at size 16 gives 60 + 40 =
                        // 100.
                        int twl = 60 + (radioButton.Content.StackPanel.TextBlock.Text.Length) * (Convert.ToInt32(ctrProp.SelectSingleNode("size").InnerText)) / 2;
                        if (twl > radioButton.Width)
                        {
                            Utils.PrepareUCOverridePropertyData(
                                "int",
                                "Width",
                                twl + "",
                                radioButton.Width + "",
                                radioButton,
                                UCPlaceholder,
                                radioButton.Name + "Width"
                                );
                        }
                    }
                }
            }
            if (ctrProp.SelectSingleNode("state") != null)
            {
                // Only "selected" and "disabled" are mapped. Any other state word records nothing.
                if (ctrProp.SelectSingleNode("state").InnerText == "selected")
                {
                    // Appending "" turns the bool IsChecked into "True" or "False" for the old
                    // value.
                    Utils.PrepareUCOverridePropertyData(
                        "bool",
                        "IsChecked",
                        ctrProp.SelectSingleNode("state").InnerText,
                        radioButton.IsChecked+"",
                        radioButton,
                        UCPlaceholder,
                        radioButton.Name + "IsChecked"
                        );
                }
                if (ctrProp.SelectSingleNode("state").InnerText == "disabled")
                {
                    Utils.PrepareUCOverridePropertyData(
                        "bool",
                        "IsEnabled",
                        ctrProp.SelectSingleNode("state").InnerText,
                        radioButton.IsEnabled+"",
                        radioButton,
                        UCPlaceholder,
                        radioButton.Name + "IsEnabled"
                        );
                }
            }
        }

        /// <summary>
        /// Compares background colour and alpha, border colour and border style of a Border
        /// instance. Colour and alpha are attached to the border element, though their old values
        /// come from its background brush.
        /// </summary>
        private void CheckBorderChanges(Border border, XmlNode ctrProp, UserControlPlaceHolder UCPlaceholder)
        {
            if (ctrProp.SelectSingleNode("color") != null)
            {
                // A background is created only when missing, so an existing brush keeps its old
                // Color and Opacity as the comparison base.
                if (border.Background == null || border.Background.SolidColorBrush==null)
                {
                    border.Background = new Background();
                    border.Background.SolidColorBrush = new SolidColorBrush();
                }
                // The override is attached to the border itself, not to the brush that holds the
                // colour.
                Utils.PrepareUCOverridePropertyData(
                    "Color",
                    "Color",
                    ctrProp.SelectSingleNode("color").InnerText,
                    border.Background.SolidColorBrush.Color,
                    border,
                    UCPlaceholder,
                    border.Name + "Color"
                    );
                // Alpha is considered only together with a colour change on a border.
                if (ctrProp.SelectSingleNode("backgroundAlpha") != null)
                {
                    Utils.PrepareUCOverridePropertyData(
                        "Double",
                        "Opacity",
                        ctrProp.SelectSingleNode("backgroundAlpha").InnerText,
                        border.Background.SolidColorBrush.Opacity + "",
                        border,
                        UCPlaceholder,
                        border.Name + "Opacity"
                        );
                }
            }
            // borderColor maps to BorderBrush and is passed whenever present.
            if (ctrProp.SelectSingleNode("borderColor") != null)
            {
                Utils.PrepareUCOverridePropertyData(
                    "SolidColorBrush",
                    "BorderBrush",
                    ctrProp.SelectSingleNode("borderColor").InnerText,
                    border.BorderBrush,
                    border,
                    UCPlaceholder,
                    border.Name + "BorderBrush"
                    );
            }

            if (ctrProp.SelectSingleNode("borderStyle") != null)
            {
                // Only "roundedSolid" changes the corner radius. The style name itself is passed
                // as the new value.
                if (ctrProp.SelectSingleNode("borderStyle").InnerText == "roundedSolid")
                {
                    // The old value is the current CornerRadius converted to text.
                    Utils.PrepareUCOverridePropertyData(
                        "CornerRadius",
                        "CornerRadius",
                        ctrProp.SelectSingleNode("borderStyle").InnerText,
                        border.CornerRadius + "",
                        border,
                        UCPlaceholder,
                        border.Name + "CornerRadius"
                        );
                }
                // "none" zeroes the thickness. Because the style is a single word, at most one of
                // the two style checks matches.
                if (ctrProp.SelectSingleNode("borderStyle").InnerText == "none")
                {
                    Utils.PrepareUCOverridePropertyData(
                        "Thickness",
                        "BorderThickness",
                        "0,0,0,0",
                        border.BorderThickness + "",
                        border,
                        UCPlaceholder,
                        border.Name + "BorderThickness"
                        );
                    // With "none" and no explicit border colour, "none" is also passed as the
                    // BorderBrush value.
                    if (ctrProp.SelectSingleNode("borderColor") == null)
                    {
                        Utils.PrepareUCOverridePropertyData(
                            "SolidColorBrush",
                            "BorderBrush",
                            ctrProp.SelectSingleNode("borderStyle").InnerText,
                            border.BorderBrush,
                            border,
                            UCPlaceholder,
                            border.Name + "BorderBrush"
                            );
                    }
                }
            }
        }


        /// <summary>
        /// Applies one group instance to every member of the definition's group. With a text node,
        /// each line carries a state marker or "DELETED" and is matched to the member at the same
        /// index. Without a text node, colour, styles and links go to every member by position.
        /// </summary>
        private void CheckRadioButtonGroupChanges(RadioButton radioButton, XmlNode ctrProp, UserControlPlaceHolder UCPlaceholder, UserControl uc)
        {

            List<RadioButton> rbs = new List<RadioButton>();
            // The members are copied so that text line i lines up with member i.
            rbs.AddRange(radioButton.Group.RadioButtons);
            //maybe there are no href attributes
            string[] hrefs = new string[0];
            // Without an hrefs node, the array stays empty and no member gets a link override.
            if (ctrProp.SelectSingleNode("hrefs") != null)
            {
                // Encoded commas are decoded before splitting, so href i belongs to member i.
                hrefs = ctrProp.SelectSingleNode("hrefs").InnerText.Replace("%2C", ",").Split(',');
            }

            if (ctrProp.SelectSingleNode("text") != null)
            {


                // Only encoded spaces and line breaks are decoded here. The state markers stay
                // percent-encoded, which is why the checks below look for "%28o%29", "%28 %29" and
                // "%28-%29" rather than "(o)", "( )" and "(-)".
                string[] radioButtonTexts = ctrProp.SelectSingleNode("text").InnerText.Replace("%20", " ").Replace("%0A", ";").Split(';');
                // Marked lines must not outnumber the group's members, because rbs[i] is read for
                // each of them.
                for (int i = 0; i < radioButtonTexts.Length; i++)
                {

                    // Line i of the instance text is matched to member i of the group. A line with
                    // none of the markers and no "DELETED" produces no override at all, not even
                    // for text, colour or links.
                    if (radioButtonTexts[i].Contains("%28o%29") || radioButtonTexts[i].Contains("%28 %29") || radioButtonTexts[i].Contains("%28-%29") || radioButtonTexts[i].Contains("DELETED"))
                    {
                        // Collapsed represents as "DELETED" logic, everything else "SHOW"
                        if (radioButtonTexts[i].Contains("DELETED"))
                        {
                            // "DELETED" hides the member, and nothing else is checked for that
                            // line.
                            Utils.PrepareUCOverridePropertyData(
                                "Visibility",
                                "Visibility",
                                "Collapsed",
                                rbs[i].Visibility,
                                rbs[i],
                                UCPlaceholder,
                                rbs[i].Name + "Visibility"
                                );
                        }
                        else
                        {
                            // %28o%29 represent the (x)-like defaut element state
                            if (radioButtonTexts[i].Contains("%28o%29"))
                            {
                                // Checking is recorded only when the member is not already
                                // checked, so a line that matches the definition adds nothing.
                                if (!rbs[i].IsChecked)
                                {
                                    Utils.PrepareUCOverridePropertyData(
                                        "bool",
                                        "IsChecked",
                                        "selected",
                                        rbs[i].IsChecked+"",
                                        rbs[i],
                                        UCPlaceholder,
                                        rbs[i].Name + "IsChecked"
                                        );
                                }
                                // The marker is removed so that the remaining text can be compared
                                // with the member text.
                                radioButtonTexts[i] = radioButtonTexts[i].Replace("%28o%29", "");

                            }
                            // %28 %29 is the ( )-like element state and %28-%29 is the (-)- like element state
                            else if (radioButtonTexts[i].Contains("%28 %29")||radioButtonTexts[i].Contains("%28-%29"))
                            {
                                // An unselected marker records an override only when the member is
                                // checked in the definition.
                                if (rbs[i].IsChecked)
                                {
                                    Utils.PrepareUCOverridePropertyData(
                                       "bool",
                                       "IsChecked",
                                       "notSelected",
                                       rbs[i].IsChecked + "",
                                       rbs[i],
                                       UCPlaceholder,
                                       rbs[i].Name + "IsChecked"
                                       );
                                }
                                // Both unselected markers are removed, so either one leaves only
                                // the label text.
                                radioButtonTexts[i] = radioButtonTexts[i].Replace("%28 %29", "");
                                radioButtonTexts[i] = radioButtonTexts[i].Replace("%28-%29", "");
                            }
                            // "-" at the beginnng and the end represents the disabled state even if the element has "(o)"also
                            if (radioButtonTexts[i].StartsWith("-") && radioButtonTexts[i].EndsWith("-"))
                            {
                                // Disabling is recorded only when the member is currently enabled.
                                if (rbs[i].IsEnabled)
                                {
                                    Utils.PrepareUCOverridePropertyData(
                                        "bool",
                                        "IsEnabled",
                                        "disabled",
                                        rbs[i].IsEnabled + "",
                                        rbs[i],
                                        UCPlaceholder,
                                        rbs[i].Name + "IsEnabled"
                                        );
                                }
                                // Trim('-') removes every leading and trailing dash. For example,
                                // "-Option-" becomes "Option" and "--A--" becomes "A".
                                radioButtonTexts[i] = radioButtonTexts[i].Trim('-');
                            }
                            else
                            {
                                // A line without surrounding dashes re-enables a member that the
                                // definition had disabled.
                                if (!rbs[i].IsEnabled)
                                {
                                    Utils.PrepareUCOverridePropertyData(
                                        "bool",
                                        "IsEnabled",
                                        "enabled",
                                        rbs[i].IsEnabled + "",
                                        rbs[i],
                                        UCPlaceholder,
                                        rbs[i].Name + "IsEnabled"
                                        );
                                }
                            }
                            // The comparison uses the text left after the marker and dashes are
                            // removed. For example, "%28o%29 Yes" leaves " Yes", including its
                            // leading space.
                            if (radioButtonTexts[i] != rbs[i].Content.StackPanel.TextBlock.Text)
                            {
                                Utils.PrepareUCOverridePropertyData(
                                    "string",
                                    "Text",
                                    radioButtonTexts[i],
                                    rbs[i].Content.StackPanel.TextBlock.Text,
                                    rbs[i].Content.StackPanel.TextBlock,
                                    UCPlaceholder,
                                    rbs[i].Name + "TextText"
                                    );
                            }
                            // Group-wide styles are recorded again for each marked line, with each
                            // member's own name in the override name.
                            if (ctrProp.SelectSingleNode("color") != null)
                            {
                                Utils.PrepareUCOverridePropertyData(
                                    "SolidColorBrush",
                                    "Foreground",
                                    ctrProp.SelectSingleNode("color").InnerText,
                                    rbs[i].Content.StackPanel.TextBlock.Foreground,
                                    rbs[i].Content.StackPanel.TextBlock,
                                    UCPlaceholder,
                                    rbs[i].Name + "TextForeground"
                                    );
                            }
                            if (ctrProp.SelectSingleNode("bold") != null)
                            {
                                Utils.PrepareUCOverridePropertyData(
                                    "FontWeight",
                                    "FontWeight",
                                    ctrProp.SelectSingleNode("bold").InnerText,
                                    rbs[i].Content.StackPanel.TextBlock.FontWeight,
                                    rbs[i].Content.StackPanel.TextBlock,
                                    UCPlaceholder,
                                    rbs[i].Name + "TextFontWeight"
                                    );
                            }
                            if (ctrProp.SelectSingleNode("italic") != null)
                            {
                                Utils.PrepareUCOverridePropertyData(
                                    "FontStyle",
                                    "FontStyle",
                                    ctrProp.SelectSingleNode("italic").InnerText,
                                    rbs[i].Content.StackPanel.TextBlock.FontStyle,
                                    rbs[i].Content.StackPanel.TextBlock,
                                    UCPlaceholder,
                                    rbs[i].Name + "TextFontStyle"
                                    );
                            }
                            if (ctrProp.SelectSingleNode("underline") != null)
                            {
                                Utils.PrepareUCOverridePropertyData(
                                    "TextDecorations",
                                    "TextDecorations",
                                    ctrProp.SelectSingleNode("underline").InnerText,
                                    rbs[i].Content.StackPanel.TextBlock.TextDecorations,
                                    rbs[i].Content.StackPanel.TextBlock,
                                    UCPlaceholder,
                                    rbs[i].Name + "TextTextDecorations"
                                    );
                            }
                            if (ctrProp.SelectSingleNode("size") != null)
                            {
                                Utils.PrepareUCOverridePropertyData(
                                    "Int32",
                                    "FontSize",
                                    ctrProp.SelectSingleNode("size").InnerText,
                                    rbs[i].Content.StackPanel.TextBlock.FontSize + "",
                                    rbs[i].Content.StackPanel.TextBlock,
                                    UCPlaceholder,
                                    rbs[i].Name + "TextFontSize"
                                    );
                            }
                            // A link is considered only when hrefs has a non-empty entry at this
                            // index. Lines past the end of hrefs get no link.
                            if (i < hrefs.Length && hrefs[i] != "")
                            {
                                // Only the part before the first '%' is compared with the current
                                // href. The full string is stored here.
                                if (rbs[i].Href != Utils.PrepareAttributeForCSSerialization("Href", hrefs[i]))
                                {
                                    // The member is marked as link-bearing before the placeholder
                                    // entry is added under its Id.
                                    rbs[i].IsHrefDepProp = true;
                                    if (!rbs[i].IsActive())
                                    {
                                        rbs[i].Href = "Placeholder";
                                    }
                                    UCPlaceholder.OverridenHrefs.Add(rbs[i].Id, hrefs[i]);
                                }
                            }

                        }
                    }
                }
            }
            else
            {
                // With no text override, the styles are applied to every member, and the links are
                // matched by position j.
                int j = 0;
                foreach (RadioButton rbh in rbs)
                {
                    // Without text, colour and styles apply to every member, including members the
                    // instance would otherwise leave untouched.
                    if (ctrProp.SelectSingleNode("color") != null)
                    {
                        Utils.PrepareUCOverridePropertyData(
                            "SolidColorBrush",
                            "Foreground",
                            ctrProp.SelectSingleNode("color").InnerText,
                            rbh.Content.StackPanel.TextBlock.Foreground,
                            rbh.Content.StackPanel.TextBlock,
                            UCPlaceholder,
                            rbh.Name + "TextForeground"
                            );
                    }
                    if (ctrProp.SelectSingleNode("bold") != null)
                    {
                        Utils.PrepareUCOverridePropertyData(
                            "FontWeight",
                            "FontWeight",
                            ctrProp.SelectSingleNode("bold").InnerText,
                            rbh.Content.StackPanel.TextBlock.FontWeight,
                            rbh.Content.StackPanel.TextBlock,
                            UCPlaceholder,
                            rbh.Name + "TextFontWeight"
                            );
                    }
                    if (ctrProp.SelectSingleNode("italic") != null)
                    {
                        Utils.PrepareUCOverridePropertyData(
                            "FontStyle",
                            "FontStyle",
                            ctrProp.SelectSingleNode("italic").InnerText,
                            rbh.Content.StackPanel.TextBlock.FontStyle,
                            rbh.Content.StackPanel.TextBlock,
                            UCPlaceholder,
                            rbh.Name + "TextFontStyle"
                            );
                    }
                    if (ctrProp.SelectSingleNode("underline") != null)
                    {
                        Utils.PrepareUCOverridePropertyData(
                            "TextDecorations",
                            "TextDecorations",
                            ctrProp.SelectSingleNode("underline").InnerText,
                            rbh.Content.StackPanel.TextBlock.TextDecorations,
                            rbh.Content.StackPanel.TextBlock,
                            UCPlaceholder,
                            rbh.Name + "TextTextDecorations"
                            );
                    }
                    if (ctrProp.SelectSingleNode("size") != null)
                    {
                        Utils.PrepareUCOverridePropertyData(
                            "Int32",
                            "FontSize",
                            ctrProp.SelectSingleNode("size").InnerText,
                            rbh.Content.StackPanel.TextBlock.FontSize + "",
                            rbh.Content.StackPanel.TextBlock,
                            UCPlaceholder,
                            rbh.Name + "TextFontSize"
                            );
                    }
                    if (j < hrefs.Length && hrefs[j] != "")
                    {
                        // rbs[j] is the same member as rbh, because j counts the loop over rbs.
                        if (rbs[j].Href != Utils.PrepareAttributeForCSSerialization("Href", hrefs[j]))
                        {
                            rbs[j].IsHrefDepProp = true;
                            if (!rbs[j].IsActive())
                            {
                                rbs[j].Href = "Placeholder";
                            }
                            // Here only the part of the href before the first '%' is stored.
                            UCPlaceholder.OverridenHrefs.Add(rbh.Id, Utils.PrepareAttributeForCSSerialization("Href", hrefs[j]));
                        }
                    }
                    // j advances once per member, keeping it aligned with the position in hrefs.
                    j++;
                }
            }
        }
        /// <summary>
        /// Does for a check box group what CheckRadioButtonGroupChanges does for radio buttons. The
        /// markers are square brackets, and IsChecked is compared as a text literal instead of a
        /// bool.
        /// </summary>
        private void CheckCheckBoxGroupChanges(CheckBox checkBox, XmlNode ctrProp, UserControlPlaceHolder UCPlaceholder, UserControl uc)
        {
            // The group list is used directly, without a copy.
            List<CheckBox> chbs = checkBox.Group.CheckBoxes;
            //maybe there are no href attributes
            string[] hrefs = new string[0];
            if (ctrProp.SelectSingleNode("hrefs") != null)
            {
                // Encoded commas are decoded before splitting, so entry i of hrefs belongs to
                // check box i.
                hrefs = ctrProp.SelectSingleNode("hrefs").InnerText.Replace("%2C", ",").Split(',');
            }
            if (ctrProp.SelectSingleNode("text") != null)
            {


                // Same scheme as the radio button group, with square-bracket markers: "%5Bx%5D"
                // for checked, "%5B %5D" for unchecked and "%5B-%5D" for indeterminate. Line i
                // maps to check box i.
                string[] checkBoxTexts = ctrProp.SelectSingleNode("text").InnerText.Replace("%20", " ").Replace("%0A", ";").Split(';');
                // Marked lines must not outnumber the check boxes, because chbs[i] is read for
                // each of them.
                for (int i = 0; i < checkBoxTexts.Length; i++)
                {

                    if (checkBoxTexts[i].Contains("%5Bx%5D") || checkBoxTexts[i].Contains("%5B %5D") || checkBoxTexts[i].Contains("%5B-%5D") || checkBoxTexts[i].Contains("DELETED"))
                    {
                        // Collapsed represents as "DELETED" logic, everything else "SHOW"
                        if (checkBoxTexts[i].Contains("DELETED"))
                        {
                            // "DELETED" collapses the box and skips the markers, dashes, text,
                            // styles and link for that line.
                            Utils.PrepareUCOverridePropertyData(
                                "Visibility",
                                "Visibility",
                                "Collapsed",
                                chbs[i].Visibility,
                                chbs[i],
                                UCPlaceholder,
                                chbs[i].Name + "Visibility"
                                );
                        }
                        else
                        {
                            // %5Bx%5D represent the [x]-like defaut element state
                            if (checkBoxTexts[i].Contains("%5Bx%5D"))
                            {
                                // IsChecked on a check box is held as a XAML literal string:
                                // "true", "false", or "{x:Null}" for the indeterminate state. Each
                                // marker records an override only when the stored literal differs.
                                if (chbs[i].IsChecked != "true")
                                {
                                    Utils.PrepareUCOverridePropertyData(
                                        "bool",
                                        "IsChecked",
                                        "selected",
                                        chbs[i].IsChecked+"",
                                        chbs[i],
                                        UCPlaceholder,
                                        chbs[i].Name + "IsChecked"
                                        );
                                }
                                // The checked marker is removed so that the remaining text can be
                                // compared with the member's label.
                                checkBoxTexts[i] = checkBoxTexts[i].Replace("%5Bx%5D", "");

                            }
                            // %5B %5D is the [ ]-like element state and %5B-%5D is the [-]- like element state
                            else if (checkBoxTexts[i].Contains("%5B %5D"))
                            {
                                // Only the empty-box marker unchecks. The dash marker is handled
                                // separately as indeterminate.
                                if (chbs[i].IsChecked != "false")
                                {
                                    Utils.PrepareUCOverridePropertyData(
                                       "bool",
                                       "IsChecked",
                                       "notSelected",
                                       chbs[i].IsChecked + "",
                                       chbs[i],
                                       UCPlaceholder,
                                       chbs[i].Name + "IsChecked"
                                       );
                                }
                                // The empty-box marker is removed, leaving the label and any
                                // surrounding dashes.
                                checkBoxTexts[i] = checkBoxTexts[i].Replace("%5B %5D", "");

                            }
                            else if (checkBoxTexts[i].Contains("%5B-%5D"))
                            {
                                // The indeterminate marker is compared with "{x:Null}", the XAML
                                // form of a null bool? that puts the check box in its third state.
                                if (chbs[i].IsChecked != "{x:Null}")
                                {
                                    Utils.PrepareUCOverridePropertyData(
                                       "bool",
                                       "IsChecked",
                                       "indeterminate",
                                       chbs[i].IsChecked + "",
                                       chbs[i],
                                       UCPlaceholder,
                                       chbs[i].Name + "IsChecked"
                                       );
                                }
                                // The indeterminate marker is removed in the same way before the
                                // dash test.
                                checkBoxTexts[i] = checkBoxTexts[i].Replace("%5B-%5D", "");

                            }
                            // "-" at the beginnng and the end represents the disabled state even if the element has "(o)"also
                            if (checkBoxTexts[i].StartsWith("-") && checkBoxTexts[i].EndsWith("-"))
                            {
                                // Disabling is recorded only when the check box is currently
                                // enabled.
                                if (chbs[i].IsEnabled)
                                {
                                    Utils.PrepareUCOverridePropertyData(
                                        "bool",
                                        "IsEnabled",
                                        "disabled",
                                        chbs[i].IsEnabled + "",
                                        chbs[i],
                                        UCPlaceholder,
                                        chbs[i].Name + "IsEnabled"
                                        );
                                }
                                // Surrounding dashes are stripped after the state marker has been
                                // removed.
                                checkBoxTexts[i] = checkBoxTexts[i].Trim('-');
                            }
                            else
                            {
                                // A line without surrounding dashes re-enables a check box that
                                // the definition had disabled.
                                if (!chbs[i].IsEnabled)
                                {
                                    Utils.PrepareUCOverridePropertyData(
                                        "bool",
                                        "IsEnabled",
                                        "enabled",
                                        chbs[i].IsEnabled + "",
                                        chbs[i],
                                        UCPlaceholder,
                                        chbs[i].Name + "IsEnabled"
                                        );
                                }
                            }
                            // The cleaned text is compared with the member's label, and only a
                            // differing label records a Text override.
                            if (checkBoxTexts[i] != chbs[i].Content.StackPanel.TextBlock.Text)
                            {
                                Utils.PrepareUCOverridePropertyData(
                                    "string",
                                    "Text",
                                    checkBoxTexts[i],
                                    chbs[i].Content.StackPanel.TextBlock.Text,
                                    chbs[i].Content.StackPanel.TextBlock,
                                    UCPlaceholder,
                                    chbs[i].Name + "TextText"
                                    );
                            }
                            // Group-wide colour and styles are recorded for each marked line on
                            // that member's TextBlock.
                            if (ctrProp.SelectSingleNode("color") != null)
                            {
                                Utils.PrepareUCOverridePropertyData(
                                    "SolidColorBrush",
                                    "Foreground",
                                    ctrProp.SelectSingleNode("color").InnerText,
                                    chbs[i].Content.StackPanel.TextBlock.Foreground,
                                    chbs[i].Content.StackPanel.TextBlock,
                                    UCPlaceholder,
                                    chbs[i].Name + "TextForeground"
                                    );
                            }
                            if (ctrProp.SelectSingleNode("bold") != null)
                            {
                                Utils.PrepareUCOverridePropertyData(
                                    "FontWeight",
                                    "FontWeight",
                                    ctrProp.SelectSingleNode("bold").InnerText,
                                    chbs[i].Content.StackPanel.TextBlock.FontWeight,
                                    chbs[i].Content.StackPanel.TextBlock,
                                    UCPlaceholder,
                                    chbs[i].Name + "TextFontWeight"
                                    );
                            }
                            if (ctrProp.SelectSingleNode("italic") != null)
                            {
                                Utils.PrepareUCOverridePropertyData(
                                    "FontStyle",
                                    "FontStyle",
                                    ctrProp.SelectSingleNode("italic").InnerText,
                                    chbs[i].Content.StackPanel.TextBlock.FontStyle,
                                    chbs[i].Content.StackPanel.TextBlock,
                                    UCPlaceholder,
                                    chbs[i].Name + "TextFontStyle"
                                    );
                            }
                            if (ctrProp.SelectSingleNode("underline") != null)
                            {
                                Utils.PrepareUCOverridePropertyData(
                                    "TextDecorations",
                                    "TextDecorations",
                                    ctrProp.SelectSingleNode("underline").InnerText,
                                    chbs[i].Content.StackPanel.TextBlock.TextDecorations,
                                    chbs[i].Content.StackPanel.TextBlock,
                                    UCPlaceholder,
                                    chbs[i].Name + "TextTextDecorations"
                                    );
                            }
                            if (ctrProp.SelectSingleNode("size") != null)
                            {
                                Utils.PrepareUCOverridePropertyData(
                                    "Int32",
                                    "FontSize",
                                    ctrProp.SelectSingleNode("size").InnerText,
                                    chbs[i].Content.StackPanel.TextBlock.FontSize + "",
                                    chbs[i].Content.StackPanel.TextBlock,
                                    UCPlaceholder,
                                    chbs[i].Name + "TextFontSize"
                                    );
                            }
                            // A link is considered only when hrefs has a non-empty entry at this
                            // index.
                            if (i < hrefs.Length && hrefs[i] != "")
                            {
                                if (chbs[i].Href != Utils.PrepareAttributeForCSSerialization("Href", hrefs[i]))
                                {
                                    chbs[i].IsHrefDepProp = true;
                                    if (!chbs[i].IsActive())
                                    {
                                        chbs[i].Href = "Placeholder";
                                    }
                                    UCPlaceholder.OverridenHrefs.Add(chbs[i].Id, hrefs[i]);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                int j = 0;
                // Without text, every check box gets the group-wide colour and styles, and links
                // are matched by position j.
                foreach (CheckBox chb in chbs)
                {
                    if (ctrProp.SelectSingleNode("color") != null)
                    {
                        Utils.PrepareUCOverridePropertyData(
                            "SolidColorBrush",
                            "Foreground",
                            ctrProp.SelectSingleNode("color").InnerText,
                            chb.Content.StackPanel.TextBlock.Foreground,
                            chb.Content.StackPanel.TextBlock,
                            UCPlaceholder,
                            chb.Name + "TextForeground"
                            );
                    }
                    if (ctrProp.SelectSingleNode("bold") != null)
                    {
                        Utils.PrepareUCOverridePropertyData(
                            "FontWeight",
                            "FontWeight",
                            ctrProp.SelectSingleNode("bold").InnerText,
                            chb.Content.StackPanel.TextBlock.FontWeight,
                            chb.Content.StackPanel.TextBlock,
                            UCPlaceholder,
                            chb.Name + "TextFontWeight"
                            );
                    }
                    if (ctrProp.SelectSingleNode("italic") != null)
                    {
                        Utils.PrepareUCOverridePropertyData(
                            "FontStyle",
                            "FontStyle",
                            ctrProp.SelectSingleNode("italic").InnerText,
                            chb.Content.StackPanel.TextBlock.FontStyle,
                            chb.Content.StackPanel.TextBlock,
                            UCPlaceholder,
                            chb.Name + "TextFontStyle"
                            );
                    }
                    if (ctrProp.SelectSingleNode("underline") != null)
                    {
                        Utils.PrepareUCOverridePropertyData(
                            "TextDecorations",
                            "TextDecorations",
                            ctrProp.SelectSingleNode("underline").InnerText,
                            chb.Content.StackPanel.TextBlock.TextDecorations,
                            chb.Content.StackPanel.TextBlock,
                            UCPlaceholder,
                            chb.Name + "TextTextDecorations"
                            );
                    }
                    if (ctrProp.SelectSingleNode("size") != null)
                    {
                        Utils.PrepareUCOverridePropertyData(
                            "Int32",
                            "FontSize",
                            ctrProp.SelectSingleNode("size").InnerText,
                            chb.Content.StackPanel.TextBlock.FontSize + "",
                            chb.Content.StackPanel.TextBlock,
                            UCPlaceholder,
                            chb.Name + "TextFontSize"
                            );
                    }
                    if (j < hrefs.Length && hrefs[j] != "")
                    {
                        // chbs[j] is the same check box as chb, because j counts the loop over
                        // chbs.
                        if (chbs[j].Href != Utils.PrepareAttributeForCSSerialization("Href", hrefs[j]))
                        {
                            chbs[j].IsHrefDepProp = true;
                            if (!chbs[j].IsActive())
                            {
                                chbs[j].Href = "Placeholder";
                            }
                            // Only the part of the href before the first '%' is stored.
                            UCPlaceholder.OverridenHrefs.Add(chb.Id, Utils.PrepareAttributeForCSSerialization("Href", hrefs[j]));
                        }
                    }
                    // j advances once per check box, staying aligned with the hrefs entries.
                    j++;
                }
            }
        }
    }
}
