using System.Runtime.CompilerServices;

// The tests and the example construct the internal forms and classes directly, behind the start check.
[assembly: InternalsVisibleTo("NORREFEN.Tests")]
[assembly: InternalsVisibleTo("NORREFEN.Examples")]
