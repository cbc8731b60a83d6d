using System;
using System.Collections.Generic;
using Rallato.Common.CreditCard;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;


namespace Rallato.PORep.Finance
{
	/// <summary>
	/// stores all the credit card tokens per guarantor. Elsewhere all tokens
    /// are encrypted including the amount to pay.  We really don't know
    /// how to provide that type of security here.  The whole storage was
    /// handled differently because we are not clearing tokens off yet
    /// so we had to have an expiration date to determine when to end the
    /// contract.
	/// </summary>
	[TableMapping( "CreditCardTokens" ), DefineFilter( SELBY_GUARID, "GuarId = ?", "@GuarId" )]
    public class CreditCardTokenRecord
        : Persistent
    {
        /// <summary>
        /// Filter name registered through DefineFilter on the class, selecting rows by GuarId.
        /// </summary>
        internal const string SELBY_GUARID = "SelByGuarId";
        int creditCardTokenId;
        DateTime createDate;
        string token;
        int guarId;
        string lastFour;
        DateTime expirationDate;
        CreditCardType creditCardType;
        int consentId;
        #region Public Properties

        [ColumnMapping( "CreditCardTokenId" ), AutoNumber]        
        public int CreditCardTokenId
        {
            get { return creditCardTokenId; }
            set
            {
                if ( creditCardTokenId != value )
                {
                    creditCardTokenId = value;
                    Dirty = true;
                    KeyValueChanged = true;
                }
            }
        }

        [ColumnMapping( "CreateDate" )]
        public DateTime CreateDate
        {
            get { return createDate; }
            set
            {
                if ( createDate != value )
                {
                    createDate = value;
                    Dirty = true;
                }
            }
        }

        [ColumnMapping( "Token" )]
        public string Token
        {
            get { return token; }
            set
            {
                if ( token != value )
                {
                    token = value;
                    Dirty = true;
                }
            }
        }

        [ColumnMapping( "GuarId" )]
        public int GuarId
        {
            get { return guarId; }
            set
            {
                if ( guarId != value )
                {
                    guarId = value;
                    Dirty = true;
                }
            }
        }

        [ColumnMapping( "ConsentId" )]
        public int ConsentId
        {
            get { return consentId; }
            set
            {
                if ( consentId != value )
                {
                    consentId = value;
                    Dirty = true;
                }
            }
        }

        [ColumnMapping( "LastFour" )]
        public string LastFour
        {
            get { return lastFour; }
            set
            {
                if ( lastFour != value )
                {
                    lastFour = value;
                    Dirty = true;
                }
            }
        }

        [ColumnMapping( "ExpirationDate" )]
        public DateTime ExpirationDate
        {
            get { return expirationDate; }
            set
            {
                if ( expirationDate != value )
                {
                    expirationDate = value;
                    Dirty = true;
                }
            }
        }

        [ColumnMapping( "CardType" )]
        public CreditCardType CreditCardType
        {
            get { return creditCardType; }
            set
            {
                if ( creditCardType != value )
                {
                    creditCardType = value;
                    Dirty = true;
                }
            }
        }
        #endregion

        /// <summary>
        /// Load Credit Cards by Guarantor.
        /// </summary>
        /// <param name="guarId"></param>        
        /// <returns></returns>
        public static EntityCollection<CreditCardTokenRecord> LoadByGuarId( int guarId )
        {
            // Starts from an empty collection, so a guarantor with no cards gets an empty result,
            // never null.
            var userCCards = EntityCollection<CreditCardTokenRecord>.EmptyCollection();

            var man = new Manager();
            using ( var con = man.CreateConnection() )
            {
                // guarId is an int, so the formatted SQL can only receive digits here.
                var cards = con.ExecuteSQLQuerySelect<CreditCardTokenRecord>(
                    string.Format(
                        "SELECT * FROM admin.CreditCardTokens WHERE CreditCardTokens.guarid = {0}",
                        guarId ) );

                userCCards.AddRange( cards );
            }

            return userCCards;
        }


        /// <summary>
        /// Finds a token row by its exact token text. A null token is searched as an empty string.
        /// The first row is indexed directly, so the caller needs a token that exists.
        /// </summary>
        public static CreditCardTokenRecord Load(string tokenValue)
        {
            Manager man = new Manager();
            using (Connection con = man.CreateConnection())
            {
                var query = "SELECT * FROM admin.CreditCardTokens WHERE CreditCardTokens.token = ?";

                var records = con.ExecuteSQLQuerySelect<CreditCardTokenRecord>(query, new SPParamTuple("@Token", tokenValue ?? string.Empty));

                return records[0];
            }
            
        }

        /// <summary>
        /// Blanks the token text rather than deleting the row. The row stays, but
        /// LoadActiveCardsByGuarId skips it because that query requires token != ''. Any exception
        /// is swallowed and reported as false.
        /// </summary>
        public static bool DeleteToken(IConnection con, int tokenId)
        {
            // Opens a connection only when none is passed in. The finally block closes only that
            // one and leaves a caller's connection open.
            var c = con ?? new Manager().CreateConnection();

            try
            {
                var query = string.Format("UPDATE admin.CreditCardTokens SET token = '' WHERE CreditCardTokens.creditcardtokenid = {0}", tokenId);

                c.ExecuteSQLScalarQuery(query);

                return true;
            }
            catch (Exception)
            {                
                return false;
            }
            finally
            {
                if (con == null)
                    c.Close();
            }
            
        }

        /// <summary>
        /// just like other methods, this method also allows card returned
        /// to be up to a month older. The intent is to avoid this scenario:
        /// 
        /// 1) say a card expires Dec 2014.  That card is still eligible to use
        /// 2) The user logs in before he pays and the card we loaded shows up 
        /// with December 2014 date.
        /// 3) He is able to pay.
        /// 4) We decide to not expire card unless it is more than 1 month late
        /// which means 31 days after December, which is some time in January 2105.
        /// </summary>
        /// <param name="guarId"></param>
        /// <returns></returns>
        public static List<CreditCardTokenRecord> LoadActiveCardsByGuarId( int guarId )
        {
            var man = new Manager();
            using ( var con = man.CreateConnection() )
            {
                // The cutoff is one month before today. Example: today is 15 Jan 2015, so the
                // cutoff is 15 Dec 2014, and a card stored with expiration 31 Dec 2014 still
                // loads. AddMonths clamps to the month's end, so 31 Mar gives 28 or 29 Feb.
                var oneMonthLastYear = DateTime.Today.AddMonths(-1);

                var query = string.Format(
                        "SELECT * FROM admin.CreditCardTokens WHERE CreditCardTokens.guarid = {0} AND " +
                        "CreditCardTokens.token !='' AND CreditCardTokens.expirationdate > ?",
                        guarId );

                return con.ExecuteSQLQuerySelect<CreditCardTokenRecord>(query, new SPParamTuple("@LastMonth", oneMonthLastYear));
            }
        }
    }
}
