/*
 * Routes named callback commands, each arriving with a list of XML argument nodes, to every
 * registered client in collection order. HandleFlashCall picks the case for the command and
 * converts its positional arguments through Parser or EntityDataFactory into typed values. It then
 * calls the matching client method. The ready and failure commands also write flags on the shared
 * AAPI object before notifying, so a client's callback already sees the new flag value.
 */
using System.Collections.Generic;
using System.Xml;

namespace GlobeSpotterAPI
{
    internal class APIFlashCallHandler : IFlashCallHandler
    {
        /// <summary>
        /// Shared object whose flashInit and allInit flags are written by the ready and failure
        /// handlers below.
        /// </summary>
        private AAPI _aapi;
        /// <summary>
        /// Holds the caller's collection by reference, so clients its owner adds or removes later
        /// are seen on the next dispatch.
        /// </summary>
        private ICollection<IAPIClient> _clients;

        public APIFlashCallHandler(AAPI aapi_, ICollection<IAPIClient> clients_)
        {
            _aapi = aapi_;
            _clients = clients_;
        }

        /// <summary>
        /// Returns true for a recognized command and false for an unknown one or when no client is
        /// registered. Each case reads fixed argument positions, so argList must hold enough nodes.
        /// A failing parse or index throws, and clients after the current one are then not
        /// notified.
        /// </summary>
        public bool HandleFlashCall(string command, XmlNodeList argList)
        {
            // Without this return an empty collection would skip the loop and report true, so a
            // command nobody received would look handled.
            if (_clients.Count == 0)
            {
                return false;
            }

            // Only the default case clears this, and every client sees the same command, so each
            // iteration gives the same result.
            bool handled = true;
            foreach (IAPIClient client in _clients)
            {
                switch (command)
                {
                    case "hst_componentReady":      RecieveOnComponentReady(client); break;
                    case "hst_apiReady":            RecieveIsAPIReady(client); break;
                    case "hst_apiFailed":           RecieveIsAPIFailed(client); break;
                    // Reads arguments 0, 2 and 3; index 1 is not read by this case or the next.
                    case "hst_openImageFailed":     client.OnOpenImageFailed(Parser.xml2String(argList[0]), new ViewerParameters(Parser.xml2Table(argList[2], false)), Parser.xml2Uint(argList[3])); break;
                    case "hst_openImageResult":     client.OnOpenImageResult(Parser.xml2String(argList[0]), new ViewerParameters(Parser.xml2Table(argList[2], false)), Parser.xml2Uint(argList[3])); break;
                    case "hst_imageChanged":        client.OnImageChanged(Parser.xml2Uint(argList[0])); break;
                    case "hst_imagePreviewCompleted": client.OnImagePreviewCompleted(Parser.xml2Uint(argList[0])); break;
                    case "hst_imageSegmentLoaded":  client.OnImageSegmentLoaded(Parser.xml2Uint(argList[0])); break;
                    case "hst_imageCompleted":      client.OnImageCompleted(Parser.xml2Uint(argList[0])); break;
                    case "hst_imageFailed":         client.OnImageFailed(Parser.xml2Uint(argList[0])); break;
                    case "hst_viewLoaded":          client.OnViewLoaded(Parser.xml2Uint(argList[0])); break;
                    case "hst_viewChanged":         client.OnViewChanged(Parser.xml2Uint(argList[0]),
                                                                         Parser.xml2Double(argList[1]),
                                                                         Parser.xml2Double(argList[2]),
                                                                         Parser.xml2Double(argList[3]));
                        break;
                    // Everything after the viewer id becomes the click coordinates, so the array
                    // length follows the argument count.
                    case "hst_viewClicked":         client.OnViewClicked(Parser.xml2Uint(argList[0]), parseMouseClickData(1, argList));
                    break;
                    // Offset 2 skips the viewer id and the drawing id; for example, five arguments
                    // yield a three-element coordinate array.
                    case "hst_markerClicked":       client.OnMarkerClicked(Parser.xml2Uint(argList[0]), Parser.xml2Uint(argList[1]), parseMouseClickData(2, argList));
                    break;
                    case "hst_entityDataChanged":   client.OnEntityDataChanged(Parser.xml2Uint(argList[0]), EntityDataFactory.CreateEntityData(argList[1]) );
                    break;
                    // The first argument is parsed as a signed int here, matching the Int32
                    // parameter of OnEntityFocusChanged.
                    case "hst_entityFocusChanged":  client.OnEntityFocusChanged(Parser.xml2Int(argList[0]), EntityDataFactory.CreateEntityData(argList[1]));
                    break;
                    case "hst_focusPointChanged":   client.OnFocusPointChanged(Parser.xml2Double(argList[0]), Parser.xml2Double(argList[1]), Parser.xml2Double(argList[2]));
                    break;
                    case "hst_wfsFeatureClicked":   client.OnWfsFeatureClicked(Parser.xml2Table(argList[0]));
                    break;
                    case "hst_viewerAdded":         client.OnViewerAdded(Parser.xml2Uint(argList[0])); break;
                    case "hst_viewerRemoved":       client.OnViewerRemoved(Parser.xml2Uint(argList[0])); break;
                    case "hst_viewerActive":        client.OnViewerActive(Parser.xml2Uint(argList[0])); break;
                    case "hst_viewerInactive":      client.OnViewerInactive(Parser.xml2Uint(argList[0])); break;
                    case "hst_viewerWindowResized": client.OnViewerWindowResized(Parser.xml2Uint(argList[0]), Parser.xml2Uint(argList[1]), Parser.xml2Uint(argList[2])); break;
                    case "hst_viewerWindowMoved":   client.OnViewerWindowMoved(Parser.xml2Uint(argList[0]), Parser.xml2Int(argList[1]), Parser.xml2Int(argList[2])); break;
                    case "hst_viewerWindowMaximized": client.OnViewerWindowMaximized(Parser.xml2Uint(argList[0]), Parser.xml2Uint(argList[1]), Parser.xml2Uint(argList[2])); break;
                    case "hst_viewerWindowRestored": client.OnViewerWindowRestored(Parser.xml2Uint(argList[0]), Parser.xml2Int(argList[1]), Parser.xml2Int(argList[2]),
                                                                                   Parser.xml2Uint(argList[3]), Parser.xml2Uint(argList[4])); break;
                    case "hst_maxViewers":          client.OnMaxViewers(Parser.xml2Uint(argList[0])); break;
                    case "hst_measurementCanceled": client.OnMeasurementCanceled(Parser.xml2Uint(argList[0])); break;
                    case "hst_measurementModeChanged":  client.OnMeasurementModeChanged(Parser.xml2Uint(argList[0])); break;
                    case "hst_measurementCreated":  client.OnMeasurementCreated(Parser.xml2Uint(argList[0]), Parser.xml2String(argList[1])); break;
                    case "hst_measurementClosed":   client.OnmeasurementClosed(Parser.xml2Uint(argList[0]), EntityDataFactory.CreateEntityData(argList[1])); break;
                    case "hst_measurementUpdated":  client.OnMeasurementUpdated(Parser.xml2Uint(argList[0]), EntityDataFactory.CreateEntityData(argList[1])); break;
                    case "hst_measurementOpened":   client.OnMeasurementOpened(Parser.xml2Uint(argList[0]), EntityDataFactory.CreateEntityData(argList[1]));  break;

                    case "hst_observationAdded":    client.OnObservationAdded(Parser.xml2Uint(argList[0]), Parser.xml2Array(argList[1])); break;
                    case "hst_observationRemoved":  client.OnObservationRemoved(Parser.xml2Uint(argList[0])); break;
                    case "hst_observationUpdated":  client.OnObservationUpdated(Parser.xml2Uint(argList[0]), Parser.xml2Array(argList[1])); break;

                    // An unknown command reaches this for every client, so none of them is
                    // notified.
                    default: handled = false; break;
                }
            }
            return handled;
        }

