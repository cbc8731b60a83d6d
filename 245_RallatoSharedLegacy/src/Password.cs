using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Diagnostics;
using Rallato.Common.Progress;

namespace Rallato.Shared.Legacy
{
	/// <summary>
	/// This class is used for handling the password.
	/// </summary>
	public sealed class Password
	{
		#region Constants

		/// <summary>
		/// Every entry point below loads this library by name on first call, so a missing or
		/// mismatched DLL surfaces as an exception that each public method catches and turns into a
		/// false or empty result.
		/// </summary>
		private const string k_PasswordDLLName = "Rallato32.DLL";

		#endregion

		#region Win32 DLL Calls

		/// <summary>
		/// A return of zero from this call is what Enabled treats as passwords being in use; any
		/// other value means they are not.
		/// </summary>
		[DllImport(k_PasswordDLLName , CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private extern static int RALLATO_GetPswdUsageMode( IntPtr hWnd );
		[DllImport(k_PasswordDLLName, CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private extern static int RALLATO_PasswordCheck( IntPtr hWnd, Int16 SecurityOption, Int16 StartUp );  
		[DllImport(k_PasswordDLLName, CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private extern static void RALLATO_GetLoggedInUserIDEx( [ MarshalAs ( UnmanagedType.LPStr ) ] StringBuilder userId, int StringSize );
		[DllImport( k_PasswordDLLName, CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private extern static int RALLATO_CheckUserRights( string UserId, Int16 SecurityOption );
		[DllImport( k_PasswordDLLName, CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private extern static int RALLATO_PasswordCheckWithUserID( IntPtr hWnd, Int16 SecurityOption, Int16 StartUp, out int ProviderId);
		[DllImport( k_PasswordDLLName, CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private extern static bool RALLATO_CheckForPswdSetupUser( IntPtr hWnd, string cCopyKey, bool msgFlag);

		#endregion

		#region Public Methods

		/// <summary>
		/// Checks to see if a password is enabled.
		/// </summary>
		/// <returns>A boolean value that describes whether a password is being used.</returns>
		public static bool Enabled() 
		{
            try 
            {
                // Zero means passwords are in use; any other value, or a failure to load the DLL,
                // reports passwords as disabled.
                if ( 0 == RALLATO_GetPswdUsageMode( IntPtr.Zero ) )
				    return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine( "Password Enabled Error:" + ex.Message );
            }

			// Reached both when the mode is non-zero and when the native call throws, so callers
			// cannot tell a load failure from passwords being off.
			return false;
		}
		

		/// <summary>
		/// Checks the user rights.
		/// </summary>
		/// <param name="eRight">The particular right being requested.</param>
		/// <returns>A boolean value that describes whether the user permission.</returns>
		public static bool CheckRights ( Rallato.Common.Security.EPermission eRight )
		{
			// Passes zero for the startup flag; PermissionsUseCase passes one when checking during
			// program startup.
			return CheckRights( eRight, 0 );
		}

		/// <summary>
		/// Checks the user rights.
		/// </summary>
		/// <param name="eRight">The particular right being requested.</param>
		/// <returns>A boolean value that describes whether the user permission.</returns>
		public static bool CheckRights ( Rallato.Common.Security.EPermission eRight, Int16 startup )
        {
            bool ret = false;
            try
            {
                // EPermission.NoPasswordRequired is granted without calling the DLL, so it always succeeds even
                // when the DLL cannot be loaded.
                if ( eRight == Rallato.Common.Security.EPermission.NoPasswordRequired )
                {
                    ret = true;
                }
                else
                {
                    Process me = Process.GetCurrentProcess();

                    // Only a return of exactly 1 grants the right; every other value, including
                    // other non-zero codes, is a denial.
                    if ( RALLATO_PasswordCheck( IntPtr.Zero, (Int16)eRight, startup ) == 1 )
                        ret = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine( "Password CheckRights Error:" + ex.Message );
            }

			return ret;
		}

		/// <summary>
		/// Gets the User Id.
		/// </summary>
		/// <param name="eRight">The particular right is being requested.</param>
		/// <returns>A boolean value that describes whether the user permission.</returns>
		public static bool CheckRights( Rallato.Common.Security.EPermission eRight, Int16 startup, out string UserId)
		{
			bool ret = false;
            // UserId stays empty unless the check returns 1, so callers get an empty string on
            // denial, on None and on any exception.
            UserId = String.Empty;
            try
            {
                if (eRight == Rallato.Common.Security.EPermission.NoPasswordRequired)
                {
                    ret = true;
                }
                else
                {
                    Process me = Process.GetCurrentProcess();
                    int providerId;

                    if (RALLATO_PasswordCheckWithUserID(IntPtr.Zero, (Int16)eRight, startup, out providerId) == 1)
                    {
                        // The native call reports a numeric provider id; it is turned into the
                        // string id here and only on success.
                        UserId = ProviderEnumsExtensionHelper.ConvertToProviderId(providerId);
                        ret = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Password CheckRights Error:" + ex.Message);
            }

			return ret;

		}

		/// <summary>
		/// Gets the logged in user Id.
		/// </summary>
		/// <returns>User Id of the logged in user.</returns>
		public static string GetLoggedUserId() 
		{
			string szUserID = String.Empty;
            try
            {
                // win32 function wants buffer of <=9 char with null terminator (10 chars total).
                StringBuilder builder = new StringBuilder(10);
                // The size passed must match the capacity given to the StringBuilder, or the DLL
                // could write past the managed buffer.
                RALLATO_GetLoggedInUserIDEx(builder, 10);
                szUserID = builder.ToString();
            }
            catch (Exception ex)
            {
                Console.WriteLine( "Password GetLoggedUserId Error:" + ex.Message );
            }

			return szUserID;
		}

		/// <summary>
		/// Checks the user rights.
		/// </summary>
		/// <param name="eRight">The particular right -- This is an enumeration.</param>
		/// <returns>A boolean value that describes whether the user permission.</returns>
		public static bool DoesUserHaveRight( string a_UserId, Rallato.Common.Security.EPermission eRight )
        {
            bool ret = false;
            try
            {
                // None returns true at once, before the user id is looked at, so a null or empty
                // id still passes for None.
                if ( eRight == Rallato.Common.Security.EPermission.NoPasswordRequired )
                {
                    return true;
                }

                // As with CheckRights, only a return of 1 counts as having the right.
                if ( RALLATO_CheckUserRights( a_UserId, ( Int16 )eRight ) == 1 )
                    ret = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine( "Password DoesUserHaveRight Error:" + ex.Message );
            }

			return ret;
		}

		/// <summary>
		/// Explains whether current user can delete a given user.
		/// If we're checking initials and there are no users, any initials may be used.
		/// </summary>
        /// <param name="userId">Initials or username to check.</param>
        /// <param name="type">Type of user (initials or username)</param>
        /// <returns>true if can delete user, or if no passwords exist.</returns>
		public static bool CanDeleteUser(string userId, Rallato.Common.Security.UserType type)
		{
			try
			{
				IntPtr hwnd = IntPtr.Zero;
                // The user type is cast to a single character and put in front of the id, so a
                // username "ab" of type T is sent as the string T followed by "ab".
                Char t = (Char)type;
                return RALLATO_CheckForPswdSetupUser(hwnd, t + userId, false);
			}
			catch(Exception ex)
			{
				System.Console.WriteLine("Password CanDeleteUser Error:" + ex.Message);
				// Any exception refuses the deletion rather than allowing it.
				return false;
			}
		}

		#endregion
	}
}
