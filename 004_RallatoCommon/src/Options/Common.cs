namespace Rallato.Common.Options
{
    /// <summary>
    /// The common options by name, each valued as its OptionKey, which callers cast it to.
    /// </summary>
    public enum Common : uint
    {
        EOBInDocumentCenter = global::Rallato.Common.OptionKey.EOBInDocumentCenter
    }
}
