/*
 * Three static string-to-int tables with no initializer, so each is null until assigned.
 */
using NORREFEN.ULM.Licensing.WebReference;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;

internal static class LookupTables
{
    internal static Dictionary<string, int> FirstLookup;
    internal static Dictionary<string, int> SecondLookup;
    internal static Dictionary<string, int> ThirdLookup;
}
