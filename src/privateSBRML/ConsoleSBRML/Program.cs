/*
 * Converts between CSV tables and SBRML documents from the command line, and also provides a
 * round-trip check. Main picks the direction from the input file's extension and writes either to
 * the file named by a second argument or to the console. RoundSBRMLTrip turns an SBRML file's
 * first operation into CSV and rebuilds SBRML from it. It then compares the tables as objects, as
 * strings, and again after reparsing that string.
 */
using System;
using libSBRML;
using System.IO;

namespace ConsoleSBRML
{
    class Program
    {
        /// <summary>
        /// Returns true when the file has no operations or when every comparison matches, and
        /// returns false at the first mismatch. Only the first operation is checked.
        /// </summary>
        public static bool RoundSBRMLTrip(string fileName)
        {
            SBRML sbrml = SBRML.FromFile(fileName);
            if (sbrml.Operations.Count > 0)
            {
                CSVUtil csvOrg = sbrml.Operations[0].ToCSV();
                // The rebuilt document takes its model name from the file name without extension,
                // so "glucose.sbrml" gives "glucose".
                SBRML newSBRML = new SBRML(csvOrg,
                    new Model() { Name = Path.GetFileNameWithoutExtension(fileName) }, 
                    new Method() { Name = "Deterministic" } , 
                    new Software() { Name = "CSV2SBRML", Version = SBRML.HumanReadableVersion, URL = "http://sbrml-tools.example" });
                CSVUtil csvNew = newSBRML.Operations[0].ToCSV();

                if (! csvOrg.Equals (csvNew))
                {
                    return false;
                }

                // comparing "string"
                string orgString = csvOrg.ToCSVString();
                string newString = csvNew.ToCSVString();

                // Tables that compare equal could still serialize differently, so their text forms
                // are compared as well.
                if( orgString != newString )
                {
                    return false;
                }

                // read back the string we just wrote and compare the result
                CSVUtil csvNew2 = CSVUtil.FromCSVContent(orgString);
                SBRML newSBRML2 = new SBRML(csvNew2,
                    new Model() { Name = Path.GetFileNameWithoutExtension(fileName) },
                    new Method() { Name = "Deterministic" },
                    new Software() { Name = "CSV2SBRML", Version = SBRML.HumanReadableVersion, URL = "http://sbrml-tools.example" });
                CSVUtil csvNew3 = newSBRML2.Operations[0].ToCSV();

                if (!csvOrg.Equals(csvNew3))
                {
                    return false;
                }
            }
            return true;
        }

        static void Main( string [] args )
        {
            // Unless there are exactly one or two arguments, usage is printed and the process
            // exits with -1.
            if (args.Length < 1 || args.Length > 2)
            {
                string progName = "ConsoleSBRML";
                Console.WriteLine(progName);
                Console.WriteLine(new string('=', progName.Length));
                Console.WriteLine("This utility program converts CSV files to SBRML or SBRML to CSV.");
                Console.WriteLine();
                Console.WriteLine(String.Format("Usage: {0} csv file | sbrml file [output file]",progName));
                Environment.Exit(-1);
            }

            string inputFileName = args[0];
            string outputFileName = null;
            if (args.Length == 2)
            {
                outputFileName = args[1];
            }

            // Extension includes the leading dot, and lowering it lets both ".csv" and ".CSV"
            // match. Any other extension, or none at all, is read as SBRML.
            if (new FileInfo(inputFileName).Extension.ToLower().EndsWith("csv"))
            {
                // CSV to SBRML
                CSVUtil csvOrg = CSVUtil.FromCSV(inputFileName);
                SBRML newSBRML = new SBRML(csvOrg,
                    new Model() { Name = Path.GetFileNameWithoutExtension(inputFileName) },
                    new Method() { Name = "Deterministic" },
                    new Software() { Name = "CSV2SBRML", Version = SBRML.HumanReadableVersion, URL = "http://sbrml-tools.example" });
                if (outputFileName == null)
                    newSBRML.WriteToStream(Console.Out);
                else
                    newSBRML.WriteToFile(outputFileName);
            }
            else
            {
                // SBRML to CSV
                SBRML sbrml = SBRML.FromFile(inputFileName);
                // Only the first operation is exported, so a file with no operations produces no
                // output.
                if (sbrml.Operations.Count > 0)
                {
                    // Console output uses tab separators and passes "G5" to WriteTo, while
                    // WriteToCSV is given only the file name.
                    if (outputFileName == null)
                        sbrml.Operations[0].ToCSV().WriteTo(Console.Out,"\t","G5");
                    else
                        sbrml.Operations[0].ToCSV().WriteToCSV(outputFileName);
                }
            }
        }
    }
}
