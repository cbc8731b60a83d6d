/*
 * Reads and writes options in INF storage through RegFuncs, working at the IOptionKeyInfo level so
 * it can use migration and size data. The plain section-and-key string methods throw
 * NotSupportedException. Integer and bool requests are turned into text and routed through the
 * string read and write, with bools stored as "1" or "0".
 */
using System;
using System.ComponentModel.Composition;
using Rallato.Common;
using Rallato.Shared.Nondb;

namespace Rallato.OptionProvider.Services
{
    [Export( "INFOptionsProviderService", typeof( IOptionsProviderService ) )]
    public class INFOptionsProviderService : OptionsProviderService
    {
        #region methods from OptionProvider with incompatible method signature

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

        #endregion

        #region overridden methods from OptionProvider

        protected override int GetOptionValue( IOptionKeyInfo info, int defaultValue )
        {
            // Unlike the base class, this parse has no catch, so INF text that is not a number
            // raises its exception to the caller.
            return int.Parse( GetOptionValue( info, defaultValue.ToString() ) );
        }

        protected override bool GetOptionValue( IOptionKeyInfo info, bool defaultValue )
        {
            // Only the exact text "1" reads as true; a default of true is passed in as "1", so an
            // absent entry yields true.
            return GetOptionValue( info, defaultValue ? (1).ToString() : (0).ToString() ) == (1).ToString();
        }

        protected override string GetOptionValue( IOptionKeyInfo info, string defaultValue )
        {
            // With migration info, the value is read from the old section and key as an integer
            // with 0 as its fallback and returned as text, so the caller's default is not used on
            // this path.
            if( info.MigrationInfo != null )
            {
                string sectionname = info.MigrationInfo.OldSectionName;
                string keyname = info.MigrationInfo.OldKeyName;
                return RegFuncs.ReadInfInt( sectionname, keyname, 0 ).ToString();
            }

            // When the key has no size attribute, OptionKeyInfo fills SizeInfo with the Default
            // size.
            return RegFuncs.GetInfString( info.Optionsection, info.Optionkey, defaultValue, info.SizeInfo.Size );
        }

        protected override bool SetOptionValue( IOptionKeyInfo info, int value )
        {
            return SetOptionValue( info, value.ToString() );
        }

        protected override bool SetOptionValue( IOptionKeyInfo info, bool value )
        {
            return SetOptionValue( info, value ? (1).ToString() : (0).ToString() );
        }

        protected override bool SetOptionValue( IOptionKeyInfo info, string value )
        {
            // A nonzero result from WriteInfValue is reported as success.
            return RegFuncs.WriteInfValue( info.Optionsection, info.Optionkey, value ) != 0;
        }

        #endregion
    }
}
