/*
 * Converts between CSVUtil tables and SBRML XML documents in a single namespace. The public
 * constructor builds a document with one operation whose result holds the table; FromFile loads an
 * existing document instead. Operations wraps each operation element, and Operation.ToCSV reads
 * headers and rows back out of it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace libSBRML
{
    public class SBRML
    {
        public const string HumanReadableVersion = "1.0";
        internal static readonly XNamespace ns = "http://www.sbrml.org/sbrml/level1/version1";
        XDocument document;

        /// <summary>
        /// Rebuilt on each access from the current document, so every call returns a new list.
        /// </summary>
        public List<Operation> Operations => document.Descendants(ns + "operation").Select(e => new Operation(e)).ToList();

        SBRML(XDocument document) => this.document = document;

        /// <summary>
        /// The first header becomes the index name and the rest become atomic descriptions. Each
        /// row's first value becomes indexValue and the rest become atomicValues, e.g. row [0.5,
        /// 1.23456789] gives compositeValue indexValue="0.5" with one atomicValue 1.23456789. Ids
        /// are fixed, and empty Headers throws.
        /// </summary>
        public SBRML(CSVUtil csv, Model model, Method method, Software software)
            : this(new XDocument(Element("sbrml", new XAttribute("level", 1), new XAttribute("version", 1),
                Element("model", new XAttribute("name", model.Name)),
                Element("operations", Element("operation", new XAttribute("id", "operation1"),
                    Element("method", new XAttribute("name", method.Name)),
                    Element("software", new XAttribute("name", software.Name),
                        new XAttribute("version", software.Version), new XAttribute("URL", software.URL)),
                    Element("result", Element("resultComponent", new XAttribute("id", "component1"),
                        Element("dimensionDescription", Element("compositeDescription",
                            new XAttribute("name", csv.Headers[0]), new XAttribute("indexType", "double"),
                            Element("tupleDescription", csv.Headers.Skip(1).Select(name => Element("atomicDescription",
                                new XAttribute("name", name), new XAttribute("valueType", "double")))))),
                        Element("dimension", csv.Rows.Select(row => Element("compositeValue",
                            new XAttribute("indexValue", row[0]),
                            Element("tuple", row.Skip(1).Select(value => Element("atomicValue", value)))))))))))))
        { }

        static XElement Element(string name, params object[] content) => new XElement(ns + name, content);

        public static SBRML FromFile(string fileName) => new SBRML(XDocument.Load(fileName));

        public void WriteToStream(TextWriter writer) => document.Save(writer);

        public void WriteToFile(string fileName) => document.Save(fileName);
    }

    public class Operation
    {
        XElement element;

        internal Operation(XElement element) => this.element = element;

        public CSVUtil ToCSV()
        {
            CSVUtil csv = new CSVUtil();
            // Names come from every descendant of dimensionDescription in document order, so the
            // index name precedes the atomic names.
            csv.Headers.AddRange(element.Descendants(SBRML.ns + "dimensionDescription").Descendants().Attributes("name").Select(a => a.Value));
            foreach (XElement value in element.Descendants(SBRML.ns + "compositeValue"))
                csv.Rows.Add(new[] { (double)value.Attribute("indexValue") }
                    .Concat(value.Descendants(SBRML.ns + "atomicValue").Select(e => (double)e)).ToArray());
            return csv;
        }
    }
}
