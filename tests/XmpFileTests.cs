/*
 * Checks IPTCFileInfoXMP on sidecar files. Values written for every tag read back and appear in
 * XMPTable, and unset fields are written as empty. Elements the class does not manage survive a
 * rewrite. Non-XMP input fails the read, and an oversized packet is still written but with a
 * warning.
 */
using System.IO;
using System.Linq;
using System.Data;
using IPTC_Common;
using IPTC_FileManager;
using Xunit;

public class XmpFileTests
{
    /// <summary>
    /// A minimal XMP packet whose single label element is filled in through string.Format and is
    /// not one of the fields the class manages.
    /// </summary>
    private const string Packet =
        "<x:xmpmeta xmlns:x=\"adobe:ns:meta/\"><rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\">" +
        "<rdf:Description rdf:about=\"\" xmlns:xmp=\"http://ns.adobe.com/xap/1.0/\"><xmp:Label>{0}</xmp:Label></rdf:Description>" +
        "</rdf:RDF></x:xmpmeta>";

    /// <summary>
    /// Each call uses a new random directory so the exact name is kept; any content given is
    /// written to the file first.
    /// </summary>
    private static string TempFile(string name, string content = null)
    {
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        string path = Path.Combine(dir, name);
        if (content != null)
        {
            File.WriteAllText(path, content);
        }
        return path;
    }

    [Fact]
    public void WrittenSidecarReadsBack()
    {
        string path = TempFile("preset.xmp");
        IPTCFileInfoXMP xmp = new IPTCFileInfoXMP();
        for (IPTCConst.IPTC_FILE_TAG tag = IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CAPTION; tag <= IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_SOURCE; tag++)
        {
            // Each tag gets a value built from its number, so a tag with value 5 gets "v5" and any
            // mix-up between fields shows.
            xmp.SearchData(tag).Value = "v" + (int)tag;
        }
        Assert.Equal(IPTCConst.IPTC_FILE_WRITE_STATUS.E_IPTC_FILE_WRITE_SUCCESS, xmp.FileWrite(path));

        IPTCFileInfoXMP read = new IPTCFileInfoXMP();
        Assert.Equal(IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_SUCCESS, read.FileRead(path));
        // Column 1 of each XMPTable row is taken as the listed value.
        string[] listed = read.XMPTable.Rows.Cast<DataRow>().Select(row => (string)row[1]).ToArray();
        for (IPTCConst.IPTC_FILE_TAG tag = IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CAPTION; tag <= IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_SOURCE; tag++)
        {
            Assert.Equal("v" + (int)tag, read.SearchData(tag).Value);
            Assert.Contains("v" + (int)tag, listed);
        }
        // The loop never sets PROFILE; after reading, it holds the file name.
        Assert.Equal("preset.xmp", read.SearchData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_PROFILE).Value);
    }

    [Fact]
    public void FieldsWithoutValueWriteEmpty()
    {
        string path = TempFile("city.xmp");
        IPTCFileInfoXMP xmp = new IPTCFileInfoXMP();
        xmp.SearchData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CITY).Value = "Lyon";
        Assert.Equal(IPTCConst.IPTC_FILE_WRITE_STATUS.E_IPTC_FILE_WRITE_SUCCESS, xmp.FileWrite(path));

        IPTCFileInfoXMP read = new IPTCFileInfoXMP();
        Assert.Equal(IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_SUCCESS, read.FileRead(path));
        Assert.Equal("Lyon", read.SearchData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CITY).Value);
        // An unset field reads back as empty text, not null.
        Assert.Equal("", read.SearchData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CAPTION).Value);
    }

    [Fact]
    public void UnmanagedElementIsKept()
    {
        IPTCFileInfoXMP xmp = new IPTCFileInfoXMP();
        Assert.Equal(IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_SUCCESS, xmp.FileRead(TempFile("in.xmp", string.Format(Packet, "keep me"))));
        xmp.SearchData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CITY).Value = "Lyon";
        string path = TempFile("out.xmp");
        Assert.Equal(IPTCConst.IPTC_FILE_WRITE_STATUS.E_IPTC_FILE_WRITE_SUCCESS, xmp.FileWrite(path));
        string written = File.ReadAllText(path);
        // The label read from the input is written out beside the newly set city element.
        Assert.Contains("<xmp:Label>keep me</xmp:Label>", written);
        Assert.Contains("<photoshop:City>Lyon</photoshop:City>", written);
    }

    [Fact]
    public void FileThatIsNotXmpIsAnError()
    {
        // Plain text and an XML root other than xmpmeta both fail the read.
        Assert.Equal(IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_ERROR, new IPTCFileInfoXMP().FileRead(TempFile("a.xmp", "0,bellerio,profile,x")));
        IPTCFileInfoXMP other = new IPTCFileInfoXMP();
        Assert.Equal(IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_ERROR, other.FileRead(TempFile("b.xmp", "<x:other xmlns:x=\"adobe:ns:meta/\"/>")));

        // After a failed read, the same object can still build and write a new packet.
        other.SearchData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CITY).Value = "Lyon";
        string path = TempFile("c.xmp");
        Assert.Equal(IPTCConst.IPTC_FILE_WRITE_STATUS.E_IPTC_FILE_WRITE_SUCCESS, other.FileWrite(path));
        Assert.Contains("<photoshop:City>Lyon</photoshop:City>", File.ReadAllText(path));
    }

    [Fact]
    public void PacketPastLimitWarns()
    {
        IPTCFileInfoXMP xmp = new IPTCFileInfoXMP();
        // The label alone is IPTC_XMP_SAVE_FILE_MAX_SIZE characters, so the packet exceeds that
        // limit; the write reports a size warning yet still creates the file.
        xmp.FileRead(TempFile("in.xmp", string.Format(Packet, new string('x', IPTCConst.IPTC_XMP_SAVE_FILE_MAX_SIZE))));
        string path = TempFile("out.xmp");
        Assert.Equal(IPTCConst.IPTC_FILE_WRITE_STATUS.E_IPTC_FILE_SIZE_WARNING, xmp.FileWrite(path));
        Assert.True(File.Exists(path));
    }
}
