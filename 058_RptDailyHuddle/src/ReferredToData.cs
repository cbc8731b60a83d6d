using RouteSlip = Rallato.Shared.Nondb;
using Rallato.PORep.Production;
using Rallato.PORep.Referral;

namespace RptDailyHuddle
{
    /// <summary>
    /// This class is just a container for a ReferralActsRec with a
    /// couble of string variables added. 
    /// </summary>
    public class ReferredToData
    {
        public string m_doctorName;
        public string m_discription;
        public ReferralActsRec m_referralActRec { get; private set; }
        
        public ReferredToData( ReferralActsRec referralActRec )
        {
            m_referralActRec = referralActRec;
            m_doctorName = string.Empty;
            m_discription = string.Empty;
        }	
    }
}
