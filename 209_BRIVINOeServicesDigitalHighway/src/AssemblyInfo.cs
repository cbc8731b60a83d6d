using System.Reflection;

// The version that the command type names of the Digital Highway's callers carry
// ("..., BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, ...").
[assembly: AssemblyVersion("1.0.0.0")]
