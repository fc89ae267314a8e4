/*
 * Exercises the core ElmeBex helpers, one area per test: tolerant double comparison and parsing,
 * the thread-culture scope, command-line parsing through a child process, 3D points, vectors and
 * boxes, polar conversion, 2D screen-to-world mapping, and XML scene loading with selection. The
 * parsing and loading checks run inside FHCultureScope, so they also run under a comma-decimal
 * culture. The scene test registers a private item type with the static FHItem registry before
 * loading. It deletes its temporary file in a finally block.
 */
using ElmeBex.Geometry;
using ElmeBex.Globalisation;
using ElmeBex.Maths;
using ElmeBex.Quality;
using ElmeBex.Renderer;
using ElmeBex.SceneGraph;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using Xunit;

namespace ElmeBex.Tests
{
    public class CoreTests
    {
        [Fact]
        public void DoublesCompareWithinToleranceAndParseEitherSeparator()
        {
            // For values near 1 this pair places the equality tolerance between 1e-7 and 1e-5.
            // IsZero(1e-6) being false puts the zero tolerance below 1e-6.
            Assert.True(FHDouble.IsEqual(1, 1 + 1e-7));
            Assert.False(FHDouble.IsEqual(1, 1.00001));
            Assert.False(FHDouble.IsZero(1e-6));
            // Strict comparisons treat values within tolerance as equal, so 1 is not lower than 1
            // + 1e-7. The or-equal forms below accept such pairs in either direction.
            Assert.False(FHDouble.IsLower(1, 1 + 1e-7));
            Assert.True(FHDouble.IsLower(1, 2) && FHDouble.IsHigher(2, 1));
            Assert.True(FHDouble.IsLowerOrEqual(1 + 1e-7, 1) && FHDouble.IsHigherOrEqual(1 - 1e-7, 1));
            Assert.False(FHDouble.IsHigherOrEqual(1, 2));

            // Both a comma-decimal and a dot-decimal culture are tried. FromString must accept
            // either separator whatever the current culture, and must return false rather than
            // throw on text that is not a number.
            foreach (string lCulture in new[] { "fr-FR", "en-US" })
            {
                using (new FHCultureScope(lCulture))
                {
                    Assert.True(FHDouble.FromString("1,5", out double lComma));
                    Assert.True(FHDouble.FromString("-1.25", out double lDot));
                    Assert.Equal(1.5, lComma);
                    Assert.Equal(-1.25, lDot);
                    Assert.False(FHDouble.FromString("abc", out _));
                }
            }
        }

        [Fact]
        public void CultureScopeSetsAndRestoresTheThreadCulture()
        {
            CultureInfo lBefore = Thread.CurrentThread.CurrentCulture;
            using (new FHCultureScope("fr-FR"))
            {
                // Under fr-FR a plain double formats with a comma, yet FH2DPoint.ToString still
                // prints a dot. Point formatting therefore does not follow the thread culture.
                Assert.Equal("1,5", 1.5.ToString());
                Assert.Equal("(1.5, 2)", new FH2DPoint(1.5, 2).ToString());
            }
            // Assert.Same checks that the very same culture object is put back on dispose, not
            // merely an equal one.
            Assert.Same(lBefore, Thread.CurrentThread.CurrentCulture);
            // An unknown culture name must throw from the constructor, and the thread culture must
            // still be the original one afterwards.
            Assert.ThrowsAny<ArgumentException>(() => new FHCultureScope("no-such-culture-xx"));
            Assert.Same(lBefore, Thread.CurrentThread.CurrentCulture);
        }

