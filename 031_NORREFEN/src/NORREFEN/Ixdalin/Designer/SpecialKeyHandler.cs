using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Designer
{
    public static class SpecialKeyHandler
    {
        /// <summary>
        /// True for F1 to F12 whatever Shift, Ctrl or Alt is held, e.g. Ctrl+F5 becomes F5 (116).
        /// </summary>
        public static bool HandleAsSpecialKey(Keys pressedKey)
        {
            // clear modifier bits {Shift, Ctrl, or Alt} 
            pressedKey &= ~(
                Keys.Shift | 
                Keys.Control | 
                Keys.Alt
            );  

            // F1 through F12
            return (int)pressedKey >= 112 && ! ((int)pressedKey >  123);
        }
    }
}
