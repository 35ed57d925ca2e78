/*
 * Checks the static Configuration settings and the IndexViewModel built on them: each min/max pair
 * keeps min no higher than max, drawn values stay in range, colors come from the selection, and
 * the shape switches and count decide what a new picture holds. Every test writes to the shared
 * static settings, so Dispose restores the defaults after each test and the assembly attribute
 * below stops tests from running at the same time. The page tests call the same restore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RandomImage.Core;
using RandomImage.Core.Shapes;
using RandomImage.Core.ViewModels;
using Xunit;

// Configuration is static: tests that change it must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RandomImage.Tests
{
    /// <summary>
    /// xUnit creates a new instance for each test and calls Dispose after it, so every test starts
    /// from the defaults.
    /// </summary>
    public class ConfigurationTests : IDisposable
    {
        /// <summary>
        /// Puts every setting back to its starting value after a test.
        /// </summary>
        internal static void RestoreDefaults()
        {
            Configuration.CountMin = 1;
            Configuration.CountMax = 10;
            Configuration.BorderMin = 1;
            Configuration.BorderMax = 10;
            Configuration.XMin = 1;
            Configuration.XMax = 100;
            Configuration.YMin = 1;
            Configuration.YMax = 100;
            Configuration.RadiusMin = 1;
            Configuration.RadiusMax = 15;
            Configuration.SidesMin = 3;
            Configuration.SidesMax = 3;
            Configuration.CirclesEnabled = true;
            Configuration.PolygonsEnabled = true;
            Configuration.GeneralExpanded = false;
            Configuration.ColorsExpanded = false;
            Configuration.CirclesExpanded = false;
            Configuration.PolygonsExpanded = false;
            // Clearing before refilling leaves every color selected exactly once, whatever a test
            // removed or added.
            Configuration.SelectedColors.Clear();
            Configuration.SelectedColors.AddRange(Configuration.AllColors);
        }

        public void Dispose()
        {
            RestoreDefaults();
        }

        /// <summary>
        /// Each row holds one pair's setters and getters as delegates, so a single theory checks
        /// all six pairs the same way.
        /// </summary>
        public static IEnumerable<object[]> Ranges()
        {
            yield return Range(v => Configuration.CountMin = v, () => Configuration.CountMin, v => Configuration.CountMax = v, () => Configuration.CountMax);
            yield return Range(v => Configuration.BorderMin = v, () => Configuration.BorderMin, v => Configuration.BorderMax = v, () => Configuration.BorderMax);
            yield return Range(v => Configuration.XMin = v, () => Configuration.XMin, v => Configuration.XMax = v, () => Configuration.XMax);
            yield return Range(v => Configuration.YMin = v, () => Configuration.YMin, v => Configuration.YMax = v, () => Configuration.YMax);
            yield return Range(v => Configuration.RadiusMin = v, () => Configuration.RadiusMin, v => Configuration.RadiusMax = v, () => Configuration.RadiusMax);
            yield return Range(v => Configuration.SidesMin = v, () => Configuration.SidesMin, v => Configuration.SidesMax = v, () => Configuration.SidesMax);
        }

        private static object[] Range(Action<int> setMin, Func<int> getMin, Action<int> setMax, Func<int> getMax)
        {
            return new object[] { setMin, getMin, setMax, getMax };
        }

        [Theory]
        [MemberData(nameof(Ranges))]
        public void EachMinMaxPairDragsTheOther(Action<int> setMin, Func<int> getMin, Action<int> setMax, Func<int> getMax)
        {
            // The steps build on each other: 5 and 8 are kept as set. A min of 20, above max 8,
            // pulls max up to 20. Then a max of 2, below min 20, pulls min down to 2.
            setMin(5);
            setMax(8);
            Assert.Equal((5, 8), (getMin(), getMax()));

            setMin(20);
            Assert.Equal((20, 20), (getMin(), getMax()));

            setMax(2);
            Assert.Equal((2, 2), (getMin(), getMax()));
        }

        [Fact]
        public void DrawsStayInTheirRange()
        {
            // The test treats max as exclusive. X with 10 and 12 must stay in 10..11, and sides
            // with the default min 3 and max 5 must stay in 3..4. A border of 4..4 must come out
            // as 0.4, a tenth of the setting.
            Configuration.XMin = 10;
            Configuration.XMax = 12;
            Configuration.BorderMin = 4;
            Configuration.BorderMax = 4;
            Configuration.SidesMax = 5;

            for (int i = 0; i < 200; i++)
            {
                Assert.InRange(Configuration.X, 10, 11);
                Assert.Equal(0.4f, Configuration.Border);
                Assert.InRange(Configuration.Sides, 3, 4);
            }
        }

        [Fact]
        public void ColorsComeOnlyFromTheSelectionAndEachCanBeDrawn()
        {
            // Only the last two colors stay selected. Over 200 rounds, Fill and Stroke must both
            // draw from them, and together they must show both colors.
            string[] kept = Configuration.AllColors.TakeLast(2).ToArray();
            Configuration.SelectedColors.Clear();
            Configuration.SelectedColors.AddRange(kept);

            var drawn = new HashSet<string>();
            for (int i = 0; i < 200; i++)
            {
                drawn.Add(Configuration.Fill);
                drawn.Add(Configuration.Stroke);
            }

            Assert.Equal(kept.OrderBy(c => c), drawn.OrderBy(c => c));
        }

        [Fact]
        public void TheSwitchesChooseTheKindsOfShape()
        {
            // A CountMin of 30 drags CountMax up from 10 to 30, so each picture holds exactly 30
            // shapes. That is enough for both kinds to show while both switches are on. The
            // constructor draws the first picture, so Shapes is checked before any call to
            // GenerateShapes.
            Configuration.CountMin = 30;
            var viewModel = new IndexViewModel();
            Assert.Contains(viewModel.Shapes, s => s is Circle);
            Assert.Contains(viewModel.Shapes, s => s is Polygon);

            Configuration.CirclesEnabled = false;
            viewModel.GenerateShapes();
            Assert.Equal(30, viewModel.Shapes.Count());
            Assert.All(viewModel.Shapes, s => Assert.IsType<Polygon>(s));

            Configuration.CirclesEnabled = true;
            Configuration.PolygonsEnabled = false;
            viewModel.GenerateShapes();
            Assert.All(viewModel.Shapes, s => Assert.IsType<Circle>(s));

            // With both switches off, GenerateShapes must produce no shapes at all.
            Configuration.CirclesEnabled = false;
            viewModel.GenerateShapes();
            Assert.Empty(viewModel.Shapes);
        }

        [Fact]
        public void TheCountAndTheSidesAreDrawnOnceAndHeld()
        {
            // Count and Sides draw 1..99 and 3..99, about half the time 50 or more: in twenty
            // pictures some hold 50 shapes or a polygon of 50 points, unless the draws skew low.
            Configuration.CountMax = 100;
            Configuration.SidesMax = 100;
            Configuration.CirclesEnabled = false;
            var viewModel = new IndexViewModel();
            int mostShapes = 0;
            int mostSides = 0;

            for (int i = 0; i < 20; i++)
            {
                viewModel.GenerateShapes();
                mostShapes = Math.Max(mostShapes, viewModel.Shapes.Count());
                // Cast works because circles are off. Max always has a shape to take, because
                // CountMin keeps its default of 1. The upper bound of 99 below follows from the
                // exclusive max of 100.
                mostSides = Math.Max(mostSides, viewModel.Shapes.Cast<Polygon>().Max(p => p.Points.Count()));
            }

            Assert.InRange(mostShapes, 50, 99);
            Assert.InRange(mostSides, 50, 99);
        }

        [Fact]
        public void RegeneratingReplacesTheShapes()
        {
            Configuration.CountMin = 6;
            Configuration.CountMax = 6;
            var viewModel = new IndexViewModel();
            Shape[] first = viewModel.Shapes.ToArray();

            // The count is pinned at 6, so the check is about replacement and not size: none of
            // the first six shapes may equal any new one.
            viewModel.GenerateShapes();

            Assert.Equal(6, viewModel.Shapes.Count());
            Assert.Empty(viewModel.Shapes.Intersect(first));
        }
    }
}
