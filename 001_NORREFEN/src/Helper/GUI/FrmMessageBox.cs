/*
 * Builds a dialog window in code with a picture at the upper left, a word-wrapped message beside
 * it, a hidden read-only details box and a right-to-left row of buttons docked at the bottom. The
 * main constructor lays everything out from the window type and the picture kind. The two
 * constructors that take WindowTypes and HeaderImages only translate those values and chain into
 * it. The Expanded property is the one place that shows or hides the details, and it changes the
 * window height by exactly the details height. Each button carries a DialogResult from a fixed
 * table per window type, so a modal window closes with the result of the pressed button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NORREFEN.Ixdalin;
using Resources = NORREFEN.Ixdalin.Controls.Properties.Resources;

namespace NORREFEN.Helper.GUI
{
    /// <summary>
    /// Message window: a header image, the message, details that can be shown and hidden, and the
    /// buttons of the window type. Base of the messages of NORREFEN.Ixdalin.CustomMessageBox and
    /// NORREFEN.Helper.GUI.CustomMessageBox, and of dialogs that add their own controls.
    /// </summary>
    public class FrmMessageBox : Form
    {
        /// <summary>
        /// Height added to the window while the details are shown; Expanded adds or removes exactly
        /// this amount, so it must stay equal to the txtDetails height set in the constructor.
        /// </summary>
        private const int DetailsHeight = 150;
        /// <summary>
        /// Width the message is wrapped to; the client width is this plus 96, which is 72 to the
        /// left of the label and 24 to its right.
        /// </summary>
        private const int MessageWidth = 320;
        private readonly PictureBox picHeader = new PictureBox();
        private readonly Label lblMessage = new Label();
        private readonly TextBox txtDetails = new TextBox();
        private readonly FlowLayoutPanel pnlButtons = new FlowLayoutPanel();
        private readonly Button btnDetails = new Button();
        /// <summary>
        /// Mirrors the visibility of the details and starts false, so the constructor's final
        /// Expanded assignment only acts when it turns the details on.
        /// </summary>
        private bool mExpanded;

        public FrmMessageBox(WindowType windowType, HeaderImage headerImage, string message, string errorMessage, bool expand, bool visibleExpand)
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            // The caption is picked by the numeric value of headerImage as an index into these
            // five entries, so it follows the member order of the enum; a value past the fifth
            // entry throws IndexOutOfRangeException.
            Text = new[] { Application.ProductName, "Information", "Question", "Error", "Warning" }[(int)headerImage];

            picHeader.SetBounds(12, 12, 48, 48);
            picHeader.SizeMode = PictureBoxSizeMode.Zoom;
            picHeader.Image = HeaderPicture(headerImage);
            lblMessage.Text = message;
            // The label is sized from the text measured at the wrap width: a measured height of 45
            // px gives 45 + 4 = 49 px, while anything shorter keeps the 48 px of the picture. A
            // null message is measured as an empty string.
            Size text = TextRenderer.MeasureText(message ?? string.Empty, Font, new Size(MessageWidth, 0), TextFormatFlags.WordBreak);
            lblMessage.SetBounds(72, 12, MessageWidth, Math.Max(48, text.Height + 4));

            txtDetails.Multiline = true;
            txtDetails.ReadOnly = true;
            txtDetails.ScrollBars = ScrollBars.Both;
            txtDetails.WordWrap = false;
            txtDetails.Text = errorMessage;
            txtDetails.Dock = DockStyle.Bottom;
            txtDetails.Height = DetailsHeight;
            txtDetails.Visible = false;

            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Height = 40;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Padding = new Padding(6);
            // Buttons arrive in right-to-left order, so the first one added sits at the right
            // edge. The first becomes CancelButton and each later one overwrites AcceptButton, so
            // for YesNoCancel Escape gives Cancel and Enter gives Yes, and a single OK button
            // serves as both.
            foreach (DialogResult result in ButtonsOf(windowType))
            {
                Button button = new Button();
                button.DialogResult = result;
                // Every button of a CloseWindow window is labelled Close; ButtonsOf has no case
                // for that type, so the window gets one button whose result is still OK.
                button.Text = windowType == WindowType.CloseWindow ? "Close" : result.ToString();
                pnlButtons.Controls.Add(button);
                if (CancelButton == null)
                    CancelButton = button;
                AcceptButton = button;
            }
            btnDetails.Text = "Details";
            // The details toggle is offered only when the caller allows it and there is detail
            // text to show; because it is added last, it lands left of the result buttons.
            btnDetails.Visible = visibleExpand && !string.IsNullOrEmpty(errorMessage);
            btnDetails.Click += delegate { Expanded = !Expanded; };
            pnlButtons.Controls.Add(btnDetails);

            // The client height is the label's bottom, a 12 px gap and the button panel. For
            // example, a 48 px label at y 12 gives 60 + 12 + 40 = 112. The details are not counted
            // here because Expanded adds them afterwards.
            ClientSize = new Size(MessageWidth + 96, lblMessage.Bottom + 12 + pnlButtons.Height);
            Controls.Add(picHeader);
            Controls.Add(lblMessage);
            // txtDetails and pnlButtons both dock at the bottom, and the order of these Add calls
            // decides which of them ends up at the very edge of the window.
            Controls.Add(txtDetails);
            Controls.Add(pnlButtons);
            // Runs after the client size is set, so the 150 px are added on top of the finished
            // layout. Without detail text the window never opens expanded, whatever expand says.
            Expanded = expand && !string.IsNullOrEmpty(errorMessage);
        }

        public FrmMessageBox(WindowTypes windowType, HeaderImages headerImage, string message, string errorMessage, bool expand, bool visibleExpand)
            : this(ToWindowType(windowType), ToHeaderImage(headerImage), message, errorMessage, expand, visibleExpand)
        {
        }

        public FrmMessageBox(WindowTypes windowType, HeaderImages headerImage, string message, string errorMessage, bool expand, bool visibleExpand, bool showInTaskBar)
            : this(windowType, headerImage, message, errorMessage, expand, visibleExpand)
        {
            // Applied after the chained constructors have run, so it overrides their ShowInTaskbar
            // = false.
            ShowInTaskbar = showInTaskBar;
        }

        /// <summary>
        /// Shows or hides the details below the message; the window grows or shrinks with them.
        /// </summary>
        public bool Expanded
        {
            get { return mExpanded; }
            set
            {
                // Assigning the current value again must not touch the height; without this check
                // repeated assignments would keep growing or shrinking the window.
                if (mExpanded == value)
                    return;
                mExpanded = value;
                txtDetails.Visible = value;
                // The window height changes by DetailsHeight in either direction, so it grows by
                // 150 px while expanded and returns to its former size on collapse.
                Height += value ? DetailsHeight : -DetailsHeight;
            }
        }

        private static DialogResult[] ButtonsOf(WindowType windowType)
        {
            // Listed from right to left, as the button panel flows.
            switch (windowType)
            {
                // Question shares the Yes/No buttons. Types without a case here, such as
                // ErrorWindow, Information, OKOnly and CloseWindow, fall to a single OK button.
                case WindowType.Question:
                case WindowType.YesNo:
                    return new[] { DialogResult.No, DialogResult.Yes };
                case WindowType.YesNoCancel:
                    return new[] { DialogResult.Cancel, DialogResult.No, DialogResult.Yes };
                case WindowType.RetryCancel:
                    return new[] { DialogResult.Cancel, DialogResult.Retry };
                case WindowType.OKCancel:
                    return new[] { DialogResult.Cancel, DialogResult.OK };
                default:
                    return new[] { DialogResult.OK };
            }
        }

        private static Image HeaderPicture(HeaderImage headerImage)
        {
            switch (headerImage)
            {
                case HeaderImage.Information: return Resources.HeaderInformation;
                case HeaderImage.Question: return Resources.HeaderQuestion;
                case HeaderImage.Error: return Resources.HeaderError;
                case HeaderImage.Warning: return Resources.HeaderWarning;
                // A picture kind without an image leaves the picture box empty; the caption still
                // comes from the list in the constructor.
                default: return null;
            }
        }

        private static WindowType ToWindowType(WindowTypes windowType)
        {
            switch (windowType)
            {
                case WindowTypes.QuestionWindow: return WindowType.Question;
                case WindowTypes.ErrorWindow: return WindowType.ErrorWindow;
                case WindowTypes.YesNo: return WindowType.YesNo;
                case WindowTypes.RetryCancel: return WindowType.RetryCancel;
                case WindowTypes.OKOnly: return WindowType.OKOnly;
                // Every WindowTypes value not listed above maps to WindowType.Information.
                default: return WindowType.Information;
            }
        }

        private static HeaderImage ToHeaderImage(HeaderImages headerImage)
        {
            switch (headerImage)
            {
                case HeaderImages.Question:
                // UserInput has no picture of its own and shows the question picture.
                case HeaderImages.UserInput: return HeaderImage.Question;
                case HeaderImages.Error: return HeaderImage.Error;
                case HeaderImages.Warning: return HeaderImage.Warning;
                default: return HeaderImage.Information;
            }
        }
    }
}
