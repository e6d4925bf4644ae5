/*
 * Checks grid cell values and axis header values against hard limits (minimum, maximum) and alarm
 * limits (low, high). For each check it colours the cell, records which limit matched in a limit
 * buffer, starts the flash timer and raises the matching event, then returns that event's Cancel
 * flag. Whole-grid overloads walk the root grid's columns or rows and read stored values from
 * mValue, mXAxisValue or mYAxisValue; the per-cell overloads do the actual check. Control
 * overrides keep header sizes and background colour in step with load, font and parent changes.
 * The key handler maps shortcuts to copy, paste, reset and arithmetic on the selected cells,
 * headers or operation point.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Controls
{
  public partial class DataGridView : HeaderedRaceConControl, NORREFEN.Controls.ISupportDynamicActionList, NORREFEN.IStateFlashing
  {
    #region Functions
    #region Limits

    #region X-Achse
    /// <summary>
    /// Setzt das Limit einer X-Achse auf den angegebenen Wert
    /// </summary>
    /// <param name="x">X-Index</param>
    /// <param name="value">neuer Wert für das Limit</param>
    /// <param name="sendEvent">Gibt an, ob die Events gesendet werden</param>
    /// <returns>Die Funktion liefert <see langword="True" /> zurück,  
    /// wenn sie in einem Eventhandler das Event abbrechen soll</returns>
    private bool SetLimitX(int x, double value, bool sendEvent)
    {
      // Hard-Limit Minimum prüfen und gegebenenfalls blinken
      if (mAlarmMinimumEnabled && value < mXAxisMinimum)
      {
        // Branches are tried in the order hard minimum, hard maximum, alarm low, alarm high, and
        // only the first match acts. With mXAxisMinimum 0, mXAxisAlarmLow 10 and value -5, the
        // header gets the minimum colour and no alarm event fires. The hard limits are gated by
        // mAlarmMinimumEnabled and mAlarmMaximumEnabled, the same flags used by the Y-axis and
        // grid checks.
        BlinkCellX(x, mMinimumColor, true);
        XAxisLimitBuffer[x] = Limits.Minimum;
        // Hard-Limit blinkt
        if (mHardLimitBlinking || HardLimitBlinkCountHasValue)
        {
          // The end of the blink run is counted from the current loop counter, so LimitTimerLoop
          // 10 and mHardLimitBlinkCount 5 give an end of 15. Each new hard violation recomputes it
          // from the counter as it stands then.
          LimitTimerLoopEnd = LimitTimerLoop + mHardLimitBlinkCount;
          StartTimer();
        }
        // The second argument is false for a value below the limit and true for one above; -1
        // fills the row slot because a column header has no row index.
        CharacteristicInfoLimitEventArgs e = new CharacteristicInfoLimitEventArgs(value, false, x, -1, mXAxisMinimum);
        if (sendEvent)
          OnHardLimitViolationX(e);
        // When sendEvent is false no handler sees the arguments, so the returned flag is whatever
        // the constructor put into Cancel.
        return e.Cancel;
      }
      // Hard-Limit Maximum prüfen und gegebenenfalls blinken
      else if (mAlarmMaximumEnabled && value > mXAxisMaximum)
      {
        BlinkCellX(x, mMaximumColor, true);
        XAxisLimitBuffer[x] = Limits.Maximum;
        // Hard-Limit blinkt
        if (mHardLimitBlinking || HardLimitBlinkCountHasValue)
        {
          LimitTimerLoopEnd = LimitTimerLoop + mHardLimitBlinkCount;
          StartTimer();
        }
        CharacteristicInfoLimitEventArgs e = new CharacteristicInfoLimitEventArgs(value, true, x, -1, mXAxisMaximum);
        if (sendEvent)
          OnHardLimitViolationX(e);
        return e.Cancel;
      }
      // Alarm-limit Low prüfen und gegebenenfalls blinken
      else if (mXAxisAlarmLowEnabled && !Double.IsNaN(mXAxisAlarmLow) && value < mXAxisAlarmLow)
      {
        // Alarm limits are skipped while their threshold is NaN, so an unset threshold never
        // matches. Unlike hard violations, alarm hits start the timer only when mAlarmBlinking is
        // set, and they leave LimitTimerLoopEnd unchanged.
        BlinkCellX(x, mAlarmLowColor, true);
        XAxisLimitBuffer[x] = Limits.Low;
        if (mAlarmBlinking)
          StartTimer();

        CharacteristicInfoLimitEventArgs e = new CharacteristicInfoLimitEventArgs(value, false, x, -1, mXAxisAlarmLow);

        if (sendEvent)
          OnAlarmCallingX(e);
        return e.Cancel;
      }
      // Alarm-limit High prüfen und gegebenenfalls blinken
      else if (mXAxisAlarmHighEnabled && !Double.IsNaN(mXAxisAlarmHigh) && value > mXAxisAlarmHigh)
      {
        BlinkCellX(x, mAlarmHighColor, true);
        XAxisLimitBuffer[x] = Limits.High;
        if (mAlarmBlinking)
          StartTimer();
        CharacteristicInfoLimitEventArgs e = new CharacteristicInfoLimitEventArgs(value, true, x, -1, mXAxisAlarmHigh);

        if (sendEvent)
          OnAlarmCallingX(e);
        return e.Cancel;
      }
      // kein Limit erreicht
      else
      {
        // A value inside every enabled limit, or a NaN value, which fails every comparison above,
        // clears the header state through ResetLimitX.
        ResetLimitX(x);
        return false;
      }
    }
    /// <summary>
    /// Passes only x, value and sendEvent on to the overload above.
    /// </summary>
    private bool SetLimitX(int x, int y, double value, bool sendEvent, bool resetEvent)
    {
      return SetLimitX(x, value, sendEvent);
    }
    private void SetLimitX(int x, bool sendEvent)
    {
      // A null array or an index past the end of mXAxisValue is skipped without effect. This lets
      // the loop below run over every grid column even when there are fewer axis values than
      // columns.
      if (mXAxisValue != null && x < mXAxisValue.Length)
        SetLimitX(x, mXAxisValue[x], sendEvent);
    }
    private void SetLimitX(bool sendEvent)
    {
      // Walks the column indexes of the root grid and re-evaluates each column header against its
      // stored axis value.
      if (mXAxisValue != null)
        for (int x = 0; x < mRootControl.Columns.Count; x++)
          SetLimitX(x, sendEvent);
    }
    #endregion
    #region Y-Achse
    /// <summary>
    /// Passing false makes BlinkCellY restore the row header default back colour. The buffer entry
    /// is cleared only when y lies inside YAxisLimitBuffer.
    /// </summary>
    private void ResetLimitY(int y)
    {
      BlinkCellY(y, Color.Empty, false);
      if (YAxisLimitBuffer != null && y < YAxisLimitBuffer.Length)
        YAxisLimitBuffer[y] = Limits.No;
    }
    private bool SetLimitY(int x, int y, double value, bool sendEvent, bool resetEvent)
    {
      return SetLimitY(y, value, sendEvent);
    }
    /// <summary>
    /// Mirrors the X-axis check using the Y limits, the Y buffer and the Y events. The order is
    /// hard minimum, hard maximum, alarm low, alarm high; the first match wins and its event's
    /// Cancel flag is returned.
    /// </summary>
    private bool SetLimitY(int y, double value, bool sendEvent)
    {
      if (mAlarmMinimumEnabled && value < mYAxisMinimum)
      {
        BlinkCellY(y, mMinimumColor, true);
        YAxisLimitBuffer[y] = Limits.Minimum;
        // Hard-Limit blinkt
        if (mHardLimitBlinking || HardLimitBlinkCountHasValue)
        {
          LimitTimerLoopEnd = LimitTimerLoop + mHardLimitBlinkCount;
          StartTimer();
        }

        // -1 fills the column slot of the arguments, since a row header has no column index.
        CharacteristicInfoLimitEventArgs e = new CharacteristicInfoLimitEventArgs(value, false, -1, y, mYAxisMinimum);
        if (sendEvent)
          OnHardLimitViolationY(e);
        return e.Cancel;
      }
      else if (mAlarmMaximumEnabled && value > mYAxisMaximum)
      {
        BlinkCellY(y, mMaximumColor, true);
        YAxisLimitBuffer[y] = Limits.Maximum;
        // Hard-Limit blinkt
        if (mHardLimitBlinking || HardLimitBlinkCountHasValue)
        {
          LimitTimerLoopEnd = LimitTimerLoop + mHardLimitBlinkCount;
          StartTimer();
        }

        CharacteristicInfoLimitEventArgs e = new CharacteristicInfoLimitEventArgs(value, true, -1, y, mYAxisMaximum);
        if (sendEvent)
          OnHardLimitViolationY(e);
        return e.Cancel;
      }
      else if (mYAxisAlarmLowEnabled && !Double.IsNaN(mYAxisAlarmLow) && value < mYAxisAlarmLow)
      {
        BlinkCellY(y, mAlarmLowColor, true);
        YAxisLimitBuffer[y] = Limits.Low;
        if (mAlarmBlinking)
          StartTimer();

        CharacteristicInfoLimitEventArgs e = new CharacteristicInfoLimitEventArgs(value, false, -1, y, mYAxisAlarmLow);
        if (sendEvent)
          OnAlarmCallingY(e);
        return e.Cancel;
      }
      else if (mYAxisAlarmHighEnabled && !Double.IsNaN(mYAxisAlarmHigh) && value > mYAxisAlarmHigh)
      {
        BlinkCellY(y, mAlarmHighColor, true);
        YAxisLimitBuffer[y] = Limits.High;
        if (mAlarmBlinking)
          StartTimer();

        CharacteristicInfoLimitEventArgs e = new CharacteristicInfoLimitEventArgs(value, true, -1, y, mYAxisAlarmHigh);
        if (sendEvent)
          OnAlarmCallingY(e);
        return e.Cancel;
      }
      else
      {
        // An in-range or NaN value clears the row header colour and sets its buffer entry to
        // Limits.No.
        ResetLimitY(y);
        return false;
      }
    }
    private void SetLimitY(int y, bool sendEvent)
    {
      if (mYAxisValue != null && y < mYAxisValue.Length)
        SetLimitY(y, mYAxisValue[y], sendEvent);
    }
    private void SetLimitY(bool sendEvent)
    {
      // Loops over the grid rows; rows beyond the end of mYAxisValue are skipped by the overload
      // above.
      if (mYAxisValue != null)
        for (int y = 0; y < mRootControl.Rows.Count; y++)
          SetLimitY(y, sendEvent);
    }
    #endregion
    /// <summary>
    /// Both indexes are checked against the live grid before the cell is touched, and separately
    /// against LimitBuffer. If the buffer is smaller than the grid, the colour is still reset but
    /// the out-of-range slot is not written.
    /// </summary>
    private void ResetLimit(int x, int y)
    {
      if (y < 0 || y >= mRootControl.Rows.Count)
        return;
      if (x < 0 || x >= mRootControl.Rows[y].Cells.Count)
        return;
      this.BlinkCell(x, y, Color.Empty, false);
      if (LimitBuffer != null && x < LimitBuffer.GetLength(0) && y < LimitBuffer.GetLength(1))
        LimitBuffer[x, y] = Limits.No;
    }
    /// <summary>
    /// Runs the same ordered check for a grid cell against mMinimum, mMaximum, mAlarmLow and
    /// mAlarmHigh. canReset decides whether an in-range value clears the cell; with false, the
    /// previous colour and buffer entry stay as they were.
    /// </summary>
    private bool SetLimit(int x, int y, double value, bool sendEvent, bool canReset)
    {
      // Hard-Limit Minimum prüfen und gegebenenfalls blinken
      if (mAlarmMinimumEnabled && value < mMinimum)
      {
        this.BlinkCell(x, y, mMinimumColor, true);
        // LimitBuffer uses column-first coordinates, x then y, the same as mValue.
        LimitBuffer[x, y] = Limits.Minimum;
        // Hard-Limit blinkt
        if (mHardLimitBlinking || HardLimitBlinkCountHasValue)
        {
          LimitTimerLoopEnd = LimitTimerLoop + mHardLimitBlinkCount;
          StartTimer();
        }

        CharacteristicInfoLimitEventArgs e = new CharacteristicInfoLimitEventArgs(value, false, x, y, mMinimum);
        if (sendEvent)
          OnHardLimitViolation(e);
        return e.Cancel;
      }
      // Hard-Limit Maximum prüfen und gegebenenfalls blinken
      else if (mAlarmMaximumEnabled && value > mMaximum)
      {
        this.BlinkCell(x, y, mMaximumColor, true);
        LimitBuffer[x, y] = Limits.Maximum;
        // Hard-Limit blinkt
        if (mHardLimitBlinking || HardLimitBlinkCountHasValue)
        {
          LimitTimerLoopEnd = LimitTimerLoop + mHardLimitBlinkCount;
          StartTimer();
        }

        // Value 120 against mMaximum 100 produces arguments (120, true, x, y, 100) and raises
        // OnHardLimitViolation when sendEvent is set.
        CharacteristicInfoLimitEventArgs e = new CharacteristicInfoLimitEventArgs(value, true, x, y, mMaximum);
        if (sendEvent)
          OnHardLimitViolation(e);
        return e.Cancel;
      }
      // Alarm-limit Low prüfen und gegebenenfalls blinken
      else if (mAlarmLowEnabled && !Double.IsNaN(mAlarmLow) && value < mAlarmLow)
      {
        this.BlinkCell(x, y, mAlarmLowColor, true);
        LimitBuffer[x, y] = Limits.Low;
        if (mAlarmBlinking)
          StartTimer();

        CharacteristicInfoLimitEventArgs e = new CharacteristicInfoLimitEventArgs(value, false, x, y, mAlarmLow);
        if (sendEvent)
          OnAlarmCalling(e);
        return e.Cancel;
      }
      // Alarm-limit High prüfen und gegebenenfalls blinken
      else if (mAlarmHighEnabled && !Double.IsNaN(mAlarmHigh) && value > mAlarmHigh)
      {
        this.BlinkCell(x, y, mAlarmHighColor, true);
        LimitBuffer[x, y] = Limits.High;
        if (mAlarmBlinking)
          StartTimer();

        CharacteristicInfoLimitEventArgs e = new CharacteristicInfoLimitEventArgs(value, true, x, y, mAlarmHigh);
        if (sendEvent)
          OnAlarmCalling(e);
        return e.Cancel;
      }
      // kein Limit erreicht
      else
      {
        // Without canReset, a cell that returns into range keeps its last limit colour and buffer
        // entry.
        if (canReset)
          ResetLimit(x, y);
        return false;
      }
    }
    private void SetLimit(int x, int y, bool sendEvent)
    {
      // Bounds come from mValue's dimensions, dimension 0 for columns and dimension 1 for rows.
      // This path always allows the in-range reset.
      if (mValue != null && x < mValue.GetLength(0) && y < mValue.GetLength(1))
        SetLimit(x, y, mValue[x, y], sendEvent, true);
    }
    private void SetLimit(bool sendEvent)
    {
      // Visits rows first, then each row's own cell count, and re-checks every cell whose
      // coordinates exist in mValue.
      if (mValue != null)
        for (int y = 0; y < mRootControl.Rows.Count; y++)
          for (int x = 0; x < mRootControl.Rows[y].Cells.Count; x++)
            SetLimit(x, y, sendEvent);
    }

    /// <summary>
    /// Every limit branch that blinks goes through here; the control always passes 0 as the second
    /// argument to FlashGenerator.Start.
    /// </summary>
    private void StartTimer()
    {
      FlashGenerator.Start(this, 0);
    }
    /// <summary>
    /// Uses the column header at index x; its reset colour is the back colour of the column header
    /// default style.
    /// </summary>
    private void BlinkCellX(int x, System.Drawing.Color color, bool state)
    {
      BlinkCell(mRootControl.Columns[x].HeaderCell, color, mRootControl.ColumnHeadersDefaultCellStyle.BackColor, state);
    }
    private void BlinkCellY(int y, System.Drawing.Color color, bool state)
    {
      BlinkCell(mRootControl.Rows[y].HeaderCell, color, mRootControl.RowHeadersDefaultCellStyle.BackColor, state);
    }
    /// <summary>
    /// A grid cell resets to the back colour of the grid's DefaultCellStyle, not to any per-cell
    /// colour.
    /// </summary>
    private void BlinkCell(int x, int y, System.Drawing.Color color, bool state)
    {
      BlinkCell(mRootControl.Rows[y].Cells[x], color, mRootControl.DefaultCellStyle.BackColor, state);
    }
    private static void BlinkCell(System.Windows.Forms.DataGridViewCell cell, System.Drawing.Color color, System.Drawing.Color defaultColor, bool state)
    {
      // With state false the color argument is ignored and the default colour is used instead,
      // which is why the reset paths pass Color.Empty.
      if (!state)
        color = defaultColor;
      // The style is written only when the colour differs, so re-checking an unchanged cell leaves
      // its style untouched.
      if (cell.Style.BackColor != color)
        cell.Style.BackColor = color;
    }

    #endregion
    #endregion

    #region Protected members

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      //Damit die Header immer die gleiche Grösse haben, wird hier der mit grösste Inhalt bestimmt und damit die
      //Zellen der Header resized.
      AutoResize();
    }

    protected override void OnFontChanged(EventArgs e)
    {
      base.OnFontChanged(e);
      // Repaints the inner grid with the new font, then recomputes the header sizes, which depend
      // on the widest content as the OnLoad comment explains.
      mRootControl.Invalidate();
      AutoResize();
    }

    protected override void OnParentChanged(EventArgs e)
    {
      base.OnParentChanged(e);
      // Takes over the parent's back colour once attached; when detached, the current colour
      // stays.
      if (Parent != null)
        BackColor = Parent.BackColor;
    }

    protected override void OnParentBackColorChanged(EventArgs e)
    {
      // Later parent colour changes go to PanelBackColor, a different property from the BackColor
      // copied in OnParentChanged.
      PanelBackColor = Parent.BackColor;
    }
    #endregion
    #region Internal members
    /// <summary>
    /// Ein Fehler wurde bei der Eingabe gemacht. Es wird am Ende der Eingabe geprüft, ob die Eingabe ok ist.
    /// </summary>
    private void OnDataError(object sender, DataGridViewDataErrorEventArgs e)
    {
    }

    /// <summary>
    /// Das Oeffnen des Kontextmenues.
    /// </summary>
    /// <param name="sender">Kontextmenu.</param>
    /// <param name="args">Parameter.</param>
    private void ContextMenuStripOnOpening(Object sender, System.ComponentModel.CancelEventArgs args)
    {
      // Focus moves to the inner grid before the menu opens, and then any running cell edit is
      // cancelled.
      if (!mRootControl.Focused)
        mRootControl.Focus();
      this.CancelEditingCells();
    }

    /// <summary>
    /// Dr&uuml;cken von speziellen Tasten.
    /// <para>Folgende Tasten sind implementiert:</para>
    /// <para>+ - Die Zellen, welche selektiert sind werden um den Inkrementierungswert (Schrittweite) erhoeht.</para>
    /// <para>* - Die Zellen, welche selektiert sind werden mit dem Faktor multipliziert.</para>
    /// <para>/ - Die Zellen, welche selektiert sind werden durch den Faktor dividiert.</para>
    /// <para>% - Von den Zellen, welche selektiert sind wird der eingegeben Faktor in Prozent berechnet.</para>
    /// <para>= - Ein neuer Wert wird in die Zellen eingetragen.</para>
    /// </summary>
    /// <param name="sender">Tastatur.</param>
    /// <param name="e">Parameter.</param>
    private void OnKeyDown(Object sender, KeyEventArgs e)
    {
      //bei readonly nichts rechnen, nichts einfuegen und nichts loeschen
      if (ReadOnly)
        return;

      // The character keys are translated on every key press. The arithmetic branches compare them
      // with KeyData, which includes the modifiers, so a plain key and its Control variant land in
      // different branches.
      Keys keyPlus = Helper.ToKeys('+');
      Keys keyMultiply = Helper.ToKeys('*');
      Keys keyDivide = Helper.ToKeys('/');
      Keys keyProzent = Helper.ToKeys('%');
      Keys keyEquals = Helper.ToKeys('=');

      //
      // MATRIX
      //
      if (e.Control && !e.Shift && e.Alt && e.KeyCode == Keys.C)
      {
        // Control+Alt+C is tested before Control+C, and the plain copy branch requires Alt to be
        // up. Every shortcut branch in this chain pins down all three modifiers.
        this.ContextMenuCopyAll_Click(sender, e);
        e.Handled = true;
      }
      // Control + c = Copy
      else if (e.Control && !e.Shift && !e.Alt && e.KeyCode == Keys.C)
      {
        ContextMenuCopy_Click(sender, e);
        e.Handled = true;
      }
      // Control + v = Paste
      else if (e.Control && !e.Shift && !e.Alt && e.KeyCode == Keys.V)
      {
        this.PasteFromClipboard();
        e.Handled = true;
      }
      // Control + R = ResetValue
      else if (e.Control && !e.Shift && !e.Alt && e.KeyCode == Keys.R)
      {
        this.PerformResetValue();
        e.Handled = true;
      }
      // Control + Shift + R = ResetMap
      else if (e.Control && e.Shift && !e.Alt && e.KeyCode == Keys.R)
      {
        this.PerformMapReset(this, null);
        e.Handled = true;
      }
      //
      // M = Inkrementierungswert bzw. benutzerdef. Schrittweite in numerische Felder aufaddieren
      //
      else if (!e.Control && !e.Shift && !e.Alt && e.KeyCode == Keys.M && NumericValue)
      {
        // Starts with the cell increment and the Physical format; both are replaced below when a
        // header is selected.
        Double value = mIncrement;
        ValueObjectTypes valueFormat = ValueObjectTypes.Physical;
        CalculationModes calMode = CalculationModes.Add;
        NORREFEN.Ixdalin.Designer.UserPermissionHelper userPermissionHelper = new NORREFEN.Ixdalin.Designer.UserPermissionHelper();

        // Cells change when no header is selected, or when the grid allows cells and headers to be
        // selected together. In that second case one key press can change both the cells and the
        // headers below.
        if (mRootControl.SelectedHeaderCells.Count == 0 || mRootControl.MultiSelectCellsWithHeader)
        {
          if (mFormat == ValueObjectTypes.Numeric)
            this.CalculateAndSetCellSelectionValue(calMode, value);
          else
          {
            NORREFEN.Ixdalin.Designer.MessageBoxEventArgs ea = SendMessageToContainer(NORREFEN.Ixdalin.Controls.Properties.Resources.IncrementDecrementMsg, NORREFEN.Ixdalin.Controls.Properties.Resources.IncrementDecrementSubMsg, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            // After the message, AskUser is true only when the dialog result was not OK. That
            // value decides whether the header block below shows the same message again.
            userPermissionHelper.AskUser = ea.Result != System.Windows.Forms.DialogResult.OK;
          }
        }

        if (mRootControl.SelectedHeaderCells.Count > 0)
        {
          // A column header has a RowIndex below zero, so it selects the X-axis increment and
          // format; a row header selects the Y-axis ones. Only the first selected header cell
          // decides for the whole header selection.
          value = mRootControl.SelectedHeaderCells[0].RowIndex < 0 ? mXAxisIncrement : mYAxisIncrement;
          valueFormat = mRootControl.SelectedHeaderCells[0].RowIndex < 0 ? this.XAxisFormat : this.YAxisFormat;

          if (valueFormat == ValueObjectTypes.Numeric)
            this.CalculateAndSetHeaderSelectionValue(calMode, value);
          else if (userPermissionHelper.AskUser)
            SendMessageToContainer(NORREFEN.Ixdalin.Controls.Properties.Resources.IncrementDecrementMsg, NORREFEN.Ixdalin.Controls.Properties.Resources.IncrementDecrementSubMsg, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
        }
        // The key counts as handled even when no value was changed.
        e.Handled = true;
      }
      //
      // N = Inkrementierungswert bzw. benutzerdef. Schrittweite in numerische Felder abziehen
      //
      else if (!e.Control && !e.Shift && !e.Alt && e.KeyCode == Keys.N && NumericValue)
      {
        // Follows the same flow as M but subtracts: cells first, then headers, each with its own
        // increment.
        Double value = mIncrement;
        ValueObjectTypes valueFormat = ValueObjectTypes.Physical;
        CalculationModes calMode = CalculationModes.Subtract;
        NORREFEN.Ixdalin.Designer.UserPermissionHelper userPermissionHelper = new NORREFEN.Ixdalin.Designer.UserPermissionHelper();

        if (mRootControl.SelectedHeaderCells.Count == 0 || mRootControl.MultiSelectCellsWithHeader)
        {
          if (mFormat == ValueObjectTypes.Numeric)
            this.CalculateAndSetCellSelectionValue(calMode, value);
          else
          {
            NORREFEN.Ixdalin.Designer.MessageBoxEventArgs ea = SendMessageToContainer(NORREFEN.Ixdalin.Controls.Properties.Resources.IncrementDecrementMsg, NORREFEN.Ixdalin.Controls.Properties.Resources.IncrementDecrementSubMsg, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            userPermissionHelper.AskUser = ea.Result != System.Windows.Forms.DialogResult.OK;
          }
        }

        if (mRootControl.SelectedHeaderCells.Count > 0)
        {
          value = mRootControl.SelectedHeaderCells[0].RowIndex < 0 ? mXAxisIncrement : mYAxisIncrement;
          valueFormat = mRootControl.SelectedHeaderCells[0].RowIndex < 0 ? this.XAxisFormat : this.YAxisFormat;

          if (valueFormat == ValueObjectTypes.Numeric)
            this.CalculateAndSetHeaderSelectionValue(calMode, value);
          else if (userPermissionHelper.AskUser)
            SendMessageToContainer(NORREFEN.Ixdalin.Controls.Properties.Resources.IncrementDecrementMsg, NORREFEN.Ixdalin.Controls.Properties.Resources.IncrementDecrementSubMsg, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
        }
        e.Handled = true;
      }
      // +
      else if (e.KeyData == keyPlus || e.KeyData == Keys.Add)
      {
        if (NumericValue)
        {
          // Matches only the plain + or numpad Add key. The operation-point branches further down
          // pass true instead, together with their OperationPoint resource text.
          this.OnCalculation(CalculationModes.Add, NORREFEN.Ixdalin.Controls.Properties.Resources.CalculationModeAdd, false);
          e.Handled = true;
        }
      }
      // *
      else if (e.KeyData == keyMultiply || e.KeyData == Keys.Multiply)
      {
        if (NumericValue)
        {
          this.OnCalculation(CalculationModes.Multiply, NORREFEN.Ixdalin.Controls.Properties.Resources.CalculationModeMultiply, false);
          e.Handled = true;
        }
      }
      // /
      else if (e.KeyData == keyDivide || e.KeyData == Keys.Divide)
      {
        if (NumericValue)
        {
          this.OnCalculation(CalculationModes.Divide, NORREFEN.Ixdalin.Controls.Properties.Resources.CalculationModeDivide, false);
          e.Handled = true;
        }
      }
      // =
      else if (e.KeyData == keyEquals)
      {
        // Entering a new value is not gated on NumericValue, unlike the other calculations.
        this.OnCalculation(CalculationModes.New, NORREFEN.Ixdalin.Controls.Properties.Resources.CalculationModeNew, false);
        e.Handled = true;
      }
      // %
      else if (e.KeyData == keyProzent && NumericValue)
      {
        // NumericValue is part of the condition here, so a non-numeric % is not claimed by this
        // branch and goes on to the operation-point checks.
        this.OnCalculation(CalculationModes.Percent, NORREFEN.Ixdalin.Controls.Properties.Resources.CalculationModePercent, false);
        e.Handled = true;
      }
      //
      // OperationPoints
      //
      else if (mOperationPoint)
      {
        // Control + M = Inkrementierungswert in Operationspunkt aufaddieren
        if (e.Control && !e.Shift && !e.Alt && e.KeyCode == Keys.M && NumericValue)
        {
          // This block is reached only when no earlier branch matched. Control+M lands here
          // because the plain M branch requires Control to be up; the increment is applied to the
          // operation point.
          this.CalculateAndSetOPValue(CalculationModes.Add, mIncrement);
          e.Handled = true;
        }
        // Control + N = Inkrementierungswert in Operationspunkt abziehen
        else if (e.Control && !e.Shift && !e.Alt && e.KeyCode == Keys.N && NumericValue)
        {
          this.CalculateAndSetOPValue(CalculationModes.Subtract, mIncrement);
          e.Handled = true;
        }
        // Control + +
        else if (e.KeyData == (keyPlus | Keys.Control) || e.KeyData == (Keys.Add | Keys.Control))
        {
          if (NumericValue)
          {
            // Matches Control combined with the key character or the numpad key, passing true as
            // the last argument.
            this.OnCalculation(CalculationModes.Add, NORREFEN.Ixdalin.Controls.Properties.Resources.CalculationModeAddOperationPoint, true);
            e.Handled = true;
          }
        }
        // Control + *
        else if (e.KeyData == (keyMultiply | Keys.Control) || e.KeyData == (Keys.Multiply | Keys.Control))
        {
          if (NumericValue)
          {
            this.OnCalculation(CalculationModes.Multiply, NORREFEN.Ixdalin.Controls.Properties.Resources.CalculationModeMultiplyOperationPoint, true);
            e.Handled = true;
          }
        }
        // Control + /
        else if (e.KeyData == (keyDivide | Keys.Control) || e.KeyData == (Keys.Divide | Keys.Control))
        {
          if (NumericValue)
          {
            this.OnCalculation(CalculationModes.Divide, NORREFEN.Ixdalin.Controls.Properties.Resources.CalculationModeDivideOperationPoint, true);
            e.Handled = true;
          }
        }
        // Control + Enter
        else if (e.Control && !e.Shift && !e.Alt && e.KeyCode == Keys.Return)
        {
          // Control+Enter enters a new operation point value, again without a NumericValue check.
          this.OnCalculation(CalculationModes.New, NORREFEN.Ixdalin.Controls.Properties.Resources.CalculationModeNewOperationPoint, true);
          e.Handled = true;
        }
        // Control + %
        else if (e.KeyData == (keyProzent | Keys.Control) && NumericValue)
        {
          this.OnCalculation(CalculationModes.Percent, NORREFEN.Ixdalin.Controls.Properties.Resources.CalculationModePercentOperationPoint, true);
          e.Handled = true;
        }
        //
        // Control + Shift + L = Umschalten zwischen DataBus.Value und benutzerdef. Wert
        //
        else if (e.Control && e.Shift && !e.Alt && e.KeyCode == Keys.L)
        {
          // Handled takes FixOperationPoint's return value, so a false result leaves the key
          // unhandled.
          e.Handled = this.FixOperationPoint();
        }
      }
    }
    #endregion
  }
}
