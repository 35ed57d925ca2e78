/*
 * Holds process-wide settings for random image generation and turns them into fresh random draws.
 * Each numeric setting is a Min/Max pair whose public setters keep Min no greater than Max. A
 * matching read-only property returns a new random value from that range on every read. Colour
 * reads pick at random from SelectedColors, which starts as a copy of the fixed palette. Because
 * everything is static, a change made by one caller affects every later draw in the process.
 */
namespace RandomImage.Core
{
    using System;
    using System.Collections.Generic;

    public static class Configuration
    {
        /// <summary>
        /// Every random draw in this class goes through this one shared instance, which _random
        /// creates on first use.
        /// </summary>
        private static Random mRandom
        {
            get
            {
                return _random.Value;
            }
        }

        public static bool GeneralExpanded { get; set; }

        #region Global
        /// <summary>
        /// Backing stores for the public Min/Max pairs. The public setters enforce Min &lt;= Max;
        /// writing these stores directly would bypass that rule.
        /// </summary>
        private static int _CountMin { get; set; } = 1;
        private static int _CountMax { get; set; } = 10;

        private static int _BorderMin { get; set; } = 1;
        private static int _BorderMax { get; set; } = 10;

        private static int _XMin { get; set; } = 1;
        private static int _XMax { get; set; } = 100;

        private static int _YMin { get; set; } = 1;
        private static int _YMax { get; set; } = 100;

        public static int Count
        {
            get
            {
                // Random.Next excludes its upper bound, so the defaults 1 and 10 yield 1 to 9, and
                // when Min equals Max it returns Min. Each read draws a new value.
                return mRandom.Next(CountMin, CountMax);
            }
        }

        public static int CountMin
        {
            get
            {
                return _CountMin;
            }
            set
            {
                // Raising Min above Max drags Max up with it. For example, setting CountMin to 15
                // while CountMax is 10 sets CountMax to 15. The CountMax setter then sees 15 < 15
                // is false and stops, so the two setters call each other at most once.
                _CountMin = value;

                if (_CountMin > CountMax)
                {
                    CountMax = _CountMin;
                }
            }
        }

        public static int CountMax
        {
            get
            {
                return _CountMax;
            }
            set
            {
                // This mirrors the CountMin setter: lowering Max below Min pulls Min down to
                // match. That keeps Random.Next from ever receiving a minimum above its maximum.
                _CountMax = value;

                if (_CountMax < CountMin)
                {
                    CountMin = _CountMax;
                }
            }
        }

        public static float Border
        {
            get
            {
                // Draws an integer from BorderMin to BorderMax minus one and divides by 10 in
                // float. The defaults 1 and 10 therefore give widths from 0.1 to 0.9.
                return (float)mRandom.Next(BorderMin, BorderMax) / 10;
            }
        }

        public static int BorderMin
        {
            get
            {
                return _BorderMin;
            }
            set
            {
                // Follows the same clamping rule as the Count pair, applied to the border range in
                // tenths.
                _BorderMin = value;

                if (_BorderMin > BorderMax)
                {
                    BorderMax = _BorderMin;
                }
            }
        }

        public static int BorderMax
        {
            get
            {
                return _BorderMax;
            }
            set
            {
                _BorderMax = value;

                if (_BorderMax < BorderMin)
                {
                    BorderMin = _BorderMax;
                }
            }
        }

        public static int X
        {
            get
            {
                // X and Y are each a separate draw on every read, so reading X twice gives two
                // unrelated values.
                return mRandom.Next(XMin, XMax);
            }
        }

        public static int XMin
        {
            get
            {
                return _XMin;
            }
            set
            {
                // Follows the same clamping rule as the Count pair; the Y pair below behaves the
                // same way.
                _XMin = value;

                if (_XMin > XMax)
                {
                    XMax = _XMin;
                }
            }
        }

        public static int XMax
        {
            get
            {
                return _XMax;
            }
            set
            {
                _XMax = value;

                if (_XMax < XMin)
                {
                    XMin = _XMax;
                }
            }
        }

        public static int Y
        {
            get
            {
                return mRandom.Next(YMin, YMax);
            }
        }

        public static int YMin
        {
            get
            {
                return _YMin;
            }
            set
            {
                _YMin = value;

                if (_YMin > YMax)
                {
                    YMax = _YMin;
                }
            }
        }

        public static int YMax
        {
            get
            {
                return _YMax;
            }
            set
            {
                _YMax = value;

                if (_YMax < YMin)
                {
                    YMin = _YMax;
                }
            }
        }

