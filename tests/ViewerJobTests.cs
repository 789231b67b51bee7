/*
 * Exercises the API's viewer jobs after a start-up that signed in and opened viewer 1:
 * preferences, opening and closing images, view settings, viewer layout and colours, boolean
 * flags, layers, markers, entities, measurements, locales, screenshots and dialogs. Most tests
 * compare the exact XML requests the API sends, captured by Sent, which keeps only what one action
 * adds to the flash control's request list. Other tests set a value and read it back through the
 * matching getter or the client's recorded callbacks. Layer and marker ids are expected to run
 * from 1 in each fresh instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using AxShockwaveFlashObjects;
using GlobeSpotterAPI;
using Xunit;
using static PanoramaViewerApi.Tests.Start;

namespace PanoramaViewerApi.Tests
{
    /// <summary>
    /// Each job of the viewer through API, after a start-up that signed in and opened viewer 1.
    /// </summary>
    public class ViewerJobTests
    {
        /// <summary>
        /// Records each callback; the tests read it through Last to see what the API reported.
        /// </summary>
        private readonly RecordingClient _client;
        private readonly API _api;
        /// <summary>
        /// The API's flash control, whose Requests list holds every request sent to the viewer, in
        /// order.
        /// </summary>
        private readonly AxShockwaveFlash _flash;

        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts from its own signed-in
        /// API with one viewer.
        /// </summary>
        public ViewerJobTests()
        {
            _api = Start.Api(out _client);
            _flash = Start.Flash(_api);
        }

        /// <summary> The requests that the action sends to the viewer. </summary>
        private string[] Sent(Action action)
        {
            // Counting first lets the result skip the sign-in and earlier requests, so only what
            // the action sent is compared, in order.
            int before = _flash.Requests.Count;
            action();
            return _flash.Requests.Skip(before).ToArray();
        }

        [Fact]
        public void PreferencesReachTheViewerAndItsFactsAreRead()
        {
            // In the service URL the & is escaped as &amp; inside the XML string, and the URL type
            // follows as a number.
            Assert.Equal(new[] {
                Start.Request("setServiceURL", "<string>http://host/wfs?a=1&amp;b=2</string>" + N(258)),
                Start.Request("setAPIKey", "<string>key</string>"),
                Start.Request("setAddressLanguageCode", "<string>NL</string>"),
                Start.Request("setSRSNameViewer", "<string>EPSG:28992</string>"),
                Start.Request("setSRSNameAddress", "<string>EPSG:4326</string>"),
                Start.Request("setSRSNameMap", "<string>EPSG:3857</string>"),
                Start.Request("setTID", "<string>tid-7</string>") }, Sent(() =>
            {
                _api.SetServiceURL("http://host/wfs?a=1&b=2", ServiceUrlType.URL_PANORAMA_SERVICE);
                _api.SetAPIKey("key");
                _api.SetAdressLanguageCode("NL");
                _api.SetSrsNameViewer("EPSG:28992");
                _api.SetSrsNameAddress("EPSG:4326");
                _api.SetSrsNameMap("EPSG:3857");
                _api.SetTID("tid-7");
            }));
            // The code reads back as set; the argument passed to the getter has no effect on the
            // result here.
            Assert.Equal("NL", _api.GetAdressLanguageCode("ignored"));

            Assert.False(string.IsNullOrEmpty(_api.GetApplicationName()));
            // The version parts are strings.
            Assert.Equal("1", _api.GetMajorVersion());
            Assert.Equal("0", _api.GetMinorVersion());
            Permissions permissions = _api.GetPermissions();
            // Every permission except AddLayerWMS is expected to be granted.
            Assert.Equal(new[] { true, true, true, true, true, false }, new[] { permissions.Basic, permissions.MeasureHeight,
                permissions.MeasureArea, permissions.MeasureVolume, permissions.AddLayerWFS, permissions.AddLayerWMS });
        }

        [Fact]
        public void ImagesOpenInViewersUpToTheMaximumAndClose()
        {
            // The image opened during start-up reports yaw 0, pitch 0 and a field of view of 90.
            ViewerParameters opened = (ViewerParameters)_client.Last("OnOpenImageResult")[1];
            Assert.Equal(new[] { 0, 0, 90.0 }, new[] { opened.Yaw, opened.Pitch, opened.HFov });

            // Opening the nearest image adds viewer 2.
            _api.OpenNearestImage("EPSG:28992,1,2", 3);
            Assert.Equal(new object[] { 2u }, _client.Last("OnViewerAdded"));
            object[] result = _client.Last("OnOpenImageResult");
            Assert.Equal("EPSG:28992,1,2", result[0]);
            // No viewer parameters were given, so the reported yaw is NaN.
            Assert.True(double.IsNaN(((ViewerParameters)result[1]).Yaw));
            Assert.Equal(2u, result[2]);

            // A location that is not a coordinate makes the open fail.
            _api.OpenImage("no coordinate", new ViewerParameters(10, 5, 60, "2020-01-01"));
            object[] failed = _client.Last("OnOpenImageFailed");
            Assert.Equal("no coordinate", failed[0]);
            Assert.Equal(10, ((ViewerParameters)failed[1]).Yaw);
            Assert.Equal("2020-01-01", ((ViewerParameters)failed[1]).DateFrom);
            // A failed open echoes the given coordinate and parameters, date included, and reports
            // viewer 0.
            Assert.Equal(0u, failed[2]);

            Assert.Equal("image-1", _api.GetImageID(1));
            RecordingLocation location = _api.GetRecordingLocation(1);
            Assert.Equal("image-1", location.Id);
            // The location is read from RecordingClient.Coordinate, EPSG:28992,94000.5,465000,2.5,
            // which gives X 94000.5, Y 465000 and Z 2.5; SX is absent there, so it is NaN.
            Assert.Equal(new[] { 94000.5, 465000, 2.5 }, new[] { location.X, location.Y, location.Z });
            Assert.True(double.IsNaN(location.SX));
            // The failed open added no viewer, so two remain.
            Assert.Equal(2u, _api.GetViewerCount());

            // With the limit at two and two viewers open, a further open is refused with
            // OnMaxViewers and the count stays at 2.
            _api.SetMaxViewers(2);
            _api.OpenImage("EPSG:28992,3,4", new ViewerParameters(0, 0, 90));
            Assert.Equal(new object[] { 2u }, _client.Last("OnMaxViewers"));
            Assert.Equal(2u, _api.GetViewerCount());

            // Closing viewer 2 reports its removal and leaves one viewer.
            _api.CloseImage(2);
            Assert.Equal(new object[] { 2u }, _client.Last("OnViewerRemoved"));
            Assert.Equal(1u, _api.GetViewerCount());
        }

        [Fact]
        public void TheViewIsSetAndMoved()
        {
            _api.SetYaw(1, 45.5);
            _api.SetPitch(1, -10);
            _api.SetHFov(1, 80);
            _api.SetBrightness(1, 20);
            _api.SetOverlayDrawDistance(1, 30);
            // Each setter's value reads back unchanged from the matching getter.
            Assert.Equal(new[] { 45.5, -10, 80, 20, 30 }, new[] { _api.GetYaw(1), _api.GetPitch(1), _api.GetHFov(1),
                _api.GetBrightness(1), _api.GetOverlayDrawDistance(1) });

            string one = N(1);
            // Every rotation, look and step request starts with the viewer id, here
            // <number>1</number>.
            Assert.Equal(new[] {
                Start.Request("rotateLeft", one + N(10)), Start.Request("rotateRight", one + N(20)),
                Start.Request("rotateUp", one + N(5)), Start.Request("rotateDown", one + N(2.5)),
                Start.Request("lookAtCoordinate", one + N(94001) + N(465002)),
                Start.Request("lookAtCoordinate", one + N(94001) + N(465002) + N(3.5)),
                Start.Request("increaseBrightness", one), Start.Request("decreaseBrightness", one),
                Start.Request("increaseDrawDistance", one), Start.Request("decreaseDrawDistance", one) }, Sent(() =>
            {
                _api.RotateLeft(1, 10);
                _api.RotateRight(1, 20);
                _api.RotateUp(1, 5);
                _api.RotateDown(1, 2.5);
                // Without a z the lookAtCoordinate request carries only x and y; the next call
                // adds 3.5 as a third number.
                _api.LookAtCoordinate(1, 94001, 465002);
                _api.LookAtCoordinate(1, 94001, 465002, 3.5);
                // The brightness and draw-distance steps send only the viewer id.
                _api.IncreaseBrightness(1);
                _api.DecreaseBrightness(1);
                _api.IncreaseDrawDistance(1);
                _api.DecreaseDrawDistance(1);
            }));

            // The focus point set here reads back with all three coordinates.
            _api.SetFocusPoint(new Point3D(1.5, 2, -3));
            Point3D focus = _api.GetFocusPoint();
            Assert.Equal(new[] { 1.5, 2, -3 }, new[] { focus.x, focus.y, focus.z });
        }

        [Fact]
        public void ViewersAreArrangedAndColoured()
        {
            _api.SetActiveViewer(1);
            Assert.Equal(1u, _api.GetActiveViewer());
            _api.SetActiveViewerReplaceMode(true);
            Assert.True(_api.GetActiveViewerReplaceMode());

            // Asking for more viewers than the absolute maximum returns that maximum, while 3 is
            // within range and is taken as given.
            Assert.Equal(_api.GetAbsMaxViewers(), _api.SetMaxViewers(100));
            Assert.Equal(3u, _api.SetMaxViewers(3));
            Assert.Equal(3u, _api.GetMaxViewers());

            Color blue = Color.FromArgb(128, 0, 0, 255);
            // Viewer 1 was opened before the scheme was set; the two viewers opened after it get
            // Red and the half-transparent blue in turn.
            _api.SetViewerBorderColorScheme(new[] { Color.Red, blue });
            _api.OpenImage("EPSG:28992,1,2", new ViewerParameters(0, 0, 90));
            _api.OpenImage("EPSG:28992,3,4", new ViewerParameters(0, 0, 90));
            // ToArgb compares alpha too, so blue's alpha of 128 must be kept.
            Assert.Equal(Color.Red.ToArgb(), _api.GetViewerBorderColor(2).ToArgb());
            Assert.Equal(blue.ToArgb(), _api.GetViewerBorderColor(3).ToArgb());

            _api.SetWindowingMode(MDIWindowingMode.VERTICAL);
            // The windowing mode reads back as a uint, not as the enum.
            Assert.Equal((uint)MDIWindowingMode.VERTICAL, _api.GetWindowingMode());
            _api.SetViewerClickMode(ViewerClickMode.H_V);
            Assert.Equal(ViewerClickMode.H_V, _api.GetViewerClickMode());
        }

        [Fact]
        public void EveryFlagReadsBackWhatWasSet()
        {
            // Pairs each setter with its getter so that one loop covers them all.
            List<Tuple<Action<bool>, Func<bool>>> flags = new List<Tuple<Action<bool>, Func<bool>>>
            {
                Tuple.Create<Action<bool>, Func<bool>>(_api.SetRecordingLocationsVisible, _api.GetRecordingLocationsVisible),
                Tuple.Create<Action<bool>, Func<bool>>(_api.SetDrawingLayerVisible, _api.GetDrawingLayerVisible),
                Tuple.Create<Action<bool>, Func<bool>>(_api.SetMeasureLayerVisible, _api.GetMeasureLayerVisible),
                Tuple.Create<Action<bool>, Func<bool>>(_api.SetAddressLocationsVisible, _api.GetAddressLocationsVisible),
                Tuple.Create<Action<bool>, Func<bool>>(_api.SetActiveViewerReplaceMode, _api.GetActiveViewerReplaceMode),
                Tuple.Create<Action<bool>, Func<bool>>(_api.SetFocusMode, _api.GetFocusMode),
                Tuple.Create<Action<bool>, Func<bool>>(_api.SetContextMenuEnabled, _api.GetContextMenuEnabled),
                Tuple.Create<Action<bool>, Func<bool>>(_api.SetKeyboardEnabled, _api.GetKeyboardEnabled),
                Tuple.Create<Action<bool>, Func<bool>>(_api.SetMapEnabled, _api.GetMapEnabled),
                Tuple.Create<Action<bool>, Func<bool>>(_api.SetMaximizeMap, _api.GetMaximizeMap),
                Tuple.Create<Action<bool>, Func<bool>>(_api.SetShowMap, _api.GetShowMap),
                Tuple.Create<Action<bool>, Func<bool>>(_api.SetUseDateRange, _api.GetUseDateRange),
                Tuple.Create<Action<bool>, Func<bool>>(_api.SetAutoPointPlacement, _api.GetAutoPointPlacement),
                Tuple.Create<Action<bool>, Func<bool>>(_api.SetAutoMaximizeMap, _api.GetAutoMaximizeMap),
                Tuple.Create<Action<bool>, Func<bool>>(_api.SetHideOverlaysWhenMeasuring, _api.GetHideOverlaysWhenMeasuring),
                Tuple.Create<Action<bool>, Func<bool>>(_api.SetViewerBrightnessEnabled, _api.GetViewerBrightnessEnabled),
                Tuple.Create<Action<bool>, Func<bool>>(_api.SetOverlayDistanceEnabled, _api.GetOverlayDistanceEnabled),
                Tuple.Create<Action<bool>, Func<bool>>(_api.SetViewerCycleZoomLevelsEnabled, _api.GetViewerCycleZoomLevelsEnabled),
                Tuple.Create<Action<bool>, Func<bool>>(_api.SetImageInformationEnabled, _api.GetImageInformationEnabled),
                Tuple.Create<Action<bool>, Func<bool>>(_api.SetViewerPrintImageEnabled, _api.GetViewerPrintImageEnabled),
                Tuple.Create<Action<bool>, Func<bool>>(_api.SetViewerSaveImageEnabled, _api.GetViewerSaveImageEnabled),
                Tuple.Create<Action<bool>, Func<bool>>(_api.SetViewerShowLocationEnabled, _api.GetViewerShowLocationEnabled),
                Tuple.Create<Action<bool>, Func<bool>>(_api.SetCloseViewerEnabled, _api.GetCloseViewerEnabled),
                Tuple.Create<Action<bool>, Func<bool>>(_api.SetViewerWindowBorderVisible, _api.GetViewerWindowBorderVisible),
                Tuple.Create<Action<bool>, Func<bool>>(_api.SetViewerToolBarVisible, _api.GetViewerToolBarVisible),
                Tuple.Create<Action<bool>, Func<bool>>(_api.SetViewerCompassVisible, _api.GetViewerCompassVisible),
                Tuple.Create<Action<bool>, Func<bool>>(_api.SetViewerRotationButtonsVisible, _api.GetViewerRotationButtonsVisible),
                Tuple.Create<Action<bool>, Func<bool>>(_api.SetViewerZoomBoxEnabled, _api.GetViewerZoomBoxEnabled),
                Tuple.Create<Action<bool>, Func<bool>>(_api.SetViewerDetailImagesVisible, _api.GetViewerDetailImagesVisible),
            };
            foreach (bool value in new[] { true, false })
            {
                // All flags are set before any is read, so a setter that changes another flag
                // fails here; the second round, with false, catches a getter stuck at true.
                flags.ForEach(x => x.Item1(value));
                Assert.All(flags, x => Assert.Equal(value, x.Item2()));
            }

            // The overlay alpha and the date range read back as set.
            _api.SetViewerOverlayAlpha(0.25);
            Assert.Equal(0.25, _api.GetViewerOverlayAlpha());
            _api.SetDateFrom("2019-01-01");
            _api.SetDateTo("2019-12-31");
            Assert.Equal(new[] { "2019-01-01", "2019-12-31" }, new[] { _api.GetDateFrom(), _api.GetDateTo() });
        }

        [Fact]
        public void LayersAreAddedStyledAndRemoved()
        {
            // The same GML is given once as a string and once as a document, and both must send
            // the same request.
            XmlDocument gml = new XmlDocument();
            gml.LoadXml("<FeatureCollection><a>1</a></FeatureCollection>");
            // The number the test expects for Color.Red in layer and style requests.
            string red = N(4294901760);
            string[] sent = Sent(() =>
            {
                // Layer ids count up from 1 across every kind of layer.
                Assert.Equal(new uint[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 }, new[] {
                    _api.AddWFSLayer("w", "http://host/wfs", "roads", "1.0.0", Color.Red),
                    _api.AddWFSLayer("w", "http://host/wfs", "roads", "1.0.0", Color.Red, true),
                    _api.AddWFSLayer("w", "http://host/wfs", "roads", "1.0.0", "<sld/>", false),
                    _api.AddGMLLayer("g", gml.OuterXml, Color.Red),
                    _api.AddGMLLayer("g", gml, Color.Red),
                    _api.AddWMSLayer("m", "http://host/wms", "a,b", "1.1.1", true, false),
                    _api.AddWMSLayer("m", "http://host/wms", "a,b", "1.1.1", true, false, true),
                    _api.AddOSMLayer("o", "http://host/${z}/${x}/${y}.png"),
                    _api.AddOSMLayer("o", "http://host/${z}/${x}/${y}.png", true) });
                // Styling by colour sends the colour as a number; styling by SLD sends the SLD as
                // an escaped string.
                _api.ApplyStyle(3, Color.Red);
                _api.ApplyStyle(3, "<sld/>");
                _api.RemoveLayer(3);
            });
            string wfs = "<string>w</string><string>http://host/wfs</string><string>roads</string><string>1.0.0</string>";
            // The GML text is escaped inside the XML string and followed by the colour.
            string gmlLayer = "<string>g</string><string>&lt;FeatureCollection&gt;&lt;a&gt;1&lt;/a&gt;&lt;/FeatureCollection&gt;</string>" + red;
            // The two WMS flags are sent as <true/> and <false/>, in order.
            string wms = "<string>m</string><string>http://host/wms</string><string>a,b</string><string>1.1.1</string><true/><false/>";
            string osm = "<string>o</string><string>http://host/${z}/${x}/${y}.png</string>";
            // A trailing flag is appended only by the overloads that take one; the SLD overload
            // sends the SLD string and its flag in place of a colour.
            Assert.Equal(new[] {
                Start.Request("addWFSLayer", wfs + red), Start.Request("addWFSLayer", wfs + red + "<true/>"),
                Start.Request("addWFSLayer", wfs + "<string>&lt;sld/&gt;</string><false/>"),
                Start.Request("addGMLLayer", gmlLayer), Start.Request("addGMLLayer", gmlLayer),
                Start.Request("addWMSLayer", wms), Start.Request("addWMSLayer", wms + "<true/>"),
                Start.Request("addOSMLayer", osm), Start.Request("addOSMLayer", osm + "<true/>"),
                Start.Request("applyStyle", N(3) + red), Start.Request("applyStyle", N(3) + "<string>&lt;sld/&gt;</string>"),
                Start.Request("removeLayer", N(3)) }, sent);
        }

        [Fact]
        public void MarkersAreDrawnStyledAndCleared()
        {
            string[] sent = Sent(() =>
            {
                // Marker ids run from 1 across every drawing method, with or without a label.
                Assert.Equal(new uint[] { 1, 2, 3, 4, 5, 6 }, new[] {
                    _api.DrawMarkerAtXY(1, 0.5, 0.25), _api.DrawMarkerAtXY(1, 0.5, 0.25, "xy"),
                    _api.DrawMarkerAtHV(1, 90, -5), _api.DrawMarkerAtHV(1, 90, -5, "hv"),
                    _api.DrawMarkerInDirection(1, 1, 2, 3), _api.DrawMarkerInDirection(1, 1, 2, 3, "dir") });
                _api.ClearMarker(1, 2);
                _api.ClearMarkers(1);
                _api.SetMarkerImageURL("http://host/marker.png");
                _api.SetMarkerColor(Color.Blue);
                _api.SetMarkerSize(12);
                _api.SetDrawingMode(DrawingMode.CROSS_HAIR);
            });
            string one = N(1);
            // A label, when given, is appended as a string; the marker colour and the drawing mode
            // are sent as numbers.
            Assert.Equal(new[] {
                Start.Request("drawMarkerAtXY", one + N(0.5) + N(0.25)), Start.Request("drawMarkerAtXY", one + N(0.5) + N(0.25) + "<string>xy</string>"),
                Start.Request("drawMarkerAtHV", one + N(90) + N(-5)), Start.Request("drawMarkerAtHV", one + N(90) + N(-5) + "<string>hv</string>"),
                Start.Request("drawMarkerInDirection", one + N(1) + N(2) + N(3)),
                Start.Request("drawMarkerInDirection", one + N(1) + N(2) + N(3) + "<string>dir</string>"),
                Start.Request("clearMarker", one + N(2)), Start.Request("clearMarkers", one),
                Start.Request("setMarkerImageURL", "<string>http://host/marker.png</string>"),
                Start.Request("setMarkerColor", N(4278190335)), Start.Request("setMarkerSize", N(12)),
                Start.Request("setDrawingMode", N(3)) }, sent);
        }

        [Fact]
        public void EntitiesCarryTheirData()
        {
            // -1 means that no entity has the focus.
            Assert.Equal(-1, _api.GetFocusEntity());
            uint height = _api.AddHeightEntity("h", 12.5, new Point3D(1, 2, 3));
            // The corners (1,1) and (4,3) give width 3 and height 2, so an area of 6; the 0.5
            // becomes Z.
            uint area = _api.AddAreaEntity("a", 4, new Point2D(1, 1), new Point2D(4, 3), 0.5);
            // The triangle (0,0), (4,0), (4,3) has sides 4, 3 and 5, so a perimeter of 12 and an
            // area of 6; with height 2 the volume is 12.
            uint volume = _api.AddVolumeEntity("v", 2, new List<Point2D> { new Point2D(0, 0), new Point2D(4, 0), new Point2D(4, 3) }, 1);
            // Two points are too few for a volume, so ArgumentException is thrown.
            Assert.Throws<ArgumentException>(() => _api.AddVolumeEntity("v", 2, new List<Point2D> { new Point2D(0, 0), new Point2D(4, 0) }, 1));

            Assert.Equal("h", _api.GetEntityName(height));
            // The & in the description reads back unchanged.
            _api.SetEntityDescription(area, "a & b");
            Assert.Equal("a & b", _api.GetEntityDescription(area));
            _api.SetFocusEntity(area);
            Assert.Equal((int)area, _api.GetFocusEntity());

            HeightEntityData h = Assert.IsType<HeightEntityData>(_api.GetEntityData(height));
            Assert.Equal(new[] { 12.5, 1, 2, 3 }, new[] { h.Height, h.Position.x, h.Position.y, h.Position.z });
            // No standard deviation was given, so Stdv is NaN.
            Assert.True(double.IsNaN(h.Stdv));

            AreaEntityData a = Assert.IsType<AreaEntityData>(_api.GetEntityData(area));
            Assert.Equal(new[] { 3, 2, 6, 0.5 }, new[] { a.Width, a.Height, a.Area, a.Z });
            Assert.Equal(new[] { 1, 1, 4, 3.0 }, a.PosList.SelectMany(x => new[] { x.x, x.y }));
            Assert.True(double.IsNaN(a.Stdv0) && double.IsNaN(a.Stdv1));

            VolumeEntityData v = Assert.IsType<VolumeEntityData>(_api.GetEntityData(volume));
            Assert.Equal(new[] { 12, 6, 12, 2, 1.0 }, new[] { v.Perimeter, v.Area, v.Volume, v.Height, v.Z });
            Assert.Equal(3, v.PosList.Count);

            // Removing one entity clears only its name; RemoveAllEntities then clears the rest.
            _api.RemoveEntity(height);
            Assert.Null(_api.GetEntityName(height));
            Assert.Equal("a", _api.GetEntityName(area));
            _api.RemoveAllEntities();
            Assert.Null(_api.GetEntityName(area));
        }

        [Fact]
        public void MeasurementsReportTheirSteps()
        {
            // Each measurement reports its new id and its type name.
            uint point = _api.AddPointMeasurement("p");
            Assert.Equal(new object[] { point, "pointEntityType" }, _client.Last("OnMeasurementCreated"));
            uint line = _api.AddLineMeasurement("l");
            Assert.Equal(new object[] { line, "lineEntityType" }, _client.Last("OnMeasurementCreated"));

            _api.OpenMeasurement(point);
            Assert.Equal(point, _client.Last("OnMeasurementOpened")[0]);
            // A point that has just been opened has no valid estimate, and its position, std and
            // Tf are NaN.
            PointEntityData opened = Assert.IsType<PointEntityData>(_client.Last("OnMeasurementOpened")[1]);
            Assert.False(opened.ValidEstimate);
            Assert.True(double.IsNaN(opened.Position.x) && double.IsNaN(opened.Stdv.Std_x) && double.IsNaN(opened.Tf));

            _api.CloseMeasurement(line);
            Assert.Equal(line, _client.Last("OnmeasurementClosed")[0]);
            // A line closed without points has an empty Positions list and a NaN length, reported
            // through OnmeasurementClosed.
            LineEntityData closed = Assert.IsType<LineEntityData>(_client.Last("OnmeasurementClosed")[1]);
            Assert.Empty(closed.Positions);
            Assert.True(double.IsNaN(closed.LineLength));

            // Canceling reports the id and removes the entity, so its name reads null.
            _api.CancelMeasurement(point);
            Assert.Equal(new object[] { point }, _client.Last("OnMeasurementCanceled"));
            Assert.Null(_api.GetEntityName(point));
        }

        [Fact]
        public void OnlyASupportedLocaleIsTaken()
        {
            Assert.Contains("nl_nl", _api.GetSupportedLanguageLocales());
            Assert.True(_api.SetLanguageLocale("nl_nl"));
            // An unsupported locale is refused with false, and the earlier locale stays.
            Assert.False(_api.SetLanguageLocale("xx_yy"));
            Assert.Equal("nl_nl", _api.GetLanguageLocale());
        }

        [Fact]
        public void ScreenshotsShowTheViewerAndDialogsAreShown()
        {
            // Screenshots follow the gui size, and with nothing drawn both corner pixels carry the
            // control's back colour.
            _api.gui.Size = new Size(40, 30);
            _flash.BackColor = Color.FromArgb(255, 10, 20, 30);
            foreach (Bitmap shot in new[] { _api.GetViewerScreenshot(1), _api.GetViewshot(1) })
            {
                Assert.Equal(new Size(40, 30), shot.Size);
                Assert.Equal(_flash.BackColor.ToArgb(), shot.GetPixel(0, 0).ToArgb());
                Assert.Equal(_flash.BackColor.ToArgb(), shot.GetPixel(39, 29).ToArgb());
            }

            // The dialogs are requested with the viewer id only.
            Assert.Equal(new[] { Start.Request("showViewerSaveDialog", N(1)), Start.Request("showViewerPrintDialog", N(1)) }, Sent(() =>
            {
                _api.ShowViewerSaveDialog(1);
                _api.ShowViewerPrintDialog(1);
            }));
        }
    }
}
