using System.Collections.Generic;

namespace GlobeSpotterAPI
{
    /// <summary>
    /// Represents what functionality the current user has access to.
    /// </summary>
    public class Permissions
    {
        /// <summary>
        /// Fields are set once in the internal constructor and never changed afterwards, so a
        /// Permissions instance is a fixed snapshot of the table it was built from.
        /// </summary>
        private bool _basic;
        private bool _measureHeight;
        private bool _measureArea;
        private bool _measureVolume;
        private bool _addLayerWFS;
        private bool _addLayerWMS;

        /// <summary> Read only property representing if the current user have basic functionality. </summary>
        public bool Basic
        {
            get { return _basic;}
        }

        /// <summary> Read only property representing if the current user have height measurement functionality. </summary>
        public bool MeasureHeight
        {
            get { return _measureHeight; }
        }

        /// <summary> Read only property representing if the current user have area measurement functionality. </summary>
        public bool MeasureArea
        {
            get { return _measureArea; }
        }

        /// <summary> Read only property representing if the current user have volume measurement functionality. </summary>
        public bool MeasureVolume
        {
            get { return _measureVolume; }
        }

        /// <summary> Read only property representing if the current user have the functionality to add WFS-layer. </summary>
        public bool AddLayerWFS
        {
            get { return _addLayerWFS; }
        }

        /// <summary> Read only property representing if the current user have the functionality to add WMS-layer. </summary>
        public bool AddLayerWMS
        {
            get { return _addLayerWMS; }
        }

        /// <summary>
        /// Every permission defaults to false when its key is absent from the table, so a missing
        /// entry withholds that functionality rather than granting it.
        /// </summary>
        internal Permissions(Dictionary<string, string> data)
        {
            // Each flag is read independently; a table with only some keys leaves the others
            // false, and duplicate or unknown keys have no effect beyond what TableUtils does with
            // the lookup.
            _basic = TableUtils.GetBool(data, "basic", false);
            _measureHeight = TableUtils.GetBool(data, "measureHeight", false);
            _measureArea = TableUtils.GetBool(data, "measureArea", false);
            _measureVolume = TableUtils.GetBool(data, "measureVolume", false);
            _addLayerWFS = TableUtils.GetBool(data, "addLayerWFS", false);
            _addLayerWMS = TableUtils.GetBool(data, "addLayerWMS", false);
        }
    }
}
