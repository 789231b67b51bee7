// Stand-in for the movie player's ActiveX control and the viewer movie it plays: a host program
// and a renderer, which are not rebuilt here. On Windows the real interop assembly
// AxInterop.ShockwaveFlashObjects replaces this project. It plays the movie's part plainly, on the
// caller's thread, answering from the requests it was given.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using System.Xml;

namespace AxShockwaveFlashObjects
{
    public delegate void _IShockwaveFlashEvents_FlashCallEventHandler(object sender, _IShockwaveFlashEvents_FlashCallEvent e);

    /// <summary> A call from the movie to its host. </summary>
    public class _IShockwaveFlashEvents_FlashCallEvent
    {
        public string request;

        public _IShockwaveFlashEvents_FlashCallEvent(string request)
        {
            this.request = request;
        }
    }

    /// <summary> The player control with the viewer movie loaded. </summary>
    public class AxShockwaveFlash : Control
    {
        /// <summary> The movie's calls to its host. </summary>
        public event _IShockwaveFlashEvents_FlashCallEventHandler FlashCall;

        /// <summary> Every request the movie received, in order. </summary>
        public readonly List<string> Requests = new List<string>();

        /// <summary> The most viewers the movie can show. </summary>
        public const uint AbsMaxViewers = 4;
        /// <summary> The language locales the movie supports. </summary>
        public static readonly string[] Locales = { "en_us", "nl_nl", "de_de", "fr_fr" };

        private string _movie;
        private string _returnValue;
        private bool _signedIn;
        private uint _maxViewers = AbsMaxViewers;
        private string _focusPoint = "<undefined/>";
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();
        /// <summary> The input each viewer opened. </summary>
        private readonly Dictionary<uint, string> _viewers = new Dictionary<uint, string>();
        /// <summary> The border colour of each viewer. </summary>
        private readonly Dictionary<uint, string> _viewerColors = new Dictionary<uint, string>();
        private List<string> _borderColors = new List<string>();
        private int _colorsUsed;
        private readonly HashSet<uint> _layers = new HashSet<uint>();
        /// <summary> The viewer of each marker. </summary>
        private readonly Dictionary<uint, uint> _markers = new Dictionary<uint, uint>();
        /// <summary> The name and data of each entity. </summary>
        private readonly Dictionary<uint, string[]> _entities = new Dictionary<uint, string[]>();
        private uint _lastViewer, _lastLayer, _lastMarker, _lastEntity;

        /// <summary>
        /// Loading the movie makes it call hst_componentReady, then hst_apiReady once it was given
        /// a user name and password, else hst_apiFailed.
        /// </summary>
        public string Movie
        {
            get { return _movie; }
            // The value is only stored, never loaded, and both calls are raised before the setter
            // returns. With the real control, the movie's calls arrive only after the movie has
            // loaded.
            set
            {
                _movie = value;
                RaiseFlashCall("hst_componentReady");
                RaiseFlashCall(_signedIn ? "hst_apiReady" : "hst_apiFailed");
            }
        }

