using System.Runtime.CompilerServices;

// Module1's functions are the native side's entry points; the tests call them as it does.
[assembly: InternalsVisibleTo("interop.Tests")]
