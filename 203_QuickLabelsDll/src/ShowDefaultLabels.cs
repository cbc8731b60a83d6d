/*
 * Decides whether a default label is shown, using six flags set by the caller; ShowDefaultLabel
 * maps an exact, case-sensitive label name to its flag.
 */
namespace QuickLabelsDll {
    public class ShowDefaultLabels {
        public bool PrimaryDentalInsurance { get; set; }
        public bool SecondaryDentalInsurance { get; set; }
        public bool ReferredBy { get; set; }
        public bool ReferredByDrOther { get; set; }
        public bool ReferredTo { get; set; }
        public bool SelectedApptReminder { get; set; }

        public bool ShowDefaultLabel(string labelName) {
            switch (labelName) {
                case "Primary Dental Insurance Label":
                    return PrimaryDentalInsurance;
                case "Secondary Dental Insurance Label":
                    return SecondaryDentalInsurance;
                case "Referred By Patient Label":
                    return ReferredBy;
                case "Referred By Dr/Other Label":
                    return ReferredByDrOther;
                case "Referred To Doctor Label":
                    return ReferredTo;
                case "Selected Appt Reminder Label":
                    return SelectedApptReminder;
                // Any other name, including null, returns true, so labels without a flag are
                // always shown.
                default:
                    return true;
            }
        }
    }
}
