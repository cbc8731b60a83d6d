/*
 * View model for a dialog that asks for a member number and password, with rules that depend on
 * the province. The constructor sets the year from the server date, with December rolling to the
 * next year. Label text and member-number length rules switch on the province.
 * VerifyPasswordString checks the password by deriving five check characters from member-number
 * digits and the year. On a match it closes the view with a true DialogResult; otherwise it shows
 * an error message. Provinces other than the three handled here never verify.
 */
using Rallato.Common.Forms;
using Rallato.Persist.Core;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Forms;
using System;
using System.Windows.Controls;


namespace ChangeFees
{
    public class ProvincialPswdVM : IProvincialPswdVM, INotifyPropertyChanged
    {
        private readonly eProvince _province;
        private readonly IViewWpf<IProvincialPswdVM> view;
        private readonly IMessageProvider messageProvider;

        /// <summary>
        /// Backing stores for MemberYear and MemberNumber. Their setters raise PropertyChanged only
        /// when the value really changes.
        /// </summary>
        private string _memberYear { get; set; }
        private string _memberNumber { get; set; }

        
        /// <summary>
        /// ProvincialPswdVM Default Constructor.
        /// </summary>
        public ProvincialPswdVM(IViewWpf<IProvincialPswdVM> view, IMessageProvider messageProvider, eProvince province)
        {
            _province = province;

            // Pads the year to four digits, which MemberYearIsValid and the password check both
            // depend on.
            MemberYear = String.Format("{0,4:D4}", GetDefaultPasswordYear(GetServerDateTime()));
            MemberNumber = "";// clear the member number
            // The command is created before view and messageProvider are assigned, so it must not
            // run a verification inside the constructor.
            VerifyPasswordCommand = new VerifyProvincialPasswordCommand(this);

            this.view = view;
            this.messageProvider = messageProvider;

        } // DA Member Number and Passsword VM Constructor


        #region IProvincialPswdVM (IProvincialPswdVM) Interface Public Functions
        public string MemberNumberLabelText {
            get {
                if(_province == eProvince.BritishColumbia)
                    return "BCDA Member Number:";
                if (_province == eProvince.PrinceEdwardIsland)
                    return "DAPEI Member Number:";
                return "ODA Member Number:";
            }
        }

        public string MemberPasswordLabelText
        {
            get
            {
                if (_province == eProvince.BritishColumbia)
                    return "BCDA Membership Password:";
                if (_province == eProvince.PrinceEdwardIsland)
                    return "DAPEI Membership Password:";
                return "ODA Membership Password:";
            }
        }

        public string CopyrightLabelText
        {
            get {
                if (_province == eProvince.BritishColumbia)
                    return string.Format("Copyright, British Columbia Dental Association {0}", DateTime.Now.Year);
                if (_province == eProvince.PrinceEdwardIsland)
                    return string.Format("Copyright, the Dental Association of Prince Edward Island, {0}", DateTime.Now.Year);
                return string.Format("Copyright, The Ontario Dental Association 1990 - {0}", DateTime.Now.Year);
            }
        }

        public ICommand VerifyPasswordCommand { get; private set; }
        /// <summary>
        /// True while either field has a length its province rejects. For example, Ontario with
        /// "12345" is invalid because it needs 7 characters.
        /// </summary>
        public bool IsInvalid {
            get { return (MemberYearIsValid == false || MemberNumberIsValid == false); }
        }

        public string MemberYear
        {
            get
            {
                return _memberYear;
            }
            set
            {
                // An equal value returns early, which avoids change events that would loop through
                // two-way bindings.
                if (string.Compare(value, _memberYear) == 0)
                    return;

                _memberYear = value;
                OnPropertyChanged("MemberYear");
            }
        }
        private bool MemberYearIsValid
        {
            get { return _memberYear.Length == 4; }
        }

