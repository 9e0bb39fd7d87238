/*
 * Translates mockup attribute values into text for generated XAML and generated C#, and records
 * property overrides for user-control placeholders. PrepareAttributeForUserControlXMLSerialization
 * turns raw mockup strings (flags such as "true", named sizes, decimal colours) into XAML
 * attribute values. PrepareAttributeForCSSerialization turns values such as those the XAML step
 * writes ("True", "{x:Null}", "&#xE700;") into C# expressions like brushes, thicknesses and enum
 * members. Both switch on the attribute name and return an empty string for names they do not
 * handle. The colour cases of the C# path share ResolveColor and ResolveColorOnly, which parse
 * with the WPF ColorConverter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.ComponentModel;
using System.Globalization;
namespace PrototypeGUIElements
{
    /// <summary>
    /// Holds only static members, so no state is kept between calls.
    /// </summary>
    public class Utils
    {
        
       

        /// <summary>
        /// Maps a mockup attribute value to XAML attribute text by attribute name. oldValue is read
        /// only by the ItemsSource case, which wraps it in an x:Bind markup extension, e.g.
        /// oldValue "Items" gives "{x:Bind Items}".
        /// </summary>
        public static string PrepareAttributeForUserControlXMLSerialization(string Name, //attribute name
                                                                            string Value,//attribute Value
                                                                            string oldValue = null)//if is bind this the old Value
        {
            switch (Name)
            {
                case "FontWeight":
                    // Only the exact lowercase string "true" counts as set; null, "True" or any
                    // other text gives Normal. TextDecorations and FontStyle follow the same rule.
                    if (Value == "true")
                    {
                        return "Bold";
                    }
                    else
                    {
                        return "Normal";
                    }
                case "Angle":
                    // Mockup orientation names become rotation angles in degrees; any other value,
                    // null included, falls to default and gives an empty string.
                    switch (Value)
                    {
                        case "down":
                            return "90";
                            
                        case "slanted":
                            return "-25";
                            
                        case "up":
                            return "-90";
                            
                        default:
                            return "";
                            
                    }
                    
                // These names pass the value through unchanged, null included.
                case "ZIndex":
                    return Value;
                case "Opacity":
                    return Value;
                case "ItemsSource":
                    return "{x:Bind " + oldValue + "}";
                case "Height":
                    return Value;
                   
                case "Width":
                    return Value;
                   
                case "Margin":
                    return Value;
                   
                case "Text":
                    // Mockup text arrives percent-encoded, e.g. "Hello%20World" becomes "Hello
                    // World"; quotes, '&' and '<' are then escaped for the attribute.
                    return System.Security.SecurityElement.Escape(Uri.UnescapeDataString(Value));
                   
                case "Foreground":
                    // The mockup stores colours as a decimal integer, written here as six hex
                    // digits: 16711680 gives "#FF0000" and 255 gives "#0000FF".
                    // Non-numeric text throws FormatException.
                    return "#" + Convert.ToInt32(Value).ToString("X6");
                // Color, Background and BorderBrush use the same decimal-to-hex conversion as
                // Foreground; Convert.ToInt32 turns a null string into 0, so null gives "#000000".
                case "Color":
                    return "#" + Convert.ToInt32(Value).ToString("X6");
                case "Background":
                    return "#" + Convert.ToInt32(Value).ToString("X6");
                   
                case "BorderBrush":
                    return "#" + Convert.ToInt32(Value).ToString("X6");

                case "TextDecorations":
                    if (Value == "true")
                    {
                        return "Underline";
                    }
                    else
                    {
                        return "None";
                    }
                   
                  
                   

                case "FontStyle":
                    if (Value == "true")
                    {
                        return "Italic";
                    }
                    else
                    {
                        return "Normal";
                    }
                   

                // A value containing '%' is read as a named size. Longer names are tested first
                // because Contains also finds "large" inside "xlarge" and "small" inside "xsmall";
                // a value holding "xlarge" fails the "xxlarge" test and yields 64. A '%' value
                // with none of the names falls through to the checks below. Value must not be null
                // here.
                case "FontSize":
                    if (Value.Contains('%'))
                    {
                        if (Value.Contains("xxlarge"))
                        {
                            return "128";
                        }
                        else if (Value.Contains("xlarge"))
                        {
                            return "64";
                        }
                        else if (Value.Contains("large"))
                        {
                            return "48";
                        }
                        else if (Value.Contains("medium"))
                        {
                            return "32";
                        }
                        else if (Value.Contains("xsmall"))
                        {
                            return "16";
                        }
                        else if (Value.Contains("small"))
                        {
                            return "24";
                        }
                    }
                    // Zero becomes the default size 11; any other value is returned as it came.
                    if(Value == "0")
                    {
                        return "11";
                    }
                    return Value;
                case "TextAlignment":
                    return Value;
                   

                case "HorizontalContentAlignment":
                    return Value;
                case "IsEnabled":
                    // Only "disabled" turns the element off; every other value, null included,
                    // gives "true".
                    if (Value == "disabled")
                    {
                        return "false";
                    }
                    else
                    {
                        return "true";
                    }

                case "IsChecked":
                    // "selected" gives true, "indeterminate" gives the XAML null markup for the
                    // check box's third state, and anything else gives false.
                    if (Value == "selected")
                    {
                        return "true";
                    }
                    if (Value == "indeterminate")
                    {
                        return "{x:Null}";
                    }
                    else
                    {
                        return "false";
                    }

                case "Glyph":
                    // Wraps the hex code in a XAML character reference, e.g. "E700" becomes
                    // "&#xE700;".
                    return "&#x"+ Value  +";";
                // Drops the first character, then cuts at the encoded "%7C" separator if it is
                // present. An empty Value throws on Remove.
                case "Source":

                    //Check if path is absolute uri, ind else take relative
                    string q = Value.Remove(0, 1);
                    // Keeps only the text before the first "%7C", e.g. "x/a.png%7Cextra" becomes
                    // "/a.png" after the first character is dropped.
                    if (q.Contains("%7C"))
                        q = q.Remove(q.IndexOf("%7C"));

                    return  q;

                case "BorderThickness":
                    return Value;

                case "CornerRadius":
                    // Any value, even "0", becomes the fixed radius 25 here; only the C# path
                    // tells "0" apart.
                    return "25";

                case "Margin:LP":
                    return Value;

                case "Visibility":
                    return Value;
            }
            // Reached by names missing from the switch, so callers get an empty string rather than
            // an exception.
            return "";
        }

        /// <summary>
        /// Maps an attribute value to a C# expression or literal for generated code, by attribute
        /// name. Many cases treat null as unset and return an empty string or a default, and
        /// unknown names also return an empty string.
        /// </summary>
        public static string PrepareAttributeForCSSerialization(string Name, //attribute Name
                                                                   string Value)//attribute Value
        {
           
            switch (Name)
            {
                case "FontWeight":
                    // Null falls back to Normal; otherwise the value is appended as a member name,
                    // e.g. "Bold" gives "FontWeights.Bold", so it must already be a valid
                    // FontWeights member.
                    if (Value == null)
                    {
                        return "FontWeights.Normal";
                    }
                    else
                    {
                        return "FontWeights." + Value;
                    }
                    

                case "Angle":
                    if(Value == null)
                    {
                        return "";
                    }
                    else
                    {
                        return Value;
                    }                   

                case "Opacity":
                    // Only the exact string "1" is widened to "1.0"; other values such as "0.5"
                    // pass through.
                    if(Value == "1")
                    {
                        return "1.0";
                    }
                    else
                    {
                        return Value;
                    }

                case "ZIndex":
                    return Value;

                case "Height":
                    return Value;

                case "ItemsSource":
                    return Value;
                   
                case "Width":
                    return Value;
                    
                case "Margin":
                    // The value goes into the constructor call as written, e.g. "10,5,10,5" gives
                    // "new Thickness(10,5,10,5)".
                    return "new Thickness(" + Value + ")";
                    
                case "Text":
                    // Backslashes, quotes and line breaks are escaped so the text stays one C#
                    // string literal.
                    return "\"" + Value?.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n") + "\"";
                    
                case "Foreground":
                    // "#0" is the unset colour elements start with; ColorConverter does not read
                    // it, so it is swapped for black first. Null also becomes black here, unlike
                    // Background and BorderBrush, where null gives an empty string.
                    if (Value == "#0")
                    {
                        return ResolveColor("#000000");
                    }else if (Value == null)
                    {
                        return ResolveColor("#000000");
                    }
                    return ResolveColor(Value);
                case "Color":
                    // Same rules as Foreground, but the result is a bare Color expression rather
                    // than a brush.
                    if (Value == "#0")
                    {
                        return ResolveColorOnly("#000000");
                    }
                    else if (Value == null)
                    {
                        return ResolveColorOnly("#000000");
                    }
                    return ResolveColorOnly(Value);
                case "Background":
                    if(Value == "#0")
                    {
                        //Background can be zero too. then it is black false designed instance
                        Value = "#000000";
                    }
                    if (Value == null)
                    {
                        return "";
                    }
                    return ResolveColor(Value);
                    
                case "BorderBrush":
                    if (Value == "#0")
                    {
                        return ResolveColor("#000000");
                    }
                    if (Value == null)
                    {
                        return "";
                    }
                    return ResolveColor(Value);

                case "TextDecorations":
                    // Null means not set; otherwise the value is used as an enum member name, e.g.
                    // "Underline" gives "TextDecorations.Underline". FontStyle and TextAlignment
                    // follow the same pattern.
                    if(Value == null)
                    {
                        return "";
                    }
                    return "TextDecorations." + Value;

                    

                case "FontStyle":
                    if (Value == null)
                    {
                        return "";
                    }
                    return "FontStyle." + Value;

                case "FontSize":
                    // Null, empty and "0" all give the default 11, the same default the XAML path
                    // uses for "0".
                    if (Value == null)
                    {
                        return "11";
                    }
                    if(Value == "")
                    {
                        return "11";
                    }
                    if(Value == "0")
                    {
                        return "11";
                    }
                    return Value;
                case "TextAlignment":
                    if (Value == null)
                    {
                        return "";
                    }
                    return "TextAlignment." + Value;
                    

                case "HorizontalContentAlignment":
                    if (Value == null)
                    {
                        return "";
                    }
                    // The value is written as a member of the HorizontalAlignment enum, e.g.
                    // "Center" gives "HorizontalAlignment.Center".
                    return "HorizontalAlignment." + Value;
                case "IsEnabled":
                    // The capitalised "True" and "False" become the lowercase C# keywords; other
                    // text, such as the lowercase "true" the XAML path writes, passes through
                    // unchanged.
                    if (Value == "True")
                    {
                        return "true";
                    }
                    if (Value == "False")
                    {
                        return "false";
                    }
                    return Value;

                case "IsChecked":
                    // The XAML null markup becomes the C# null literal, which the nullable
                    // IsChecked accepts as the third state.
                    if (Value == "{x:Null}")
                    {
                        return "null";
                    }
                    if (Value == "True")
                    {
                        return "true";
                    }
                    if (Value == "False")
                    {
                        return "false";
                    }
                    return Value;

                case "Glyph":
                    if (Value == null || Value == "")
                    {
                        return "";
                    }
                    string newGlyph = Value.Replace("&#x", "");
                    newGlyph = newGlyph.Replace(";", "");
                    return "\"\\u" + newGlyph + "\"";

                case "Source":
                    
                    return "new BitmapImage(new Uri(\"ms-appx://" + Value + "\"))";

                case "BorderThickness":
                    // "0" and "2" are written out for all four sides; any other value goes
                    // straight into the constructor, e.g. "1,2,1,2".
                    if (Value == "0")
                    {
                        return "new Thickness(0,0,0,0)";

                    }
                    else if (Value == "2")
                    {
                        return "new Thickness(2,2,2,2)";
                    }
                    else
                    {
                        return "new Thickness(" + Value + ")";
                    }
                   

                case "CornerRadius":
                    // Empty and null leave the radius unset, "0" gives square corners, and any
                    // other value gives the fixed radius 25 that the XAML path writes.
                    if(Value == "")
                    {
                        return "";
                    }
                    if(Value == null)
                    {
                        return "";
                    }
                    if(Value=="0")
                    {
                        return "new CornerRadius(0, 0, 0, 0)";
                    }
                    else 
                    {
                        return "new CornerRadius(25, 25, 25, 25)";
                    }

                case "Margin:LP":
                    return "new Thickness(" + Value + ")";

                case "Visibility":
                    // The value is used as a Visibility member name, e.g. "Collapsed" gives
                    // "Visibility.Collapsed".
                    return "Visibility." + Value;
                case "Href":
                    // Keeps the text before the first '%', e.g. "Page2%7Cx" gives "Page2"; text
                    // without '%' is returned whole. Value must not be null.
                    int percentIndex = Value.IndexOfAny(new[] { '%'});
                    if (percentIndex < 0)
                    {
                        return Value;
                    }
                    return Value.Substring(0, percentIndex);
            }
            return "";
        }
        /// <summary>
        /// ColorConverter reads forms such as "#RRGGBB", "#AARRGGBB" and named colours, and the
        /// channels are written as decimal bytes, with alpha 255 when none is given. "#FF0000"
        /// gives "new SolidColorBrush(Color.FromArgb(255, 255, 0, 0))". Text it cannot parse
        /// throws.
        /// </summary>
        private static string ResolveColor(string HexVal)
        {
            System.Windows.Media.Color color = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(HexVal);

            return "new SolidColorBrush(Color.FromArgb(" + color.A + ", " + color.R + ", " + color.G + ", " + color.B + "))";

        }
        /// <summary>
        /// Same parsing as ResolveColor but returns only the Color.FromArgb expression, for values
        /// typed as a Color rather than a brush.
        /// </summary>
        private static string ResolveColorOnly(string HexVal)
        {
            System.Windows.Media.Color color = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(HexVal);

            return "Color.FromArgb(" + color.A + ", " + color.R + ", " + color.G + ", " + color.B + ")";

        }

        /// <summary>
        /// Maps a named icon size to pixels, testing longer names first because Contains matches
        /// substrings; "xsmall" is checked before "small", so it gives 16, not 24. Returns -1 when
        /// no name matches, and a null argument throws. The table matches the FontSize case of the
        /// XAML path.
        /// </summary>
        public static int ResolveIconSize(string BalsamiqValue)
        {
            if (BalsamiqValue.Contains("xxlarge"))
            {
                return 128;
            }
            else if (BalsamiqValue.Contains("xlarge"))
            {
                return 64;
            }
            else if (BalsamiqValue.Contains("large"))
            {
                return 48;
            }
            else if (BalsamiqValue.Contains("medium"))
            {
                return 32;
            }
            else if(BalsamiqValue.Contains("xsmall"))
            {
                return 16;
            }
            else if(BalsamiqValue.Contains("small"))
            {
                return 24;
            }
            return -1;
        }

        /// <summary>
        /// Same cleanup as the Source case above: drops the first character, then cuts at "%7C"
        /// when it is present.
        /// </summary>
        public static string ResolveImageSource(string BalsamiqValue)
        {
            string cleanPath = BalsamiqValue.Remove(0, 1);
            //Check if path is absolute uri, ind else take relative
            if (cleanPath.Contains("%7C"))
                 cleanPath = cleanPath.Remove(cleanPath.IndexOf("%7C"));
            return cleanPath;
        }

        /// <summary>
        /// Same table as the Angle case of the XAML path: unknown values and null give an empty
        /// string.
        /// </summary>
        public static string ResolveTextOrientation(string BalsamiqValue)
        {
            switch(BalsamiqValue)
            {
                case "down":
                    return "90";
                    
                case "slanted":
                    return "-25";
                   
                case "up":
                    return "-90";
                    
                default:
                    return "";
                    
            }

            
        }

        /// <summary>
        /// Flags the element as having overridable properties and builds one override record for
        /// both the element and the placeholder. The element gets the record only when the name is
        /// absent from IsDependecyProperties or mapped to false, after which the flag is set, so
        /// later calls with the same name skip the element list.
        /// </summary>
        public static void PrepareUCOverridePropertyData(string _DataType, string _Name, string NewValue, string OldValue,
                                                                PrototypeGUIElement element, UserControlPlaceHolder UCPlaceholder,
                                                                string _OverridingPropertyName)
        {
            element.HasUCChangableProperites = true;
            UCOverridePropertyData UCOverData = new UCOverridePropertyData()
            {
                DataType = _DataType,
                Name = _Name,
                NewValue = NewValue,
                OldValue = OldValue,
                OverridingPropertyName = _OverridingPropertyName
            };
            bool IsExists = false;
            element.IsDependecyProperties.TryGetValue(_Name, out IsExists);
            if (!IsExists)
            {
                element.ChangableProperties.Add(UCOverData);
                element.IsDependecyProperties[_Name] = true;
            }
            // The placeholder gets every record, including names the element already had.
            UCPlaceholder.ChangableProperties.Add(UCOverData);
        }
    }
    //Did not find any proper way to handle ZIndex as attached property or as inherited property of UIELement 
    public class ZIndex
    {
        /// <summary>
        /// Defaults to 0 when no layer order is set.
        /// </summary>
        public int Value { get; set; } = 0;
        
    }

    /// <summary>
    /// Lets the component model turn a ZIndex into text: the string form is only the integer Value,
    /// e.g. Value 3 gives "3".
    /// </summary>
    class ZIndexTypeConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
                return true;

            // Other destination types are left to the base TypeConverter rules.
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // The cast expects a ZIndex; a value of another type throws InvalidCastException.
                ZIndex zIndex = (ZIndex)value;
                return zIndex.Value.ToString();
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Return true only if we can convert from a string.
            if (sourceType == typeof(string))
                return true;

            return base.CanConvertFrom(context, sourceType);
        }
    }
}
