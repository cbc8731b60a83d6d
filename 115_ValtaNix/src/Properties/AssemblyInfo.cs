using System.Runtime.CompilerServices;

// The checks that the field's native exports call (HelperStuff) are internal; the tests call them as those exports do.
[assembly: InternalsVisibleTo("ValtaNix.Tests")]