        public string MemberNumber
        {
            get
            {
                return _memberNumber;
            }
            set
            {
                if (string.Compare(value, _memberNumber) == 0)
                    return;

                _memberNumber = value;
                OnPropertyChanged("MemberNumber");
            }
        }
        /// <summary>
        /// Ontario needs exactly 7 characters, BC 1 to 7, and PEI exactly 8. Any other province
        /// passes.
        /// </summary>
        private bool MemberNumberIsValid
        {
            get {
                if (_province == eProvince.Ontario)
                {
                    return _memberNumber.Length == 7;
                }else if(_province == eProvince.BritishColumbia)
                {
                    return _memberNumber.Length <= 7 && _memberNumber.Length != 0;
                }else if(_province == eProvince.PrinceEdwardIsland)
                {
                    return _memberNumber.Length == 8;
                }

                return true;
            }
        }

        #endregion

        #region Private Member Functions
        /// <summary>
        /// Example: a server date in December 2024 gives 2025, and November 2024 gives 2024.
        /// </summary>
        private int GetDefaultPasswordYear(DateTime dt)
        {
            int year = dt.Year;

            if (dt.Month == 12)
                year++;

            return year;
        }

        /// <summary>
        /// Multiplies one digit, keeps the last digit and returns its character code. Example: '7'
        /// with multiplier 6 gives 42 % 10 = 2, returned as the code of '2'.
        /// </summary>
        private int ConvertCharToPasswordInt(char ch, int multiplier)
        {
            return ((ch - '0') * multiplier) % 10 + '0';
        }

        /// <summary>
        /// Uses digits at indexes 2 to 6 of a 7-digit number, multiplied alternately by the year
        /// value and by 3. Only the first five entries are compared.
        /// </summary>
        private int[] CreatePswdCheckArrayFromMemberNumber(string memNumber, int iYr)
        {
            int[] CheckPswdArray = new int[6];

            CheckPswdArray[0] = ConvertCharToPasswordInt(memNumber[2], iYr);
            CheckPswdArray[1] = ConvertCharToPasswordInt(memNumber[3], 3);
            CheckPswdArray[2] = ConvertCharToPasswordInt(memNumber[4], iYr);
            CheckPswdArray[3] = ConvertCharToPasswordInt(memNumber[5], 3);
            CheckPswdArray[4] = ConvertCharToPasswordInt(memNumber[6], iYr);
            CheckPswdArray[5] = 0;

            return CheckPswdArray;
        }

        /// <summary>
        /// The PEI variant uses indexes 1 to 5 of an 8-digit number.
        /// </summary>
        private int[] CreatePswdCheckArrayFromMemberNumberForPrinceEdwardIsland(string memNumber, int iYr)
        {
            int[] CheckPswdArray = new int[6];

            CheckPswdArray[0] = ConvertCharToPasswordInt(memNumber[1], iYr);
            CheckPswdArray[1] = ConvertCharToPasswordInt(memNumber[2], 3);
            CheckPswdArray[2] = ConvertCharToPasswordInt(memNumber[3], iYr);
            CheckPswdArray[3] = ConvertCharToPasswordInt(memNumber[4], 3);
            CheckPswdArray[4] = ConvertCharToPasswordInt(memNumber[5], iYr);
            CheckPswdArray[5] = 0;

            return CheckPswdArray;
        }

        private bool VerifyOntarioPassword(string pswd)
        {
            bool isValid = false;

            if (pswd != string.Empty && pswd.Length == 5 && MemberNumber.Length == 7)
            {
                // Sums the last two year digits. For "2024", 2 + 4 = 6.
                int iYr = (MemberYear[2] - '0') + (MemberYear[3] - '0');

                int[] CheckPswdArray = CreatePswdCheckArrayFromMemberNumber(MemberNumber, iYr);

                // Each password char is compared with the character code stored in the matching
                // array entry.
                if (pswd[0] == CheckPswdArray[0] && pswd[1] == CheckPswdArray[1]
                    && pswd[2] == CheckPswdArray[2] && pswd[3] == CheckPswdArray[3]
                    && pswd[4] == CheckPswdArray[4])
                {
                    isValid = true;
                }
            }
            return isValid;
        }

