/*
 * Exercises the hub report decoders without a device. Helpers build raw 64-byte reports and WS
 * data groups byte by byte, and each test feeds them to HMReportParser, HMReportCommandResponse,
 * HMDataWsData, StatusControl.CompareVersions or TPMUtilities and checks the decoded values.
 * Finished frames appear in SensorFramesComplete off the test thread, so the frame test polls that
 * list under its lock with a time limit instead of reading it at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TPMSupport;
using Xunit;

public class DecodeTests
{
    /// <summary>
    /// Builds a 71-byte WS data group: tag 0x04, then 69 (the count of bytes after the tag and this
    /// byte), the slot, the sensor type and two fixed bytes. Bytes 6 and 7 stay zero, and every
    /// byte from index 8 on comes from sample(index).
    /// </summary>
    static byte[] WsGroup(byte slot, byte type, Func<int, byte> sample)
    {
        byte[] g = new byte[71];
        g[0] = 0x04; g[1] = 69; g[2] = slot; g[3] = type; g[4] = 200; g[5] = 90;
        for (int i = 8; i < g.Length; i++)
            g[i] = sample(i);
        return g;
    }

    /// <summary>
    /// Cuts a payload into 64-byte reports that carry 60 payload bytes each: 0x02, the frame number
    /// big-endian in bytes 1 and 2, the sequence number in byte 3, then the data, with the last
    /// report zero-padded. For example, the 91-byte payload below gives seq 0 with bytes 0–59 and
    /// seq 1 with bytes 60–90.
    /// </summary>
    static List<byte[]> Reports(ushort frameNo, byte[] payload)
    {
        List<byte[]> reports = new List<byte[]>();
        for (int seq = 0; seq * 60 < payload.Length; seq++)
        {
            byte[] r = new byte[64];
            r[0] = 0x02; r[1] = (byte)(frameNo >> 8); r[2] = (byte)frameNo; r[3] = (byte)seq;
            Array.Copy(payload, seq * 60, r, 4, Math.Min(60, payload.Length - seq * 60));
            reports.Add(r);
        }
        return reports;
    }

    [Fact]
    public void FrameSplitOverReportsOutOfOrderCompletesWithTriggersFirst()
    {
        // Groups are tag, length, data: 0x01 (start of frame, whose second data byte is the
        // payload length) and 0x0A (start trigger), then the WS group, 0x08 (hip module, four
        // bytes), 0x09 (stop trigger) and 0x10 (end of frame).
        List<byte> payload = new List<byte> { 0x01, 0x02, 0, 0, 0x0A, 0x02, 0x01, 0x00 };
        payload.AddRange(WsGroup(3, 2, i => 0x80));
        payload.AddRange(new byte[] { 0x08, 4, 77, 0, 3, 2, 0x09, 0x02, 0x00, 0x10, 0x02, 0x00 });
        // Patched only after every group is appended, because it must hold the final count: 8 + 71
        // + 12 = 91.
        payload[3] = (byte)payload.Count;
        List<byte[]> reports = Reports(0x0102, payload.ToArray());
        Assert.Equal(2, reports.Count);

        HMReportParser parser = new HMReportParser();
        // The second report arriving first leaves the frame pending, so AddReport returns false
        // and the partial frame waits in SensorFrames.
        Assert.False(parser.AddReport(reports[1]));
        Assert.Single(parser.SensorFrames);
        parser.AddReport(reports[0]);
        // With both parts in, the frame leaves SensorFrames, and completion is then awaited for up
        // to two seconds.
        Assert.Empty(parser.SensorFrames);
        SpinWait.SpinUntil(() => { lock (parser.SensorFramesComplete) return parser.SensorFramesComplete.Count == 1; }, 2000);

        HMFrameSensorData frame = parser.SensorFramesComplete.Single();
        // In the payload both triggers follow the start-of-frame group, but the decoded frame
        // lists them first.
        Assert.Equal(new[] { "Start trigger", "Stop Trigger", "Start of frame", "WS Data", "Hip Module", "End of frame" },
            frame.Groups.Select(g => g.GetType()));
        Assert.Equal(16, ((HMDataStartTrigger)frame.Groups[0]).GetTimeOffset());
        Assert.Equal(3, ((HMDataWsData)frame.Groups[3]).GetSensorNum());
        byte intBatt, extBatt, charging, source;
        ((HMDataHipModule)frame.Groups[4]).GetTPMData(out intBatt, out extBatt, out charging, out source);
        // The hip-module group's four data bytes come back in order as internal battery, external
        // battery, charging and source.
        Assert.Equal(new byte[] { 77, 0, 3, 2 }, new[] { intBatt, extBatt, charging, source });

        // A group with an unknown tag ends that frame's groups; the next frame is still parsed.
        parser.AddReport(Reports(0x0103, new byte[] { 0x01, 0x02, 0, 12, 0x7F, 0x02, 0, 0, 0x02, 0x02, 0, 0 })[0]);
        foreach (byte[] r in Reports(0x0104, payload.ToArray()))
            parser.AddReport(r);
        // Frame 0x0103 counts as complete despite its unknown tag, so three frames finish in
        // total.
        Assert.True(SpinWait.SpinUntil(() => { lock (parser.SensorFramesComplete) return parser.SensorFramesComplete.Count == 3; }, 2000));
        Assert.Equal(new[] { "Start of frame" }, parser.SensorFramesComplete[1].Groups.Select(g => g.GetType()));
        // The same payload under a new frame number decodes all six groups again, so the unknown
        // tag left nothing behind in the parser.
        Assert.Equal(6, parser.SensorFramesComplete[2].Groups.Count);
    }

    [Fact]
    public void CommandReportsAreBuiltAndParsed()
    {
        // A built report is 0x01, the command byte, the second constructor argument, then the data
        // bytes.
        Assert.Equal(new byte[] { 0x01, 0x01, 0x00, 0x05 }, new HMReportCommandResponse(0x01, 0, new byte[] { 5 }).Data);

        // The three bytes after byte 3 are the serial, big-endian (0x010203 = 66051). The next two
        // are the firmware, whose decimal values are read as hex digits (30 and 18 give 0x3018),
        // and the last byte is the type.
        HMReportCommandResponse pair = new HMReportCommandResponse(new byte[] { 0x01, 0x01, 0x00, 4, 0x01, 0x02, 0x03, 30, 18, 11 });
        byte slot, type;
        uint serial;
        ushort fw;
        Assert.True(pair.ParsePairSensor(out slot, out serial, out fw, out type));
        Assert.Equal(66051u, serial);
        Assert.Equal(0x3018, fw);
        Assert.Equal(11, type);

        string arm, dsp, msp;
        // Each version is a byte pair written as lowercase hex joined by a dash: 01 0A gives
        // "01-0a" and FF 00 gives "ff-00".
        Assert.True(new HMReportCommandResponse(new byte[] { 0x01, 0xE2, 0x00, 0x01, 0x0A, 2, 3, 0xFF, 0 }).ParseGetFirmwareVersion(out arm, out dsp, out msp));
        Assert.Equal("01-0a", arm);
        Assert.Equal("ff-00", msp);

        byte f1, f2, f3, f4, mode;
        Assert.True(new HMReportCommandResponse(new byte[] { 0x01, 0x03, 0x00, 6, 30, 54, 78 }).ParseGetFreqs(out f1, out f2, out f3, out f4));
        Assert.Equal(new byte[] { 6, 30, 54, 78 }, new[] { f1, f2, f3, f4 });

        // The DIO control and gathering options answers hold two big-endian 16-bit values.
        ushort pin1, pin2;
        Assert.True(new HMReportCommandResponse(new byte[] { 0x01, 0x05, 0x00, 0x12, 0x34, 0x56, 0x78 }).ParseGetDIOControl(out pin1, out pin2));
        Assert.Equal(new ushort[] { 0x1234, 0x5678 }, new[] { pin1, pin2 });
        Assert.True(new HMReportCommandResponse(new byte[] { 0x01, 0x07, 0x00, 0x12, 0x34, 0x56, 0x78 }).ParseGetDataGatheringOptions(out pin1, out pin2));
        Assert.Equal(new ushort[] { 0x1234, 0x5678 }, new[] { pin1, pin2 });

        // A wrong command or a status other than COMPLETE gives false and zeroed outputs.
        Assert.False(new HMReportCommandResponse(new byte[] { 0x01, 0x03, 0x00, 1, 2, 3, 4, 5, 6, 7 }).ParsePairSensor(out slot, out serial, out fw, out type));
        Assert.Equal(0u, serial);
        Assert.Equal(0x1F, type);
        Assert.False(new HMReportCommandResponse(new byte[] { 0x01, 0xE1, (byte)EStatus.BAD_COMMAND, 1 }).ParseGetSystemMode(out mode));
        Assert.Equal(0, mode);
    }

    [Fact]
    public void WsDataDecodersScaleAndDropSelfTestFrames()
    {
        // Sixteen default sensors, picked out by the slot byte of each group.
        Sensor[] sensors = Enumerable.Range(0, 16).Select(i => new Sensor()).ToArray();

        // 10-bit layout: EMG 0xFFFF reads about 1.65 V and 0x8000 reads 0.
        byte[] g = WsGroup(1, 2, i => (byte)(i < 60 ? (i % 4 < 2 ? 0xFF : 0x80) : 0x80));
        // The second sample becomes 0x8000, the value expected to read as 0.
        g[10] = 0x80; g[11] = 0x00;
        float[][] data = new HMDataWsData(g, 0).GetData(sensors, false);
        // A type-2 group decodes to 4 channels of 26 samples, and the self-test flag is set on
        // sensor 1, the group's slot.
        Assert.Equal(4, data.Length);
        Assert.Equal(26, data[0].Length);
        Assert.Equal(1.65, data[0][0], 3);
        Assert.Equal(0, data[0][1]);
        Assert.True(sensors[1].selfTestPassed);

        // The 00 00 FF FF pattern marks the self-test failed and zeroes every sample.
        g = WsGroup(1, 2, i => (byte)(i % 4 < 2 ? 0x00 : 0xFF));
        data = new HMDataWsData(g, 0).GetData(sensors, false);
        Assert.False(sensors[1].selfTestPassed);
        Assert.All(data, ch => Assert.All(ch, v => Assert.Equal(0, v)));

        // IMU sensors (type 11) divide motion samples by their channel's gain.
        sensors[2].SensorType = 11;
        sensors[2].gain[1] = 2;
        g = WsGroup(2, 11, i => 0);
        // Motion sample 0x0100 = 256, divided by gain 2 on channel 1, is expected to give 128.
        g[38] = 0x01; g[39] = 0x00;
        data = new HMDataWsData(g, 0).GetData(sensors, false);
        // A type-11 group decodes to 10 channels.
        Assert.Equal(10, data.Length);
        Assert.Equal(128, data[1][0]);

        // Logger mode on an older sensor reads length-prefixed channels with gain and offset.
        sensors[3].sensorFw = 0x2508;
        sensors[3].gain[0] = 2;
        sensors[3].offset[1] = 1;
        // Length 13 after the tag, slot 3, type 2. Bytes 6–7 (0, 4) precede a four-byte block (90
        // 00 80 00), and byte 12 (2) precedes a two-byte block (90 81).
        g = new byte[] { 0x04, 13, 3, 2, 200, 90, 0, 4, 0x90, 0x00, 0x80, 0x00, 2, 0x90, 0x81 };
        data = new HMDataWsData(g, 0).GetData(sensors, true);
        Assert.Equal(new float[] { 2048, 0 }, data[0]);
        Assert.Equal(new float[] { 3840, 0 }, data[1]);
        // GetInfoData returns those two blocks with their 4 and 2 entries.
        Assert.Equal(new[] { 4, 2 }, new HMDataWsData(g, 0).GetInfoData().Select(c => c.Length));
    }

    [Fact]
    public void CompareVersionsAndBits()
    {
        // The expected results are: missing trailing parts equal zero, "3..1" equals "3,1",
        // dotless strings compare as whole numbers, and a lower major part wins over higher later
        // parts.
        Assert.Equal(0, StatusControl.CompareVersions("3.1", "3.1.0"));
        Assert.Equal(0, StatusControl.CompareVersions("3..1", "3,1"));
        Assert.Equal(1, StatusControl.CompareVersions("3010", "3008"));
        Assert.Equal(-1, StatusControl.CompareVersions("2.9.9", "3"));
        Assert.Equal(1, StatusControl.CompareVersions("3.1.2", "3.1.1"));

        ushort bits = 0;
        TPMUtilities.SetBit(true, 15, ref bits);
        TPMUtilities.SetBit(true, 2, ref bits);
        // Clearing bit 2 after setting it leaves only bit 15, 0x8000.
        TPMUtilities.SetBit(false, 2, ref bits);
        Assert.Equal(0x8000, bits);
        Assert.True(TPMUtilities.IsBitSet(15, bits));
        Assert.False(TPMUtilities.IsBitSet(2, bits));
    }
}
