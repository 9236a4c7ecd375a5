using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace TPMSupport
{
    /// <summary>
    /// Driver for the hub. A background thread reads its 64-byte reports from the device stream
    /// and hands them to an HMReportParser; command answers go to the command waiting for them,
    /// and completed frames update the live state of the 16 sensor slots.
    /// </summary>
    public class TPM
    {
        public const int EMG_PER_SENSOR = 4;
        public const int SENSORS_PER_PAN = 16;

        const int REPORT_SIZE = 64;
        const int FLASH_RECORD_SIZE = 31;
        const int COMMAND_TIMEOUT_MS = 2000;
        const int PAIR_TIMEOUT_MS = 30000;
        /// <summary>
        /// Volts per count of the battery byte of a WS-data group, so 205 reads 4.1 V.
        /// </summary>
        const float BATTERY_VOLTS_PER_COUNT = 0.02f;

        // Commands read with the Parse methods of HMReportCommandResponse.
        const byte CMD_PAIR_SENSOR = 0x01;
        const byte CMD_GET_FREQS = 0x03;
        const byte CMD_GET_SYSTEM_MODE = 0xE1;
        const byte CMD_GET_FIRMWARE_VERSION = 0xE2;
        // Commands with no parser.
        const byte CMD_SET_FREQS = 0x02;
        const byte CMD_SET_DATA_GATHERING_OPTIONS = 0x06;
        const byte CMD_PAIR_SENSOR_ABORT = 0x09;
        const byte CMD_ALL_SENSORS_OFF = 0x0A;
        const byte CMD_READ_FLASH_SENSOR_DATA = 0x10;
        const byte CMD_WRITE_FLASH_SENSOR_DATA = 0x11;
        const byte CMD_SET_SYSTEM_MODE = 0xE0;
        const byte CMD_GET_SERIAL_NUMBER = 0xE3;

        const byte SYSTEM_MODE_IDLE = 0x00;
        const byte SYSTEM_MODE_MONITOR = 0x01;

        /// <summary>
        /// The pairing stored in the hub's flash for each slot; no entry is null.
        /// </summary>
        public SensorInfo[] sensorInfo = new SensorInfo[SENSORS_PER_PAN];
        /// <summary>
        /// Set by the host: the channels a recording needs, EMG_PER_SENSOR entries per slot.
        /// </summary>
        public bool[] channelMask = new bool[SENSORS_PER_PAN * EMG_PER_SENSOR];
        public bool UsingDataloggerData = false;

        Stream device;
        HMReportParser parser = new HMReportParser();
        Sensor[] sensors = new Sensor[SENSORS_PER_PAN];
        byte internalBattery, externalBattery, chargingState, powerSource;
        bool connected = true;
        bool monitorMode;
        object writeSync = new object();
        object answerSync = new object();
        Dictionary<byte, HMReportCommandResponse> answers = new Dictionary<byte, HMReportCommandResponse>();

        /// <summary>
        /// Connects to the hub's device stream and reads the pairings stored in its flash.
        /// </summary>
        public TPM(Stream device)
        {
            this.device = device;
            for (int i = 0; i < SENSORS_PER_PAN; i++)
                sensors[i] = new Sensor();

            Thread reader = new Thread(ReadReports);
            reader.IsBackground = true;
            reader.Start();

            for (int i = 0; i < SENSORS_PER_PAN; i++)
                ReadFlashSensorData(i);

            byte mode;
            SendCommand(CMD_GET_SYSTEM_MODE, new byte[0]).ParseGetSystemMode(out mode);
            monitorMode = (mode == SYSTEM_MODE_MONITOR);

            Thread frames = new Thread(ApplyFrames);
            frames.IsBackground = true;
            frames.Start();
        }

        private void ReadReports()
        {
            try
            {
                while (true)
                {
                    byte[] report = new byte[REPORT_SIZE];
                    for (int got = 0; got < REPORT_SIZE; )
                    {
                        int n = device.Read(report, got, REPORT_SIZE - got);
                        if (n == 0)
                            throw new EndOfStreamException();
                        got += n;
                    }
                    if (parser.AddReport(report))
                    {
                        lock (answerSync)
                        {
                            HMReportCommandResponse answer = parser.CommandResponseReports[0];
                            parser.CommandResponseReports.RemoveAt(0);
                            answers[answer.GetReportCommand()] = answer;
                            Monitor.PulseAll(answerSync);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The stream ended or failed: the hub is gone.
                lock (answerSync)
                {
                    connected = false;
                    Monitor.PulseAll(answerSync);
                }
            }
        }

        private void ApplyFrames()
        {
            while (connected)
            {
                Thread.Sleep(50);
                List<HMFrameSensorData> frames;
                lock (parser.SensorFramesComplete)
                {
                    frames = new List<HMFrameSensorData>(parser.SensorFramesComplete);
                    parser.SensorFramesComplete.Clear();
                }
                foreach (HMFrameSensorData frame in frames)
                    ApplyFrame(frame);
            }
        }

        private void ApplyFrame(HMFrameSensorData frame)
        {
            bool[] heard = new bool[SENSORS_PER_PAN];
            foreach (HMSensorDataGroup group in frame.Groups)
            {
                if (group is HMDataWsData)
                {
                    HMDataWsData ws = (HMDataWsData)group;
                    int i = ws.GetSensorNum();
                    sensors[i].SensorType = ws.GetSensorType();
                    ws.GetData(sensors, false);
                    sensors[i].batteryVoltage = ws.GetSensorBattery() * BATTERY_VOLTS_PER_COUNT;
                    sensors[i].signal = ws.GetSensorSignal();
                    heard[i] = true;
                }
                else if (group is HMDataHipModule)
                {
                    ((HMDataHipModule)group).GetTPMData(out internalBattery, out externalBattery, out chargingState, out powerSource);
                }
            }
            // A sensor missing from the frame is not heard, so its signal drops to 0.
            for (int i = 0; i < SENSORS_PER_PAN; i++)
                if (!heard[i])
                    sensors[i].signal = 0;
        }

        /// <summary>
        /// Sends a command and waits for the hub's answer with the same code. Only the write is
        /// serialised, so other commands get through while one waits.
        /// </summary>
        private HMReportCommandResponse SendCommand(byte command, byte[] payload, int timeout = COMMAND_TIMEOUT_MS)
        {
            byte[] report = new byte[REPORT_SIZE];
            byte[] data = new HMReportCommandResponse(command, 0, payload).Data;
            Array.Copy(data, report, data.Length);
            lock (answerSync)
                answers.Remove(command);
            lock (writeSync)
            {
                device.Write(report, 0, REPORT_SIZE);
                device.Flush();
            }
            DateTime until = DateTime.Now.AddMilliseconds(timeout);
            lock (answerSync)
            {
                while (!answers.ContainsKey(command))
                {
                    TimeSpan left = until - DateTime.Now;
                    if (!connected || left <= TimeSpan.Zero)
                        throw new IOException("The TPM did not answer command 0x" + command.ToString("X2"));
                    Monitor.Wait(answerSync, left);
                }
                HMReportCommandResponse answer = answers[command];
                answers.Remove(command);
                return answer;
            }
        }

        public bool IsConnected()
        {
            return connected;
        }

        public bool InMonitorMode()
        {
            return monitorMode;
        }

        public void StartMonitorMode()
        {
            SendCommand(CMD_SET_SYSTEM_MODE, new byte[] { SYSTEM_MODE_MONITOR });
            monitorMode = true;
        }

        public void StopMonitorMode()
        {
            SendCommand(CMD_SET_SYSTEM_MODE, new byte[] { SYSTEM_MODE_IDLE });
            monitorMode = false;
        }

        public void GetStatus(int i, out Sensor s)
        {
            s = sensors[i];
        }

        /// <summary>
        /// Returns null when the slot holds no sensor, neither paired nor live.
        /// </summary>
        public SensorInfo GetSensorInfo(int i)
        {
            if (sensorInfo[i].Serial == 0 && sensors[i].sensorID == 0)
                return null;
            return sensorInfo[i];
        }

        public uint GetSensorId(int i)
        {
            return sensors[i].sensorID;
        }

        public int GetSensorType(int i)
        {
            return sensors[i].SensorType;
        }

        public void GetTPMData(out byte internalBatteryPercent, out byte externalBatteryPercent, out byte charging, out byte source)
        {
            internalBatteryPercent = internalBattery;
            externalBatteryPercent = externalBattery;
            charging = chargingState;
            source = powerSource;
        }

        /// <summary>
        /// Waits until the hub pairs a sensor to the slot, or answers that it could not. On success
        /// the slot's live ID, firmware and type are the new sensor's.
        /// </summary>
        public bool PairSensor(byte sensorNumber, out uint id, out ushort fw, out byte sensorType)
        {
            byte slot;
            HMReportCommandResponse answer;
            id = 0;
            fw = 0;
            sensorType = (byte)TPMBaseTypes.ETpmType.TPM_NONE;
            try
            {
                answer = SendCommand(CMD_PAIR_SENSOR, new byte[] { sensorNumber }, PAIR_TIMEOUT_MS);
            }
            catch (IOException)
            {
                return false;
            }
            if (!answer.ParsePairSensor(out slot, out id, out fw, out sensorType))
                return false;

            // The hub moves a sensor paired in another slot to this one.
            for (int i = 0; i < SENSORS_PER_PAN; i++)
                if (sensors[i].sensorID == id)
                    sensors[i].sensorID = 0;
            sensors[slot].sensorID = id;
            sensors[slot].sensorFw = fw;
            sensors[slot].SensorType = sensorType;
            return true;
        }

        public void PairSensorAbort()
        {
            SendCommand(CMD_PAIR_SENSOR_ABORT, new byte[0]);
        }

        /// <summary>
        /// Flash record: little-endian UInt32 serial, UInt16 firmware, byte type, then a Single
        /// gain and an Int16 offset for each channel.
        /// </summary>
        private void ReadFlashSensorData(int i)
        {
            HMReportCommandResponse answer = SendCommand(CMD_READ_FLASH_SENSOR_DATA, new byte[] { (byte)i });
            BinaryReader br = new BinaryReader(new MemoryStream(answer.Data, 4, FLASH_RECORD_SIZE));
            SensorInfo si = new SensorInfo();
            si.Serial = br.ReadUInt32();
            si.Firmware = br.ReadUInt16();
            si.Type = br.ReadByte();
            for (int c = 0; c < EMG_PER_SENSOR; c++)
            {
                si.Gain[c] = br.ReadSingle();
                si.Offset[c] = br.ReadInt16();
                // As in SmartCache.Find, a calibration other than the defaults is a factory one.
                if (si.Gain[c] != 1 || si.Offset[c] != 0)
                    si.Factory = true;
            }
            sensorInfo[i] = si;
            sensors[i].sensorID = si.Serial;
            sensors[i].sensorFw = si.Firmware;
            sensors[i].SensorType = si.Type;
            UpdateGainAndOffset(i, si);
        }

        public void WriteFlashSensorData(int i)
        {
            SensorInfo si = sensorInfo[i];
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            bw.Write((byte)i);
            bw.Write(si.Serial);
            bw.Write(si.Firmware);
            bw.Write(si.Type);
            for (int c = 0; c < EMG_PER_SENSOR; c++)
            {
                bw.Write(si.Gain[c]);
                bw.Write(si.Offset[c]);
            }
            SendCommand(CMD_WRITE_FLASH_SENSOR_DATA, ms.ToArray());
        }

        public void UpdateGainAndOffset(int i, SensorInfo si)
        {
            for (int c = 0; c < EMG_PER_SENSOR; c++)
            {
                sensors[i].gain[c] = si.Gain[c];
                sensors[i].offset[c] = si.Offset[c];
            }
        }

        public void AllSensorsOff()
        {
            SendCommand(CMD_ALL_SENSORS_OFF, new byte[0]);
        }

        public byte[] GetDefaultFrequencySet()
        {
            byte f1, f2, f3, f4;
            SendCommand(CMD_GET_FREQS, new byte[0]).ParseGetFreqs(out f1, out f2, out f3, out f4);
            return new byte[] { f1, f2, f3, f4 };
        }

        public void SetFrequencySet(byte[] frequencies)
        {
            SendCommand(CMD_SET_FREQS, frequencies);
        }

        public void SetGatheringOptions(bool simulatedData, bool option2, bool rfTestMode, bool option4)
        {
            SendCommand(CMD_SET_DATA_GATHERING_OPTIONS, new byte[] {
                (byte)(simulatedData ? 1 : 0), (byte)(option2 ? 1 : 0), (byte)(rfTestMode ? 1 : 0), (byte)(option4 ? 1 : 0) });
        }

        public string GetFirmwareVersion()
        {
            string arm, dsp, msp;
            SendCommand(CMD_GET_FIRMWARE_VERSION, new byte[0]).ParseGetFirmwareVersion(out arm, out dsp, out msp);
            return "ARM " + arm + ", DSP " + dsp + ", MSP " + msp;
        }

        /// <summary>
        /// The hub's six serial bytes as 12 hex digits.
        /// </summary>
        public string GetSerialNumber()
        {
            byte[] data = SendCommand(CMD_GET_SERIAL_NUMBER, new byte[0]).Data;
            return BitConverter.ToString(data, 3, 6).Replace("-", "");
        }
    }
}
