using System;
using System.Text;
using System.Xml;
using AxShockwaveFlashObjects;

namespace GlobeSpotterAPI
{
    /// <summary>
    /// A function of the viewer movie: its name, the parser of its reply and the types of its
    /// arguments.
    /// </summary>
    internal class FlashFunction<T>
    {
        private readonly string _name;
        private readonly Func<XmlNode, T> _parser;
        private readonly string[] _types;

        public FlashFunction(string name, Func<XmlNode, T> parser, params string[] types)
        {
            _name = name;
            _parser = parser;
            _types = types;
        }

        /// <summary>
        /// Sends one argument per declared type and parses the reply; any failure is thrown as an
        /// exception that names the function.
        /// </summary>
        public T Call(AxShockwaveFlash flash, params string[] args)
        {
            StringBuilder request = new StringBuilder("<invoke name=\"" + _name + "\" returntype=\"xml\"><arguments>");
            for (int i = 0; i < _types.Length; i++)
            {
                XMLUtil.AppendXMLValue(request, _types[i], args[i]);
            }
            request.Append("</arguments></invoke>");
            try
            {
                string reply = flash.CallFunction(request.ToString());
                XmlDocument xml = new XmlDocument();
                xml.LoadXml(string.IsNullOrEmpty(reply) ? "<undefined/>" : reply);
                return _parser(xml.DocumentElement);
            }
            catch (Exception ex)
            {
                throw new Exception("Viewer function " + _name + " failed: " + ex.Message, ex);
            }
        }
    }
}
