/*
 * An empty abstract base type for brushes, which ImageBrush derives from.
 */
namespace PrototypeGUIElements
{
    public abstract class Brush
    {
    }
}
