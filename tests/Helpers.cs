using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Stubs;
using TPMSupport;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Hub
{
    /// <summary>
    /// Points the user's application data (settings and calibration cache) at a fresh folder.
    /// </summary>
    public static string UseTempAppData()
    {
        string dir = Path.Combine(Path.GetTempPath(), "tpm-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
        return dir;
    }

    public static HubDevice.StandInSensor Sensor(uint serial, byte signal = 92, double volts = 4.0, byte fwLow = 8, byte type = 2)
    {
        return new HubDevice.StandInSensor { Serial = serial, FirmwareHigh = 30, FirmwareLow = fwLow, Type = type, Signal = signal, BatteryVolts = volts };
    }

    /// <summary>
    /// Pairs the sensor to the slot in the hub, with its flash record, as an earlier session left it.
    /// </summary>
    public static void Paired(HubDevice hub, int slot, HubDevice.StandInSensor s)
    {
        hub.Slots[slot] = s;
        BitConverter.GetBytes(s.Serial).CopyTo(hub.Flash[slot], 0);
        ushort fw = (ushort)(Convert.ToUInt16(s.FirmwareHigh.ToString(), 16) << 8 | Convert.ToUInt16(s.FirmwareLow.ToString(), 16));
        BitConverter.GetBytes(fw).CopyTo(hub.Flash[slot], 4);
        hub.Flash[slot][6] = s.Type;
    }

    public static uint FlashSerial(HubDevice hub, int slot)
    {
        return BitConverter.ToUInt32(hub.Flash[slot], 0);
    }

    /// <summary>
    /// Pumps the message loop until the condition holds, and fails after the timeout.
    /// </summary>
    public static void Until(Func<bool> condition, int ms = 5000)
    {
        DateTime end = DateTime.Now.AddMilliseconds(ms);
        while (!condition() && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
        Assert.True(condition(), "timed out");
    }

    public static T Find<T>(Control parent, string name) where T : Control
    {
        return (T)parent.Controls.Find(name, true)[0];
    }

    public static string ToolTip(SensorStatus tile)
    {
        ToolTip tip = (ToolTip)typeof(SensorStatus).GetField("toolTipSensorInfo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tile);
        return tip.GetToolTip(tile);
    }
}

/// <summary>
/// Answers the modal dialogs as a user would: each step waits for a form of the named type and
/// acts on it; message boxes are read and closed.
/// </summary>
class Dialogs : IDisposable
{
    readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
    readonly Queue<KeyValuePair<string, Action<Form>>> steps = new Queue<KeyValuePair<string, Action<Form>>>();
    readonly DateTime start;
    public readonly List<string> Messages = new List<string>();

    public Dialogs(int delay = 0)
    {
        start = DateTime.Now.AddMilliseconds(delay);
        timer.Tick += Tick;
        timer.Start();
    }

    public Dialogs Then(string form, Action<Form> act)
    {
        steps.Enqueue(new KeyValuePair<string, Action<Form>>(form, act));
        return this;
    }

    public Dialogs Click(string form, string button)
    {
        return Then(form, f => Hub.Find<Button>(f, button).PerformClick());
    }

    public Dialogs Message(string answer = "OK")
    {
        return Then("MessageBoxForm", f =>
        {
            Messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
            f.Controls.OfType<Button>().First(b => b.Text == answer).PerformClick();
        });
    }

    public Dialogs FactoryCode(string code)
    {
        return Click("PairComplete", "FactoryCalibration").Then("FactoryInfoDlg", f =>
        {
            ((FactoryInfoDlg)f).CalibrationString.Text = code;
            Hub.Find<Button>(f, "OK").PerformClick();
        });
    }

    void Tick(object sender, EventArgs e)
    {
        if (steps.Count == 0 || DateTime.Now < start)
            return;
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            if (f.Visible && f.GetType().Name == steps.Peek().Key)
            {
                // Acted on outside the tick, so a dialog the action opens leaves this timer running.
                Action<Form> act = steps.Dequeue().Value;
                f.BeginInvoke(new MethodInvoker(() => act(f)));
                return;
            }
    }

    public void Dispose()
    {
        timer.Dispose();
    }
}
