// Missing from the tree: the assembly GUID that Program names its global single-instance mutex from.
using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("ClearDatabaseCorruptionWarning")]
[assembly: ComVisible(false)]
[assembly: Guid("5987fcfc-1df9-4843-a7b0-a0001d786884")]
