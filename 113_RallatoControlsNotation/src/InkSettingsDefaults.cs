/*
 * One mutable ink preset: a Win32 color value plus byte indexes into the thickness and tip lists,
 * taken by the constructor in that order.
 */
namespace Rallato.Controls.Notation
{
    public class InkSettingsDefaults
    {
        public InkSettingsDefaults(int color, byte thickness, byte tip)
        {
            Color = color;
            ThicknessPos = thickness;
            TipPos = tip;
        }

        public byte ThicknessPos { get; set; }

        public byte TipPos { get; set; }

        public int Color { get; set; }
    }
}
