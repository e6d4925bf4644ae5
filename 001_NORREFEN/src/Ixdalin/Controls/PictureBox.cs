/*
 * Shows an NSCImage in a WinForms picture box that is docked to fill the content area it inherits
 * from HeaderedRaceConControl. The Image and SizeMode properties each pass their value on to that
 * inner box and raise property-changing and property-changed notifications. The control owns its
 * context menu and its assigned image and disposes both.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NORREFEN.Ixdalin.Designer;
namespace NORREFEN.Ixdalin.Controls {
	[Serializable]
	[Designer (typeof (System.Windows.Forms.Design.ControlDesigner))]
	[ToolboxBitmap(typeof(System.Windows.Forms.PictureBox))]
	public class PictureBox : HeaderedRaceConControl {
		[NonSerialized]
		private System.Windows.Forms.PictureBox mPictureBox = new System.Windows.Forms.PictureBox ();

		[Browsable (false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override Panel Panel {
			get {
				return base.Panel;
			}
		}

		private NSCImage mImage;

		[Category ("UI Control")]
		[Description ("Gets or sets the image of the container.")]
		[DefaultValue (null)]
		public NSCImage Image {
			get {
				return mImage;
			}

			set {
				// An equal value does nothing. Otherwise the inner box gets the wrapped image, or
				// null when the image is cleared.
				if (mImage != value) {
					OnPropertyChanging (nameof (Image));
					mImage = value;
					if (mImage != null) {
						mPictureBox.Image = mImage.Image;
					} else {
						mPictureBox.Image = null;
					}
					OnPropertyChanged (nameof (Image));
				}
			}
		}

		/// <summary>
		/// The Stretch default matches the StretchImage mode set on the inner box in the
		/// constructor.
		/// </summary>
		private NSCSizeMode mNSCSizeImage = NSCSizeMode.Stretch;

		[Category ("UI Control")]
		[Description ("Gets or sets the sizemode of the image.")]
		[DefaultValue (typeof (NSCSizeMode), "Stretch")]
		public NSCSizeMode SizeMode {
			get {
				return mNSCSizeImage;
			}

			set {
				if (mNSCSizeImage != value) {
					OnPropertyChanging ("SizeMode");
					mNSCSizeImage = value;
					switch (mNSCSizeImage) {
					case NSCSizeMode.Normal:
						mPictureBox.SizeMode = PictureBoxSizeMode.Normal;
						break;
					case NSCSizeMode.Stretch:
						mPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
						break;
					case NSCSizeMode.Zoom:
						mPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
						break;
					// Any other value is stored and reported but leaves the inner box's mode
					// unchanged.
					default:
						break;
					}
					OnPropertyChanged ("SizeMode");
				}
			}
		}

		public PictureBox ()
			: base (false) {
			mPictureBox.Dock = DockStyle.Fill;
			mPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
			PanelContent.Controls.Add (mPictureBox);
			ForwardMouseEvents (mPictureBox);
			ContextMenuStrip = new PictureBoxContextMenuStrip (this);
		}

		protected override void Dispose (bool disposing) {
			if (disposing) {
				ContextMenuStrip?.Dispose ();
				ContextMenuStrip = null;
				if (mPictureBox != null) {
					// Matches the ForwardMouseEvents call made in the constructor.
					BlockMouseEvents (mPictureBox);
				}
				if (mImage != null) {
					// The assigned NSCImage is disposed along with this control, so a caller must
					// not share it with a control that outlives this one.
					mImage.Dispose ();
					mImage = null;
				}
			}
			base.Dispose (disposing);
		}
	}
}
