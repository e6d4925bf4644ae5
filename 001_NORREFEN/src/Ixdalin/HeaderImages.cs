namespace NORREFEN.Ixdalin
{
    /// <summary>
    /// Numbered from 0 in declaration order; reordering changes the stored numbers.
    /// </summary>
    public enum HeaderImages
    {
        Information,
        Question,
        Error,
        Warning,
        Info,
        UserInput
    }
}