        #endregion Global

        #region Circle
        /// <summary>
        /// IndexViewModel reads CirclesEnabled and PolygonsEnabled when it picks a shape type; with
        /// both false it adds no shapes at all.
        /// </summary>
        public static bool CirclesEnabled { get; set; }= true;
        public static bool CirclesExpanded { get; set; }

        private static int _RadiusMin { get; set; } = 1;
        private static int _RadiusMax { get; set; } = 15;

        public static int Radius
        {
            get
            {
                // The default range of 1 to 15 yields radii from 1 to 14.
                return mRandom.Next(RadiusMin, RadiusMax);
            }
        }

        public static int RadiusMin
        {
            get
            {
                return _RadiusMin;
            }
            set
            {
                _RadiusMin = value;

                if (_RadiusMin > RadiusMax)
                {
                    RadiusMax = _RadiusMin;
                }
            }
        }
        public static int RadiusMax
        {
            get
            {
                return _RadiusMax;
            }
            set
            {
                _RadiusMax = value;

                if (_RadiusMax < RadiusMin)
                {
                    RadiusMin = _RadiusMax;
                }
            }
        }
        #endregion Circle

        #region Polygon
        public static bool PolygonsEnabled { get; set; } = true;
        public static bool PolygonsExpanded { get; set; }

        /// <summary>
        /// Both bounds default to 3, and Random.Next returns its minimum when the bounds are equal.
        /// Sides therefore yields 3 until SidesMax is raised, and SidesMax must exceed the largest
        /// wanted count by one.
        /// </summary>
        private static int _SidesMin { get; set; } = 3;
        private static int _SidesMax { get; set; } = 3;

        public static int Sides
        {
            get
            {
                return mRandom.Next(SidesMin, SidesMax);
            }
        }

        public static int SidesMin
        {
            get
            {
                return _SidesMin;
            }
            set
            {
                _SidesMin = value;

                if (_SidesMin > SidesMax)
                {
                    SidesMax = _SidesMin;
                }
            }
        }

        public static int SidesMax
        {
            get
            {
                return _SidesMax;
            }
            set
            {
                _SidesMax = value;

                if (_SidesMax < SidesMin)
                {
                    SidesMin = _SidesMax;
                }
            }
        }

        #endregion Polygon

        #region Color
        public static bool ColorsExpanded { get; set; }

        /// <summary>
        /// The whole palette, in its fixed order.
        /// </summary>
        public static string[] AllColors
        {
            get
            {
                // Returns the palette array itself rather than a copy, so writing into it changes
                // the palette for every reader.
                return mColors;
            }
        }

        #endregion Color

        public static string Fill
        {
            get
            {
                // Picks a uniform index from 0 to Count minus one. If SelectedColors is empty,
                // Random.Next(0, 0) returns 0 and the indexer throws ArgumentOutOfRangeException.
                return SelectedColors[mRandom.Next(0, SelectedColors.Count)];
            }
        }

        public static string Stroke
        {
            get
            {
                // Drawn independently of Fill, so a shape's stroke colour may equal its fill
                // colour.
                return SelectedColors[mRandom.Next(0, SelectedColors.Count)];
            }
        }

        /// <summary>
        /// Lazy with no factory builds one Random through its parameterless constructor the first
        /// time Value is read.
        /// </summary>
        private static Lazy<Random> _random  { get; } = new Lazy<Random>();

        /// <summary>
        /// Holds sixteen hex colour strings, built once on first access; their order fixes each
        /// colour's index in AllColors.
        /// </summary>
        private static Lazy<string[]> _colors { get; } = new Lazy<string[]>(() =>
        {
            return new string[]
            {
                "#ef5350",
                "#ec407a",
                "#ab47bc",
                "#7e57c2",
                "#5c6bc0",
                "#42a5f5",
                "#29b6f6",
                "#26c6da",
                "#26a69a",
                "#66bb6a",
                "#9ccc65",
                "#d4e157",
                "#ffee58",
                "#ffca28",
                "#ffa726",
                "#ff7043"
            };
        });

        private static string[] mColors
        {
            get
            {
                return _colors.Value;
            }
        }

        /// <summary>
        /// The colours Fill and Stroke draw from; it starts as the whole palette. It is declared
        /// after _colors because static initialisers run in text order.
        /// </summary>
        public static List<string> SelectedColors { get; } = new List<string>(mColors);
    }
}
