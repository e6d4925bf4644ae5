namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Cancelable cell event that also carries the permission helper, so handlers can check edit
    /// rights before the edit starts.
    /// </summary>
    public class DataGridViewCellEventUserPermissionArgs : System.Windows.Forms.DataGridViewCellCancelEventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="col">Column index of edited cell</param>
        /// <param name="row">Row index of edited cell</param>
        /// <param name="permissionHelper">Helper for User Permission</param>
        public DataGridViewCellEventUserPermissionArgs(int col, int row, NORREFEN.Ixdalin.Designer.UserPermissionHelper permissionHelper) : base(col, row)
        {
            // The helper is set only here and cannot be changed afterwards.
            PermissionHelper = permissionHelper;
        }

        /// <summary>
        /// Mandatory function to check content visible and editable columns
        /// </summary>
        public NORREFEN.Ixdalin.Designer.UserPermissionHelper PermissionHelper { get; }
    }
}
