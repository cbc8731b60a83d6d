/*
 * Writes the spell check registry settings through RegFuncs; it takes no input.
 */
using Rallato.Shared;
using Rallato.Shared.Nondb;

public class SetSpellCheckRegWrap
{
    public void SetSpellCheckRegistries()
    {
        RegFuncs.SetSpellCheckRegistries();
    }
}
