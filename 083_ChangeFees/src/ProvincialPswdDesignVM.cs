using System.Windows.Input;
using System;


namespace ChangeFees
{
    /// <summary>
    /// This class is used for design purpose, only.
    /// </summary>
    class ProvincialPswdDesignVM : IProvincialPswdVM
    {
        public string MemberYear { get; set; }
        public string MemberNumber { get; set; }
        public ICommand VerifyPasswordCommand { get; private set; }
        public bool IsInvalid { get; set; }

        /// <summary>
        /// ProvincialPswdDesignVM default Constructor
        /// </summary>
        public ProvincialPswdDesignVM()
        {
            MemberYear = "2020";
            MemberNumber = "9999";
            IsInvalid = true;
        }

        public bool VerifyPassword(object param)
        {
            return true;
        }


        public string MemberNumberLabelText { get { return "CDA Member Number:"; } }
        public string MemberPasswordLabelText { get { return "CDA Membership Password:"; } }
        public string CopyrightLabelText
        {
            get { return string.Format("Copyright, {0}", DateTime.Now.Year); }
        }
    } // END of ProvincialPswdDesignVM Class

} // END of ChangeFees namespace
