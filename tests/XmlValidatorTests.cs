/*
 * Tests XmlValidator.ValidateXmlDocument both by file path and through readers the caller builds,
 * using an inline DTD in which root r holds only empty a elements. Helpers either write a
 * temporary file or wrap a string in a reader, and the tests compare each result with the expected
 * verdict.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using ValDoc_VB;
using Xunit;

public class XmlValidatorTests
{
    const string Dtd = "<!DOCTYPE r [<!ELEMENT r (a*)><!ELEMENT a EMPTY>]>";
    const string Valid = Dtd + "<r><a/></r>", Invalid = Dtd + "<r><b/></r>";

    static bool CheckFile(string xml)
    {
        string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        // When xml is null no file is written, so the validator gets a path to a missing file.
        if (xml != null)
            File.WriteAllText(path, xml);
        bool valid = XmlValidator.ValidateXmlDocument(path);
        File.Delete(path);
        return valid;
    }

    static bool CheckString(string xml) =>
        XmlValidator.ValidateXmlDocument(new XmlTextReader(new StringReader(xml)));

    [Fact]
    public void ValidatesFileByName() => Assert.True(CheckFile(Valid));

    [Fact]
    public void ValidatesThroughCallersReader()
    {
        Assert.True(CheckString(Valid));
        // DTD parsing is turned on here because XmlReader.Create prohibits DTDs by default.
        var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse };
        Assert.False(XmlValidator.ValidateXmlDocument(XmlReader.Create(new StringReader(Invalid), settings)));
    }

    [Theory]
    [InlineData(Invalid, false)] // breaks its DTD
    [InlineData("<r><a></r>", false)] // malformed
    [InlineData(null, false)] // missing file
    [InlineData("<r xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' xsi:noNamespaceSchemaLocation='r.xsd'/>", true)] // warnings only
    public void AppliesRules(string xml, bool valid) => Assert.Equal(valid, CheckFile(xml));

    [Fact]
    public void ConcurrentCallsKeepTheirOwnResult()
    {
        string valid = Dtd + "<r>" + string.Concat(Enumerable.Repeat("<a/>", 5000)) + "</r>";
        var results = new bool[2000];
        // Even indices validate the large valid document and odd ones the invalid one, and each
        // slot stores whether the result matched its expectation.
        Parallel.For(0, results.Length, i => results[i] = CheckString(i % 2 == 0 ? valid : Invalid) == (i % 2 == 0));
        Assert.All(results, Assert.True);
    }
}
