/*
 * Checks the XML wire format in both directions: XMLUtil.AppendXMLProperty writes typed property
 * elements, Parser reads scalars, arrays and key-value tables back, and TableUtils reads typed
 * values out of those tables. Each reader test feeds in both a bare value node and the same value
 * wrapped in a property element. Empty inputs are checked to give neutral results rather than
 * exceptions, except for strict table reads.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using GlobeSpotterAPI;
using Xunit;

namespace PanoramaViewerApi.Tests
{
    public class WireFormatTests
    {
        /// <summary>
        /// A bare value element such as a string, number or null node, built from its markup alone.
        /// </summary>
        private static XmlNode Value(string xml) { return Start.Xml(xml); }
        /// <summary>
        /// Wraps the markup in a property element, so a reader must look through the wrapper; an
        /// empty string yields a property with no value child.
        /// </summary>
        private static XmlNode Property(string xml) { return Start.Xml("<property id=\"v\">" + xml + "</property>"); }

        [Fact]
        public void EachTypeIsWrittenAsItsElement()
        {
            StringBuilder xml = new StringBuilder();
            // The expected output shows that string text is escaped, so "<" becomes "&lt;" and "&"
            // becomes "&amp;".
            XMLUtil.AppendXMLProperty(xml, TN.STR, "s", "a<b & c");
            XMLUtil.AppendXMLProperty(xml, TN.NUM, "n", "12.5");
            // true.ToString() gives "True" and is still written as <true/>, the same as the
            // bool2STR output on the next line.
            XMLUtil.AppendXMLProperty(xml, TN.BOOL, "t", true.ToString());
            XMLUtil.AppendXMLProperty(xml, TN.BOOL, "u", XMLUtil.bool2STR(true));
            XMLUtil.AppendXMLProperty(xml, TN.BOOL, "f", XMLUtil.bool2STR(false));
            // Object and list values are passed as markup that is already serialized; lists are
            // wrapped in an array element, and the number 1 is written without a decimal part.
            XMLUtil.AppendXMLProperty(xml, TN.OBJ, "o", new Point2D(1, 2.5).ToXMLString());
            XMLUtil.AppendXMLProperty(xml, TN.LST, "l", "<property id=\"0\"><number>1</number></property>");
            // A null value is written as <null/> instead of empty text.
            XMLUtil.AppendXMLProperty(xml, TN.STR, "z", null);

            Assert.Equal("<property id=\"s\"><string>a&lt;b &amp; c</string></property>"
                + "<property id=\"n\"><number>12.5</number></property>"
                + "<property id=\"t\"><true/></property><property id=\"u\"><true/></property><property id=\"f\"><false/></property>"
                + "<property id=\"o\"><object id=\"Point2D\"><property id=\"x\"><number>1</number></property><property id=\"y\"><number>2.5</number></property></object></property>"
                + "<property id=\"l\"><array><property id=\"0\"><number>1</number></property></array></property>"
                + "<property id=\"z\"><null/></property>", xml.ToString());
        }

        [Fact]
        public void ScalarsAreReadFromAValueOrAProperty()
        {
            Assert.Equal("a&b", Parser.xml2String(Value("<string>a&amp;b</string>")));
            Assert.Equal("a&b", Parser.xml2String(Property("<string>a&amp;b</string>")));
            Assert.True(Parser.xml2Bool(Value("<true/>")));
            Assert.False(Parser.xml2Bool(Property("<false/>")));
            Assert.Equal(-12.5, Parser.xml2Double(Value("<number>-12.5</number>")));
            Assert.Equal(1e-3, Parser.xml2Double(Property("<number>0.001</number>")));
            Assert.Equal(-1, Parser.xml2Int(Value("<number>-1</number>")));
            // 4278190335 is above int.MaxValue, so only an unsigned read can return it.
            Assert.Equal(4278190335u, Parser.xml2Uint(Property("<number>4278190335</number>")));
        }

        [Fact]
        public void NullAndUndefinedReadAsEmptyValues()
        {
            // Four shapes of "no value": null, undefined, a property holding null, and a property
            // with no child.
            foreach (XmlNode nothing in new[] { Value("<null/>"), Value("<undefined/>"), Property("<null/>"), Property("") })
            {
                Assert.Null(Parser.xml2String(nothing));
                Assert.False(Parser.xml2Bool(nothing));
                Assert.True(double.IsNaN(Parser.xml2Double(nothing)));
                Assert.Equal(0, Parser.xml2Int(nothing));
                Assert.Equal(0u, Parser.xml2Uint(nothing));
                Assert.Empty(Parser.xml2Array(nothing));
                Assert.Empty(Parser.xml2Table(nothing, false));
                Assert.Empty(Parser.xml2TableArray(nothing));
                // Without the false argument, a table read of an empty value throws
                // FormatException instead of returning an empty table.
                Assert.Throws<FormatException>(() => Parser.xml2Table(nothing));
            }
        }

        [Fact]
        public void ObjectsAndArraysAreReadByProperty()
        {
            string locales = "<array><property id=\"0\"><string>en_us</string></property><property id=\"1\"><string>nl_nl</string></property></array>";
            Assert.Equal(new[] { "en_us", "nl_nl" }, Parser.xml2Array(Value(locales)));
            Assert.Equal(new[] { "en_us", "nl_nl" }, Parser.xml2Array(Property(locales)));

            string point = "<object><property id=\"x\"><number>1.5</number></property><property id=\"ok\"><true/></property></object>";
            // Table values keep the number's text, such as "1.5", and a <true/> child is read as
            // the lowercase "true".
            Dictionary<string, string> expected = new Dictionary<string, string> { { "x", "1.5" }, { "ok", "true" } };
            Assert.Equal(expected, Parser.xml2Table(Value(point)));
            Assert.Equal(expected, Parser.xml2Table(Property(point)));
            Assert.Throws<FormatException>(() => Parser.xml2Table(Value("<string>x</string>")));
            Assert.Empty(Parser.xml2Table(Value("<string>x</string>"), false));

            // The null element still takes a slot in the array, so the length stays 2 and that
            // slot holds an empty table.
            Dictionary<string, string>[] tables = Parser.xml2TableArray(Property("<array><property id=\"0\">" + point + "</property><property id=\"1\"><null/></property></array>"));
            Assert.Equal(2, tables.Length);
            Assert.Equal(expected, tables[0]);
            Assert.Empty(tables[1]);
        }

        [Fact]
        public void TablesGiveTheFallbackOnlyForAMissingKey()
        {
            // "True" with a capital letter must still read as true, and "s" maps to an empty
            // string.
            Dictionary<string, string> table = new Dictionary<string, string> { { "d", "-0.5" }, { "i", "7" }, { "b", "True" }, { "s", "" } };
            Assert.Equal(-0.5, TableUtils.GetDouble(table, "d", 1));
            Assert.Equal(7, TableUtils.GetInt(table, "i", 1));
            Assert.True(TableUtils.GetBool(table, "b", false));
            // The key is present, so its empty value is returned instead of the fallback.
            Assert.Equal("", TableUtils.GetString(table, "s", "fallback"));
            Assert.True(double.IsNaN(TableUtils.GetDouble(table, "x", double.NaN)));
            Assert.Equal(3, TableUtils.GetInt(table, "x", 3));
            Assert.True(TableUtils.GetBool(table, "x", true));
            Assert.Equal("fallback", TableUtils.GetString(table, "x", "fallback"));
        }
    }
}
