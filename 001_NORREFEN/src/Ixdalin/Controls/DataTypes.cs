/*
 * The values are 8, 16, 32 and 64, so casting to int yields those numbers, not 0 to 3.
 */
namespace NORREFEN.Ixdalin.Controls
{
    public enum DataTypes
    {
        Byte = 8,
        Word = 16,
        DWord = 32,
        QWord =64
    }
}
