using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("Smart Image CDR Connector")]
[assembly: AssemblyProduct("Smart Image CDR Connector")]
[assembly: AssemblyDescription("Connector for CDR database.")]

// The assembly version has the format "{Major}.{Minor}.{Build}.{Revision}"
// The form "{Major}.{Minor}.*" will automatically update the build and revision,
// and "{Major}.{Minor}.{Build}.*" will update just the revision.

[assembly: AssemblyVersion("2.9.*")]
