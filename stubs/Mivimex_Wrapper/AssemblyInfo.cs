// Stand-in for Mivimex_Wrapper.dll: carries only the product version that 036's connector checks (1.3.9 and later return times).
using System.Reflection;

[assembly: AssemblyInformationalVersion("1.3.9")]
