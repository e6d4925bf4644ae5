/*
 * Sets up the layout of two Infragistics grids on the user edit form and tracks whether edits are
 * unsaved. Each layout handler first hides, disables and left-aligns every column of band 0. It
 * then captions, sizes, reveals and enables a few keyed columns, and ends by calling a resize
 * helper that works on one glued column. Column-move and filter events rerun that helper. Cell
 * edits set hasChanges and call RefreshSaveState, and MatchesUser combines field comparisons with
 * isDirty and hasChanges into one unsaved-edits answer.
 */
using NORREFEN.Helper.Infragistics;
using NORREFEN.ModeOne.Design.Language;
using NORREFEN.ModeOne.Design.Properties;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using System;
using System.Windows.Forms;

namespace NORREFEN.ModeOne.Design
{
internal partial class UserEditForm : Form
{
    /// <summary>
    /// Layout handler for the grid that gets the atom image column and an ascending sort indicator;
    /// any column not re-shown below stays hidden and disabled.
    /// </summary>
    private void ConfigureGridLayout(object sender, InitializeLayoutEventArgs e)
    {
        UltraGridColumn ultraGridColumn;
        // The enumerator is walked by hand and disposed in finally, the same cleanup a foreach
        // loop would do.
        ColumnEnumerator enumerator = e.Layout.Bands[0].Columns.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                ultraGridColumn = enumerator.Current;
                ultraGridColumn.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
                // Every column starts disabled, so only columns later set to AllowEdit accept
                // edits.
                ultraGridColumn.CellActivation = Activation.Disabled;
                ((HeaderBase)ultraGridColumn.Header).Appearance.TextHAlign = HAlign.Left;
                ultraGridColumn.Hidden = true;
            }
        }
        finally
        {
            (enumerator as IDisposable)?.Dispose();
        }
        // Clicking a cell selects its whole row, except in columns given their own Edit click
        // action below.
        e.Layout.Override.CellClickAction = CellClickAction.RowSelect;
        ((HeaderBase)e.Layout.Bands[0].Columns[Module.ap<string>(2155515135u)].Header).Caption = Lang.CaptionSource;
        ((HeaderBase)e.Layout.Bands[0].Columns[Module.at<string>(4276027442u)].Header).Caption = Lang.CaptionGranded;
        ((HeaderBase)e.Layout.Bands[0].Columns[Module.ar<string>(398318923u)].Header).Caption = Lang.CaptionDescription;
        ((HeaderBase)e.Layout.Bands[0].Columns[Module.ao<string>(3957613224u)].Header).Caption = Lang.CaptionRight;
        e.Layout.Bands[0].Columns[Module.ap<string>(2155515135u)].SortIndicator = SortIndicator.Ascending;
        e.Layout.Bands[0].Columns[Module.ap<string>(3758578732u)].CellAppearance.Image = Resources.atom;
        e.Layout.Bands[0].Columns[Module.ap<string>(2155515135u)].Width = 100;
        e.Layout.Bands[0].Columns[Module.aq<string>(2514538821u)].Width = 150;
        // Reveals four columns; all other columns stay hidden from the loop above, even those
        // given captions or widths.
        e.Layout.Bands[0].Columns[Module.ar<string>(566219286u)].Hidden = false;
        e.Layout.Bands[0].Columns[Module.at<string>(3823896427u)].Hidden = false;
        e.Layout.Bands[0].Columns[Module.ap<string>(4241723628u)].Hidden = false;
        e.Layout.Bands[0].Columns[Module.ar<string>(957527004u)].Hidden = false;
        // One column becomes editable and enters edit mode on a click, overriding the row-select
        // action set above.
        e.Layout.Bands[0].Columns[Module.aq<string>(4235253588u)].CellActivation = Activation.AllowEdit;
        e.Layout.Bands[0].Columns[Module.aq<string>(4235253588u)].CellClickAction = CellClickAction.Edit;
        e.Layout.Bands[0].Columns[Module.ap<string>(2376368517u)].Width = 30;
        // Filter row settings: a clear button per row, the operator shown with the operand, and 3
        // units of spacing after the filter row.
        e.Layout.Override.FilterClearButtonLocation = FilterClearButtonLocation.Row;
        e.Layout.Override.FilterOperatorLocation = FilterOperatorLocation.WithOperand;
        e.Layout.Override.FilterRowSpacingAfter = 3;
        // Rows in band 0 are at least 28 pixels high.
        e.Layout.Bands[0].Override.MinRowHeight = 28;
        // The resize runs last, so it sees the final widths and visibility set above.
        this.ResizeRolesGridColumns(sender, EventArgs.Empty);
    }

    private void ResizeRolesGridColumns(object sender, EventArgs e)
    {
        // The grid field is passed by ref, so the helper is able to assign a new reference to it.
        UltraWinGridHelper.ResizeGluedColumn(ref this.rolesGrid, Module.ao<string>(2074024424u));
    }

    private void OnColumnPositionChanged(object sender, AfterColPosChangedEventArgs e)
    {
        // After the user drags a column, ResizeGluedColumn runs again with the new column order in
        // place.
        UltraWinGridHelper.ResizeGluedColumn(ref this.RolesGrid, Module.at<string>(3579392811u));
    }

    private void OnRowFilterChanged(object sender, AfterRowFilterChangedEventArgs e)
    {
        // Filter changes rerun the same resize that ends the user grid's layout handler.
        this.ResizeMainGridColumns(sender, EventArgs.Empty);
    }

    private void OnCellChanged(object sender, CellEventArgs e)
    {
        // Any cell edit marks the form as changed; MatchesUser reads this flag, and
        // RefreshSaveState is called at once to act on it.
        this.hasChanges = true;
        this.RefreshSaveState();
    }

    /// <summary>
    /// Layout handler for the grid with the Users image column; it follows the same
    /// hide-all-then-reveal pattern as ConfigureGridLayout with its own column keys.
    /// </summary>
    private void ConfigureUserGridLayout(object sender, InitializeLayoutEventArgs e)
    {
        UltraGridColumn ultraGridColumn;
        ColumnEnumerator enumerator = e.Layout.Bands[0].Columns.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                ultraGridColumn = enumerator.Current;
                ultraGridColumn.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
                ultraGridColumn.CellActivation = Activation.Disabled;
                ((HeaderBase)ultraGridColumn.Header).Appearance.TextHAlign = HAlign.Left;
                ultraGridColumn.Hidden = true;
            }
        }
        finally
        {
            (enumerator as IDisposable)?.Dispose();
        }
        e.Layout.Override.CellClickAction = CellClickAction.RowSelect;
        ((HeaderBase)e.Layout.Bands[0].Columns[Module.aq<string>(4235253588u)].Header).Caption = Lang.CaptionGranded;
        ((HeaderBase)e.Layout.Bands[0].Columns[Module.ar<string>(398318923u)].Header).Caption = Lang.CaptionDescription;
        ((HeaderBase)e.Layout.Bands[0].Columns[Module.at<string>(273776458u)].Header).Caption = Lang.CaptionUserRole;
        e.Layout.Bands[0].Columns[Module.aq<string>(4235253588u)].Width = 30;
        e.Layout.Bands[0].Columns[Module.ap<string>(535035661u)].CellAppearance.Image = Resources.Users;
        e.Layout.Bands[0].Columns[Module.ar<string>(1789275924u)].Width = 150;
        e.Layout.Bands[0].Columns[Module.ar<string>(398318923u)].Hidden = false;
        e.Layout.Bands[0].Columns[Module.at<string>(4276027442u)].Hidden = false;
        e.Layout.Bands[0].Columns[Module.ar<string>(1789275924u)].Hidden = false;
        // Edit-on-click and AllowEdit activation are set here on separately keyed columns.
        e.Layout.Bands[0].Columns[Module.at<string>(4276027442u)].CellClickAction = CellClickAction.Edit;
        e.Layout.Bands[0].Columns[Module.ar<string>(957527004u)].CellActivation = Activation.AllowEdit;
        e.Layout.Override.FilterClearButtonLocation = FilterClearButtonLocation.Row;
        e.Layout.Override.FilterOperatorLocation = FilterOperatorLocation.WithOperand;
        e.Layout.Override.FilterRowSpacingAfter = 3;
        e.Layout.Bands[0].Override.MinRowHeight = 28;
        // Ends with the same resize that OnRowFilterChanged triggers.
        this.ResizeMainGridColumns(sender, EventArgs.Empty);
    }

    private void ResizeMainGridColumns(object sender, EventArgs e)
    {
        // Shared by the user grid layout handler and the row filter event.
        UltraWinGridHelper.ResizeGluedColumn(ref this.RolesGrid, Module.ar<string>(398318923u));
    }

    /// <summary>
    /// Returns true when any field differs from CurrentUser or a dirty flag is set, so true means
    /// unsaved edits despite the name. Any exception, such as a null Tag on PasswordTextBox, makes
    /// it report changes.
    /// </summary>
    private bool MatchesUser()
    {
        try
        {
            // The || chain short-circuits: the first differing field returns true without
            // evaluating the rest, so PasswordTextBox.Tag is read only when all earlier fields
            // match. The ahh result is negated, so false from it counts as a change.
            return this.CurrentUser.Name != this.NameTextBox.Text
                || this.CurrentUser.Active != this.ActiveCheck.Checked
                || this.CurrentUser.Description != this.DescriptionTextBox.Text
                || this.CurrentUser.Email != this.EmailTextBox.Text
                || this.CurrentUser.FirstName != this.FirstNameTextBox.Text
                || this.CurrentUser.HasLockingDate != this.HasLockingDateCheck.Checked
                || this.CurrentUser.LastName != this.LastNameTextBox.Text
                || this.CurrentUser.Phone != this.PhoneTextBox.Text
                || this.CurrentUser.UserCantChangePassword != this.UserCantChangePasswordCheck.Checked
                || this.CurrentUser.UserMustChangePassword != this.UserMustChangePasswordCheck.Checked
                || !this.CurrentUser.ahh(CryptoMaterial.StringToSecureString(this.PasswordTextBox.Tag.ToString()))
                || this.isDirty
                || this.hasChanges;
        }
        catch
        {
            // An error while comparing is treated as unsaved edits, so the user is prompted to
            // save before the form closes.
            return true;
        }
    }
}
}
