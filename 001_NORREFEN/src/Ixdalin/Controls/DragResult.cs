/*
 * Three outcomes numbered 0 to 2; Drag_Failed is the default value.
 */
namespace NORREFEN.Ixdalin.Controls
{
    public enum DragResult
    {
        Drag_Failed,
        Drag_Started,
        Drag_Success
    }
}
