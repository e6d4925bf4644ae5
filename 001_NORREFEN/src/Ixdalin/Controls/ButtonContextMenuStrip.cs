/*
 * Builds the context menu for a Button, adding a Format group of text, font, color and shortcut
 * properties when settings are visible and the designer is writable.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;

namespace NORREFEN.Ixdalin.Controls
{
	public sealed class ButtonContextMenuStrip : NORREFEN.Controls.ActionListContextMenuStrip
	{
		Button TypedControl;

		public ButtonContextMenuStrip( Button control ) : base( control )
		{
			TypedControl = control;
		}

		protected override void BuildSortedActionList()
		{
			if ( !TypedControl.SettingsVisible )
			{
				return;
			}

			// The base class list is never requested here, so the menu holds only the Format group
			// built below.
			if ( IsDesignerReadOnly )
			{
				return;
			}

			AddGroup( "Format" );
			AddProperty( "FontAutoSize", "Font Auto Size", "Format" );
			AddProperty( "TextAlign", "Text Alignment", "Format" );
			AddProperty( "Text", "Text", "Format" );
			AddProperty( "Font", "Font", "Format" );
			AddProperty( "BackColor", "Background Color", "Format" );
			AddProperty( "ShortCut", "Short Cut", "Format" );
		}
	}
}
