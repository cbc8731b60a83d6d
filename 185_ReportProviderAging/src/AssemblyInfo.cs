using Rallato.Common.Reports;
using System.Reflection;
using System.Runtime.InteropServices;

#if DEBUG
[assembly: AssemblyConfiguration("Debug")]
#else
[assembly: AssemblyConfiguration("Release")]
#endif

[assembly: ComVisible(false)]

[assembly: AssemblyTitle(Report.ProviderAging.Properties.Resources.Title)]
[assembly: AssemblyProduct(Report.ProviderAging.Properties.Resources.Title)]
[assembly: AssemblyCompany("BRIBERIO")]
[assembly: AssemblyDescription(Report.ProviderAging.Properties.Resources.Summary)]
[assembly: AssemblyCopyright("Copyright ©  2023 version 23.10.0")]
[assembly: AssemblyVersion("23.10.0.0")]

[assembly: ReportMetadata(typeof(Report.ProviderAging.ReportMain))]
