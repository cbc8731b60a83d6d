/*
 * Base for the option providers. Public methods take an OptionKey, and optionally an
 * OptionSection, resolve it into an IOptionKeyInfo through BuildOptionKeyInfo, and pass it to
 * protected typed overloads. By default those overloads unpack the section and key names and
 * convert int and bool values to and from text, so a subclass need only implement the two abstract
 * string methods, as the database provider does. A subclass may instead override the
 * IOptionKeyInfo overloads and the name lookups, as the INF and registry providers do, and make
 * the abstract string methods throw.
 */
using System;
using Rallato.Common;
using Rallato.Common.Attributes;

namespace Rallato.OptionProvider.Services
{
    public abstract class OptionsProviderService : IOptionsProviderService
    {
        #region common access methods - consume by custom/derived classes by overriding the specific abstract type method

        /// <summary>
        /// These are the raw string read and write that every default typed overload finally
        /// reaches.
        /// </summary>
        protected abstract string GetOptionValue( string optionsection, string optionkey, string defaultValue );
        protected abstract bool SetOptionValue( string optionsection, string optionkey, string value );

        #endregion

        #region public services

        /// <summary>
        /// A key counts as initialized when its stored text is not null, empty or whitespace.
        /// Passing null as the default means an absent key yields null and so false, and the cast
        /// to string selects the string overload.
        /// </summary>
        public virtual bool GetIsKeyInitialized( OptionKey optionKey )
        {
            return !(string.IsNullOrWhiteSpace( GetOptionValue( BuildOptionKeyInfo( optionKey ), (string)null ) ) );
        }

        /// <summary>
        /// Same check, but the section name is the given OptionSection's ToString text instead of
        /// the result of GetOptionSectionName.
        /// </summary>
        public virtual bool GetIsKeyInitialized( OptionSection optionSection, OptionKey optionKey )
        {
            return !( string.IsNullOrWhiteSpace( GetOptionValue( BuildOptionKeyInfo( optionSection.ToString(), optionKey ), (string)null ) ) );
        }

        /// <summary>
        /// The section-taking overloads skip GetOptionSectionName, so a subclass override of it
        /// does not apply to them.
        /// </summary>
        public virtual bool GetOptionValue( OptionSection optionSection, OptionKey optionKey, bool defaultValue )
        {
            return GetOptionValue( BuildOptionKeyInfo( optionSection.ToString(), optionKey ), defaultValue );
        }

        public virtual string GetOptionValue( OptionSection optionSection, OptionKey optionKey, string defaultValue )
        {
            return GetOptionValue( BuildOptionKeyInfo( optionSection.ToString(), optionKey ), defaultValue );
        }

        public virtual int GetOptionValue( OptionSection optionSection, OptionKey optionKey, int defaultValue )
        {
            return GetOptionValue( BuildOptionKeyInfo( optionSection.ToString(), optionKey ), defaultValue );
        }

        public virtual bool GetOptionValue( OptionKey optionKey, bool defaultValue )
        {
            return GetOptionValue( BuildOptionKeyInfo( optionKey ), defaultValue );
        }

        public virtual string GetOptionValue( OptionKey optionKey, string defaultValue )
        {
            return GetOptionValue( BuildOptionKeyInfo( optionKey ), defaultValue );
        }

        public virtual int GetOptionValue( OptionKey optionKey, int defaultValue )
        {
            return GetOptionValue( BuildOptionKeyInfo( optionKey ), defaultValue );
        }

        /// <summary>
        /// Setters are not virtual, so subclasses change write behaviour only through the protected
        /// overloads these call.
        /// </summary>
        public bool SetOptionValue( OptionSection optionSection, OptionKey optionKey, string value )
        {
            return SetOptionValue( BuildOptionKeyInfo( optionSection.ToString(), optionKey ), value );
        }

        public bool SetOptionValue( OptionSection optionSection, OptionKey optionKey, int value )
        {
            return SetOptionValue( BuildOptionKeyInfo( optionSection.ToString(), optionKey ), value );
        }

        public bool SetOptionValue( OptionSection optionSection, OptionKey optionKey, bool value )
        {
            return SetOptionValue( BuildOptionKeyInfo( optionSection.ToString(), optionKey ), value );
        }

