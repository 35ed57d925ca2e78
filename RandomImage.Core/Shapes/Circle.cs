/*
 * A circle shape: the shared position and colours plus a radius.
 */
namespace RandomImage.Core.Shapes
{
    public class Circle : Shape
    {
        public int Radius { get; set; }
    }
}