        [Fact]
        public void CommandLineSplitsNamedArgumentsOutsideQuotes()
        {
            // Positional arguments are named Arg plus their index, and the index counts named
            // arguments too, so x is Arg2. A value is split at the first '=' outside double
            // quotes. So k keeps the quoted "x=y", while "u=v" has no '=' outside quotes and stays
            // positional as Arg4.
            string[] lLines = CommandLineProbe.Run("a=1 x 'k=\"x=y\"' '\"u=v\"'");

            // Six lines: Arg0 (the probe executable path), the four arguments, and the validation
            // line printed by CommandLineProbe.Print.
            Assert.Equal(6, lLines.Length);
            Assert.StartsWith("Arg0|", lLines[0]);
            Assert.EndsWith("Probe.exe", lLines[0]);
            // Validation passes when every required name is present and fails when one of them,
            // here missing, is absent.
            Assert.Equal(new[] { "a|1", "Arg2|x", "k|\"x=y\"", "Arg4|\"u=v\"", "valid|True,False" }, lLines.Skip(1));

            // With a duplicated name, FindParameter returns the first value, and the lookup is
            // case-sensitive. A parameter with an empty value is not created at all.
            var lSet = new Datas.FHParametersSet(Datas.FHParameter.FromString("n=1"), Datas.FHParameter.FromString("n=2"));
            Assert.Equal("1", lSet.FindParameter("n"));
            Assert.Null(lSet.FindParameter("N"));
            Assert.Null(Datas.FHParameter.FromString("n="));
        }

        [Fact]
        public void PointsVectorsAndBoxes()
        {
            var lPoint = new FH3DPoint(1, 2, 3) + (new FH3DVector(1, 2, 3) ^ new FH3DVector(4, 5, 6)) * 2; // cross (-3, 6, -3)
            // Doubled, the cross product is (-6, 12, -6). Added to (1, 2, 3) it gives (-5, 14,
            // -3), and its length is sqrt(36 + 144 + 36) = sqrt(216).
            Assert.Equal(new[] { -5.0, 14, -3 }, new[] { lPoint.mX, lPoint.mY, lPoint.mZ });
            Assert.Equal(Math.Sqrt(216), (lPoint - new FH3DPoint(1, 2, 3)).Lenght, 9);
            var lUnit = new FH3DVector(3, 4, 0);
            // Normalize works in place: (3, 4, 0) has length 5, giving (0.6, 0.8, 0).
            lUnit.Normalize();
            Assert.Equal(new[] { 0.6, 0.8, 0 }, new[] { lUnit.mX, lUnit.mY, lUnit.mZ }, new DoubleComparer());

            var lBox = new FH3DBoundingBox();
            lBox.AddPoint(new FH3DPoint(1, 2, 3));
            lBox.AddPoint(new FH3DPoint(-1, 5, 0));
            // The two points span min (-1, 2, 0) to max (1, 5, 3), so y = 6 lies outside and the
            // volume is 2 * 3 * 3 = 18.
            Assert.True(lBox.Contains(new FH3DPoint(0, 3, 1)));
            Assert.False(lBox.Contains(new FH3DPoint(0, 6, 1)));
            Assert.Equal(18, lBox.Volume);
            // Scale keeps the centre (0, 3.5, 1.5) and doubles the half-extents (1, 1.5, 1.5),
            // giving -2..2, 0.5..6.5 and -1.5..4.5. It returns a new box, as the unchanged
            // lBox.Min shows.
            FH3DBoundingBox lScaled = lBox.Scale(2);
            Assert.Equal(new[] { -2, 0.5, -1.5, 2, 6.5, 4.5 },
                new[] { lScaled.Min.mX, lScaled.Min.mY, lScaled.Min.mZ, lScaled.Max.mX, lScaled.Max.mY, lScaled.Max.mZ });
            Assert.Equal(-1, lBox.Min.mX);
            Assert.False(lBox.IsEmpty());
            // A box with zero extent on one axis, here z, counts as empty even though it holds two
            // points.
            var lFlat = new FH3DBoundingBox();
            lFlat.AddPoint(new FH3DPoint(0, 0, 1));
            lFlat.AddPoint(new FH3DPoint(1, 1, 1));
            Assert.True(lFlat.IsEmpty());
        }

