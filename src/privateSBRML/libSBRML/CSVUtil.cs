/*
 * Holds a numeric table with one header row and parses or writes it as comma-separated text.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace libSBRML
{
    public class CSVUtil
    {
        internal List<string> Headers = new();
        internal List<double[]> Rows = new();

        public static CSVUtil FromCSV(string fileName) => FromCSVContent(File.ReadAllText(fileName));

        /// <summary>
        /// Splits on '\n' only, and the header line is trimmed so a trailing '\r' is dropped. Blank
        /// lines are skipped, and each cell is parsed with the invariant culture, so "0.5" reads
        /// the same in any locale and a non-number throws.
        /// </summary>
        public static CSVUtil FromCSVContent(string content)
        {
            string[] lines = content.Split('\n');
            CSVUtil csv = new CSVUtil();
            csv.Headers.AddRange(lines[0].Trim().Split(','));
            foreach (string line in lines.Skip(1).Where(l => l.Trim() != ""))
                csv.Rows.Add(line.Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray());
            return csv;
        }

        public void WriteTo(TextWriter writer, string separator, string numberFormat)
        {
            writer.WriteLine(string.Join(separator, Headers));
            foreach (double[] row in Rows)
                writer.WriteLine(string.Join(separator, row.Select(v => v.ToString(numberFormat, CultureInfo.InvariantCulture))));
        }

        public string ToCSVString()
        {
            StringWriter writer = new StringWriter();
            // The "R" format writes 1.23456789 back exactly, so parsing and then writing keeps the
            // values.
            WriteTo(writer, ",", "R");
            return writer.ToString();
        }

        public void WriteToCSV(string fileName) => File.WriteAllText(fileName, ToCSVString());

        /// <summary>
        /// Values are compared flattened, so row boundaries are not checked; the hash uses only the
        /// header count, which equal objects share.
        /// </summary>
        public override bool Equals(object obj) => obj is CSVUtil other && Headers.SequenceEqual(other.Headers)
            && Rows.SelectMany(row => row).SequenceEqual(other.Rows.SelectMany(row => row));

        public override int GetHashCode() => Headers.Count;
    }
}