        /// <summary> Calls a function of the movie and returns its XML reply. </summary>
        public string CallFunction(string request)
        {
            // Answers from this class's own dictionaries instead of a loaded movie, so a function
            // it does not know gives <undefined/>. The real control passes the request to the
            // functions the movie has registered.
            Requests.Add(request);
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(request);
            string name = xml.DocumentElement.GetAttribute("name");
            List<XmlElement> args = xml.DocumentElement.SelectNodes("arguments/*").Cast<XmlElement>().ToList();
            switch (name)
            {
                case "setUserNamePassword":         _signedIn = true; break;
                case "getAPIReadyState":            return _signedIn ? "<true/>" : "<false/>";
                case "getApplicationName":          return Str("Panorama viewer stand-in");
                case "getMajorVersion":             return Str("1");
                case "getMinorVersion":             return Str("0");
                case "getPermissions":              return Obj(Prop("basic", "<true/>"), Prop("measureHeight", "<true/>"), Prop("measureArea", "<true/>"),
                                                               Prop("measureVolume", "<true/>"), Prop("addLayerWFS", "<true/>"), Prop("addLayerWMS", "<false/>"));
                case "getSupportedLanguageLocales": return Arr(Locales.Select(Str));
                case "setLanguageLocale":
                    if (!Locales.Contains(args[0].InnerText))
                    {
                        return "<false/>";
                    }
                    _values["LanguageLocale"] = args[0].OuterXml;
                    return "<true/>";
                case "getAbsMaxViewers":            return Num(AbsMaxViewers);
                case "getMaxViewers":               return Num(_maxViewers);
                case "setMaxViewers":               _maxViewers = Math.Min(Id(args[0]), AbsMaxViewers); return Num(_maxViewers);
                case "getFocusEntity":              return Stored(name, args) ?? Num(-1);
                case "setFocusPoint":               _focusPoint = Obj(Prop("x", args[0].OuterXml), Prop("y", args[1].OuterXml), Prop("z", args[2].OuterXml)); break;
                case "getFocusPoint":               return _focusPoint;

                case "openImage":                   OpenImage(args[0].InnerText, args[1].OuterXml); break;
                case "openNearestImage":            OpenImage(args[0].InnerText, "<null/>"); break;
                case "closeImage":
                    if (_viewers.Remove(Id(args[0])))
                    {
                        RaiseFlashCall("hst_viewerRemoved", args[0].OuterXml);
                    }
                    break;
                case "getViewerCount":              return Num(_viewers.Count);
                case "getImageID":                  return Str(ImageId(Id(args[0])));
                case "getRecordingLocation":
                    string[] input = _viewers[Id(args[0])].Split(',');
                    return Obj(new[] { Prop("id", Str(ImageId(Id(args[0])))) }
                               .Concat(new[] { "x", "y", "z" }.Take(input.Length - 1).Select((x, i) => Prop(x, "<number>" + input[i + 1] + "</number>"))).ToArray());
                case "setViewerBorderColorScheme":  _borderColors = args[0].SelectNodes("property/*").Cast<XmlNode>().Select(x => x.OuterXml).ToList(); _colorsUsed = 0; break;
                case "getViewerBorderColor":        return _viewerColors[Id(args[0])];
                case "getViewerScreenshot":
                    int width = Width > 0 ? Width : 4, height = Height > 0 ? Height : 3;
                    byte[] pixel = { BackColor.A, BackColor.R, BackColor.G, BackColor.B };
                    byte[] data = Enumerable.Repeat(pixel, width * height).SelectMany(x => x).ToArray();
                    return Obj(Prop("width", Num(width)), Prop("height", Num(height)), Prop("data", Str(Convert.ToBase64String(data))));

                case "addWFSLayer":
                case "addGMLLayer":
                case "addWMSLayer":
                case "addOSMLayer":                 _layers.Add(++_lastLayer); return Num(_lastLayer);
                case "removeLayer":                 _layers.Remove(Id(args[0])); break;
                case "drawMarkerAtXY":
                case "drawMarkerAtHV":
                case "drawMarkerInDirection":       _markers[++_lastMarker] = Id(args[0]); return Num(_lastMarker);
                case "clearMarker":                 _markers.Remove(Id(args[1])); break;
                case "clearMarkers":
                    foreach (uint marker in _markers.Where(x => x.Value == Id(args[0])).Select(x => x.Key).ToList())
                    {
                        _markers.Remove(marker);
                    }
                    break;

                case "addHeightEntity":
                    return AddEntity(args[0].InnerText, "heightEntityType", Prop("height", args[1].OuterXml), Prop("pos", args[2].OuterXml), Prop("std", "<null/>"));
                case "addAreaEntity":
                    double boxWidth = Math.Abs(Coordinate(args[3], "x") - Coordinate(args[2], "x"));
                    double boxHeight = Math.Abs(Coordinate(args[3], "y") - Coordinate(args[2], "y"));
                    return AddEntity(args[0].InnerText, "areaEntityType", Prop("posArray", Arr(new[] { args[2].OuterXml, args[3].OuterXml })),
                                     Prop("width", Num(boxWidth)), Prop("height", Num(boxHeight)), Prop("area", Num(boxWidth * boxHeight)),
                                     Prop("z", args[4].OuterXml), Prop("std0", "<null/>"));
                case "addVolumeEntity":
                    List<XmlNode> points = args[2].SelectNodes("property/object").Cast<XmlNode>().ToList();
                    double perimeter = 0, area = 0;
                    for (int i = 0; i < points.Count; i++)
                    {
                        XmlNode a = points[i], b = points[(i + 1) % points.Count];
                        double dx = Coordinate(b, "x") - Coordinate(a, "x"), dy = Coordinate(b, "y") - Coordinate(a, "y");
                        perimeter += Math.Sqrt(dx * dx + dy * dy);
                        area += Coordinate(a, "x") * Coordinate(b, "y") - Coordinate(b, "x") * Coordinate(a, "y");
                    }
                    area = Math.Abs(area) / 2;
                    return AddEntity(args[0].InnerText, "volumeEntityType", Prop("posArray", args[2].OuterXml), Prop("perimeter", Num(perimeter)),
                                     Prop("area", Num(area)), Prop("volume", Num(area * double.Parse(args[1].InnerText, CultureInfo.InvariantCulture))),
                                     Prop("height", args[1].OuterXml), Prop("z", args[3].OuterXml));
                case "addPointMeasurement":
                    return AddMeasurement(args[0].InnerText, "pointEntityType", Prop("pos", "<object></object>"));
                case "addLineMeasurement":
                    return AddMeasurement(args[0].InnerText, "lineEntityType", Prop("posArray", "<array></array>"), Prop("lineLength", "<null/>"));
                case "openMeasurement":             RaiseFlashCall("hst_measurementOpened", args[0].OuterXml, _entities[Id(args[0])][1]); break;
                case "closeMeasurement":            RaiseFlashCall("hst_measurementClosed", args[0].OuterXml, _entities[Id(args[0])][1]); break;
                case "cancelMeasurement":
                    _entities.Remove(Id(args[0]));
                    RaiseFlashCall("hst_measurementCanceled", args[0].OuterXml);
                    break;
                case "getEntityName":               return _entities.ContainsKey(Id(args[0])) ? Str(_entities[Id(args[0])][0]) : "<undefined/>";
                case "getEntityData":               return _entities.ContainsKey(Id(args[0])) ? _entities[Id(args[0])][1] : "<undefined/>";
                case "removeEntity":                _entities.Remove(Id(args[0])); break;
                case "removeAllEntities":           _entities.Clear(); break;

                default:
                    // setX(a..., v) stores v for its leading arguments, getX(a...) answers it.
                    if (name.StartsWith("set") && args.Count > 0)
                    {
                        _values[name.Substring(3) + string.Concat(args.Take(args.Count - 1).Select(x => x.OuterXml))] = args[args.Count - 1].OuterXml;
                    }
                    else if (name.StartsWith("get"))
                    {
                        return Stored(name, args) ?? "<undefined/>";
                    }
                    break;
            }
            return "<undefined/>";
        }

