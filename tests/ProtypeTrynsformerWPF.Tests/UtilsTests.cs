/*
 * Utils converts raw, percent-encoded mockup values two ways: into attribute text for XAML markup,
 * chosen by the target property name, and into C# literals for code-behind.
 */
using System.Linq;
using PrototypeGUIElements;
using Xunit;

namespace ProtypeTrynsformerWPF.Tests
{
    /// <summary>
    /// How Utils turns mockup values into markup and into code.
    /// </summary>
    public class UtilsTests
    {
        static string[] Markup(string name, params string[] values)
        {
            return values.Select(v => Utils.PrepareAttributeForUserControlXMLSerialization(name, v)).ToArray();
        }

        static string[] Code(string name, params string[] values)
        {
            return values.Select(v => Utils.PrepareAttributeForCSSerialization(name, v)).ToArray();
        }

        [Fact]
        public void MarkupValues()
        {
            // Named font sizes map to fixed numbers, '0' becomes 11, and a plain number stays as
            // it is.
            Assert.Equal(new[] { "128", "64", "48", "32", "16", "24", "11", "14" },
                Markup("FontSize", "xxlarge%25", "xlarge%25", "large%25", "medium%25", "xsmall%25", "small%25", "0", "14"));
            Assert.Equal(new[] { "true", "{x:Null}", "false" }, Markup("IsChecked", "selected", "indeterminate", "unselected"));
            // 'focused' still counts as enabled.
            Assert.Equal(new[] { "false", "true" }, Markup("IsEnabled", "disabled", "focused"));
            Assert.Equal(new[] { "#0000FF" }, Markup("Foreground", "255"));
            // Percent-decoding comes first, then the ampersand and quotes are escaped for XML.
            Assert.Equal(new[] { "A &amp; &quot;B&quot;" }, Markup("Text", "A%20%26%20%22B%22"));
            // The leading '.' is dropped and everything from the encoded '|' on is cut, but %20
            // stays encoded.
            Assert.Equal(new[] { "/assets/my%20logo.png" }, Markup("Source", "./assets/my%20logo.png%7Cc"));
            Assert.Equal("/assets/my%20logo.png", Utils.ResolveImageSource("./assets/my%20logo.png%7Cc"));
        }

        [Fact]
        public void CodeValues()
        {
            // Markup values turn into C# literals: {x:Null} becomes null, and capitalized booleans
            // become lowercase.
            Assert.Equal(new[] { "null", "true", "false" }, Code("IsChecked", "{x:Null}", "True", "False"));
            Assert.Equal(new[] { "true", "false" }, Code("IsEnabled", "True", "False"));
            Assert.Equal(new[] { "\"\\uE700\"", "" }, Code("Glyph", "&#xE700;", ""));
            Assert.Equal(new[] { "Page2", "Page3" }, Code("Href", "Page2%26bm%3BPage2.bmml", "Page3"));
            // Quotes, backslashes and newlines are escaped inside a quoted C# string.
            Assert.Equal(new[] { "\"Say \\\"hi\\\" \\\\ \\n\"" }, Code("Text", "Say \"hi\" \\ \n"));
        }
    }
}
