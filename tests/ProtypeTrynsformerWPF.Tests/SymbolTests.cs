/*
 * Both tests read a project with one symbol and check the user control made from it. Its
 * code-behind uses the same namespace as the pages, matching the App1 project folder, and an
 * override that disables a text input binds IsEnabled exactly once.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using PrototypeGUIElements;
using ProtypeTrynsformerWPF.Support;
using Xunit;

namespace ProtypeTrynsformerWPF.Tests
{
    /// <summary>
    /// The user control that a symbol becomes: its code-behind and its overridden elements.
    /// </summary>
    public class SymbolTests
    {
        [Fact]
        public void SymbolCodeBehindSharesTheFolderNamespaceWithThePages()
        {
            UserInterface ui = new Bmml()
                .Symbol(Bmml.Group("Card", 0, Bmml.Control("Label", "<text>Title</text>", 1)))
                .Mockup("Page1").Read();

            Assert.Contains("namespace App1{", ui.Pages[0].SerializeCode());
            Assert.Contains("namespace App1{", ui.UserControls[0].SerializeCode());
        }

        [Fact]
        public void DisabledTextInputInstanceBindsIsEnabledOnce()
        {
            UserInterface ui = new Bmml()
                .Symbol(Bmml.Group("Card", 0, Bmml.Control("TextInput", "<text>Name</text>", 1)))
                .Mockup("Page1", Bmml.Placed("Card", "<override controlID=\"1\"><state>disabled</state></override>")).Read();

            string markup = ui.UserControls[0].Canvas.Elements.Single().Serialize();

            // Exactly one IsEnabled attribute is expected, bound to a generated property.
            Assert.Equal(new[] { "IsEnabled=\"{x:Bind TextBox0IsEnabled}\"" }, Regex.Matches(markup, "IsEnabled=\"[^\"]*\"").Cast<Match>().Select(m => m.Value));
            // Parsing as XML with the x prefix declared throws if the markup repeats an attribute
            // or is malformed.
            XElement.Parse("<Canvas xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\">" + markup + "</Canvas>");
        }
    }
}
