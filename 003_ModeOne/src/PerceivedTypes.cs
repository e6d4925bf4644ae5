/// <summary>
/// Names perceived content kinds numbered from zero; System's explicit 6 simply follows
/// Compressed's 5.
/// </summary>
internal enum PerceivedTypes
{
    None,
    Image,
    Text,
    Audio,
    Video,
    Compressed,
    System = 6
}
