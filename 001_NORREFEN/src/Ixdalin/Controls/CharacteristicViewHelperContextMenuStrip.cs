/*
 * Base for context menus of controls inside a CharacteristicView: it resolves the view when the
 * control's parent changes, then routes menu property reads and writes first to the view, then to
 * its selected characteristic, then to the base class. It also supplies clamping helpers that
 * derived menus attach to numeric entries, reading scale bounds from the selected Curve or Map.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;
using NORREFEN.Controls;

namespace NORREFEN.Ixdalin.Controls
{
	public class CharacteristicViewHelperContextMenuStrip : HeaderedRaceConControlContextMenuStrip
	{
		private CharacteristicView mCharacteristicView;

		protected CharacteristicView CharacteristicView
		{
			get { return mCharacteristicView; }
			set { mCharacteristicView = value; }
		}

		public CharacteristicViewHelperContextMenuStrip( HeaderedRaceConControl control ) : base( control )
		{
			// The view is resolved only on ParentChanged, so until then it stays null and property
			// access falls through to the base class.
			control.ParentChanged += new EventHandler( Control_ParentChanged );
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				// Removing a new delegate instance works because delegates for the same method and
				// target compare equal.
				Control.ParentChanged -= new EventHandler( Control_ParentChanged );
				mCharacteristicView = null;
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Returns true only if the characteristic exposes a property with this name; a Format
		/// write first copies the value to XAxisFormat, and for a Map also to YAxisFormat, before
		/// setting Format itself.
		/// </summary>
		private bool SetProperty( CharacteristicInfo characteristic, string name, object value )
		{
			if ( string.CompareOrdinal( name, "Format" ) == 0 )
			{
				SetProperty( characteristic, "XAxisFormat", value );
				if ( characteristic is Map )
				{
					SetProperty( characteristic, "YAxisFormat", value );
				}
			}
			PropertyDescriptor property = TypeDescriptor.GetProperties( characteristic )[ name ];
			if ( property != null )
			{
				property.SetValue( characteristic, value );
				return true;
			}
			return false;
		}

		/// <summary>
		/// Clamps to 0..10, e.g. -2 gives 0 and 12 gives 10.
		/// </summary>
		protected double DecimalPlacesValidation( double value )
		{
			if ( value < 0 )
			{
				return 0;
			}
			else if ( value > 10 )
			{
				return 10;
			}
			return value;
		}

		/// <summary>
		/// Rounds to 15 decimals through text in the current culture, e.g. 0.30000000000000004
		/// formats as 0.300000000000000, trims to 0.3 and parses back as 0.3.
		/// </summary>
		protected double IncrementValidation( double value )
		{
			string text = value.ToString( "F15" ).TrimEnd( '0' );
			return System.Convert.ToDouble( text, System.Globalization.CultureInfo.CurrentCulture );
		}

		/// <summary>
		/// Keeps the minimum below the maximum: with a scale maximum of 100, any value of 100 or
		/// more becomes 99.
		/// </summary>
		protected double MinimumValidation( double maximum, double value )
		{
			if ( CharacteristicView != null )
			{
				Curve curve = CharacteristicView.SelectedCharacteristic as Curve;
				if ( curve != null )
				{
					maximum = curve.ScaleMaximum;
				}

				Map map = CharacteristicView.SelectedCharacteristic as Map;
				if ( map != null )
				{
					maximum = map.ScaleMaximum;
				}
			}

			if ( value >= maximum )
			{
				return maximum - 1;
			}
			return value;
		}

		/// <summary>
		/// Mirror of MinimumValidation: with a scale minimum of 0, any value at or below 0 becomes
		/// 1.
		/// </summary>
		protected double MaximumValidation( double minimum, double value )
		{
			if ( CharacteristicView != null )
			{
				Curve curve = CharacteristicView.SelectedCharacteristic as Curve;
				if ( curve != null )
				{
					minimum = curve.ScaleMinimum;
				}

				Map map = CharacteristicView.SelectedCharacteristic as Map;
				if ( map != null )
				{
					minimum = map.ScaleMinimum;
				}
			}

			if ( value <= minimum )
			{
				return minimum + 1;
			}
			return value;
		}

		protected double IntervalValidation( double minimum, double maximum, double value )
		{
			if ( value <= 0 )
			{
				if ( CharacteristicView != null )
				{
					Curve curve = CharacteristicView.SelectedCharacteristic as Curve;
					if ( curve != null )
					{
						minimum = curve.ScaleMinimum;
						maximum = curve.ScaleMaximum;
					}

					Map map = CharacteristicView.SelectedCharacteristic as Map;
					if ( map != null )
					{
						minimum = map.ScaleMinimum;
						maximum = map.ScaleMaximum;
					}
				}

				return ( maximum - minimum ) / 10;
			}

			return value;
		}

		/// <summary>
		/// The view's own properties take precedence over same-named properties of the selected
		/// characteristic.
		/// </summary>
		protected override object GetPropertyValue( string name )
		{
			if ( mCharacteristicView != null )
			{
				PropertyDescriptor property = TypeDescriptor.GetProperties( mCharacteristicView )[ name ];
				if ( property != null )
				{
					return property.GetValue( mCharacteristicView );
				}

				property = TypeDescriptor.GetProperties( mCharacteristicView.SelectedCharacteristic )[ name ];
				if ( property != null )
				{
					return property.GetValue( mCharacteristicView.SelectedCharacteristic );
				}
			}

			return base.GetPropertyValue( name );
		}

		protected override void SetPropertyValue( string name, object value )
		{
			if ( mCharacteristicView != null )
			{
				PropertyDescriptor property = TypeDescriptor.GetProperties( mCharacteristicView )[ name ];
				if ( property != null )
				{
					property.SetValue( mCharacteristicView, value );
					return;
				}

				if ( SetProperty( mCharacteristicView.SelectedCharacteristic, name, value ) )
				{
					return;
				}
			}
			base.SetPropertyValue( name, value );
		}

		private void Control_ParentChanged( object sender, EventArgs e )
		{
			mCharacteristicView = Control as CharacteristicView;
			if ( mCharacteristicView == null )
			{
				mCharacteristicView = Helper.GetParent<CharacteristicView>( Control );
			}
		}
	}
}
