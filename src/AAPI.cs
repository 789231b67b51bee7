using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using AxShockwaveFlashObjects;

namespace GlobeSpotterAPI
{
    /// <summary>
    /// Holds the viewer control and its state, and hands the viewer's calls to the handlers.
    /// </summary>
    internal class AAPI
    {
        internal static IWarningHandler warningHandler;

        internal AxShockwaveFlash flash;
        internal GlobeSpotterGUI gui;
        /// <summary> Set once the component is ready. </summary>
        internal bool flashInit;
        /// <summary> Set once the API is ready. </summary>
        internal bool allInit;

        private string _movie;
        private LinkedList<IFlashCallHandler> _handlers;

        /// <summary>
        /// For TYPE_OCX the movie is a file in the program's folder; otherwise a URL used as
        /// given.
        /// </summary>
        internal AAPI(InitType ftype, string swf)
        {
            flash = new AxShockwaveFlash();
            gui = new GlobeSpotterGUI(flash);
            _movie = (ftype == InitType.TYPE_OCX) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, swf) : swf;
        }

        /// <summary>
        /// Listens to the viewer's calls, then loads the movie.
        /// </summary>
        internal void StartFlash(LinkedList<IFlashCallHandler> handlers)
        {
            _handlers = handlers;
            flash.FlashCall += OnFlashCall;
            flash.Movie = _movie;
        }

        /// <summary>
        /// Offers the call to each handler in turn; one that none takes goes to the warning
        /// handler.
        /// </summary>
        private void OnFlashCall(object sender, _IShockwaveFlashEvents_FlashCallEvent e)
        {
            XmlDocument request = new XmlDocument();
            request.LoadXml(e.request);
            string command = request.DocumentElement.GetAttribute("name");
            XmlNodeList argList = request.DocumentElement.SelectNodes("arguments/*");
            foreach (IFlashCallHandler handler in _handlers)
            {
                if (handler.HandleFlashCall(command, argList))
                {
                    flash.SetReturnValue("<true/>");
                    return;
                }
            }
            if (warningHandler != null)
            {
                warningHandler.HandleWarning("Unhandled call from the viewer: " + e.request);
            }
            flash.SetReturnValue("<false/>");
        }

        /// <summary>
        /// Throws before the component is ready or, when <paramref name="needsAPI"/>, before the
        /// API is ready; then names the first null value.
        /// </summary>
        internal void Check(bool needsAPI, string[] names, object[] values)
        {
            if (!flashInit)
            {
                throw new InvalidOperationException("The viewer component is not ready");
            }
            if (needsAPI && !allInit)
            {
                throw new InvalidOperationException("The API is not ready");
            }
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i] == null)
                {
                    throw new ArgumentNullException(names[i]);
                }
            }
        }
    }
}
