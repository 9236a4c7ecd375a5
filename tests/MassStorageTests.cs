/*
 * Checks how TpmMassStorage finds recorded data. Files in its data directory name a protocol in
 * their header, and a storage whose directory cannot be located asks the user through message
 * boxes, which Dialogs answers and records.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TPMSupport;
using Xunit;

public class MassStorageTests
{
    /// <summary>
    /// Writes a header-only file: the magic byte, a length byte (protocol length + 5 unless one is
    /// given), five filler bytes, then the protocol path in ASCII.
    /// </summary>
    static void DataFile(string dir, string name, byte magic, string protocol, int length = -1)
    {
        byte[] header = new byte[] { magic, (byte)(length < 0 ? protocol.Length + 5 : length), 1, 2, 3, 4, 5 }.Concat(Encoding.ASCII.GetBytes(protocol)).ToArray();
        File.WriteAllBytes(Path.Combine(dir, name), header);
    }

    [Fact]
    public void DataIsFoundForTheProtocolNamedInAFileHeader()
    {
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        DataFile(dir, "a.dat", 0xFE, "protocols/Run");
        DataFile(dir, "b.dat", 0xFF, "", 3);
        DataFile(dir, "c.dat", 0xFF, "protocols/Walk");
        TpmMassStorage storage = new TpmMassStorage { DataDirectory = new DirectoryInfo(dir) };

        // Only the 0xFF file with a protocol counts, matched case-sensitively on the name after
        // "protocols/". The 0xFE file's "Run" is not found.
        Assert.True(storage.ContainsDataForProtocol("Walk"));
        Assert.False(storage.ContainsDataForProtocol("walk"));
        Assert.False(storage.ContainsDataForProtocol("protocols/Walk"));
        Assert.False(storage.ContainsDataForProtocol("Run"));
    }

    [Fact]
    public void UnknownDataDirectoryAsksTheUser()
    {
        Form form = new Form();
        form.Show();
        // Each of the two constructions below brings up the prompt once, and each prompt is
        // answered No.
        Dialogs dialogs = new Dialogs().Message("No").Message("No");
        using (dialogs)
        {
            Assert.Null(new TpmMassStorage().DataDirectory);
            Assert.False(new TpmMassStorage().ContainsDataForProtocol("Walk"));
        }
        Assert.Equal(2, dialogs.Messages.Count);
        Assert.All(dialogs.Messages, m => Assert.StartsWith("There was a problem locating the data directory", m));
        form.Dispose();
    }
}
