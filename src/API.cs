using System;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace GlobeSpotterAPI
{
	#region Public API
	/// <summary>
	/// Wraps the GlobeSpotter API into a strongly type C#-class. No conversion
	/// to/from strings must be done. Every method returns an exception if it cannot
	/// be executed. No special return values are required.
	/// </summary>
	/// <remarks>
	/// This wrapper uses XAPIC to communicate with Flash. No need to have
	/// GlobeSpotter installed to run this code. In windows, there is a additional
	/// required dll: AbstractAPI.dll
	/// </remarks>
	public partial class API
	{
        /// <summary>
        /// Create the flash call handlers for the given clients.
        /// </summary>
        /// <returns>The list of handlers</returns>
        internal static LinkedList<IFlashCallHandler> CreateAPIHandlers(AAPI aapi, ICollection<IAPIClient> clients)
        {
            // Each call builds a fresh list holding a single APIFlashCallHandler that serves every
            // client in the collection, so all clients share one handler.
            LinkedList<IFlashCallHandler> result = new LinkedList<IFlashCallHandler>();
            result.AddLast(new APIFlashCallHandler(aapi, clients));
            return result;
        }

        /// <summary>
        /// With an OCX-initialized viewer the movie is loaded from this file name, relative to
        /// where the host resolves local files.
        /// </summary>
        private static readonly string DEFAULT_SWF_LOCAL = "viewer_api.swf";
        /// <summary>
        /// With any initialization type other than TYPE_OCX the movie is fetched from this remote
        /// address.
        /// </summary>
        private static readonly string DEFAULT_SWF_REMOTE = "https://www.panorama-viewer.example/v26/api/viewer_api.swf";

        internal AAPI _aapi;

		#region Constructors, initializations etc.
		/// <summary>
		/// Construct a new API object.
		/// </summary>
        internal API() { }

		public static void SetWarningHandler(IWarningHandler handler)
		{
			// The handler is stored on AAPI as a static, so it applies to every API instance in
			// the process, not only to this one.
			AAPI.warningHandler = handler;
		}

        public GlobeSpotterGUI gui
        {
            // This goes through _aapi without a null check. If the parameterless internal
            // constructor was used and _aapi was never assigned, reading gui throws a
            // NullReferenceException.
            get { return _aapi.gui; }
        }
		/// <summary>
		/// Construct a new API object with the specified flash initialization
		/// </summary>
		/// <param name="ftype">flash initialization type</param>
		public API(InitType ftype)
		{
			// Only TYPE_OCX selects the local swf. Every other InitType falls back to the remote
			// URL.
			_aapi = new AAPI(ftype, (ftype == InitType.TYPE_OCX) ? DEFAULT_SWF_LOCAL : DEFAULT_SWF_REMOTE);
		}

		/// <summary>
		/// Construct a new API object with the specified flash initialization
		/// and a specific custom swf/dll filename
		/// </summary>
		/// <param name="ftype">flash initialization type</param>
		/// <param name="swfName">swf filename</param>
		public API(InitType ftype, string swfName)
		{
			// swfName is handed to AAPI unchanged. Which name fits which InitType is decided
			// there, not here.
			_aapi = new AAPI(ftype, swfName);
		}

		/// <summary>
		/// Initialize a newly created API object with a client
		/// </summary>
		/// <param name="client">The client</param>
		/// <exception cref="System.Exception">When something unexpected
		/// went wrong.</exception>
		public void Initialize(IAPIClient client)
		{
            // A single client is wrapped in a one-element list so that both Initialize overloads
            // share the same handler setup path.
            LinkedList<IAPIClient> clientOne = new LinkedList<IAPIClient>();
            clientOne.AddLast(client);
			_aapi.StartFlash(CreateAPIHandlers(_aapi, clientOne));
		}

        public void Initialize(ICollection<IAPIClient> clients)
        {
            // The collection reaches the handler as given. An empty collection still starts Flash,
            // but then no client receives callbacks.
            _aapi.StartFlash(CreateAPIHandlers(_aapi, clients));
        }
		#endregion

        #region Prefs
		/// <summary>
		/// Sets the URL for the new Client Locations Services web service.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="type"></param>
		/// <remarks>
		/// Sets the URL used for the Client Locations Services web service. This webservice -
		/// which lists geotagged imagery from GlobeSpotter (Blackline) and other compatible
		/// services - conforms to the OGC standard WFS.
		/// 
		/// The URL is specified in the form of a crude standard WFS request:
		/// http://[base_url]/[script_name.php]?service=WFS&version=1.1.0&request=GetFeature&
		/// typeName=showlines
		/// 
		/// and a second webservice for locations which supports the following request:
		/// http://[base_url]/[script_name.php]?locations=3,4&provider=dgi
		/// </remarks>
		public void SetServiceURL(string value, ServiceUrlType type)
		{
			// Preferences pass false as the first Check argument, the same value SetTID uses.
			// Viewer, layer and entity calls pass true.
			_aapi.Check(false, new string[] { "value", "type" }, new object[] { value, type });
			// The enum goes over as its integer value in invariant culture, so the Flash side
			// receives the numeric ServiceUrlType and not its name.
			fSetServiceURL.Call(_aapi.flash, value, ((int)type).ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Globalspotter API key(s) used by the MapViewer component.
		/// </summary>
		/// <param name="value"></param>
		public void SetAPIKey(string value)
		{
			_aapi.Check(false, new string[] { "value" }, new object[] { value });
			fSetAPIKey.Call(_aapi.flash, value);
		}

		/// <summary>
		/// Sets the language code for the AddressLookup (e.g. "EN").
		/// </summary>
		/// <param name="value"></param>
		public void SetAdressLanguageCode(string value)
		{
			_aapi.Check(false, new string[] { "value" }, new object[] { value });
			fSetAdressLanguageCode.Call(_aapi.flash, value);
		}

		/// <summary>
		/// Get the langauge code for the AddressLookup.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public string GetAdressLanguageCode(string value)
		{
			// The value argument is forwarded, but fGetAdressLanguageCode declares no argument
			// types.
			return fGetAdressLanguageCode.Call(_aapi.flash, value);
		}

		/// <summary>
		/// Sets the SRS/CRS (e.g.EPSG:23031) for the Viewer.
		/// </summary>
		/// <param name="value"></param>
		public void SetSrsNameViewer(string value)
		{
			_aapi.Check(false, new string[] { "value" }, new object[] { value });
			fSetSrsNameViewer.Call(_aapi.flash, value);
		}

		/// <summary>
		/// Sets the SRS/CRS (e.g:EPSG:23031) for the AddressLookup.
		/// </summary>
		/// <param name="value"></param>
		public void SetSrsNameAddress(string value)
		{
			_aapi.Check(false, new string[] { "value" }, new object[] { value });
			fSetSrsNameAddress.Call(_aapi.flash, value);
		}

		/// <summary>
		/// Sets the SRS/CRS for the GeoMap.
		/// </summary>
		/// <param name="value"></param>
		public void SetSrsNameMap(string value)
		{
			_aapi.Check(false, new string[] { "value" }, new object[] { value });
			fSetSrsNameMap.Call(_aapi.flash, value);
		}
		#endregion

		#region Public APIs

		/// <summary>
		/// Flash application name.
		/// </summary>
		/// <returns>The name.</returns>
		public string GetApplicationName()
		{
			// Read-only queries such as this one still run Check with empty name and value arrays.
			// Only the state test applies.
			_aapi.Check(false, new string[0], new object[0]);
			return fGetApplicationName.Call(_aapi.flash);
		}

		/// <summary>
		/// Returns API major version number
		/// </summary>
		/// <returns></returns>
		public string GetMajorVersion() {
			_aapi.Check(false, new string[0], new object[0]);
			return fGetMajorVersion.Call(_aapi.flash);
		}

		/// <summary>
		/// Returns API minor version number
		/// </summary>
		/// <returns></returns>
		public string GetMinorVersion() {
			_aapi.Check(false, new string[0], new object[0]);
			return fGetMinorVersion.Call(_aapi.flash);
		}

        /// <summary>
        /// Get if api is ready to receive methods
        /// </summary>
        /// <returns>False if still initializing</returns>
        public bool GetAPIReadyState()
        {
			// Returns false before allInit without calling into Flash, so polling this during
			// startup never triggers a call on a half-initialized movie.
			if(!_aapi.allInit) {
				return false;
			}
			
            return fGetAPIReadyState.Call(_aapi.flash);
        }
		
		/// <summary>
		/// Sets the username and password for the geocoding service and service locations.
		/// </summary>
		/// <param name="userName"></param>
		/// <param name="password"></param>
		public void SetUserNamePassword( string userName, string password )
		{
			// Credentials are only accepted in the window after Flash has initialized and before
			// the whole API has. Any call outside that window throws.
			if( _aapi.flashInit && !_aapi.allInit ){
				// Empty or null credentials inside the valid window are silently ignored instead
				// of raising, so a caller without credentials can call this unconditionally.
				if( userName == null || userName.Equals("") ||
					password == null || password.Equals("") )
				{
					return;
				}
				fSetUserNamePassword.Call( _aapi.flash, userName, password );
			} else {
				throw new InvalidOperationException("Attempt to set user-name and password outside of scope of IAPIClient.OnComponentReady");
			}
		}

		/// <summary>
		/// Get the permissions set via webservices for the current user
		/// </summary>
		/// <returns></returns>
		public Permissions GetPermissions()
        {
			// Unlike the preference setters, this call passes true to Check.
			_aapi.Check(true, new string[0], new object[0]);
            return fGetPermissions.Call(_aapi.flash);
        }

        /// <summary>
        /// Get the current viewer click mode
        /// </summary>
        public ViewerClickMode GetViewerClickMode()
        {
        	_aapi.Check(true, new string[0], new object[0]);
            // The value comes back as a uint and is cast directly, so a number outside the
            // ViewerClickMode members is kept as an undefined enum value instead of failing.
            return (ViewerClickMode)fGetViewerClickMode.Call(_aapi.flash);
        }

        /// <summary>
        /// Set the current viewer click mode
        /// </summary>
        public void SetViewerClickMode(ViewerClickMode mode)
        {
			_aapi.Check(true, new string[] { "mode" }, new object[] { mode });
            // The mode goes over as its unsigned numeric value in invariant culture, matching the
            // uint that getViewerClickMode returns.
            fSetViewerClickMode.Call(_aapi.flash, ((uint)mode).ToString(CultureInfo.InvariantCulture));
        }

		/// <summary>
		/// Open the most central image around a specific location, provided by a string
		/// representation that needs to be implicitly castable to a Location. It contains
		/// a SRS and and a set of coordinates separated by commas (e.g.
		/// "EPSG:23031,510056,41869.1"). Asynchronous call.
		/// </summary>
		/// <param name="input">String representing the coordinate</param>
		/// <param name="maxLocations">Maximum number of locations to query if
		/// there is no image covering this coordinate.</param>
		public void OpenNearestImage(string input, int maxLocations)
		{
			_aapi.Check(true, new string[] { "input" }, new object[] { input });
            // maxLocations is formatted with the current culture, while most other numbers in this
            // class use InvariantCulture.
            fOpenNearestImage.Call(_aapi.flash, input, maxLocations.ToString());
		}

		/// <summary>
		/// Open the first image at a specific location, provided by a string
		/// representation that needs to be implicitly castable to a Location. It contains
		/// a SRS and and a set of coordinates separated by commas (e.g.
		/// "EPSG:23031,510056,41869.1"). Asynchronous call.
		/// </summary>
		/// <param name="input">String representing the coordinate</param>
		/// <param name="viewerParams">
		/// parameters given to the viewer component
		/// </param>
		public void OpenImage(string input, ViewerParameters viewerParams)
		{
			_aapi.Check(true, new string[] { "input" }, new object[] { input });
			// viewerParams is not part of the Check arguments, so a null viewerParams fails here
			// with a NullReferenceException rather than through Check.
			fOpenImage_2args.Call(_aapi.flash, input, viewerParams.ToXMLString());	
		}

        /// <summary>
        /// Get the image ID for the specified viewer window
        /// </summary>
        /// <param name="viewerID">the viewer ID</param>
        /// <returns>Image ID not including image silo and communication label</returns>
        public string GetImageID( uint viewerID )
        {
			_aapi.Check(true, new string[0], new object[0]);
            // Numbers are formatted with InvariantCulture so that cultures with a comma decimal
            // separator do not reach Flash. For example 12.5 stays "12.5" instead of becoming
            // "12,5".
            return fGetImageID.Call( _aapi.flash,
                viewerID.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Get the current yaw for the specified viewer window
        /// </summary>
        /// <param name="viewerID">the viewer ID</param>
        /// <returns>current yaw in degrees</returns>
        public double GetYaw( uint viewerID )
        {
			_aapi.Check(true, new string[0], new object[0]);
            return fGetYaw.Call( _aapi.flash,
                viewerID.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Set the current yaw for the specified viewer window
        /// </summary>
        /// <param name="viewerID">the viewer ID</param>
        /// <param name="value">new yaw in degrees</param>
        public void SetYaw( uint viewerID, double value )
        {
			_aapi.Check(true, new string[0], new object[0]);
            // Yaw is passed as given, in degrees. The range and wrapping of the value are left to
            // the Flash side.
            fSetYaw.Call( _aapi.flash, viewerID.ToString( CultureInfo.InvariantCulture ),
                value.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Get the current pitch for the specified viewer window
        /// </summary>
        /// <param name="viewerID">the viewer ID</param>
        /// <returns>current pitch in degrees</returns>
        public double GetPitch( uint viewerID )
        {
			_aapi.Check(true, new string[0], new object[0]);
            return fGetPitch.Call( _aapi.flash,
                viewerID.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Set the current pitch for the specified viewer window
        /// </summary>
        /// <param name="viewerID">the viewer ID</param>
        /// <param name="value">new pitch in degrees</param>
        public void SetPitch( uint viewerID, double value )
        {
			_aapi.Check(true, new string[0], new object[0]);
            fSetPitch.Call( _aapi.flash, viewerID.ToString( CultureInfo.InvariantCulture ),
                value.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Get the current hfov for the specified viewer window
        /// </summary>
        /// <param name="viewerID">the viewer ID</param>
        /// <returns>current hfov in degrees</returns>
        public double GetHFov( uint viewerID )
        {
			_aapi.Check(true, new string[0], new object[0]);
            return fGetHFov.Call( _aapi.flash,
                viewerID.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Set the current hfov for the specified viewer window
        /// </summary>
        /// <param name="viewerID">the viewer ID</param>
        /// <param name="value">new fov in degrees</param>
        public void SetHFov( uint viewerID, double value )
        {
			_aapi.Check(true, new string[0], new object[0]);
            fSetHFov.Call( _aapi.flash, viewerID.ToString( CultureInfo.InvariantCulture ),
                value.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Get the current recording location for the specified viewer window
        /// </summary>
        /// <param name="viewerID">the viewer ID</param>
        /// <returns>a RecordingLocation instance</returns>
		public RecordingLocation GetRecordingLocation( uint viewerID )
        {
			_aapi.Check(true, new string[0], new object[0]);
            return fGetRecordingLocation.Call( _aapi.flash,
                viewerID.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Let the specified viewer window look at a coordinate
        /// </summary>
        /// <param name="viewerID">the viewer ID</param>
        /// <param name="x">x coordinate</param>
        /// <param name="y">y coordinate</param>
        public void LookAtCoordinate( uint viewerID, double x, double y )
        {
			_aapi.Check(true, new string[0], new object[0]);
            // The three-argument form sends no z value. The four-argument overload below maps to a
            // separately declared function with four numeric arguments.
            fLookAtCoordinate_3args.Call( _aapi.flash,
                viewerID.ToString( CultureInfo.InvariantCulture ),
                x.ToString( CultureInfo.InvariantCulture ),
                y.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Let the specified viewer window look at a coordinate
        /// </summary>
        /// <param name="viewerID">the viewer ID</param>
        /// <param name="x">x coordinate</param>
        /// <param name="y">y coordinate</param>
        /// <param name="z">z coordinate</param>
        public void LookAtCoordinate( uint viewerID, double x, double y, double z )
        {
			_aapi.Check(true, new string[0], new object[0]);
            fLookAtCoordinate_4args.Call( _aapi.flash,
                viewerID.ToString( CultureInfo.InvariantCulture ),
                x.ToString( CultureInfo.InvariantCulture ),
                y.ToString( CultureInfo.InvariantCulture ),
                z.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Turn all recording locations on or off in images and on GeoMaps.
        /// <remarks>Note this does not hide image overlays</remarks>.
        /// </summary>
        public void SetRecordingLocationsVisible( bool visible )
        {
            // Calls of this kind skip _aapi.Check entirely and go straight to Flash, so they run
            // without the state test the viewer calls apply.
            fSetRecordingLocationsVisible.Call( _aapi.flash, XMLUtil.bool2STR( visible ) );
        }

        /// <summary>
        /// Check if recording locations are on or off
        /// </summary>
        /// <returns>Are locations visible</returns>
        public bool GetRecordingLocationsVisible()
        {
            return fGetRecordingLocationsVisible.Call( _aapi.flash );
        }

        /// <summary>
        /// Turn annotation/drawing layer on or off
        /// </summary>
        /// <param name="visible">Visible?</param>
        public void SetDrawingLayerVisible( bool visible )
        {
            fSetDrawingLayerVisible.Call( _aapi.flash, XMLUtil.bool2STR( visible ) );
        }

        /// <summary>
        /// Check if annotation layer is on or off
        /// </summary>
        /// <returns>visible</returns>
        public bool GetDrawingLayerVisible()
        {
            return fGetDrawingLayerVisible.Call( _aapi.flash );
        }

        /// <summary>
        /// Turn measurment layer on or off
        /// </summary>
        /// <param name="visible">Visible?</param>
        public void SetMeasureLayerVisible( bool visible )
        {
            fSetMeasureLayerVisible.Call( _aapi.flash, XMLUtil.bool2STR( visible ) );
        }

        /// <summary>
        /// Check if measurment layer is on or off
        /// </summary>
        /// <returns>visible</returns>
        public bool GetMeasureLayerVisible()
        {
            return fGetMeasureLayerVisible.Call( _aapi.flash );
        }

        /// <summary>
        /// Turn all address locations on or off on GeoMaps.
        /// </summary>
        public void SetAddressLocationsVisible( bool visible )
        {
            fSetAddressLocationsVisible.Call( _aapi.flash, XMLUtil.bool2STR( visible ) );
        }

        /// <summary>
        /// Check if address locations are on or off.
        /// </summary>
        public bool GetAddressLocationsVisible()
        {
            return fGetAddressLocationsVisible.Call( _aapi.flash );
        }

        /// <summary>
        /// Add a vector layer from a WFS service to the viewer and/or maps.
        /// This method must be used for adding WFS layers with a remote url.
        /// </summary>
        /// <param name="name">name of this layer</param>
        /// <param name="url">url of this WFS layer</param>
        /// <param name="typeName">the type to request</param>
        /// <param name="wfsVersion">wfs version number, e.g. "1.0.0"</param>
        /// <param name="color">layer color</param>
        /// <returns>layer ID, which can be used to remove it ( or 0 to indicate failure )</returns>
        public uint AddWFSLayer( string name, string url, string typeName, string wfsVersion, Color color )
        {
            _aapi.Check( true, new string[] { "name", "url", "typeName", "wfsVersion", "color" }, new object[] { name, url, typeName, wfsVersion, color } );
            // The color goes as one packed 32-bit ARGB number from Color2Uint. For example, opaque
            // red (A=255, R=255) becomes 4294901760.
            return fAddWFSLayer_5args.Call( _aapi.flash, name, url, typeName, wfsVersion, Color2Uint(color).ToString(CultureInfo.InvariantCulture) );
        }

        /// <summary>
        /// Add a vector layer from a WFS service to the viewer and/or maps.
        /// </summary>
        /// <param name="name">name of this layer</param>
        /// <param name="url">url of this WFS layer</param>
        /// <param name="typeName">the type to request</param>
        /// <param name="wfsVersion">wfs version number, e.g. "1.0.0"</param>
        /// <param name="color">layer color</param>
        /// <param name="useProxy">force the webservice to proxy the request for you.
        /// Generally you don't need to use this as it is only necessary
        /// for Javascript-based API's, where cross-domain restrictions
        /// limit what it can load to services on the same web server
        /// as the GlobeSpotter web application.
        /// Beware that using this will disable the layer actually
        /// being displayed in the GeoMap.
        /// </param>
        /// <returns>layer ID, which can be used to remove it ( or 0 to indicate failure )</returns>
        public uint AddWFSLayer( string name, string url, string typeName, string wfsVersion, Color color, bool useProxy )
        {
            _aapi.Check( true, new string[] { "name", "url", "typeName", "wfsVersion", "color", "useProxy" }, new object[] { name, url, typeName, wfsVersion, color, useProxy } );
            // useProxy travels as a string from XMLUtil.bool2STR, matching the TN.BOOL slot
            // declared for this function.
            return fAddWFSLayer_6args.Call( _aapi.flash, name, url, typeName, wfsVersion, Color2Uint(color).ToString(CultureInfo.InvariantCulture), XMLUtil.bool2STR( useProxy ) );
        }

        /// <summary>
        /// Add a vector layer from a WFS service to the viewer and/or maps.
        /// This overload also supports Styled Layer Descriptor (SLD) for GeoMaps
        /// </summary>
        /// <param name="name">name of this layer</param>
        /// <param name="url">url of this WFS layer</param>
        /// <param name="typeName">the type to request</param>
        /// <param name="wfsVersion">wfs version number, e.g. "1.0.0"</param>
        /// <param name="sld">external SLD document string</param>
        /// <param name="useProxy">force the webservice to proxy the request for you.
        /// Generally you don't need to use this as it is only necessary
        /// for Javascript-based API's, where cross-domain restrictions
        /// limit what it can load to services on the same web server
        /// as the GlobeSpotter web application.
        /// Beware that using this will disable the layer actually
        /// being displayed in the GeoMap.
        /// Use GetFeatureInfoURL of the layer to retrieve the url for the
        /// proxy webservice.
        /// </param>
        /// <returns>layer ID, which can be used to remove it ( or 0 to indicate failure )</returns>
        public uint AddWFSLayer( string name, string url, string typeName, string wfsVersion, string sld, bool useProxy )
        {
            _aapi.Check( true, new string[] { "name", "url", "typeName", "wfsVersion", "sld", "useProxy" }, new object[] { name, url, typeName, wfsVersion, sld, useProxy } );
			// This overload sends an SLD string in the fifth slot where the color overloads send a
			// number. It uses its own function descriptor with TN.STR there.
			return fAddWFSLayer_6args_sld.Call( _aapi.flash, name, url, typeName, wfsVersion, sld, XMLUtil.bool2STR( useProxy ) );
        }

        /// <summary>
        /// Set a new style of color for a WFS layer. Alias for applyStyle( layer, SLD )
        /// </summary>
        /// <param name="layer">WFS layer</param>
        /// <param name="color">The color in which the features need to turn</param>
        public void ApplyStyle( uint layer, Color color )
        {
            // There is no Check before this call. The layer ID and the color are sent as
            // invariant-culture numbers.
            fApplyStyleColor.Call( _aapi.flash, layer.ToString( CultureInfo.InvariantCulture ), Color2Uint(color).ToString( CultureInfo.InvariantCulture ) );
        }


        /// <summary>
        /// Set a new style in SLD for a WFS layer.
        /// </summary>
        /// <param name="layer">WFS layer</param>
        /// <param name="SLD">The SLD style</param>
        public void ApplyStyle( uint layer, String SLD )
        {
            fApplyStyleSLD.Call( _aapi.flash, layer.ToString( CultureInfo.InvariantCulture ) , SLD );
        }

        /// <summary>
        /// Remove a vector layer from the viewer and/or maps.
        /// </summary>
        /// <param name="layerID">identifier for the layer (always bigger than zero)</param>
        public void RemoveLayer( uint layerID )
        {
			_aapi.Check(true, new string[0], new object[0]);
            // Only the viewer state is checked. An ID of zero, which the add methods return on
            // failure, is still sent as given.
            fRemoveLayer.Call( _aapi.flash, layerID.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Get the current brightness for the specified viewer window
        /// </summary>
        /// <param name="viewerID">the viewer ID</param>
        public double GetBrightness( uint viewerID )
        {
			_aapi.Check(true, new string[0], new object[0]);
            return fGetBrightness.Call( _aapi.flash,
                viewerID.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Set the current brightness for the specified viewer window
        /// </summary>
        /// <param name="viewerID">the viewer ID</param>
        /// <param name="brightness">new brightness value [-100.0, 100.0]</param>
        public void SetBrightness( uint viewerID, double brightness )
        {
			_aapi.Check(true, new string[0], new object[0]);
            fSetBrightness.Call( _aapi.flash,
                viewerID.ToString( CultureInfo.InvariantCulture ),
                brightness.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Get the current overlay draw distance for the specified viewer window
        /// </summary>
        /// <param name="viewerID">the viewer ID</param>
        public double GetOverlayDrawDistance( uint viewerID )
        {
			_aapi.Check(true, new string[0], new object[0]);
            return fGetOverlayDrawDistance.Call( _aapi.flash,
                viewerID.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Set the current overlay draw distance (in km) for the specified viewer window
        /// </summary>
        /// <param name="viewerID">the viewer ID</param>
        /// <param name="distance">new draw distance</param>
        public void SetOverlayDrawDistance( uint viewerID, double distance )
        {
			_aapi.Check(true, new string[0], new object[0]);
            fSetOverlayDrawDistance.Call( _aapi.flash,
                viewerID.ToString( CultureInfo.InvariantCulture ),
                distance.ToString( CultureInfo.InvariantCulture ) );
        }

		/// <summary>
		/// Get the point at the center of the diamond which contains the viewable area.
		/// </summary>
		/// <returns></returns>
		public Point3D GetFocusPoint()
		{
			_aapi.Check(true, new string[0], new object[0]);
			// The Flash reply is parsed as a key/value table, and Point3D builds the point from
			// that table.
			return new Point3D(fGetFocusPoint.Call(_aapi.flash));
		}

		/// <summary>
		/// Set the point at the center of the diamond which contains the region that can be seen
		/// when rotating, without loading new images.
		/// </summary>
		/// <param name="point"></param>
		public void SetFocusPoint(Point3D point)
		{
			_aapi.Check(true, new string[0], new object[0]);
			// Only the three coordinates are sent. Whatever else a Point3D holds is not passed.
			fSetFocusPoint.Call(_aapi.flash,
				point.x.ToString( CultureInfo.InvariantCulture ),
				point.y.ToString( CultureInfo.InvariantCulture ),
				point.z.ToString( CultureInfo.InvariantCulture )
				);
		}

        /// <summary>
        /// Decrease the brightness for the specified viewer window
        /// </summary>
        /// <param name="viewerID">the viewer ID</param>
        public void DecreaseBrightness( uint viewerID )
        {
			_aapi.Check(true, new string[0], new object[0]);
            fDecreaseBrightness.Call( _aapi.flash,
                viewerID.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Increase the brightness for the specified viewer window
        /// </summary>
        /// <param name="viewerID">the viewer ID</param>
        public void IncreaseBrightness( uint viewerID )
        {
			_aapi.Check(true, new string[0], new object[0]);
            fIncreaseBrightness.Call( _aapi.flash,
                viewerID.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Decrease the draw distance for the specified viewer window
        /// </summary>
        /// <param name="viewerID">the viewer ID</param>
        public void DecreaseDrawDistance( uint viewerID )
        {
			_aapi.Check(true, new string[0], new object[0]);
            fDecreaseDrawDistance.Call( _aapi.flash,
                viewerID.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Increase the draw distance for the specified viewer window
        /// </summary>
        /// <param name="viewerID">the viewer ID</param>
        public void IncreaseDrawDistance( uint viewerID )
        {
			_aapi.Check(true, new string[0], new object[0]);
            fIncreaseDrawDistance.Call( _aapi.flash,
                viewerID.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Get the active viewerwindow
        /// </summary>
        public uint GetActiveViewer()
        {
            // There is no Check before this call, unlike SetActiveViewer.
            return fGetActiveViewer.Call( _aapi.flash );
        }

        /// <summary>
        /// Set the active viewerwindow
        /// </summary>
        public void SetActiveViewer( uint viewerID )
        {
			_aapi.Check(true, new string[0], new object[0]);
            fSetActiveViewer.Call( _aapi.flash,
                viewerID.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Get the viewerwindow replacing mode
        /// </summary>
        public bool GetActiveViewerReplaceMode()
        {
            return fGetActiveViewerReplaceMode.Call( _aapi.flash );
        }

        /// <summary>
        /// Set the viewerwindow replacing mode
        /// <remarks>
        /// The viewerwindow replacing mode is a mode in which panning and rotating in an image,
        /// won't always load new images. A new image is loaded if
        /// - the new viewerwindow is zoomed out to something below a validity threshold
        ///   (which depends on the camera)
        /// - the new viewerwindow contains a part which is not covered by any loaded image
        /// </remarks>
        /// </summary>
        /// <param name="value"></param>
        public void SetActiveViewerReplaceMode( bool value )
        {
            fSetActiveViewerReplaceMode.Call( _aapi.flash, XMLUtil.bool2STR( value ) );
        }

        /// <summary>
        /// Get the click-to-focus mode
        /// </summary>
        public bool GetFocusMode()
        {
            return fGetFocusMode.Call( _aapi.flash );
        }

        /// <summary>
        /// Set the click-to-focus mode
        /// </summary>
        public void SetFocusMode( bool value )
        {
            fSetFocusMode.Call( _aapi.flash, XMLUtil.bool2STR( value ) );
        }

        /// <summary>
        /// Get the context menu state
        /// </summary>
        public bool GetContextMenuEnabled()
        {
            return fGetContextMenuEnabled.Call( _aapi.flash );
        }

        /// <summary>
        /// Set the context menu state
        /// </summary>
        public void SetContextMenuEnabled( bool value )
        {
            fSetContextMenuEnabled.Call( _aapi.flash, XMLUtil.bool2STR( value ) );
        }

        /// <summary>
        /// Get the keyboard state
        /// </summary>
        public bool GetKeyboardEnabled()
        {
            return fGetKeyboardEnabled.Call( _aapi.flash );
        }

        /// <summary>
        /// Set the keyboard state
        /// </summary>
        public void SetKeyboardEnabled( bool value )
        {
            fSetKeyboardEnabled.Call( _aapi.flash, XMLUtil.bool2STR( value ) );
        }

		/// <summary>
		/// Get the map state
		/// </summary>
		public bool GetMapEnabled()
		{
			return fGetMapEnabled.Call( _aapi.flash );
		}

		/// <summary>
		/// Set the map state
		/// </summary>
		public void SetMapEnabled( bool value )
		{
			fSetMapEnabled.Call( _aapi.flash, XMLUtil.bool2STR( value ) );
		}

		/// <summary>
		/// Get the map maximized state
		/// </summary>
		public bool GetMaximizeMap()
		{
			return fGetMaximizeMap.Call( _aapi.flash );
		}

		/// <summary>
		/// Set the map maximized state
		/// </summary>
		public void SetMaximizeMap( bool value )
		{
			fSetMaximizeMap.Call( _aapi.flash, XMLUtil.bool2STR( value ) );
		}

		/// <summary>
		/// Get the map visibility state
		/// </summary>
		public bool GetShowMap()
		{
			return fGetShowMap.Call( _aapi.flash );
		}

		/// <summary>
		/// Set the map visibility state
		/// </summary>
		public void SetShowMap( bool value )
		{
			fSetShowMap.Call( _aapi.flash, XMLUtil.bool2STR( value ) );
		}

        /// <summary>
        /// Get the date restriction state
        /// </summary>
        public bool GetUseDateRange()
        {
            return fGetUseDateRange.Call( _aapi.flash );
        }

        /// <summary>
        /// Set the date restriction state
        /// </summary>
        /// <remarks>
        /// Turn on or off the date restriction for the search. Dates can be set using the
        /// yyyy-mm-dd format, for example: '2005-06-07'. Date range can also be set in the
        /// Globespotter GUI.
        /// </remarks>
        public void SetUseDateRange( bool value )
        {
            fSetUseDateRange.Call( _aapi.flash, XMLUtil.bool2STR( value ) );
        }

        /// <summary>
        /// Get the automatic point placing state
        /// </summary>
        public bool GetAutoPointPlacement()
        {
            return fGetAutoPointPlacement.Call( _aapi.flash );
        }
    
        /// <summary>
        /// Set the automatic point placing state
        /// </summary>
        public void SetAutoPointPlacement( bool value )
        {
            fSetAutoPointPlacement.Call( _aapi.flash, XMLUtil.bool2STR( value ) );
        }

        /// <summary>
        /// Get the automatic maximizing map state
        /// </summary>
        public bool GetAutoMaximizeMap()
        {
            return fGetAutoMaximizeMap.Call( _aapi.flash );
        }

        /// <summary>
        /// Set the automatic maximizing map state
        /// </summary>
        public void SetAutoMaximizeMap( bool value )
        {
            fSetAutoMaximizeMap.Call( _aapi.flash, XMLUtil.bool2STR( value ) );
        }

        /// <summary>
        /// Get the state of automatic removal of overlays when measuring.
        /// </summary>
        public bool GetHideOverlaysWhenMeasuring()
        {
            return fGetHideOverlaysWhenMeasuring.Call( _aapi.flash );
        }

        /// <summary>
        /// Set the state of automatic removal of overlays when measuring.
        /// </summary>
        public void SetHideOverlaysWhenMeasuring( bool value )
        {
            fSetHideOverlaysWhenMeasuring.Call( _aapi.flash, XMLUtil.bool2STR( value ) );
        }

        /// <summary>
        /// Get the brightness access state
        /// </summary>
        public bool GetViewerBrightnessEnabled()
        {
            return fGetViewerBrightnessEnabled.Call( _aapi.flash );
        }

        /// <summary>
        /// Set the brightness access state
        /// </summary>
        public void SetViewerBrightnessEnabled( bool value )
        {
            fSetViewerBrightnessEnabled.Call( _aapi.flash, XMLUtil.bool2STR( value ) );
        }

        /// <summary>
        /// Get the overlay distance access state
        /// </summary>
        public bool GetOverlayDistanceEnabled()
        {
            return fGetOverlayDistanceEnabled.Call( _aapi.flash );
        }

        /// <summary>
        /// Set the overlay distance access state
        /// </summary>
        public void SetOverlayDistanceEnabled( bool value )
        {
            fSetOverlayDistanceEnabled.Call( _aapi.flash, XMLUtil.bool2STR( value ) );
        }

        /// <summary>
        /// Get the cycle zoom levels access state
        /// </summary>
        public bool GetViewerCycleZoomLevelsEnabled()
        {
            return fGetViewerCycleZoomLevelsEnabled.Call( _aapi.flash );
        }

        /// <summary>
        /// Set the cycle zoom levels access state
        /// </summary>
        public void SetViewerCycleZoomLevelsEnabled( bool value )
        {
            fSetViewerCycleZoomLevelsEnabled.Call( _aapi.flash, XMLUtil.bool2STR( value ) );
        }

        /// <summary>
        /// Get the image information access state
        /// </summary>
        public bool GetImageInformationEnabled()
        {
            return fGetImageInformationEnabled.Call( _aapi.flash );
        }

        /// <summary>
        /// Set the image information access state
        /// </summary>
        public void SetImageInformationEnabled( bool value )
        {
            fSetImageInformationEnabled.Call( _aapi.flash, XMLUtil.bool2STR( value ) );
        }

        /// <summary>
        /// Get the print image access state.
        /// This will be ignored by services that don't provide an API for printing on a remote printer.
        /// </summary>
        public bool GetViewerPrintImageEnabled()
        {
            return fGetViewerPrintImageEnabled.Call( _aapi.flash );
        }

        /// <summary>
        /// Set the print image access state.
        /// This will be ignored by services that don't provide an API for printing on a remote printer.
        /// </summary>
        public void SetViewerPrintImageEnabled( bool value )
        {
            fSetViewerPrintImageEnabled.Call( _aapi.flash, XMLUtil.bool2STR( value ) );
        }

        /// <summary>
        /// Get the save image access state.
        /// This will be ignored by services that don't provide an API for saving on a remote server.
        /// </summary>
        public bool GetViewerSaveImageEnabled()
        {
            return fGetViewerSaveImageEnabled.Call( _aapi.flash );
        }

        /// <summary>
        /// Set the save image access state.
        /// This will be ignored by services that don't provide an API for saving on a remote server.
        /// </summary>
        public void SetViewerSaveImageEnabled( bool value )
        {
            fSetViewerSaveImageEnabled.Call( _aapi.flash, XMLUtil.bool2STR( value ) );
        }

        /// <summary>
        /// Get the show location access state.
        /// </summary>
        public bool GetViewerShowLocationEnabled()
        {
            return fGetViewerShowLocationEnabled.Call( _aapi.flash );
        }

        /// <summary>
        /// Set the show location access state.
        /// </summary>
        public void SetViewerShowLocationEnabled( bool value )
        {
            fSetViewerShowLocationEnabled.Call( _aapi.flash, XMLUtil.bool2STR( value ) );
        }

        /// <summary>
        /// Get the close viewer access state
        /// </summary>
        public bool GetCloseViewerEnabled()
        {
            return fGetCloseViewerEnabled.Call( _aapi.flash );
        }

        /// <summary>
        /// Set the close viewer access state
        /// </summary>
        public void SetCloseViewerEnabled( bool value )
        {
            fSetCloseViewerEnabled.Call( _aapi.flash, XMLUtil.bool2STR( value ) );
        }

        /// <summary>
        /// Get if the border around viewers is shown
        /// </summary>
        public bool GetViewerWindowBorderVisible()
        {
            return fGetViewerWindowBorderVisible.Call( _aapi.flash );
        }

        /// <summary>
        /// Set if the border around viewers is shown
        /// </summary>
        public void SetViewerWindowBorderVisible( bool value )
        {
            fSetViewerWindowBorderVisible.Call( _aapi.flash, XMLUtil.bool2STR( value ) );
        }

        /// <summary>
        /// Get the toolbar visible state
        /// </summary>
        public bool GetViewerToolBarVisible()
        {
            return fGetViewerToolBarVisible.Call( _aapi.flash );
        }

        /// <summary>
        /// Set the toolbar visible state
        /// </summary>
        public void SetViewerToolBarVisible( bool value )
        {
            fSetViewerToolBarVisible.Call( _aapi.flash, XMLUtil.bool2STR( value ) );
        }

        /// <summary>
        /// Get the compass visible state
        /// </summary>
        public bool GetViewerCompassVisible()
        {
            return fGetViewerCompassVisible.Call( _aapi.flash );
        }

        /// <summary>
        /// Set the compass visible state
        /// </summary>
        public void SetViewerCompassVisible( bool value )
        {
            fSetViewerCompassVisible.Call( _aapi.flash, XMLUtil.bool2STR( value ) );
        }

        /// <summary>
        /// Get the buttons for camera rotation visible state
        /// </summary>
        public bool GetViewerRotationButtonsVisible()
        {
            return fGetViewerRotationButtonsVisible.Call( _aapi.flash );
        }

        /// <summary>
        /// Set the buttons for camera rotation visible state
        /// </summary>
        public void SetViewerRotationButtonsVisible( bool value )
        {
            fSetViewerRotationButtonsVisible.Call( _aapi.flash, XMLUtil.bool2STR( value ) );
        }

		/// <summary>
		/// Get the current overlay alpha for all viewer windows
		/// </summary>
		public double GetViewerOverlayAlpha()
		{
			return fGetViewerOverlayAlpha.Call( _aapi.flash );
		}

		/// <summary>
		/// Set the current overlay alpha for all viewer windows
		/// </summary>
		/// <param name="value">new alpha value [0.0f, 1.0f]</param>
		public void SetViewerOverlayAlpha( double value )
		{
			// The value is sent as an invariant-culture number. The documented range of 0 to 1 is
			// not enforced here.
			fSetViewerOverlayAlpha.Call( _aapi.flash,
				value.ToString( CultureInfo.InvariantCulture ) );
		}

        /// <summary>
        /// Get the zoom-box enabled state
        /// </summary>
        public bool GetViewerZoomBoxEnabled()
        {
            return fGetViewerZoomBoxEnabled.Call( _aapi.flash );
        }

        /// <summary>
        /// Set the turn on/off the zoom-box state
        /// </summary>
        public void SetViewerZoomBoxEnabled( bool value )
        {
            fSetViewerZoomBoxEnabled.Call( _aapi.flash, XMLUtil.bool2STR( value ) );
        }

        /// <summary>
        /// Get the state of the visibility of all detail images
        /// </summary>
        public bool GetViewerDetailImagesVisible()
        {
            return fGetViewerDetailImagesVisible.Call( _aapi.flash );
        }

        /// <summary>
        /// Set the turn on/off the state of the visibility of all detail images
        /// </summary>
        public void SetViewerDetailImagesVisible( bool value )
        {
            fSetViewerDetailImagesVisible.Call( _aapi.flash, XMLUtil.bool2STR( value ) );
        }

        /// <summary>
        /// Get the current date from search for images and locations.
        /// </summary>
        public string GetDateFrom()
        {
            return fGetDateFrom.Call( _aapi.flash );
        }

        /// <summary>
        /// Set the date from search for images and locations. Date should be set as YYYY-MM-DD
        /// </summary>
        public void SetDateFrom( string date )
        {
            // The date string is sent unvalidated. Its format is whatever the caller supplies.
            fSetDateFrom.Call( _aapi.flash, date );
        }

        /// <summary>
        /// Get the current date to search for images and locations.
        /// </summary>
        public string GetDateTo()
        {
            return fGetDateTo.Call( _aapi.flash );
        }

        /// <summary>
        /// Set the date to search for images and locations. Date should be set as YYYY-MM-DD
        /// </summary>
        public void SetDateTo( string date )
        {
            fSetDateTo.Call( _aapi.flash, date );
        }

        /// <summary>
        /// Rotate a viewer to the left (counterclockwise from above)
        /// </summary>
        /// <param name="viewerID">the viewer ID</param>
        /// <param name="degrees">Degrees to rotate</param>
        public void RotateLeft( uint viewerID, double degrees )
        {
			_aapi.Check(true, new string[0], new object[0]);
            fRotateLeft.Call( _aapi.flash,
                viewerID.ToString( CultureInfo.InvariantCulture ),
                degrees.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Rotate a viewer to the right (clockwise from above)
        /// </summary>
        /// <param name="viewerID">the viewer ID</param>
        /// <param name="degrees">Degrees to rotate</param>
        public void RotateRight( uint viewerID, double degrees )
        {
			_aapi.Check(true, new string[0], new object[0]);
            fRotateRight.Call( _aapi.flash,
                viewerID.ToString( CultureInfo.InvariantCulture ),
                degrees.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Rotate a viewer upwards
        /// </summary>
        /// <param name="viewerID">the viewer ID</param>
        /// <param name="degrees">Degrees to rotate</param>
        public void RotateUp( uint viewerID, double degrees )
        {
			_aapi.Check(true, new string[0], new object[0]);
            fRotateUp.Call( _aapi.flash,
                viewerID.ToString( CultureInfo.InvariantCulture ),
                degrees.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Rotate a viewer downwards
        /// </summary>
        /// <param name="viewerID">the viewer ID</param>
        /// <param name="degrees">Degrees to rotate</param>
        public void RotateDown( uint viewerID, double degrees )
        {
			_aapi.Check(true, new string[0], new object[0]);
            fRotateDown.Call( _aapi.flash,
                viewerID.ToString( CultureInfo.InvariantCulture ),
                degrees.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Load and display a GML layer on the map and viewer
        /// </summary>
        /// <param name="name">name of this layer</param>
        /// <param name="gml">GML document string</param>
        /// <param name="color">layer color</param>
        /// <returns>layer ID, which can be used to remove it ( or 0 to indicate failure )</returns>
        public uint AddGMLLayer( string name, string gml, Color color )
        {
			_aapi.Check(true, new string[] { "name", "gml", "color" }, new object[] { name, gml, color });
            return fAddGMLLayer.Call( _aapi.flash, name, gml, Color2Uint(color).ToString(CultureInfo.InvariantCulture) );
        }

        /// <summary>
        /// Load and display a GML layer on the map and viewer
        /// </summary>
        /// <param name="name">name of this layer</param>
        /// <param name="gml">GML XmlDocument</param>
        /// <param name="color">layer color</param>
        /// <returns>layer ID, which can be used to remove it ( or 0 to indicate failure )</returns>
        public uint AddGMLLayer( string name, XmlDocument gml, Color color )
        {
			_aapi.Check(true, new string[] { "name", "gml", "color" }, new object[] { name, gml, color });
            // The document's InnerXml is sent, which is the same text the string overload would
            // send. A null gml that passes Check would throw here on InnerXml.
            return fAddGMLLayer.Call( _aapi.flash, name, gml.InnerXml, Color2Uint(color).ToString(CultureInfo.InvariantCulture) );
        }

        public void SetDrawingMode( DrawingMode mode )
        {
			_aapi.Check(true, new string[] { "mode" }, new object[] { mode });
            // The drawing mode goes over as its integer value in invariant culture.
            fSetDrawingMode.Call( _aapi.flash,
                ((int)mode).ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Draw a marker on the image at the given location ( 0,0 is bottom left )
        /// </summary>
        public uint DrawMarkerAtXY( uint viewerID, double x, double y )
        {
			_aapi.Check(true, new string[0], new object[0]);
            return fDrawMarkerAtXY_3args.Call( _aapi.flash,
                viewerID.ToString( CultureInfo.InvariantCulture ),
                x.ToString( CultureInfo.InvariantCulture ),
                y.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Draw a marker on the image at the given location ( 0,0 is bottom left )
        /// </summary>
        public uint DrawMarkerAtXY( uint viewerID, double x, double y, String label )
        {
			_aapi.Check(true, new string[0], new object[0]);
            return fDrawMarkerAtXY_4args.Call( _aapi.flash,
                viewerID.ToString( CultureInfo.InvariantCulture ),
                x.ToString( CultureInfo.InvariantCulture ),
                y.ToString( CultureInfo.InvariantCulture ),
                label );
        }

        /// <summary>
        /// Draw a marker on the image at the given location in heading and vertical angle
        /// </summary>
        public uint DrawMarkerAtHV( uint viewerID, double h, double v )
        {
			_aapi.Check(true, new string[0], new object[0]);
            return fDrawMarkerAtHV_3args.Call( _aapi.flash,
                viewerID.ToString( CultureInfo.InvariantCulture ),
                h.ToString( CultureInfo.InvariantCulture ),
                v.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Draw a marker on the image at the given location in heading and vertical angle
        /// </summary>
        public uint DrawMarkerAtHV( uint viewerID, double h, double v, String label )
        {
			_aapi.Check(true, new string[0], new object[0]);
            return fDrawMarkerAtHV_4args.Call( _aapi.flash,
                viewerID.ToString( CultureInfo.InvariantCulture ),
                h.ToString( CultureInfo.InvariantCulture ),
                v.ToString( CultureInfo.InvariantCulture ),
                label );
        }

        /// <summary>
        /// Draw a marker on the image in the specified direction ( relative to the specified viewerWindow )
        /// </summary>
        public uint DrawMarkerInDirection( uint viewerID, double x, double y, double z )
        {
			_aapi.Check(true, new string[0], new object[0]);
            return fDrawMarkerInDirection_4args.Call( _aapi.flash,
                viewerID.ToString( CultureInfo.InvariantCulture ),
                x.ToString( CultureInfo.InvariantCulture ),
                y.ToString( CultureInfo.InvariantCulture ),
                z.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Draw a marker on the image in the specified direction ( relative to the specified viewerWindow )
        /// </summary>
        public uint DrawMarkerInDirection( uint viewerID, double x, double y, double z, String label )
        {
			_aapi.Check(true, new string[0], new object[0]);
            return fDrawMarkerInDirection_5args.Call( _aapi.flash,
                viewerID.ToString( CultureInfo.InvariantCulture ),
                x.ToString( CultureInfo.InvariantCulture ),
                y.ToString( CultureInfo.InvariantCulture ),
                z.ToString( CultureInfo.InvariantCulture ),
                label );
        }

        /// <summary>
        /// Clear a marker from a viewer ( drawingID is returned from DrawMarkerAtXY and assoc. functions ).
        /// <remarks>If you add many markers, it's wise to keep track of their IDs. You can
        /// delete all markers for a viewer by calling ClearMarkers.</remarks>
        /// </summary>
        public void ClearMarker( uint viewerID, uint drawingID )
        {
			_aapi.Check(true, new string[0], new object[0]);
            fClearMarker.Call( _aapi.flash,
                viewerID.ToString( CultureInfo.InvariantCulture ),
                drawingID.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Clear the markers from the viewer
        /// <remarks>Will only delete the markers for the specified viewer</remarks>
        /// </summary>
        public void ClearMarkers( uint viewerID )
        {
			_aapi.Check(true, new string[0], new object[0]);
            fClearMarkers.Call( _aapi.flash,
                viewerID.ToString( CultureInfo.InvariantCulture )
                );
        }

        /// <summary>
        /// Use a custom image for the marker
        /// </summary>
        public void SetMarkerImageURL( String imageURL )
        {
			_aapi.Check(true, new string[] { "imageURL" }, new object[] { imageURL });
            fSetMarkerImageURL.Call( _aapi.flash, imageURL );
        }

        /// <summary>
        /// Use a custom color for the marker. Applies if the marker type is set to
        /// "pointer".
        /// </summary>
        public void SetMarkerColor( Color color )
        {
			_aapi.Check(true, new string[] { "color" }, new object[] { color });
            fSetMarkerColor.Call( _aapi.flash, Color2Uint(color).ToString(CultureInfo.InvariantCulture) );
        }

        /// <summary>
        /// Use a custom size for the marker. Applies if the marker type is set to
        /// "pointer".
        /// </summary>
        public void SetMarkerSize( double size )
        {
			_aapi.Check(true, new string[0], new object[0]);
            fSetMarkerSize.Call( _aapi.flash,
                size.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Add a 3d entity to an image overlay.
        /// </summary>
        /// <remarks>An entity is a 3d primitive (prism or cylinder).</remarks>
        /// <param name="name">Name of the entity</param>
        /// <param name="height">Height of the entity</param>
        /// <param name="point">The point</param>
        /// <returns>An entity has an ID that uniquely identifies it.</returns>
        public uint AddHeightEntity( string name, double height, Point3D point )
        {
			_aapi.Check(true, new string[] { "name", "point" }, new object[] { name, point });
            return fAddHeightEntity.Call( _aapi.flash, name,
                height.ToString( CultureInfo.InvariantCulture ), point.ToXMLString() );
        }

        /// <summary>
        /// Add a 3d entity to an image overlay.
        /// </summary>
        /// <remarks>An entity is a 3d primitive (prism or cylinder).</remarks>
        /// <param name="name">Name of the entity</param>
        /// <param name="height">Height of the entity</param>
        /// <param name="point1">The first point</param>
        /// <param name="point2">The second point</param>
        /// <param name="z">The z value</param>
        /// <returns>An entity has an ID that uniquely identifies it.</returns>
        public uint AddAreaEntity( string name, double height, Point2D point1, Point2D point2, double z )
        {
			_aapi.Check(true, new string[] { "name", "point1", "point2" }, new object[] { name, point1, point2 });
            return fAddAreaEntity.Call( _aapi.flash, name,
                height.ToString( CultureInfo.InvariantCulture ),
				point1.ToXMLString(), point2.ToXMLString(),
				z.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Add a 3d entity to an image overlay.
        /// </summary>
        /// <remarks>An entity is a 3d primitive (prism or cylinder).</remarks>
        /// <param name="name">Name of the entity</param>
        /// <param name="height">Height of the entity</param>
        /// <param name="points">The points (at least 3)</param>
        /// <param name="z">The z value</param>
        /// <returns>An entity has an ID that uniquely identifies it.</returns>
        public uint AddVolumeEntity( string name, double height, List<Point2D> points, double z )
        {
            _aapi.Check( true, new string[] { "name", "points" }, new object[] { name, points } );
            // Fewer than three points throws before any call to Flash. The count is tested after
            // Check.
            if( points.Count < 3 )
                throw new ArgumentException( "Number of points must be at least 3" );
            StringBuilder pnts = new StringBuilder();
            // Each point is wrapped in a property element whose id is its zero-based index. Two
            // points give property id 0 and property id 1, in list order.
            for( int idx = 0; idx < points.Count; ++idx )
            {
                pnts.Append( "<property id=\"" + idx.ToString( CultureInfo.InvariantCulture ) + "\">" );
                pnts.Append( points[idx].ToXMLString() );
                pnts.Append( "</property>" );
            }
            return fAddVolumeEntity.Call( _aapi.flash, name,
                height.ToString( CultureInfo.InvariantCulture ),
                pnts.ToString(),
                z.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Get the entity name for a given entityID
        /// </summary>
        public string GetEntityName( uint entityID )
        {
			_aapi.Check(true, new string[0], new object[0]);
            return fGetEntityName.Call( _aapi.flash, entityID.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Set the description for a given entityID
        /// </summary>
        public void SetEntityDescription( uint entityID, String description )
        {
			_aapi.Check(true, new string[0], new object[0]);
            fSetEntityDescription.Call( _aapi.flash, entityID.ToString( CultureInfo.InvariantCulture ), description );
        }

        /// <summary>
        /// Get the entity description for a given entityID
        /// </summary>
        public string GetEntityDescription( uint entityID )
        {
			_aapi.Check(true, new string[0], new object[0]);
            return fGetEntityDescription.Call( _aapi.flash, entityID.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Get the entity data for a given entityID.
        /// The entity can be a height entity, an area or a volume entity
        /// </summary>
		public EntityData GetEntityData( uint entityID )
        {
			_aapi.Check(true, new string[0], new object[0]);
            return fGetEntityData.Call( _aapi.flash, entityID.ToString( CultureInfo.InvariantCulture ) );
        }

		/// <summary>
		/// Get the id of the entity that has current focus, or -1 if there is no entity
		/// with focus.
		/// </summary>
		public int GetFocusEntity()
		{
			_aapi.Check(true, new string[0], new object[0]);
			// -1 means no entity has focus, which is why this returns int while entity IDs
			// elsewhere are uint.
			return fGetFocusEntity.Call(_aapi.flash);
		}

		/// <summary>
		/// Set the focus for a given entityID
		/// </summary>
		public void SetFocusEntity(uint entityID)
		{
			_aapi.Check(true, new string[0], new object[0]);
			fSetFocusEntity.Call(_aapi.flash, entityID.ToString(CultureInfo.InvariantCulture));
		}		

        /// <summary>
        /// Remove an entity from an image overlay
        /// </summary>
        public void RemoveEntity( uint entityID )
        {
			_aapi.Check(true, new string[0], new object[0]);
            fRemoveEntity.Call( _aapi.flash, entityID.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Removes all entities from the image overlays
        /// </summary>
        public void RemoveAllEntities()
        {
			_aapi.Check(true, new string[0], new object[0]);
            fRemoveAllEntities.Call( _aapi.flash );
        }

        /// <summary>
        /// Get the current localization as ISO code.
        /// </summary>
        /// <returns></returns>
        public string GetLanguageLocale()
        {
			_aapi.Check(true, new string[0], new object[0]);
            return fGetLanguageLocale.Call( _aapi.flash );
        }

        /// <summary>
        /// Set a new locale for the user-interface, (e.g "en_us").
        /// </summary>
        /// <param name="locale">Language locale code.</param>
        /// <returns>True/False is successful</returns>
        public bool SetLanguageLocale(string locale)
        {
			_aapi.Check(true, new string[0], new object[0]);
            // locale is not part of Check, so a null locale throws a NullReferenceException here.
            return fSetLanguageLocale.Call(_aapi.flash, locale.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Get the current supported localizations as ISO codes.
        /// </summary>
        /// <returns></returns>
        public string[] GetSupportedLanguageLocales()
        {
			_aapi.Check(true, new string[0], new object[0]);
            return fGetSupportedLanguageLocales.Call( _aapi.flash );
        }

        /// <summary>
        /// Get a screenshot for a viewerWindow with the specified ID.
        /// </summary>
		/// <returns>A <see cref="System.Drawing.Bitmap"/> containing a screenshot of the 
		/// specified viewer.</returns>
        public Bitmap GetViewshot( uint viewer )
        {
            return GetViewerScreenshot( viewer );
        }

        /// <summary>
        /// Get a screenshot for a viewerWindow with the specified ID.
        /// </summary>
		/// <returns>A <see cref="System.Drawing.Bitmap"/> containing a screenshot of the 
		/// specified viewer.</returns>
		public Bitmap GetViewerScreenshot( uint viewer )
        {
			_aapi.Check(true, new string[0], new object[0]);
            Dictionary<String, String> table = fGetViewerScreenshot.Call(_aapi.flash, viewer.ToString( CultureInfo.InvariantCulture ));
            // Missing keys fall back to 0 and an empty string, so a malformed reply fails inside
            // CreateBitmapFromXshot rather than here.
            int width  = TableUtils.GetInt( table, "width", 0 );
            int height = TableUtils.GetInt( table, "height", 0 );
            string data = TableUtils.GetString( table, "data", "" );
            try
            {
                // An empty data string decodes to zero bytes and then reaches new Bitmap(0, 0)
                // when the size keys are missing, which throws. That error is wrapped below.
                return CreateBitmapFromXshot( width, height, data );
            } catch( Exception ex )
            {
                // Only the last 256 characters of the base64 data are included, which keeps the
                // message bounded for large screenshots.
                throw new InvalidDataException( "Image (viewshot) could not be reconstructed, because: " + ex.Message + " Last 256 tokens of the base64-encoded string: " + data.Substring(Math.Max(0, data.Length-256)), ex );
            }
        }

		/// <summary>
		/// Show the built-in save dialog for an image viewer.
		/// </summary>
		/// <param name="viewer">A viewer ID.</param>
        public void ShowViewerSaveDialog( uint viewer )
        {
			_aapi.Check(true, new string[0], new object[0]);
            fShowViewerSaveDialog.Call( _aapi.flash, viewer.ToString( CultureInfo.InvariantCulture ) );
        }

		/// <summary>
		/// Show the built-in print dialog for an image viewer.
		/// </summary>
		/// <param name="viewer">A viewer ID.</param>
        public void ShowViewerPrintDialog( uint viewer )
        {
			_aapi.Check(true, new string[0], new object[0]);
            fShowViewerPrintDialog.Call( _aapi.flash, viewer.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Override the TID used by the flash client. Any future calls to <c>fetchMetadata(call)</c> will be
        /// using the new TID.
        /// </summary>
        public void SetTID( string TID )
        {
			// Check is called with false, the same value the preference setters use.
			_aapi.Check(false, new string[0], new object[0]);
            fSetTID.Call( _aapi.flash, TID );
        }

        /// <summary>
        /// Close an imageviewer
        /// </summary>
        /// <param name="viewerID">The ID of the viewer</param>
        public void CloseImage( uint viewerID )
        {
			_aapi.Check(true, new string[0], new object[0]);
            fCloseImage.Call( _aapi.flash, viewerID.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Set the maximum amount of viewers
        /// </summary>
        public uint SetMaxViewers( uint max )
        {
			_aapi.Check(true, new string[0], new object[0]);
            // The value Flash returns is passed back to the caller. It may differ from max.
            return fSetMaxViewers.Call( _aapi.flash, max.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Get the maximum amount of viewers
        /// </summary>
        public uint GetMaxViewers()
        {
			_aapi.Check(true, new string[0], new object[0]);
            return fGetMaxViewers.Call( _aapi.flash );
        }

        /// <summary>
        /// Get the absolute maximum amount of viewers
        /// </summary>
        public uint GetAbsMaxViewers()
        {
			_aapi.Check(true, new string[0], new object[0]);
            return fGetAbsMaxViewers.Call( _aapi.flash );
        }

        /// <summary>
        /// Get the current viewer count
        /// </summary>
        public uint GetViewerCount()
        {
			_aapi.Check(true, new string[0], new object[0]);
            return fGetViewerCount.Call( _aapi.flash );
        }

		/// <summary>
		/// Get the viewer border color
		/// </summary>
		public Color GetViewerBorderColor( uint viewerID )
		{
			_aapi.Check(true, new string[0], new object[0]);
			return Uint2Color( fGetViewerBorderColor.Call( _aapi.flash, viewerID.ToString( CultureInfo.InvariantCulture ) ) );
		}

		/// <summary>
		/// Set the viewer border color scheme
		/// </summary>
		/// <param name="colorScheme">
		/// Array of colors for the border color of new viewers to be opened. The color
		/// at index 0 will be used for the next created viewer, the color at index 1 for
		/// the second viewer etc. When more viewers are required than the length of the
		/// array, colors are re-used once the last color is reached.
		/// </param>
		public void SetViewerBorderColorScheme( Color[] colorScheme )
		{
			_aapi.Check(true, new string[0], new object[0]);
			StringBuilder clrs = new StringBuilder();
			// An empty array sends an empty list. Otherwise the colors are sent as index-numbered
			// properties in array order, which gives the assignment order for new viewers.
			for( int idx = 0; idx < colorScheme.Length; ++idx )
			{
				clrs.Append( "<property id=\"" + idx.ToString( CultureInfo.InvariantCulture ) + "\">" );
                // Color2Uint is formatted with the current culture here. For a uint that gives
                // plain digits, for example 4278190335 for opaque blue.
                clrs.Append("<number>" + Color2Uint(colorScheme[idx]).ToString() + "</number>");
				clrs.Append( "</property>" );
			}
			fSetViewerBorderColorScheme.Call( _aapi.flash, clrs.ToString() );
		}

        /// <summary>
        /// Get the windowing mode
        /// </summary>
        public uint GetWindowingMode()
        {
            return fGetWindowingMode.Call( _aapi.flash );
        }

        /// <summary>
        /// Set the windowing mode
        /// </summary>
        public void SetWindowingMode( MDIWindowingMode windowingMode )
        {
            // This takes an MDIWindowingMode, but GetWindowingMode returns a raw uint.
            fSetWindowingMode.Call( _aapi.flash, ((uint)windowingMode).ToString() );
        }

        /// <summary>
        /// Create a pointmeasurement. This function returns the new entity ID of the movie clip "Measurement".
        /// The name of the measurement will be displayed in the map and flash viewer.
        /// </summary>
        public uint AddPointMeasurement( string name )
        {
			_aapi.Check(true, new string[0], new object[0]);
            return fAddPointMeasurement.Call( _aapi.flash, name );
        }

        /// <summary>
        /// Create a linemeasurement. This function returns the new entity ID of the movie clip "Measurement".
        /// The name of the measurement will be displayed in the map and flash viewer.
        /// </summary>
        public uint AddLineMeasurement( string name )
        {
			_aapi.Check(true, new string[0], new object[0]);
            return fAddLineMeasurement.Call( _aapi.flash, name );
        }

        /// <summary>
        /// Open a measurment for adding points. When the measurment is opened, the user can add new points.
        /// The method handlePointSpotted is called when a user click on an image.
        /// </summary>
        public void OpenMeasurement( uint EntityID )
        {
			_aapi.Check(true, new string[0], new object[0]);
            fOpenMeasurement.Call( _aapi.flash, EntityID.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Close a measurment, afterwards the user can not add new points.
        /// </summary>
        public void CloseMeasurement( uint EntityID){
			_aapi.Check(true, new string[0], new object[0]);
            fCloseMeasurement.Call( _aapi.flash, EntityID.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Cancel a measurment, afterwards the entity will be removed and the user can not add new points.
        /// </summary>
        public void CancelMeasurement( uint EntityID ){
			_aapi.Check(true, new string[0], new object[0]);
            fCancelMeasurement.Call( _aapi.flash, EntityID.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Add a WMS tiled layer to the GeoMap.
        /// </summary>
        /// <param name="name">Name of this layer, for future references, e.g. when deleting it again</param>
        /// <param name="url">base url of the WMS service, eg: "http://www2.demis.nl/wms/wms.asp?WMS=BlueMarble"</param>
        /// <param name="version">WMS version, currently only 1.1.1 is supported, e.g. "1.1.1"</param>
        /// <param name="layers">WMS layer name, e.g. "Bathymetry,Countries,Topography,Hillshading,Borders,Rivers,Coastlines"</param>
        /// <param name="transparent">apply background color as alpha if available</param>
        /// <param name="tiled">Tiled or Untiled is defined by this, tiled by default</param>
        /// <returns>layer ID, which can be used to remove it ( or 0 to indicate failure )</returns>
        public uint AddWMSLayer( string name, string url, string layers, string version, bool transparent, bool tiled )
        {
			// The name "layer" labels the layers argument in Check. transparent and tiled are not
			// checked.
			_aapi.Check(true, new string[] { "name", "url", "layer", "version" }, new object[] { name, url, layers, version });
			return fAddWMSLayer_6args.Call( _aapi.flash, name, url, layers, version,
				XMLUtil.bool2STR( transparent ), XMLUtil.bool2STR( tiled ) );
        }

        /// <summary>
        /// Add a WMS tiled layer to the GeoMap.
        /// </summary>
        /// <param name="name">Name of this layer, for future references, e.g. when deleting it again</param>
        /// <param name="url">base url of the WMS service, eg: "http://www2.demis.nl/wms/wms.asp?WMS=BlueMarble"</param>
        /// <param name="version">WMS version, currently only 1.1.1 is supported, e.g. "1.1.1"</param>
        /// <param name="layers">WMS layer name, e.g. "Bathymetry,Countries,Topography,Hillshading,Borders,Rivers,Coastlines"</param>
        /// <param name="transparent">apply background color as alpha if available</param>
        /// <param name="tiled">Tiled or Untiled is defined by this, tiled by default</param>
        /// <param name="useProxy">force the webservice to proxy the request for you.
        /// Generally you don't need to use this as it is only necessary
        /// for Javascript-based API's, where cross-domain restrictions
        /// limit what it can load to services on the same web server
        /// as the GlobeSpotter web application.</param>
        /// <returns>layer ID, which can be used to remove it ( or 0 to indicate failure )</returns>
        public uint AddWMSLayer( string name, string url, string layers, string version, bool transparent, bool tiled, bool useProxy )
        {
			_aapi.Check(true, new string[] { "name", "url", "layer", "version" }, new object[] { name, url, layers, version });
            return fAddWMSLayer_7args.Call( _aapi.flash, name, url, layers, version,
                XMLUtil.bool2STR( transparent ), XMLUtil.bool2STR( tiled ), XMLUtil.bool2STR( useProxy ) );
        }

        /// <summary>
        /// Add an OpenStreetMap tile layer to the GeoMap.
        /// <remarks>IMPORTANT! please check the OSM tile usage policy:
        /// http://wiki.openstreetmap.org/wiki/Tile_usage_policy </remarks>.
        /// e.g. url: http://[abc].tile.openstreetmap.org/${z}/${x}/${y}.png
        /// </summary>
        public uint AddOSMLayer( string name, string url )
        {
			_aapi.Check(true, new string[0], new object[0]);
            return fAddOSMLayer_2args.Call( _aapi.flash, name, url );
        }

        /// <summary>
        /// Add an OpenStreetMap tile layer to the GeoMap.
        /// <remarks>IMPORTANT! please check the OSM tile usage policy:
        /// http://wiki.openstreetmap.org/wiki/Tile_usage_policy </remarks>.
        /// e.g. url: http://[abc].tile.openstreetmap.org/${z}/${x}/${y}.png
        /// </summary>
        /// <param name="name">Name of this layer, for future references, e.g. when deleting it again</param>
        /// <param name="url">base url of the OSM service</param>
        /// <param name="useProxy">force the webservice to proxy the request for you.
        /// Generally you don't need to use this as it is only necessary
        /// for Javascript-based API's, where cross-domain restrictions
        /// limit what it can load to services on the same web server
        /// as the GlobeSpotter web application.</param>
        /// <returns></returns>
        public uint AddOSMLayer( string name, string url, bool useProxy )
        {
			_aapi.Check(true, new string[0], new object[0]);
            return fAddOSMLayer_3args.Call( _aapi.flash, name, url, XMLUtil.bool2STR( useProxy ) );
        }
		#endregion // Public APIs

		#region Helper methods
        internal static uint Color2Uint( Color c )
        {
            // Packs the color as 0xAARRGGBB. For example A=255, R=16, G=32, B=48 gives 0xFF102030.
            return (uint)c.A<<24|(uint)c.R<<16|(uint)c.G<<8|(uint)c.B;
        }

        internal static Color Uint2Color( uint argb )
        {
            // This is the inverse of Color2Uint. Each byte is masked out and handed to
            // Color.FromArgb, so 0xFF102030 gives back A=255, R=16, G=32, B=48.
            return Color.FromArgb((int)((argb >> 24) & 0xFF), (int)((argb >> 16) & 0xFF), (int)((argb >> 8) & 0xFF), (int)(argb & 0xFF));
        }
		#region Base64 Viewshot functions
        /// <summary>
        /// helper method for creating a bitmap, given a Viewer_base64_xshot string
        /// </summary>
        /// <param name="width">The width of the bitmap to create.</param>
        /// <param name="height">The height of the bitmap to create.</param>
        /// <param name="input">A Base64 encoded string where the bytes represent the pixels of a 32bit 
        /// image; the byte order of every pixel is reversed.</param>
        internal static Bitmap CreateBitmapFromXshot( int width, int height, string input )
        {
            if(input == null)
            {
                // A null input gives a null Bitmap. GetViewerScreenshot never passes null, because
                // its default is an empty string.
                return null;
            }
            byte[] data = Convert.FromBase64String(input);
            // Every pixel needs exactly four bytes, so a length that is not a multiple of 4 is
            // rejected before the swap loop could read past the end.
            if( data.Length % 4 != 0 )
            {
                throw new Exception( "Byte-array does not form 32bit values." );
            }
            // Reverses each 4-byte group, so the bytes a, b, c, d are stored as d, c, b, a. The
            // reversed order is what Format32bppArgb expects in memory.
            for( long idx = 0; idx < data.Length; idx += 4 )
            {
                byte a = data[idx];
                byte b = data[idx + 1];
                byte c = data[idx + 2];
                byte d = data[idx + 3];
                data[idx] = d;
                data[idx + 1] = c;
                data[idx + 2] = b;
                data[idx + 3] = a;
            }
            
            // The bitmap is created with the declared width and height, independent of
            // data.Length.
            Bitmap bitmap = new Bitmap(width, height);
            BitmapData bmData = bitmap.LockBits(new Rectangle(0, 0, width, height),
                                         ImageLockMode.WriteOnly,
                                         PixelFormat.Format32bppArgb);
            // The copy length comes from the data, not from width times height times 4, so a size
            // mismatch is not detected before the copy.
            Marshal.Copy(data, 0, bmData.Scan0, data.Length);
            bitmap.UnlockBits(bmData);
            return bitmap;
        }
		#endregion
		#endregion
	}
	#endregion //Public API
}
