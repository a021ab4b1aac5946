/*
 * Prints whether each XML file named on the command line validates.
 */
#:project ../src
using ValDoc_VB;

foreach (string file in args)
    Console.WriteLine(file + ": " + (XmlValidator.ValidateXmlDocument(file) ? "valid" : "invalid"));