        /// <summary>
        /// <c>hst_componentReady</c> telling us that the actionscript is ready.
        /// </summary>
        private void RecieveOnComponentReady(IAPIClient client)
        {
            // Set before notifying so the flag is already true inside OnComponentReady; with
            // several clients the same value is written once per client.
            _aapi.flashInit = true;
            client.OnComponentReady();
        }
        
        /// <summary>
        /// <c>hst_apiReady</c> 'call-back' following a method-call.
        /// </summary>
        /// <param name="client">The client to notify.</param>
        private void RecieveIsAPIReady(IAPIClient client)
        {
            _aapi.allInit = true; 
            client.OnAPIReady();
        }

        /// <summary>
        /// <c>hst_apiFailed</c> 'call-back' following a method-call.
        /// </summary>
        /// <param name="client">The client to notify.</param>
        private void RecieveIsAPIFailed(IAPIClient client)
        {
            // Clears allInit even after an earlier apiReady, so whichever of the two commands came
            // last decides the flag.
            _aapi.allInit = false;
            client.OnAPIFailed();
        }

        /// <summary>
        /// Converts every argument from offset to the end into a double. For four arguments and
        /// offset 1, the array has length 3 and holds arguments 1, 2 and 3. argList must hold at
        /// least offset nodes, or the array length is negative and allocation throws.
        /// </summary>
        private double[] parseMouseClickData(int offset, XmlNodeList argList)
        {
            double[] data = new double[argList.Count - offset];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = Parser.xml2Double(argList[i + offset]);
            }
            return data;
        }
    }
}
