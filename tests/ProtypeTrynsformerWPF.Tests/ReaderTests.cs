/*
 * Each test writes one mockup of controls, reads it, and checks the elements of its single page.
 * The expected margins follow the 850 by 650 page: right and bottom are 850 and 650 minus the
 * control's left and top, and the last two values are 0 for members of radio and check groups.
 */
using System.Linq;
using PrototypeGUIElements;
using Xunit;

namespace ProtypeTrynsformerWPF.Tests
{
    /// <summary>
    /// How XMLReader turns mockup controls into elements.
    /// </summary>
    public class ReaderTests
    {
        static PrototypeGUIElement[] Read(params string[] controls)
        {
            return new Bmml().Mockup("Page1", controls).Read().Pages[0].Canvas.Elements.ToArray();
        }

        [Fact]
        public void SizesPlacesAndLinks()
        {
            var elements = Read(
                Bmml.Control("Button", "<text>Next</text><href>Page2%26bm%3BPage2.bmml</href>"),
                Bmml.Control("Unknown", "<text>Skipped</text>", 1),
                Bmml.Control("Label", "<text>Title</text>", 2, "x=\"100\" y=\"50\" w=\"200\" h=\"30\""),
                Bmml.Control("Label", "<text>Blue</text><color>255</color><href>Page3</href>", 3));

            // The Unknown control type yields no element, leaving three of the four.
            Assert.Equal(3, elements.Length);
            // With the default box, 80 + 5 = 85 and 27 + 5 = 32, and the margins are 850 - 10 =
            // 840 and 650 - 20 = 630; the href text before '&bm;' becomes Page2.
            Assert.Equal((85, 32, "10,20,840,630", "Page2"), (elements[0].Width, elements[0].Height, elements[0].Margin, elements[0].Href));
            // With an explicit 200 by 30 the size becomes 205 by 35, and the margin 850 - 100 =
            // 750 and 650 - 50 = 600.
            Assert.Equal((205, 35, "100,50,750,600"), (elements[1].Width, elements[1].Height, elements[1].Margin));
            // A plain href is kept as it is, and color 255 becomes #0000FF.
            Assert.Equal(("Page3", "#0000FF"), (elements[2].Href, ((TextBlock)elements[2]).Foreground));
        }

        [Fact]
        public void GroupMembersMoveByTheGroupAndCarryItsId()
        {
            var elements = Read(Bmml.Group("Box", 7, Bmml.Control("Button", "<text>In</text>", 1) +
                Bmml.Control("Button", "<text>Far</text>", 2, "x=\"120\" y=\"20\" w=\"-1\" h=\"-1\""), "x=\"100\" y=\"50\" w=\"90\" h=\"40\""));

            // The group at 100,50 shifts the first child from 10,20 to 110,70, giving 850 - 110 =
            // 740 and 650 - 70 = 580, and each child carries the group's controlID 7 as GroupId.
            Assert.Equal(("110,70,740,580", 7), (elements[0].Margin, elements[0].GroupId));
            // This child lies at x=120, past the group's width of 90; its top still moves by 50 to
            // 70 while its left stays 120.
            Assert.Equal("120,70,630,580", elements[1].Margin);
        }

        [Fact]
        public void RadioAndCheckGroupsMakeOneMemberPerMarkedLine()
        {
            // %28o%29 is '(o)', %0A a line break and %28%20%29 '( )'; the middle line has no
            // marker, and the dashes around the third line mark it disabled.
            var elements = Read(
                Bmml.Control("RadioButtonGroup", "<text>%28o%29%20One%0ANo%20marker%0A-%28%20%29%20Two-</text><hrefs>Page2</hrefs>"),
                Bmml.Control("CheckBoxGroup", "<text>%5Bx%5D%20A%0A%5B-%5D%20B</text>", 1, "x=\"300\" y=\"20\" w=\"-1\" h=\"-1\""));

            var radios = elements.OfType<RadioButton>().ToArray();
            // Members stack 30 apart by line index: the third line, index 2, sits at 20 + 60 = 80,
            // so the unmarked line still takes its slot.
            Assert.Equal(new[] { "10,20,0,0", "10,80,0,0" }, radios.Select(r => r.Margin));
            Assert.Equal((true, true), (radios[0].IsChecked, radios[0].IsEnabled));
            Assert.Equal((false, false, " Two"), (radios[1].IsChecked, radios[1].IsEnabled, radios[1].Content.StackPanel.TextBlock.Text));
            Assert.Equal(radios[0].GroupName, radios[1].GroupName);
            // Hrefs go to members in order; the second radio has none, so its Href is null.
            Assert.Equal(new[] { "Page2", null }, radios.Select(r => r.Href));
            // '[x]' gives true and '[-]' the indeterminate {x:Null}; the checkboxes start at the
            // group's x=300 and step 30 down.
            Assert.Equal(new[] { "true", "{x:Null}" }, elements.OfType<CheckBox>().Select(c => c.IsChecked));
            Assert.Equal(new[] { "300,20,0,0", "300,50,0,0" }, elements.OfType<CheckBox>().Select(c => c.Margin));
        }

        [Fact]
        public void ComboItemsAndIcons()
        {
            var elements = Read(
                Bmml.Control("ComboBox", "<text>A%0AB%0AC</text><selectedIndex>1</selectedIndex>"),
                Bmml.Control("ComboBox", "<text>A%20a%0AB</text><state>disabled</state>", 1),
                Bmml.Control("Icon", "<icon>check%7Csmall</icon><customID>E700</customID>", 2),
                Bmml.Control("Icon", "<icon>check%7Csmall</icon>", 3),
                Bmml.Control("Icon", "<icon>check%7Csmall</icon><customID>E701</customID><text>Go</text><labelPosition>right</labelPosition>", 4),
                Bmml.Control("TextInput", "", 5));

            var combos = elements.OfType<ComboBox>().ToArray();
            // selectedIndex 1 marks the second item; with no selectedIndex the first item is
            // selected.
            Assert.Equal(new[] { false, true, false }, combos[0].Items.Select(i => i.IsSelected));
            Assert.Equal(new[] { true, false }, combos[1].Items.Select(i => i.IsSelected));
            Assert.Equal("A a", combos[1].Items[0].Content.StackPanel.TextBlock.Text);
            // state disabled turns into IsEnabled false.
            Assert.Contains("IsEnabled=\"false\"", combos[1].Serialize());
            // A customID makes the icon a FontIcon whose glyph is that id written as an XML
            // character reference.
            Assert.Contains("Glyph=\"&#xE700;\"", elements.OfType<FontIcon>().First().Serialize());
            // Without a customID the icon becomes an Image instead.
            Assert.IsType<Image>(elements[3]);
            Assert.Equal(72, elements.OfType<FontIcon>().Last().Width);
            // A text input with no text leaves Text null rather than empty.
            Assert.Null(elements.OfType<TextBox>().Single().Text);
        }
    }
}
