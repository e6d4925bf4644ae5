/*
 * Runs a fixed dialog for choosing the event of each outgoing CAN message in a CANConfigModel. The
 * constructor clones the outgoing messages into _outTmp, ordered by interface and then by CAN id,
 * and adds one list item per clone in the same order, so a list item's index is its index in
 * _outTmp. Selecting an item loads that clone's event into the combo box, and changing the combo
 * writes the new text into the clone. Only the OK button copies the clones back onto the
 * configured messages; Cancel runs no apply step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.SelraTor.Data.PBXCommon.CANDataModel;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinForm;
using Infragistics.Win.UltraWinListView;


namespace NORREFEN.SelraTor.Designer
{
    public class MSGConfiguration : Form
    {
        /// <summary>
        /// Indicates whether the event of a message was changed
        /// </summary>
        public bool UnsavedChanges { get { return _Unsaved; } }
        /// <summary>
        /// The model passed in; its messages are changed only by the OK handler.
        /// </summary>
        CANConfigModel _config;
        /// <summary>
        /// Set by evt_Changed when a clone's event text really changes; neither OK nor Cancel
        /// clears it.
        /// </summary>
        bool _Unsaved;
        /// <summary>
        /// Working copies of the outgoing messages
        /// </summary>
        private List<CANMb_Out> _outTmp = new List<CANMb_Out>();

        private IContainer components = null;
        private Panel _panel;
        private UltraGroupBox _settingsGroup;
        private UltraComboEditor _eventList;
        private UltraLabel _eventLabel;
        private UltraFormDockArea _dockAreaLeft;
        private UltraFormDockArea _dockAreaRight;
        private UltraFormDockArea _dockAreaTop;
        private UltraFormDockArea _dockAreaBottom;
        private UltraLabel _description;
        private UltraGroupBox _controlGroup;
        private UltraButton _okButton;
        private UltraButton _cancelButton;
        private UltraFormManager _formManager;
        private UltraListView listCanOut;
        private UltraLabel _remark;
        private UltraLabel _messagesLabel;

        public MSGConfiguration(CANConfigModel canConfigModel)
        {
            InitializeComponent();

            // Must be set before _initialize, which reads CanOut and Can from it.
            _config = canConfigModel; // Assign the configured model
            _initialize();            // Initialize as assigned
            
            listCanOut.Select();                // Set the active control 
            Text = LocalizedStrings.CANMSGName;                // Title of the form body
            _controlGroup.Text = LocalizedStrings.CANMSGName;  // Title of the form body
            _description.Text = LocalizedStrings.CANMSGDescription; // Description of the form
        }
        
        /// <summary>
        /// Also called by _initialize with null arguments, so it reads the selection from
        /// listCanOut rather than from sender or e.
        /// </summary>
        private void onMessageSelected(object sender, ItemSelectionChangedEventArgs e)
        {
            CANMb_Out selectedCanMb = null;
            int idx = -1;
            bool item;

            // Get the CAN message from the out list
            if (listCanOut.SelectedItems.First != null)
                selectedCanMb = _outTmp[listCanOut.SelectedItems.First.Index];

            // Check identification of the selected item index
            item = selectedCanMb != null;

            // FindStringExact gives -1 when the event text matches no combo item, which clears the
            // combo. Setting SelectedIndex can raise ValueChanged, but evt_Changed then finds
            // either no item or text equal to the clone's event, so this load does not set
            // _Unsaved.
            if (item)
            {
                // Enable the comment/ remark group
                _remark.Enabled = true;

                // Send the Remark description with the last setup in the list box
                _remark.Text = LocalizedStrings.CANPropOutREMARK + @"'" + listCanOut.SelectedItems.First.Text + @"'";

                // Get the note related to the command event index at the current selected message
                idx = _eventList.FindStringExact(selectedCanMb.@event);

                // Assign the event value at the UI control index value
                _eventList.SelectedIndex = idx;
            }
            else
            {
                // Disable the remark when no message is selected
                _remark.Enabled = false;
            }
              
        }

        private void evt_Changed(object sender, EventArgs e)
        {
            CANMb_Out selectedCanMb = null;
            bool val;

            if (listCanOut.SelectedItems.First != null)
                selectedCanMb = _outTmp[listCanOut.SelectedItems.First.Index]; // Get the CAN message from the out list
            // Text typed into the DropDown-style combo that leaves no selected item, or an empty
            // message list, writes nothing.
            val = selectedCanMb != null && _eventList.SelectedItem != null;

            // Value must be assigned without missing information
            if (val)
                if (selectedCanMb.@event != _eventList.SelectedItem.DisplayText)
                {
                    selectedCanMb.@event = _eventList.SelectedItem.DisplayText;
                    _Unsaved = true;
                }
        }


        /// <summary>
        /// Each clone is matched back to its configured message by idx. First() throws if no
        /// configured message has that idx, and only the first match is updated. Setting
        /// DialogResult to OK closes the modal dialog.
        /// </summary>
        private void saveConfigChangesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CANMb_Out editingCANout = null;

            // Apply the edited messages to the configuration
            _outTmp.ForEach((foo) =>
            {
                editingCANout = _config.CanOut.Where(it => it.idx == foo.idx).First();
                editingCANout.ApplySettings(foo); // Apply setings to the configured message 

            });

            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Builds _outTmp and the list in matching order. For example, messages (interface 1, id
        /// 0x20), (0, 0x30) and (0, 0x10) are ordered (0, 0x10), (0, 0x30), (1, 0x20).
        /// </summary>
        void _initialize()
        {
            string item;
            var lid = (from x in _config.CanOut
                       select x.intf).Distinct().OrderBy(x => x);

            // Copy the messages of each interface ordered by CAN id
            foreach (var intf in lid)
            {
                int intfId = (int)intf;
                var idlist = from y in _config.CanOut
                             where y.intf == intfId
                             orderby y.canId
                             select y;

                // The dialog edits clones, never the configured messages.
                foreach (var itm in idlist)
                    _outTmp.Add(itm.Clone());
            }
            
            foreach (var itm in _outTmp)
            {
                // The interface number is used as an index into _config.Can, so it must be a valid
                // position there. An id of 0x5 is shown as "05" and 0x1A3 as "1A3".
                item = LocalizedStrings.CANOUTINTER + _config.Can[(int)itm.intf].name + LocalizedStrings.CANOUTCID + itm.canId.ToString("X2");
                listCanOut.Items.Add(item, item);
            }


            if (listCanOut.Items.Count > 0)
                listCanOut.SelectedItems.Add(listCanOut.Items[0]);  // Add selected message

            // Called directly so the remark and combo match the first item, or the remark is
            // disabled when the list is empty, whether or not adding the selection raised the
            // event.
            onMessageSelected(null, null);                          // Reload

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the handlers: a list selection goes to onMessageSelected, a
        /// combo value change to evt_Changed and the OK click to the apply handler. Cancel closes
        /// through its DialogResult and the form's CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            ValueListItem valueListItem1 = new ValueListItem();
            ValueListItem valueListItem2 = new ValueListItem();
            ValueListItem valueListItem3 = new ValueListItem();
            ValueListItem valueListItem4 = new ValueListItem();
            ValueListItem valueListItem5 = new ValueListItem();
            ValueListItem valueListItem6 = new ValueListItem();
            ValueListItem valueListItem7 = new ValueListItem();
            ValueListItem valueListItem8 = new ValueListItem();
            ValueListItem valueListItem9 = new ValueListItem();
            ValueListItem valueListItem10 = new ValueListItem();
            ValueListItem valueListItem11 = new ValueListItem();
            _formManager = new UltraFormManager(components);
            _messagesLabel = new UltraLabel();
            _panel = new Panel();
            _settingsGroup = new UltraGroupBox();
            listCanOut = new UltraListView();
            _eventLabel = new UltraLabel();
            _description = new UltraLabel();
            _eventList = new UltraComboEditor();
            _remark = new UltraLabel();
            _controlGroup = new UltraGroupBox();
            _okButton = new UltraButton();
            _cancelButton = new UltraButton();
            _dockAreaLeft = new UltraFormDockArea();
            _dockAreaRight = new UltraFormDockArea();
            _dockAreaTop = new UltraFormDockArea();
            _dockAreaBottom = new UltraFormDockArea();
            ((ISupportInitialize)_formManager).BeginInit();
            _panel.SuspendLayout();
            ((ISupportInitialize)_settingsGroup).BeginInit();
            _settingsGroup.SuspendLayout();
            ((ISupportInitialize)listCanOut).BeginInit();
            ((ISupportInitialize)_eventList).BeginInit();
            ((ISupportInitialize)_controlGroup).BeginInit();
            _controlGroup.SuspendLayout();
            SuspendLayout();
            // 
            // _formManager
            // 
            _formManager.Form = this;
            // 
            // _panel
            // 
            _panel.Controls.Add(_controlGroup);
            _panel.Controls.Add(_settingsGroup);
            _panel.Controls.Add(_cancelButton);
            _panel.Controls.Add(_okButton);
            _panel.Cursor = Cursors.Default;
            _panel.Dock = DockStyle.Fill;
            _panel.Location = new Point(8, 32);
            _panel.Name = "";
            _panel.Size = new Size(458, 299);
            _panel.TabIndex = 5;
            // 
            // _settingsGroup
            // 
            _settingsGroup.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _settingsGroup.Controls.Add(_messagesLabel);
            _settingsGroup.Controls.Add(_eventLabel);
            _settingsGroup.Controls.Add(_eventList);
            _settingsGroup.Controls.Add(_remark);
            _settingsGroup.Controls.Add(listCanOut);
            _settingsGroup.Location = new Point(12, 84);
            _settingsGroup.Name = "";
            _settingsGroup.Size = new Size(436, 178);
            _settingsGroup.TabIndex = 22;
            _settingsGroup.Text = "";
            // 
            // _messagesLabel
            // 
            _messagesLabel.Location = new Point(9, 30);
            _messagesLabel.Name = "";
            _messagesLabel.Size = new Size(72, 23);
            _messagesLabel.TabIndex = 2;
            _messagesLabel.Text = "";
            // 
            // listCanOut
            // 
            listCanOut.Location = new Point(9, 60);
            listCanOut.Name = "";
            listCanOut.Size = new Size(95, 103);
            listCanOut.TabIndex = 0;
            listCanOut.Text = "";
            listCanOut.View = UltraListViewStyle.List;
            listCanOut.ViewSettingsList.ImageSize = new Size(0, 0);
            listCanOut.ViewSettingsList.MultiColumn = false;
            listCanOut.ItemSelectionChanged += new ItemSelectionChangedEventHandler(onMessageSelected);
            // 
            // _eventLabel
            // 
            _eventLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _eventLabel.ImeMode = ImeMode.NoControl;
            _eventLabel.Location = new Point(127, 64);
            _eventLabel.Name = "";
            _eventLabel.Size = new Size(140, 23);
            _eventLabel.TabIndex = 0;
            _eventLabel.Text = "";
            // 
            // _eventList
            // 
            _eventList.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _eventList.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            valueListItem1.DataValue = "";
            valueListItem1.DisplayText = "";
            valueListItem2.DataValue = "";
            valueListItem2.DisplayText = "";
            valueListItem3.DataValue = "";
            valueListItem3.DisplayText = "";
            valueListItem4.DataValue = "";
            valueListItem4.DisplayText = "";
            valueListItem5.DataValue = "";
            valueListItem5.DisplayText = "";
            valueListItem6.DataValue = "";
            valueListItem6.DisplayText = "";
            valueListItem7.DataValue = "";
            valueListItem7.DisplayText = "";
            valueListItem8.DataValue = "";
            valueListItem8.DisplayText = "";
            valueListItem9.DataValue = "";
            valueListItem9.DisplayText = "";
            valueListItem10.DataValue = "";
            valueListItem10.DisplayText = "";
            valueListItem11.DataValue = "";
            valueListItem11.DisplayText = "";
            _eventList.Items.AddRange(new ValueListItem[] {
                valueListItem1,
                valueListItem2,
                valueListItem3,
                valueListItem4,
                valueListItem5,
                valueListItem6,
                valueListItem7,
                valueListItem8,
                valueListItem9,
                valueListItem10,
                valueListItem11});
            _eventList.Location = new Point(270, 60);
            _eventList.Name = "";
            _eventList.NullText = "";
            _eventList.Size = new Size(160, 21);
            _eventList.TabIndex = 1;
            _eventList.ValueChanged += new EventHandler(evt_Changed);
            // 
            // _remark
            // 
            _remark.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _remark.Location = new Point(127, 30);
            _remark.Name = "";
            _remark.Size = new Size(303, 23);
            _remark.TabIndex = 6;
            _remark.Text = "";
            // 
            // _controlGroup
            // 
            _controlGroup.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _controlGroup.Controls.Add(_description);
            _controlGroup.Location = new Point(12, 5);
            _controlGroup.Name = "";
            _controlGroup.Size = new Size(436, 73);
            _controlGroup.TabIndex = 19;
            _controlGroup.Text = "";
            // 
            // _description
            // 
            appearance1.TextTrimming = TextTrimming.EllipsisWord;
            _description.Appearance = appearance1;
            _description.ImeMode = ImeMode.NoControl;
            _description.Location = new Point(9, 19);
            _description.Name = "";
            _description.Size = new Size(345, 41);
            _description.TabIndex = 1;
            _description.Text = "";
            // 
            // _okButton
            // 
            _okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _okButton.ImeMode = ImeMode.NoControl;
            _okButton.Location = new Point(292, 268);
            _okButton.Name = "";
            _okButton.Size = new Size(75, 23);
            _okButton.TabIndex = 0;
            _okButton.Text = "";
            _okButton.Click += new EventHandler(saveConfigChangesToolStripMenuItem_Click);
            // 
            // _cancelButton
            // 
            _cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _cancelButton.DialogResult = DialogResult.Cancel;
            _cancelButton.ImeMode = ImeMode.NoControl;
            _cancelButton.Location = new Point(373, 268);
            _cancelButton.Name = "";
            _cancelButton.Size = new Size(75, 23);
            _cancelButton.TabIndex = 1;
            _cancelButton.Text = "";
            // 
            // _dockAreaLeft
            // 
            _dockAreaLeft.AccessibleRole = AccessibleRole.Grouping;
            _dockAreaLeft.BackColor = Color.FromArgb(191, 219, 255);
            _dockAreaLeft.DockedPosition = DockedPosition.Left;
            _dockAreaLeft.ForeColor = SystemColors.ControlText;
            _dockAreaLeft.FormManager = _formManager;
            _dockAreaLeft.InitialResizeAreaExtent = 8;
            _dockAreaLeft.Location = new Point(0, 32);
            _dockAreaLeft.Name = "";
            _dockAreaLeft.Size = new Size(8, 299);
            // 
            // _dockAreaRight
            // 
            _dockAreaRight.AccessibleRole = AccessibleRole.Grouping;
            _dockAreaRight.BackColor = Color.FromArgb(191, 219, 255);
            _dockAreaRight.DockedPosition = DockedPosition.Right;
            _dockAreaRight.ForeColor = SystemColors.ControlText;
            _dockAreaRight.FormManager = _formManager;
            _dockAreaRight.InitialResizeAreaExtent = 8;
            _dockAreaRight.Location = new Point(466, 32);
            _dockAreaRight.Name = "";
            _dockAreaRight.Size = new Size(8, 299);
            // 
            // _dockAreaTop
            // 
            _dockAreaTop.AccessibleRole = AccessibleRole.Grouping;
            _dockAreaTop.BackColor = Color.FromArgb(191, 219, 255);
            _dockAreaTop.DockedPosition = DockedPosition.Top;
            _dockAreaTop.ForeColor = SystemColors.ControlText;
            _dockAreaTop.FormManager = _formManager;
            _dockAreaTop.Location = new Point(0, 0);
            _dockAreaTop.Name = "";
            _dockAreaTop.Size = new Size(474, 32);
            // 
            // _dockAreaBottom
            // 
            _dockAreaBottom.AccessibleRole = AccessibleRole.Grouping;
            _dockAreaBottom.BackColor = Color.FromArgb(191, 219, 255);
            _dockAreaBottom.DockedPosition = DockedPosition.Bottom;
            _dockAreaBottom.ForeColor = SystemColors.ControlText;
            _dockAreaBottom.FormManager = _formManager;
            _dockAreaBottom.InitialResizeAreaExtent = 8;
            _dockAreaBottom.Location = new Point(0, 331);
            _dockAreaBottom.Name = "";
            _dockAreaBottom.Size = new Size(474, 8);
            // 
            // MSGConfiguration
            // 
            AcceptButton = _okButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = _cancelButton;
            ClientSize = new Size(474, 339);
            Controls.Add(_panel);
            Controls.Add(_dockAreaLeft);
            Controls.Add(_dockAreaRight);
            Controls.Add(_dockAreaTop);
            Controls.Add(_dockAreaBottom);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "";
            ((ISupportInitialize)_formManager).EndInit();
            ((ISupportInitialize)_settingsGroup).EndInit();
            _settingsGroup.ResumeLayout(false);
            _settingsGroup.PerformLayout();
            ((ISupportInitialize)listCanOut).EndInit();
            ((ISupportInitialize)_eventList).EndInit();
            ((ISupportInitialize)_controlGroup).EndInit();
            _controlGroup.ResumeLayout(false);
            _panel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
