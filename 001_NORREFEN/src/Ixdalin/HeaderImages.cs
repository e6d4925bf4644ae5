namespace NORREFEN.Ixdalin
{
    /// <summary>
    /// Numbered 0 to 3 in declaration order; reordering changes the stored numbers.
    /// </summary>
    public enum HeaderImages
    {
        Information,
        Question,
        Error,
        Warning
    }
}
