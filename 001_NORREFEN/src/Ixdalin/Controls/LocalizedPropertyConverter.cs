using System.ComponentModel;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Converter of the text properties whose display name, description and category are
    /// resource keys (for example "ChannelName_DisplayName"); the value itself converts as text.
    /// </summary>
    public class LocalizedPropertyConverter : StringConverter
    {
    }
}
