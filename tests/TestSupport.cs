using System.Collections.Generic;
using System.Linq;
using System.Xml;
using AxShockwaveFlashObjects;
using GlobeSpotterAPI;
using ViewerExample;
using Xunit;

// The warning handler is static and the controls share one display: run the tests one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PanoramaViewerApi.Tests
{
    /// <summary>
    /// The example's client, recording each callback and its arguments instead of printing them.
    /// </summary>
    internal class RecordingClient : ConsoleClient
    {
        public const string Coordinate = "EPSG:28992,94000.5,465000,2.5";
        public readonly List<object[]> Calls = new List<object[]>();

        public RecordingClient(API api, string userName) : base(api, userName, "secret", Coordinate) { }

        protected override void Log(string callback, params object[] args)
        {
            Calls.Add(new object[] { callback }.Concat(args).ToArray());
        }

        public string[] Names
        {
            get { return Calls.Select(x => (string)x[0]).ToArray(); }
        }

        /// <summary> The arguments of the last call of a callback. </summary>
        public object[] Last(string callback)
        {
            return Calls.Last(x => (string)x[0] == callback).Skip(1).ToArray();
        }
    }

    internal static class Start
    {
        /// <summary>
        /// Starts an API as the example does: with a user name it signs in and opens viewer 1.
        /// </summary>
        public static API Api(out RecordingClient client, string userName = "user")
        {
            API api = new API(InitType.TYPE_OCX);
            client = new RecordingClient(api, userName);
            api.Initialize(client);
            return api;
        }

        public static AxShockwaveFlash Flash(API api)
        {
            return api._aapi.flash;
        }

        /// <summary> A request to the viewer, as the viewer receives it. </summary>
        public static string Request(string name, string arguments = "")
        {
            return "<invoke name=\"" + name + "\" returntype=\"xml\"><arguments>" + arguments + "</arguments></invoke>";
        }

        /// <summary> A number as the viewer exchanges it. </summary>
        public static string N(double value)
        {
            return "<number>" + value.ToString(System.Globalization.CultureInfo.InvariantCulture) + "</number>";
        }

        public static XmlNode Xml(string xml)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);
            return document.DocumentElement;
        }
    }
}
