// Stand-in for the hub (the TPM device), which is not here: a Stream of 64-byte reports that
// answers the library's commands from its own state and, in monitor mode, sends a frame of sensor
// status about every 500 ms. The sensors in reach are the ones its caller adds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Stubs
{
    /// <summary>
    /// Acts as a Stream for the hub, answering each command report written to it from its own
    /// fields and queueing the answer as a 64-byte report for Read. Read blocks on the toHost queue
    /// until a report arrives, hands it out in pieces as large as the caller asks, and returns 0
    /// only after Dispose has emptied the queue and set closed. Pairing runs on its own thread: it
    /// waits PAIR_PAUSE_MS unless pairAbort is set, then takes the sensors in InReach in turn. In
    /// monitor mode, a timer builds a frame every 500 ms and splits it into reports carrying 60
    /// bytes each after a 4-byte header. The answer-building state is guarded by lock(this), and
    /// the queue has its own lock.
    /// </summary>
    public class HubDevice : Stream
    {
        public class StandInSensor
        {
            public uint Serial;
            /// <summary>
            /// The two firmware bytes the hub reports when it pairs the sensor.
            /// </summary>
            public byte FirmwareHigh, FirmwareLow;
            public byte Type;
            public byte Signal;
            public double BatteryVolts;
            public bool FailsSelfTest;
            public bool Off;
        }

        const int REPORT_SIZE = 64;
        const int PAIR_PAUSE_MS = 2000;
        const double BATTERY_VOLTS_PER_COUNT = 0.02;
        const byte COMPLETE = 0, BAD_COMMAND = 2, CANNOT_PERFORM = 5;
        const byte MONITOR_MODE = 0x01;
        static readonly byte[] EMPTY_RECORD = { 0, 0, 0, 0, 0, 0, 0x1F, 0, 0, 0x80, 0x3F, 0, 0, 0, 0, 0x80, 0x3F, 0, 0,
            0, 0, 0x80, 0x3F, 0, 0, 0, 0, 0x80, 0x3F, 0, 0 };

        public List<StandInSensor> InReach = new List<StandInSensor>();
        public StandInSensor[] Slots = new StandInSensor[16];
        public byte[][] Flash = new byte[16][];
        public byte[] Frequencies = { 10, 34, 58, 82 };
        public byte[] GatheringOptions = new byte[4];
        public byte SystemMode = MONITOR_MODE;
        public byte[] SerialNumber = { 0x00, 0x1E, 0xC0, 0x12, 0xA4, 0x7B };
        public byte[] FirmwareVersion = { 0x01, 0x0A, 0x02, 0x03, 0x01, 0x07 };
        public byte InternalBattery = 80, ExternalBattery = 0, Charging = 1, PowerSource = 1;

        Queue<byte[]> toHost = new Queue<byte[]>();
        byte[] current;
        int currentIndex;
        bool closed;
        int nextInReach;
        ushort frameNumber;
        ManualResetEvent pairAbort = new ManualResetEvent(false);
        Timer frameTimer;

        public HubDevice()
        {
            for (int i = 0; i < 16; i++)
                Flash[i] = (byte[])EMPTY_RECORD.Clone();
            frameTimer = new Timer(SendFrame, null, 500, 500);
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            lock (toHost)
            {
                while (current == null || currentIndex == current.Length)
                {
                    if (toHost.Count > 0)
                    {
                        current = toHost.Dequeue();
                        currentIndex = 0;
                    }
                    else if (closed)
                        return 0;
                    else
                        Monitor.Wait(toHost);
                }
                int n = Math.Min(count, current.Length - currentIndex);
                Array.Copy(current, currentIndex, buffer, offset, n);
                currentIndex += n;
                return n;
            }
        }

        /// <summary>
        /// Takes one command report: [0x01, command, status, payload].
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            if (closed)
                throw new ObjectDisposedException("HubDevice");
            byte command = buffer[offset + 1];
            byte[] payload = new byte[count - 3];
            Array.Copy(buffer, offset + 3, payload, 0, payload.Length);
            lock (this)
            {
                switch (command)
                {
                    case 0x01:
                        pairAbort.Reset();
                        new Thread(() => Pair(payload[0])) { IsBackground = true }.Start();
                        break;
                    case 0x02:
                        Array.Copy(payload, Frequencies, 4);
                        Answer(command, COMPLETE);
                        break;
                    case 0x03:
                        Answer(command, COMPLETE, Frequencies);
                        break;
                    case 0x06:
                        Array.Copy(payload, GatheringOptions, 4);
                        Answer(command, COMPLETE);
                        break;
                    case 0x07:
                        Answer(command, COMPLETE, GatheringOptions);
                        break;
                    case 0x09:
                        pairAbort.Set();
                        Answer(command, COMPLETE);
                        break;
                    case 0x0A:
                        foreach (StandInSensor s in Slots)
                            if (s != null)
                                s.Off = true;
                        Answer(command, COMPLETE);
                        break;
                    case 0x10:
                        byte[] record = new byte[1 + EMPTY_RECORD.Length];
                        record[0] = payload[0];
                        Array.Copy(Flash[payload[0]], 0, record, 1, EMPTY_RECORD.Length);
                        Answer(command, COMPLETE, record);
                        break;
                    case 0x11:
                        Array.Copy(payload, 1, Flash[payload[0]], 0, EMPTY_RECORD.Length);
                        Answer(command, COMPLETE, new byte[] { payload[0] });
                        break;
                    case 0xE0:
                        SystemMode = payload[0];
                        Answer(command, COMPLETE);
                        break;
                    case 0xE1:
                        Answer(command, COMPLETE, new byte[] { SystemMode });
                        break;
                    case 0xE2:
                        Answer(command, COMPLETE, FirmwareVersion);
                        break;
                    case 0xE3:
                        Answer(command, COMPLETE, SerialNumber);
                        break;
                    default:
                        Answer(command, BAD_COMMAND);
                        break;
                }
            }
        }

        /// <summary>
        /// After a pause in which an abort ends it, pairs the next sensor in reach to the slot; a
        /// sensor paired in another slot moves.
        /// </summary>
        void Pair(byte slot)
        {
            bool aborted = pairAbort.WaitOne(PAIR_PAUSE_MS);
            lock (this)
            {
                if (aborted || InReach.Count == 0)
                {
                    Answer(0x01, CANNOT_PERFORM);
                    return;
                }
                StandInSensor s = InReach[nextInReach++ % InReach.Count];
                for (int i = 0; i < 16; i++)
                    if (Slots[i] == s)
                        Slots[i] = null;
                Slots[slot] = s;
                s.Off = false;
                Answer(0x01, COMPLETE, new byte[] { slot, (byte)(s.Serial >> 16), (byte)(s.Serial >> 8), (byte)s.Serial,
                    s.FirmwareHigh, s.FirmwareLow, s.Type });
            }
        }

        void SendFrame(object state)
        {
            lock (this)
            {
                if (closed || SystemMode != MONITOR_MODE)
                    return;
                List<byte> frame = new List<byte> { 0x01, 0x02, 0, 0 };
                frame.AddRange(new byte[] { 0x08, 4, InternalBattery, ExternalBattery, Charging, PowerSource });
                for (int i = 0; i < 16; i++)
                {
                    StandInSensor s = Slots[i];
                    if (s == null || s.Off)
                        continue;
                    frame.AddRange(new byte[] { 0x04, 69, (byte)i, s.Type, (byte)Math.Round(s.BatteryVolts / BATTERY_VOLTS_PER_COUNT), s.Signal, 0, 0 });
                    // Samples at mid-scale (0 V), or the self-test failure pattern 00 00 FF FF.
                    for (int b = 0; b < 63; b++)
                        frame.Add(s.FailsSelfTest ? (byte)((b & 2) == 0 ? 0x00 : 0xFF) : (byte)((b & 1) == 0 ? 0x80 : 0x00));
                }
                frame.AddRange(new byte[] { 0x02, 0x00 });
                frame[2] = (byte)(frame.Count >> 8);
                frame[3] = (byte)frame.Count;

                frameNumber++;
                for (int seq = 0; seq * (REPORT_SIZE - 4) < frame.Count; seq++)
                {
                    byte[] report = new byte[REPORT_SIZE];
                    report[0] = 0x02;
                    report[1] = (byte)(frameNumber >> 8);
                    report[2] = (byte)frameNumber;
                    report[3] = (byte)seq;
                    int start = seq * (REPORT_SIZE - 4);
                    frame.CopyTo(start, report, 4, Math.Min(REPORT_SIZE - 4, frame.Count - start));
                    Send(report);
                }
            }
        }

        void Answer(byte command, byte status, byte[] payload = null)
        {
            byte[] report = new byte[REPORT_SIZE];
            report[0] = 0x01;
            report[1] = command;
            report[2] = status;
            if (payload != null)
                Array.Copy(payload, 0, report, 3, payload.Length);
            Send(report);
        }

        void Send(byte[] report)
        {
            lock (toHost)
            {
                toHost.Enqueue(report);
                Monitor.PulseAll(toHost);
            }
        }

        protected override void Dispose(bool disposing)
        {
            frameTimer.Dispose();
            lock (toHost)
            {
                closed = true;
                Monitor.PulseAll(toHost);
            }
            base.Dispose(disposing);
        }

        public override bool CanRead { get { return true; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return true; } }
        public override long Length { get { throw new NotSupportedException(); } }
        public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public override void Flush() { }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
        public override void SetLength(long value) { throw new NotSupportedException(); }
    }
}
