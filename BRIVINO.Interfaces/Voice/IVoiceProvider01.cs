namespace BRIVINO.Interfaces.Voice
{
    /// <summary>
    /// The second version of the voice provider's contract: a provider that implements it says whether
    /// it takes the international (two-digit) tooth vocabulary.
    /// </summary>
    public interface IVoiceProvider01 : IVoiceProvider
    {
        bool SupportVoiceProInterface01();
    }
}