        /// <summary>
        /// Opens an "SRS,x,y[,z]" input in a new viewer; one that is unreadable fails and one
        /// past the maximum of viewers is refused.
        /// </summary>
        private void OpenImage(string input, string viewerParams)
        {
            string[] parts = input.Split(',');
            double number;
            if (parts.Length < 3 || parts.Length > 4 || !parts.Skip(1).All(x => double.TryParse(x, NumberStyles.Float, CultureInfo.InvariantCulture, out number)))
            {
                RaiseFlashCall("hst_openImageFailed", Str(input), "<null/>", viewerParams, Num(0));
                return;
            }
            if (_viewers.Count >= _maxViewers)
            {
                RaiseFlashCall("hst_maxViewers", Num(_maxViewers));
                return;
            }
            uint viewer = ++_lastViewer;
            _viewers[viewer] = input;
            _viewerColors[viewer] = _borderColors.Count == 0 ? "<undefined/>" : _borderColors[_colorsUsed++ % _borderColors.Count];
            RaiseFlashCall("hst_viewerAdded", Num(viewer));
            RaiseFlashCall("hst_openImageResult", Str(input), Str(ImageId(viewer)), viewerParams, Num(viewer));
        }

        private string AddEntity(string name, string type, params string[] properties)
        {
            _entities[++_lastEntity] = new[] { name, Obj(new[] { Prop("type", Str(type)) }.Concat(properties).ToArray()) };
            return Num(_lastEntity);
        }

        /// <summary> A new measurement has no points yet. </summary>
        private string AddMeasurement(string name, string type, params string[] properties)
        {
            string id = AddEntity(name, type, properties.Concat(new[] { Prop("std", "<null/>"), Prop("Tf", "<null/>"), Prop("validEstimate", "<false/>") }).ToArray());
            RaiseFlashCall("hst_measurementCreated", id, Str(type));
            return id;
        }

        private string Stored(string name, List<XmlElement> args)
        {
            string value;
            return _values.TryGetValue(name.Substring(3) + string.Concat(args.Select(x => x.OuterXml)), out value) ? value : null;
        }

        private static string ImageId(uint viewer)
        {
            return "image-" + viewer.ToString(CultureInfo.InvariantCulture);
        }

        private static uint Id(XmlNode number)
        {
            return uint.Parse(number.InnerText, CultureInfo.InvariantCulture);
        }

        private static double Coordinate(XmlNode point, string id)
        {
            return double.Parse(point.SelectSingleNode("property[@id='" + id + "']").InnerText, CultureInfo.InvariantCulture);
        }

        private static string Num(double value)
        {
            return "<number>" + value.ToString("R", CultureInfo.InvariantCulture) + "</number>";
        }

        private static string Str(string value)
        {
            return "<string>" + SecurityElement.Escape(value) + "</string>";
        }

        private static string Prop(string id, string value)
        {
            return "<property id=\"" + id + "\">" + value + "</property>";
        }

        private static string Obj(params string[] properties)
        {
            return "<object>" + string.Concat(properties) + "</object>";
        }

        private static string Arr(IEnumerable<string> values)
        {
            return "<array>" + string.Concat(values.Select((x, i) => Prop(i.ToString(CultureInfo.InvariantCulture), x))) + "</array>";
        }

        /// <summary> The host's answer to the movie's current call. </summary>
        public void SetReturnValue(string value)
        {
            // Only kept for RaiseFlashCall to hand back. The real control returns it to the movie
            // as the result of the movie's call.
            _returnValue = value;
        }

        /// <summary>
        /// Makes the movie call its host, as the user's actions in it do; the arguments are XML
        /// values. Returns the host's answer.
        /// </summary>
        public string RaiseFlashCall(string name, params string[] arguments)
        {
            // The real control has no such method, because there the movie raises FlashCall
            // itself. Here, a call that no handler answers with SetReturnValue returns null.
            _returnValue = null;
            string request = "<invoke name=\"" + name + "\" returntype=\"xml\"><arguments>" + string.Concat(arguments) + "</arguments></invoke>";
            if (FlashCall != null)
            {
                FlashCall(this, new _IShockwaveFlashEvents_FlashCallEvent(request));
            }
            return _returnValue;
        }
    }
}
