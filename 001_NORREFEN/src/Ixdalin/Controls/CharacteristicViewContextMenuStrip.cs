/*
 * Builds the context menu for a CharacteristicView, choosing entries by whether the selected
 * characteristic is a Curve or a Map and whether it is read-only. Chart entries and the Scale
 * group appear only when the view reports LicenseCharts. Numeric entries carry clamping helpers
 * from the base class, and the private predicates here are handed to AddProperty as conditions
 * tied to the current selection.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace NORREFEN.Ixdalin.Controls
{
	public sealed class CharacteristicViewContextMenuStrip : CharacteristicViewHelperContextMenuStrip
	{
		CharacteristicView TypedControl;

		public CharacteristicViewContextMenuStrip( CharacteristicView control ) : base( control )
		{
			TypedControl = control;
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				TypedControl = null;
			}

			base.Dispose( disposing );
		}

		protected override void BuildSortedActionList()
		{
			if ( !TypedControl.SettingsVisible )
			{
				return;
			}

			base.BuildSortedActionList();

			if ( IsDesignerReadOnly )
			{
				return;
			}

			// The flags start false, so with no Curve or Map selected only the licensed chart
			// entries and the background color are added.
			bool curveVisible = false;
			bool mapVisible = false;
			bool readOnly = false;

			Curve curve = CharacteristicView.SelectedCharacteristic as Curve;
			if ( curve != null )
			{
				readOnly = curve.IsReadOnly;
				curveVisible = true;
			}

			Map map = CharacteristicView.SelectedCharacteristic as Map;
			if ( map != null )
			{
				readOnly = map.IsReadOnly;
				mapVisible = true;
			}

			if ( CharacteristicView.LicenseCharts )
			{
				AddProperty( "ChartVisible", "Chart Visible", CanChartVisibleActive );
				AddProperty( "DataGridViewVisible", "Data Table Visible" );
				AddProperty( "ChartOperationPointVisible", "Chart Operating Point Visible", SelectedCharacteristicIsMap );
				AddProperty( "ChartModificationPointVisible", "Chart Modification Point Visible", SelectedCharacteristicIsMap );
				AddProperty( "OperationPointNeighbor", "Show Neighbor", SelectedCharacteristicIsMap );
			}

			AddGroup( "Format" );
			AddProperty( "PanelBackColor", "Background Color", "Format" );

			if ( curveVisible || mapVisible )
			{
				AddProperty( "XAxisDecimalPlaces", "Decimal Places X", "Format", delegate( double value ) { return DecimalPlacesValidation( value ); } );
				
				// A Curve names its Y decimals DecimalPlaces, while a Map uses YAxisDecimalPlaces
				// for Y and DecimalPlaces for Z.
				if ( curveVisible )
				{
					AddProperty( "DecimalPlaces", "Decimal Places Y", "Format", delegate( double value ) { return DecimalPlacesValidation( value ); } );
				}
				else if ( mapVisible )
				{
					AddProperty( "YAxisDecimalPlaces", "Decimal Places Y", "Format", delegate( double value ) { return DecimalPlacesValidation( value ); } );
					AddProperty( "DecimalPlaces", "Decimal Places Z", "Format", delegate( double value ) { return DecimalPlacesValidation( value ); } );
				}

				
				// Increment entries and Reset Increment are offered only for writable
				// characteristics.
				if ( !readOnly )
				{
					AddProperty( "XAxisIncrement", "Increment X", "Format", delegate( double value ) { return IncrementValidation( value ); } );

					if ( curveVisible )
					{
						AddProperty( "Increment", "Increment Y", "Format", delegate( double value ) { return IncrementValidation( value ); } );
					}
					else if ( mapVisible )
					{
						AddProperty( "YAxisIncrement", "Increment Y", "Format", delegate( double value ) { return IncrementValidation( value ); } );
						AddProperty( "Increment", "Increment Z", "Format", delegate( double value ) { return IncrementValidation( value ); } );
					}
					
					AddMethod( "OnResetIncrement", "Reset Increment", "Format" );
				}

				// The Format entry needs FormatVisible on the selected Curve or Map.
				if ( ( curveVisible && curve.FormatVisible ) || ( mapVisible && map.FormatVisible ) )
				{
					AddProperty( "Format", "Format", "Format" );
				}

				if ( CharacteristicView.LicenseCharts )
				{
					AddGroup( "Scale" );
					AddProperty( "AutoScale", "Auto Scale", "Scale" );
					// Minimum, Maximum and Interval share AutoScaleInverted as their condition,
					// tying them to AutoScale being off.
					AddProperty( "ScaleMinimum", "Minimum", "Scale", AutoScaleInverted, delegate( double value ) { return MinimumValidation( value ); } );
					AddProperty( "ScaleMaximum", "Maximum", "Scale", AutoScaleInverted, delegate( double value ) { return MaximumValidation( value ); } );
					AddProperty( "Interval", "Interval", "Scale", AutoScaleInverted, delegate( double value ) { return IntervalValidation( value ); } );
				}
			}
		}

		/// <summary>
		/// Returns true only when a selected Curve or Map has AutoScale off; with nothing selected
		/// it returns false.
		/// </summary>
		private bool AutoScaleInverted()
		{
			Curve curve = CharacteristicView.SelectedCharacteristic as Curve;
			if ( curve != null )
			{
				return !curve.AutoScale;
			}

			Map map = CharacteristicView.SelectedCharacteristic as Map;
			if ( map != null )
			{
				return !map.AutoScale;
			}

			return false;
		}

		/// <summary>
		/// Treats an empty selection as a Map, so the map-only chart entries keep a true condition
		/// until a non-Map such as a Curve is selected.
		/// </summary>
		private bool SelectedCharacteristicIsMap()
		{
			if ( CharacteristicView.SelectedCharacteristic == null )
			{
				return true;
			}
			else
			{
				return CharacteristicView.SelectedCharacteristic is Map;
			}
		}

		private bool CanChartVisibleActive()
		{
			return CharacteristicView.CanChartVisibleActive();
		}

		/// <summary>
		/// Passes NaN as the fallback maximum; with no Curve or Map selected, value &gt;= NaN is
		/// false, so the value comes back unchanged.
		/// </summary>
		private double MinimumValidation( double value )
		{
			return MinimumValidation( double.NaN, value );
		}

		private double MaximumValidation( double value )
		{
			return MaximumValidation( double.NaN, value );
		}

		/// <summary>
		/// A non-positive interval becomes the selection's scale range over ten, e.g. 0 on a 0..50
		/// scale gives 5.
		/// </summary>
		private double IntervalValidation( double value )
		{
			return IntervalValidation( double.NaN, double.NaN, value );
		}
	}
}
