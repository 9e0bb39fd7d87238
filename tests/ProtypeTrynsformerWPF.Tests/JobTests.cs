/*
 * Each test builds a small project with Bmml, runs one stage of the transformation and checks its
 * output: the pages the reader makes, the markup of a placed symbol with overrides, then the
 * .xaml.cs files CSharpPrinter writes into the folder. Card gives a symbol with a label and a
 * button, placed once with an override that changes the button's text and links it to Page2.
 */
using System.IO;
using System.Linq;
using PrototypeGUIElements;
using ProtypeTrynsformerWPF.Support;
using Xunit;

namespace ProtypeTrynsformerWPF.Tests
{
    /// <summary>
    /// One test per job of Transform, in the order AppControlViewModel.StartProtoTransformation
    /// joins the reader and the printers.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// %26bm%3B decodes to '&amp;bm;', and UtilsTests shows only the text before it kept as the
        /// link target, here Page2.
        /// </summary>
        const string NextButton = "<text>Next</text><href>Page2%26bm%3BPage2.bmml</href>";

        static Bmml Card()
        {
            return new Bmml()
                .Symbol(Bmml.Group("Card", 0, Bmml.Control("Label", "<text>Title</text>", 1) + Bmml.Control("Button", "<text>Next</text>", 2)))
                .Mockup("Page1", Bmml.Placed("Card", "<override controlID=\"2\"><text>Buy</text><href>Page2%26bm%3BPage2.bmml</href></override>", 5));
        }

        [Fact]
        public void ReadingMockupsMakesOnePagePerFile()
        {
            Bmml bmml = new Bmml().Mockup("Page1", Bmml.Control("Button", NextButton)).Mockup("Page2");

            UserInterface ui = bmml.Read();

            // Page names are the full mockup paths in the order written, and each page is 850 by
            // 650 rather than the mockup's own 800 by 600.
            Assert.Equal(bmml.Mockups, ui.Pages.Select(p => p.Name));
            Assert.All(ui.Pages, p => Assert.Equal((850, 650), (p.Width, p.Height)));
            PrototypeGUIElement button = ui.Pages[0].Canvas.Elements.Single();
            string markup = button.Serialize();
            Assert.Contains("Text=\"Next\"", markup);
            // A linked button gets a Click handler named from its Id.
            Assert.Contains("Click=\"Handler" + button.Id + "\"", markup);
        }

        [Fact]
        public void PlacedSymbolCarriesItsOverrides()
        {
            UserInterface ui = Card().Read();

            UserControl card = ui.UserControls.Single();
            Assert.Equal("Card", card.Name);
            var placed = (UserControlPlaceHolder)ui.Pages[0].Canvas.Elements.Single();
            Button button = card.Canvas.Elements.OfType<Button>().Single();
            string markup = placed.Serialize();
            Assert.StartsWith("<Custom:Card ", markup);
            Assert.Contains(button.Name + "TextBlockText=\"Buy\"", markup);
            // On the instance, the handler name adds 'Instance' followed by the placeholder's own
            // Id.
            Assert.Contains(button.Name + "Click=\"Handler" + button.Id + "Instance" + placed.Id + "\"", markup);
        }

        [Fact]
        public void CodeBehindIsWrittenBesideEachMockupAndSymbol()
        {
            Bmml bmml = Card().Mockup("Page2", Bmml.Control("Button", NextButton));
            UserInterface ui = bmml.Read();
            // The markup is thrown away; the loop only runs Serialize on every page element before
            // the printers are called.
            foreach (PrototypeGUIElement element in ui.Pages.SelectMany(p => p.Canvas.Elements))
            {
                element.Serialize();
            }

            var printer = new CSharpPrinter { UI = ui, Dir = bmml.Dir };
            printer.SerializePageClases();
            printer.SerializeUserControlClases();

            string page1 = File.ReadAllText(Path.Combine(bmml.Dir, "Page1.xaml.cs"));
            string page2 = File.ReadAllText(Path.Combine(bmml.Dir, "Page2.xaml.cs"));
            // Page2 holds a button linking to itself, so both code-behind files navigate to Page2.
            Assert.Contains("this.Frame.Navigate(typeof(Page2));", page1);
            Assert.Contains("this.Frame.Navigate(typeof(Page2));", page2);
            string card = File.ReadAllText(Path.Combine(bmml.Dir, "Card.xaml.cs"));
            string button = ui.UserControls[0].Canvas.Elements.OfType<Button>().Single().Name;
            // The symbol's code-behind exposes the overridden text and click as a property and an
            // event named after the button.
            Assert.Contains("public string " + button + "TextBlockText{", card);
            Assert.Contains("public event RoutedEventHandler " + button + "Click{", card);
        }
    }
}
