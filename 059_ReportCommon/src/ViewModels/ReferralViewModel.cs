/*
 * Holds one referral's title, specialty and display name for showing in a list, taken from a
 * Referral record or set directly through the parameterless constructor.
 */
using Rallato.Controls.WPF.MVVM;
using Report.Common.Models;
using System;

namespace Report.Common.ViewModels
{
    public class ReferralViewModel : BaseViewModel
    {
        private string _name;
        private string _title;
        private string _speciality;

        public ReferralViewModel() { }

        /// <summary>
        /// A null referral throws instead of leaving every field empty.
        /// </summary>
        public ReferralViewModel(Referral referral)
        {
            if (referral == null)
            {
                throw new ArgumentNullException(nameof(referral));
            }

            Title = referral.Title;
            // The name is produced by Referral.ToString with the "L, F M" pattern rather than
            // copied from a single field.
            Name = referral.ToString("L, F M");
            Speciality = referral.Specialty;
        }

        public string Title
        {
            get { return _title; }
            set { SetValue(ref _title, value); }
        }

        public string Name
        {
            get { return _name; }
            set { SetValue(ref _name, value); }
        }

        public string Speciality
        {
            get { return _speciality; }
            set { SetValue(ref _speciality, value); }
        }
    }
}