        /// <summary>
        /// The rows fix the convention: mPhi is atan2(y, x) around z, so (0, -2, 0) gives -pi/2 and
        /// (-1, 0, 0) gives pi. mTheta is the elevation asin(z / r) above the xy-plane. For
        /// example, (1, 1, sqrt 2) has r = 2, theta = pi/4 and phi = pi/4.
        /// </summary>
        [Theory]
        [InlineData(0, 1, 0, 1, 0, 0.5)]
        [InlineData(0, -2, 0, 2, 0, -0.5)]
        [InlineData(-1, 0, 0, 1, 0, 1)]
        [InlineData(0, 0, 3, 3, 0.5, 0)]
        [InlineData(1, 1, 1.4142135623730951, 2, 0.25, 0.25)]
        public void PolarCoordinatesRoundTrip(double x, double y, double z, double r, double thetaOverPi, double phiOverPi)
        {
            var lPolar = new FHPolar(new FH3DVector(x, y, z));
            Assert.Equal(new[] { r, thetaOverPi * Math.PI, phiOverPi * Math.PI }, new[] { lPolar.mR, lPolar.mTheta, lPolar.mPhi }, new DoubleComparer());
            // Converting back must reproduce the input within 1e-9 per component.
            FH3DVector lBack = lPolar.To3DVector();
            Assert.Equal(new[] { x, y, z }, new[] { lBack.mX, lBack.mY, lBack.mZ }, new DoubleComparer());
        }

        [Fact]
        public void ScreenAndWorldMapThroughTheFittedSceneBox()
        {
            var lBox = new FH2DBoundingBox();
            lBox.AddPoint(new FH2DPoint(0, 0));
            lBox.AddPoint(new FH2DPoint(100, 50));
            var lUtil = new FH2DRendererUtil();
            lUtil.SetSceneBoundingBox(lBox); // fitted with a 10% margin: -5..105 x -2.5..52.5

            // Bottom-left pixel is the box's min; the narrower ratio wins (x in 800x600, y in 1200x300).
            AssertPoint(-5, -2.5, lUtil.ScreenToWorld(new FH2DPoint(0, 600), 800, 600));
            // x = (0 + 5) * 800 / 110. Screen y grows downward, so y = 600 - (0 + 2.5) * 800 /
            // 110.
            AssertPoint(5 * 800 / 110.0, 600 - 2.5 * 800 / 110.0, lUtil.WorldToScreen(new FH2DPoint(0, 0), 800, 600));
            // In 1200x300 the y scale 300 / 55 is the smaller one. The box's max corner therefore
            // lands at x = 110 * 300 / 55 = 600 and on the top row, y = 0.
            AssertPoint(600, 0, lUtil.WorldToScreen(new FH2DPoint(105, 52.5), 1200, 300));

            lUtil.SetViewOffset(new FH2DPoint(10, 20));
            // The view distance multiplies the scale to 1600 / 110. The offset is then subtracted
            // on both screen axes after scaling, as the expected values below trace.
            lUtil.SetViewDistance(2);
            FH2DPoint lScreen = lUtil.WorldToScreen(new FH2DPoint(30, 40), 800, 600);
            AssertPoint(35 * 1600 / 110.0 - 10, 600 - 42.5 * 1600 / 110.0 - 20, lScreen);
            // ScreenToWorld must undo the same offset and distance exactly.
            AssertPoint(30, 40, lUtil.ScreenToWorld(lScreen, 800, 600));

            var lEmpty = new FH2DBoundingBox();
            lEmpty.AddPoint(new FH2DPoint(1, 1));
            lEmpty.AddPoint(new FH2DPoint(3, 1));
            // A box of zero height cannot be fitted. The exception carries the corners as named
            // parameters, formatted as FH2DPoint.ToString formats them.
            var lError = Assert.Throws<FHException>(() => lUtil.SetSceneBoundingBox(lEmpty));
            Assert.Equal(new[] { "Min=(1, 1)", "Max=(3, 1)" }, lError.Parameters.Select(p => p.Name + "=" + p.Value));
        }

