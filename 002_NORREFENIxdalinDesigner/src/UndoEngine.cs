/*
 * Collects property-change notifications from controls on a DesignSurface and passes them on to
 * it. Changing notifications go straight through, while changed notifications carry the property's
 * current value, read through TypeDescriptor. Outside a transaction a changed notification is
 * forwarded at once. Inside one it is buffered, a repeat for the same object and property replaces
 * the earlier entry, and the buffer is replayed only if the transaction closes committed. Both
 * kinds are dropped while the frame is scrolling.
 */
#region Imports

using System;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Diagnostics;

#endregion

namespace NORREFEN.Ixdalin.Designer {
	internal sealed class UndoEngine : IDisposable {
		#region Constructors

		private UndoEngine()	{
		}
		/// <summary>
		/// The surface keeps these handlers attached until Dispose runs.
		/// </summary>
		internal UndoEngine( DesignSurface designer ) : this() {
			Designer = designer;
			Designer.TransactionOpening += Designer_TransactionOpening;
			Designer.TransactionClosed += Designer_TransactionClosed;
		}
		/// <summary>
		/// Clearing Designer makes a second call do nothing.
		/// </summary>
		private void Dispose( bool disposing ) {
			if ( disposing ) {
				if ( Designer != null ) {
					Designer.TransactionOpening -= Designer_TransactionOpening;
					Designer.TransactionClosed -= Designer_TransactionClosed;
					Designer = null;
				}
			}
		}

		#endregion

		#region Fields

		private DesignSurface Designer;
		private List<ObjectPropertyChangedEventArgs> ChangeEvents;

		private static TraceSource mLogger;

		#endregion

		#region Properties

		private static TraceSource Logger {
			get {
				if ( mLogger == null ) {
					mLogger = new TraceSource( typeof(UndoEngine).FullName );
				}
				return mLogger;
			}
		}

		#endregion

		#region Events

		private void Designer_TransactionOpening( object sender, EventArgs e ) {
			// The buffer stays null until the first transaction opens, and a new list replaces any
			// entries left from an uncommitted transaction.
			ChangeEvents = new List<ObjectPropertyChangedEventArgs>();
		}

		private void Designer_TransactionClosed( object sender, DesignerTransactionCloseEventArgs e ) {
			if ( e.TransactionCommitted ) {
				// Buffered changes are replayed in the order they were first recorded.
				for ( int i = 0; i < ChangeEvents.Count; i++ ) {
					Designer.PropagatePropertyChanged( ChangeEvents[i] );
				}
			}
		}

		#endregion

		#region Internal Methods

		private static bool ChangeEventsSymmetric( ObjectPropertyChangedEventArgs change1, ObjectPropertyChangedEventArgs change2 ) {
			if ( change1 == null || change2 == null ) {
				return false;
			}
			return ( change1.Object == change2.Object && change1.PropertyName == change2.PropertyName );
		}

		#endregion

		#region Methods

		internal void OnControlPropertyChanging( object obj, string propertyName ) {
			if ( Designer.Frame.Scrolling ) {
				return;
			}
			if (TypeDescriptor.GetProperties( obj )[propertyName] == null) {
				Logger.TraceWarning( "PropertyChanging: The object '{0}' doesn't have the property '{1}'.", obj, propertyName );
			}
			Designer.PropagatePropertyChanging( new ObjectPropertyChangingEventArgs( obj, propertyName ) );
		}

		internal void OnControlPropertyChanged( object obj, string propertyName ) {
			if ( Designer.Frame.Scrolling ) {
				return;
			}

			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties( obj );
			PropertyDescriptor propertyValue;
			object propertyValueObject = null;
			if ( ( propertyValue = properties[propertyName] ) != null ) {
				propertyValueObject = propertyValue.GetValue( obj );
			}
			else {
				Logger.TraceWarning( "PropertyChanged: The object '{0}' doesn't have the property '{1}'.", obj, propertyName );
			}

			// The old value is always null, and the new value is null when the property is not
			// found.
			ObjectPropertyChangedEventArgs change = new ObjectPropertyChangedEventArgs( obj, propertyName, null, propertyValueObject );
			if ( !Designer.InTransaction ) {
				Designer.PropagatePropertyChanged( change );
				return;
			}

			// Have to merge this event with a previous event if they are symmetric
			for ( int i = 0; i < ChangeEvents.Count; i++ ) {
				if ( ChangeEventsSymmetric( ChangeEvents[i], change ) ) {
					ChangeEvents[i] = change;
					return;
				}
			}

			ChangeEvents.Add( change );
		}

		public void Dispose() {
			Dispose( true );
			GC.SuppressFinalize( this );
		}

		#endregion
	}
}
