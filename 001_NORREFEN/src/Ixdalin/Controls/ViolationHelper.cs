using NORREFEN.Ixdalin.Designer;
using System;

namespace NORREFEN.Ixdalin.Controls
{
    class ViolationHelper
    {
        /// <summary>
        /// Updates the "UserPermissionHelper" according to the given DisplayValue and limits
        /// </summary>
        /// <param name="min">Lower hard limit</param>
        /// <param name="max">Upper hard limit</param>
        /// <param name="softmin">Lower soft limit</param>
        /// <param name="softmax">Upper soft limit</param>
        internal static void UpdateViolationType(double min, double max, double softmin, double softmax, double phyDblValue, UserPermissionHelper constrainHelper, Func<double,double> limitValue)
        {
            // NaN compares false against every limit, so it is skipped instead of silently
            // passing.
            if (double.IsNaN(phyDblValue))
            {
                return;
            }

            // The hard check runs only inside a soft violation, so a hard range must contain the
            // soft range for hard violations to be reported.
            if (CheckViolation(softmin, softmax, phyDblValue))
            {
                if (CheckViolation(min, max, phyDblValue))
                {
                    constrainHelper.GroupHardLimitViolated = true;
                    // Only hard violations record a value, mapped through the caller's limitValue.
                    constrainHelper.GroupHardLimit = limitValue(phyDblValue);
                }
                else
                {
                    // Flags are only ever set to true here, never cleared, so several calls
                    // accumulate over a group.
                    constrainHelper.GroupSoftLimitViolated = true;
                }
            }
        }

        /// <summary>
        /// Checks if the value violates the soft limit
        /// </summary>
        /// <param name="value">Value to check</param>
        /// <param name="hardMin">Lower hard limit</param>
        /// <param name="hardMax">Upper hard limit</param>
        /// <param name="softMin">Lower soft limit</param>
        /// <param name="softMax">Upper soft limit</param>
        /// <returns></returns>
        internal static bool AlreadySoftLimitViolated(double value, double hardMin, double hardMax, double softMin, double softMax)
        {
            // True only in the band between soft and hard limits; a value beyond the hard limit
            // returns false.
            return (value < softMin && value >= hardMin) || (value > softMax && value <= hardMax);
        }

        private static bool CheckViolation(double min, double max, double phyDblValue)
        {
            // Bounds are exclusive, so a value exactly on a limit is not a violation.
            return phyDblValue < min || phyDblValue > max;
        }
    }
}
