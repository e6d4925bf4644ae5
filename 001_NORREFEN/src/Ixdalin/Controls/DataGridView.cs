namespace NORREFEN.Ixdalin.Controls
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	using NORREFEN;
    using System.Collections.ObjectModel;

    /// <summary>
    /// A DataGridView control to view and edit values.
    /// </summary>
	public partial class DataGridView
	{
		/// <summary>
		/// Gets or sets the position of the content within the row header. 
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the position of the content within the row header.")]
		[DefaultValue(DataGridViewContentAlignment.MiddleCenter)]
		public DataGridViewContentAlignment RowHeaderAlignment
		{
			get
			{
				// The alignment is stored only in the inner grid's default style, so there is no
				// separate field to keep in sync.
				return mRootControl.RowHeadersDefaultCellStyle.Alignment;
			}
			set
			{
				if (mRootControl.RowHeadersDefaultCellStyle.Alignment != value)
				{
					OnPropertyChanging("RowHeaderAlignment");
					mRootControl.RowHeadersDefaultCellStyle.Alignment = value;
					OnPropertyChanged("RowHeaderAlignment");
				}
			}
		}

		/// <summary>
		/// Gets or sets the background color of a row header cell.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the background color of a row header cell.")]
		[DefaultValue(typeof(Color), "Control")]
		public Color RowHeaderBackColor
		{
			get
			{
				return mRootControl.RowHeadersDefaultCellStyle.BackColor;
			}
			set
			{
				if (mRootControl.RowHeadersDefaultCellStyle.BackColor != value)
				{
					OnPropertyChanging("RowHeaderBackColor");
					mRootControl.RowHeadersDefaultCellStyle.BackColor = value;
					// Row header cells that already exist may carry their own style BackColor,
					// which overrides the default style. Each row is therefore updated explicitly.
					// Rows added later take the default.
					foreach (DataGridViewRow row in mRootControl.Rows)
					{
						row.HeaderCell.Style.BackColor = value;
					}
					OnPropertyChanged("RowHeaderBackColor");
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the font style of a row header if the row contains a selected cell. 
		/// </summary>
		[Category("Appearance")]
		[Description("Gets or sets the font style of a row header if the row contains a selected cell.")]
		[DefaultValue(FontStyle.Bold)]
		public FontStyle RowHeadersSelectedCellStyle
		{
			get
			{
				return mRootControl.RowHeadersSelectedCellStyle;
			}
			set
			{
				if (mRootControl.RowHeadersSelectedCellStyle != value)
				{
					OnPropertyChanging("RowHeadersSelectedCellStyle");
					// The selected-row font style lives on the inner grid, and this property only
					// forwards it.
					mRootControl.RowHeadersSelectedCellStyle = value;
					OnPropertyChanged("RowHeadersSelectedCellStyle");
				}
			}
		}

		/// <summary>
		/// Gets the width, in pixels, of the column that contains the row headers.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets the width, in pixels, of the column that contains the row headers.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int RowHeadersWidth
		{
			get
			{
				// This is read-only and mirrors the inner grid. The designer does not serialise
				// it, since the width comes from the inner control.
				return mRootControl.RowHeadersWidth;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating how row heights are determined. 
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets a value indicating how row heights are determined (DataGridView.AutoSizeRowsMode).")]
		[DefaultValue(DataGridViewAutoSizeRowsMode.None)]
		public DataGridViewAutoSizeRowsMode AutoSizeRowsMode
		{
			get
			{
				return mAutoSizeRowsMode;
			}
			set
			{
				if (mAutoSizeRowsMode != value)
				{
					OnPropertyChanging("AutoSizeRowsMode");
					{
						mAutoSizeRowsMode = value;
						// While AutoSizeRowsFill is true, the new mode is only stored. The inner
						// grid picks it up when fill is switched off again.
						if (!mAutoSizeRowsFill)
						{
							mRootControl.AutoSizeRowsMode = value;
						}
					}
					OnPropertyChanged("AutoSizeRowsMode");
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the height of the rows is adjusted to fit the available space of the datagridview. If set to true the property AutoSizeRowsMode will be ignored.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets a value indicating whether the height of the rows is adjusted to fit the available space of the datagridview. If set to true the property AutoSizeRowsMode will be ignored.")]
		[DefaultValue(false)]
		public bool AutoSizeRowsFill
		{
			get
			{
				return mAutoSizeRowsFill;
			}
			set
			{
				if (mAutoSizeRowsFill != value)
				{
					OnPropertyChanging("AutoSizeRowsFill");
					{
						mAutoSizeRowsFill = value;
						if (mAutoSizeRowsFill)
						{
							// With rows stretched to fill the visible height, nothing can overflow
							// vertically, so only the vertical scroll bar flag is removed.
							// Horizontal scrolling is left unchanged.
							mRootControl.ScrollBars &= (~ScrollBars.Vertical);
						}
						else
						{
							mRootControl.ScrollBars |= ScrollBars.Vertical;
						}

						// While fill mode is on, the inner grid's own row autosizing is forced to
						// None, because AutoResizeRows sets the heights itself. mAutoSizeRowsMode
						// still holds the caller's mode, so switching fill off here restores it.
						mRootControl.AutoSizeRowsMode = mAutoSizeRowsFill ? DataGridViewAutoSizeRowsMode.None : mAutoSizeRowsMode;

						// Row heights are recomputed after the scroll bar and autosize mode have
						// changed, because both affect the space the rows are fitted into.
						AutoResizeRows();
					}
					OnPropertyChanged("AutoSizeRowsFill");
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the control ensures that the operation point is in view.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets a value indicating whether the control ensures that the operation point is in view.")]
		[DefaultValue(true)]
		public bool AutoScrollToOperationPoint
		{
			get
			{
				return mAutoScrollToOperationPoint;
			}
			set
			{
				// This property raises no PropertyChanging or PropertyChanged events, unlike the
				// other properties here. Turning it on scrolls to the operation point at once.
				// Turning it off does not scroll.
				if (mAutoScrollToOperationPoint != value)
				{
					mAutoScrollToOperationPoint = value;
					if (mAutoScrollToOperationPoint)
					{
						ScrollToOperationPoint();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the operation point is activated.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets a value indicating whether the operation point is activated.")]
		[DefaultValue(false)]
		public bool OperationPoint
		{
			get
			{
				return mOperationPoint;
			}
			set
			{
				if (mOperationPoint != value)
				{
					OnPropertyChanging("OperationPoint");
					{
						mOperationPoint = value;
						// SetOperationPoint runs for both on and off, so switching off also
						// updates the marked cells.
						SetOperationPoint();
					}
					OnPropertyChanged("OperationPoint");
				}
			}
		}

		/// <summary>
		/// Gets the upper left corner of the operation point.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Point OperationPointStart
		{
			get
			{
				return mOperationPointStart;
			}
		}

		/// <summary>
		/// Gets the bottom right corner of the operation point.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Point OperationPointEnd
		{
			get
			{
				return mOperationPointEnd;
			}
		}

		/// <summary>
		/// Gets or sets the operation point of the x-axis.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the operation point of the x-axis.")]
		[RefreshProperties(RefreshProperties.All)]
		public double XAxisOperationPoint
		{
			get
			{
				return mXAxisOperationPoint;
			}
			set
			{
				if (mXAxisOperationPoint != value)
				{
					OnPropertyChanging("XAxisOperationPoint");
					{
						// Assigning an axis coordinate switches the operation point on as a side
						// effect. This goes through the field, so no OperationPoint change
						// notification is raised for it.
						mOperationPoint = true;
						mXAxisOperationPoint = value;
						SetOperationPoint();
					}
					OnPropertyChanged("XAxisOperationPoint");
				}
			}
		}

		/// <summary>
		/// Gets or sets the operation point of the y-axis.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the operation point of the y-axis.")]
		[RefreshProperties(RefreshProperties.All)]
		public double YAxisOperationPoint
		{
			get
			{
				return mYAxisOperationPoint;
			}
			set
			{
				if (mYAxisOperationPoint != value)
				{
					OnPropertyChanging("YAxisOperationPoint");
					{
						// Same as the x-axis: setting a y coordinate enables the operation point
						// without an OperationPoint notification.
						mOperationPoint = true;
						mYAxisOperationPoint = value;
						SetOperationPoint();
					}
					OnPropertyChanged("YAxisOperationPoint");
				}
			}
		}

		/// <summary>
		/// Gets or sets the drawing style of the operation point.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the drawing style of the operation point.")]
		[DefaultValue(OperationPointStyles.Rectangle)]
		public OperationPointStyles OperationPointStyle
		{
			get
			{
				return mOperationPointStyle;
			}
			set
			{
				if (mOperationPointStyle != value)
				{
					OnPropertyChanging("OperationPointStyle");
					{
						mOperationPointStyle = value;
						// A new style can cover a different cell area, so the point is recomputed
						// before the repaint.
						SetOperationPoint();
						mRootControl.Invalidate();
					}
					OnPropertyChanged("OperationPointStyle");
				}
			}
		}

		/// <summary>
		/// Gets or sets a percentage value that defines when the operation point is extended to other cells.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets a percentage value that defines when the operation point is extended to other cells.")]
		[DefaultValue(50)]
		public int OperationPointHopping
		{
			get
			{
				return mOperationPointHopping;
			}
			set
			{
				if (mOperationPointHopping != value)
				{
					OnPropertyChanging("OperationPointHopping");
					{
						// Changing the hopping percentage also enables the operation point
						// implicitly.
						mOperationPoint = true;
						// The value is clamped to 0..100 and kept as a fraction for the hit
						// calculation. For example, 75 becomes 0.75, and 150 is stored as 100,
						// which becomes 1.0. The equality check above compares the unclamped
						// input, so setting 150 again while 100 is stored runs this block again.
						mOperationPointHopping = MathExtensions.Clamp(value, 0, 100);
						mOperationPointHoppingPercent = mOperationPointHopping / 100d;
						SetOperationPoint();
					}
					OnPropertyChanged("OperationPointHopping");
				}
			}
		}

		/// <summary>
		/// Gets or sets the color to mark the operation point.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the color to mark the operation point.")]
		[DefaultValue(typeof(Color), "Red")]
		public Color OperationPointColor
		{
			get
			{
				return mOperationPointColor;
			}
			set
			{
				if (mOperationPointColor != value)
				{
					OnPropertyChanging("OperationPointColor");
					{
						mOperationPointColor = value;
						// Colour only affects painting, so a repaint is enough and the operation
						// point is not recomputed.
						mRootControl.Invalidate();
					}
					OnPropertyChanged("OperationPointColor");
				}
			}
		}

		/// <summary>
		/// Gets or sets the color to mark fixed operation points.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the color to mark fixed operation points.")]
		[DefaultValue(typeof(Color), "Green")]
		public Color OperationPointFixedColor
		{
			get
			{
				return mOperationPointFixedColor;
			}
			set
			{
				if (mOperationPointFixedColor != value)
				{
					OnPropertyChanging("OperationPointFixedColor");
					{
						mOperationPointFixedColor = value;
						mRootControl.Invalidate();
					}
					OnPropertyChanged("OperationPointFixedColor");
				}
			}
		}

		/// <summary>
		/// Gets or sets the thickness to mark the operation point when rectangle or a reticle style is used. 
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the thickness to mark the operation point when rectangle or a reticle style is used.")]
		[DefaultValue(1)]
		public int OperationPointThickness
		{
			get
			{
				return mOperationPointThickness;
			}
			set
			{
				if (mOperationPointThickness != value)
				{
					OnPropertyChanging("OperationPointThickness");
					{
						mOperationPointThickness = value;
						mRootControl.Invalidate();
					}
					OnPropertyChanged("OperationPointThickness");
				}
			}
		}

		/// <summary>
		/// Gets or sets the radius to mark the operation point when a point style is used. 
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the radius to mark the operation point when a point style is used.")]
		[DefaultValue(5)]
		public int OperationPointRadius
		{
			get
			{
				return mOperationPointRadius;
			}
			set
			{
				if (mOperationPointRadius != value)
				{
					OnPropertyChanging("OperationPointRadius");
					{
						mOperationPointRadius = value;
						mRootControl.Invalidate();
					}
					OnPropertyChanged("OperationPointRadius");
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the fixed operation points.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal Collection<FixedOperationPoint> FixedOperationPoints
		{
			get
			{
				return mFixedOperationPoints;
			}
			set
			{
				// This is a reference comparison. Adding to or removing from the current
				// collection does not pass this check, so SetOperationPoint is not rerun for those
				// changes.
				if (mFixedOperationPoints != value)
				{
					OnPropertyChanging("FixedOperationPoints");
					{
						mFixedOperationPoints = value;
						SetOperationPoint();
					}
					OnPropertyChanged("FixedOperationPoints");
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the display format of the x-axis.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the display format of the x-axis.")]
		[DefaultValue(typeof(ValueObjectTypes), "Decimal")]
		public ValueObjectTypes XAxisFormat
		{
			get
			{
				return mRootControl.XAxisFormat;
			}
			set
			{
				if (mRootControl.XAxisFormat != value)
				{
					OnPropertyChanging("XAxisFormat");
					{
						mRootControl.XAxisFormat = value;
						// Only the axis header presentation changes here, so existing columns are
						// kept (false). Compare the full rebuild with true after Columns.Clear for
						// value-format changes.
						CreateColumns(false);
					}
					OnPropertyChanged("XAxisFormat");
				}
			}
		}

		/// <summary>
		/// Gets or sets the display format of the y-axis.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the display format of the y-axis.")]
		[DefaultValue(typeof(ValueObjectTypes), "Decimal")]
		public ValueObjectTypes YAxisFormat
		{
			get
			{
				return mRootControl.YAxisFormat;
			}
			set
			{
				if (mRootControl.YAxisFormat != value)
				{
					OnPropertyChanging("YAxisFormat");
					{
						mRootControl.YAxisFormat = value;
						// Same as for the x-axis: the y-axis format affects row headers only, so
						// rows are refreshed without clearing them first.
						CreateRows(false);
					}
					OnPropertyChanged("YAxisFormat");
				}
			}
		}

		/// <summary>
		/// Gets or sets the display format.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the display format.")]
		[DefaultValue(typeof(ValueObjectTypes), "Decimal")]
		public ValueObjectTypes Format
		{
			get
			{
				return mFormat;
			}
			set
			{
				if (mFormat != value)
				{
					// A handler of FormatChanging can veto the change. When cancelled, mFormat
					// stays as it was and no property notifications are raised.
					FormatChangingEventArgs args = new FormatChangingEventArgs(mFormat, value);
					OnFormatChanging(args);
					if (!args.Cancel)
					{
						OnPropertyChanging("Format");
						{
							mFormat = value;
							// ClearingColumns is raised only for the duration of Columns.Clear, so
							// code reacting to column removal can tell a full rebuild apart from a
							// user or caller removing a column. The flag must be reset before
							// CreateColumns, which adds columns again.
							ClearingColumns = true;
							mRootControl.Columns.Clear();
							ClearingColumns = false;
							// The columns are rebuilt from scratch and then the cells are created,
							// because the column type depends on Format. Cells can only be filled
							// once their columns exist.
							CreateColumns(true);
							CreateCells();
						}
						OnPropertyChanged("Format");
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the x-axis is edited using a text box.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets a value indicating whether the x-axis is edited using a text box.")]
		[DefaultValue(false)]
		public bool XAxisTextFormat
		{
			get
			{
				return mRootControl.XAxisTextFormat;
			}
			set
			{
				if (mRootControl.XAxisTextFormat != value)
				{
					OnPropertyChanging("XAxisTextFormat");
					{
						mRootControl.XAxisTextFormat = value;
						CreateColumns(false);
					}
					OnPropertyChanged("XAxisTextFormat");
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the y-axis is edited using a text box.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets a value indicating whether the y-axis is edited using a text box.")]
		[DefaultValue(false)]
		public bool YAxisTextFormat
		{
			get
			{
				return mRootControl.YAxisTextFormat;
			}
			set
			{
				if (mRootControl.YAxisTextFormat != value)
				{
					OnPropertyChanging("YAxisTextFormat");
					{
						mRootControl.YAxisTextFormat = value;
						CreateRows(false);
					}
					OnPropertyChanged("YAxisTextFormat");
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the value is edited using a textbox.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets a value indicating whether the value is edited using a textbox.")]
		[DefaultValue(false)]
		public bool TextFormat
		{
			get
			{
				return mTextFormat;
			}
			set
			{
				if (mTextFormat != value)
				{
					OnPropertyChanging("TextFormat");
					{
						mTextFormat = value;
						// A text/numeric switch changes the column type, so the same full
						// clear-and-rebuild sequence as for Format is needed.
						ClearingColumns = true;
						mRootControl.Columns.Clear();
						ClearingColumns = false;
						CreateColumns(true);
						CreateCells();
					}
					OnPropertyChanged("TextFormat");
				}
			}
		}

		/// <summary>
		/// Gets or sets the increment that the x-axis is increased or decreased.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the increment that the x-axis is increased or decreased.")]
		[DefaultValue(0d)]
		public double XAxisIncrement
		{
			get
			{
				return mXAxisIncrement;
			}
			set
			{
				if (mXAxisIncrement != value)
				{
					OnPropertyChanging("XAxisIncrement");
					{
						// The increment is only stored and nothing is redrawn, because it affects
						// editing steps, not what is shown.
						mXAxisIncrement = value;
					}
					OnPropertyChanged("XAxisIncrement");
				}
			}
		}

		/// <summary>
		/// Gets or sets the increment that the y-axis is increased or decreased.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the increment that the y-axis is increased or decreased.")]
		[DefaultValue(0d)]
		public double YAxisIncrement
		{
			get
			{
				return mYAxisIncrement;
			}
			set
			{
				if (mYAxisIncrement != value)
				{
					OnPropertyChanging("YAxisIncrement");
					{
						mYAxisIncrement = value;
					}
					OnPropertyChanged("YAxisIncrement");
				}
			}
		}

		/// <summary>
		/// Gets or sets the increment that the value of one cell is increased or decreased.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the increment that the value of one cell is increased or decreased.")]
		[DefaultValue(0d)]
		public double Increment
		{
			get
			{
				return mIncrement;
			}
			set
			{
				if (mIncrement != value)
				{
					OnPropertyChanging("Increment");
					{
						mIncrement = value;
					}
					OnPropertyChanged("Increment");
				}
			}
		}

		/// <summary>
		/// Gets or sets the number of decimal places at the x-axis.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the number of decimal places at the x-axis.")]
		[DefaultValue(0)]
		public int XAxisDecimalPlaces
		{
			get
			{
				return mXAxisDecimalPlaces;
			}
			set
			{
				if (mXAxisDecimalPlaces != value)
				{
					OnPropertyChanging("XAxisDecimalPlaces");
					{
						mXAxisDecimalPlaces = value;
						// Decimal places on the axes only change how headers are painted, so
						// invalidating is enough and no rows or columns are rebuilt.
						mRootControl.Invalidate();
					}
					OnPropertyChanged("XAxisDecimalPlaces");
				}
			}
		}

		/// <summary>
		/// Gets or sets the number of decimal places at the y-axis.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the number of decimal places at the y-axis.")]
		[DefaultValue(0)]
		public int YAxisDecimalPlaces
		{
			get
			{
				return mYAxisDecimalPlaces;
			}
			set
			{
				if (mYAxisDecimalPlaces != value)
				{
					OnPropertyChanging("YAxisDecimalPlaces");
					{
						mYAxisDecimalPlaces = value;
						mRootControl.Invalidate();
					}
					OnPropertyChanged("YAxisDecimalPlaces");
				}
			}
		}

		/// <summary>
		/// Gets or sets the number of decimal places.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the number of decimal places.")]
		[DefaultValue(0)]
		public int DecimalPlaces
		{
			get
			{
				return mDecimalPlaces;
			}
			set
			{
				if (mDecimalPlaces != value)
				{
					OnPropertyChanging("DecimalPlaces");
					{
						mDecimalPlaces = value;
						// Only numeric columns have decimal places. Text columns are skipped, and
						// the value is still stored for columns created later.
						foreach (DataGridViewColumn column in mRootControl.Columns)
						{
							DataGridViewNumericBoxColumn numericColumn = column as DataGridViewNumericBoxColumn;
							if (numericColumn != null)
							{
								numericColumn.DecimalPlaces = mDecimalPlaces;
							}
						}
					}
					OnPropertyChanged("DecimalPlaces");
				}
			}
		}

		/// <summary>
		/// Gets or sets the maximum number of characters the user can type into the text box control at the x-axis if XAxisTextFormat is active.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the maximum number of characters the user can type into the text box control at the x-axis if XAxisTextFormat is active.")]
		[DefaultValue((int)short.MaxValue)]
		public int XAxisMaxLength
		{
			get
			{
				return mRootControl.XAxisMaxLength;
			}
			set
			{
				if (mRootControl.XAxisMaxLength != value)
				{
					OnPropertyChanging("XAxisMaxLength");
					{
						// The maximum length is forwarded to the inner grid, which applies it when
						// an axis text box is edited.
						mRootControl.XAxisMaxLength = value;
					}
					OnPropertyChanged("XAxisMaxLength");
				}
			}
		}

		/// <summary>
		/// Gets or sets the maximum number of characters the user can type into the text box control at the y-axis if YAxisTextFormat is active.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the maximum number of characters the user can type into the text box control at the y-axis if YAxisTextFormat is active.")]
		[DefaultValue((int)short.MaxValue)]
		public int YAxisMaxLength
		{
			get
			{
				return mRootControl.YAxisMaxLength;
			}
			set
			{
				if (mRootControl.YAxisMaxLength != value)
				{
					OnPropertyChanging("YAxisMaxLength");
					{
						mRootControl.YAxisMaxLength = value;
					}
					OnPropertyChanged("YAxisMaxLength");
				}
			}
		}

		/// <summary>
		/// Gets or sets the maximum number of characters the user can type into the text box control if TextFormat is active.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the maximum number of characters the user can type into the text box control if TextFormat is active.")]
		[DefaultValue((int)short.MaxValue)]
		public int MaxLength
		{
			get
			{
				return mMaxLength;
			}
			set
			{
				if (mMaxLength != value)
				{
					OnPropertyChanging("MaxLength");
					{
						mMaxLength = value;
						// MaxLength is applied when columns are created, so every column is
						// rebuilt to carry the new length.
						ClearingColumns = true;
						mRootControl.Columns.Clear();
						ClearingColumns = false;
						CreateColumns(true);
						CreateCells();
					}
					OnPropertyChanged("MaxLength");
				}
			}
		}

		/// <summary>
		/// Gets or sets the minimum value of the x-axis (hard-limit).
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the minimum value of the x-axis (hard-limit).")]
		[DefaultValue(Double.MinValue)]
		public double XAxisMinimum
		{
			get
			{
				return mXAxisMinimum;
			}
			set
			{
				if (mXAxisMinimum != value)
				{
					OnPropertyChanging("XAxisMinimum");
					{
						mXAxisMinimum = value;
						// A changed limit value passes true, while colour and blink changes pass
						// false to the same SetLimit methods.
						SetLimitX(true);
					}
					OnPropertyChanged("XAxisMinimum");
				}
			}
		}

		/// <summary>
		/// Gets or sets the minimum value of the y-axis (hard-limit).
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the minimum value of the y-axis (hard-limit).")]
		[DefaultValue(0d)]
		public double YAxisMinimum
		{
			get
			{
				return mYAxisMinimum;
			}
			set
			{
				if (mYAxisMinimum != value)
				{
					OnPropertyChanging("YAxisMinimum");
					{
						mYAxisMinimum = value;
						// Changing the y-axis lower bound reapplies the y-axis limits.
						SetLimitY(true);
					}
					OnPropertyChanged("YAxisMinimum");
				}
			}
		}

		/// <summary>
		/// Gets or sets the minimum value (hard-limit).
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the minimum value (hard-limit).")]
		[DefaultValue(0d)]
		public double Minimum
		{
			get
			{
				return mMinimum;
			}
			set
			{
				if (mMinimum != value)
				{
					OnPropertyChanging("Minimum");
					{
						mMinimum = value;
						// Changing the value lower bound reapplies the value limits.
						SetLimit(true);
					}
					OnPropertyChanged("Minimum");
				}
			}
		}

		/// <summary>
		/// Gets or sets the minimum color of alarm.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the minimum color of alarm.")]
		[DefaultValue(typeof(Color), "Red")]
		public Color MinimumColor
		{
			get
			{
				return mMinimumColor;
			}
			set
			{
				if (mMinimumColor != value)
				{
					OnPropertyChanging("MinimumColor");
					{
						mMinimumColor = value;
						// The alarm colour is shared by the x-axis, the y-axis and the values, so
						// all three limit sets are refreshed.
						SetLimitX(false);
						SetLimitY(false);
						SetLimit(false);
					}
					OnPropertyChanged("MinimumColor");
				}
			}
		}

		/// <summary>
		/// Gets or sets the maximum value of the x-axis (hard-limit).
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the maximum value of the x-axis (hard-limit).")]
		[DefaultValue(Double.MaxValue)]
		public double XAxisMaximum
		{
			get
			{
				return mXAxisMaximum;
			}
			set
			{
				if (mXAxisMaximum != value)
				{
					OnPropertyChanging("XAxisMaximum");
					{
						mXAxisMaximum = value;
						// Changing the x-axis upper bound reapplies the x-axis limits.
						SetLimitX(true);
					}
					OnPropertyChanged("XAxisMaximum");
				}
			}
		}

		/// <summary>
		/// Gets or sets the maximum value of the y-axis (hard-limit).
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the maximum value of the y-axis (hard-limit).")]
		[DefaultValue(100d)]
		public double YAxisMaximum
		{
			get
			{
				return mYAxisMaximum;
			}
			set
			{
				if (mYAxisMaximum != value)
				{
					OnPropertyChanging("YAxisMaximum");
					{
						mYAxisMaximum = value;
						// The y-axis hard limit is reapplied when its upper bound changes.
						SetLimitY(true);
					}
					OnPropertyChanged("YAxisMaximum");
				}
			}
		}

		/// <summary>
		/// Gets or sets the maximum value (hard-limit).
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the maximum value (hard-limit).")]
		[DefaultValue(100d)]
		public double Maximum
		{
			get
			{
				return mMaximum;
			}
			set
			{
				if (mMaximum != value)
				{
					OnPropertyChanging("Maximum");
					{
						mMaximum = value;
						// Maximum is a hard limit, so cell limit state is reapplied with true, as
						// for Minimum.
						SetLimit(true);
					}
					OnPropertyChanged("Maximum");
				}
			}
		}

		/// <summary>
		/// Gets or sets the maximum color of alarm.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the maximum color of alarm.")]
		[DefaultValue(typeof(Color), "Red")]
		public Color MaximumColor
		{
			get
			{
				return mMaximumColor;
			}
			set
			{
				if (mMaximumColor != value)
				{
					OnPropertyChanging("MaximumColor");
					{
						mMaximumColor = value;
						// The maximum alarm colour is shared like the minimum colour, so all three
						// areas are refreshed.
						SetLimitX(false);
						SetLimitY(false);
						SetLimit(false);
					}
					OnPropertyChanged("MaximumColor");
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the color spectrum is visible.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets a value indicating whether the color spectrum is visible.")]
		[DefaultValue(false)]
		public bool ShowColorSpectrum
		{
			get
			{
				return mShowColorSpectrum;
			}
			set
			{
				if (mShowColorSpectrum != value)
				{
					OnPropertyChanging("ShowColorSpectrum");
					{
						mShowColorSpectrum = value;
						// Only painting changes here, so the grid is invalidated without
						// rebuilding cells.
						mRootControl.Invalidate();
					}
					OnPropertyChanged("ShowColorSpectrum");
				}
			}
		}

		/// <summary>
		/// Gets or sets the color spectrum of the value.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the color spectrum of the value.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public LinearGradientBrush ColorSpectrum
		{
			get
			{
				return mColorSpectrum;
			}
			set
			{
				// This is a reference comparison. Changing colours on the brush that is already
				// assigned and assigning it again does not pass this check, so nothing is
				// invalidated.
				if (mColorSpectrum != value)
				{
					OnPropertyChanging("ColorSpectrum");
					{
						mColorSpectrum = value;
						// When the spectrum is set to null, InterpolateColor keeps whatever
						// delegate was chosen for the previous brush. Only a non-null brush
						// changes the interpolation method.
						if (mColorSpectrum != null)
						{
							try
							{
								// Reading InterpolationColors from a LinearGradientBrush that has
								// no multi-colour blend throws in GDI+, so the read itself is the
								// test. A brush with interpolation colours uses the interpolation
								// lookup. Any exception drops to the catch and selects linear
								// interpolation between the brush's two end colours.
								if (mColorSpectrum.InterpolationColors != null)
								{
									InterpolateColor = InterpolateColorInterpolation;
								}
							}
							catch
							{
								InterpolateColor = InterpolateColorLinear;
							}
						}
						mRootControl.Invalidate();
					}
					OnPropertyChanged("ColorSpectrum");
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the hard limit is blinking.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets a value indicating whether the hard limit is blinking.")]
		[DefaultValue(true)]
		public bool HardLimitBlinking
		{
			get
			{
				return mHardLimitBlinking;
			}
			set
			{
				if (mHardLimitBlinking != value)
				{
					OnPropertyChanging("HardLimitBlinking");
					{
						mHardLimitBlinking = value;
						// Blinking applies to x-axis, y-axis and value limits alike, so all three
						// are reapplied.
						SetLimitX(false);
						SetLimitY(false);
						SetLimit(false);
					}
					OnPropertyChanged("HardLimitBlinking");
				}
			}
		}

		/// <summary>
		/// Gets or sets the number of times a cell blinks.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the number of times a cell blinks.")]
		[DefaultValue(3)]
		public int HardLimitBlinkCount
		{
			get
			{
				return mHardLimitBlinkCount;
			}
			set
			{
				if (mHardLimitBlinkCount != value)
				{
					OnPropertyChanging("HardLimitBlinkCount");
					{
						mHardLimitBlinkCount = value;
						// The new count must reach all three limit areas, so each is reapplied.
						SetLimitX(false);
						SetLimitY(false);
						SetLimit(false);
					}
					OnPropertyChanged("HardLimitBlinkCount");
				}
			}
		}
		private bool HardLimitBlinkCountHasValue
		{
			get
			{
				// A count of zero or below is treated as no count at all, not as zero blinks.
				return mHardLimitBlinkCount > 0;
			}
		}

		/// <summary>
		/// Gets or sets the color of the up arrow indicating a value change.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the color of the up arrow indicating a value change.")]
		[DefaultValue(typeof(Color), "Red")]
		public Color ArrowUpColor
		{
			get
			{
				return mArrowUpColor;
			}
			set
			{
				if (mArrowUpColor != value)
				{
					OnPropertyChanging("ArrowUpColor");
					{
						mArrowUpColor = value;
						// The arrow colour is only used when painting, so invalidating is
						// sufficient.
						mRootControl.Invalidate();
					}
					OnPropertyChanged("ArrowUpColor");
				}
			}
		}

		/// <summary>
		/// Gets or sets the color of the down arrow indicating a value change.
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the color of the down arrow indicating a value change.")]
		[DefaultValue(typeof(Color), "Blue")]
		public Color ArrowDownColor
		{
			get
			{
				return mArrowDownColor;
			}
			set
			{
				if (mArrowDownColor != value)
				{
					OnPropertyChanging("ArrowDownColor");
					{
						mArrowDownColor = value;
						mRootControl.Invalidate();
					}
					OnPropertyChanged("ArrowDownColor");
				}
			}
		}

		/// <summary>
		/// Gets or sets the low value of alarm of the x-axis (soft-limit).
		/// </summary>
		[Category("UI Control")]
		[Description("Gets or sets the low value of alarm of the x-axis (soft-limit).")]
		public double XAxisAlarmLow
		{
			get
			{
				return mXAxisAlarmLow;
			}
			set
			{
				if (mXAxisAlarmLow != value)
				{
					OnPropertyChanging("XAxisAlarmLow");
					{
						mXAxisAlarmLow = value;
						// The soft low alarm of the x-axis is applied through the same path as the
						// x-axis hard limits.
						SetLimitX(true);
					}
					OnPropertyChanged("XAxisAlarmLow");
				}
			}
		}
	}
}
