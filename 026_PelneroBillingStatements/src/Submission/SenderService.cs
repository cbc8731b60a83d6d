/*
 * Resolves the sender for a provider id. Practice settings are loaded once, on the first Get. If
 * they do not enable provider settings, every call returns a single practice sender built from
 * them. Otherwise each provider id is looked up once and cached, and a provider with no address or
 * phone data falls back to the practice sender. Settings are never reloaded, so changed settings
 * show only in a new instance.
 */
using System.Collections.Generic;
using Pelnero.BillingStatements.Entities;
using Rallato.Common;
using Rallato.Common.Patient;
using Brivino.Core;
using Brivino.Core.Entities;

namespace Pelnero.BillingStatements.Submission
{
    public class SenderService : ISenderService
    {
        private readonly IPracticeSettingsDao practiceSettingsDao;
        private readonly IProviderInfoDao providerInfoDao;
        private PracticeSettings practiceSettings;
        private bool useProviderInfo;
        private Sender practiceSender;
        private Dictionary<string, Sender> providers;

         public SenderService(IPracticeSettingsDao practiceSettingsDao, IProviderInfoDao providerInfoDao)
        {
            this.practiceSettingsDao = practiceSettingsDao;
            this.providerInfoDao = providerInfoDao;
        }

         public Sender Get(string providerId)
         {
             // This call also loads practiceSettings, which PracticeSender needs, so it must run
             // before either branch below.
             if (!ShouldUseProviderInfo())
             {
                 return PracticeSender;
             }

             // Providers that fail the validity check are cached too, mapped to the practice
             // sender. A null providerId makes the dictionary throw ArgumentNullException.
             if (!Providers.ContainsKey(providerId))
             {
                Providers.Add(providerId, GetSender(providerId));
             }
             return Providers[providerId];
         }

        private bool ShouldUseProviderInfo()
        {
            if (practiceSettings == null)
            {
                practiceSettings = practiceSettingsDao.Load(new DorroRixDataId(false));
                useProviderInfo = practiceSettings.UseProviderSettings;
            }

            return useProviderInfo;
        }

        private Sender PracticeSender
        {
            // Relies on practiceSettings having already been loaded by ShouldUseProviderInfo.
            get { return practiceSender ?? (practiceSender = BuildSender(practiceSettings)); }
        }

        /// <summary>
        /// A blank Street2 becomes null, and the phone goes through FormatPhone. The provider path
        /// copies both values unchanged.
        /// </summary>
        private static Sender BuildSender(PracticeSettings practiceInfo)
        {
            return new Sender
            {
                Id = "-PR-",
                Name = practiceInfo.PracticeName,
                Phone = practiceInfo.Phone.FormatPhone(),
                Address = new Address
                {
                    Line1 = practiceInfo.Street1, Line2 = string.IsNullOrWhiteSpace(practiceInfo.Street2) ? null : practiceInfo.Street2,
                    City = practiceInfo.City,
                    State = practiceInfo.State,
                    Zip = practiceInfo.Zip,
                }
            };
        }

        private Dictionary<string, Sender> Providers
        {
            get { return providers ?? (providers = new Dictionary<string, Sender>()); }
        }

        private  Sender GetSender(string providerId)
        {
            var providerInfo = providerInfoDao.Load(providerId);
            if (SenderIsValid(providerInfo))
            {
                return new Sender
                {
                    Id = providerId,
                    Name = FormatName(providerInfo.FirstName, providerInfo.MI, providerInfo.LastName, providerInfo.Title),
                    Phone = providerInfo.Phone, 
                    Address = new Address
                    {
                        Line1 = providerInfo.Street1,
                        Line2 = providerInfo.Street2,
                        City = providerInfo.City,
                        State = providerInfo.State,
                        Zip = providerInfo.Zip
                    }
                };
            }
            return PracticeSender;
        }

        /// <summary>
        /// Example: ("Jo", "", "Ng", "MD") gives "Jo Ng, MD", and ("Jo", "K", "Ng", "") gives "Jo K
        /// Ng". A blank middle initial still leaves a single space.
        /// </summary>
        private  string FormatName(string firstName, string mi, string lastName, string title)
        {
            var appendTitle = string.IsNullOrWhiteSpace(title) ? "" : ", " + title;
            var appendMI = string.IsNullOrWhiteSpace(mi) ? " " : " " + mi + " ";

            return firstName + appendMI + lastName + appendTitle;
        }

        /// <summary>
        /// A provider counts as valid if any one of street, city, state, zip or phone is non-blank.
        /// Street2 and the name are not checked.
        /// </summary>
        private  bool SenderIsValid(ProviderInfo providerInfo)
        {
            return !(string.IsNullOrWhiteSpace(providerInfo.Street1)
                     && string.IsNullOrWhiteSpace(providerInfo.City)
                     && string.IsNullOrWhiteSpace(providerInfo.State)
                     && string.IsNullOrWhiteSpace(providerInfo.Zip)
                     && string.IsNullOrWhiteSpace(providerInfo.Phone));
        }
    }
}
