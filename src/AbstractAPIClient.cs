using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace GlobeSpotterAPI
{
    /// <summary>
    /// Partial standard implementation of the IAPIClient interface
    /// </summary>
    public abstract class AbstractAPIClient : IAPIClient
    {
        /// <summary> See IAPIClient interface. </summary>
        public abstract void OnComponentReady();

        /// <summary> See IAPIClient interface. </summary>  
        public abstract void OnAPIReady();

        /// <summary> See IAPIClient interface. </summary>  
        public abstract void OnAPIFailed();

        /// <summary> Default implementation of OnAPINotReady. Does nothing. </summary>  
        public virtual void OnAPINotReady() { }

        /// <summary> Default implementation of OnImageChanged. Does nothing. </summary>  
        public virtual void OnImageChanged(uint viewerID) { }

        /// <summary> Default implementation of OnImagePreviewCompleted. Does nothing. </summary>  
        public virtual void OnImagePreviewCompleted(uint viewerID) { }

        /// <summary> Default implementation of OnImageSegmentLoaded. Does nothing. </summary>  
        public virtual void OnImageSegmentLoaded(uint viewerID) { }

        /// <summary> Default implementation of OnImageCompleted. Does nothing. </summary>  
        public virtual void OnImageCompleted(uint viewerID) { }

        /// <summary> Default implementation of OnViewLoaded. Does nothing. </summary>  
        public virtual void OnViewLoaded(uint viewerID) { }

        /// <summary> Default implementation of OnViewChanged. Does nothing. </summary>  
        public virtual void OnViewChanged(uint viewerID, double yaw, double pitch, double hFov) { }

        /// <summary> Default implementation of OnViewClicked. Does nothing. </summary>  
        public virtual void OnViewClicked(uint viewerID, double[] mouseCoords) { }
 
        /// <summary> Default implementation of OnMarkerClicked. Does nothing. </summary>  
        public virtual void OnMarkerClicked(uint viewerID, uint drawingID, double[] markerCoords) { }

        /// <summary> Default implementation of OnEntityDataChanged. Does nothing. </summary>  
        public virtual void OnEntityDataChanged(uint entityID, EntityData data) { }

        /// <summary> Default implementation of OnEntityFocusChanged. Does nothing. </summary>  
        public virtual void OnEntityFocusChanged(Int32 viewerID, EntityData data) { }

        /// <summary> Default implementation of OnFocusPointChanged. Does nothing. </summary>  
        public virtual void OnFocusPointChanged(double x, double y, double z) { }

        /// <summary> Default implementation of OnWfsFeatureClicked. Does nothing. </summary>  
        public virtual void OnWfsFeatureClicked(Dictionary<string, string> feature)  {   }

        /// <summary> Default implementation of OnViewerAdded. Does nothing. </summary>  
        public virtual void OnViewerAdded(uint viewerID) { }

        /// <summary> Default implementation of OnViewerRemoved. Does nothing. </summary>  
        public virtual void OnViewerRemoved(uint viewerID) { }

        /// <summary> Default implementation of OnViewerWindowResized. Does nothing. </summary>  
        public virtual void OnViewerWindowResized(uint viewerID, uint w, uint h) { }
        
        /// <summary> Default implementation of OnViewerActive. Does nothing. </summary>  
        public virtual void OnViewerActive(uint viewerID) { }

        /// <summary> Default implementation of OnViewerWindowMoved. Does nothing. </summary>  
        public virtual void OnViewerWindowMoved(uint viewerID, Int32 x, Int32 y) { }

        /// <summary> Default implementation of OnViewerInactive. Does nothing. </summary>  
        public virtual void OnViewerInactive(uint viewerID) { }

        /// <summary> Default implementation of OnViewerWindowMaximized. Does nothing. </summary>  
        public virtual void OnViewerWindowMaximized(uint viewerID, uint w, uint h) { }

        /// <summary> Default implementation of OnViewerWindowRestored. Does nothing. </summary>  
        public virtual void OnViewerWindowRestored(uint viewerID, Int32 x, Int32 y, uint w, uint h) { }

        /// <summary> Default implementation of OnMeasurementCreated. Does nothing. </summary>  
        public virtual void OnMeasurementCreated(uint entityID, String entityType) { }

        /// <summary> Default implementation of OnmeasurementClosed. Does nothing. </summary>  
        public virtual void OnmeasurementClosed(uint entityID, EntityData data) { }

        /// <summary> Default implementation of OnMeasurementUpdated. Does nothing. </summary>  
        public virtual void OnMeasurementUpdated(uint entityID, EntityData data) { }

        /// <summary> Default implementation of OnMeasurementOpened. Does nothing. </summary>  
        public virtual void OnMeasurementOpened(uint entityID, EntityData data) { }
        
        /// <summary> Default implementation of OnMeasurementCanceled. Does nothing. </summary>  
        public virtual void OnMeasurementCanceled(uint entityID) { }

        /// <summary> Default implementation of OnMeasurementModeChanged. Does nothing. </summary>  
        public virtual void OnMeasurementModeChanged(uint mode) { }

        /// <summary> Default implementation of OnObservationAdded. Does nothing. </summary>  
        public virtual void OnObservationAdded(uint entityID, String[] directions) { }

        /// <summary> Default implementation of OnObservationRemoved. Does nothing. </summary>  
        public virtual void OnObservationRemoved(uint entityID) { }

        /// <summary> Default implementation of OnObservationUpdated. Does nothing. </summary>  
        public virtual void OnObservationUpdated(uint entityID, String[] directions) { }

        /// <summary> Default implementation of OnMaxViewers. Does nothing. </summary>  
        public virtual void OnMaxViewers(uint maxViewers) { }

        /// <summary> Default implementation of OnOpenImageFailed. Shows an error message. </summary>  
        public virtual void OnOpenImageFailed(String input, ViewerParameters viewDir, uint viewerID)
        {
            // The default reports through a modal message box, which blocks the calling UI thread
            // until dismissed; override to handle it without a dialog.
            MessageBox.Show("OpenImage(...): result empty " + OpenImgErr2Str(input, viewDir, viewerID), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary> Default implementation of OnOpenImageResult. Shows an error message. </summary>  
        public virtual void OnOpenImageResult(String input, ViewerParameters viewDir, uint viewerID)
        {
            // Despite the name, the default treats a result as an error and shows a modal error
            // box; clients wanting the result must override this.
            MessageBox.Show("OpenImage(...): error " + OpenImgErr2Str(input, viewDir, viewerID), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary> Default implementation of OnImageFailed. Shows an error message. </summary>  
        public virtual void OnImageFailed(uint viewerID)
        {
            // Modal warning on every image failure; a viewer that fails repeatedly raises one box
            // per event unless overridden.
            MessageBox.Show("Image failed to load (viewer-id: " + viewerID + ")", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// All numbers are formatted with the invariant culture so the message reads the same on
        /// every locale; NaN angles appear as "NaN".
        /// </summary>
        private String OpenImgErr2Str(String input, ViewerParameters viewDir, uint viewerID)
        {
            // viewDir is dereferenced without a null check, so a null parameter object throws
            // here.
            return "for input-coords: " + input + " (yaw:" + viewDir.Yaw.ToString(System.Globalization.CultureInfo.InvariantCulture) + " pitch: " + viewDir.Pitch.ToString(System.Globalization.CultureInfo.InvariantCulture) + " hFov: " + viewDir.HFov.ToString(System.Globalization.CultureInfo.InvariantCulture) + ") viewer-id: " + viewerID.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

    }
}
