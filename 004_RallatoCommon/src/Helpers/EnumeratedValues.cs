namespace Rallato.Common.Helpers
{
    /// <summary>
    /// Pairs a numeric id with a display name.
    /// </summary>
    public class EnumeratedValues
    {
        public int Id { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="EnumeratedValues"/> class.
        /// </summary>
        /// <param name="v">The v.</param>
        /// <param name="n">The n.</param>
        public EnumeratedValues(int v, string n)
        {
            Id = v;
            Name = n;
        }
    }
}
