/*
 * Stores options as rows in the options table, using the connection given at construction or a new
 * one from Manager. Both operations build a fresh BasicRallatoDao on that shared connection and
 * load the record by its section and key. A write updates the row it finds or inserts a new one. A
 * read falls back to the caller's default only when no row exists.
 */
using System.ComponentModel.Composition;
using Rallato.Common;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.OptionProvider.Services
{
    [Export( "DBOptionsProviderService", typeof( IOptionsProviderService ) )]
    public class DBOptionsProviderService : OptionsProviderService
    {
        public DBOptionsProviderService()
            : this( Manager.GetNewConnection() )
        {
        }

        public DBOptionsProviderService( IConnection connection )
        {
            Connection = connection;
        }

        public IConnection Connection { get; }

        protected override bool SetOptionValue( string optionsection, string optionkey, string value )
        {
            BasicRallatoDao dao = new BasicRallatoDao( Connection );
            OptionsRecord record;
            // The key array lists section then key, the same order in which the two key columns
            // are declared on OptionsRecord.
            if( dao.Load( new[] { optionsection, optionkey }, out record ) )
            {
                record.Value = value;
                return dao.Update( record );
            }
            record = new OptionsRecord { Section = optionsection, Key = optionkey, Value = value };
            return dao.Insert( record );
        }

        protected override string GetOptionValue( string optionsection, string optionkey, string defaultValue )
        {
            BasicRallatoDao dao = new BasicRallatoDao( Connection );
            OptionsRecord record;
            if( dao.Load( new[] { optionsection, optionkey }, out record ) )
            {
                return record.Value;
            }
            return defaultValue;
        }
    }
}
