using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("NORREFEN.Tests")]
