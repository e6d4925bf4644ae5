/*
 * Draws an unsigned value as a grid of colored bit cells, or as a column of cells with description
 * text. The Value setter saves the old value in mValueTemp, and each repaint compares old and new
 * bits to count transitions into the off state; those counts pick ColorOffAgain. Every paint also
 * rebuilds mListBitIndex and the cell sizes, which GetActualBit reuses to find the bit under the
 * mouse for tooltips. The per-bit BitDescriptions list is kept at exactly Bit entries. It is
 * replaced by the wizard or by a .bld file import, each inside a designer transaction when a
 * designer is present.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using NORREFEN.Ixdalin.Designer;
using NORREFEN.Controls;

namespace NORREFEN.Ixdalin.Controls
{
    [Serializable]
    [Designer(typeof(ControlDesigner))]
    public class BitField : HeaderedRaceConControl, ISupportDynamicActionList
    {
        /// <summary>
        /// One-based bit number of every cell drawn in the last paint, in drawing order. Horizontal
        /// layout stores the highest bit first (mBit - i), vertical layout stores ascending numbers
        /// (i + 1). Hidden cells are left out, so a list position is a cell position, not a bit
        /// number.
        /// </summary>
        private readonly List<int> mListBitIndex = new List<int>();
        /// <summary>
        /// Transition counters, one per bit, indexed by character position in the binary string (0
        /// = most significant). Paint and GetToolTip both use that scheme; for example, with 8
        /// bits, bit number 3 lives at index 8 - 3 = 5. The list is rebuilt with mBit zeros
        /// whenever Bit changes or the control loads.
        /// </summary>
        private readonly List<int> mListBitCounter = new List<int>();
        /// <summary>
        /// Number of cell rows in horizontal layout, ceil(visible bits / BitPerRow). For example,
        /// 10 shown bits at 8 per row give 2 rows.
        /// </summary>
        private int mRows;
        /// <summary>
        /// Cell width and height are set only inside paint and read by GetActualBit, so hit testing
        /// always reflects the most recent layout.
        /// </summary>
        private float mElementWidth;
        private float mElementHeight;
        private int currentRow = 0;
        /// <summary>
        /// Holds the table built by ImportData: rows copied from the file plus filler rows,
        /// renumbered to match the current bit count.
        /// </summary>
        private DataTable dtBits = null;
        /// <summary>
        /// Time of the last processed mouse move, used to refresh tooltips at most about every 100
        /// ms.
        /// </summary>
        private DateTime dtLastMove = DateTime.Now;
        [NonSerialized]
        private ToolStripItem TSIResetState;
        [NonSerialized]
        private ToolTip BitDescriptionTip;
        /// <summary>
        /// While true, ShowWizard returns at once, so a second wizard cannot open on top of the
        /// first.
        /// </summary>
        private bool mInWizard;

        // properties
        private bool mShowAllBits;
        private bool mDefaultOnValue = true;
        /// <summary>
        /// Value as of the last counted change. The Value setter, paint and ResetState update it,
        /// and paint compares it with mValue to find bits that flipped.
        /// </summary>
        private ulong mValueTemp;
        private ulong mValue;
        private DrawingModes mSmoothingMode = DrawingModes.HighQuality;
        private byte mGlowAlpha = 50;
        private bool mBitZeroBased;
        private byte mBit = 8;
        /// <summary>
        /// Kept at least 1 by the setter, because paint and hit testing divide by it.
        /// </summary>
        private byte mBitPerRow = 8;
        private Color mColorOn = Color.Red;
        private Color mColorOffAgain = Color.Gold;
        private Color mColorOff = Color.OliveDrab;
        private BitDescriptionCollection mBitDescriptions = new BitDescriptionCollection();
        /// <summary>
        /// Height saved when switching to vertical layout and put back when switching to
        /// horizontal.
        /// </summary>
        private int OldHeight;
        private Orientation mOrientation = Orientation.Horizontal;
        private Color mDescriptionColor = Color.Black;
        private Color mNoDescriptionColor = Color.DarkGray;

        public BitField()
            : base(false)
        {
            // The tooltip is created here and disposed in Dispose; the mouse handlers check it for
            // null because Dispose clears it.
            this.BitDescriptionTip = new ToolTip();

            // Treating Bit Description Collection updates
            this.BitDescriptions.CollectionChanged += this.Update_CollectionChanged;

            // initial forwarding of the mouse events with registering for the display control
            ForwardMouseEvents(PanelContent);

            // init default menu/control context menu
            ContextMenuStrip = new BitFieldContextMenuStrip(this);
            // Menu item exposed through GetActionList. Dispose detaches ResetState from its Click
            // event, so it must be created after ContextMenuStrip is set up here.
            TSIResetState = Helper.CreateToolStripMenuItem("Reset state", ResetState);
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control"/> and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed members are released only on an explicit dispose; the finalizer path goes
            // straight to the base.
            if (disposing)
            {
                // disposing BitField
                if (this.BitDescriptionTip != null)
                {
                    this.BitDescriptionTip.Dispose();
                    this.BitDescriptionTip = null;
                }

                // revoke the events of the collection
                if (this.mBitDescriptions != null)
                {
                    // Detaching matters because the collection can come from the wizard and
                    // outlive this control; a handler left attached would keep the control
                    // reachable and repaint a disposed panel.
                    this.mBitDescriptions.CollectionChanged -= this.Update_CollectionChanged;
                }

                if (TSIResetState != null)
                {
                    TSIResetState.Click -= ResetState;
                    TSIResetState = null;
                }

                // The strip created in the constructor is owned here, so it is disposed and the
                // property cleared.
                this.ContextMenuStrip?.Dispose();
                this.ContextMenuStrip = null;

                // release the remaining mouse hooks
                BlockMouseEvents(PanelContent, true);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Default footprint of 256 by 52 pixels; vertical mode later makes the height equal the
        /// width.
        /// </summary>
        protected override Size DefaultSize => new Size(256, 52);

        /// <summary>
        /// Only an internal flag: changing it raises no events and does not repaint.
        /// </summary>
        internal bool InWizard
        {
            get => this.mInWizard;
            set
            {
                if (this.mInWizard == value)
                {
                    return;
                }
                this.mInWizard = value;
            }
        }

        /// <summary>
        /// Hides the inherited Panel from the property grid, designer serialization and
        /// IntelliSense.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Panel Panel => base.Panel;

        /// <summary>
        /// Chooses which digit counts as "on": 1 when true, 0 when false. A change resets all
        /// transition counters, so ColorOffAgain highlighting starts fresh under the new meaning.
        /// </summary>
        [Category("UI Control"), Description("Gets or sets the default on value."), DefaultValue(true)]
        public bool DefaultOnValue
        {
            get { return this.mDefaultOnValue; }
            set
            {
                if (this.mDefaultOnValue != value)
                {
                    this.OnPropertyChanging("DefaultOnValue");
                    this.mDefaultOnValue = value;
                    ClearCounter();
                    this.PanelContent.Invalidate();
                    this.OnPropertyChanged("DefaultOnValue");
                }
            }
        }

        /// <summary>
        /// When true, hidden bits are still drawn, in light gray (on) or dim gray (off), instead of
        /// being skipped.
        /// </summary>
        [Category("UI Control"), Description("Gets or sets the flag if all bits are shown."), DefaultValue(false)]
        public bool ShowAllBits
        {
            get { return mShowAllBits; }
            set
            {
                if (mShowAllBits != value)
                {
                    OnPropertyChanging("ShowAllBits");
                    mShowAllBits = value;
                    PanelContent.Invalidate();
                    OnPropertyChanged("ShowAllBits");
                }
            }
        }

        /// <summary>
        /// New values are dropped unless MeasurementStateType is Valid or Offline. An equal value
        /// returns before mValueTemp is touched, so a pending comparison is not lost. For example,
        /// 0b0110 followed by 0b0100 leaves mValueTemp at 0b0110 until paint has counted the
        /// flipped bit.
        /// </summary>
        [Category("UI Control"), Description("Gets or sets the actual value."), DefaultValue(typeof(ulong), "0")]
        public ulong Value
        {
            get { return this.mValue; }
            set
            {
                if (this.MeasurementStateType != MeasurementStateTypes.Valid && this.MeasurementStateType != MeasurementStateTypes.Offline)
                {
                    return;
                }

                if (this.mValue == value)
                {
                    return;
                }
                this.OnPropertyChanging("Value");
                this.mValueTemp = this.mValue;
                this.mValue = value;
                this.PanelContent.Invalidate();
                this.OnPropertyChanged("Value");
            }
        }

        [Category("UI Control"), Description("Gets or sets the drawing mode."), DefaultValue(typeof(DrawingModes), "HighQuality")]
        public DrawingModes DrawingMode
        {
            get { return mSmoothingMode; }
            set
            {
                if (mSmoothingMode != value)
                {
                    OnPropertyChanging("DrawingMode");
                    mSmoothingMode = value;
                    PanelContent.Invalidate();
                    OnPropertyChanged("DrawingMode");
                }
            }
        }

        [Category("UI Control"), Description("Gets or sets the glow alpha level."), DefaultValue((byte)50)]
        public byte GlowAlpha
        {
            get { return mGlowAlpha; }
            set
            {
                if (mGlowAlpha != value)
                {
                    OnPropertyChanging("GlowAlpha");
                    mGlowAlpha = value;
                    PanelContent.Invalidate();
                    OnPropertyChanged("GlowAlpha");
                }
            }
        }

        /// <summary>
        /// Changing the bit count resizes BitDescriptions to match and replaces every counter with
        /// zero, so earlier transition counts are lost.
        /// </summary>
        [Category("UI Control"), Description("Gets or sets the number of bits."), DefaultValue((byte)8)]
        public byte Bit
        {
            get { return mBit; }
            set
            {
                if (mBit != value)
                {
                    OnPropertyChanging("Bit");
                    mBit = value;
                    CheckDescriptionCollection();
                    mListBitCounter.Clear();
                    for (int i = 0; i < mBit; i++)
                    {
                        mListBitCounter.Add(0);
                    }
                    PanelContent.Invalidate();
                    OnPropertyChanged("Bit");
                }
            }
        }

        /// <summary>
        /// Values below 1 are clamped to 1 before comparison, so setting 0 when the current value
        /// is 1 changes nothing.
        /// </summary>
        [Category("UI Control"), Description("Gets or sets the bit-element of one row."), DefaultValue((byte)8)]
        public byte BitPerRow
        {
            get { return mBitPerRow; }
            set
            {
                if (value < 1)
                {
                    value = 1;
                }
                if (mBitPerRow != value)
                {
                    OnPropertyChanging("BitPerRow");
                    mBitPerRow = value;
                    PanelContent.Invalidate();
                    OnPropertyChanged("BitPerRow");
                }
            }
        }

        /// <summary>
        /// Only shifts the printed labels and tooltip numbers down by one; it repaints but raises
        /// no change notifications.
        /// </summary>
        [Category("UI Control"), Description("Gets or sets a value indicating whether the bits are displayed zero based."), DefaultValue(false)]
        public bool BitZeroBased {
            get { return mBitZeroBased; }
            set {
                if (mBitZeroBased == value)
                {
                    return;
                }
                mBitZeroBased = value;
                PanelContent.Invalidate();
            }
        }

        [Category("UI Control"), Description("Gets or sets the on color of a bit-element."), DefaultValue(typeof(Color), "Red")]
        public Color ColorOn {
            get { return mColorOn; }
            set {
                if (mColorOn != value)
                {
                    OnPropertyChanging("ColorOn");
                    mColorOn = value;
                    PanelContent.Invalidate();
                    OnPropertyChanged("ColorOn");
                }
            }
        }

        /// <summary>
        /// Fill for a bit that is currently off and whose transition counter is above zero.
        /// </summary>
        [Category("UI Control"), Description("Gets or sets the on color of a bit-element that has already the state \"OFF\" twice."), DefaultValue(typeof(Color), "Gold")]
        public Color ColorOffAgain
        {
            get { return mColorOffAgain; }
            set
            {
                if (mColorOffAgain != value)
                {
                    OnPropertyChanging("ColorOffAgain");
                    mColorOffAgain = value;
                    PanelContent.Invalidate();
                    OnPropertyChanged("ColorOffAgain");
                }
            }
        }

        [Category("UI Control"), Description("Gets or sets the off color of a bit-element."), DefaultValue(typeof(Color), "OliveDrab")]
        public Color ColorOff {
            get { return mColorOff; }
            set {
                if (mColorOff != value)
                {
                    OnPropertyChanging("ColorOff");
                    mColorOff = value;
                    PanelContent.Invalidate();
                    OnPropertyChanged("ColorOff");
                }
            }
        }

        /// <summary>
        /// The setter always raises the change events and repaints, even for the same instance.
        /// ImportData relies on this when it assigns the property to itself. Handlers move from the
        /// old collection to the new one, so only the current collection triggers repaints.
        /// </summary>
        [Category("UI Control"), Description("Gets or sets collection with description of bits."), Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(System.Drawing.Design.UITypeEditor)), DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public BitDescriptionCollection BitDescriptions
        {
            get { return this.mBitDescriptions; }
            set
            {
                this.OnPropertyChanging("BitDescriptions");
                // remove previous events
                if (this.mBitDescriptions != null)
                {
                    this.mBitDescriptions.CollectionChanged -= this.Update_CollectionChanged;
                }
                this.mBitDescriptions = value;
                // set events for new collection
                if (this.mBitDescriptions != null)
                {
                    this.mBitDescriptions.CollectionChanged += this.Update_CollectionChanged;
                }
                this.PanelContent.Invalidate();
                this.OnPropertyChanged("BitDescriptions");
            }
        }


        /// <summary>
        /// Switching to vertical stores the current height and makes the control square (height =
        /// width); switching back restores the stored height.
        /// </summary>
        [Category("UI Control"), Description("Gets or sets the orientation of the control."), DefaultValue(typeof(Orientation), "Horizontal")]
        public Orientation Orientation {
            get { return this.mOrientation; }
            set {
                if (this.mOrientation != value)
                {
                    this.OnPropertyChanging("Orientation");
                    this.mOrientation = value;
                    if (this.mOrientation == Orientation.Vertical)
                    {
                        this.OldHeight = base.Height;
                        base.Height = base.Width;
                    }
                    else if (this.mOrientation == Orientation.Horizontal)
                    {
                        base.Height = this.OldHeight;
                    }
                    this.PanelContent.Invalidate();
                    this.OnPropertyChanged("Orientation");
                }
            }
        }

        [Category("UI Control"), Description("Gets or sets the color of description."), DefaultValue(typeof(Color), "Black")]
        public Color DescriptionColor
        {
            get { return mDescriptionColor; }
            set
            {
                if (mDescriptionColor != value)
                {
                    OnPropertyChanging("DescriptionColor");
                    mDescriptionColor = value;
                    PanelContent.Invalidate();
                    OnPropertyChanged("DescriptionColor");
                }
            }
        }

        [Category("UI Control"), Description("Gets or sets the color of no-description."), DefaultValue(typeof(Color), "DarkGray")]
        public Color NoDescriptionColor {
            get { return mNoDescriptionColor; }
            set {
                if (mNoDescriptionColor != value) {
                    OnPropertyChanging("NoDescriptionColor");
                    mNoDescriptionColor = value;
                    PanelContent.Invalidate();
                    OnPropertyChanged("NoDescriptionColor");
                }
            }
        }

        /// <summary>
        /// Double click opens the description wizard, and so does the Return key in OnKeyDown.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e) {
            base.OnDoubleClick(e);
            ShowWizard();
        }

        /// <summary>
        /// Lets the user pick a .bld file. A read or deserialize failure is reported to the
        /// container with the exception message. A file that deserializes to another type gives
        /// null through the 'as' cast and imports nothing.
        /// </summary>
        void ImportBld() {
            using (OpenFileDialog openFileDialog = new OpenFileDialog()) {
                openFileDialog.Filter = "BitLed-Files (*.bld)|*.bld";
                if (openFileDialog.ShowDialog() == DialogResult.OK) {
                    BitLedData data = null;
                    try {
                        data = ReadFile(openFileDialog.FileName);
                    }
                    catch (Exception ex) {
                        SendMessageToContainer("This is not a valid file.", ex.Message, MessageBoxButtons.OK,
                            MessageBoxIcon.Hand);
                    }
                    if (data != null) {
                        ImportData(data);
                    }
                }
            }
        }

        /// <summary>
        /// Return opens the wizard and is marked handled before the base sees the key.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e) {
            if (e.KeyCode == Keys.Return) {
                ShowWizard();
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Paint is always hooked, but the mouse handlers only outside design mode, so tooltips
        /// never appear in the designer. Counters start at mBit zeros. Descriptions are only filled
        /// when the collection is empty, which keeps entries that were loaded or set before load.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.PanelContent.Paint += new PaintEventHandler(this.PanelContent_Paint);
            if (!DesignMode)
            {
                this.PanelContent.MouseMove += new MouseEventHandler(this.PanelContent_MouseMove);
                this.PanelContent.MouseLeave += new EventHandler(this.PanelContent_MouseLeave);
            }
            mListBitCounter.Clear();
            for (int i = 0; i < mBit; i++)
            {
                mListBitCounter.Add(0);
            }
            if (this.mBitDescriptions.Count == 0)
            {
                CheckDescriptionCollection();
            }
        }

        /// <summary>
        /// Any resize changes cell sizes, so the whole content is repainted.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            PanelContent.Invalidate();
        }

        /// <summary>
        /// Paint does nothing while Updating is set, so ending an update forces a repaint to catch
        /// up.
        /// </summary>
        public override void EndUpdate()
        {
            base.EndUpdate();
            this.PanelContent.Invalidate();
        }

        /// <summary>
        /// Builds tooltip text for the cell under point e. The bit number from GetActualBit is
        /// one-based: the description comes from entry number - 1 and the counter from index mBit -
        /// number. For example, with 8 bits and cell 3, that means description 2 and counter 5. A
        /// zero-based display prints the number minus one. Outside any cell the tooltip is hidden
        /// and an empty string is returned.
        /// </summary>
        private string GetToolTip(Point e)
        {
            int actualBitIndex = GetActualBit(e);

            string tooltip = string.Empty;
            if (actualBitIndex >= 0)
            {
                int configuredState = actualBitIndex;
                if (this.mBitZeroBased)
                {
                    configuredState--;
                }

                tooltip = "Bit: " + configuredState.ToString(System.Globalization.CultureInfo.InvariantCulture);

                if (this.mBitDescriptions != null)
                {
                    if (actualBitIndex <= this.mBitDescriptions.Count && this.mBitDescriptions[actualBitIndex-1].Description != null && this.mBitDescriptions[actualBitIndex-1].Description.Trim().Length > 0)
                    {
                        tooltip += "\nDescription: " + this.mBitDescriptions[actualBitIndex-1].Description;
                    }

                    if (this.mListBitCounter[this.mBit - actualBitIndex] > 0)
                    {
                        tooltip += "\nCounter: " + mListBitCounter[this.mBit - actualBitIndex].ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
            }
            else
            {
                this.BitDescriptionTip.Hide(this.PanelContent);
            }

            return tooltip;
        }

        /// <summary>
        /// Zeroes every counter but keeps the list length, so indexes stay valid for the current
        /// bit count.
        /// </summary>
        private void ClearCounter()
        {
            if (this.mListBitCounter != null)
            {
                for (int i = 0; i < this.mListBitCounter.Count; i++)
                {
                    this.mListBitCounter[i] = 0;
                }
            }
        }

        /// <summary>
        /// Turns a panel point into a one-based bit number using the last paint's cell sizes and
        /// mListBitIndex, or -1 when no cell is hit. Horizontal example: cells 32 by 20 with 8 per
        /// row, point (70, 25) gives column 2, row 1, list index 1 * 8 + 2 = 10.
        /// </summary>
        private int GetActualBit(Point e)
        {
            int actualX = (int)(e.X / mElementWidth);
            int actualY = (int)(e.Y / mElementHeight);
            int index = -1;

            if (this.mOrientation == Orientation.Horizontal)
            {
                if ((actualX + (actualY * this.mBitPerRow)) <= this.mListBitIndex.Count)
                {
                    index = (actualY * this.mBitPerRow) + actualX;
                }

                if (index >= 0 && index < this.mListBitIndex.Count)
                {
                    return mListBitIndex[index];
                }
                return -1;
            }

            // In vertical layout only the cell column counts; points further right than
            // mElementHeight, in the description area, return -1. The row comes from Y alone.
            if (e.X > mElementHeight)
            {
                return -1;
            }

            if (actualY >= 0 && actualY < this.mListBitIndex.Count)
            {
                return this.mListBitIndex[actualY];
            }
            return -1;
        }

        /// <summary>
        /// The method manages the mBitDescription collection of the Bitfield in regard of the bit count value.
        /// </summary>
        private void CheckDescriptionCollection()
        {
            while (this.mBitDescriptions.Count > mBit)
            {
                mBitDescriptions.RemoveAt(this.mBitDescriptions.Count - 1);
            }
            while (mBit > this.mBitDescriptions.Count)
            {
                mBitDescriptions.Add(new BitDescription());
            }
        }

        /// <summary>
        /// Overlays a vertical gradient on the whole client rectangle, from white at GlowAlpha to
        /// light gray at a third of it. For example, alpha 50 fades to 16 (integer division).
        /// </summary>
        private void DrawGlowEffect(Graphics g) {
            using (Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle, Color.FromArgb(this.mGlowAlpha, Color.White),
                                                                                   Color.FromArgb(this.mGlowAlpha / 3, Color.LightGray), System.Drawing.Drawing2D.LinearGradientMode.Vertical)) {
                g.FillRectangle(brush, this.ClientRectangle);
            }
        }

        /// <summary>
        /// Forwards message requests from the wizard to the hosting container.
        /// </summary>
        private void FrmWizardOnMessageBoxEvent(object sender, MessageBoxEventArgs messageBoxEventArgs)
        {
            SendMessageToContainer(messageBoxEventArgs);
        }

        /// <summary>
        /// Any add, remove or replace in the descriptions repaints, because visibility and text
        /// feed the layout.
        /// </summary>
        private void Update_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            this.PanelContent.Invalidate();
        }

        /// <summary>
        /// Click adapter for the menu item; it calls the public ResetState.
        /// </summary>
        void ResetState(object sender, EventArgs e) {
            ResetState();
        }

        /// <summary>
        /// Copies descriptions and visibility from a file table into the existing collection, row
        /// by row. A size mismatch only shows a non-blocking notice. For example, 10 file rows with
        /// 8 bits import the first 8, and 6 rows with 8 bits add 2 visible rows with empty
        /// descriptions.
        /// </summary>
        private void ImportData(BitLedData data)
        {
            if (data.BitLedDataTable.Rows.Count > mBitDescriptions.Count)
            {
                CustomMessageBox.ShowAsync(WindowTypes.InformationWindow, HeaderImages.Information, "There are too many bits defined inside the file. Only " + mBitDescriptions.Count.ToString(System.Globalization.CultureInfo.CurrentCulture) + " information about bits will be imported.", null, false, false);
            }
            if (data.BitLedDataTable.Rows.Count < mBitDescriptions.Count)
            {
                CustomMessageBox.ShowAsync(WindowTypes.InformationWindow, HeaderImages.Information, "There are not enough bits defined inside the file. Null information about additional bits will be added.", null, false, false);
            }
            // Clone copies only the schema, so dtBits starts empty and gets exactly one row per
            // current bit.
            dtBits = data.BitLedDataTable.Clone();
            for (int i = 0; i < this.mBitDescriptions.Count; i++)
            {
                if (i < data.BitLedDataTable.Rows.Count)
                {
                    // The file's bit numbers are overwritten with the position here, one-based
                    // unless BitZeroBased, in the source row before ImportRow copies it.
                    data.BitLedDataTable.Rows[i]["Bit Index"] = i + (this.BitZeroBased ? 0 : 1);
                    this.dtBits.ImportRow(data.BitLedDataTable.Rows[i]);
                }
                else
                {
                    DataRow row = this.dtBits.NewRow();
                    row["Bit Index"] = i + (this.BitZeroBased ? 0 : 1);
                    row["Visible"] = true;
                    this.dtBits.Rows.Add(row);
                }
            }

            if (dtBits != null)
            {
                int rowIndex = 0;
                foreach (DataRow row in dtBits.Rows)
                {
                    // Filler rows have no description value, so ToString yields an empty string
                    // for them.
                    this.mBitDescriptions[rowIndex].Description = row["Error Description"].ToString();
                    this.mBitDescriptions[rowIndex].Visible = (bool) row["Visible"];
                    rowIndex++;
                }
            }

            DesignerTransaction transaction = null;
            if(base.Designer != null)
            {
                transaction = base.Designer.CreateTransaction("Import Bitfield file");
            }
            // Assigning the collection to itself fires the setter's change events, so designer
            // serialization and repainting see the edited entries. The transaction groups this as
            // one undoable "Import Bitfield file" action.
            this.BitDescriptions = this.BitDescriptions;
            if(transaction != null)
            {
                transaction.Commit();
            }
       
        }

        /// <summary>
        /// Opens the file read-only, letting other readers share it; the stream is closed once
        /// deserialization returns or throws.
        /// </summary>
        private static BitLedData ReadFile(string fileName) {
            using (Stream stream = new FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, FileShare.Read)) {
                return DeserializeStream(stream);
            }
        }

        /// <summary>
        /// Deserializes with a custom binder that maps serialized type names. Anything that is not
        /// BitLedData becomes null.
        /// </summary>
        private static BitLedData DeserializeStream(Stream Stream) {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new NSC2NORREFENSerializationBinder();
            return formatter.Deserialize(Stream) as BitLedData;
        }

        private void PanelContent_MouseLeave(object sender, EventArgs e)
        {
            if (this.BitDescriptionTip != null)
            {
                this.BitDescriptionTip.Hide(this.PanelContent);
            }
        }

        /// <summary>
        /// A move is processed only if more than 100 ms passed since the last processed one. Empty
        /// text (no cell hit) shows nothing. The tooltip is placed 2 px right of and 10 px below
        /// the cursor.
        /// </summary>
        private void PanelContent_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.BitDescriptionTip != null)
            {
                if (DateTime.Now.Subtract(this.dtLastMove).TotalMilliseconds > 100)
                {
                    string bitFieldDescription = GetToolTip(e.Location);
                    // Do nod show empty tooltips
                    if (!string.IsNullOrEmpty(bitFieldDescription))
                    {
                        this.BitDescriptionTip.Show(bitFieldDescription, this.PanelContent, new Point(e.X + 2, e.Y + 10));
                    }

                    this.dtLastMove = DateTime.Now;
                }
            }
        }

        // Triggered when you call Control.Invalidate
        private void PanelContent_Paint(object sender, PaintEventArgs e)
        {
            // don't draw when we are updating
            if (Updating)
            {
                // Skipping while Updating avoids repeated layout during batch changes; EndUpdate
                // repaints afterward.
                return;
            }
            // Set when any transition is counted, so mValueTemp can be caught up at the end of the
            // paint.
            bool bitChanged = false;

            //setting drawing mode
            switch (mSmoothingMode)
            {
                case DrawingModes.HighQuality:
                    e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    break;
                case DrawingModes.HighSpeed:
                    e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
                    break;
            }

            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            // algorithm
            string binaryValue = StringConversion.ToBinary(this.mValue).PadLeft(this.mBit, '0');
            // Keeps exactly the last mBit characters, so index 0 is the highest bit shown. For
            // example, value 13 with 4 bits gives "1101", and value 29 ("11101") with 4 bits also
            // gives "1101".
            binaryValue = binaryValue.Substring(binaryValue.Length - this.mBit);
            Pen pen = new Pen(Color.Black, 1f);
            // Cleared before the zero-bit exit, so hit testing finds no cells when nothing is
            // drawn.
            this.mListBitIndex.Clear();
            if(this.mBit == 0)
            {
                //there are no bits at all, no need to draw 
                return ;
            }

            // Guarantees one description per bit before both loops index the collection with i.
            CheckDescriptionCollection();
            int bitValue = 0;

            // Number of cells that will be drawn: visible entries only, or every entry when
            // ShowAllBits is set.
            int bitCount = 0;

            // depending on the ShowAllBits property
            if (!this.ShowAllBits)
            {
                foreach (var element in this.mBitDescriptions)
                {
                    if (element.Visible)
                    {
                        bitCount++;
                    }
                }
            }
            else
            {
                bitCount = this.mBitDescriptions.Count;
            }

            if (this.mOrientation == Orientation.Horizontal)
            {
                // depending on the BitPerRow property
                this.mRows = (int)Math.Ceiling(bitCount / (double)this.mBitPerRow);
                // Cells divide the width by BitPerRow. With fewer cells than that, they stretch
                // across the full width instead. For example, width 256 gives 32 px at 8 per row,
                // and 64 px when only 4 bits are shown.
                this.mElementWidth = this.Width / (float)this.mBitPerRow;

                // Covering special cases
                if (this.mBitPerRow > bitCount)
                {
                    this.mElementWidth = this.Width / (float)bitCount;
                }

                // Rows share the height left under the title. For example, 52 px with a 20 px
                // title and 2 rows gives 16 px per row.
                this.mElementHeight = this.Height - this.PanelTitle.Height;
                if (this.mRows > 1)
                {
                    this.mElementHeight = this.mElementHeight / this.mRows;
                }
                currentRow = 0;

                int rowIndex = 0;
                int elementIndex = 0;
                // i walks the binary string from its most significant character, so the top-left
                // cell shows the highest bit.
                for (int i = 0; i < this.mBit; i++)
                {
                    // Only draw when state is to be shown or property ShowAllBits is set
                    bool visible = this.mBitDescriptions[this.mBitDescriptions.Count - i - 1].Visible ? true : false;
                    if (visible || this.ShowAllBits)
                    {
                        this.mListBitIndex.Add(this.mBit - i);

                        // elementIndex counts only drawn cells, so hidden bits leave no gaps.
                        // rowIndex wraps after BitPerRow cells; with 8 per row, the ninth drawn
                        // cell (elementIndex 8) starts row 1 at column 0.
                        currentRow = elementIndex / this.mBitPerRow;
                        if (rowIndex > (this.mBitPerRow - 1))
                        {
                            rowIndex = 0;
                        }

                        // The rectangle is shifted by -1 so neighboring cell borders overlap into
                        // single lines.
                        RectangleF rec = new RectangleF((rowIndex * this.mElementWidth) - 1, (currentRow * this.mElementHeight) - 1, this.mElementWidth, this.mElementHeight);
                        bitValue = int.Parse(binaryValue.Substring(i, 1), System.Globalization.CultureInfo.InvariantCulture);

                        // The digit that counts as "on" follows DefaultOnValue.
                        var definedBitvalue = 1;
                        if (!this.mDefaultOnValue)
                        {
                            definedBitvalue = 0;
                        }

                        if (bitValue == definedBitvalue)
                        {
                            //externen state visibly bits
                            if (this.ShowAllBits && visible == false)
                            {
                                using (Brush brush = new SolidBrush(Color.LightGray))
                                {
                                    e.Graphics.FillRectangle(brush, rec);
                                }
                            }
                            else
                            {
                                using (Brush brush = new SolidBrush(this.mColorOn))
                                {
                                    e.Graphics.FillRectangle(brush, rec);
                                }
                            }
                        }
                        else
                        {
                            // Only cells drawn as off are checked for transitions. For example,
                            // with old value 0110 and new value 0100, i = 2 reads '0' now and '1'
                            // before, so counter 2 goes up and the cell turns ColorOffAgain.
                            if (this.mValue != this.mValueTemp)
                            {
                                string currentValue = StringConversion.ToBinary(this.mValue, this.mBit);
                                string lastValue = StringConversion.ToBinary(this.mValueTemp, this.mBit);
                                if (currentValue.Substring(i, 1) != lastValue.Substring(i, 1))
                                {
                                    this.mListBitCounter[i]++;
                                    bitChanged = true;
                                }
                            }

                            //externen state visibly bits
                            if (this.ShowAllBits && visible == false)
                            {
                                // Hidden bits drawn because of ShowAllBits use fixed grays
                                // (LightGray on, DimGray off) instead of the configurable colors.
                                using (Brush brush = new SolidBrush(Color.DimGray))
                                {
                                    e.Graphics.FillRectangle(brush, rec);
                                }
                            }
                            else
                            {
                                if (this.mListBitCounter[i] > 0)
                                {
                                    using (Brush brush = new SolidBrush(this.mColorOffAgain))
                                    {
                                        e.Graphics.FillRectangle(brush, rec);
                                    }
                                }
                                else
                                {
                                    using (Brush brush = new SolidBrush(this.mColorOff))
                                    {
                                        e.Graphics.FillRectangle(brush, rec);
                                    }
                                }
                            }
                        }
                        // Label is the one-based bit number, minus one in zero-based mode; with 8
                        // bits, i = 0 shows 8 or 7.
                        int value = (this.mBit - i);
                        if (this.mBitZeroBased)
                        {
                            value--;
                        }

                        e.Graphics.DrawRectangle(pen, rowIndex * this.mElementWidth - 1, currentRow * this.mElementHeight - 1, this.mElementWidth, this.mElementHeight);
                        // The number goes in the cell's bottom-right corner in the control's
                        // ForeColor.
                        TextRenderer.DrawText(e.Graphics, value.ToString(System.Globalization.CultureInfo.InvariantCulture), this.Font,
                            new Rectangle((int)(rowIndex * this.mElementWidth - 1), (int)(currentRow * this.mElementHeight - 1), (int)(this.mElementWidth), (int)(this.mElementHeight)), this.ForeColor, TextFormatFlags.Bottom | TextFormatFlags.Right);
                        rowIndex++;
                        elementIndex++;
                    }
                }
            }
            else
            {
                // vertical
                int rowIndex = 0;
                // element height need so be calculated before element width
                if (bitCount > 0)
                {
                    // Cells share the height under the title. With no cells, the previous height
                    // is kept, which avoids a division by zero.
                    this.mElementHeight = (this.Height - this.PanelTitle.Height) / (float)bitCount;
                }

                // Cells are at least square but widen to fit the text of the largest bit number,
                // for example "16".
                this.mElementWidth = Math.Max(this.mElementHeight, TextRenderer.MeasureText(e.Graphics, this.mBit.ToString(System.Globalization.CultureInfo.InvariantCulture), this.Font).Width);
                for (int i = 0; i < this.mBit; i++)
                {
                    // Vertical layout runs from bit 1 at the top, so description entry i matches
                    // directly.
                    bool visible = this.mBitDescriptions[i].Visible ? true : false;
                    if (visible || this.ShowAllBits)                    
                    {
                        this.mListBitIndex.Add(i + 1);
                        // Reads from the end of the string, least significant first; with 8 bits,
                        // i = 0 reads character 7.
                        bitValue = int.Parse(binaryValue.Substring(this.mBit - i - 1, 1), System.Globalization.CultureInfo.InvariantCulture);
                        RectangleF rec = new RectangleF(-1, (rowIndex * this.mElementHeight) - 1, this.mElementWidth, this.mElementHeight);

                        string definedBitvalue = "1";
                        if (!this.mDefaultOnValue)
                        {
                            definedBitvalue = "0";
                        }

                        // This layout counts a transition only when the digit is now 0, whatever
                        // DefaultOnValue is, and does it before choosing a color. The counter
                        // index is again the string position mBit - i - 1.
                        if ((bitValue == 0) && (this.mValue != this.mValueTemp))
                        {
                            string currentValue = StringConversion.ToBinary(this.mValue, this.mBit);
                            string lastValue = StringConversion.ToBinary(this.mValueTemp, this.mBit);

                            if (currentValue.Substring(this.mBit - i - 1, 1) != lastValue.Substring(this.mBit - i - 1, 1))
                            {
                                this.mListBitCounter[this.mBit - i - 1]++;
                                bitChanged = true;
                            }
                        }

                        // On/off is decided by comparing the digit with "1" or "0", depending on
                        // DefaultOnValue.
                        if (binaryValue.Substring(this.mBit - i - 1, 1) == definedBitvalue)
                        {
                            //externen state visibly bits
                            if (this.ShowAllBits && visible == false)
                            {
                                using (Brush brush = new SolidBrush(Color.LightGray))
                                {
                                    e.Graphics.FillRectangle(brush, rec);
                                }
                            }
                            else
                            {
                                using (Brush brush = new SolidBrush(this.mColorOn))
                                {
                                    e.Graphics.FillRectangle(brush, rec);
                                }
                            }
                        }
                        else
                        {
                            //externen state visibly bits
                            if (this.ShowAllBits && visible == false)
                            {
                                using (Brush brush = new SolidBrush(Color.DimGray))
                                {
                                    e.Graphics.FillRectangle(brush, rec);
                                }
                            }
                            else
                            {
                                if (this.mListBitCounter[this.mBit - i - 1] > 0)
                                {
                                    using (Brush brush = new SolidBrush(this.mColorOffAgain))
                                    {
                                        e.Graphics.FillRectangle(brush, rec);
                                    }
                                }
                                else
                                {
                                    using (Brush brush = new SolidBrush(this.mColorOff))
                                    {
                                        e.Graphics.FillRectangle(brush, rec);
                                    }
                                }
                            }
                        }

                        int value = i;
                        if (!this.mBitZeroBased)
                        {
                            value++;
                        }

                        e.Graphics.DrawRectangle(pen, -1, rowIndex * this.mElementHeight - 1, this.mElementWidth, this.mElementHeight);
                        TextRenderer.DrawText(e.Graphics, value.ToString(System.Globalization.CultureInfo.InvariantCulture), this.Font,
                            new Rectangle(0, (int)(rowIndex * this.mElementHeight - 1), (int)(this.mElementWidth), (int)(this.mElementHeight)), this.ForeColor, TextFormatFlags.Bottom | TextFormatFlags.Right);

                        if (this.mBitDescriptions != null)
                        {
                            // Description text fills the width to the right of the number cell,
                            // two pixels down, and wraps with an ellipsis when it overflows the
                            // cell height.
                            Rectangle drawingArea = new Rectangle((int)this.mElementWidth + 1, (int)(rowIndex * this.mElementHeight) + 2, this.Width - (int)this.mElementWidth, (int)this.mElementHeight);
                            if (i < this.mBitDescriptions.Count && this.mBitDescriptions[i].Description != null && this.mBitDescriptions[i].Description.Trim().Length > 0)
                            {
                                TextRenderer.DrawText(e.Graphics, this.mBitDescriptions[i].Description, this.Font,
                                    drawingArea, this.mDescriptionColor, TextFormatFlags.WordBreak | TextFormatFlags.WordEllipsis);
                            }
                            else
                            {
                                // Bits without a description text get a placeholder naming the
                                // displayed bit number, in NoDescriptionColor.
                                TextRenderer.DrawText(e.Graphics, "No description for Bit " + value.ToString(System.Globalization.CultureInfo.CurrentCulture), this.Font,
                                    drawingArea, this.mNoDescriptionColor, TextFormatFlags.WordBreak | TextFormatFlags.WordEllipsis);
                            }
                        }

                        rowIndex++;
                    }
                }
            }
            // Drawn last, so the glow overlays every cell and label.
            DrawGlowEffect(e.Graphics);
            // Catching up mValueTemp after a counted change stops later repaints from counting the
            // same flips again.
            if (bitChanged)
            {
                this.mValueTemp = this.mValue;
            }
            if (pen != null)
            {
                pen.Dispose();
            }
            e.Dispose();
        }

        /// <summary>
        /// Writes the fields directly, bypassing the Value setter's state check and change
        /// notifications. It clears all counts and repaints.
        /// </summary>
        public void ResetState() {
            this.mValue = 0;
            this.mValueTemp = 0;
            ClearCounter();
            this.PanelContent.Invalidate();
        }

        /// <summary>
        /// Does nothing in a read-only designer or while a wizard is already open. The wizard gets
        /// the current descriptions and the zero-based flag. Only an OK result with a collection
        /// replaces BitDescriptions, as one "Bit Wizard" designer transaction when a designer
        /// exists.
        /// </summary>
        public void ShowWizard() {
            if (this.Designer != null && this.Designer.ReadOnly)
            {
                return;
            }
            if (this.mInWizard)
            {
                return;
            }

            using (BitFieldWizard wizard = new BitFieldWizard(this.mBitDescriptions, this.mBitZeroBased))
            {
                try
                {
                    wizard.MessageBoxEvent += new EventHandler<MessageBoxEventArgs>(FrmWizardOnMessageBoxEvent);

                    if (wizard.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }

                    if (wizard.BitDescriptionCollection == null)
                    {
                        return;
                    }

                    DesignerTransaction transaction = null;
                    if (this.Designer != null)
                    {
                        transaction = this.Designer.CreateTransaction("Bit Wizard");
                    }
                    this.BitDescriptions = wizard.BitDescriptionCollection;
                    if (transaction != null)
                    {
                        transaction.Commit();
                    }
                }
                finally
                {
                    // Runs on every exit, including the early returns. Removing a new delegate
                    // works because delegates for the same target and method compare equal.
                    wizard.MessageBoxEvent -= new EventHandler<MessageBoxEventArgs>(FrmWizardOnMessageBoxEvent);
                }
            }
        }

        /// <summary>
        /// The dynamic action list holds only the reset item created in the constructor.
        /// </summary>
        ToolStripItem[] ISupportDynamicActionList.GetActionList() {
            List<ToolStripItem> menu = new List<ToolStripItem>();
            menu.Add(TSIResetState);
            return menu.ToArray();
        }
    }
}
