/*
 * Base for the in-place editors. InitializeEditingControl builds the control through
 * CreateEditingControl, and subclasses then configure it. Wire and Unwire are optional hooks with
 * no default action. SelectEditingControlContent and CommitEdit must be supplied to focus the
 * content and to push the edited value back. Dispose releases the control.
 */
using System;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Controls
{
    public abstract class DescribedEditableBaseEditor : IDisposable
    {
        #region Object Creation & Memory Management
        /// <summary>
        /// Only managed disposal does anything here. The control is disposed and the field is
        /// cleared, so EditingControl then returns null.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (mEditingControl != null)
                {
                    mEditingControl.Dispose();
                    mEditingControl = null;
                }
            }
        }
        #endregion
        #region Public Properties
        public Control EditingControl
        {
            get
            {
                return mEditingControl;
            }
        }
        #endregion
        #region Private Members
        private Control mEditingControl;
        #endregion
        #region Abstract/Virtual Methods
        protected abstract Control CreateEditingControl();
        /// <summary>
        /// Until this runs, EditingControl is null, so every override calls base before it touches
        /// its typed control.
        /// </summary>
        public virtual void InitializeEditingControl()
        {
            mEditingControl = CreateEditingControl();
        }
        public virtual void WireEditingControlEventHandler()
        {
        }
        public virtual void UnwireEditingControlEventHandler()
        {
        }
        public abstract void SelectEditingControlContent();
        public abstract void CommitEdit();
        #endregion
        #region IDisposable
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Dispose(true);
        }
        #endregion
    }
}
