/*
 * Groups a Button, a Border and a TextBlock as one ISymbol with a Serialize method.
 */
namespace PrototypeGUIElements
{
    class IconbuttonSymbol : ISymbol
    {
        public Button button { get; set; }
        public Border border { get; set; }
        public TextBlock textBlock { get; set; }

        public string Serialize()
        {
            string ret = "";

            return ret;
        }
    }
}
