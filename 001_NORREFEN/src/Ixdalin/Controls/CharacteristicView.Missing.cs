using System.Runtime.CompilerServices;
using NORREFEN.Ixdalin.Designer;

namespace NORREFEN.Ixdalin.Controls
{
    public partial class CharacteristicView : HeaderedRaceConControl, IEditingControl
    {
        /// <summary>
        /// Property setters that pass no name notify under their own property name.
        /// </summary>
        private new void OnPropertyChanging([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanging(propertyName);
        }

        private new void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
        }
    }
}
