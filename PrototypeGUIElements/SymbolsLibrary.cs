/*
 * Holds a collection of user control symbols, starting empty.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PrototypeGUIElements
{
    public class SymbolsLibrary
    {
        public List<UserControl> symbols { get; set; } = new List<UserControl>();
    }

}
