/*
 * Tests drive a TPM object against a stub HubDevice, in which sensors sit in numbered Slots or in
 * the InReach list and Flash can be shared between hubs. Each test sets up the stub first and then
 * builds the TPM, checking what that TPM reports. A Sensor read through GetStatus changes after
 * the call returns, so the tests wait on it with Hub.Until instead of reading it once.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Stubs;
using TPMSupport;
using Xunit;

public class TpmTests
{
    [Fact]
    public void FramesUpdateTheStatusOfSensorsAndHub()
    {
        HubDevice hub = new HubDevice { InternalBattery = 55, ExternalBattery = 20, Charging = 2, PowerSource = 2 };
        // The sensor is placed in slot 3 before the TPM is built, and its id is asserted straight
        // after construction.
        Hub.Paired(hub, 3, Hub.Sensor(1201, signal: 87, volts: 3.8, type: 4));
        TPM tpm = new TPM(hub);
        Assert.Equal(1201u, tpm.GetSensorId(3));
        Assert.Equal(1201u, tpm.sensorInfo[3].Serial);
        // Slot 4 was never filled, so no info is expected for it.
        Assert.Null(tpm.GetSensorInfo(4));

        Sensor s;
        tpm.GetStatus(3, out s);
        // The signal value arrives after GetStatus returns, hence the wait.
        Hub.Until(() => s.signal.Value == 87);
        Assert.Equal(3.8, s.batteryVoltage, 3);
        Assert.True(s.selfTestPassed);
        Assert.Equal(4, tpm.GetSensorType(3));
        byte intBatt, extBatt, charging, source;
        tpm.GetTPMData(out intBatt, out extBatt, out charging, out source);
        Assert.Equal(new byte[] { 55, 20, 2, 2 }, new[] { intBatt, extBatt, charging, source });

        // A sensor that is no longer heard drops to no signal.
        hub.Slots[3] = null;
        Hub.Until(() => s.signal.Value == 0);

        hub.Dispose();
        // Disposing the stub hub is expected to end the TPM connection.
        Hub.Until(() => !tpm.IsConnected());
    }

    [Fact]
    public void PairSensorTakesTheSensorInReachAndFlashKeepsIt()
    {
        HubDevice hub = new HubDevice();
        hub.InReach.Add(Hub.Sensor(1201, fwLow: 10, type: 11));
        TPM tpm = new TPM(hub);
        // The in-reach sensor starts in slot 2, and PairSensor(5) is expected to move it to slot 5
        // and clear slot 2.
        Hub.Paired(hub, 2, hub.InReach[0]);

        uint id;
        ushort fw;
        byte type;
        Assert.True(tpm.PairSensor(5, out id, out fw, out type));
        Assert.Equal(1201u, id);
        Assert.Equal(0x3010, fw);
        Assert.Equal(11, type);
        Assert.Equal(1201u, tpm.GetSensorId(5));
        Assert.Same(hub.InReach[0], hub.Slots[5]);
        Assert.Null(hub.Slots[2]);

        tpm.sensorInfo[5] = new SensorInfo { Serial = id, Firmware = fw, Type = type };
        tpm.sensorInfo[5].Gain[2] = 1.5f;
        tpm.sensorInfo[5].Offset[2] = -7;
        tpm.WriteFlashSensorData(5);
        // A new TPM that shares only the Flash must read back the values written to slot 5, with
        // Factory set.
        TPM again = new TPM(new HubDevice { Flash = hub.Flash });
        Assert.Equal(1201u, again.GetSensorId(5));
        Assert.Equal(0x3010, again.sensorInfo[5].Firmware);
        Assert.Equal(1.5f, again.sensorInfo[5].Gain[2]);
        Assert.Equal(-7, again.sensorInfo[5].Offset[2]);
        Assert.True(again.sensorInfo[5].Factory);
        Sensor s;
        again.GetStatus(5, out s);
        Assert.Equal(1.5f, s.gain[2]);
    }

    [Fact]
    public void PairSensorAbortEndsAWaitingPairingWhileStatusStaysAvailable()
    {
        HubDevice hub = new HubDevice();
        hub.InReach.Add(Hub.Sensor(1201));
        TPM tpm = new TPM(hub);
        tpm.StopMonitorMode();
        bool paired = true;
        uint id;
        ushort fw;
        byte type;
        // PairSensor runs on its own thread because the test expects it to still be waiting after
        // the pause.
        Thread pairing = new Thread(() => paired = tpm.PairSensor(0, out id, out fw, out type));
        pairing.Start();
        Thread.Sleep(300);

        Stopwatch sw = Stopwatch.StartNew();
        Assert.False(tpm.InMonitorMode());
        Sensor s;
        // GetStatus is still expected to answer while pairing is pending.
        tpm.GetStatus(0, out s);
        tpm.PairSensorAbort();
        Assert.True(pairing.Join(1000));
        // The abort must release the waiting pairing within a second, leaving slot 0 empty.
        Assert.True(sw.ElapsedMilliseconds < 1000);
        Assert.False(paired);
        Assert.Equal(0u, tpm.GetSensorId(0));
        Assert.Null(hub.Slots[0]);
    }
}
