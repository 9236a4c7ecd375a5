/*
 * Turns raw report buffers into command replies and complete sensor frames. AddReport dispatches
 * on the first byte. Command replies (0x01) go into a list. Sensor-data reports (0x02) are
 * gathered per 16-bit frame number until their payload bytes reach the size announced by the
 * frame's start-of-frame report. A completed frame is queued under SensorFramesCompleteSync, and
 * an AutoResetEvent wakes a low-priority background thread. That thread orders the reports, joins
 * their payloads, splits the result into typed groups and appends the frame to
 * SensorFramesComplete. HMReportCommandResponse parses specific replies, and each parser returns
 * false unless the command byte matches and the status is COMPLETE.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Diagnostics;

namespace TPMSupport
{
    /// <summary>
    /// Base for raw reports; byte 0 of the stored buffer is the report ID, and the array passed in
    /// is kept by reference.
    /// </summary>
    [Serializable()]
    public class HMReportBase
    {
        protected byte[] mData;
        public DateTime TimeStamp;
        public EDirection Direction;

        public HMReportBase()
        {
        }

        /// <summary>
        /// TimeStamp takes the local clock when the object is built.
        /// </summary>
        public HMReportBase(byte[] data)
        {
            this.mData = data;
            TimeStamp = DateTime.Now;
        }

        public override string ToString()
        {
            return "Report ID = 0x" + this.GetReportID().ToString("X2");
        }

        /// <summary>
        /// Reads mData[0], so it throws when mData is empty, or null, as the parameterless
        /// constructor leaves it.
        /// </summary>
        public byte GetReportID()
        {
            return (this.mData[0]);
        }

        public virtual byte[] Data
        {
            get
            {
                return (this.mData);
            }
        }
    }

    /// <summary>
    /// Only the pending queue and the completed list are locked; CommandResponseReports and
    /// SensorFrames are touched without locks, so AddReport should be called from one thread at a
    /// time.
    /// </summary>
    public class HMReportParser
    {
        /// <summary>
        /// Set by AddReport after each completed frame is queued; being auto-reset, several Sets
        /// before a wait release it only once, so the worker drains the whole queue on each
        /// wake-up.
        /// </summary>
        public AutoResetEvent mSensorFramesPendingProcessing = new AutoResetEvent(false);


        public List<HMReportCommandResponse> CommandResponseReports;
        public Dictionary<UInt16, HMFrameSensorData> SensorFrames;

        /// <summary>
        /// Handoff queue from AddReport to the worker thread, always accessed under
        /// SensorFramesCompleteSync.
        /// </summary>
        public List<HMFrameSensorData> SensorFramesCompletePendingProcessing;
        /// <summary>
        /// Parsed frames; the worker adds to it while holding a lock on this list object, so
        /// readers must lock the same list.
        /// </summary>
        public List<HMFrameSensorData> SensorFramesComplete;
        public object SensorFramesCompleteSync = new object();

        public HMReportParser()
        {
            this.CommandResponseReports = new List<HMReportCommandResponse>();
            this.SensorFrames = new Dictionary<UInt16, HMFrameSensorData>();
            this.SensorFramesComplete = new List<HMFrameSensorData>();

            this.SensorFramesCompletePendingProcessing = new List<HMFrameSensorData>();


            // One worker per parser instance; as a background thread it does not keep the process
            // alive, and it loops forever.
            var thread = new Thread(this.ParseCompletedSensorFramesWorker);
            thread.Priority = ThreadPriority.Lowest;
            thread.IsBackground = true;
            thread.Start();
        }

        private void ParseCompletedSensorFramesWorker()
        {
            UInt64 sequence = 0;
            while(true)
            {
                this.mSensorFramesPendingProcessing.WaitOne();

                // Count is read outside the lock; only this thread removes items, so a nonzero
                // count stays valid until the removal below.
                while(this.SensorFramesCompletePendingProcessing.Count > 0)
                {
                    HMFrameSensorData sensorFrame = null;
                    lock(this.SensorFramesCompleteSync)
                    {
                        sensorFrame = this.SensorFramesCompletePendingProcessing[0];
                        this.SensorFramesCompletePendingProcessing.RemoveAt(0);
                    }

                    // Parsed outside the lock, so AddReport is not held up while the groups are
                    // decoded. An unknown group ends the parsing; the groups before it are kept.
                    try
                    {
                        sensorFrame.ParseCompleteFrame();
                    }
                    catch (Exception)
                    {
                    }

                    // Adds a running count to frameSequence. Starting from the default 0, this
                    // numbers frames 0, 1, 2... in the order they finish parsing, independent of
                    // the 16-bit frameNo.
                    sensorFrame.frameSequence = sequence + sensorFrame.frameSequence;
                    sequence++;

                    // Locks the list itself, not SensorFramesCompleteSync, so the queue lock is
                    // never held while publishing.
                    lock(this.SensorFramesComplete)
                    {
                        this.SensorFramesComplete.Add(sensorFrame);
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches on data[0], so an empty array throws. It returns true only for a command
        /// reply; sensor data and unknown report IDs return false, and unknown IDs are otherwise
        /// ignored.
        /// </summary>
        public bool AddReport(byte[] data)
        {
            switch (data[0])
            {
                case 0x01:
                    HMReportCommandResponse r = new HMReportCommandResponse(data);

                    this.CommandResponseReports.Add(r);
                    return true;

                case 0x02:
                    HMReportSensorData ser = new HMReportSensorData(data);

                    // The frame number is big-endian in bytes 1-2; for example, 0x01 then 0x2C
                    // gives 300.
                    UInt16 frame = ser.GetReportFrame();
                    if (this.SensorFrames.ContainsKey(frame))
                    {
                        HMFrameSensorData sfd = this.SensorFrames[frame];

                        sfd.AddReportToFrame(ser);

                        // Until the start-of-frame report arrives, frameBytes stays 65535, so
                        // reports received before it only accumulate.
                        if (sfd.IsFrameComplete())
                        {
                            // Removed before queuing, so a later report that reuses this frame
                            // number starts a fresh frame.
                            this.SensorFrames.Remove(frame);

                            lock(this.SensorFramesCompleteSync)
                            {
                                this.SensorFramesCompletePendingProcessing.Add(sfd);
                                this.mSensorFramesPendingProcessing.Set();
                            }

                        }
                    }
                    else
                    {
                        // First report seen for this frame number; it can complete the frame alone
                        // when it is the start-of-frame report and its own payload already covers
                        // the announced size.
                        HMFrameSensorData sfd = new HMFrameSensorData();
                        sfd.frameNo = frame;
                        sfd.AddReportToFrame(ser);
                        if (sfd.IsFrameComplete())
                        {
                            lock(this.SensorFramesCompleteSync)
                            {
                                this.SensorFramesCompletePendingProcessing.Add(sfd);
                                this.mSensorFramesPendingProcessing.Set();
                            }
                        }
                        else
                        {
                            this.SensorFrames.Add(frame, sfd);
                        }
                    }
                    break;
            }

            return (false);
        }
    }


    /// <summary>
    /// Gathers the sensor-data reports of one frame and, once enough bytes have arrived, rebuilds
    /// the payload and splits it into typed groups.
    /// </summary>
    public class HMFrameSensorData
    {
        public UInt64 frameSequence;
        public UInt16 frameNo;
        /// <summary>
        /// 65535 until a start-of-frame report supplies the real size.
        /// </summary>
        public UInt16 frameBytes = 65535;
        /// <summary>
        /// Running sum of each added report's length minus its 4 header bytes, including the
        /// start-of-frame report itself.
        /// </summary>
        public Int32 currentFrameBytes = 0;

        public bool isDisplayedInUI = false;

        public List<HMReportSensorData> Reports = new List<HMReportSensorData>();
        public List<HMSensorDataGroup> Groups = new List<HMSensorDataGroup>();

        /// <summary>
        /// Returns true only for a sequence-0 report of the start-of-frame type, whose parsed size
        /// replaces frameBytes; any other report just adds to the byte count.
        /// </summary>
        public bool AddReportToFrame(HMReportSensorData report)
        {
            this.Reports.Add(report);
            this.currentFrameBytes += report.GetReportBytes();

            if (report.GetReportSequence() == 0)
            {
                var repType = report.GetReportType();
                switch (repType)
                {
                    case (byte)EReportDataType.REPORT_DATATYPE_START_FRAME:
                        UInt16 frameSize;
                        report.ParseStartofFrame(out frameSize);
                        this.frameBytes = frameSize;
                        return (true);

                    default:
                        return (false);
                }
            }

            return (false);
        }

        /// <summary>
        /// Uses &gt;=, so bytes beyond the announced size also count as complete.
        /// </summary>
        public bool IsFrameComplete()
        {
            return (this.currentFrameBytes >= this.frameBytes);
        }
        public void ParseCompleteFrame()
        {
            Trace.Assert(this.IsFrameComplete());

            // Reports can arrive in any order; sorting on the one-byte sequence number puts their
            // payloads back in order.
            this.Reports.Sort((a, b) => a.GetReportSequence().CompareTo(b.GetReportSequence()));

            // The buffer is exactly frameBytes long; payload past that size is dropped by the
            // clamp below.
            var data = new Byte[this.frameBytes];
            var dstIdx = 0;

            foreach (HMReportSensorData sensorData in this.Reports)
            {
                // Copies each report's bytes after its 4-byte header, clamped to the space left.
                // For example, with frameBytes 100 and two 64-byte reports, 60 then 40 bytes are
                // copied; Max(0, ...) covers reports shorter than 4 bytes.
                var copyBytes = Math.Max(0, Math.Min(sensorData.Data.Length - 4, this.frameBytes - dstIdx));

                //NOTE: first 4 bytes are always header, value of 4 rather than sensorData.GetReportBytes because of report sequence

                Array.Copy(sensorData.Data, 4, data, dstIdx, copyBytes);

                dstIdx += copyBytes;
            }
            // Cleared so that parsing again does not duplicate groups.
            this.Groups.Clear();

            // Each group is a type byte, a length byte and that many payload bytes. Space that no
            // report filled stays 0, and type 0 is not listed, so such padding ends the loop
            // through the exception below.
            for (int srcIdx = 0; srcIdx < data.Length; )
            {
                HMSensorDataGroup grp = null;
                switch (data[srcIdx])
                {
                    case 0x01:
                        grp = new HMDataStartOfFrame(data, srcIdx);
                        break;

                    case 0x02:
                        grp = new HMDataEndOfFrame(data, srcIdx);
                        break;

                    case 0x03:
                        grp = new HMDataWsDataExists(data, srcIdx);
                        break;

                    case 0x04:
                        grp = new HMDataWsData(data, srcIdx);
                        break;

                    case 0x08:
                        grp = new HMDataHipModule(data, srcIdx);
                        break;

                    case 0x09:
                        grp = new HMDataStartTrigger(data, srcIdx);
                        break;

                    case 0x0A:
                        grp = new HMDataStopTrigger(data, srcIdx);
                        break;

                    case 0x0B:
                        grp = new HMDataRfDiagnostic(data, srcIdx);
                        break;

                    case 0x0C:
                        grp = new HMDataGPS(data, srcIdx);
                        break;

                    case 0x0D:
                        grp = new HMDataTPMAcc(data, srcIdx);
                        break;
                }
                // Groups added before the unknown one remain in Groups.
                if (grp == null)
                    throw (new Exception("Unknown sensor data group of type = " + data[srcIdx]));
                // Trigger groups are moved to the front, so when there are several, the later one
                // ends up first.
                if(grp is HMDataStartTrigger || grp is HMDataStopTrigger) 
                    this.Groups.Insert(0, grp);
                else
                    this.Groups.Add(grp);
                // The base constructor sets Length to at least 2, so with the shown group types
                // the index always advances.
                srcIdx += grp.Length;
            }
        }
    }


    /// <summary>
    /// Command reply layout: byte 0 is 0x01, byte 1 the command, byte 2 the status, and the payload
    /// starts at byte 3.
    /// </summary>
    [Serializable()]
    public class HMReportCommandResponse : HMReportBase
    {
        public HMReportCommandResponse(byte[] data) :
            base(data)
        {
            Direction = EDirection.RECV;
        }

        /// <summary>
        /// Builds an outgoing report in the same layout, copying the data after the 3 header bytes.
        /// </summary>
        public HMReportCommandResponse(byte command, byte status, byte[] data) :
            base()
        {
            mData = new byte[data.Length + 3];

            mData[0] = 0x01; //type
            mData[1] = command;
            mData[2] = status;

            Array.Copy(data, 0, mData, 3, data.Length);

            Direction = EDirection.SENT;
        }

        public override byte[] Data
        {
            get
            {
                return (this.mData);
            }
        }

        public byte GetReportCommand()
        {
            return (this.mData[1]);
        }

        public EStatus GetReportStatus()
        {
            return ((EStatus)this.mData[2]);
        }

        /// <summary>
        /// Lists at most the first 4 payload bytes in hex, or fewer when the reply is shorter.
        /// </summary>
        public override string ToString()
        {
            string str = base.ToString() + ", Command = 0x" + this.GetReportCommand().ToString("X2") +
                ", Status = " + this.GetReportStatus().ToString();

            int payloadBytes = 4;
            if (payloadBytes > (Data.Length - 3))
            {
                payloadBytes = (Data.Length - 3);
            }

            if (payloadBytes > 0)
            {
                str += ", Data = ";
                for (int i = 0; i < payloadBytes; i++)
                {
                    str += Data[i + 3].ToString("X2") + " ";
                }
            }
            return str;
        }

        /// <summary>
        /// The serial number is 24-bit big-endian in bytes 4-6; for example, 0x01 0x02 0x03 gives
        /// 66051.
        /// </summary>
        public bool ParsePairSensor(out byte sensorNum, out UInt32 serialNum, out UInt16 fw, out byte sensorType)
        {
            sensorNum = 0;
            serialNum = 0;
            sensorType = (byte)TPMBaseTypes.ETpmType.TPM_NONE;
            fw = 0;
            if (GetReportCommand() != 0x01 || GetReportStatus() != EStatus.COMPLETE)
                return false;

            sensorNum = mData[3];
            serialNum = mData[4];
            serialNum <<= 8;
            serialNum += mData[5];
            serialNum <<= 8;
            serialNum += mData[6];
            // Each firmware byte's decimal text is parsed again as hex; for example, bytes 1 and
            // 23 give 0x0123.
            fw = Convert.ToUInt16(mData[7].ToString(), 16);
            fw <<= 8;
            fw += Convert.ToUInt16(mData[8].ToString(), 16);
            // Reads up to byte 9, so a reply shorter than 10 bytes throws instead of returning
            // false.
            sensorType = mData[9];
            return true;
        }

        /// <summary>
        /// Command 0x03: the four raw bytes 3-6 are returned unchanged.
        /// </summary>
        public bool ParseGetFreqs(out byte freq1, out byte freq2, out byte freq3, out byte freq4)
        {
            freq4 = freq3 = freq2 = freq1 = 0;
            if (GetReportCommand() != 0x03 || GetReportStatus() != EStatus.COMPLETE)
                return false;

            freq1 = mData[3];
            freq2 = mData[4];
            freq3 = mData[5];
            freq4 = mData[6];
            return true;
        }

        /// <summary>
        /// Command 0x05: two big-endian 16-bit values, from bytes 3-4 and from bytes 5-6.
        /// </summary>
        public bool ParseGetDIOControl(out UInt16 pin1, out UInt16 pin2)
        {
            pin1 = 0;
            pin2 = 0;
            if (GetReportCommand() != 0x05 || GetReportStatus() != EStatus.COMPLETE)
                return false;

            pin1 = mData[3];
            pin1 <<= 8;
            pin1 += mData[4];
            pin2 = mData[5];
            pin2 <<= 8;
            pin2 += mData[6];
            return true;
        }

        /// <summary>
        /// Same two-value layout as ParseGetDIOControl, but for command 0x07.
        /// </summary>
        public bool ParseGetDataGatheringOptions(out UInt16 pin1, out UInt16 pin2)
        {
            pin1 = 0;
            pin2 = 0;
            if (GetReportCommand() != 0x07 || GetReportStatus() != EStatus.COMPLETE)
                return false;

            pin1 = mData[3];
            pin1 <<= 8;
            pin1 += mData[4];
            pin2 = mData[5];
            pin2 <<= 8;
            pin2 += mData[6];

            return true;
        }

        /// <summary>
        /// Command 0xE1: the single mode byte at index 3.
        /// </summary>
        public bool ParseGetSystemMode(out byte sysMode)
        {
            sysMode = 0;
            if (GetReportCommand() != 0xE1 || GetReportStatus() != EStatus.COMPLETE)
                return false;

            sysMode = mData[3];
            return true;
        }
        /// <summary>
        /// Each version is two lowercase hex bytes joined by a dash; for example, 1 and 10 give
        /// "01-0a".
        /// </summary>
        public bool ParseGetFirmwareVersion(out string ARMversion, out string DSPversion, out string MSPversion)
        {
            ARMversion = "";
            DSPversion = "";
            MSPversion = "";
            if (GetReportCommand() != 0xE2 || GetReportStatus() != EStatus.COMPLETE)
                return false;
            ARMversion = string.Format("{0:x2}-{1:x2}", mData[3], mData[4]);
            DSPversion = string.Format("{0:x2}-{1:x2}", mData[5], mData[6]);
            MSPversion = string.Format("{0:x2}-{1:x2}", mData[7], mData[8]);
            return true;
        }
    }

    /// <summary>
    /// Sensor-data layout: byte 0 is 0x02, bytes 1-2 the frame number, byte 3 the sequence within
    /// the frame, byte 4 is read as the type, and the payload starts at byte 4.
    /// </summary>
    [Serializable()]
    public class HMReportSensorData : HMReportBase
    {
        public HMReportSensorData(byte[] data) :
            base(data)
        {
        }

        public UInt16 GetReportFrame()
        {
            return ((UInt16)(this.mData[1] << 8 | this.mData[2]));
        }

        public byte GetReportSequence()
        {
            return (this.mData[3]);
        }

        public byte GetReportType()
        {
            return (this.mData[4]);
        }

        /// <summary>
        /// Payload length excluding the 4 header bytes; negative for reports shorter than 4 bytes.
        /// </summary>
        public Int32 GetReportBytes()
        {
            return (this.mData.Length - 4);
        }

        /// <summary>
        /// Return true if valid frame size found
        /// </summary>
        /// <param name="frameSize"></param>
        /// <returns></returns>
        public bool ParseStartofFrame(out UInt16 frameSize)
        {
            frameSize = 0;
            if (this.GetReportType() != (byte)EReportDataType.REPORT_DATATYPE_START_FRAME)
                return false;

            if (this.mData.Length < 8)
                return false;

            // Byte 5 is the group length. A length of 2 puts the size in bytes 6-7; otherwise a
            // 16-bit field at 6-7 comes before the size at 8-9. For example, 0x01 0x90 gives 400.
            if (this.mData[5] == 0x02)
            {
                frameSize = this.mData[6];
                frameSize <<= 8;
                frameSize += this.mData[7];
            }
            else
            {
                if (this.mData.Length < 10)
                    return false;
                frameSize = this.mData[8];
                frameSize <<= 8;
                frameSize += this.mData[9];
            }
            return true;
        }
    }

    /// <summary>
    /// Base group: copies its type byte, length byte and payload out of the joined frame buffer
    /// into its own array.
    /// </summary>
    public class HMSensorDataGroup
    {
        protected byte[] mData;
        public Int32 Length;

        public HMSensorDataGroup(byte[] data, Int32 startIdx)
        {
            // Length is the length byte plus 2; for example, 0x03 0x02 gives 4. A group starting
            // on the last byte has no length byte and gets Length 2.
            this.Length = (startIdx + 1 < data.Length) ? data[startIdx + 1] + 2 : 2;
            this.mData = new byte[this.Length];
            // The copy is clamped to the bytes remaining, so a truncated group leaves zeros at the
            // end of mData instead of throwing.
            System.Array.Copy(data, startIdx, this.mData, 0, Math.Min(this.Length, data.Length - startIdx));
        }

        /// <summary>
        /// This hides object.GetType, so the string version is reached only through references
        /// typed as HMSensorDataGroup or a subclass; an object-typed reference still returns
        /// System.Type.
        /// </summary>
        public virtual String GetType()
        {
            return ("Generic");
        }

        public virtual String GetDataDescriptor()
        {
            return ("Unknown");
        }
    }

    public class HMDataStartOfFrame : HMSensorDataGroup
    {
        public HMDataStartOfFrame(byte[] data, Int32 startIdx) :
            base(data, startIdx)
        {
        }

        public override String GetType()
        {
            return ("Start of frame");
        }

        /// <summary>
        /// Same two layouts as ParseStartofFrame, with offsets 4 lower because mData starts at the
        /// type byte; in the short form seqNum stays 0.
        /// </summary>
        public override String GetDataDescriptor()
        {
            UInt16 seqNum = 0;
            UInt16 fileSize = 0;
            if (this.mData[1] == 2)
            {
                fileSize = this.mData[2];
                fileSize <<= 8;
                fileSize += this.mData[3];
            }
            else
            {
                seqNum = this.mData[2];
                seqNum <<= 8;
                seqNum += this.mData[3];

                fileSize = this.mData[4];
                fileSize <<= 8;
                fileSize += this.mData[5];
            }
            return ("Frame number = " + seqNum + ", Frame size = " + fileSize + " bytes");
        }
    }

    public class HMDataEndOfFrame : HMSensorDataGroup
    {
        public HMDataEndOfFrame(byte[] data, Int32 startIdx) :
            base(data, startIdx)
        {
        }

        public override String GetType()
        {
            return ("End of frame");
        }
    }

    public class HMDataWsDataExists : HMSensorDataGroup
    {
        public HMDataWsDataExists(byte[] data, Int32 startIdx) :
            base(data, startIdx)
        {
        }

        public override String GetType()
        {
            return ("WS Data Exists");
        }

        public override String GetDataDescriptor()
        {
            // The flags are big-endian in bytes 2-3; bit n set prints Y for channel n, starting
            // from bit 0.
            UInt16 wsFlags = this.mData[2];
            wsFlags <<= 8;
            wsFlags += this.mData[3];

            string str = "Sensor data exists: ";
            for (byte chnl = 0; chnl < TPM.SENSORS_PER_PAN; chnl++)
                str += ((TPMUtilities.IsBitSet(chnl, wsFlags)) ? "Y" : "N");

            return (str);
        }

        /// <summary>
        /// Returns the group's own array rather than a copy.
        /// </summary>
        public byte[] GetData()
        {
            return (mData);
        }
    }



}
