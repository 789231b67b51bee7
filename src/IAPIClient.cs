using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GlobeSpotterAPI
{
    /// <summary>
    /// Callbacks the host implements; each notification about a viewer carries the uint ID of the
    /// viewer it concerns.
    /// </summary>
    public interface IAPIClient
    {
        #region API Events

        /// <summary>
        /// indicates that the component is ready to be used (load, close etc.)
        /// </summary>
        void OnComponentReady();

        /// <summary>
        /// indicates that the API is ready to be used
        /// </summary>
        void OnAPIReady();

        /// <summary>
        /// indicates that the API has failed the initialization
        /// </summary>
        void OnAPIFailed();

        /// <summary>
        /// indicates that the input failed to be loaded
        /// </summary>
        void OnOpenImageFailed(String input, ViewerParameters viewParams, uint viewerID);

        /// <summary>
        /// indicates that the input is loaded in the viewer specified by viewer ID
        /// </summary>
        void OnOpenImageResult(String input, ViewerParameters viewParams, uint viewerID);

        /// <summary>
        /// indicates that the image in spefied viewer is changed (to HD, clearview etc. version)
        /// </summary>
        void OnImageChanged(uint viewerID);

        /// <summary>
        /// indicates that a preview of the input is loaded in the viewer specified by viewer ID
        /// </summary>
        void OnImagePreviewCompleted(uint viewerID);

        /// <summary>
        /// indicates that an image segment is loaded in specified viewer
        /// </summary>
        void OnImageSegmentLoaded(uint viewerID);

        /// <summary>
        /// indicates that the input is completely loaded in the viewer specified by viewer ID
        /// </summary>
        void OnImageCompleted(uint viewerID);

        /// <summary>
        /// indicates that the input has failed to be loaded in the viewer specified by viewer ID
        /// </summary>
        void OnImageFailed(uint viewerID);

        /// <summary>
        /// indicates that the input is loaded in the viewer specified by ID
        /// </summary>
        void OnViewLoaded(uint viewerID);

        /// <summary>
        /// indicates that the view has been changed by viewer
        /// </summary>
        void OnViewChanged(uint viewerID, double yaw, double pitch, double hFov);

        /// <summary>
        /// indicates that a viewer has been clicked by user
        /// </summary>
        void OnViewClicked(uint viewerID, double[] mouseCoords);
        
        /// <summary>
        /// indicates that a marker has been clicked by user
        /// </summary>
        void OnMarkerClicked(uint viewerID, uint drawingID, double[] markerCoords);

        /// <summary>
        /// Takes a uint entity ID like the measurement callbacks, while OnEntityFocusChanged takes
        /// an int ID.
        /// </summary>
        void OnEntityDataChanged(uint entityID, EntityData data);

        /// <summary>
        /// The ID is signed here, unlike every other entity ID in this interface, so converting to
        /// uint needs care.
        /// </summary>
        void OnEntityFocusChanged(int entityID, EntityData data);

        /// <summary>
        /// Reports the new focus point as three separate coordinates rather than as an array.
        /// </summary>
        void OnFocusPointChanged(double x, double y, double z);

        /// <summary>
        /// Keys and values of the clicked feature arrive as strings, so a host must parse any
        /// number or date itself.
        /// </summary>
        void OnWfsFeatureClicked(Dictionary<String, String> feature);

        /// <summary>
        /// indicates that a new viewer is added
        /// </summary>
        void OnViewerAdded(uint viewerID);

        /// <summary>
        /// indicates that a viewer is rmevoed
        /// </summary>
        void OnViewerRemoved(uint viewerID);

        /// <summary>
        /// indiaceted that the viewer is resized by user
        /// </summary>
        void OnViewerWindowResized(uint viewerID, uint w, uint h);

        /// <summary>
        /// indicates that the viewer is activated by user
        /// </summary>
        void OnViewerActive(uint viewerID);

        /// <summary>
        /// indicates that the viewer is moved by user
        /// </summary>
        void OnViewerWindowMoved(uint viewerID, int x, int y);

        /// <summary>
        /// indicates that the viewer is deactivated by user
        /// </summary>
        void OnViewerInactive(uint viewerID);

        /// <summary>
        /// indicates the maximum allowed viewers based on license
        /// </summary>
        void OnMaxViewers(uint maxViewers);

        /// <summary>
        /// indicates that the viewer is maximized
        /// </summary>
        void OnViewerWindowMaximized(uint viewerID, uint w, uint h);

        /// <summary>
        /// indicates that the viewer is restored
        /// </summary>
        void OnViewerWindowRestored(uint viewerID, int x, int y, uint w, uint h);

        /// <summary>
        /// indicates that a measurement is created
        /// </summary>
        void OnMeasurementCreated(uint entityID, String entityType);

        /// <summary>
        /// indicates that measurement is closed by user
        /// </summary>
        void OnmeasurementClosed(uint entityID, EntityData data);

        /// <summary>
        /// indicates that measuremed is updated
        /// </summary>
        void OnMeasurementUpdated(uint entityID, EntityData data);

        /// <summary>p
        /// indicates that measurement is opened
        /// </summary>
        void OnMeasurementOpened(uint entityID, EntityData data);

        /// <summary>
        /// indicates that measurement mode is canceled by user
        /// </summary>
        void OnMeasurementCanceled(uint entityID);

        /// <summary>
        /// indicates that measurement mode is changed
        /// </summary>
        void OnMeasurementModeChanged (uint mode);
        /// <summary>
        /// Directions arrive as strings, one array per call for the given entity.
        /// </summary>
        void OnObservationAdded(uint entityID, String[] directions);
        /// <summary>
        /// Carries only the entity ID, so a host that keeps observation data must look it up by
        /// that ID.
        /// </summary>
        void OnObservationRemoved(uint entityID);
        /// <summary>
        /// Gives the entity's directions as strings, in the same form OnObservationAdded passes
        /// them.
        /// </summary>
        void OnObservationUpdated(uint entityID, String[] directions);

        #endregion
    } // class
}
