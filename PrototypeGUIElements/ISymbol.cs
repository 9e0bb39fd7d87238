namespace PrototypeGUIElements
{
    /// <summary>
    /// Implemented by types that can write themselves out as text.
    /// </summary>
    internal interface ISymbol
    {
        //Serializes the object into a string
        string Serialize();
    }
}
