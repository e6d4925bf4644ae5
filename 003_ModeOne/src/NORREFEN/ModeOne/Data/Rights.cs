using System.Configuration;
using System.Windows;

namespace NORREFEN.ModeOne.Data
{
    /// <summary>
    /// Members have no explicit values, so each right's number is its position; inserting or
    /// reordering members changes stored or compared values.
    /// </summary>
    public enum Rights
    {
        AddUserAccount,
        AddUserRole,
        DeleteUserAccount,
        DeleteUserRole,
        EditUserAccount,
        EditUserRole,

        // Export and Import buttons
        ExportRightsStructure,
        ImportRightsStructure,

        // Install Plug-Ins right
        InstallPlugIns,

        // Open Rights Management Editor button
        OpenRightsManagementEditor,

        // Open Configuration Editor button
        ConfigurationOpenAndEdit,

        OpenUserAccountEditor,
        OpenUserRoleEditor,
        SetRights,

        // Super
        Super,

        ViewUserAccounts,
        ViewUserRoles,

        // Install database objects
        ProcedureRights
    }
}
