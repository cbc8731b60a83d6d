namespace Rallato.Common
{
    /// <summary>
    /// Provides a set of methods to interact with options.
    /// Purpose is to hide implementation to help:
    /// a) a user of a service to deal only with options, not file somewhere in registry, files, webservices without
    /// clear understanding of each of those 
    /// b) avoid leak design into users of the service
    /// c) help with mocking and testing
    /// </summary>
    public interface IOptionsProviderService
    {
        /// <summary>
        /// Overloads without a section take only the key. Each key's section is also declared by
        /// its OptionInfo attribute.
        /// </summary>
        bool GetIsKeyInitialized(OptionKey optionKey);

        bool GetIsKeyInitialized(OptionSection optionSection, OptionKey optionKey);

        /// <summary>
        /// The caller supplies defaultValue as the fallback value.
        /// </summary>
        bool GetOptionValue(OptionSection optionSection, OptionKey optionKey, bool defaultValue);
        
        string GetOptionValue(OptionSection optionSection, OptionKey optionKey, string defaultValue);

        int GetOptionValue(OptionSection optionSection, OptionKey optionKey, int defaultValue);

        bool GetOptionValue(OptionKey optionKey, bool defaultValue);
        
        string GetOptionValue(OptionKey optionKey, string defaultValue);

        int GetOptionValue(OptionKey optionKey, int defaultValue);

        /// <summary>
        /// Each setter returns whether the write succeeded.
        /// </summary>
        bool SetOptionValue(OptionSection optionSection, OptionKey optionKey, string value);

        bool SetOptionValue(OptionSection optionSection, OptionKey optionKey, int value);

        bool SetOptionValue(OptionSection optionSection, OptionKey optionKey, bool value);

        bool SetOptionValue(OptionKey optionKey, string value);

        bool SetOptionValue(OptionKey optionKey, int value);

        bool SetOptionValue(OptionKey optionKey, bool value);
    }
}
