/*
 * Checks WSSettingsManager and SmartCache with all files under a new temporary folder. The manager
 * reads the hub, matches its frequencies to a row of WSSettings.FREQ_SETS, pushes its settings to
 * the hub and saves TPMSettings.xml. The tests read and rewrite that file directly with
 * XmlSerializer to set up the next manager.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Stubs;
using TPMSupport;
using Xunit;

public class SettingsTests
{
    readonly string appData = Hub.UseTempAppData();
    readonly HubDevice hub = new HubDevice { GatheringOptions = new byte[] { 1, 1, 1, 1 } };

    public SettingsTests()
    {
        // A static field, so each test's constructor points the manager at its own TPM and hub.
        WSSettingsManager.tpm = new TPM(hub);
    }

    static byte[] Row(int set)
    {
        // The frequencies of one FREQ_SETS row, one per EMG channel.
        return Enumerable.Range(0, TPM.EMG_PER_SENSOR).Select(i => WSSettings.FREQ_SETS[set, i]).ToArray();
    }

    string SettingsFile()
    {
        // Searched below the temp folder; Single fails if the file is missing or appears twice.
        return Directory.GetFiles(appData, "TPMSettings.xml", SearchOption.AllDirectories).Single();
    }

    WSSettings Saved()
    {
        using (StreamReader reader = new StreamReader(SettingsFile()))
            return (WSSettings)new XmlSerializer(typeof(WSSettings)).Deserialize(reader);
    }

    void Save(WSSettings settings)
    {
        using (StreamWriter writer = new StreamWriter(SettingsFile()))
            new XmlSerializer(typeof(WSSettings)).Serialize(writer, settings);
    }

    [Fact]
    public void SettingsAreMatchedToTheHubPushedAndSaved()
    {
        // With no file yet, the hub's frequencies match row 2. Firmware and address are recorded,
        // and the hub's gathering options are cleared.
        new WSSettingsManager();
        WSSettings saved = Saved();
        Assert.Equal("ARM 01-0a, DSP 02-03, MSP 01-07", saved.FirmwareVersion);
        Assert.Equal(new byte[] { 0x12, 0xA4, 0x7B, 0, 0, 0 }, saved.SerialAddress);
        Assert.Equal(2, saved.CurrentFrequencySet);
        Assert.Equal(Row(2), hub.Frequencies);
        Assert.Equal(new byte[4], hub.GatheringOptions);

        // A hub set that matches no row keeps the loaded one; custom frequencies win over it.
        hub.Frequencies = new byte[] { 9, 9, 9, 9 };
        // The hub's set matches no row, so the loaded set 4 stays. Custom frequencies go to the
        // hub, and the two test flags give gathering options 0 0 1 0.
        Save(new WSSettings { CurrentFrequencySet = 4, CustomFrequencySet = true, CustomFreqs = new byte[] { 1, 2, 3, 4 }, DGMSimulatedData = true, DGMRfTestMode = true });
        WSSettingsManager manager = new WSSettingsManager();
        Assert.Equal(4, manager.Settings.CurrentFrequencySet);
        Assert.Equal(new byte[] { 1, 2, 3, 4 }, hub.Frequencies);
        Assert.Equal(new byte[] { 0, 0, 1, 0 }, hub.GatheringOptions);
        Assert.True(Saved().CustomFrequencySet);
    }

    [Fact]
    public void SettingsFileThatIsNotXmlFallsBackToDefaults()
    {
        new WSSettingsManager();
        // Non-XML content makes the next manager fall back to set 0. It pushes row 0 and writes
        // the file again.
        File.WriteAllText(SettingsFile(), "not xml");
        hub.Frequencies = new byte[] { 9, 9, 9, 9 };
        WSSettingsManager manager = new WSSettingsManager();
        Assert.Equal(0, manager.Settings.CurrentFrequencySet);
        Assert.False(manager.Settings.CustomFrequencySet);
        Assert.Equal(Row(0), hub.Frequencies);
        Assert.Equal(0, Saved().CurrentFrequencySet);
    }

    [Fact]
    public void CalibrationCacheKeepsOneRowPerSensor()
    {
        SmartCache cache = new SmartCache();
        Assert.Null(cache.Find(5));
        cache.Add(new SensorInfo { Serial = 5, Type = 3, Firmware = 0x3008 }, false);
        SensorInfo factory = new SensorInfo { Serial = 5, Type = 4 };
        factory.Offset[3] = 9;
        // AddIfMissing leaves the existing row for serial 5 unchanged, so type 3 and no factory
        // flag survive.
        cache.AddIfMissing(factory);
        cache.SaveTable();
        Assert.Single(Directory.GetFiles(appData, "SmartSensorCache.xml", SearchOption.AllDirectories));

        SmartCache reread = new SmartCache();
        Assert.Equal(3, reread.Find(5).Type);
        Assert.False(reread.Find(5).Factory);
        // Add replaces the row, so the type, the offset and the factory flag all come through.
        reread.Add(factory, true);
        reread.SaveTable();
        SensorInfo found = new SmartCache().Find(5);
        Assert.Equal(4, found.Type);
        Assert.Equal(9, found.Offset[3]);
        Assert.True(found.Factory);
    }
}
