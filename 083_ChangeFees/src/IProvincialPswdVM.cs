using System.Windows.Input;

namespace ChangeFees
{
    /// <summary>
    /// Provinces whose association fee guides are read only by members (the password check).
    /// </summary>
    public enum eProvince
    {
        Unknown,
        Ontario,
        BritishColumbia,
        PrinceEdwardIsland
    }

    /// <summary>
    /// The provincial association member password window's view model: the member year and number
    /// typed, the labels, and the command that verifies the password.
    /// </summary>
    public interface IProvincialPswdVM
    {
        string MemberYear { get; set; }
        string MemberNumber { get; set; }
        ICommand VerifyPasswordCommand { get; }
        bool IsInvalid { get; }
        string MemberNumberLabelText { get; }
        string MemberPasswordLabelText { get; }
        string CopyrightLabelText { get; }
        bool VerifyPassword(object param);
    }
}
