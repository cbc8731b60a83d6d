namespace Automator.Pelnero
{
    /// <summary>
    /// A click on an odontogram glyph: the universal tooth position (1 to 32) and the glyph key.
    /// </summary>
    public class OdontogramClick
    {
        public int Tooth;
        public string GlyphKey;
    }
}
