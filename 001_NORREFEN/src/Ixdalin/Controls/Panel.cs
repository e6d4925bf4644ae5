/*
 * Provides a designer panel that can be selected but not moved or resized, and reports changes to
 * its child list through the Changed event of its own ControlCollection. When its direct parent is
 * exactly a MeasurementList, it accepts only DescribedEditableBase children. In that case it also
 * turns off designer child-index and location edits and passes designer drag events on to that
 * list. A change of child order makes the enclosing MeasurementList call ResizeElements. The
 * mMeasurementList field is refreshed whenever the parent changes, and layout handling reads it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using NORREFEN.Ixdalin.Designer;
namespace NORREFEN.Ixdalin.Controls {
	[ToolboxBitmap (typeof (System.Windows.Forms.Panel))]
	public class Panel : DesignerUserControl, IParentControlDesigner {
		public override SelectionRules SelectionRules {
			get {
				// Clears the Moveable flag and all sizing flags from the base rules. The designer
				// can still select the panel but cannot drag or resize it.
				return base.SelectionRules & ~(SelectionRules.Moveable | SelectionRules.AllSizeable);
			}
		}

		public override void FocusControl (Control focusControl, object sender) {
			// BringToFront runs before the base handling, so the focused control sits on top of
			// overlapping siblings in z-order.
			focusControl.BringToFront ();
			base.FocusControl (focusControl, sender);
		}

		/// <summary>
		/// Holds the result of Helper.GetParent after the last parent change. OnLayout checks it
		/// for null before using it.
		/// </summary>
		private MeasurementList mMeasurementList;

		internal ControlCollection ControlsInternal {
			get {
				// The cast holds because CreateControlsInstance always creates the nested
				// ControlCollection.
				return (ControlCollection) base.Controls;
			}
		}

		internal MeasurementList MeasurementList {
			get { return mMeasurementList; }
		}

		public Panel () {
			DoubleBuffered = true;
			SetStyle (ControlStyles.ResizeRedraw, true);
			SetStyle (ControlStyles.SupportsTransparentBackColor, true);
		}

		protected override Control.ControlCollection CreateControlsInstance () {
			return new ControlCollection (this);
		}

		protected override bool IsInputKey (Keys keyData) {
			// The arrow keys count as input keys, so they reach this control's key handling
			// instead of moving focus to another control.
			switch (keyData) {
			case Keys.Left:
			case Keys.Up:
			case Keys.Right:
			case Keys.Down:
				return true;
			default:
				return base.IsInputKey (keyData);
			}
		}

		protected override void OnLayout (LayoutEventArgs e) {
			// Calls ResizeElements only when a DescribedEditableBase child's ChildIndex changed
			// and a MeasurementList was found. Other layout passes go straight to the base.
			if (mMeasurementList != null && e.AffectedControl is DescribedEditableBase &&
				string.CompareOrdinal (e.AffectedProperty, "ChildIndex") == 0) {
				mMeasurementList.ResizeElements ();
			}
			base.OnLayout (e);
		}

		protected override void OnParentChanged (EventArgs e) {
			base.OnParentChanged (e);
			mMeasurementList = Helper.GetParent<MeasurementList> (this);
		}

		#region IParentControlDesigner Members

		bool IParentControlDesigner.AllowSetChildIndex {
			get {
				// Compares exact types, so a subclass of MeasurementList still allows child-index
				// edits.
				if (Parent != null && Parent.GetType () == typeof (MeasurementList)) {
					return false;
				} else {
					return true;
				}
			}
		}

		bool IParentControlDesigner.AllowSetLocation {
			get {
				if (Parent != null && Parent.GetType () == typeof (MeasurementList)) {
					return false;
				} else {
					return true;
				}
			}
		}

		bool IParentControlDesigner.CanParent (Type type) {
			// With no parent, any type is accepted. Under a Container, any type is accepted. Under
			// a MeasurementList, only types assignable to DescribedEditableBase are accepted.
			// Under any other parent, nothing is accepted.
			if (Parent != null) {
				Type parentType = Parent.GetType ();
				if (parentType == typeof (Container)) {
					return true;
				} else if (parentType == typeof (MeasurementList) &&
					typeof (DescribedEditableBase).IsAssignableFrom (type)) {
					return true;
				}
				return false;
			} else {
				return true;
			}
		}

		void IParentControlDesigner.OnControlsDragEnter (IEnumerable<Control> controls, Point location) {
			// An empty panel ignores drag enter, drag over and drag leave, while
			// OnControlsDragDrop below always passes the drop on.
			if (Controls.Count == 0) {
				return;
			}
			if (Parent is MeasurementList measurementList) {
				measurementList.OnControlsDragEnter (controls, location);
			}
		}

		void IParentControlDesigner.OnControlsDragOver (IEnumerable<Control> controls, Point location) {
			if (Controls.Count == 0) {
				return;
			}
			if (Parent is MeasurementList measurementList) {
				measurementList.OnControlsDragOver (controls, location);
			}
		}

		void IParentControlDesigner.OnControlsDragLeave (IEnumerable<Control> controls, Point location) {
			if (Controls.Count == 0) {
				return;
			}
			if (Parent is MeasurementList measurementList) {
				measurementList.OnControlsDragLeave (controls, location);
			}
		}

		void IParentControlDesigner.OnControlsDragDrop (IEnumerable<Control> controls, Point location) {
			if (Parent is MeasurementList measurementList) {
				measurementList.OnControlsDragDrop (controls, location);
			}
		}

		#endregion

		public class ControlCollection : Control.ControlCollection, System.ComponentModel.ISupportUpdate {
			private bool ChangedSuppressed = false;
			private bool mUpdating = false;
			public event System.EventHandler Changed;

			internal bool Updating {
				get { return mUpdating; }
			}

			public ControlCollection (System.Windows.Forms.Control owner)
				: base (owner) {
			}

			public void BeginUpdate () {
				// Calls are not counted, so a nested BeginUpdate is ended by the first EndUpdate.
				mUpdating = true;
				Owner.SuspendLayout ();
			}

			public void EndUpdate () {
				mUpdating = false;
				Owner.ResumeLayout ();
				// Raises Changed once if one or more changes were held back during the update.
				if (ChangedSuppressed) {
					OnChanged (EventArgs.Empty);
				}

				ChangedSuppressed = false;
			}

			public override void Add (Control value) {
				// The type check applies only when the owner's parent is exactly a
				// MeasurementList; in every other case, any control is added.
				if (Owner.Parent != null && Owner.Parent.GetType () == typeof (MeasurementList) &&
					!(value is DescribedEditableBase)) {
					throw new ArgumentException (string.Format (CultureInfo.CurrentCulture, @"Controls added to this collection must be of type '{0}'.",
						typeof (DescribedEditableBase).Name), nameof (value));
				}
				base.Add (value);
				OnChanged (EventArgs.Empty);
			}

			public override void AddRange (Control[] controls) {
				// Each Changed raised while controls are added is held back, and at most one is
				// raised at EndUpdate.
				BeginUpdate ();
				base.AddRange (controls);
				EndUpdate ();
			}

			public override void Remove (Control value) {
				base.Remove (value);
				OnChanged (EventArgs.Empty);
			}

			public override void SetChildIndex (Control child, int newIndex) {
				base.SetChildIndex (child, newIndex);
				OnChanged (EventArgs.Empty);
			}

			protected virtual void OnChanged (EventArgs e) {
				if (Changed != null) {
					// With no subscribers, nothing is recorded, even during an update.
					if (mUpdating) {
						ChangedSuppressed = true;
					} else {
						Changed (this, e);
					}
				}
			}
		}
	}
}
