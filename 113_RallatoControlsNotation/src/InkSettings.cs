/*
 * Pairs a display description with a byte position; NotationSettings builds its thickness and tip
 * tables from these.
 */
namespace Rallato.Controls.Notation
{
    public class InkSettings
    {
        public InkSettings(string desc, byte pos)
        {
            Description = desc;
            Position = pos;
        }

        public string Description { get; set; }

        public byte Position { get; set; }
    }
}