        [Fact]
        public void SceneLoadsItemsParametersAndChildrenAndSelects()
        {
            string lFile = Path.Combine(Path.GetTempPath(), "ElmeBexScene_" + Guid.NewGuid().ToString("N") + ".xml");
            // The top item lists its children by unique_id, and -1 matches no item. ids holds a
            // non-number, points holds seven numbers, and link refers to item 2, whose type is not
            // registered.
            File.WriteAllText(lFile, "<scene>"
                + "<item type=\"test_node\"><name>top</name><unique_id>0</unique_id><child>1</child><child>2</child><child>-1</child>"
                + "<ids>1,x,3</ids><points>1,2,3,4.5,5,6,7</points><link>2</link></item>"
                + "<item type=\"test_node\"><name>a</name><unique_id>1</unique_id></item>"
                + "<item type=\"no_such_type\"><name>b</name><unique_id>2</unique_id></item></scene>");
            // Registration maps the XML type attribute to the class the loader instantiates.
            FHItem.RegisterItemType("test_node", typeof(TestNode));
            FHItem lRoot;
            try
            {
                // The loader's constructor only registers the WPF mesh and shader items, which
                // cannot load under Mono; Load itself does not need them.
                var lLoader = (FHXmlItemLoader)FormatterServices.GetUninitializedObject(typeof(FHXmlItemLoader));
                // Loading under fr-FR checks that the dot in 4.5 and the comma separators are read
                // independently of the culture.
                using (new FHCultureScope("fr-FR"))
                    lRoot = lLoader.Load(lFile);
            }
            finally { File.Delete(lFile); }

            // Items named as children are attached to their parent rather than to the root, so the
            // root has only top, and the -1 child is dropped.
            var lTop = Assert.IsType<TestNode>(Assert.Single(lRoot.Childs));
            Assert.Equal("top", lTop.Name);
            Assert.Equal(new[] { "a", "b" }, lTop.Childs.Select(c => c.Name));
            // An unregistered type falls back to a plain FHItem instead of failing.
            Assert.IsType<FHItem>(lTop.Childs[1]);
            // Unparseable list entries are skipped: 1,x,3 yields 1 and 3.
            Assert.Equal(new[] { 1, 3 }, lTop.Ids);
            // Points are read in threes and the trailing 7 is dropped, giving (1, 2, 3) and (4.5,
            // 5, 6).
            Assert.Equal(2, lTop.Points.Count);
            Assert.Equal(new[] { 4.5, 5, 6 }, new[] { lTop.Points[1].mX, lTop.Points[1].mY, lTop.Points[1].mZ });
            // The link resolves to the same instance as the loaded child b.
            Assert.Same(lTop.Childs[1], lTop.Link);

            // SelectItem is called on the root yet reaches a grandchild, and it selects only that
            // item. UnSelectAllItems then clears it when called on its parent.
            lRoot.SelectItem(lTop.Childs[1], true);
            Assert.True(lTop.Childs[1].IsSelected);
            Assert.False(lTop.Childs[0].IsSelected);
            FHItem.UnSelectAllItems(lTop);
            Assert.False(lTop.Childs[1].IsSelected);
        }

        /// <summary>
        /// Compares to six decimal places, which is enough for the divisions by 110 in the mapping
        /// test.
        /// </summary>
        private static void AssertPoint(double x, double y, FH2DPoint inPoint)
        {
            Assert.Equal(x, inPoint.X, 6);
            Assert.Equal(y, inPoint.Y, 6);
        }

        /// <summary>A scene item with one parameter of each list/reference kind, for the loader.</summary>
        private class TestNode : FHItem
        {
            public List<int> Ids { get; set; }
            public List<FH3DPoint> Points { get; set; }
            public FHItem Link { get; set; }

            public TestNode()
            {
                // Each parameter binds an XML element name to a property through reflection, which
                // lets the loader fill Ids, Points and Link on this instance.
                Parameters.Add(new FHIntListParam("ids", this, typeof(TestNode).GetProperty("Ids")));
                Parameters.Add(new FHPoint3DListParam("points", this, typeof(TestNode).GetProperty("Points")));
                Parameters.Add(new FHItemParam("link", this, typeof(TestNode).GetProperty("Link")));
            }
        }

        private class DoubleComparer : System.Collections.Generic.IEqualityComparer<double>
        {
            /// <summary>
            /// Equality within 1e-9 is not transitive, so GetHashCode returns a constant to stay
            /// consistent with Equals.
            /// </summary>
            public bool Equals(double a, double b) => Math.Abs(a - b) < 1e-9;
            public int GetHashCode(double a) => 0;
        }
    }
}
