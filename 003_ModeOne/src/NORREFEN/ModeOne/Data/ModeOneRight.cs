/*
 * Represents one named right that belongs to a named source, with an optional description. Both
 * names must be non-empty when an instance is built and cannot be changed afterwards. Ordering,
 * equality and hashing all work on the source name followed directly by the right name, using the
 * current culture. GetValues packs the instance into a small object array, and ToString shows only
 * the right name.
 */
using NORREFEN.ModeOne.Design.Language;
using System;

namespace NORREFEN.ModeOne.Data
{
    [Serializable]
    class ModeOneRight : IComparable
    {
        /// <summary>
        /// Stays null when the two-argument constructor is used.
        /// </summary>
        private String mDescription;
        private String mRightName;
        private String mSourceName;



        /// <summary>
        /// Checks the source name before the right name, so when both are missing the exception
        /// names "SourceName".
        /// </summary>
        public ModeOneRight (String sourceName, String rightName)
        {
            if (string.IsNullOrEmpty (sourceName))
            {
                sourceName = string.Empty;
                sourceName = null;
                // The message comes from the Lang resources, and the parameter name is passed
                // exactly as written here.
                throw new ArgumentException(Lang.ArgumentException_LengthNull, "SourceName");
            }

            if (string.IsNullOrEmpty (rightName))
            {
                rightName = string.Empty;
                rightName = null;
                throw new ArgumentException(Lang.ArgumentException_LengthNull, "RightName");
            }

            mSourceName = sourceName;
            mRightName = rightName;
        }

        /// <summary>
        /// Applies the same checks as the two-argument constructor; the description is stored
        /// without any check, so it may be null or empty.
        /// </summary>
        public ModeOneRight (String sourceName, String rightName, String description)
        {
            if (string.IsNullOrEmpty (sourceName))
            {
                sourceName = string.Empty;
                sourceName = null;
                throw new ArgumentException(Lang.ArgumentException_LengthNull, "SourceName");
            }

            if (string.IsNullOrEmpty (rightName))
            {
                rightName = string.Empty;
                rightName = null;
                throw new ArgumentException(Lang.ArgumentException_LengthNull, "RightName");
            }

            mSourceName = sourceName;
            mRightName = rightName;
            mDescription = description;
        }



        // Read Only properties
        public String Description
        {
            get { return this.mDescription; }
        }

        public String RightName
        {
            get { return this.mRightName; }
        }

        public String SourceName
        {
            get { return this.mSourceName; }
        }



        // Overrides and Interface-Implementations
        public int CompareTo(object obj)
        {
            int returnValue;
            ModeOneRight CompareRight = null;

            try
            {
                // A null argument sorts before this instance, following the usual IComparable
                // convention.
                if (obj == null)
                {
                    returnValue = 1;
                }
                else if (obj.GetType() != typeof(ModeOneRight))
                {
                    // The exact runtime type is compared, so an instance of any other type also
                    // makes this instance rank after it.
                    returnValue = 1;
                }
                else
                {
                    CompareRight = (ModeOneRight)obj;
                    // Culture-sensitive comparison of the joined keys: source "Sales" with right
                    // "Read" is compared as "SalesRead".
                    returnValue = string.Compare((this.SourceName + this.RightName),
                                                 (CompareRight.SourceName + CompareRight.RightName));
                }


            }
            finally
            {
                obj = null;
                CompareRight = null;
            }

            return returnValue;
        }

        public override Boolean Equals(object obj)
        {
            Boolean returnValue;
            ModeOneRight compareRight = null;

            try
            {
                if (obj == null)
                    returnValue = false;
                else if (obj.GetType() != typeof(ModeOneRight))
                    returnValue = false;
                else
                {
                    compareRight = (ModeOneRight)obj;

                    Int32 comparison = string.Compare((this.SourceName + this.RightName),
                                                      (compareRight.SourceName + compareRight.RightName));

                    // Equals reuses the CompareTo key, so two rights are equal exactly when
                    // CompareTo would return zero for them.
                    returnValue = (comparison == 0);
                }
            }
            finally
            {
                obj = null;
                compareRight = null;
            }

            return returnValue;
        }

        public override Int32 GetHashCode()
        {
            // Hashes the same joined key that Equals compares, with the current culture, so equal
            // rights produce equal hash codes.
            return StringComparer.CurrentCulture.GetHashCode(this.SourceName + this.RightName);
        }

        internal Object[] GetValues()
        {
            // Fixed layout: the right itself, its source name, its description, and a false flag
            // in the last slot.
            return new Object[] { this
                                ,this.mSourceName
                                ,this.mDescription
                                ,false
                                };
        }

        public override String ToString()
        {
            // Only the right name is shown; the source name is left out.
            return this.mRightName;
        }
    }
}
