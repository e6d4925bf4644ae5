/*
 * Sets up two Infragistics grids on the user edit form, one bound to RightsGrid and one to
 * rolesGrid, and detects unsaved edits. Each layout handler hides every column and makes it
 * read-only, then shows a few named columns and leaves only the Active column editable. The last
 * visible column is then stretched through UltraWinGridHelper.ResizeGluedColumn, and the roles
 * grid repeats that after filter or column-position changes. A cell change in the roles grid sets
 * CanSaveRoles, which HasPendingChanges returns when no user field differs from its form control.
 */
using System;
using System.Windows.Forms;
using NORREFEN.Helper.Infragistics;
using NORREFEN.ModeOne.Design.Language;
using NORREFEN.ModeOne.Design.Properties;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

internal partial class UserEditForm : Form
{
	private void OnSecondaryGridInitializeLayout(object sender, InitializeLayoutEventArgs e)
	{
		// Starts from a hidden, read-only state so that only the columns re-enabled below appear;
		// any other bound column stays hidden.
		foreach (UltraGridColumn column in e.Layout.Bands[0].Columns)
		{
			column.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
			column.Hidden = true;
			column.CellActivation = Activation.NoEdit;
			column.Header.Appearance.TextHAlign = HAlign.Left;
		}
		// Clicks select whole rows; the Active column overrides this below with Edit so its cells
		// can be toggled directly.
		e.Layout.Override.CellClickAction = CellClickAction.RowSelect;
		e.Layout.Bands[0].Columns["Active"].Hidden = false;
		e.Layout.Bands[0].Columns["Active"].Width = 30;
		e.Layout.Bands[0].Columns["Active"].CellActivation = Activation.AllowEdit;
		e.Layout.Bands[0].Columns["Active"].CellClickAction = CellClickAction.Edit;
		e.Layout.Bands[0].Override.MinRowHeight = 28;
		e.Layout.Bands[0].Columns["Active"].Header.Caption = Lang.CaptionGranded;
		e.Layout.Bands[0].Columns["RightName"].Hidden = false;
		e.Layout.Bands[0].Columns["RightName"].Width = 150;
		e.Layout.Bands[0].Columns["RightName"].Header.Caption = Lang.CaptionRight;
		e.Layout.Bands[0].Columns["RightName"].CellAppearance.Image = Resources.atom;
		// Only shows an ascending sort glyph on Description; this line itself does not reorder the
		// rows.
		e.Layout.Bands[0].Columns["Description"].SortIndicator = SortIndicator.Ascending;
		e.Layout.Bands[0].Columns["Description"].Hidden = false;
		e.Layout.Bands[0].Columns["Description"].Header.Caption = Lang.CaptionDescription;
		e.Layout.Bands[0].Columns["Description"].Width = 100;
		// FirsnLastName gets no fixed width here because the resize call below sizes it.
		e.Layout.Bands[0].Columns["FirsnLastName"].Hidden = false;
		e.Layout.Bands[0].Columns["FirsnLastName"].Header.Caption = Lang.CaptionSource;
		e.Layout.Override.FilterOperatorLocation = FilterOperatorLocation.WithOperand;
		e.Layout.Override.FilterClearButtonLocation = FilterClearButtonLocation.Row;
		e.Layout.Override.FilterRowSpacingAfter = 3;
		// Runs after the visible columns and widths are set, so the helper works on the final
		// column set.
		this.ResizeSecondaryGridColumns(sender, new EventArgs());
	}

	private void ResizeSecondaryGridColumns(object sender, EventArgs e)
	{
		UltraWinGridHelper.ResizeGluedColumn(ref this.RightsGrid, "FirsnLastName");
	}

	private void OnUserGridColumnPosChanged(object sender, AfterColPosChangedEventArgs e)
	{
		UltraWinGridHelper.ResizeGluedColumn(ref this.rolesGrid, "Description");
	}

	private void OnUserGridRowFilterChanged(object sender, AfterRowFilterChangedEventArgs e)
	{
		this.ResizeUserGridColumns(sender, new EventArgs());
	}

	private void OnUserGridCellChanged(object sender, CellEventArgs e)
	{
		// Sets the flag before calling UpdateSaveButtonState, so the save check made there and in
		// HasPendingChanges sees the new value.
		this.CanSaveRoles = true;
		this.UpdateSaveButtonState();
	}

