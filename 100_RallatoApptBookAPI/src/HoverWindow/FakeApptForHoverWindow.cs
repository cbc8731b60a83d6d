/*
 * Supplies a fixed sample appointment record through IApptListViewRecord, so that list and hover
 * displays can be filled without reading any stored data. Most text, amount and date members
 * return one set of values when the business rule region is Canada and another set for every other
 * region. GetEligibility is the exception: it checks for USA, so any region other than USA gets
 * false. Only GetTime and the date members read the clock; every other member returns a constant
 * or derives its value from another member of this class.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Common.Appointment;
using Rallato.Common.Helpers;
using Rallato.POAssist;

namespace Rallato.ApptBook.API.HoverWindow
{
    internal class FakeApptForHoverWindow : IApptListViewRecord
    {
        public string GetPatName
        {
            get
            {
                // Each region-dependent member follows this shape: the Canada branch returns
                // early, and every other region falls through to the second value.
                if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada)
                {
                    return "Doe, Chris";
                }

                return "Sample, Pat L";
            }
        }

        public Image GetPatPic => Properties.Resources.SamplePatientPhoto;

        /// <summary>
        /// Subtracts only calendar years, the current year minus the year of _birthday, and does
        /// not compare month or day.
        /// </summary>
        public int GetAge => DateTime.Now.Year - _birthday.Year;

        public DateTime GetBirthdate => _birthday;

        public string GetGender => "Male";

        public string GetApptDescription
        {
            get
            {
                if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada)
                {
                    return "Recall, Scale2u, Polish1u";
                }

                return "PeriodicX, Recement";
            }
        }

        public DateTime GetApptDate => DateTime.Today;

        public string GetOriginalApptDetails => string.Empty;

        public string GetApptTimeRange => string.Empty;

        public string GetFullProvider
        {
            get
            {
                if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada)
                {
                    return "JHY1";
                }

                return "DDS1";
            }
        }

        public string GetFullAddlProvider
        {
            get
            {
                if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada)
                {
                    return "JHY1";
                }

                return "HYG1";
            }
        }

        public string GetFullStaff
        {
            get
            {
                if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada)
                {
                    return "ST01";
                }

                return "MGR1";
            }
        }

        public string GetOperatory => "Op-3";

        public decimal GetAmount
        {
            get
            {
                if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada)
                {
                    return 160.91M;
                }

                return 116.00M;
            }
        }

        public string GetApptType => "Meduim Production";

        public string GetApptSchedule => "FIXED";

        public string GetApptStatus => "FIRM";

        public string GetApptStatusAbbreviation => "FIRM";

        public string GetHomePhone => "(555)555-0100";

        public string GetWorkPhone => "(555)555-0101";

        public string GetMobilePhone => "(555)555-0102";

        public string GetEmail
        {
            get
            {
                if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada)
                {
                    return "1ChrDoe@mail.example";
                }

                return "1PatSam@mail.example";
            }
        }

        public string GetChartNum => "CR001";

        public string GetEligibilityStatus
        {
            get
            {
                if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada)
                {
                    // For Canada the eligibility status is a single space rather than an empty
                    // string, and there is no eligibility date.
                    return " ";
                }

                return "Yes";
            }
        }

        public DateTime GetEligibilityDate
        {
            get
            {
                if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada)
                {
                    // DateTime.MinValue stands for the absent date in the Canada branch, matching
                    // the blank eligibility status.
                    return DateTime.MinValue;
                }

                // Non-Canada regions report eligibility as checked three days before today, so the
                // value moves with the current date.
                return DateTime.Today.AddDays(-3);
            }
        }

        public string GetInsurance
        {
            get
            {
                if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada)
                {
                    return "Great West Life";
                }

                return "Metlife";
            }
        }

        public string GetReferredBy
        {
            get
            {
                if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada)
                {
                    return "Jordan Reed";
                }

                return "Alex Sample";
            }
        }

        public int GetApptId => 101;

        public int GetPatId => 101;

        public int GetGuarId => 101;

        public bool GetHasHealthHistory => false;

        public bool GetHasLabCase => false;

        public bool GetEligibility
        {
            get
            {
                // Only USA yields true, so a region that is neither Canada nor USA gets a "Yes"
                // eligibility status but false here.
                if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.USA)
                {
                    return true;
                }

                return false;
            }
        }

        public bool GetHasRecall => true;

        public bool IsApptComplete => false;

        public bool IsNewPatientAppointment => false;

        public bool HasPatientRecord => true;

        /// <summary>
        /// The setter discards the value it is given, so the note always reads back the same text.
        /// </summary>
        public string ApptNote { get => "Patient is alergic to Penicillin"; set { } }

        public string GetSSN
        {
            get
            {
                if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada)
                {
                    return "000-000-005";
                }

                return "000-00-0005";
            }
        }

        public string GetTime
        {
            get
            {
                // Builds a start-to-end range from the current clock and adds 1 h 30 min for the
                // end, e.g. 9:00 to 10:30 with the current culture's short time format.
                DateTime date = DateTime.Now;
                string start = date.ToShortTimeString();
                string join = " - ";
                // Reads DateTime.Now again rather than reusing the start value, so the end is
                // measured from the second read.
                date = DateTime.Now; date = date.Add(new TimeSpan(1, 30, 0));
                return start + join + date.ToShortTimeString();
            }
        }

        public decimal GetAccountBalance => 96.00M;

        public bool IsPatientArchived => false;

        public Color ApptColor => Color.LightBlue;

        public string GetDisplayAge => GetAge.ToString();

        /// <summary>
        /// DateTime.ToString() with no format gives the current culture's date and time, so the
        /// display includes midnight as a time.
        /// </summary>
        public string GetDisplayBirthdate => GetBirthdate.ToString();

        public string GetDisplayGender => GetGender;

        public string GetPrefName => string.Empty;

        public DateTime GetApptSchDate => DateTime.Today;

        public DateTime GetCreateDate => DateTime.Today;

        /// <summary>
        /// The creator mirrors GetFullStaff, so it changes with the region in the same way.
        /// </summary>
        public string GetCreateUser => GetFullStaff;

        /// <summary>
        /// Fixed birth date that both GetBirthdate and GetAge derive from.
        /// </summary>
        private DateTime _birthday = new DateTime(1970, 8, 27);
    }
}
