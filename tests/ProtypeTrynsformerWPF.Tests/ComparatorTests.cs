/*
 * Each test places a symbol with override elements whose controlID names a target, reads the
 * project, and checks the placed instance's markup and ChangableProperties against the elements of
 * the generated user control. The shared Read builds one symbol, Card, holding an outer button
 * with id 4, a nested group 3 with another button also numbered 4, and an icon 5, so an id alone
 * is ambiguous across nesting.
 */
using System.Linq;
using PrototypeGUIElements;
using ProtypeTrynsformerWPF.Support;
using Xunit;

namespace ProtypeTrynsformerWPF.Tests
{
    /// <summary>
    /// How UIComponentComparator matches a placed symbol's overrides to the symbol's elements.
    /// </summary>
    public class ComparatorTests
    {
        static UserInterface Read(params string[] placed)
        {
            string nested = Bmml.Group("Inner", 3, Bmml.Control("Button", "<text>Inner</text>", 4), "x=\"50\" y=\"50\" w=\"90\" h=\"40\"");
            return new Bmml()
                .Symbol(Bmml.Group("Card", 0, Bmml.Control("Button", "<text>Outer</text>", 4) + nested +
                    Bmml.Control("Icon", "<icon>check%7Csmall</icon><customID>E700</customID><text>Labelled</text>", 5)))
                .Mockup("Page1", placed).Read();
        }

        /// <summary>
        /// place carries extra attributes, such as x and y, for an override that moves its target.
        /// </summary>
        static string Override(string id, string body, string place = "")
        {
            return "<override controlID=\"" + id + "\" " + place + ">" + body + "</override>";
        }

        [Fact]
        public void OverrideIdsReachTheirTargets()
        {
            // '3:4' names the button inside nested group 3, '-1' matches no element, and 'Missing'
            // is not a symbol in symbols.bmml.
            UserInterface ui = Read(
                Bmml.Placed("Card", Override("3:4", "<text>Buy</text>") + Override("-1", "<text>All</text>"), 1),
                Bmml.Placed("Missing", Override("4", "<text>Lost</text>"), 2),
                Bmml.Control("Button", "<text>After</text>", 3));

            var buttons = ui.UserControls[0].Canvas.Elements.OfType<Button>().ToArray();
            // The outer button reports GroupId -1 though it sits in group 0, so the symbol's own
            // group is not counted, while the nested button carries 3.
            Assert.Equal((-1, 3), (buttons[0].GroupId, buttons[1].GroupId));
            var elements = ui.Pages[0].Canvas.Elements;
            Assert.Contains(buttons[1].Name + "TextBlockText=\"Buy\"", elements[0].Serialize());
            // Two overrides yield one property because only '3:4' found a target; the instance of
            // a missing symbol gets none, and the plain control after it is still read.
            Assert.Single(elements[0].ChangableProperties);
            Assert.Empty(elements[1].ChangableProperties);
            Assert.IsType<Button>(elements[2]);
        }

        [Fact]
        public void MovedInstanceMarginComesFromTheSymbolsDesignSize()
        {
            // Override id 4 with no path picks the outer button, not the one in group 3.
            UserInterface ui = Read(Bmml.Placed("Card", Override("4", "", "x=\"40\" y=\"30\"")));

            string button = ui.UserControls[0].Canvas.Elements[0].Name;
            // Right and bottom come from the symbol's 300 by 200 design size: 300 - 40 = 260 and
            // 200 - 30 = 170.
            Assert.Contains(button + "Margin=\"40,30,260,170\"", ui.Pages[0].Canvas.Elements[0].Serialize());
        }

        [Fact]
        public void GroupLinksComboItemsAndRotationOverrides()
        {
            UserInterface ui = new Bmml()
                .Symbol(Bmml.Group("Form", 0, Bmml.Control("RadioButtonGroup", "<text>%28o%29%20One%0A%28%20%29%20Two</text>", 1) +
                    Bmml.Control("ComboBox", "<text>A%0AB</text>", 2) + Bmml.Control("Image", "<src>./assets/logo.png</src>", 3)))
                .Mockup("Page1", Bmml.Placed("Form", Override("1", "<text>%28o%29%20One%0A%28%20%29%20Two</text><hrefs>Page2</hrefs>") +
                    Override("2", "<text>C%20c%0AD</text>") + Override("3", "<rotation>45</rotation>")))
                .Read();

            var elements = ui.UserControls[0].Canvas.Elements;
            var placed = (UserControlPlaceHolder)ui.Pages[0].Canvas.Elements[0];
            string markup = placed.Serialize();
            var radios = elements.OfType<RadioButton>().ToArray();
            // Only the radio line that the override gives an href is wired to a Checked handler on
            // the instance; the second gets none.
            Assert.Contains(radios[0].Name + "Checked=\"Handler" + radios[0].Id + "Instance", markup);
            Assert.DoesNotContain(radios[1].Name + "Checked", markup);
            // %20 decodes to a space and %0A splits items, so the first new item reads 'C c'.
            Assert.Equal("C c", placed.ChangableProperties.Single(p => p.Name == "ItemsSource").NewComboItems[0].Content.StackPanel.TextBlock.Text);
            Image image = elements.OfType<Image>().Single();
            // The rotation override makes the symbol's image bind its angle to a property named
            // after the image.
            Assert.Contains("Angle=\"{x:Bind " + image.Name + "Angle}\"", image.Serialize());
        }
    }
}