	private void OnUserGridInitializeLayout(object sender, InitializeLayoutEventArgs e)
	{
		foreach (UltraGridColumn column in e.Layout.Bands[0].Columns)
		{
			column.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
			column.Hidden = true;
			column.CellActivation = Activation.NoEdit;
			column.Header.Appearance.TextHAlign = HAlign.Left;
		}
		e.Layout.Override.CellClickAction = CellClickAction.RowSelect;
		e.Layout.Override.FilterClearButtonLocation = FilterClearButtonLocation.Row;
		e.Layout.Bands[0].Columns["Active"].Hidden = false;
		e.Layout.Bands[0].Columns["Active"].Width = 30;
		e.Layout.Bands[0].Columns["Active"].CellActivation = Activation.AllowEdit;
		e.Layout.Bands[0].Columns["Active"].CellClickAction = CellClickAction.Edit;
		e.Layout.Bands[0].Override.MinRowHeight = 28;
		e.Layout.Bands[0].Columns["Active"].Header.Caption = Lang.CaptionGranded;
		e.Layout.Bands[0].Columns["RoleName"].Hidden = false;
		e.Layout.Bands[0].Columns["RoleName"].Width = 150;
		e.Layout.Bands[0].Columns["RoleName"].CellAppearance.Image = Resources.Users;
		// Description gets no fixed width because ResizeUserGridColumns sizes it after the layout
		// is built.
		e.Layout.Bands[0].Columns["Description"].Hidden = false;
		e.Layout.Bands[0].Columns["Description"].Header.Caption = Lang.CaptionDescription;
		e.Layout.Bands[0].Columns["RoleName"].Header.Caption = Lang.CaptionUserRole;
		e.Layout.Override.FilterOperatorLocation = FilterOperatorLocation.WithOperand;
		e.Layout.Override.FilterRowSpacingAfter = 3;
		this.ResizeUserGridColumns(sender, new EventArgs());
	}

	private void ResizeUserGridColumns(object sender, EventArgs e)
	{
		UltraWinGridHelper.ResizeGluedColumn(ref this.rolesGrid, "Description");
	}

	/// <summary>
	/// Compares each saved user value with its control in a fixed order and returns true at the
	/// first difference; for example, an unchanged email but an edited phone returns true at the
	/// phone check without looking further.
	/// </summary>
	private bool HasPendingChanges()
	{
		bool result;
		try
		{
			bool flag = this.currentUser.Email != this.emailTextBox.Text;
			if (flag)
			{
				result = true;
				return result;
			}
			bool flag2 = this.currentUser.Phone != this.phoneTextBox.Text;
			if (flag2)
			{
				result = true;
				return result;
			}
			bool flag3 = this.currentUser.Name != this.NameEditor.Text;
			if (flag3)
			{
				result = true;
				return result;
			}
			bool flag4 = this.currentUser.Active != this.ActiveCheck.Checked;
			if (flag4)
			{
				result = true;
				return result;
			}
			bool flag5 = this.currentUser.Description != this.descriptionTextBox.Text;
			if (flag5)
			{
				result = true;
				return result;
			}
			// RolesChanged is read as is; CanSaveRoles, set by the roles grid cell handler, is
			// checked separately as the last fallback.
			bool flag6 = this.RolesChanged;
			bool flag7 = flag6;
			if (flag7)
			{
				result = true;
				return result;
			}
			bool flag8 = this.currentUser.FirstName != this.firstNameTextBox.Text;
			if (flag8)
			{
				result = true;
				return result;
			}
			bool flag9 = this.currentUser.LastName != this.lastNameTextBox.Text;
			if (flag9)
			{
				result = true;
				return result;
			}
			bool flag10 = this.currentUser.HasLockingDate != this.LockingDateCheck.Checked;
			if (flag10)
			{
				result = true;
				return result;
			}
			bool flag11 = this.currentUser.UserMustChangePassword != this.MustChangePasswordCheck.Checked;
			if (flag11)
			{
				result = true;
				return result;
			}
			bool flag12 = this.currentUser.UserCantChangePassword != this.CannotChangePasswordCheck.Checked;
			if (flag12)
			{
				result = true;
				return result;
			}
			// Uses the text stored in PasswordEditor.Tag, not the editor's Text; if Tag is null,
			// ToString throws and the catch below returns false.
			bool flag13 = !this.currentUser.ahh(PasswordHasher.cn(this.PasswordEditor.Tag.ToString()));
			if (flag13)
			{
				result = true;
				return result;
			}
			result = this.CanSaveRoles;
		}
		catch
		{
			// Any exception during the comparisons is reported as no pending changes.
			result = false;
		}
		return result;
	}
}
