// Module1's functions that call 201's activation check (a licence check, left out on purpose with
// CheckActivationWrapper), moved here unchanged from Module1.cs and kept out of the build (interop.csproj).
#define DEBUG

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

internal partial class Module1
{

	// gap: CS0246: The type or namespace name CheckActivationWrapper could not be found (are you missing a using directive or an assembly reference?)
	internal static int _CheckActivation()
	{
		return new CheckActivationWrapper().CheckActivation();
	}

	// gap: CS0246: The type or namespace name CheckActivationWrapper could not be found (are you missing a using directive or an assembly reference?)
	internal static int _CheckMustInstallUpdates()
	{
		return new CheckActivationWrapper().CheckMustInstallUpdates();
	}

}
