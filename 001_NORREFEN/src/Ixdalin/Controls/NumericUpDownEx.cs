using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Controls
{
  [ToolboxBitmap(typeof(System.Windows.Forms.NumericUpDown))]
  public class NumericUpDownEx : System.Windows.Forms.NumericUpDownDouble
  {
    /// <summary>
    /// Set on focus and cleared by the first click that selects all, so later clicks place the
    /// caret normally.
    /// </summary>
    private bool SelectAllAllowed = false;
    public NumericUpDownEx(bool calculationForm)
      : this()
    {
      IsCalculationForm = calculationForm;
    }
    public NumericUpDownEx()
      : base()
    {
      // Opens the range to the full double span so no entered value is clamped.
      this.Minimum = double.MinValue;
      this.Maximum = double.MaxValue;
      this.TextAlign = HorizontalAlignment.Right;
      OnInitialized(EventArgs.Empty);
    }

    public event EventHandler UpButtonClick;
    public event EventHandler DownButtonClick;

    private string mDisplayValue;
    [Category("Data")]
    [Description("Gets or sets the string representation of the value.")]
    [DefaultValue(null)]
    public string DisplayValue
    {
      get
      {
        return mDisplayValue;
      }
      set
      {
        // Skips the refresh when the text is unchanged.
        if (mDisplayValue != value)
        {
          mDisplayValue = value;
          UpdateEditText();
        }
      }
    }

    protected override void UpdateEditText()
    {
      // This method is called from ValidateEditTest and therefore called sometimes even if the control is not started,
      // especially in the Ctor!
      // --> If this method would be enabled here, the value prop set in XAML would not be parsed.
      if (Initializing) { return; }
      // Free text, when set, replaces the formatted number; null or empty falls back to the base
      // formatting of the current value.
      if (!string.IsNullOrEmpty(mDisplayValue))
      {
        Text = mDisplayValue;
      }
      else
      {
        base.UpdateEditText();
      }
    }

    protected override void ValidateEditText()
    {
      // Keeps whatever the user typed as the free text, so edits survive validation; once cleared,
      // validation parses the number again.
      if (!string.IsNullOrEmpty(mDisplayValue))
      {
        mDisplayValue = Text;
      }
      base.ValidateEditText();
    }

    public override void UpButton()
    {
      // While free text is shown, the value is never stepped; the host decides what the button
      // does.
      if (!string.IsNullOrEmpty(mDisplayValue))
      {
        OnUpButtonClick(EventArgs.Empty);
      }
      else
      {
        base.UpButton();
      }
    }

    public override void DownButton()
    {
      if (!string.IsNullOrEmpty(mDisplayValue))
      {
        OnDownButtonClick(EventArgs.Empty);
      }
      else
      {
        base.DownButton();
      }
    }

    protected override void OnGotFocus(EventArgs e)
    {
      base.OnGotFocus(e);
      // If focus returned by click, we want to select on click release.
      SelectAllAllowed = true;
    }

    protected override void OnClick(EventArgs e)
    {
      base.OnClick(e);
      // Note: Clearly, the test if _updowneditor has focus is not sufficient to determine if select all was done as
      // a result of the focus event. Any subsequent click after an initial focus select all, would cause the click
      // handler to assume select all was already handled.
      // The private member variable is used to augment the check if the focus event triggered select all.
      if ((UpDownEdit != null) && (SelectAllAllowed && UpDownEdit.SelectionLength == 0))
      {
        SelectAllAllowed = false;
        UpDownEdit.SelectAll();
      }
    }

    protected virtual void OnUpButtonClick(EventArgs e)
    {
      if (UpButtonClick != null)
      {
        UpButtonClick(this, e);
      }
    }

    protected virtual void OnDownButtonClick(EventArgs e)
    {
      if (DownButtonClick != null)
      {
        DownButtonClick(this, e);
      }
    }
  }
}
