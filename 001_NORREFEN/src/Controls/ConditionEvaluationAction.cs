namespace NORREFEN.Controls
{
    /// <summary>
    /// Describes the actions that should occur if a given condition evaluates to False.
    /// </summary>
    public enum ConditionEvaluationAction
    {
        /// <summary>
        /// Disable the edit box (default)
        /// </summary>
        Disable,

        /// <summary>
        /// Un-checks the check-box
        /// </summary>
        UnCheck
    }
}
