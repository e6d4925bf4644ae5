namespace NORREFEN.ModeOne.Design
{
    internal partial class UserEditForm
    {
        /// <summary>The columns of the rights grid.</summary>
        private static class Rows
        {
            internal static class ColIndexes
            {
                /// <summary>Whether the right is granted to the user (the rights table's GRANTED column).</summary>
                internal const string Changed = "GRANTED";
            }
        }

        /// <summary>The columns of the roles grid.</summary>
        private static class UserRoles
        {
            internal static class ColIndexes
            {
                /// <summary>Whether the user is a member of the role.</summary>
                internal const string Role = "Assigned";
            }
        }
    }
}
