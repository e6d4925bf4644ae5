namespace NORREFEN.Ixdalin.Designer
{
    /// <summary>
    /// This class can be used to get user decision about critical steps and
    /// provides convenient access to user decision for the caller.
    /// </summary>
    public class UserPermissionHelper
    {
        /// <summary>
        /// User decision for a critical step, if applicable
        /// </summary>
        public bool UserDecision { get; set; } = false;
        /// <summary>
        /// A group hard limit has been violated
        /// </summary>
        public bool GroupHardLimitViolated { get; set; } = false;
        /// <summary>
        /// A group soft limit has been violated
        /// </summary>
        public bool GroupSoftLimitViolated { get; set; } = false;
        /// <summary>
        /// Denotes whether the user needs to be prompted
        /// </summary>
        /// <remarks>Default is <see langword="true"/>. If an operation wants to opt out of the prompting
        /// of the <see cref="UserPermissionHelper"/>, set this to <see langword="false"/>.</remarks>
        public bool AskUser { get; set; } = true;
        /// <summary>
        /// The value for the group hard limit
        /// </summary>
        /// <remarks>By default, this value is <see cref="double.NaN"/> to describe an unset value.</remarks>
        public double GroupHardLimit { get; set; } = double.NaN;
    }
}
