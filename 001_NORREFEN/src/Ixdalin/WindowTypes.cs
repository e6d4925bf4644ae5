namespace NORREFEN.Ixdalin
{
    /// <summary>
    /// Numbered 0 to 2 in declaration order. Unlike HeaderImages, there is no Warning value.
    /// </summary>
    public enum WindowTypes
    {
        InformationWindow,
        QuestionWindow,
        ErrorWindow
    }
}
