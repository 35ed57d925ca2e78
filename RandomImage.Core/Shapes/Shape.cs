/*
 * Common drawing data for every shape: position, stroke width, and fill and stroke colour strings.
 */
namespace RandomImage.Core.Shapes
{
    public abstract class Shape
    {
        public int X { get; set; }
        public int Y { get; set; }
        public float StrokeWidth { get; set; }
        public string FillColor { get; set; }
        public string StrokeColor { get; set; }
    }
}
