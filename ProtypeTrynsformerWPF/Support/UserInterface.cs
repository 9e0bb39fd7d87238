/*
 * Groups the user controls and pages that XMLPrinter serializes to XAML files.
 */
using PrototypeGUIElements;
using System.Collections.Generic;

namespace ProtypeTrynsformerWPF.Support
{
    internal class UserInterface
    {
        public List<UserControl> UserControls { get; set; }
        public List<Page> Pages { get; set; }
    }
}
