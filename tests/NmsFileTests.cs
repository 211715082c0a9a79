/*
 * Checks IPTCFileInfo, the line-based preset format, by writing and reading temporary files: round
 * trips of awkward values, whole-file failures, per-field read errors and repeatable output.
 */
using System.IO;
using IPTC_Common;
using IPTC_FileManager;
using Xunit;

public class NmsFileTests
{
    /// <summary>
    /// Writes the given text to a new temporary file, reads it back, and returns the object along
    /// with the whole-file status.
    /// </summary>
    private static IPTCFileInfo Read(string content, out IPTCConst.IPTC_FILE_READ_STATUS status)
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, content);
        IPTCFileInfo info = new IPTCFileInfo();
        status = info.FileRead(path);
        return info;
    }

    [Fact]
    public void WrittenValuesReadBack()
    {
        string path = Path.GetTempFileName();
        IPTCFileInfo info = new IPTCFileInfo();
        info.SearchData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_PROFILE).Value = "Preset1";
        info.SearchData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CITY).Value = "Paris, Texas";
        info.SearchData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CAPTION).Value = "He said \"hi\"\r\nnext line";
        Assert.Equal(IPTCConst.IPTC_FILE_WRITE_STATUS.E_IPTC_FILE_WRITE_SUCCESS, info.FileWrite(path));
        // Commas, quotes and a CRLF line break round-trip, even though the written file holds no
        // carriage return at all.
        Assert.DoesNotContain("\r", File.ReadAllText(path));

        IPTCFileInfo read = new IPTCFileInfo();
        Assert.Equal(IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_SUCCESS, read.FileRead(path));
        Assert.Equal("Preset1", read.SearchData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_PROFILE).Value);
        Assert.Equal("Paris, Texas", read.SearchData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CITY).Value);
        Assert.Equal("He said \"hi\"\r\nnext line", read.SearchData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CAPTION).Value);
        // A headline that was never set still reads back as SUCCESS, unlike a field missing from
        // the file in the per-field test.
        Assert.Equal(IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_SUCCESS, read.SearchData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_HEADLINE).ReadError);
    }

    [Fact]
    public void FileThatCannotBeReadIsAnError()
    {
        IPTCConst.IPTC_FILE_READ_STATUS status;
        // An empty file and a line with an unknown field name each fail the whole read.
        Read("", out status);
        Assert.Equal(IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_ERROR, status);
        Read("0,bellerio,profile,Preset1\n150,photoshop,Unknown,x\n", out status);
        Assert.Equal(IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_ERROR, status);
    }

    [Fact]
    public void FieldErrorsAreKeptPerField()
    {
        IPTCConst.IPTC_FILE_READ_STATUS status;
        // Lines starting with # are comments, and the first one, without its #, becomes the
        // profile comment. A second comma inside the city value is a format error and an overlong
        // category is a length error. Each failing field keeps a null Value, while the file as a
        // whole still reads.
        IPTCFileInfo info = Read("#first, comment\n#second\n203,photoshop,City,Paris,Texas\n202,photoshop,Category,ABCD\n", out status);
        Assert.Equal(IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_SUCCESS, status);

        IPTCFileData city = info.SearchData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CITY);
        Assert.Equal(IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_ERROR_FORMAT, city.ReadError);
        Assert.Null(city.Value);
        IPTCFileData category = info.SearchData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CATEGORY);
        Assert.Equal(IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_ERROR_LENGTH, category.ReadError);
        Assert.Null(category.Value);
        // A field that never appears in the file reads as NOT_VALUE.
        Assert.Equal(IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_ERROR_NOT_VALUE, info.SearchData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_HEADLINE).ReadError);
        Assert.Equal("first, comment", info.SearchData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_PROFILECOMMENT).Value);
    }

    [Fact]
    public void WritingTwiceGivesTheSameFile()
    {
        string first = Path.GetTempFileName();
        string second = Path.GetTempFileName();
        IPTCFileInfo info = new IPTCFileInfo();
        IPTCFileData city = info.SearchData(IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CITY);
        city.Value = "Bergen, \"Vestland\"";
        info.FileWrite(first);
        info.FileWrite(second);
        // Writing must not alter the stored value, so repeated writes give identical files and the
        // quotes stay in Value.
        Assert.Equal(File.ReadAllText(first), File.ReadAllText(second));
        Assert.Equal("Bergen, \"Vestland\"", city.Value);
    }
}
