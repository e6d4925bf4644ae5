namespace NORREFEN.Ixdalin.Designer
{
    /// <summary>
    /// A snap line drawn by the adorner window, in its client coordinates, with x1 &lt;= x2 and y1 &lt;= y2.
    /// </summary>
    internal sealed class Line
    {
        public int x1, y1, x2, y2;
        public LineType LineType;

        public Line(int x1, int y1, int x2, int y2, LineType lineType)
        {
            this.x1 = x1;
            this.y1 = y1;
            this.x2 = x2;
            this.y2 = y2;
            LineType = lineType;
        }
    }
}