        private bool VerifyBCPassword(string pswd)
        {
            bool isValid = false;
            string memberNumber = MemberNumber;

            // An empty number fails before padding, matching the minimum length of 1 in
            // MemberNumberIsValid.
            if (MemberNumber == string.Empty)
                return false;

            // Left-pads with zeros so the Ontario digit positions apply. For example, "1234"
            // becomes "0001234".
            if (memberNumber.Length < 7)
            {
                memberNumber = MemberNumber.PadLeft(7, '0');
            }

            if (pswd != string.Empty && pswd.Length == 5)
            {
                int iYr = (MemberYear[2] - '0') + (MemberYear[3] - '0');

                int[] CheckPswdArray = CreatePswdCheckArrayFromMemberNumber(memberNumber, iYr);

                if (pswd[0] == CheckPswdArray[0] && pswd[1] == CheckPswdArray[1]
                    && pswd[2] == CheckPswdArray[2] && pswd[3] == CheckPswdArray[3]
                    && pswd[4] == CheckPswdArray[4])
                {
                    isValid = true;
                }
            }
            return isValid;
        }

        private bool VerifyPrinceEdwardIslandPassword(string pswd)
        {
            bool isValid = false;

            if (pswd != string.Empty && pswd.Length == 5 && MemberNumber.Length == 8)
            {
                int iYr = (MemberYear[2] - '0') + (MemberYear[3] - '0');

                int[] CheckPswdArray = CreatePswdCheckArrayFromMemberNumberForPrinceEdwardIsland(MemberNumber, iYr);

                if (pswd[0] == CheckPswdArray[0] && pswd[1] == CheckPswdArray[1]
                    && pswd[2] == CheckPswdArray[2] && pswd[3] == CheckPswdArray[3]
                    && pswd[4] == CheckPswdArray[4])
                {
                    isValid = true;
                }
            }
            return isValid;
        }


        /// <summary>
        /// Expects the PasswordBox itself as the command parameter; anything else leaves
        /// passwordBox null and throws.
        /// </summary>
        public bool VerifyPassword(object param)
        {
            PasswordBox passwordBox = param as PasswordBox;

            return VerifyPasswordString(passwordBox.Password);
        }
		/// <summary>
		/// Dispatches on province and then either closes the dialog or reports failure. Both
		/// verification and the message are side effects of this call.
		/// </summary>
		public bool VerifyPasswordString(string pswd)
        {
            bool isValid = false;

            if (_province == eProvince.Ontario)
                isValid = VerifyOntarioPassword(pswd);
            else if (_province == eProvince.BritishColumbia)
                isValid = VerifyBCPassword(pswd);
            else if (_province == eProvince.PrinceEdwardIsland)
                isValid = VerifyPrinceEdwardIslandPassword(pswd);

            if (isValid)
            {
                // Setting DialogResult before closing is what lets Display return true.
                view.DialogResult = true;
                ((ICloseableView)view).Close(); // This causes the Display funtion to return the correct DialogResult value.
            }
            else
            {
                MessageDetails infoMsg = new MessageDetails()
                {
                    Buttons = MessageBoxButtons.OK,
                    Title = "Fee Guide Update",
                    Text = "The Member Number or Password is not valid.",
                    Icon = MessageBoxIcon.Hand
                };

                messageProvider.Show(infoMsg);
            }

            return isValid;
        }

        /// <summary>
        /// The empty delegate means PropertyChanged is never null, so OnPropertyChanged can invoke
        /// it without a check.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        private void OnPropertyChanged(string name)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Helper Deferred Method
        /// Unit tests override it to force a specific server date when generating passwords.
        /// </summary>
        /// <returns></returns>
        protected virtual DateTime GetServerDateTime()
        {
            return Connection.GetTheServerTime();
        }

        #endregion
    } // END of ProvincialPswdVM Class

} // END of ChangeFees namespace
