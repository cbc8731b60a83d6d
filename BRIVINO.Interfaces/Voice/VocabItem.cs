namespace BRIVINO.Interfaces.Voice
{
    /// <summary>
    /// A vocabulary entry: its recognition id (-1 when the command is found by its handler name)
    /// and the spoken forms that select it.
    /// </summary>
    public partial class VocabItem
    {
        public VocabItem(long id, params string[] phrases)
        {
            Id = id;
            Phrases = phrases ?? new string[0];
        }

        public long Id { get; private set; }

        public string[] Phrases { get; private set; }
    }
}
