/*
 * Builds the context menu for a BitField: when its settings are visible it adds the base entries
 * and, unless the designer is read-only, format and layout properties plus two methods.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using NORREFEN.Controls;

namespace NORREFEN.Ixdalin.Controls
{
	public sealed class BitFieldContextMenuStrip : HeaderedRaceConControlContextMenuStrip
	{
		BitField TypedControl;

		public BitFieldContextMenuStrip( BitField control ) : base( control )
		{
			TypedControl = control;
		}

		protected override void BuildSortedActionList()
		{
			// Hidden settings leave the list empty, before even the base entries are added.
			if ( !TypedControl.SettingsVisible )
			{
				return;
			}

			base.BuildSortedActionList();

			if ( IsDesignerReadOnly )
			{
				return;
			}

			AddGroup( "Format" );
			AddProperty( "Font", "Font", "Format" );

			AddGroup( "Layout" );
			// Bit counts below 1 are raised to 1, so 0 becomes 1 while 2.5 passes unchanged.
			AddProperty( "BitPerRow", "Bit Per Row", "Layout", delegate( double value ) { return value < 1 ? 1 : value; } );
			AddProperty( "ColorOff", "Color Off", "Layout" );
			AddProperty( "ColorOffAgain", "Color Off Again", "Layout" );
			AddProperty( "ColorOn", "Color On", "Layout" );
			AddProperty( "DefaultOnValue", "Default On Value", "Layout" );
			AddProperty( "Orientation", "Orientation", "Layout" );

			AddMethod( "ShowWizard", "Wizard...", true );
			AddMethod( "ImportBld", "Import Bld file...", true );
		}
	}
}
