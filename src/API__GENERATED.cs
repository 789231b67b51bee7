/*
 * Builds the table of static read-only FlashFunction descriptors that the public methods of API
 * call through. Each descriptor pairs the function name used on the Flash side with a parser,
 * which turns the XmlNode reply into the C# result type, and with one type tag for each argument.
 * The public methods turn their arguments into strings: numbers use the invariant culture,
 * booleans go through XMLUtil.bool2STR, and objects and lists become XML fragments. They then pass
 * these strings to Call together with _aapi.flash. Several descriptors share one Flash name but
 * have different tag lists, so an overload is picked by which field the method calls, not by the
 * name. Because the fields are static readonly, they are built once when the class initializes,
 * and every API instance shares them.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace GlobeSpotterAPI
{
#region Public API
public partial class API {
		/// <summary>
		/// SetServiceURL casts the ServiceUrlType enum to int and sends it as an invariant-culture
		/// string, so the second tag is NUM rather than STR.
		/// </summary>
		static readonly FlashFunction<object> fSetServiceURL  =
			new FlashFunction<object> ( 
				"setServiceURL", 
				Parser.VOID,
				TN.STR, TN.NUM
			);
		static readonly FlashFunction<object> fSetAPIKey  =
			new FlashFunction<object> ( 
				"setAPIKey", 
				Parser.VOID,
				TN.STR
			);
		/// <summary>
		/// The Flash name is spelled "Address" while the field and the C# method use "Adress". Only
		/// the string literal reaches Flash, so renaming the field does not change the call.
		/// </summary>
		static readonly FlashFunction<object> fSetAdressLanguageCode  =
			new FlashFunction<object> ( 
				"setAddressLanguageCode", 
				Parser.VOID,
				TN.STR
			);
		static readonly FlashFunction<string> fGetAdressLanguageCode  =
			new FlashFunction<string> ( 
				"getAddressLanguageCode", 
				new Func<XmlNode,string>(Parser.xml2String)
			);
		/// <summary>
		/// The Flash names for the SRS setters use the upper-case "SRS" form. Matching them depends
		/// on the literal, not on the C# method name.
		/// </summary>
		static readonly FlashFunction<object> fSetSrsNameViewer  =
			new FlashFunction<object> ( 
				"setSRSNameViewer", 
				Parser.VOID,
				TN.STR
			);
		static readonly FlashFunction<object> fSetSrsNameAddress  =
			new FlashFunction<object> ( 
				"setSRSNameAddress", 
				Parser.VOID,
				TN.STR
			);
		/// <summary>
		/// The application name and both version getters come back as strings through xml2String,
		/// so no numeric parsing happens on this side.
		/// </summary>
		static readonly FlashFunction<string> fGetApplicationName  =
			new FlashFunction<string> ( 
				"getApplicationName", 
				new Func<XmlNode,string>(Parser.xml2String)
			);
		static readonly FlashFunction<string> fGetMajorVersion  =
			new FlashFunction<string> ( 
				"getMajorVersion", 
				new Func<XmlNode,string>(Parser.xml2String)
			);
		static readonly FlashFunction<string> fGetMinorVersion  =
			new FlashFunction<string> ( 
				"getMinorVersion", 
				new Func<XmlNode,string>(Parser.xml2String)
			);
		/// <summary>
		/// GetAPIReadyState calls this only after _aapi.allInit is set. Before that it returns
		/// false without contacting Flash.
		/// </summary>
		static readonly FlashFunction<bool> fGetAPIReadyState  =
			new FlashFunction<bool> ( 
				"getAPIReadyState", 
				new Func<XmlNode,bool>(Parser.xml2Bool)
			);
		/// <summary>
		/// The lambda flattens the reply into a string table with xml2Table and hands the table to
		/// the Permissions constructor.
		/// </summary>
		static readonly FlashFunction<Permissions> fGetPermissions  =
			new FlashFunction<Permissions> ( 
				"getPermissions", 
				x => new Permissions( Parser.xml2Table(x) )
			);
		/// <summary>
		/// SetUserNamePassword calls this only while flashInit is set and allInit is not. It
		/// returns silently, without calling, when either string is null or empty, and it throws
		/// outside that window.
		/// </summary>
		static readonly FlashFunction<object> fSetUserNamePassword  =
			new FlashFunction<object> ( 
				"setUserNamePassword", 
				Parser.VOID,
				TN.STR, TN.STR
			);
		/// <summary>
		/// The reply is parsed as uint, and GetViewerClickMode casts it to ViewerClickMode. A
		/// number with no matching enum member still casts without error.
		/// </summary>
		static readonly FlashFunction<uint> fGetViewerClickMode  =
			new FlashFunction<uint> ( 
				"getViewerClickMode", 
				new Func<XmlNode,uint>(Parser.xml2Uint)
			);
		/// <summary>
		/// SetViewerClickMode sends (uint)mode as its only NUM argument.
		/// </summary>
		static readonly FlashFunction<object> fSetViewerClickMode  =
			new FlashFunction<object> ( 
				"setViewerClickMode", 
				Parser.VOID,
				TN.NUM
			);
		/// <summary>
		/// The OBJ tag carries the string from ViewerParameters.ToXMLString(), placed after the
		/// location string.
		/// </summary>
		static readonly FlashFunction<object> fOpenImage_2args  =
			new FlashFunction<object> ( 
				"openImage", 
				Parser.VOID,
				TN.STR, TN.OBJ
			);
		/// <summary>
		/// The STR tag takes the location string, for example "EPSG:23031,510056,41869.1". The NUM
		/// tag takes maxLocations.
		/// </summary>
		static readonly FlashFunction<object> fOpenNearestImage  =
			new FlashFunction<object> ( 
				"openNearestImage", 
				Parser.VOID,
				TN.STR, TN.NUM
			);
		static readonly FlashFunction<object> fCloseImage  =
			new FlashFunction<object> ( 
				"closeImage", 
				Parser.VOID,
				TN.NUM
			);
		/// <summary>
		/// The single NUM argument is the viewer ID, and the image ID comes back as plain text.
		/// </summary>
		static readonly FlashFunction<string> fGetImageID  =
			new FlashFunction<string> ( 
				"getImageID", 
				new Func<XmlNode,string>(Parser.xml2String),
				TN.NUM
			);
		static readonly FlashFunction<double> fGetYaw  =
			new FlashFunction<double> ( 
				"getYaw", 
				new Func<XmlNode,double>(Parser.xml2Double),
				TN.NUM
			);
		/// <summary>
		/// The first NUM is the viewer ID and the second is the new value in degrees. The pitch and
		/// hfov setters below use the same two-argument layout.
		/// </summary>
		static readonly FlashFunction<object> fSetYaw  =
			new FlashFunction<object> ( 
				"setYaw", 
				Parser.VOID,
				TN.NUM, TN.NUM
			);
		static readonly FlashFunction<double> fGetPitch  =
			new FlashFunction<double> ( 
				"getPitch", 
				new Func<XmlNode,double>(Parser.xml2Double),
				TN.NUM
			);
		static readonly FlashFunction<object> fSetPitch  =
			new FlashFunction<object> ( 
				"setPitch", 
				Parser.VOID,
				TN.NUM, TN.NUM
			);
		static readonly FlashFunction<double> fGetHFov  =
			new FlashFunction<double> ( 
				"getHFov", 
				new Func<XmlNode,double>(Parser.xml2Double),
				TN.NUM
			);
		static readonly FlashFunction<object> fSetHFov  =
			new FlashFunction<object> ( 
				"setHFov", 
				Parser.VOID,
				TN.NUM, TN.NUM
			);
		/// <summary>
		/// The reply is flattened to a table and wrapped in a RecordingLocation, just as
		/// getPermissions does.
		/// </summary>
		static readonly FlashFunction<RecordingLocation> fGetRecordingLocation  =
			new FlashFunction<RecordingLocation> ( 
				"getRecordingLocation", 
				x => new RecordingLocation( Parser.xml2Table(x) ),
				TN.NUM
			);
		/// <summary>
		/// Both lookAtCoordinate descriptors use the same Flash name. This one sends the viewer ID,
		/// x and y, and the next one adds z as a fourth NUM.
		/// </summary>
		static readonly FlashFunction<object> fLookAtCoordinate_3args  =
			new FlashFunction<object> ( 
				"lookAtCoordinate", 
				Parser.VOID,
				TN.NUM, TN.NUM, TN.NUM
			);
		static readonly FlashFunction<object> fLookAtCoordinate_4args  =
			new FlashFunction<object> ( 
				"lookAtCoordinate", 
				Parser.VOID,
				TN.NUM, TN.NUM, TN.NUM, TN.NUM
			);
		/// <summary>
		/// BOOL-tagged arguments receive the string that XMLUtil.bool2STR makes from the C# bool.
		/// </summary>
		static readonly FlashFunction<object> fSetRecordingLocationsVisible  =
			new FlashFunction<object> ( 
				"setRecordingLocationsVisible", 
				Parser.VOID,
				TN.BOOL
			);
		static readonly FlashFunction<bool> fGetRecordingLocationsVisible  =
			new FlashFunction<bool> ( 
				"getRecordingLocationsVisible", 
				new Func<XmlNode,bool>(Parser.xml2Bool)
			);
		static readonly FlashFunction<object> fSetAddressLocationsVisible  =
			new FlashFunction<object> ( 
				"setAddressLocationsVisible", 
				Parser.VOID,
				TN.BOOL
			);
		static readonly FlashFunction<bool> fGetAddressLocationsVisible  =
			new FlashFunction<bool> ( 
				"getAddressLocationsVisible", 
				new Func<XmlNode,bool>(Parser.xml2Bool)
			);
		/// <summary>
		/// The NUM argument is the color packed as ARGB by Color2Uint. For example, opaque red
		/// (A=255, R=255, G=0, B=0) gives 0xFFFF0000, which is 4294901760.
		/// </summary>
		static readonly FlashFunction<uint> fAddWFSLayer_5args  =
			new FlashFunction<uint> ( 
				"addWFSLayer", 
				new Func<XmlNode,uint>(Parser.xml2Uint),
				TN.STR, TN.STR, TN.STR, TN.STR, TN.NUM
			);
		/// <summary>
		/// This has the same layout as the five-argument form, with a trailing BOOL for useProxy.
		/// </summary>
		static readonly FlashFunction<uint> fAddWFSLayer_6args  =
			new FlashFunction<uint> ( 
				"addWFSLayer", 
				new Func<XmlNode,uint>(Parser.xml2Uint),
				TN.STR, TN.STR, TN.STR, TN.STR, TN.NUM, TN.BOOL
			);
		/// <summary>
		/// The fifth slot is STR instead of NUM because an SLD document replaces the packed color.
		/// The same Flash name addWFSLayer is used.
		/// </summary>
		static readonly FlashFunction<uint> fAddWFSLayer_6args_sld  =
			new FlashFunction<uint> ( 
				"addWFSLayer", 
				new Func<XmlNode,uint>(Parser.xml2Uint),
				TN.STR, TN.STR, TN.STR, TN.STR, TN.STR, TN.BOOL
			);
		/// <summary>
		/// applyStyle also has two forms. This one sends the layer ID and an SLD string, and the
		/// next one sends the layer ID and a packed ARGB color.
		/// </summary>
		static readonly FlashFunction<object> fApplyStyleSLD  =
			new FlashFunction<object> ( 
				"applyStyle", 
				Parser.VOID,
				TN.NUM, TN.STR
			);
		static readonly FlashFunction<object> fApplyStyleColor  =
			new FlashFunction<object> ( 
				"applyStyle", 
				Parser.VOID,
				TN.NUM, TN.NUM
			);
		/// <summary>
		/// RemoveLayer sends the uint layer ID that the add-layer calls returned.
		/// </summary>
		static readonly FlashFunction<object> fRemoveLayer  =
			new FlashFunction<object> ( 
				"removeLayer", 
				Parser.VOID,
				TN.NUM
			);
		/// <summary>
		/// Brightness is read per viewer as a double. SetBrightness below sends the viewer ID and
		/// then the new value.
		/// </summary>
		static readonly FlashFunction<double> fGetBrightness  =
			new FlashFunction<double> ( 
				"getBrightness", 
				new Func<XmlNode,double>(Parser.xml2Double),
				TN.NUM
			);
		static readonly FlashFunction<object> fSetBrightness  =
			new FlashFunction<object> ( 
				"setBrightness", 
				Parser.VOID,
				TN.NUM, TN.NUM
			);
		/// <summary>
		/// The increase and decrease calls for brightness and draw distance take only the viewer
		/// ID. The step size is not chosen on this side.
		/// </summary>
		static readonly FlashFunction<object> fDecreaseBrightness  =
			new FlashFunction<object> ( 
				"decreaseBrightness", 
				Parser.VOID,
				TN.NUM
			);
		static readonly FlashFunction<object> fIncreaseBrightness  =
			new FlashFunction<object> ( 
				"increaseBrightness", 
				Parser.VOID,
				TN.NUM
			);
		static readonly FlashFunction<object> fDecreaseDrawDistance  =
			new FlashFunction<object> ( 
				"decreaseDrawDistance", 
				Parser.VOID,
				TN.NUM
			);
		static readonly FlashFunction<object> fIncreaseDrawDistance  =
			new FlashFunction<object> ( 
				"increaseDrawDistance", 
				Parser.VOID,
				TN.NUM
			);
		static readonly FlashFunction<bool> fGetUseDateRange  =
			new FlashFunction<bool> ( 
				"getUseDateRange", 
				new Func<XmlNode,bool>(Parser.xml2Bool)
			);
		static readonly FlashFunction<object> fSetUseDateRange  =
			new FlashFunction<object> ( 
				"setUseDateRange", 
				Parser.VOID,
				TN.BOOL
			);
		/// <summary>
		/// The date getters and setters pass strings through unchanged. No YYYY-MM-DD check is made
		/// before the value reaches Flash.
		/// </summary>
		static readonly FlashFunction<string> fGetDateFrom  =
			new FlashFunction<string> ( 
				"getDateFrom", 
				new Func<XmlNode,string>(Parser.xml2String)
			);
		static readonly FlashFunction<object> fSetDateFrom  =
			new FlashFunction<object> ( 
				"setDateFrom", 
				Parser.VOID,
				TN.STR
			);
		static readonly FlashFunction<string> fGetDateTo  =
			new FlashFunction<string> ( 
				"getDateTo", 
				new Func<XmlNode,string>(Parser.xml2String)
			);
		static readonly FlashFunction<object> fSetDateTo  =
			new FlashFunction<object> ( 
				"setDateTo", 
				Parser.VOID,
				TN.STR
			);
		/// <summary>
		/// The TID goes through as a single string. SetTID calls Check with false, just as the
		/// preference setters do.
		/// </summary>
		static readonly FlashFunction<object> fSetTID  =
			new FlashFunction<object> ( 
				"setTID", 
				Parser.VOID,
				TN.STR
			);
		/// <summary>
		/// GetActiveViewer and the boolean getters that follow call their descriptors without a
		/// prior _aapi.Check.
		/// </summary>
		static readonly FlashFunction<uint> fGetActiveViewer  =
			new FlashFunction<uint> ( 
				"getActiveViewer", 
				new Func<XmlNode,uint>(Parser.xml2Uint)
			);
		static readonly FlashFunction<object> fSetActiveViewer  =
			new FlashFunction<object> ( 
				"setActiveViewer", 
				Parser.VOID,
				TN.NUM
			);
		static readonly FlashFunction<bool> fGetActiveViewerReplaceMode  =
			new FlashFunction<bool> ( 
				"getActiveViewerReplaceMode", 
				new Func<XmlNode,bool>(Parser.xml2Bool)
			);
		static readonly FlashFunction<object> fSetActiveViewerReplaceMode  =
			new FlashFunction<object> ( 
				"setActiveViewerReplaceMode", 
				Parser.VOID,
				TN.BOOL
			);
		static readonly FlashFunction<bool> fGetFocusMode  =
			new FlashFunction<bool> ( 
				"getFocusMode", 
				new Func<XmlNode,bool>(Parser.xml2Bool)
			);
		static readonly FlashFunction<object> fSetFocusMode  =
			new FlashFunction<object> ( 
				"setFocusMode", 
				Parser.VOID,
				TN.BOOL
			);
		static readonly FlashFunction<bool> fGetContextMenuEnabled  =
			new FlashFunction<bool> ( 
				"getContextMenuEnabled", 
				new Func<XmlNode,bool>(Parser.xml2Bool)
			);
		static readonly FlashFunction<object> fSetContextMenuEnabled  =
			new FlashFunction<object> ( 
				"setContextMenuEnabled", 
				Parser.VOID,
				TN.BOOL
			);
		static readonly FlashFunction<bool> fGetKeyboardEnabled  =
			new FlashFunction<bool> ( 
				"getKeyboardEnabled", 
				new Func<XmlNode,bool>(Parser.xml2Bool)
			);
		static readonly FlashFunction<object> fSetKeyboardEnabled  =
			new FlashFunction<object> ( 
				"setKeyboardEnabled", 
				Parser.VOID,
				TN.BOOL
			);
		static readonly FlashFunction<bool> fGetMapEnabled  =
			new FlashFunction<bool> ( 
				"getMapEnabled", 
				new Func<XmlNode,bool>(Parser.xml2Bool)
			);
		static readonly FlashFunction<object> fSetMapEnabled  =
			new FlashFunction<object> ( 
				"setMapEnabled", 
				Parser.VOID,
				TN.BOOL
			);
		static readonly FlashFunction<bool> fGetMaximizeMap  =
			new FlashFunction<bool> ( 
				"getMaximizeMap", 
				new Func<XmlNode,bool>(Parser.xml2Bool)
			);
		static readonly FlashFunction<object> fSetMaximizeMap  =
			new FlashFunction<object> ( 
				"setMaximizeMap", 
				Parser.VOID,
				TN.BOOL
			);
		static readonly FlashFunction<bool> fGetAutoPointPlacement  =
			new FlashFunction<bool> ( 
				"getAutoPointPlacement", 
				new Func<XmlNode,bool>(Parser.xml2Bool)
			);
		static readonly FlashFunction<object> fSetAutoPointPlacement  =
			new FlashFunction<object> ( 
				"setAutoPointPlacement", 
				Parser.VOID,
				TN.BOOL
			);
		/// <summary>
		/// The focus point comes back as a raw string table, and GetFocusPoint builds a Point3D
		/// from it.
		/// </summary>
		static readonly FlashFunction<Dictionary<string,string> > fGetFocusPoint  =
			new FlashFunction<Dictionary<string,string> > ( 
				"getFocusPoint", 
				new Func<XmlNode,Dictionary<string,string>>(Parser.xml2Table)
			);
		/// <summary>
		/// The three NUM arguments are x, y and z of the Point3D, each formatted with the invariant
		/// culture.
		/// </summary>
		static readonly FlashFunction<object> fSetFocusPoint  =
			new FlashFunction<object> ( 
				"setFocusPoint", 
				Parser.VOID,
				TN.NUM, TN.NUM, TN.NUM
			);
		/// <summary>
		/// The overlay draw distance is a per-viewer double. SetOverlayDrawDistance below sends the
		/// viewer ID and then the distance.
		/// </summary>
		static readonly FlashFunction<double> fGetOverlayDrawDistance  =
			new FlashFunction<double> ( 
				"getOverlayDrawDistance", 
				new Func<XmlNode,double>(Parser.xml2Double),
				TN.NUM
			);
		static readonly FlashFunction<object> fSetOverlayDrawDistance  =
			new FlashFunction<object> ( 
				"setOverlayDrawDistance", 
				Parser.VOID,
				TN.NUM, TN.NUM
			);
		static readonly FlashFunction<bool> fGetAutoMaximizeMap  =
			new FlashFunction<bool> ( 
				"getAutoMaximizeMap", 
				new Func<XmlNode,bool>(Parser.xml2Bool)
			);
		static readonly FlashFunction<object> fSetAutoMaximizeMap  =
			new FlashFunction<object> ( 
				"setAutoMaximizeMap", 
				Parser.VOID,
				TN.BOOL
			);
		static readonly FlashFunction<bool> fGetHideOverlaysWhenMeasuring  =
			new FlashFunction<bool> ( 
				"getHideOverlaysWhenMeasuring", 
				new Func<XmlNode,bool>(Parser.xml2Bool)
			);
		static readonly FlashFunction<object> fSetHideOverlaysWhenMeasuring  =
			new FlashFunction<object> ( 
				"setHideOverlaysWhenMeasuring", 
				Parser.VOID,
				TN.BOOL
			);
		static readonly FlashFunction<bool> fGetViewerBrightnessEnabled  =
			new FlashFunction<bool> ( 
				"getViewerBrightnessEnabled", 
				new Func<XmlNode,bool>(Parser.xml2Bool)
			);
		static readonly FlashFunction<object> fSetViewerBrightnessEnabled  =
			new FlashFunction<object> ( 
				"setViewerBrightnessEnabled", 
				Parser.VOID,
				TN.BOOL
			);
		static readonly FlashFunction<bool> fGetOverlayDistanceEnabled  =
			new FlashFunction<bool> ( 
				"getOverlayDistanceEnabled", 
				new Func<XmlNode,bool>(Parser.xml2Bool)
			);
		static readonly FlashFunction<object> fSetOverlayDistanceEnabled  =
			new FlashFunction<object> ( 
				"setOverlayDistanceEnabled", 
				Parser.VOID,
				TN.BOOL
			);
		static readonly FlashFunction<bool> fGetViewerCycleZoomLevelsEnabled  =
			new FlashFunction<bool> ( 
				"getViewerCycleZoomLevelsEnabled", 
				new Func<XmlNode,bool>(Parser.xml2Bool)
			);
		static readonly FlashFunction<object> fSetViewerCycleZoomLevelsEnabled  =
			new FlashFunction<object> ( 
				"setViewerCycleZoomLevelsEnabled", 
				Parser.VOID,
				TN.BOOL
			);
		static readonly FlashFunction<bool> fGetImageInformationEnabled  =
			new FlashFunction<bool> ( 
				"getImageInformationEnabled", 
				new Func<XmlNode,bool>(Parser.xml2Bool)
			);
		static readonly FlashFunction<object> fSetImageInformationEnabled  =
			new FlashFunction<object> ( 
				"setImageInformationEnabled", 
				Parser.VOID,
				TN.BOOL
			);
		static readonly FlashFunction<bool> fGetViewerPrintImageEnabled  =
			new FlashFunction<bool> ( 
				"getViewerPrintImageEnabled", 
				new Func<XmlNode,bool>(Parser.xml2Bool)
			);
		static readonly FlashFunction<object> fSetViewerPrintImageEnabled  =
			new FlashFunction<object> ( 
				"setViewerPrintImageEnabled", 
				Parser.VOID,
				TN.BOOL
			);
		static readonly FlashFunction<bool> fGetViewerSaveImageEnabled  =
			new FlashFunction<bool> ( 
				"getViewerSaveImageEnabled", 
				new Func<XmlNode,bool>(Parser.xml2Bool)
			);
		static readonly FlashFunction<object> fSetViewerSaveImageEnabled  =
			new FlashFunction<object> ( 
				"setViewerSaveImageEnabled", 
				Parser.VOID,
				TN.BOOL
			);
		static readonly FlashFunction<bool> fGetViewerShowLocationEnabled  =
			new FlashFunction<bool> ( 
				"getViewerShowLocationEnabled", 
				new Func<XmlNode,bool>(Parser.xml2Bool)
			);
		static readonly FlashFunction<object> fSetViewerShowLocationEnabled  =
			new FlashFunction<object> ( 
				"setViewerShowLocationEnabled", 
				Parser.VOID,
				TN.BOOL
			);
		static readonly FlashFunction<bool> fGetCloseViewerEnabled  =
			new FlashFunction<bool> ( 
				"getCloseViewerEnabled", 
				new Func<XmlNode,bool>(Parser.xml2Bool)
			);
		static readonly FlashFunction<object> fSetCloseViewerEnabled  =
			new FlashFunction<object> ( 
				"setCloseViewerEnabled", 
				Parser.VOID,
				TN.BOOL
			);
		static readonly FlashFunction<bool> fGetViewerWindowBorderVisible  =
			new FlashFunction<bool> ( 
				"getViewerWindowBorderVisible", 
				new Func<XmlNode,bool>(Parser.xml2Bool)
			);
		static readonly FlashFunction<object> fSetViewerWindowBorderVisible  =
			new FlashFunction<object> ( 
				"setViewerWindowBorderVisible", 
				Parser.VOID,
				TN.BOOL
			);
		static readonly FlashFunction<bool> fGetViewerToolBarVisible  =
			new FlashFunction<bool> ( 
				"getViewerToolBarVisible", 
				new Func<XmlNode,bool>(Parser.xml2Bool)
			);
		static readonly FlashFunction<object> fSetViewerToolBarVisible  =
			new FlashFunction<object> ( 
				"setViewerToolBarVisible", 
				Parser.VOID,
				TN.BOOL
			);
		static readonly FlashFunction<bool> fGetViewerCompassVisible  =
			new FlashFunction<bool> ( 
				"getViewerCompassVisible", 
				new Func<XmlNode,bool>(Parser.xml2Bool)
			);
		static readonly FlashFunction<object> fSetViewerCompassVisible  =
			new FlashFunction<object> ( 
				"setViewerCompassVisible", 
				Parser.VOID,
				TN.BOOL
			);
		static readonly FlashFunction<bool> fGetViewerRotationButtonsVisible  =
			new FlashFunction<bool> ( 
				"getViewerRotationButtonsVisible", 
				new Func<XmlNode,bool>(Parser.xml2Bool)
			);
		static readonly FlashFunction<object> fSetViewerRotationButtonsVisible  =
			new FlashFunction<object> ( 
				"setViewerRotationButtonsVisible", 
				Parser.VOID,
				TN.BOOL
			);
		/// <summary>
		/// Unlike brightness, overlay alpha has no viewer ID argument. One value applies to all
		/// viewers.
		/// </summary>
		static readonly FlashFunction<double> fGetViewerOverlayAlpha  =
			new FlashFunction<double> ( 
				"getViewerOverlayAlpha", 
				new Func<XmlNode,double>(Parser.xml2Double)
			);
		/// <summary>
		/// The alpha travels as a single invariant-culture NUM. The C# side does not clamp it.
		/// </summary>
		static readonly FlashFunction<object> fSetViewerOverlayAlpha  =
			new FlashFunction<object> ( 
				"setViewerOverlayAlpha", 
				Parser.VOID,
				TN.NUM
			);
		static readonly FlashFunction<bool> fGetViewerZoomBoxEnabled  =
			new FlashFunction<bool> ( 
				"getViewerZoomBoxEnabled", 
				new Func<XmlNode,bool>(Parser.xml2Bool)
			);
		static readonly FlashFunction<object> fSetViewerZoomBoxEnabled  =
			new FlashFunction<object> ( 
				"setViewerZoomBoxEnabled", 
				Parser.VOID,
				TN.BOOL
			);
		static readonly FlashFunction<bool> fGetViewerDetailImagesVisible  =
			new FlashFunction<bool> ( 
				"getViewerDetailImagesVisible", 
				new Func<XmlNode,bool>(Parser.xml2Bool)
			);
		static readonly FlashFunction<object> fSetViewerDetailImagesVisible  =
			new FlashFunction<object> ( 
				"setViewerDetailImagesVisible", 
				Parser.VOID,
				TN.BOOL
			);
		/// <summary>
		/// Each rotate call sends the viewer ID and then the number of degrees. The direction is
		/// chosen by which of the four Flash names is used.
		/// </summary>
		static readonly FlashFunction<object> fRotateLeft  =
			new FlashFunction<object> ( 
				"rotateLeft", 
				Parser.VOID,
				TN.NUM, TN.NUM
			);
		static readonly FlashFunction<object> fRotateRight  =
			new FlashFunction<object> ( 
				"rotateRight", 
				Parser.VOID,
				TN.NUM, TN.NUM
			);
		static readonly FlashFunction<object> fRotateUp  =
			new FlashFunction<object> ( 
				"rotateUp", 
				Parser.VOID,
				TN.NUM, TN.NUM
			);
		static readonly FlashFunction<object> fRotateDown  =
			new FlashFunction<object> ( 
				"rotateDown", 
				Parser.VOID,
				TN.NUM, TN.NUM
			);
		/// <summary>
		/// Both AddGMLLayer overloads share this descriptor. The XmlDocument overload sends
		/// gml.InnerXml, so both reach Flash as a string followed by a packed ARGB color.
		/// </summary>
		static readonly FlashFunction<uint> fAddGMLLayer  =
			new FlashFunction<uint> ( 
				"addGMLLayer", 
				new Func<XmlNode,uint>(Parser.xml2Uint),
				TN.STR, TN.STR, TN.NUM
			);
		static readonly FlashFunction<object> fSetDrawingLayerVisible  =
			new FlashFunction<object> ( 
				"setDrawingLayerVisible", 
				Parser.VOID,
				TN.BOOL
			);
		static readonly FlashFunction<bool> fGetDrawingLayerVisible  =
			new FlashFunction<bool> ( 
				"getDrawingLayerVisible", 
				new Func<XmlNode,bool>(Parser.xml2Bool)
			);
		static readonly FlashFunction<object> fSetMeasureLayerVisible  =
			new FlashFunction<object> ( 
				"setMeasureLayerVisible", 
				Parser.VOID,
				TN.BOOL
			);
		static readonly FlashFunction<bool> fGetMeasureLayerVisible  =
			new FlashFunction<bool> ( 
				"getMeasureLayerVisible", 
				new Func<XmlNode,bool>(Parser.xml2Bool)
			);
		/// <summary>
		/// The marker descriptors return a uint drawing ID, which ClearMarker later needs. This
		/// form sends the viewer ID, x and y.
		/// </summary>
		static readonly FlashFunction<uint> fDrawMarkerAtXY_3args  =
			new FlashFunction<uint> ( 
				"drawMarkerAtXY", 
				new Func<XmlNode,uint>(Parser.xml2Uint),
				TN.NUM, TN.NUM, TN.NUM
			);
		static readonly FlashFunction<uint> fDrawMarkerAtHV_3args  =
			new FlashFunction<uint> ( 
				"drawMarkerAtHV", 
				new Func<XmlNode,uint>(Parser.xml2Uint),
				TN.NUM, TN.NUM, TN.NUM
			);
		/// <summary>
		/// The four NUMs are the viewer ID and the x, y and z of the direction. The five-argument
		/// form below adds a label string.
		/// </summary>
		static readonly FlashFunction<uint> fDrawMarkerInDirection_4args  =
			new FlashFunction<uint> ( 
				"drawMarkerInDirection", 
				new Func<XmlNode,uint>(Parser.xml2Uint),
				TN.NUM, TN.NUM, TN.NUM, TN.NUM
			);
		/// <summary>
		/// Each label variant adds a trailing STR to the matching three- or four-NUM layout.
		/// </summary>
		static readonly FlashFunction<uint> fDrawMarkerAtXY_4args  =
			new FlashFunction<uint> ( 
				"drawMarkerAtXY", 
				new Func<XmlNode,uint>(Parser.xml2Uint),
				TN.NUM, TN.NUM, TN.NUM, TN.STR
			);
		static readonly FlashFunction<uint> fDrawMarkerAtHV_4args  =
			new FlashFunction<uint> ( 
				"drawMarkerAtHV", 
				new Func<XmlNode,uint>(Parser.xml2Uint),
				TN.NUM, TN.NUM, TN.NUM, TN.STR
			);
		static readonly FlashFunction<uint> fDrawMarkerInDirection_5args  =
			new FlashFunction<uint> ( 
				"drawMarkerInDirection", 
				new Func<XmlNode,uint>(Parser.xml2Uint),
				TN.NUM, TN.NUM, TN.NUM, TN.NUM, TN.STR
			);
		/// <summary>
		/// This takes the viewer ID and then the drawing ID returned by a drawMarker call.
		/// clearMarkers below takes only the viewer ID.
		/// </summary>
		static readonly FlashFunction<object> fClearMarker  =
			new FlashFunction<object> ( 
				"clearMarker", 
				Parser.VOID,
				TN.NUM, TN.NUM
			);
		static readonly FlashFunction<object> fClearMarkers  =
			new FlashFunction<object> ( 
				"clearMarkers", 
				Parser.VOID,
				TN.NUM
			);
		/// <summary>
		/// SetDrawingMode casts the DrawingMode enum to int before formatting it, so the tag is
		/// NUM.
		/// </summary>
		static readonly FlashFunction<object> fSetDrawingMode  =
			new FlashFunction<object> ( 
				"setDrawingMode", 
				Parser.VOID,
				TN.NUM
			);
		static readonly FlashFunction<object> fSetMarkerImageURL  =
			new FlashFunction<object> ( 
				"setMarkerImageURL", 
				Parser.VOID,
				TN.STR
			);
		/// <summary>
		/// The marker color is sent as the Color2Uint packed ARGB value, formatted with the
		/// invariant culture.
		/// </summary>
		static readonly FlashFunction<object> fSetMarkerColor  =
			new FlashFunction<object> ( 
				"setMarkerColor", 
				Parser.VOID,
				TN.NUM
			);
		static readonly FlashFunction<object> fSetMarkerSize  =
			new FlashFunction<object> ( 
				"setMarkerSize", 
				Parser.VOID,
				TN.NUM
			);
		/// <summary>
		/// The OBJ tag carries the XML string from Point3D.ToXMLString(), placed after the name and
		/// the height.
		/// </summary>
		static readonly FlashFunction<uint> fAddHeightEntity  =
			new FlashFunction<uint> ( 
				"addHeightEntity", 
				new Func<XmlNode,uint>(Parser.xml2Uint),
				TN.STR, TN.NUM, TN.OBJ
			);
		/// <summary>
		/// The two OBJ arguments are the Point2D.ToXMLString() forms of the two corner points,
		/// followed by z as a NUM.
		/// </summary>
		static readonly FlashFunction<uint> fAddAreaEntity  =
			new FlashFunction<uint> ( 
				"addAreaEntity", 
				new Func<XmlNode,uint>(Parser.xml2Uint),
				TN.STR, TN.NUM, TN.OBJ, TN.OBJ, TN.NUM
			);
		/// <summary>
		/// The LST argument is the concatenation that AddVolumeEntity builds, one &lt;property
		/// id="i"&gt; element for each point. Three points give ids 0, 1 and 2. AddVolumeEntity
		/// throws ArgumentException before calling when there are fewer than three points.
		/// </summary>
		static readonly FlashFunction<uint> fAddVolumeEntity  =
			new FlashFunction<uint> ( 
				"addVolumeEntity", 
				new Func<XmlNode,uint>(Parser.xml2Uint),
				TN.STR, TN.NUM, TN.LST, TN.NUM
			);
		static readonly FlashFunction<string> fGetEntityName  =
			new FlashFunction<string> ( 
				"getEntityName", 
				new Func<XmlNode,string>(Parser.xml2String),
				TN.NUM
			);
		/// <summary>
		/// This parser is unlike the table-based ones. It hands the whole XmlNode to
		/// EntityDataFactory.CreateEntityData, which builds the EntityData result.
		/// </summary>
		static readonly FlashFunction<EntityData> fGetEntityData  =
			new FlashFunction<EntityData> ( 
				"getEntityData", 
				x => EntityDataFactory.CreateEntityData(x),
				TN.NUM
			);
		static readonly FlashFunction<object> fSetEntityDescription  =
			new FlashFunction<object> ( 
				"setEntityDescription", 
				Parser.VOID,
				TN.NUM, TN.STR
			);
		static readonly FlashFunction<string> fGetEntityDescription  =
			new FlashFunction<string> ( 
				"getEntityDescription", 
				new Func<XmlNode,string>(Parser.xml2String),
				TN.NUM
			);
		/// <summary>
		/// This descriptor is parsed with xml2Int rather than xml2Uint, so a negative reply reaches
		/// the caller of GetFocusEntity as a negative int.
		/// </summary>
		static readonly FlashFunction<int> fGetFocusEntity  =
			new FlashFunction<int> ( 
				"getFocusEntity", 
				new Func<XmlNode,int>(Parser.xml2Int)
			);
		static readonly FlashFunction<object> fSetFocusEntity  =
			new FlashFunction<object> ( 
				"setFocusEntity", 
				Parser.VOID,
				TN.NUM
			);
		static readonly FlashFunction<object> fRemoveEntity  =
			new FlashFunction<object> ( 
				"removeEntity", 
				Parser.VOID,
				TN.NUM
			);
		/// <summary>
		/// This descriptor declares no type tags, and RemoveAllEntities passes only the flash
		/// reference.
		/// </summary>
		static readonly FlashFunction<object> fRemoveAllEntities  =
			new FlashFunction<object> ( 
				"removeAllEntities", 
				Parser.VOID
			);
		static readonly FlashFunction<string> fGetLanguageLocale  =
			new FlashFunction<string> ( 
				"getLanguageLocale", 
				new Func<XmlNode,string>(Parser.xml2String)
			);
		/// <summary>
		/// setLanguageLocale is a setter that returns a value. The bool reply from xml2Bool is
		/// returned by SetLanguageLocale.
		/// </summary>
		static readonly FlashFunction<bool> fSetLanguageLocale  =
			new FlashFunction<bool> ( 
				"setLanguageLocale", 
				new Func<XmlNode,bool>(Parser.xml2Bool),
				TN.STR
			);
		/// <summary>
		/// The locale list is parsed with xml2Array straight into a string array.
		/// </summary>
		static readonly FlashFunction<string[]> fGetSupportedLanguageLocales  =
			new FlashFunction<string[]> ( 
				"getSupportedLanguageLocales", 
				new Func<XmlNode,string[]>(Parser.xml2Array)
			);
		/// <summary>
		/// GetViewerScreenshot reads "width", "height" and "data" from this table, with defaults 0,
		/// 0 and "". It base64-decodes the data and reverses each 4-byte group, so 01 02 03 04
		/// becomes 04 03 02 01. It then copies the bytes into a Format32bppArgb bitmap.
		/// </summary>
		static readonly FlashFunction<Dictionary<string,string> > fGetViewerScreenshot  =
			new FlashFunction<Dictionary<string,string> > ( 
				"getViewerScreenshot", 
				new Func<XmlNode,Dictionary<string,string>>(Parser.xml2Table),
				TN.NUM
			);
		static readonly FlashFunction<object> fShowViewerSaveDialog  =
			new FlashFunction<object> ( 
				"showViewerSaveDialog", 
				Parser.VOID,
				TN.NUM
			);
		static readonly FlashFunction<object> fShowViewerPrintDialog  =
			new FlashFunction<object> ( 
				"showViewerPrintDialog", 
				Parser.VOID,
				TN.NUM
			);
		/// <summary>
		/// setMaxViewers returns a uint, which SetMaxViewers passes back to its caller.
		/// </summary>
		static readonly FlashFunction<uint> fSetMaxViewers  =
			new FlashFunction<uint> ( 
				"setMaxViewers", 
				new Func<XmlNode,uint>(Parser.xml2Uint),
				TN.NUM
			);
		static readonly FlashFunction<uint> fGetMaxViewers  =
			new FlashFunction<uint> ( 
				"getMaxViewers", 
				new Func<XmlNode,uint>(Parser.xml2Uint)
			);
		static readonly FlashFunction<uint> fGetAbsMaxViewers  =
			new FlashFunction<uint> ( 
				"getAbsMaxViewers", 
				new Func<XmlNode,uint>(Parser.xml2Uint)
			);
		static readonly FlashFunction<uint> fGetViewerCount  =
			new FlashFunction<uint> ( 
				"getViewerCount", 
				new Func<XmlNode,uint>(Parser.xml2Uint)
			);
		/// <summary>
		/// The windowing mode is read back as a raw uint. SetWindowingMode below sends the
		/// MDIWindowingMode enum cast to uint, and the getter does not cast the value back to the
		/// enum.
		/// </summary>
		static readonly FlashFunction<uint> fGetWindowingMode  =
			new FlashFunction<uint> ( 
				"getWindowingMode", 
				new Func<XmlNode,uint>(Parser.xml2Uint)
			);
		static readonly FlashFunction<object> fSetWindowingMode  =
			new FlashFunction<object> ( 
				"setWindowingMode", 
				Parser.VOID,
				TN.NUM
			);
		/// <summary>
		/// GetViewerBorderColor unpacks the uint with Uint2Color. For example, 0x80FF8000 gives
		/// A=128, R=255, G=128 and B=0.
		/// </summary>
		static readonly FlashFunction<uint> fGetViewerBorderColor  =
			new FlashFunction<uint> ( 
				"getViewerBorderColor", 
				new Func<XmlNode,uint>(Parser.xml2Uint),
				TN.NUM
			);
		/// <summary>
		/// The LST argument is one &lt;property
		/// id="i"&gt;&lt;number&gt;ARGB&lt;/number&gt;&lt;/property&gt; element for each color, in
		/// array order. An empty array sends an empty string.
		/// </summary>
		static readonly FlashFunction<object> fSetViewerBorderColorScheme  =
			new FlashFunction<object> ( 
				"setViewerBorderColorScheme", 
				Parser.VOID,
				TN.LST
			);
		/// <summary>
		/// The point and line measurement descriptors return the new entity ID. openMeasurement,
		/// closeMeasurement and cancelMeasurement later take that ID.
		/// </summary>
		static readonly FlashFunction<uint> fAddPointMeasurement  =
			new FlashFunction<uint> ( 
				"addPointMeasurement", 
				new Func<XmlNode,uint>(Parser.xml2Uint),
				TN.STR
			);
		static readonly FlashFunction<uint> fAddLineMeasurement  =
			new FlashFunction<uint> ( 
				"addLineMeasurement", 
				new Func<XmlNode,uint>(Parser.xml2Uint),
				TN.STR
			);
		static readonly FlashFunction<object> fCloseMeasurement  =
			new FlashFunction<object> ( 
				"closeMeasurement", 
				Parser.VOID,
				TN.NUM
			);
		static readonly FlashFunction<object> fCancelMeasurement  =
			new FlashFunction<object> ( 
				"cancelMeasurement", 
				Parser.VOID,
				TN.NUM
			);
		static readonly FlashFunction<object> fOpenMeasurement  =
			new FlashFunction<object> ( 
				"openMeasurement", 
				Parser.VOID,
				TN.NUM
			);
		static readonly FlashFunction<bool> fGetShowMap  =
			new FlashFunction<bool> ( 
				"getShowMap", 
				new Func<XmlNode,bool>(Parser.xml2Bool)
			);
		static readonly FlashFunction<object> fSetShowMap  =
			new FlashFunction<object> ( 
				"setShowMap", 
				Parser.VOID,
				TN.BOOL
			);
		static readonly FlashFunction<object> fSetSrsNameMap  =
			new FlashFunction<object> ( 
				"setSRSNameMap", 
				Parser.VOID,
				TN.STR
			);
		/// <summary>
		/// The four STR arguments are the name, url, layer list and version, in the order that
		/// AddWMSLayer passes them. The two BOOLs are transparent and tiled.
		/// </summary>
		static readonly FlashFunction<uint> fAddWMSLayer_6args  =
			new FlashFunction<uint> ( 
				"addWMSLayer", 
				new Func<XmlNode,uint>(Parser.xml2Uint),
				TN.STR, TN.STR, TN.STR, TN.STR, TN.BOOL, TN.BOOL
			);
		/// <summary>
		/// This is the same as the six-argument WMS form, with a trailing BOOL for useProxy.
		/// </summary>
		static readonly FlashFunction<uint> fAddWMSLayer_7args  =
			new FlashFunction<uint> ( 
				"addWMSLayer", 
				new Func<XmlNode,uint>(Parser.xml2Uint),
				TN.STR, TN.STR, TN.STR, TN.STR, TN.BOOL, TN.BOOL, TN.BOOL
			);
		/// <summary>
		/// The OSM layer call sends the name and the tile URL template. The three-argument form
		/// below adds a useProxy BOOL.
		/// </summary>
		static readonly FlashFunction<uint> fAddOSMLayer_2args  =
			new FlashFunction<uint> ( 
				"addOSMLayer", 
				new Func<XmlNode,uint>(Parser.xml2Uint),
				TN.STR, TN.STR
			);
		static readonly FlashFunction<uint> fAddOSMLayer_3args  =
			new FlashFunction<uint> ( 
				"addOSMLayer", 
				new Func<XmlNode,uint>(Parser.xml2Uint),
				TN.STR, TN.STR, TN.BOOL
			);
}
#endregion // Public API
}
