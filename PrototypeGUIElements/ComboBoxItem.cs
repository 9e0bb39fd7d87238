/*
 * Generates C# source text that builds one ComboBoxItem at runtime, not XAML markup.
 * GetCSRepresentation writes a declaration for the item, sets IsSelected when it is true, and,
 * when Content holds a StackPanel, writes a horizontal panel with an optional FontIcon and then an
 * optional TextBlock as its children. The item is added to the list variable named by the caller
 * in every case. Values are formatted through Utils.PrepareAttributeForCSSerialization, so the
 * text produced depends on that helper.
 */
using System;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Markup;

namespace PrototypeGUIElements
{
    /// <summary>
    /// A combo box item whose content is produced as C# statements, not XAML.
    /// </summary>
    [ContentProperty("TextBlock")]
    public class ComboBoxItem
    {
        /// <summary>
        /// With DefaultValue(false), an unselected item writes no IsSelected attribute.
        /// </summary>
        [DefaultValue(false), XmlAttribute]
        public bool IsSelected { get; set; }
        /// <summary>
        /// Read only by GetCSRepresentation, which turns the nested StackPanel into code instead of
        /// markup.
        /// </summary>
        [XmlElement("ComboBoxItem.Content")]
        public Content Content { get; set; }

        /// <summary>
        /// Emits C# that builds item number itemCount and adds it to ListName. The number suffix
        /// keeps variable names unique. Example: 2 gives CBI2, SP2, FI2 and TB2.
        /// </summary>
        public String GetCSRepresentation(int itemCount, string ListName)
        {
            StringBuilder CSComboBoxInitializer = new StringBuilder();

            // The leading blank line separates this item's statements from any text that comes
            // before it.
            CSComboBoxInitializer.AppendLine();
            CSComboBoxInitializer.Append("ComboBoxItem CBI" + itemCount + " = new ComboBoxItem();");
            CSComboBoxInitializer.AppendLine();
            // A false value emits nothing, so the generated item keeps the runtime default.
            if (IsSelected == true)
            {
                CSComboBoxInitializer.AppendLine("CBI" + itemCount + ".IsSelected = true;");
            }
            if (Content != null && Content.StackPanel != null)
            {
                CSComboBoxInitializer.Append("StackPanel SP" + itemCount + " = new StackPanel();");
                CSComboBoxInitializer.AppendLine();
                // Horizontal orientation puts the icon and the text side by side.
                CSComboBoxInitializer.AppendLine("SP" + itemCount + ".Orientation = Orientation.Horizontal;");
                if (Content.StackPanel.FontIcon != null)
                {
                    CSComboBoxInitializer.AppendLine("FontIcon FI" + itemCount + " = new FontIcon();");
                    // FontFamily is written unconditionally and placed inside quotes, unlike the
                    // later properties, which are emitted only when set.
                    CSComboBoxInitializer.AppendLine("FI" + itemCount + ".FontFamily = new FontFamily(\"" + Content.StackPanel.FontIcon.FontFamily + "\");");
                    // A FontSize of -1 means no size was set, so no assignment is emitted.
                    if (Content.StackPanel.FontIcon.FontSize != -1)
                    {
                        // For example, itemCount 3 and FontSize 16 emit FI3.FontSize = followed by
                        // the helper's rendering of "16".
                        CSComboBoxInitializer.AppendLine("FI" + itemCount + ".FontSize = " +
                            Utils.PrepareAttributeForCSSerialization("FontSize", Content.StackPanel.FontIcon.FontSize.ToString()) + ";");
                    }
                    if (Content.StackPanel.FontIcon.Glyph != null)
                    {
                        CSComboBoxInitializer.AppendLine("FI" + itemCount + ".Glyph = " +
                            Utils.PrepareAttributeForCSSerialization("Glyph", Content.StackPanel.FontIcon.Glyph) + ";");
                    }
                    if (Content.StackPanel.FontIcon.Foreground != null)
                    {
                        CSComboBoxInitializer.AppendLine("FI" + itemCount + ".Foreground = " +
                            Utils.PrepareAttributeForCSSerialization("Foreground", Content.StackPanel.FontIcon.Foreground) + ";");
                    }
                    // The icon is added before the text block, so it appears first in the
                    // horizontal panel.
                    CSComboBoxInitializer.AppendLine("SP" + itemCount + ".Children.Add(FI" + itemCount + ");");
                }
                if (Content.StackPanel.TextBlock != null)
                {
                    CSComboBoxInitializer.Append("TextBlock TB" + itemCount + " = new TextBlock();");
                    CSComboBoxInitializer.AppendLine();
                    // Only the exact value "Bold" is emitted, so any other weight is dropped.
                    if (Content.StackPanel.TextBlock.FontWeight == "Bold")
                    {
                        CSComboBoxInitializer.AppendLine("TB" + itemCount + ".FontWeight = FontWeights.Bold;");
                    }
                    // In the same way, only "Underline" is emitted.
                    if (Content.StackPanel.TextBlock.TextDecorations == "Underline")
                    {
                        CSComboBoxInitializer.AppendLine("TB" + itemCount + ".TextDecorations = TextDecorations.Underline;");
                    }
                    if (Content.StackPanel.TextBlock.FontStyle == "Italic")
                    {
                        CSComboBoxInitializer.AppendLine("TB" + itemCount + ".FontStyle = FontStyle.Italic;");
                    }
                    // For the TextBlock, a FontSize of 0 means unset. This differs from the
                    // FontIcon's -1.
                    if (Content.StackPanel.TextBlock.FontSize != 0)
                    {
                        CSComboBoxInitializer.AppendLine("TB" + itemCount + ".FontSize = " +
                            Utils.PrepareAttributeForCSSerialization("FontSize", Content.StackPanel.TextBlock.FontSize.ToString()) + ";");
                    }
                    // Text is emitted even when it is null, with no check like the ones around it.
                    CSComboBoxInitializer.AppendLine("TB" + itemCount + ".Text = " + 
                        Utils.PrepareAttributeForCSSerialization("Text", Content.StackPanel.TextBlock.Text) + ";");
                    if (Content.StackPanel.TextBlock.Foreground != null)
                    {
                        CSComboBoxInitializer.AppendLine("TB" + itemCount + ".Foreground = " +
                            Utils.PrepareAttributeForCSSerialization("Foreground", Content.StackPanel.TextBlock.Foreground) + ";");
                    }
                    CSComboBoxInitializer.AppendLine("SP" + itemCount + ".Children.Add(TB" + itemCount + ");");
                }
                // The panel becomes the item's content only after all its children are added.
                CSComboBoxInitializer.AppendLine("CBI" + itemCount + ".Content = SP" + itemCount + ";");
            }
            
            // This runs even without content, so an empty item is still added to ListName.
            CSComboBoxInitializer.AppendLine(ListName + ".Add(CBI" + itemCount +");");

            return CSComboBoxInitializer.ToString();
        }
    }
}
