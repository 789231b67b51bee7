/*
 * Hosts the panorama viewer in a WinForms window and writes every viewer callback to the console.
 * Main checks for three arguments, builds the API for TYPE_OCX and docks its control in the form,
 * then starts initialization from the form's Load event with a ConsoleClient. The client sets the
 * startup order. When the component reports ready it passes the user name and password, and when
 * the API reports ready it opens the image at the given coordinate. Every other callback is only
 * logged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using GlobeSpotterAPI;

namespace ViewerExample
{
    /// <summary>
    /// Writes each callback it gets to the console. It signs in when the component is ready and
    /// opens the image at its coordinate when the API is ready.
    /// </summary>
    public class ConsoleClient : AbstractAPIClient
    {
        /// <summary>
        /// The client calls back into this API to sign in and to open the image.
        /// </summary>
        private readonly API _api;
        private readonly string _userName;
        private readonly string _password;
        /// <summary>
        /// The third command-line argument, given to OpenImage unchanged and never parsed or
        /// checked here.
        /// </summary>
        private readonly string _coordinate;

        /// <summary>
        /// Only stores the values; nothing is sent to the viewer until OnComponentReady and
        /// OnAPIReady fire.
        /// </summary>
        public ConsoleClient(API api, string userName, string password, string coordinate)
        {
            _api = api;
            _userName = userName;
            _password = password;
            _coordinate = coordinate;
        }

        /// <summary> Writes one callback and its arguments. </summary>
        protected virtual void Log(string callback, params object[] args)
        {
            // A call with no arguments prints "OnAPIFailed()". Log("OnViewChanged", 1u, 12.5,
            // -3.0, 60.0) prints "OnViewChanged(1, 12.5, -3, 60)" with a dot decimal on any
            // system, because Format uses the invariant culture.
            Console.WriteLine(callback + "(" + string.Join(", ", args.Select(Format)) + ")");
        }

        private static string Format(object value)
        {
            // Tested before IEnumerable, so an object sent as XML prints as its XML rather than as
            // a bracketed list.
            if (value is I2FlashObject)
            {
                return ((I2FlashObject)value).ToXMLString();
            }
            // Strings are excluded because a string is an IEnumerable of char and would otherwise
            // print letter by letter in brackets. Elements recurse through Format, so a double[] {
            // 1.5, 2 } prints "[1.5, 2]", and a Dictionary<string, string> prints as "[[key,
            // value], ...]" through KeyValuePair.ToString.
            if (value is IEnumerable && !(value is string))
            {
                return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format)) + "]";
            }
            // A null argument fails both type tests above and prints as nothing between its
            // commas.
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public override void OnComponentReady()
        {
            Log("OnComponentReady");
            // Credentials are handed over as soon as the component is ready, ahead of OnAPIReady,
            // where the image is opened.
            _api.SetUserNamePassword(_userName, _password);
        }

        public override void OnAPIReady()
        {
            Log("OnAPIReady");
            // Uses fixed view parameters. The open's result or failure is only logged by the
            // overrides below, and nothing is retried.
            _api.OpenImage(_coordinate, new ViewerParameters(0, 0, 90));
        }

        /// <summary>
        /// The remaining callbacks only log their name and their arguments in parameter order;
        /// override Log in a subclass to send them elsewhere.
        /// </summary>
        public override void OnAPIFailed() { Log("OnAPIFailed"); }
        public override void OnAPINotReady() { Log("OnAPINotReady"); }
        public override void OnOpenImageFailed(string input, ViewerParameters viewParams, uint viewerID) { Log("OnOpenImageFailed", input, viewParams, viewerID); }
        public override void OnOpenImageResult(string input, ViewerParameters viewParams, uint viewerID) { Log("OnOpenImageResult", input, viewParams, viewerID); }
        public override void OnImageChanged(uint viewerID) { Log("OnImageChanged", viewerID); }
        public override void OnImagePreviewCompleted(uint viewerID) { Log("OnImagePreviewCompleted", viewerID); }
        public override void OnImageSegmentLoaded(uint viewerID) { Log("OnImageSegmentLoaded", viewerID); }
        public override void OnImageCompleted(uint viewerID) { Log("OnImageCompleted", viewerID); }
        public override void OnImageFailed(uint viewerID) { Log("OnImageFailed", viewerID); }
        public override void OnViewLoaded(uint viewerID) { Log("OnViewLoaded", viewerID); }
        public override void OnViewChanged(uint viewerID, double yaw, double pitch, double hFov) { Log("OnViewChanged", viewerID, yaw, pitch, hFov); }
        public override void OnViewClicked(uint viewerID, double[] mouseCoords) { Log("OnViewClicked", viewerID, mouseCoords); }
        public override void OnMarkerClicked(uint viewerID, uint drawingID, double[] markerCoords) { Log("OnMarkerClicked", viewerID, drawingID, markerCoords); }
        public override void OnEntityDataChanged(uint entityID, EntityData data) { Log("OnEntityDataChanged", entityID, data); }
        public override void OnEntityFocusChanged(int entityID, EntityData data) { Log("OnEntityFocusChanged", entityID, data); }
        public override void OnFocusPointChanged(double x, double y, double z) { Log("OnFocusPointChanged", x, y, z); }
        public override void OnWfsFeatureClicked(Dictionary<string, string> feature) { Log("OnWfsFeatureClicked", feature); }
        public override void OnViewerAdded(uint viewerID) { Log("OnViewerAdded", viewerID); }
        public override void OnViewerRemoved(uint viewerID) { Log("OnViewerRemoved", viewerID); }
        public override void OnViewerWindowResized(uint viewerID, uint w, uint h) { Log("OnViewerWindowResized", viewerID, w, h); }
        public override void OnViewerActive(uint viewerID) { Log("OnViewerActive", viewerID); }
        public override void OnViewerWindowMoved(uint viewerID, int x, int y) { Log("OnViewerWindowMoved", viewerID, x, y); }
        public override void OnViewerInactive(uint viewerID) { Log("OnViewerInactive", viewerID); }
        public override void OnViewerWindowMaximized(uint viewerID, uint w, uint h) { Log("OnViewerWindowMaximized", viewerID, w, h); }
        public override void OnViewerWindowRestored(uint viewerID, int x, int y, uint w, uint h) { Log("OnViewerWindowRestored", viewerID, x, y, w, h); }
        public override void OnMaxViewers(uint maxViewers) { Log("OnMaxViewers", maxViewers); }
        public override void OnMeasurementCreated(uint entityID, string entityType) { Log("OnMeasurementCreated", entityID, entityType); }
        public override void OnmeasurementClosed(uint entityID, EntityData data) { Log("OnmeasurementClosed", entityID, data); }
        public override void OnMeasurementUpdated(uint entityID, EntityData data) { Log("OnMeasurementUpdated", entityID, data); }
        public override void OnMeasurementOpened(uint entityID, EntityData data) { Log("OnMeasurementOpened", entityID, data); }
        public override void OnMeasurementCanceled(uint entityID) { Log("OnMeasurementCanceled", entityID); }
        public override void OnMeasurementModeChanged(uint mode) { Log("OnMeasurementModeChanged", mode); }
        public override void OnObservationAdded(uint entityID, string[] directions) { Log("OnObservationAdded", entityID, directions); }
        public override void OnObservationRemoved(uint entityID) { Log("OnObservationRemoved", entityID); }
        public override void OnObservationUpdated(uint entityID, string[] directions) { Log("OnObservationUpdated", entityID, directions); }
    }

    /// <summary>
    /// A window that shows the viewer: ViewerExample.exe USER PASSWORD "SRS,x,y[,z]".
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// WinForms and the hosted ActiveX control need a single-threaded apartment on the UI
        /// thread.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            // Only the argument count is checked. A usage error exits with 2, distinct from the 0
            // of a normal close.
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: ViewerExample.exe USER PASSWORD \"SRS,x,y[,z]\"");
                return 2;
            }
            API api = new API(InitType.TYPE_OCX);
            Form form = new Form();
            form.Text = "Panorama viewer";
            form.Size = new System.Drawing.Size(800, 600);
            // Fill-docking makes the viewer resize with the 800 by 600 window.
            api.gui.Dock = DockStyle.Fill;
            form.Controls.Add(api.gui);
            // Initialize waits for Load, when the form and the docked control already have window
            // handles. The anonymous method captures args and passes them as user, password and
            // coordinate.
            form.Load += delegate { api.Initialize(new ConsoleClient(api, args[0], args[1], args[2])); };
            // Blocks until the window closes; Main then returns 0 even if the API failed, since
            // OnAPIFailed only logs.
            Application.Run(form);
            return 0;
        }
    }
}
