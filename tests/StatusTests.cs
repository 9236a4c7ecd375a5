/*
 * Checks the status display against a HubDevice: the Status window's StatusControl tiles, the
 * small overlay, each SensorStatus tooltip and the ConfigCheck dialog. Values reach the tiles only
 * after the refresh timer polls the TPM, so each check waits with Hub.Until, which pumps the
 * message loop. Slot n in the hub is tile n + 1.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Stubs;
using TPMSupport;
using Xunit;

public class StatusTests
{
    [Fact]
    public void StatusWindowShowsTilesHubPanelAndMode()
    {
        HubDevice hub = new HubDevice();
        // Paired with the asserts below: signals 96, 91, 81, 71 and 70 give bars 0 to 4, and 4.1,
        // 3.95, 3.8, 3.65 and 3.6 V give battery bars 0 to 4.
        byte[] signals = { 96, 91, 81, 71, 70 };
        double[] volts = { 4.1, 3.95, 3.8, 3.65, 3.6 };
        for (int i = 0; i < 5; i++)
            Hub.Paired(hub, i, Hub.Sensor((uint)(1200 + i), signals[i], volts[i], type: (byte)i));
        TPM tpm = new TPM(hub);
        Status status = new Status(tpm);
        status.Show();
        SensorStatus[] tiles = status.MainControl.SensorStatus;

        // Waits until a poll has reached the first tile.
        Hub.Until(() => tiles[0].SignalBar == 0, 3000);
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, tiles.Take(5).Select(t => t.SignalBar));
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, tiles.Take(5).Select(t => t.BattBar));
        // Only the tile at signal 70 shows LED colour 1.
        Assert.Equal(new[] { 0, 0, 0, 0, 1 }, tiles.Take(5).Select(t => t.LedColor));
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, tiles.Take(5).Select(t => t.SensorType));
        // Tile 2 holds sensor 1201 with firmware bytes 30 and 8, shown as SID-1201 firmware 30-08.
        Assert.Equal("Current sensor: SID-1201 firmware 30-08", Hub.ToolTip(tiles[1]));
        Assert.Equal("No sensor", Hub.ToolTip(tiles[5]));
        Assert.Equal(80, Hub.Find<TPMBatteryControl>(status, "InternalBattery").Percent);
        Assert.False(Hub.Find<TPMBatteryControl>(status, "ExternalBattery").Visible);
        Assert.True(Hub.Find<TPMBatteryControl>(status, "InternalBattery").Visible);
        // The window's single label shows whether data gathering is running.
        Label running = status.Controls.OfType<Label>().Single();
        Assert.Equal("Stopped", running.Text);
        Assert.True(Hub.Find<Button>(status, "SensorsOff").Enabled);

        // The small overlay shows the same status, then fades and closes by itself.
        SmallStatusDialog small = new SmallStatusDialog(status.MainControl);
        small.Show();
        small.Refresh();
        Assert.Equal(80, Hub.Find<TPMBatteryControl>(small, "InternalBattery").Percent);
        Hub.Until(() => small.IsDisposed, 4000);

        // Sensors Off drops every tile to no signal.
        status.MainControl.SensorsOff_Click(null, EventArgs.Empty);
        Hub.Until(() => tiles.All(t => t.SignalBar == 4 && t.LedColor == 1), 3000);

        // Leaving monitor mode shows Running and disables Sensors Off.
        tpm.StopMonitorMode();
        Hub.Until(() => running.Text == "Running", 3000);
        Assert.False(Hub.Find<Button>(status, "SensorsOff").Enabled);

        // Closing by the user hides the window; an application exit closes it and stops the timer.
        status.Close();
        Assert.False(status.Visible);
        Application.Exit();
        Application.DoEvents();
        Assert.True(status.IsDisposed);
        Assert.False(status.MainControl.RefreshTimer.Enabled);
    }

    [Fact]
    public void TileSaysWhenTheSensorDoesNotMatchTheLastPairedOne()
    {
        HubDevice hub = new HubDevice();
        Hub.Paired(hub, 0, Hub.Sensor(1201));
        hub.Slots[1] = Hub.Sensor(1301);
        hub.Slots[2] = Hub.Sensor(1302, signal: 70);
        // The sensor in reach, 1300, is what slot 0 pairs with now, while flash still holds 1201
        // for that slot.
        hub.InReach.Add(Hub.Sensor(1300, fwLow: 7));
        TPM tpm = new TPM(hub);
        uint id;
        ushort fw;
        byte type;
        Assert.True(tpm.PairSensor(0, out id, out fw, out type));
        StatusControl sc = new StatusControl { tpm = tpm };
        sc.Start();

        // A mismatch shows LED colour 2 with both bars at 4 and a three-line tooltip naming both
        // sensors.
        Hub.Until(() => sc.SensorStatus[0].LedColor == 2 && sc.SensorStatus[1].LedColor == 2, 4000);
        Assert.Equal(4, sc.SensorStatus[0].SignalBar);
        Assert.Equal(4, sc.SensorStatus[0].BattBar);
        string[] lines = Hub.ToolTip(sc.SensorStatus[0]).Split(new[] { Environment.NewLine }, StringSplitOptions.None);
        Assert.Equal(new[] { "Current sensor does not match last paired sensor.  Re-pair the sensor.",
            "Current sensor: SID-1300 firmware 30-07", "Last paired sensor: SID-1201 firmware 30-08" }, lines);
        // Slot 1 has a sensor but no flash record.
        Assert.EndsWith("Last paired sensor: none", Hub.ToolTip(sc.SensorStatus[1]));
        // At signal 70 or less the normal display stays.
        Assert.Equal(1, sc.SensorStatus[2].LedColor);
        Assert.Equal("No sensor", Hub.ToolTip(sc.SensorStatus[2]));
        sc.Stop();
    }

    [Fact]
    public void ConfigCheckShowsEachNeededSlotAndClosesWhenAllArePresent()
    {
        HubDevice hub = new HubDevice();
        Hub.Paired(hub, 1, Hub.Sensor(1202, signal: 65));
        Hub.Paired(hub, 2, Hub.Sensor(1203, signal: 92));
        TPM tpm = new TPM(hub);
        tpm.channelMask = new bool[8 * TPM.EMG_PER_SENSOR];
        // Channels 0, 5 and 11 are expected to mark the first three slots as needed.
        tpm.channelMask[0] = tpm.channelMask[5] = tpm.channelMask[11] = true;
        Sensor s;
        tpm.GetStatus(2, out s);
        // Waits until slot 2's signal has been read, so the dialog sees that sensor as connected.
        Hub.Until(() => s.signal.Value == 92);

        ConfigCheck check = new ConfigCheck(tpm);
        Assert.False(check.AllSensorsPresent());
        // Each control's Tag is its 1-based slot number as text.
        int[] states = Enumerable.Range(1, 16).Select(n => check.Controls.OfType<SensorConnectControl>().Single(c => (string)c.Tag == n.ToString()).DisplayState).ToArray();
        Assert.Equal(new[] { SensorConnectControl.States.NoSensor, SensorConnectControl.States.OutOfRange, SensorConnectControl.States.Connected, SensorConnectControl.States.Off }, states.Take(4));
        Assert.All(states.Skip(4), st => Assert.Equal(SensorConnectControl.States.Off, st));

        tpm.channelMask = new bool[16 * TPM.EMG_PER_SENSOR];
        tpm.channelMask[8] = true;
        // Only channel 8, in a slot that is present, is needed, so the dialog closes itself with
        // OK before the cancel click, delayed 5 s, can act.
        using (new Dialogs(5000).Click("ConfigCheck", "cancelTest"))
            Assert.Equal(DialogResult.OK, new ConfigCheck(tpm).ShowDialog());
        // Channel 0 needs the empty first slot, so the dialog stays open until cancelled, or until
        // Continue closes it with OK.
        tpm.channelMask[0] = true;
        using (new Dialogs().Click("ConfigCheck", "cancelTest"))
            Assert.Equal(DialogResult.Cancel, new ConfigCheck(tpm).ShowDialog());
        using (new Dialogs().Click("ConfigCheck", "continueButton"))
            Assert.Equal(DialogResult.OK, new ConfigCheck(tpm).ShowDialog());
    }
}
