/*
 * Reads integer options from the database first, then from the INF store, and finally falls back
 * to the caller's default. Every other read and every write goes to the database alone. A value of
 * 0 from either source counts as not set and falls through to the next step, so an option stored
 * as 0 comes back as the default.
 */
using System.ComponentModel.Composition;
using Rallato.Common;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.OptionProvider.Services
{
    [Export( "HybridOptionsProviderService", typeof( IOptionsProviderService ) )]
    public class HybridOptionsProviderService : DBOptionsProviderService
    {
        public HybridOptionsProviderService()
            : this( Manager.GetNewConnection() )
        {
        }

        public HybridOptionsProviderService( IConnection connection )
            : base( connection )
        {
            INFOptionsService = new INFOptionsProviderService();
        }

        public IOptionsProviderService INFOptionsService { get; }

        public override int GetOptionValue( OptionKey optionKey, int defaultValue )
        {
            //get value from DB
            int value = base.GetOptionValue( optionKey, 0 );

            //no value set in db -- get value from INF
            if( value == 0 )
            {
                value = INFOptionsService.GetOptionValue( optionKey, 0 );
            }

            //no value in DB or INF, retreive the default value
            if( value == 0 )
            {
                value = defaultValue;
            }

            return value;
        }
    }
}
