namespace NORREFEN.Ixdalin
{
    /// <summary>
    /// Numbered from 0 in declaration order. Unlike HeaderImages, there is no Warning value.
    /// </summary>
    public enum WindowTypes
    {
        InformationWindow,
        QuestionWindow,
        ErrorWindow,
        OKOnly,
        YesNo,
        RetryCancel
    }
}
