/*
 * A polygon shape described by a sequence of vertex points instead of a radius.
 */
namespace RandomImage.Core.Shapes
{
    using System.Collections.Generic;
    using System.Drawing;

    public class Polygon : Shape
    {
        public IEnumerable<Point> Points { get; set; }
    }
}
