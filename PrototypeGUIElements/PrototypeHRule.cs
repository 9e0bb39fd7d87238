/*
 * A plain data holder for a background alpha, an integer color and a stroke string.
 */
using System.Windows.Markup;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace PrototypeGUIElements
{
    class PrototypeHRule
    {
        public double BackgroundAlpha { get; set; }
        public int Color { get; set; }
        public string Stroke { get; set; }
    }
}