        public bool SetOptionValue( OptionKey optionKey, string value )
        {
            return SetOptionValue( BuildOptionKeyInfo( optionKey ), value );
        }

        public bool SetOptionValue( OptionKey optionKey, int value )
        {
            return SetOptionValue( BuildOptionKeyInfo( optionKey ), value );
        }

        public bool SetOptionValue( OptionKey optionKey, bool value )
        {
            return SetOptionValue( BuildOptionKeyInfo( optionKey ), value );
        }

        #endregion

        #region public protected methods for strongly-typed access to optionsection/optionkey values

        /// <summary>
        /// Reads text with the default converted to text, then parses it. Any exception, such as
        /// from non-numeric or null stored text, is written to the console and the default is
        /// returned; for example, a stored "abc" with default 5 gives 5.
        /// </summary>
        protected virtual int GetOptionValue( string optionsection, string optionkey, int defaultValue )
        {
            try
            {
                return int.Parse( GetOptionValue( optionsection, optionkey, defaultValue.ToString() ) );
            }
            catch( Exception err )
            {
                Console.WriteLine( "Error getting value: " + err.Message );
            }

            return defaultValue;
        }

        protected virtual bool GetOptionValue( string optionsection, string optionkey, bool defaultValue )
        {
            // A bool is mapped to 1 or 0, and only a parsed value of exactly 1 is true. A stored
            // "2" reads as false, and unparseable text yields the default.
            return GetOptionValue( optionsection, optionkey, defaultValue ? 1 : 0 ) == 1;
        }

        protected virtual string GetOptionValue( IOptionKeyInfo info, string defaultValue )
        {
            return GetOptionValue( info.Optionsection, info.Optionkey, defaultValue );
        }

        protected virtual int GetOptionValue( IOptionKeyInfo info, int defaultValue )
        {
            return GetOptionValue( info.Optionsection, info.Optionkey, defaultValue );
        }

        protected virtual bool GetOptionValue( IOptionKeyInfo info, bool defaultValue )
        {
            return GetOptionValue( info.Optionsection, info.Optionkey, defaultValue );
        }

        /// <summary>
        /// Writes are stored as text: an int through ToString, and a bool first as 1 or 0 and so as
        /// "1" or "0".
        /// </summary>
        protected virtual bool SetOptionValue( string optionsection, string optionkey, int value )
        {
            return SetOptionValue( optionsection, optionkey, value.ToString() );
        }

        protected virtual bool SetOptionValue( string optionsection, string optionkey, bool value )
        {
            return SetOptionValue( optionsection, optionkey, value ? 1 : 0 );
        }

        protected virtual bool SetOptionValue( IOptionKeyInfo info, string value )
        {
            return SetOptionValue( info.Optionsection, info.Optionkey, value );
        }

        protected virtual bool SetOptionValue( IOptionKeyInfo info, int value )
        {
            return SetOptionValue( info.Optionsection, info.Optionkey, value );
        }

        protected virtual bool SetOptionValue( IOptionKeyInfo info, bool value )
        {
            return SetOptionValue( info.Optionsection, info.Optionkey, value );
        }

        #endregion

        #region overridable methods to get option section/key name and create OptionKeyInfo instance

        protected virtual string GetOptionSectionName( OptionKey key )
        {
            return key.GetSectionName();
        }

        protected virtual string GetOptionKeyName( OptionKey key )
        {
            return key.GetKeyName();
        }

        /// <summary>
        /// The key name always comes from GetOptionKeyName while the section name is supplied by
        /// the caller, and the info, migration and size attributes are read from the key itself.
        /// </summary>
        protected virtual IOptionKeyInfo BuildOptionKeyInfo( string sectionName, OptionKey key )
        {
            return new OptionKeyInfo( key, sectionName, GetOptionKeyName( key ), key.GetOptionInfoAttribute(), key.GetOptionKeyAttribute<OptionMigrationAttribute>(), key.GetOptionKeyAttribute<OptionValueSizeAttribute>() );
        }

        /// <summary>
        /// Resolves the section through the overridable GetOptionSectionName, which the registry
        /// provider replaces.
        /// </summary>
        protected virtual IOptionKeyInfo BuildOptionKeyInfo( OptionKey key )
        {
            return BuildOptionKeyInfo( GetOptionSectionName( key ), key );
        }

        #endregion
    }
}
