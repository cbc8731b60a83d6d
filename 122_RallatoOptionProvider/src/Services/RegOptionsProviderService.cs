/*
 * Keeps options in application settings through RegFuncs.ReadAppSettings and WriteAppSettings. It
 * overrides the IOptionKeyInfo overloads so that the public calls reach the settings store
 * directly, while the plain section-and-key string methods throw NotSupportedException. Bools are
 * stored as the integers 1 and 0, and writes return true once WriteAppSettings returns. Whether a
 * setting is machine-specific comes from the key's OptionInfoAttribute, defaulting to false when
 * the key has none.
 */
using System;
using System.ComponentModel.Composition;
using Rallato.Common;
using Rallato.Common.Attributes;
using Rallato.Shared.Nondb;

namespace Rallato.OptionProvider.Services
{
    [Export( "RegistryOptionsProviderService", typeof( IOptionsProviderService ) )]
    public class RegOptionsProviderService : OptionsProviderService
    {
        protected override bool GetOptionValue( IOptionKeyInfo info, bool defaultValue )
        {
            // Convert.ToInt32 maps true to 1 and false to 0, and only a read of exactly 1 counts
            // as true.
            return GetOptionValue( info, Convert.ToInt32( defaultValue ) ) == 1;
        }

        protected override int GetOptionValue( IOptionKeyInfo info, int defaultValue )
        {
            return (int)RegFuncs.ReadAppSettings( info.Optionsection, info.Optionkey, defaultValue, info.Info?.IsMachineSpecific ?? false );
        }

        protected override string GetOptionValue( IOptionKeyInfo info, string defaultValue )
        {
            // A stored value that is not a string comes back as null through the as cast rather
            // than throwing.
            return RegFuncs.ReadAppSettings( info.Optionsection, info.Optionkey, defaultValue, info.Info?.IsMachineSpecific ?? false ) as string;
        }

        protected override bool SetOptionValue( IOptionKeyInfo info, bool defaultValue )
        {
            return SetOptionValue( info, Convert.ToInt32( defaultValue ) );
        }

        protected override bool SetOptionValue( IOptionKeyInfo info, int defaultValue )
        {
            RegFuncs.WriteAppSettings( info.Optionsection, info.Optionkey, defaultValue, info.Info?.IsMachineSpecific ?? false );
            return true;
        }

        protected override bool SetOptionValue( IOptionKeyInfo info, string defaultValue )
        {
            RegFuncs.WriteAppSettings( info.Optionsection, info.Optionkey, defaultValue, info.Info?.IsMachineSpecific ?? false );
            return true;
        }

        /// <exception cref="NotSupportedException"><para>Thrown on any method invokation.</para></exception>
        protected override string GetOptionValue( string optionsection, string optionkey, string defaultValue )
        {
            throw new NotSupportedException();
        }

        /// <exception cref="NotSupportedException"><para>Thrown on any method invokation.</para></exception>
        protected override bool SetOptionValue( string optionsection, string optionkey, string value )
        {
            throw new NotSupportedException();
        }

        /// <exception cref="InvalidOperationException"><para>Thrown when option section name cannot be retrieved from the attribute.</para></exception>
        protected override string GetOptionSectionName( OptionKey key )
        {
            // The section name must come from the key's OptionInfoAttribute, and a key without one
            // throws. The section-taking public overloads pass their own section and never reach
            // this method.
            OptionInfoAttribute info = key.GetOptionInfoAttribute();
            if( info != null )
            {
                return info.OptionSection.ToString();
            }
            throw new InvalidOperationException( "Cannot retrieve Option Section name." );
        }
    }
}
