/*
 * Draws a one-row editor laid out as a description column on the left, a value area in the middle
 * and a unit column on the right, and lets the user drag the two inner borders to resize the side
 * columns. Each side width is kept both in pixels and as a fraction of the control width: OnResize
 * rescales the pixels from the fractions, while direct width sets and finished drags recompute the
 * fractions from the pixels. Editing places an editor's control over the value or description
 * area: BeginEdit adds it and hooks key and focus handlers, and EndEdit commits and then calls
 * CancelEdit, which removes and disposes it. Inside a MeasurementList, layout setters only take
 * effect while the list reports SettingProperties, and a splitter drag resizes every control in
 * the list's panel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using NORREFEN.Ixdalin.Designer;
using System.Drawing.Design;

namespace NORREFEN.Ixdalin.Controls
{
	/// <summary>
	/// 描述输入输出控件基类
	/// </summary>
	public abstract class DescribedEditableBase : FontAutoSizeBase, IEditingControl
	{
		#region --- Setting ---

		/// <summary>
		/// Width of the grab strip at each inner border, and also the smallest width the clamp
		/// methods allow for the description or unit column.
		/// </summary>
		internal const int SplitterWidth = 5;

		/// <summary>
		/// The clamp methods shrink a requested side width so that the value area between the
		/// columns keeps at least this many pixels.
		/// </summary>
		private const int ValueMinWidth = 30;



		private Color mArrowUpColor = Color.Red;
		private Color mArrowDownColor = Color.Blue;

		private string mDescription = "Description";
		private ContentAlignment mDescriptionTextAlignment = ContentAlignment.MiddleRight;
		/// <summary>
		/// Width fractions of Size.Width; OnResize multiplies them by the new width, so the columns
		/// keep their proportions when the control is resized.
		/// </summary>
		private double mDescriptionWidthRatio = 1;
		private double mUnitWidthRatio = 1;
		private int mDescriptionWidth = 100;
		/// <summary>
		/// Holds the controls that follow the current splitter drag: filled on a left press over a
		/// splitter, given the same width on every move, and cleared on release.
		/// </summary>
		private List<DescribedEditableBase> SharedControls = new List<DescribedEditableBase>();
		private HorizontalAlignment mTextAlignment = HorizontalAlignment.Right;
		private string mUnit = "Unit";
		private ContentAlignment mUnitTextAlignment = ContentAlignment.MiddleLeft;
		private int mUnitWidth = 40;
		/// <summary>
		/// Nearest MeasurementList ancestor, looked up again on every parent change; while it is
		/// non-null, the layout setters, the Font setters and the designer size handles are
		/// restricted.
		/// </summary>
		private MeasurementList MeasurementList;
		/// <summary>
		/// Drag state: SplitterMouseDown is true from a press on a splitter until release,
		/// SplitterX is the column width at the press and SplitterMouseDownX the press position;
		/// the two flags below record which splitter the pointer is over.
		/// </summary>
		private bool SplitterMouseDown = false;
		private int SplitterX = 0;
		private int SplitterMouseDownX = 0;
		private bool DescriptionSplitter = false;
		private bool UnitSplitter = false;
		private ReferenceIndicator mReferenceIndicator = ReferenceIndicator.None;
		private bool mDescriptionReadOnly = false;
		private bool mDescriptionVisible;
		private DescribedEditableBaseEditor mEditor = null;
		private bool mEditMode = false;
		private bool mReadOnly = false;
		private bool mCopyMode = false;
		private bool mUnitVisible;
		/// <summary>
		/// True only while OnResize runs; it lets the width setters pass the list gate and stops
		/// them from recomputing the ratios.
		/// </summary>
		private bool resizing;

		/// <summary>实例化 <see cref="DescribedEditableBase"/> 类新实例</summary>
		protected DescribedEditableBase()
		{
			BackColor = Color.White;

			// The ratios start from the default widths over the current width; with the default
			// 250-pixel size, 100/250 gives 0.4 and 40/250 gives 0.16. The ratios are stored
			// directly, so the default widths stay as they are.
			SetDescriptionWidthRatioInternal(mDescriptionWidth / (double)(Size).Width);
			SetUnitWidthRatioInternal(mUnitWidth / (double)(Size).Width);

			// The resets read the virtual defaults, so a derived type that overrides
			// DefaultDescriptionVisible or DefaultUnitVisible starts with its own value; that
			// override runs even though the derived constructor body has not run yet.
			ResetDescriptionVisible();
			ResetUnitVisible();
		}

		#endregion
		#region -- Events/Delegates --

		/// <summary>
		/// 对话框显示事件
		/// </summary>
		public event EventHandler<MessageBoxEventArgs> MessageBoxEvent;
		#endregion
		#region --- Properties ---

		/// <summary>Gets or sets the color of the up arrow indicating a value change.</summary>
		[Category("UI Control")]
		[Description("Gets or sets the color of the up arrow indicating a value change.")]
		[DefaultValue(typeof(Color), "Red")]
		public Color ArrowUpColor
		{
			get => mArrowUpColor;
			set
			{
				if (mArrowUpColor != value)
				{
					// Each setter here raises changing before it stores the value and changed
					// after it, with a repaint in between; assigning the current value raises
					// nothing.
					OnPropertyChanging("ArrowUpColor");
					mArrowUpColor = value;
					Invalidate();
					OnPropertyChanged("ArrowUpColor");
				}
			}
		}

		/// <summary>
		/// 数据下降箭头颜色
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the color of the down arrow indicating a value change.")]
		[DefaultValue(typeof(Color), "Blue")]
		public Color ArrowDownColor
		{
			get => mArrowDownColor;
			set
			{
				if (mArrowDownColor != value)
				{
					OnPropertyChanging("ArrowDownColor");
					mArrowDownColor = value;
					Invalidate();
					OnPropertyChanged("ArrowDownColor");
				}
			}
		}

		/// <summary>
		/// 获取或设置参照指示器
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the reference indicator.")]
		[DefaultValue(typeof(ReferenceIndicator), "None")]
		public ReferenceIndicator ReferenceIndicator
		{
			get => mReferenceIndicator;
			set
			{
				if (mReferenceIndicator != value)
				{
					OnPropertyChanging("ReferenceIndicator");
					mReferenceIndicator = value;
					Invalidate();
					OnPropertyChanged("ReferenceIndicator");
				}
			}
		}

		/// <summary>Gets or sets the back color.</summary>
		[DefaultValue(typeof(Color), "White")]
		public override Color BackColor { get => base.BackColor; set => base.BackColor = value; }

		/// <summary>大小的自定义设置</summary>
		protected override Size DefaultMinimumSize => new Size(40, 0);


		/// <summary>大小默认值</summary>
		protected override Size DefaultSize => new Size(250, 22);


		/// <summary>Gets or sets description.</summary>
		[Category("UI Control")]
		[Description("Gets or sets description.")]
		[DefaultValue("Description")]
		public string Description
		{
			get => mDescription;
			set
			{
				if (mDescription != value)
				{
					OnPropertyChanging("Description");
					mDescription = value;
					Invalidate();
					OnPropertyChanged("Description");
				}
			}
		}

		/// <summary>Gets or sets a value indicating whether description is read-only.</summary>
		[Category("UI Control")]
		[Description("Gets or sets a value indicating whether description is read-only.")]
		[DefaultValue(false)]
		public bool DescriptionReadOnly
		{
			get => mDescriptionReadOnly;
			set
			{
				if (mDescriptionReadOnly != value)
				{
					OnPropertyChanging("DescriptionReadOnly");
					mDescriptionReadOnly = value;
					OnPropertyChanged("DescriptionReadOnly");
				}
			}
		}

		/// <summary>Gets or sets alignment of description.</summary>
		[Category("UI Control")]
		[Description("Gets or sets alignment of description.")]
		[DefaultValue(typeof(ContentAlignment), "MiddleRight")]
		public ContentAlignment DescriptionTextAlignment
		{
			get => mDescriptionTextAlignment;
			set
			{
				// Inside a MeasurementList, the alignment changes only while the list is setting
				// properties; any other assignment is dropped without an event.
				if (mDescriptionTextAlignment != value && (!InMeasurementList || MeasurementList.SettingProperties))
				{
					OnPropertyChanging("DescriptionTextAlignment");
					mDescriptionTextAlignment = value;
					Invalidate();
					OnPropertyChanged("DescriptionTextAlignment");
				}
			}
		}




		/// <summary>Gets or sets a value indicating whether the description is visible.</summary>
		[Category("UI Control")]
		[Description("Gets or sets a value indicating whether the description is visible.")]
		[DefaultValue(true)]
		public virtual bool DescriptionVisible
		{
			get => mDescriptionVisible;
			set
			{
				if (mDescriptionVisible != value)
				{
					OnPropertyChanging("DescriptionVisible");
					mDescriptionVisible = value;
					Invalidate();
					OnPropertyChanged("DescriptionVisible");
				}
			}
		}

		/// <summary>Gets if the description is visible by default.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool DefaultDescriptionVisible => true;

		/// <summary>Reset the description visible to the default value.</summary>
		public void ResetDescriptionVisible()
		{
			DescriptionVisible = DefaultDescriptionVisible;
		}

		/// <summary>Returns if the description visible should be serialized.</summary>
		public bool ShouldSerializeDescriptionVisible()
		{
			// The value is serialized only when it differs from the virtual default, so overriding
			// DefaultDescriptionVisible changes what gets written.
			return !(mDescriptionVisible == DefaultDescriptionVisible);
		}



		/// <summary>
		/// Stores the ratio without touching the pixel width, unlike the DescriptionWidthRatio
		/// setter; changes smaller than 0.000001 are ignored.
		/// </summary>
		internal void SetDescriptionWidthRatioInternal(double ratio)
		{
			if (Math.Abs(mDescriptionWidthRatio - ratio) > 0.000001)
			{
				mDescriptionWidthRatio = ratio;
			}
		}

		internal void SetUnitWidthRatioInternal(double ratio)
		{
			if (Math.Abs(mUnitWidthRatio - ratio) > 0.000001)
			{
				mUnitWidthRatio = ratio;
			}
		}


		/// <summary>Gets or sets width ratio of description.</summary>
		public double DescriptionWidthRatio
		{
			get => mDescriptionWidthRatio;
			set
			{
				if (Math.Abs(mDescriptionWidthRatio - value) > 0.000001)
				{
					// Scales the pixel width by new ratio over old ratio, without events or a
					// repaint: width 100 at ratio 0.4 set to 0.5 gives 100 * 0.5 / 0.4 = 125.
					mDescriptionWidth = (int)Math.Round((float)(mDescriptionWidth * value) / (float)mDescriptionWidthRatio);
					mDescriptionWidthRatio = value;
				}
			}
		}

		/// <summary>Gets or sets width ratio of unit.</summary>
		public double UnitWidthRatio
		{
			get => mUnitWidthRatio;
			set
			{
				if (Math.Abs(mUnitWidthRatio - value) > 0.000001)
				{
					// Same scaling as DescriptionWidthRatio: unit width 40 at ratio 0.16 set to
					// 0.2 gives 40 * 0.2 / 0.16 = 50.
					mUnitWidth = (int)Math.Round((float)(mUnitWidth * value) / (float)mUnitWidthRatio);
					mUnitWidthRatio = value;
				}
			}
		}

		/// <summary>Gets or sets width of description.</summary>
		[Category("UI Control")]
		[Description("Gets or sets width of description.")]
		[DefaultValue(100)]
		public int DescriptionWidth
		{
			get => mDescriptionWidth;
			set
			{
				// The request is clamped first, so the comparison below uses the width that would
				// actually be stored; resizing also lets OnResize pass the list gate.
				value = CheckDescriptionWidth(value);
				if (mDescriptionWidth != value && (!InMeasurementList || MeasurementList.SettingProperties || resizing))
				{
					OnPropertyChanging("DescriptionWidth");
					mDescriptionWidth = value;
					// The ratio follows explicit sets only; during Updating or a resize it keeps
					// its value, so OnResize can rescale from it. Example: Width 250 and a new
					// width of 120 give a ratio of 0.48.
					if (!Updating && !resizing)
					{
						mDescriptionWidthRatio = mDescriptionWidth / (double)Size.Width;
					}
					Invalidate();
					OnPropertyChanged("DescriptionWidth");
				}
			}
		}

		/// <summary>Gets the editor.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected DescribedEditableBaseEditor Editor => mEditor;

		/// <summary>Gets a value indicating whether is edit mode.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool EditMode => mEditMode;


		/// <summary>Gets or sets the font.</summary>
		public override Font Font { get => base.Font; set { if (InMeasurementList && !MeasurementList.SettingProperties) return; base.Font = value; } }

		/// <summary>Gets or sets a value indicating whether text font auto size.</summary>
		public override bool FontAutoSize { get => base.FontAutoSize; set { if (InMeasurementList && !MeasurementList.SettingProperties) return; base.FontAutoSize = value; } }


		/// <summary>Gets a value indicating whether in measurement list.</summary>
		internal bool InMeasurementList => MeasurementList != null;


		/// <summary>Gets or sets a value indicating whether value is read-only.</summary>
		[Category("UI Control")]
		[Description("Gets or sets a value indicating whether value is read-only.")]
		[DefaultValue(false)]
		public bool ReadOnly
		{
			get => mReadOnly;
			set
			{
				if (mReadOnly != value)
				{
					OnPropertyChanging("ReadOnly");
					mReadOnly = value;
					Invalidate();
					OnPropertyChanged("ReadOnly");
				}
			}
		}

		/// <summary>
		/// 控件选中后的属性
		/// </summary>
		public override SelectionRules SelectionRules
		{
			get
			{
				// Inside a MeasurementList, every resize handle is removed and the control stays
				// movable, so row sizes come from the list.
				var selectionRules = base.SelectionRules;
				if (MeasurementList != null)
				{
					selectionRules &= ~(SelectionRules.AllSizeable);
					selectionRules |= SelectionRules.Moveable;
				}
				return selectionRules;
			}
		}

		/// <summary>
		/// 值是否可被复制
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets a value indicating whether selection available for copy")]
		[DefaultValue(false)]
		protected bool CopyMode { get => mCopyMode; set { if (mCopyMode == value) return; OnPropertyChanging("CopyMode"); mCopyMode = value; Invalidate(); OnPropertyChanged("CopyMode"); } }



		/// <summary>Gets or sets alignment of text.</summary>
		[Category("UI Control")]
		[Description("Gets or sets alignment of text.")]
		[DefaultValue(typeof(HorizontalAlignment), "Right")]
		public HorizontalAlignment TextAlignment
		{
			get => mTextAlignment;
			set
			{
				if (mTextAlignment != value && (!InMeasurementList || MeasurementList.SettingProperties))
				{
					OnPropertyChanging("TextAlignment");
					mTextAlignment = value;
					Invalidate();
					OnPropertyChanged("TextAlignment");
				}
			}
		}

		/// <summary>Gets or sets the unit.</summary>
		[Category("UI Control")]
		[Description("Gets or sets the unit.")]
		[DefaultValue("Unit")]
		public string Unit
		{
			get => mUnit;
			set
			{
				if (mUnit != value)
				{
					OnPropertyChanging("Unit");
					mUnit = value;
					Invalidate();
					OnPropertyChanged("Unit");
				}
			}
		}


		/// <summary>Gets or sets alignment of unit.</summary>
		[Category("UI Control")]
		[Description("Gets or sets alignment of unit.")]
		[DefaultValue(typeof(ContentAlignment), "MiddleLeft")]
		public ContentAlignment UnitTextAlignment
		{
			get => mUnitTextAlignment;
			set
			{
				if (mUnitTextAlignment != value && (!InMeasurementList || MeasurementList.SettingProperties))
				{
					OnPropertyChanging("UnitTextAlignment");
					mUnitTextAlignment = value;
					Invalidate();
					OnPropertyChanged("UnitTextAlignment");
				}
			}
		}

		/// <summary>Gets or sets a value indicating whether the unit is visible.</summary>
		[Category("UI Control")]
		[Description("Gets or sets a value indicating whether the unit is visible.")]
		[DefaultValue(true)]
		public virtual bool UnitVisible
		{
			get => mUnitVisible;
			set
			{
				if (mUnitVisible != value)
				{
					OnPropertyChanging("UnitVisible");
					mUnitVisible = value;
					Invalidate();
					OnPropertyChanged("UnitVisible");
				}
			}
		}

		/// <summary>Gets if the unit is visible by default.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool DefaultUnitVisible => true;

		/// <summary>Reset the unit visible to the default value.</summary>
		public void ResetUnitVisible()
		{
			UnitVisible = DefaultUnitVisible;
		}

		/// <summary>Returns if the unit visible should be serialized.</summary>
		public bool ShouldSerializeUnitVisible()
		{
			return !(mUnitVisible == DefaultUnitVisible);
		}

		/// <summary>Gets or sets width of unit.</summary>
		[Category("UI Control")]
		[Description("Gets or sets width of unit.")]
		[DefaultValue(40)]
		public int UnitWidth
		{
			get => mUnitWidth;
			set
			{
				// Clamped against the current description width; with Width 250 and description
				// 100, a request of 150 becomes 120.
				value = CheckUnitWidth(value);
				if (mUnitWidth != value && (!InMeasurementList || MeasurementList.SettingProperties || resizing))
				{
					OnPropertyChanging("UnitWidth");
					mUnitWidth = value;
					// As with DescriptionWidth, the ratio is recomputed only outside updates and
					// resizes: Width 250 and unit 50 give 0.2.
					if (!Updating && !resizing)
					{
						mUnitWidthRatio = (double)mUnitWidth / (double)Size.Width;
					}
					Invalidate();
					OnPropertyChanged("UnitWidth");
				}
			}
		}

		#endregion
		#region --- Protected Properties ---

		/// <summary>Gets the keys that are used as input keys or special keys</summary>
		/// <param name="keys">Keys to test.</param>
		/// <returns><b>true</b> if the key is an input key or special key; otherwise, <b>false</b>.</returns>
		bool IEditingControl.IsInputKey(Keys keys)
		{
			// While focused, plain keys count as input keys for the control, but the arrows, Tab,
			// Delete, Escape, any key with Ctrl, Shift or Alt, and the keys SpecialKeyHandler
			// claims do not. During edit or copy mode every key counts. Example: focused and not
			// editing, A gives true and Tab gives false.
			var e = new KeyEventArgs(keys);
			var editingControlIsInputKey = false;
			if (Focused)
			{
				editingControlIsInputKey = true;
				if (e.Control || e.KeyData == Keys.Right || e.KeyData == Keys.Left || e.KeyData == Keys.Up || e.KeyData == Keys.Down || e.KeyData == Keys.Tab || e.KeyData == Keys.Delete || e.KeyData == Keys.Escape || e.Shift || e.Alt || (NORREFEN.Ixdalin.Designer.SpecialKeyHandler.HandleAsSpecialKey(keys)))
					editingControlIsInputKey = false;
			}
			return (mEditMode || mCopyMode) | editingControlIsInputKey;
		}
		#endregion
		#region --- Public Methods ---

		/// <summary>Signals the object that updating is complete.</summary>
		public override void EndUpdate()
		{
			// Repaints once after the base has finished the update, so values set during the
			// update are shown.
			base.EndUpdate();
			Invalidate();
		}

		#endregion

		#region --- Protected Methods ---
		/// <summary>Paints the value.</summary>
		/// <param name="g">The graphics to paint on.</param>
		/// <param name="rectangle">The value area.</param>
		/// <param name="font">The font to use.</param>
		/// <param name="foreColorBrush">The brush for the text.</param>
		protected abstract void PaintValue(Graphics g, Rectangle rectangle, Font font, Brush foreColorBrush);

		/// <summary>Creates an instance of a <see cref="DescribedEditableBaseEditor"/>. </summary>
		/// <returns></returns>
		protected abstract DescribedEditableBaseEditor CreateEditor();

		/// <summary>Releases the unmanaged resources used by the <see cref="DescribedEditableBase"/> and optionally releases the managed resources.</summary>
		/// <param name="disposing"><b>true</b> to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// An open edit is torn down first, so its editing control is removed, unhooked and
				// disposed before the base disposes the child controls.
				CancelEdit();
				if (SharedControls != null)
				{
					SharedControls.Clear();
					SharedControls = null;
				}
				MeasurementList = null;

			}
			base.Dispose(disposing);
		}

		/// <summary>Raises the <see cref="Control.KeyDown"/> event.</summary>
		/// <param name="e">A <see cref="KeyEventArgs"/> that contains the event data.</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// F2 without modifiers starts editing the value; it is marked handled only if editing
			// really began.
			if (!mEditMode && !e.Control && !e.Shift && !e.Alt && e.KeyCode == Keys.F2)
			{
				if (BeginEditValue())
					e.Handled = true;
			}
			else if (!EditMode && !e.Control && !e.Shift && !e.Alt && e.KeyCode == Keys.Escape && SplitterMouseDown)
			{
				// Escape during a drag stops it and writes SplitterX, the width saved at the
				// press, back into this control's field for the splitter being dragged, then
				// clears the hover state.
				SplitterMouseDown = false;
				if (DescriptionSplitter)
					mDescriptionWidth = SplitterX;
				if (UnitSplitter)
					mUnitWidth = SplitterX;
				Cursor = DefaultCursor;
				DescriptionSplitter = UnitSplitter = false;
				Invalidate();
				e.Handled = true;
			}
			if (!EditMode && !CopyMode & !e.Handled)
			{
				// When not editing, a plain digit, letter, number-pad digit, minus or period key
				// starts value editing and sends the key again, so the new editing control
				// receives it as its first character.
				if ((e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.Z) || (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9) || (e.KeyData == Keys.Subtract || e.KeyData == Keys.OemMinus || e.KeyData == Keys.OemPeriod))
				{
					if (!e.Control && !e.Shift && !e.Alt && BeginEditValue())
					{
						var keysConverter = new KeysConverter();
						var keyCode = keysConverter.ConvertToString(e.KeyData);
						if (keyCode.Equals("subtract", StringComparison.OrdinalIgnoreCase) || keyCode.Equals("oemminus", StringComparison.OrdinalIgnoreCase))
							keyCode = "-";
						if (keyCode.Equals("oemperiod", StringComparison.OrdinalIgnoreCase))
							keyCode = ".";
						// A key name that starts with NumPad loses that prefix, so NumPad5 is sent
						// as 5.
						if (keyCode.Length > 6 && string.Compare(keyCode.Substring(0, 6), "NumPad", StringComparison.OrdinalIgnoreCase) == 0)
							keyCode = keyCode.Substring(6);
						// Exceptions from SendKeys are ignored; the key counts as handled either
						// way, so it is not processed a second time.
						try
						{
							SendKeys.Send(keyCode);
						}
						catch (Exception)
						{
						}
						finally
						{
							e.Handled = true;
						}
					}
				}
			}
			// The base call runs in every case, so KeyDown subscribers still see the key, with
			// Handled already set.
			base.OnKeyDown(e);
		}

		/// <summary>Raises the <see cref="Control.MouseDown"/> event.</summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			var forceMouseUpEvent = false;
			// Any press ends copy mode.
			CopyMode = false;
			if (e.Button == MouseButtons.Left)
			{
				if (DescriptionSplitter || UnitSplitter)
				{
					if (DescriptionSplitter)
					{
						// SplitterX is the width at the press; the move handler adds the drag
						// distance to it. If both flags are set, the unit width is the one kept.
						SplitterX = mDescriptionWidth;
					}
					if (UnitSplitter)
					{
						SplitterX = mUnitWidth;
					}

					SplitterMouseDownX = e.X;
					SplitterMouseDown = true;

					// Drag targets: every control in the list's panel when inside a
					// MeasurementList, otherwise this control plus the other DescribedEditableBase
					// controls selected in the designer, otherwise this control alone.
					if (MeasurementList != null)
					{
						foreach (DescribedEditableBase measurement in MeasurementList.Panel.ControlsInternal)
						{
							SharedControls.Add(measurement);
						}
					}
					else if (Designer != null && Designer.SelectedControls.Count > 0)
					{
						SharedControls.Add(this);
						foreach (Control selected in Designer.SelectedControls)
						{
							var item = selected as DescribedEditableBase;
							if (item != null && item != this)
							{
								SharedControls.Add(item);
							}
						}
					}
					else
					{
						SharedControls.Add(this);
					}
					// Returning here skips base.OnMouseDown, so a press on a splitter raises no
					// MouseDown event.
					return;
				}
				else
				{
					var descriptionWidth = mDescriptionVisible ? mDescriptionWidth : 0;
					var unitWidth = mUnitVisible ? mUnitWidth : 0;
					// Only a press strictly inside the value area, with the required click count,
					// starts value editing. With Width 250, description 100 and unit 40, that area
					// is x 101 to 209. A double click left of the description edge edits the
					// description, and any other press cancels editing and selects the control.
					if (e.X > descriptionWidth && e.X < (Width - unitWidth) && e.Clicks == GetEditableClickCount)
					{
						BeginEditValue();
						forceMouseUpEvent = true;

					}
					else if (e.X < descriptionWidth && e.Clicks == 2)
					{
						BeginEditDescription();
						forceMouseUpEvent = true;
					}
					else
					{
						CancelEdit();
						Select();
					}
				}
			}
			base.OnMouseDown(e);
			// After an edit has begun, OnMouseUp is raised at once with the same arguments.
			if (forceMouseUpEvent)
			{
				OnMouseUp(e);
			}
		}

		/// <summary>
		/// 获取编辑门限次数
		/// </summary>
		protected virtual int GetEditableClickCount => 1;

		/// <summary>Raises the <see cref="Control.MouseLeave"/> event.</summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			// Leaving the control clears both hover flags and the split cursor; SplitterMouseDown
			// is left unchanged.
			if (DescriptionSplitter || UnitSplitter)
			{
				DescriptionSplitter = UnitSplitter = false;
				Cursor = DefaultCursor;
				Invalidate();
			}
		}

		/// <summary>Raises the <see cref="Control.MouseMove"/> event.</summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (SplitterMouseDown)
			{
				// The drag distance is added to the description width but taken off the unit
				// width, because the unit border is the column's left edge. Example: description
				// 100 dragged 30 pixels right becomes 130; unit 40 dragged 10 pixels left becomes
				// 50.
				var diffX = e.X - SplitterMouseDownX;

				foreach (DescribedEditableBase measurement in SharedControls)
				{
					if (DescriptionSplitter)
					{
						measurement.SetDescriptionWidthChanging(SplitterX + diffX);
					}
					if (UnitSplitter)
					{
						measurement.SetUnitWidthChanging(SplitterX - diffX);
					}
				}
				// While dragging, the hover test and base.OnMouseMove are skipped.
				return;
			}
			// A splitter is tested for hover only while its column is visible, and the control
			// repaints only when a flag actually changes.
			if (mDescriptionVisible)
			{
				var isInside = GetDescriptionSplitterRectangle().Contains(e.Location);
				if (DescriptionSplitter != isInside)
				{
					DescriptionSplitter = isInside;
					Invalidate();
				}
			}
			if (mUnitVisible)
			{
				var inUnitInside = GetUnitSplitterRectangle().Contains(e.Location);
				if (UnitSplitter != inUnitInside)
				{
					UnitSplitter = inUnitInside;
					Invalidate();
				}
			}
			Cursor = DescriptionSplitter || UnitSplitter ? Cursors.VSplit : DefaultCursor;
			base.OnMouseMove(e);
		}

		/// <summary>Raises the <see cref="Control.MouseUp"/> event.</summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Release ends the drag: each shared control commits its width, which recomputes its
			// ratio and raises the changed event. The list is then cleared, and this control is
			// selected in the designer and brought forward or focused through its MeasurementList.
			// base.OnMouseUp runs only when no drag was in progress.
			if (SplitterMouseDown)
			{
				SplitterMouseDown = false;
				if (DescriptionSplitter)
				{
					foreach (DescribedEditableBase measurement in SharedControls)
					{
						measurement.RaiseDescriptionWidthChanged();
					}
				}
				if (UnitSplitter)
				{
					foreach (DescribedEditableBase measurement in SharedControls)
					{
						measurement.RaiseUnitWidthChanged();
					}
				}
				SharedControls.Clear();

				Designer?.SelectControls(new Control[] { this });
				// The control's direct parent is the list's panel, so the list itself is two
				// levels up.
				var mesList = Parent?.Parent as MeasurementList;
				if (mesList != null)
				{
					mesList.FocusControl(mesList, this);
				}
				else
				{
					BringToFront();
				}
			}
			else
			{
				base.OnMouseUp(e);
			}
		}

		/// <summary>Raises the <see cref="Control.Paint"/> event.</summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// Nothing is drawn while either dimension is zero or less.
			if (Width <= 0 || Height <= 0)
			{
				return;
			}

			Font font = Font;
			if (FontAutoSize)
			{
				font = AutoSizedFont;
			}

			using (var foreColorBrush = new SolidBrush(ForeColor))
			{
				if (mDescriptionVisible)
				{
					// The description fills the left column on a single line, ending in an
					// ellipsis when it does not fit.
					var descriptionRectangle = new Rectangle(0, 0, mDescriptionWidth, Height);
					using (var sf = ToStringFormat(mDescriptionTextAlignment))
					{
						sf.Trimming = StringTrimming.EllipsisCharacter;
						sf.FormatFlags = StringFormatFlags.NoWrap;
						e.Graphics.DrawString(mDescription, font, foreColorBrush, descriptionRectangle, sf);
					}
					if (DescriptionSplitter)
					{
						// While the pointer is over the description splitter, its strip is shaded
						// in the contrast color of the background at alpha 150.
						var splitterColor = Helper.ContrastColor(BackColor);
						using (var splitter = new SolidBrush(Color.FromArgb(150, splitterColor)))
							e.Graphics.FillRectangle(splitter, GetDescriptionSplitterRectangle());
					}
				}

				// The value area is whatever the visible side columns leave: Width 250,
				// description 100 and unit 40 give X 100 and width 110.
				var valueRectangle = new Rectangle(0, 0, Width, Height);
				if (mDescriptionVisible)
				{
					valueRectangle.X = mDescriptionWidth;
					valueRectangle.Width -= mDescriptionWidth;
				}
				if (mUnitVisible)
				{
					valueRectangle.Width -= mUnitWidth;
				}

				PaintValue(e.Graphics, valueRectangle, font, foreColorBrush);
				// The indicator is drawn in the value area, using the alignment
				// Helper.InvertHorizontalAlignment returns for the text alignment.
				PaintReferenceIndicator(e.Graphics, valueRectangle, Helper.InvertHorizontalAlignment(mTextAlignment));
				if (mUnitVisible)
				{
					// The unit column is anchored to the right edge; its drawing and hover shading
					// match the description column.
					var unitRectangle = new Rectangle(Width - mUnitWidth, 0, mUnitWidth, Height);
					using (var sf = ToStringFormat(mUnitTextAlignment))
					{
						sf.Trimming = StringTrimming.EllipsisCharacter;
						sf.FormatFlags = StringFormatFlags.NoWrap;
						e.Graphics.DrawString(mUnit, font, foreColorBrush, unitRectangle, sf);
					}
					if (UnitSplitter)
					{
						var splitterColor = Helper.ContrastColor(BackColor);
						using (var splitter = new SolidBrush(Color.FromArgb(150, splitterColor)))
							e.Graphics.FillRectangle(splitter, GetUnitSplitterRectangle());
					}
				}
				if (MeasurementList != null)
				{
					// Inside a MeasurementList, each row draws a dark line along its top edge.
					e.Graphics.DrawLine(SystemPens.ControlDarkDark, 0, 0, Width, 0);
				}
			}
			base.OnPaint(e);
		}

		/// <summary>Raises the ParentChanged event.</summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			// The ancestor is looked up again after every reparenting, so moving into or out of a
			// list changes which setters are gated.
			MeasurementList = Helper.GetParent<MeasurementList>(this);

			Invalidate();
		}

		/// <summary>Raises the Resize event.</summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnResize(EventArgs e)
		{
			// With resizing set, the width setters pass the list gate and keep the ratios, so the
			// rescaled widths do not overwrite them. Example: ratio 0.4 and a new width of 300
			// give description 120.
			resizing = true;

			DescriptionWidth = (int)Math.Round(Size.Width * DescriptionWidthRatio);
			// The unit width is applied second and is clamped against the description width just
			// set.
			UnitWidth = (int)Math.Round(Size.Width * UnitWidthRatio);

			resizing = false;

			base.OnResize(e);
		}

		#endregion

		#region --- Private Methods ---

		/// <summary>
		/// Returns false when the measurement state is Hidden. When an edit is already open it
		/// returns true and ignores the passed editor, leaving the current one in place.
		/// </summary>
		private bool BeginEdit(DescribedEditableBaseEditor editor, int x, int width)
		{
			if (MeasurementStateType == MeasurementStateTypes.Hidden)
				return false;

			if (mEditMode)
				return true;

			mEditor = editor;
			mEditMode = true;
			mEditor.InitializeEditingControl();

			var internalEditingControl = mEditor.EditingControl;
			internalEditingControl.ForeColor = ForeColor;
			try
			{
				// If the editing control rejects the background color, it falls back to white.
				internalEditingControl.BackColor = BackColor;
			}
			catch
			{
				internalEditingControl.BackColor = Color.White;
			}

			internalEditingControl.Font = FontAutoSize ? AutoSizedFont : Font;

			SuspendLayout();

			Controls.Add(mEditor.EditingControl);
			// The editing control is centered vertically: with Height 22 and an editing control 20
			// high, it starts at y 1.
			internalEditingControl.Bounds = new Rectangle(x, Height / 2 - mEditor.EditingControl.Height / 2, width, Height);

			ResumeLayout();

			// These handlers are removed again in CancelEdit; the two places must stay paired.
			internalEditingControl.KeyDown += EditingControl_KeyDown;
			internalEditingControl.LostFocus += EditingControl_LostFocus;

			mEditor.WireEditingControlEventHandler();

			// Wichtig für das Kopieren überhaupt - sonst geht gar keine Eingabe!
			internalEditingControl.Select();
			mEditor.SelectEditingControlContent();
			return true;
		}

		/// <summary>
		/// 编辑控件按键控制
		/// </summary>
		/// <param name="e"></param>
		protected virtual void EditingControlKeyDown(KeyEventArgs e)
		{
			// Enter commits and Escape cancels and returns focus to this control; derived types
			// can override this to handle further keys.
			if (mEditMode && !e.Control && !e.Shift && !e.Alt && e.KeyCode == Keys.Return)
			{
				EndEdit();
				e.Handled = true;
			}
			else if (mEditMode && !e.Control && !e.Shift && !e.Alt && e.KeyCode == Keys.Escape)
			{
				CancelEdit();
				Focus();
				e.Handled = true;
			}
		}

		private void EditingControl_KeyDown(object sender, KeyEventArgs e)
		{
			EditingControlKeyDown(e);
		}

		private void EditingControl_LostFocus(object sender, EventArgs e)
		{
			// parent of controlEditor is also an editor. So if one controlEditor does have focus don't cancel edit
			if (mEditor.EditingControl.ContainsFocus)
				return;
			CancelEdit();
		}


		/// <summary>尝试编辑注释</summary>
		public bool BeginEditDescription()
		{
			// The description width is used even when the description is hidden; the editor spans
			// x 0 up to one pixel short of the splitter edge.
			if (mDescriptionReadOnly)
			{
				return false;
			}

			CancelEdit();
			return BeginEdit(new DescribedEditableBaseDescriptionEditor(this), 0, mDescriptionWidth - 1);
		}

		/// <summary>尝试编辑值</summary>
		public virtual bool BeginEditValue()
		{
			if (mReadOnly)
			{
				return false;
			}

			// Any open edit is closed first, so BeginEdit always receives a fresh editor for the
			// value area between the visible side columns.
			CancelEdit();

			var x = mDescriptionVisible ? mDescriptionWidth : 0;
			var unitWidth = mUnitVisible ? mUnitWidth : 0;
			return BeginEdit(CreateEditor(), x, Width - x - unitWidth);
		}

		/// <summary>结束编辑</summary>
		public bool EndEdit()
		{
			if (!mEditMode) return false;

			// The commit must come before CancelEdit, because CancelEdit disposes the editor; the
			// result is CancelEdit's, which is true here.
			mEditor.CommitEdit();
			var value = CancelEdit();
			Focus();
			return value;
		}

		/// <summary>取消编辑</summary>
		public bool CancelEdit()
		{
			if (!mEditMode) return false;

			// The flag is cleared before the control is removed, so a CancelEdit re-entered
			// through LostFocus during removal returns at the first check.
			mEditMode = false;
			var internalEditingControl = mEditor.EditingControl;
			Controls.Remove(internalEditingControl);
			internalEditingControl.KeyDown -= EditingControl_KeyDown;
			internalEditingControl.LostFocus -= EditingControl_LostFocus;

			mEditor.UnwireEditingControlEventHandler();
			mEditor.Dispose();
			mEditor = null;

			Invalidate();
			return true;
		}

		internal void SetDescriptionWidthChanging(int value)
		{
			// During a drag the field is written directly, after clamping: the list gate and ratio
			// update are bypassed, and only the changing event is raised. Refresh repaints at
			// once, so the column follows the pointer.
			mDescriptionWidth = CheckDescriptionWidth(value);
			OnPropertyChanging("DescriptionWidth");
			Refresh();
		}

		internal void RaiseDescriptionWidthChanged()
		{
			// Called once on release: the ratio is taken from the dragged width, and the changed
			// event closes the changing events sent during the drag.
			mDescriptionWidthRatio = mDescriptionWidth / (double)Size.Width;
			OnPropertyChanged("DescriptionWidth");
		}

		internal void SetUnitWidthChanging(int value)
		{
			mUnitWidth = CheckUnitWidth(value);
			OnPropertyChanging("UnitWidth");
			Refresh();
		}

		internal void RaiseUnitWidthChanged()
		{
			// Same as RaiseDescriptionWidthChanged: Width 250 and unit 50 give a ratio of 0.2.
			mUnitWidthRatio = mUnitWidth / (double)Size.Width;
			OnPropertyChanged("UnitWidth");
		}

		/// <summary>
		/// 计算控件箭头宽度
		/// </summary>
		protected int CalculateArrowWidth()
		{
			// Example for Height 22: the arrow width is 8, the half height 11 and the offset (11 -
			// 8) / 2 rounded is 2, so the result is 10.
			var arrowWidth = (int)(Height * 0.4);
			var arrowHalfHeight = (int)(Height / 2d + 0.5);
			var arrowOffset = (int)((arrowHalfHeight - arrowWidth) / 2d + 0.5);
			return arrowOffset + arrowWidth;
		}

		/// <summary>
		/// 发送消息到父容器
		/// </summary>
		/// <param name="content">提示内容盒子</param>
		/// <param name="msg"></param>
		/// <param name="buttons">弹出窗选择序列</param>
		/// <param name="icon">弹出窗图标</param>
		protected void SendMessageToContainer(string content, string msg, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			var args = new MessageBoxEventArgs(content, msg, buttons, icon);
			// Raising the event does nothing when no one has subscribed.
			MessageBoxEvent?.Invoke(this, args);
		}

		/// <summary>
		/// 控件添加箭头显示属性
		/// </summary>
		/// <param name="g"></param>
		/// <param name="rectangle"></param>
		/// <param name="alignment"></param>
		protected void PaintReferenceIndicator(Graphics g, Rectangle rectangle, HorizontalAlignment alignment)
		{
			if (mReferenceIndicator != ReferenceIndicator.None)
			{
				// Up uses the up color, and every other value apart from None uses the down color.
				var isUpArrow = mReferenceIndicator == ReferenceIndicator.Up;
				var path = Helper.GetAutoSizedReferenceIndicator(rectangle, alignment, isUpArrow);
				var color = mArrowDownColor;
				if (isUpArrow)
				{
					color = mArrowUpColor;
				}

				var smoothingMode = g.SmoothingMode;
				g.SmoothingMode = SmoothingMode.AntiAlias;
				using (var foreColorBrush = new SolidBrush(color))
				{
					g.FillPath(foreColorBrush, path);
				}
				// The caller's smoothing mode is restored, so anti-aliasing applies only to the
				// arrow.
				g.SmoothingMode = smoothingMode;
			}
		}

		private int CheckDescriptionWidth(int descriptionWidth)
		{
			//check valid Value Width
			var valueWidth = Width;
			// The value area is measured as if the requested width were applied. With Width 250,
			// unit 40 and a request of 200, only 10 pixels remain, so the request becomes 250 - 30
			// - 40 = 180.
			if (mDescriptionVisible)
				valueWidth -= descriptionWidth;
			if (mUnitVisible)
				valueWidth -= mUnitWidth;
			if (valueWidth < ValueMinWidth)
				descriptionWidth = Width - ValueMinWidth - (mUnitVisible ? mUnitWidth : 0);

			//check min width value
			if (descriptionWidth < SplitterWidth)
				descriptionWidth = SplitterWidth;
			return descriptionWidth;
		}

		private int CheckUnitWidth(int unitWidth)
		{
			//check valid Value Width
			var valueWidth = Width;
			if (mDescriptionVisible)
				valueWidth -= mDescriptionWidth;
			if (mUnitVisible)
				valueWidth -= unitWidth;
			// Example: Width 250, description 100 and a requested unit width of 150 leave 0
			// pixels, so the unit becomes 250 - 30 - 100 = 120, and never less than SplitterWidth.
			if (valueWidth < ValueMinWidth)
				unitWidth = Width - ValueMinWidth - (mDescriptionVisible ? mDescriptionWidth : 0);

			//check min width value
			if (unitWidth < SplitterWidth)
				unitWidth = SplitterWidth;
			return unitWidth;
		}

		private Rectangle GetDescriptionSplitterRectangle()
		{
			// The strip is the last SplitterWidth pixels inside the description column: a
			// description of 100 gives x 95 to 99.
			return new Rectangle(mDescriptionWidth - SplitterWidth, 0, SplitterWidth, Height);
		}

		private Rectangle GetUnitSplitterRectangle()
		{
			// The strip is the first SplitterWidth pixels of the unit column: Width 250 and unit
			// 40 give x 210 to 214.
			return new Rectangle(Width - mUnitWidth, 0, SplitterWidth, Height);
		}
		#endregion

	}
}
