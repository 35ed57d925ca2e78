/*
 * Builds a list of random shapes from the shared Configuration settings and exposes it for
 * display. The constructor fills the list immediately, and GenerateShapes can be called again to
 * replace its contents. For each slot a coin flip picks circle or polygon, and every property of
 * the new shape is a fresh draw from Configuration.
 */
namespace RandomImage.Core.ViewModels
{
    using Shapes;
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    public class IndexViewModel
    {
        private Random mRandom { get; }
        /// <summary>
        /// The same list is reused across calls, and GenerateShapes clears it in place. The
        /// sequence returned by Shapes therefore reflects later regenerations.
        /// </summary>
        private List<Shape> mShapes { get; }

        public IEnumerable<Shape> Shapes
        {
            get
            {
                return mShapes;
            }
        }

        public IndexViewModel()
        {
            mRandom = new Random();
            mShapes = new List<Shape>();

            GenerateShapes();
        }

        public void GenerateShapes()
        {
            mShapes.Clear();

            // Count is read once in the initialiser, so the loop runs one drawn number of times, 1
            // to 9 with default settings. A slot gets no shape when no type is allowed, so the
            // list can end up shorter than that number.
            for (int i = 0, count = Configuration.Count; i < count; i++)
            {
                Shape shape = GetRandomShape();

                if (shape != null)
                {
                    mShapes.Add(shape);
                }
            }
        }

        private Shape GetRandomShape()
        {
            Shape shape = null;

            // The circle branch is taken only when the coin flip lands above 0.5 and circles are
            // enabled; otherwise polygons are tried. With circles disabled every slot becomes a
            // polygon. With polygons disabled about half the slots stay null, and with both
            // disabled none are filled.
            if (mRandom.NextDouble() > 0.5 && Configuration.CirclesEnabled)
            {
                shape = GetRandomCircle();
            }
            else if (Configuration.PolygonsEnabled)
            {
                shape = GetRandomPolygon();
            }

            return shape;
        }

        private Circle GetRandomCircle()
        {
            return new Circle()
            {
                X = Configuration.X,
                Y = Configuration.Y,
                Radius = Configuration.Radius,
                StrokeWidth = Configuration.Border,
                FillColor = Configuration.Fill,
                StrokeColor = Configuration.Stroke,
            };
        }

        private Polygon GetRandomPolygon()
        {
            var points = new List<Point>();

            for (int i = 0, sides = Configuration.Sides; i < sides; i++)
            {
                // Each vertex reads Configuration.X and Y afresh, so the points are independent of
                // one another. The shape's own X and Y are left at 0.
                points.Add(new Point(Configuration.X, Configuration.Y));
            }

            return new Polygon()
            {
                Points = points,
                StrokeWidth = Configuration.Border,
                FillColor = Configuration.Fill,
                StrokeColor = Configuration.Stroke,
            };
        }

        private string GetRandomEllipse()
        {
            // Builds SVG ellipse markup with its centre in percent. Both radii fall from 0 to 14
            // percent, because Random.Next(15) excludes 15.
            return $"<ellipse cx=\"{Configuration.X}%\" cy=\"{Configuration.Y}%\" rx=\"{mRandom.Next(15)}%\" ry=\"{mRandom.Next(15)}%\" stroke-width=\"{Configuration.Border}\" />";
        }

        private string GetRandomRect()
        {
            // Builds SVG rect markup: corner radii run from 2 to 14, and width and height from 0
            // to 14 percent.
            return $"<rect x=\"{Configuration.X}%\" y=\"{Configuration.Y}%\" rx=\"{mRandom.Next(2, 15)}\" ry=\"{mRandom.Next(2, 15)}\" width=\"{mRandom.Next(15)}%\" height=\"{mRandom.Next(15)}%\" stroke-width=\"{Configuration.Border}\" />";
        }
    }
}
