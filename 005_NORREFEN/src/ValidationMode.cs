/// <summary>
/// Two validation modes; Automatic is 0 and the default value.
/// </summary>
internal enum ValidationMode
{
    Automatic,
    Manual
}
