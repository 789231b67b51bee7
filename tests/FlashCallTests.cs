/*
 * Checks that each viewer call raised on the API's flash control is handled and reaches the
 * recording client's matching callback, with its XML arguments parsed into .NET values. Each test
 * starts the API as the example does, builds viewer XML with P, Entity, Points and Start.N, and
 * sends it through Raise. Raise asserts that the call was taken and returns the client's last
 * arguments for the callback. The last test skips the control and feeds hand-built XML straight to
 * EntityDataFactory to check how each entity type is read, empty values included.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using AxShockwaveFlashObjects;
using GlobeSpotterAPI;
using Xunit;
using static PanoramaViewerApi.Tests.Start;

namespace PanoramaViewerApi.Tests
{
    /// <summary>
    /// Calls from the viewer, raised through the stand-in, reach the client's callbacks parsed.
    /// </summary>
    public class FlashCallTests
    {
        /// <summary>
        /// Filled by Start.Api; its Last method throws if the named callback was never recorded, so
        /// Raise also fails on a call that never reached the client.
        /// </summary>
        private readonly RecordingClient _client;
        /// <summary>
        /// The flash control of that API; raising calls on it drives the client's callbacks.
        /// </summary>
        private readonly AxShockwaveFlash _flash;

        public FlashCallTests()
        {
            // xUnit builds a new instance for each test, so the recorded calls always start from
            // sign-in and viewer 1.
            _flash = Start.Flash(Start.Api(out _client));
        }

        /// <summary>
        /// Wraps an already formed viewer value in a property element with the given id; for
        /// example P("x", N(1)) gives a property x holding &lt;number&gt;1&lt;/number&gt;.
        /// </summary>
        private static string P(string id, string value)
        {
            return "<property id=\"" + id + "\">" + value + "</property>";
        }

        /// <summary>
        /// The type property comes first, followed by the given property elements in order.
        /// </summary>
        private static string Entity(string type, params string[] properties)
        {
            return "<object>" + P("type", "<string>" + type + "</string>") + string.Concat(properties) + "</object>";
        }

        /// <summary>
        /// Takes coordinates in pairs and builds an indexed array of x/y point objects: Points(0,
        /// 0, 10.5, 0) gives property 0 as (0, 0) and property 1 as (10.5, 0). An odd trailing
        /// coordinate is dropped by the integer division.
        /// </summary>
        private static string Points(params double[] coordinates)
        {
            return "<array>" + string.Concat(Enumerable.Range(0, coordinates.Length / 2).Select(i =>
                P(i.ToString(), "<object>" + P("x", N(coordinates[2 * i])) + P("y", N(coordinates[2 * i + 1])) + "</object>"))) + "</array>";
        }

        /// <summary> Raises the command and returns the arguments its callback received. </summary>
        private object[] Raise(string command, string callback, params string[] args)
        {
            // The control answers <true/> when a handler took the call and <false/> otherwise, as
            // the warning test shows, so this assertion catches a name that no handler knows.
            Assert.Equal("<true/>", _flash.RaiseFlashCall(command, args));
            return _client.Last(callback);
        }

        [Fact]
        public void ViewAndClickCallsReachTheClient()
        {
            // The viewer id comes back as uint and yaw, pitch and field of view as doubles, so
            // N(-3) must arrive as -3.0 and not as an int.
            Assert.Equal(new object[] { 2u, 10.5, -3.0, 60.0 }, Raise("hst_viewChanged", "OnViewChanged", N(2), N(10.5), N(-3), N(60)));
            // The clicked position is grouped into one double array after the viewer id.
            Assert.Equal(new object[] { 2u, new[] { 0.25, 0.75, 94000.5 } }, Raise("hst_viewClicked", "OnViewClicked", N(2), N(0.25), N(0.75), N(94000.5)));
            // Viewer id and marker id are both uint; the two coordinates follow as an array.
            Assert.Equal(new object[] { 2u, 7u, new[] { 0.1, 0.2 } }, Raise("hst_markerClicked", "OnMarkerClicked", N(2), N(7), N(0.1), N(0.2)));
            // The feature's properties become a string dictionary, so the number 2 is read back as
            // the text "2".
            Assert.Equal(new object[] { new Dictionary<string, string> { { "name", "Main St" }, { "lanes", "2" } } },
                Raise("hst_wfsFeatureClicked", "OnWfsFeatureClicked", "<object>" + P("name", "<string>Main St</string>") + P("lanes", N(2)) + "</object>"));
            // This call has no viewer id: the focus point is three doubles.
            Assert.Equal(new object[] { 1.5, 2.0, -3.0 }, Raise("hst_focusPointChanged", "OnFocusPointChanged", N(1.5), N(2), N(-3)));
        }

        [Fact]
        public void ImageAndViewerCallsReachTheClient()
        {
            // Each of these calls carries just a viewer id, delivered as a single uint.
            foreach (KeyValuePair<string, string> call in new Dictionary<string, string> {
                { "hst_imageChanged", "OnImageChanged" }, { "hst_imagePreviewCompleted", "OnImagePreviewCompleted" },
                { "hst_imageSegmentLoaded", "OnImageSegmentLoaded" }, { "hst_imageCompleted", "OnImageCompleted" },
                { "hst_imageFailed", "OnImageFailed" }, { "hst_viewLoaded", "OnViewLoaded" }, { "hst_viewerAdded", "OnViewerAdded" },
                { "hst_viewerRemoved", "OnViewerRemoved" }, { "hst_viewerActive", "OnViewerActive" },
                { "hst_viewerInactive", "OnViewerInactive" }, { "hst_maxViewers", "OnMaxViewers" } })
            {
                Assert.Equal(new object[] { 3u }, Raise(call.Key, call.Value, N(3)));
            }
            // Window sizes are unsigned, while the positions in the moved and restored calls are
            // signed, so -10 and -6 must survive.
            Assert.Equal(new object[] { 2u, 640u, 480u }, Raise("hst_viewerWindowResized", "OnViewerWindowResized", N(2), N(640), N(480)));
            Assert.Equal(new object[] { 2u, -10, 20 }, Raise("hst_viewerWindowMoved", "OnViewerWindowMoved", N(2), N(-10), N(20)));
            Assert.Equal(new object[] { 2u, 800u, 600u }, Raise("hst_viewerWindowMaximized", "OnViewerWindowMaximized", N(2), N(800), N(600)));
            Assert.Equal(new object[] { 2u, 5, -6, 320u, 240u }, Raise("hst_viewerWindowRestored", "OnViewerWindowRestored", N(2), N(5), N(-6), N(320), N(240)));
        }

        [Fact]
        public void EntityAndMeasurementCallsReachTheClient()
        {
            // The pos object holds only x; the assertions read the parsed Height.
            string height = Entity("heightEntityType", P("height", N(7)), P("pos", "<object>" + P("x", N(1)) + "</object>"), P("std", N(0.5)));
            object[] changed = Raise("hst_entityDataChanged", "OnEntityDataChanged", N(5), height);
            Assert.Equal(5u, changed[0]);
            Assert.Equal(7, Assert.IsType<HeightEntityData>(changed[1]).Height);
            // Focus changes carry the entity id as a signed int, so -1 passes through where the
            // other calls use uint.
            object[] focus = Raise("hst_entityFocusChanged", "OnEntityFocusChanged", N(-1), height);
            Assert.Equal(-1, focus[0]);
            Assert.IsType<HeightEntityData>(focus[1]);

            // This line entity is reused by the opened, updated and closed calls below; its
            // posArray holds two points.
            string line = Entity("lineEntityType", P("lineLength", N(10.5)), P("std", N(0.2)), P("Tf", N(1)), P("validEstimate", "<true/>"), P("posArray", Points(0, 0, 10.5, 0)));
            // A created measurement reports only its id and its type name as a string, not parsed
            // entity data.
            Assert.Equal(new object[] { 3u, "lineEntityType" }, Raise("hst_measurementCreated", "OnMeasurementCreated", N(3), "<string>lineEntityType</string>"));
            // Opened, updated and closed all parse the entity the same way; the closed callback is
            // named OnmeasurementClosed on the client.
            foreach (KeyValuePair<string, string> call in new Dictionary<string, string> { { "hst_measurementOpened", "OnMeasurementOpened" },
                { "hst_measurementUpdated", "OnMeasurementUpdated" }, { "hst_measurementClosed", "OnmeasurementClosed" } })
            {
                object[] measured = Raise(call.Key, call.Value, N(3), line);
                Assert.Equal(3u, measured[0]);
                Assert.Equal(10.5, Assert.IsType<LineEntityData>(measured[1]).LineLength);
            }
            // Canceling carries only the id, as does a mode change.
            Assert.Equal(new object[] { 3u }, Raise("hst_measurementCanceled", "OnMeasurementCanceled", N(3)));
            Assert.Equal(new object[] { 2u }, Raise("hst_measurementModeChanged", "OnMeasurementModeChanged", N(2)));
        }

        [Fact]
        public void ObservationCallsReachTheClient()
        {
            // Directions arrive as an indexed array of strings.
            string directions = "<array>" + P("0", "<string>12.5,3</string>") + P("1", "<string>80,-1</string>") + "</array>";
            // Each entry is kept as its text, commas included, and is not split into numbers.
            Assert.Equal(new object[] { 4u, new[] { "12.5,3", "80,-1" } }, Raise("hst_observationAdded", "OnObservationAdded", N(4), directions));
            // An empty array yields an empty string array rather than null.
            Assert.Equal(new object[] { 4u, new string[0] }, Raise("hst_observationUpdated", "OnObservationUpdated", N(4), "<array></array>"));
            Assert.Equal(new object[] { 4u }, Raise("hst_observationRemoved", "OnObservationRemoved", N(4)));
        }

        [Fact]
        public void EachEntityTypeIsReadWithEmptyValuesAsNaN()
        {
            // Point entity with std, Tf and pos all filled; std and pos are x/y/z objects.
            PointEntityData point = Assert.IsType<PointEntityData>(EntityDataFactory.CreateEntityData(Start.Xml(Entity("pointEntityType",
                P("std", "<object>" + P("x", N(0.1)) + P("y", N(0.2)) + P("z", N(0.3)) + "</object>"), P("Tf", N(12.5)), P("validEstimate", "<true/>"),
                P("pos", "<object>" + P("x", N(1)) + P("y", N(2)) + P("z", N(3)) + "</object>")))));
            Assert.Equal(new[] { 1, 2, 3, 0.1, 0.2, 0.3, 12.5 }, new[] { point.Position.x, point.Position.y, point.Position.z,
                point.Stdv.Std_x, point.Stdv.Std_y, point.Stdv.Std_z, point.Tf });
            // The test requires Stdv.z to match the position's z, here 3.
            Assert.Equal(point.Position.z, point.Stdv.z);
            Assert.True(point.ValidEstimate);
            // An empty std or Tf value and a pos object without coordinates all read as NaN, and
            // <false/> gives a false ValidEstimate.
            PointEntityData emptyPoint = (PointEntityData)EntityDataFactory.CreateEntityData(Start.Xml(Entity("pointEntityType",
                P("std", ""), P("Tf", ""), P("validEstimate", "<false/>"), P("pos", "<object></object>"))));
            Assert.True(double.IsNaN(emptyPoint.Stdv.Std_x) && double.IsNaN(emptyPoint.Tf) && double.IsNaN(emptyPoint.Position.x));

            LineEntityData line = Assert.IsType<LineEntityData>(EntityDataFactory.CreateEntityData(Start.Xml(Entity("lineEntityType",
                P("lineLength", N(10.5)), P("std", N(0.2)), P("Tf", ""), P("validEstimate", "<false/>"), P("posArray", Points(0, 0, 10.5, 0))))));
            Assert.Equal(new[] { 10.5, 0.2 }, new[] { line.LineLength, line.StdLength });
            Assert.True(double.IsNaN(line.Tf));
            // The points carry only x and y, so each position's z is NaN.
            Assert.Equal(new[] { 0, 0, double.NaN, 10.5, 0, double.NaN }, line.Positions.SelectMany(x => new[] { x.x, x.y, x.z }));
            // Without a posArray property, Positions stays null rather than empty.
            LineEntityData emptyLine = (LineEntityData)EntityDataFactory.CreateEntityData(Start.Xml(Entity("lineEntityType",
                P("lineLength", ""), P("std", ""), P("Tf", ""), P("validEstimate", "<false/>"))));
            Assert.True(double.IsNaN(emptyLine.LineLength) && double.IsNaN(emptyLine.StdLength));
            Assert.Null(emptyLine.Positions);

            // For a height entity Stdv is a single double, so an empty std gives NaN; pos has only
            // z, so x is NaN.
            HeightEntityData height = Assert.IsType<HeightEntityData>(EntityDataFactory.CreateEntityData(Start.Xml(Entity("heightEntityType",
                P("std", ""), P("height", N(4)), P("pos", "<object>" + P("z", N(9)) + "</object>")))));
            Assert.Equal(new[] { 4, 9.0 }, new[] { height.Height, height.Position.z });
            Assert.True(double.IsNaN(height.Stdv) && double.IsNaN(height.Position.x));

            // std0 is empty and std1 is absent, and both read as NaN.
            AreaEntityData area = Assert.IsType<AreaEntityData>(EntityDataFactory.CreateEntityData(Start.Xml(Entity("areaEntityType",
                P("width", N(3)), P("area", N(6)), P("std0", ""), P("height", N(2)), P("z", N(1)), P("posArray", Points(1, 1, 4, 3))))));
            Assert.Equal(new[] { 3, 6, 2, 1.0 }, new[] { area.Width, area.Area, area.Height, area.Z });
            Assert.True(double.IsNaN(area.Stdv0) && double.IsNaN(area.Stdv1));
            Assert.Equal(new[] { 1, 1, 4, 3.0 }, area.PosList.SelectMany(x => new[] { x.x, x.y }));

            // Three points give three PosList entries.
            VolumeEntityData volume = Assert.IsType<VolumeEntityData>(EntityDataFactory.CreateEntityData(Start.Xml(Entity("volumeEntityType",
                P("perimeter", N(12)), P("area", N(6)), P("volume", N(18)), P("height", N(3)), P("z", N(-1)), P("posArray", Points(0, 0, 4, 0, 4, 3))))));
            Assert.Equal(new[] { 12, 6, 18, 3, -1.0 }, new[] { volume.Perimeter, volume.Area, volume.Volume, volume.Height, volume.Z });
            Assert.Equal(3, volume.PosList.Count);

            // An unrecognised type becomes UnknownEntityData, which holds the very node it was
            // given, as Assert.Same checks.
            XmlNode unknown = Start.Xml(Entity("sphereEntityType", P("radius", N(1))));
            Assert.Same(unknown, Assert.IsType<UnknownEntityData>(EntityDataFactory.CreateEntityData(unknown))._xml);
        }
    }
}
