/*
 * Edits one user account in a tabbed dialog. The constructor checks that the logged-on user has
 * the editor right, stores the user, the user list and the roles passed in, and hides the general
 * group box when no database is configured. Load, Save and OK each call PopulateUserDetails,
 * MatchesUser and SaveUser. The form asks before closing, and the OK path closes only when
 * MatchesUser is false or SaveUser succeeds. The check boxes set which expiry and password options
 * are enabled, and several change events call RefreshSaveState. The grid handlers set up the
 * columns, show only granted rows and stretch one column to fill the width.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using NORREFEN.Helper.GUI;
using NORREFEN.Helper.Infragistics;
using NORREFEN.ModeOne.Data;
using NORREFEN.ModeOne.Design.Language;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;

namespace NORREFEN.ModeOne.Design {
    internal partial class UserEditForm : Form {
        #region local vars

        /// <summary>
        /// Set from the constructor's user argument once the null checks pass, together with
        /// UserList and CurrentUserRoles.
        /// </summary>
        private ModeOneUser CurrentUser;
        private ModeOneUserRoles CurrentUserRoles;

        private ModeOneUsers UserList;

        /// <summary>
        /// Set to true whenever a grid cell changes, just before RefreshSaveState runs.
        /// </summary>
        private bool isDirty;
        private bool hasChanges;

        #endregion

        #region Controls

        private UltraButton SaveButton;
        private UltraTabControl TabControl;
        private UltraTabSharedControlsPage sharedControlsPage;
        private UltraTabPageControl generalTabPage;
        private UltraGroupBox generalGroupBox;
        private UltraTextEditor EmailTextBox;
        private UltraTextEditor PhoneTextBox;
        private PictureBox userIconBox;
        private Label userNameLabel;
        private Label fullNameLabel;
        private UltraGroupBox contactGroupBox;
        private UltraTextEditor DescriptionTextBox;
        private UltraTextEditor LastNameTextBox;
        private UltraTextEditor FirstNameTextBox;
        private PictureBox contactIconBox;
        private Label emailLabel;
        private Label phoneLabel;
        private Label addressLabel;
        private UltraGroupBox accountGroupBox;
        private PictureBox accountIconBox;
        private Label loginNameLabel;
        private Label UserInfoLabel;
        private Label roleLabel;
        private Label NumberLabel;
        private UltraTabPageControl rightsTabPage;
        private UltraGroupBox rightsGroupBox;
        private UltraCheckEditor UserCantChangePasswordCheck;
        private UltraCheckEditor UserMustChangePasswordCheck;
        private UltraCheckEditor HasLockingDateCheck;
        private UltraDateTimeEditor LockingDatePicker;
        private UltraCheckEditor ActiveCheck;
        private PictureBox rightsIconBox;
        private UltraGroupBox passwordGroupBox;
        private UltraTextEditor ConfirmPasswordTextBox;
        private UltraTextEditor PasswordTextBox;
        private UltraTextEditor NameTextBox;
        private UltraGroupBox notesGroupBox;
        private PictureBox notesIconBox;
        private Label notesLabel;
        private Label notesHintLabel;
        private Label notesCountLabel;
        private UltraTabPageControl RightsTabPage;
        private UltraGroupBox groupsGroupBox;
        private UltraGrid RolesGrid;
        private UltraTabPageControl RolesTabPage;
        private UltraGroupBox rolesGroupBox;
        private UltraGrid rolesGrid;
        private UltraTabPageControl AccountsTabPage;
        private UltraGroupBox accessGroupBox;
        private UltraGrid RightsGrid;
        private UltraButton cancelButton;
        private UltraButton CancelButton;
        private UltraToolbarsManager toolbarsManager;
        private Panel dockPanel;
        private UltraToolbarsDockArea topDockArea;
        private UltraToolbarsDockArea bottomDockArea;
        private UltraToolbarsDockArea leftDockArea;
        private UltraToolbarsDockArea rightDockArea;
        private IContainer Components = null;

        #endregion

        #region Constructor

        /// <summary>
        /// The right is checked before InitializeComponent, so a caller without it gets an error
        /// box and the constructor returns before any control is built. The three arguments are
        /// stored in the form's fields, not copied, so the form edits the caller's objects.
        /// </summary>
        public UserEditForm(ref ModeOneUser user, ref ModeOneUsers users, ref ModeOneUserRoles userRoles) {
            var _hasRight = global::CurrentUser.HasRight(Information.MakeRightString(Rights.OpenUserAccountEditor));

            if (!_hasRight) {
                CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, Lang.ErrorMissingRight, string.Empty, false, false);
                Close();
                return;
            }

            InitializeComponent();

            if (user == null) {
                Close();
                return;
            }

            if (users == null) {
                Close();
            }

            // True only when the edited user has the default name and that name differs, ignoring
            // case, from the logged-on user's name. If the logged-on user is the default user in
            // any casing, the test is false.
            var _isOtherDefaultUser = user.Name == Information.DefaultName &&
                user.Name.ToUpper(CultureInfo.InvariantCulture) != global::CurrentUser.LogOnName.ToUpper(CultureInfo.InvariantCulture);

            if (_isOtherDefaultUser) {
                Close();
            }

            CurrentUser = user;
            UserList = users;
            CurrentUserRoles = userRoles;

            // When the database is in use the general group box stays visible, and the constructor
            // ends here.
            if (ModeOneConfiguration.UseDatabase) return;

            generalGroupBox.Visible = false;
        }


        /// <summary>
        /// The discard question appears only when MatchesUser returns true. Answering No or Cancel
        /// sets e.Cancel, so the form stays open with its edits intact.
        /// </summary>
        private void HandleFormClosing(object sender, FormClosingEventArgs e) {
            if (MatchesUser()) {
                var choice = CustomMessageBox.Show(WindowType.Question, HeaderImage.Question,
                    Lang.QuestionDiscard_Text, string.Empty, false, false);
                if (choice == DialogResult.No || choice == DialogResult.Cancel) {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Fills the controls from the stored user once the form loads, after the constructor has
        /// set the fields.
        /// </summary>
        private void HandleLoad(object sender, EventArgs e) {
            PopulateUserDetails();
        }

        #endregion

        #region Buttons

        /// <summary>
        /// Nothing happens unless MatchesUser is true. The controls are refilled only after
        /// SaveUser reports success, so a failed save leaves the user's input on screen.
        /// </summary>
        private void HandleSave(object sender, EventArgs e) {
            if (!MatchesUser()) return;

            if (!SaveUser()) return;
            PopulateUserDetails();
        }

        private void HandleCancel(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// Because of short-circuiting, SaveUser runs only when MatchesUser is true. The form
        /// closes with OK either when MatchesUser is false or when the save succeeds, and a failed
        /// save keeps it open.
        /// </summary>
        private void HandleOk(object sender, EventArgs e) {
            if (!MatchesUser() || SaveUser()) {
                DialogResult = DialogResult.OK;
                CancelButton.Select();
                Close();
            }
        }

        #endregion

        #region General

        /// <summary>
        /// ActiveCheck sets whether the expiry and both password check boxes are enabled.
        /// Unchecking it also clears the expiry check box.
        /// </summary>
        private void HandleLimitAccessChanged(object sender, EventArgs e) {
            HasLockingDateCheck.Enabled = ActiveCheck.Checked;
            UserCantChangePasswordCheck.Enabled = ActiveCheck.Checked;
            UserMustChangePasswordCheck.Enabled = ActiveCheck.Checked;
            if (!ActiveCheck.Checked) {
                HasLockingDateCheck.Checked = false;
            }
        }

        /// <summary>
        /// The earliest locking date allowed is tomorrow. If today is the 10th and the picker holds
        /// the 5th, or nothing (Convert.ToDateTime turns null into DateTime.MinValue), the value
        /// becomes the 11th. When the expiry box is disabled, the picker is disabled as well.
        /// </summary>
        private void HandleExpiryChanged(object sender, EventArgs e) {
            if (HasLockingDateCheck.Enabled) {
                LockingDatePicker.Enabled = HasLockingDateCheck.Checked;
                if (System.Convert.ToDateTime(LockingDatePicker.Value) < DateTime.Today.AddDays(1)) {
                    LockingDatePicker.Value = DateTime.Today.AddDays(1);
                }
            } else {
                LockingDatePicker.Enabled = false;
            }
        }

        /// <summary>
        /// Applies the same lower bound of tomorrow on validation. A value that cannot be converted
        /// to a date makes the method return and leaves the picker unchanged.
        /// </summary>
        private void HandleExpiryValidate(object sender, EventArgs e) {
            DateTime lockingDate;
            try {
                lockingDate = System.Convert.ToDateTime(LockingDatePicker.Value);
            } catch {
                return;
            }

            if (lockingDate < DateTime.Today.AddDays(1)) {
                LockingDatePicker.Value = DateTime.Today.AddDays(1);
            }
        }

        /// <summary>
        /// The rows, columns and groups handlers all just recalculate the save state.
        /// </summary>
        private void HandleRowsChanged(object sender, EventArgs e) {
            RefreshSaveState();
        }

        private void HandleColumnsChanged(object sender, EventArgs e) {
            RefreshSaveState();
        }

        private void HandleGroupsChanged(object sender, EventArgs e) {
            RefreshSaveState();
        }

        /// <summary>
        /// After the save state is refreshed, the password box's current text is stored in its Tag.
        /// </summary>
        private void HandleNotesEntered(object sender, EventArgs e) {
            RefreshSaveState();
            PasswordTextBox.Tag = PasswordTextBox.Text;
        }

        /// <summary>
        /// Same pattern as above, but the confirm-password text is stored in its own Tag.
        /// </summary>
        private void HandlePasswordEntered(object sender, EventArgs e) {
            RefreshSaveState();
            ConfirmPasswordTextBox.Tag = ConfirmPasswordTextBox.Text;
        }

        #endregion

        #region Rights

        /// <summary>
        /// Marking the key press as handled stops '{' and '}' from reaching the editor. Every other
        /// character goes through.
        /// </summary>
        private void HandleBraceKeyPress(object sender, KeyPressEventArgs e) {
            var removeCharacter = e.KeyChar == '{' || e.KeyChar == '}';

            if (removeCharacter) {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Any cell edit marks the form dirty before the save state is refreshed, so
        /// RefreshSaveState sees the new flag.
        /// </summary>
        private void HandleCellChanged(object sender, CellEventArgs e) {
            isDirty = true;
            RefreshSaveState();
        }

        #endregion

        #region Roles

        /// <summary>
        /// Every column is first hidden, disabled and left-aligned with autocomplete off. Only
        /// RIGHT, DESCRIPTION and SOURCE are then shown again, so a column added to the data source
        /// stays hidden. Because each cell is disabled, clicks select whole rows and the grid is
        /// read-only.
        /// </summary>
        private void HandleUsersLayoutInit(object sender, InitializeLayoutEventArgs e) {
            UltraGridColumn column;
            using (var columns = e.Layout.Bands[0].Columns.GetEnumerator())
                while (columns.MoveNext()) {
                    column = columns.Current;
                    column.Hidden = true;
                    column.CellActivation = Activation.Disabled;
                    column.Header.Appearance.TextHAlign = HAlign.Left;
                    column.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
                }

            e.Layout.Override.CellClickAction = CellClickAction.RowSelect;
            e.Layout.Bands[0].Columns["DESCRIPTION"].Width = 150;
            e.Layout.Bands[0].Columns["DESCRIPTION"].CellAppearance.Image = Properties.Resources.atom;
            e.Layout.Bands[0].Columns["RIGHT"].Hidden = false;
            e.Layout.Bands[0].Columns["RIGHT"].Header.Caption = Lang.CaptionRight;
            e.Layout.Bands[0].Columns["DESCRIPTION"].Hidden = false;
            e.Layout.Bands[0].Columns["SOURCE"].Width = 100;
            e.Layout.Bands[0].Columns["SOURCE"].Hidden = false;
            e.Layout.Bands[0].Columns["DESCRIPTION"].Header.Caption = Lang.CaptionDescription;
            e.Layout.Bands[0].Columns["SOURCE"].Header.Caption = Lang.CaptionSource;
            // The grid opens sorted ascending by the SOURCE column.
            e.Layout.Bands[0].Columns["SOURCE"].SortIndicator = SortIndicator.Ascending;

            // Settings for the filter row: the clear button sits on the row, there is 3 pixels of
            // space after it, and the operator is shown with the operand.
            e.Layout.Override.FilterClearButtonLocation = FilterClearButtonLocation.Row;
            e.Layout.Override.FilterRowSpacingAfter = 3;
            e.Layout.Override.FilterOperatorLocation = FilterOperatorLocation.WithOperand;

            e.Layout.Bands[0].Override.MinRowHeight = 28;

            // The final resize runs after the columns are shown and sized, so the stretched column
            // fills whatever width is left.
            ResizeUsersColumns(sender, new EventArgs());
        }

        private void HandleUsersRowInit(object sender, InitializeRowEventArgs e) {
            // Only rows whose GRANTED cell converts to true stay visible; a null value converts
            // to false, so that row is hidden.
            e.Row.Hidden = !System.Convert.ToBoolean(e.Row.Cells["GRANTED"].Value);
        }

        /// <summary>
        /// Always resizes RightsGrid, whichever grid raised the event.
        /// </summary>
        private void ResizeUsersColumns(object sender, EventArgs e) {
            // DESCRIPTION is the column that is stretched to take up the grid's remaining width.
            UltraWinGridHelper.ResizeGluedColumn(ref RightsGrid, "DESCRIPTION");
        }

        /// <summary>
        /// Moving a column changes the remaining width, so DESCRIPTION is stretched again to fill
        /// it.
        /// </summary>
        private void HandleUsersColumnMoved(object sender, AfterColPosChangedEventArgs e) {
            UltraWinGridHelper.ResizeGluedColumn(ref RightsGrid, "DESCRIPTION");
        }

        /// <summary>
        /// Filtering can add or remove a scroll bar, so the columns are resized once the filter
        /// changes.
        /// </summary>
        private void HandleUsersRowFilter(object sender, AfterRowFilterChangedEventArgs e) {
            ResizeUsersColumns(sender, new EventArgs());
        }

        /// <summary>
        /// In the roles grid, RoleLegend is the column stretched to fill the remaining width after
        /// a column moves.
        /// </summary>
        private void HandleRolesColumnMoved(object sender, AfterColPosChangedEventArgs e) {
            UltraWinGridHelper.ResizeGluedColumn(ref rolesGrid, "RoleLegend");
        }

        /// <summary>
        /// After a filter change in the roles grid, the roles columns are resized the same way the
        /// users grid's are.
        /// </summary>
        private void HandleRolesRowFilter(object sender, AfterRowFilterChangedEventArgs e) {
            ResizeRolesGridColumns(sender, new EventArgs());
        }

        #endregion
    }
}
