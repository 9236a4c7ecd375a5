// Stand-in for the host application's Base library (messages and warnings), which is not part of
// this project. Only the members that TPMSupport calls are here.
using System;
using System.Media;

namespace Base
{
    public enum EMessageSeverity { Warning };

    /// <summary>
    /// The host's message output; here every message is written to the console.
    /// </summary>
    public class Sysout
    {
        static readonly Sysout instance = new Sysout();

        public static Sysout Get()
        {
            return instance;
        }

        public void DisplayUserMessage(EMessageSeverity severity, string message)
        {
            Console.WriteLine(severity + ": " + message);
        }
    }

    /// <summary>
    /// Warns the user of a sensor condition. The callback is asked first, and the warning is given
    /// only while it still returns true; a sound goes with it when audible warnings are on.
    /// </summary>
    public class ErrorConditionWarning
    {
        public delegate bool WarnCallback();

        static bool audibleWarnings = false;

        public static void SetAudibleWarnings(bool audible)
        {
            audibleWarnings = audible;
        }

        public static void WarnLowBattery(WarnCallback stillTrue)
        {
            Warn("Sensor battery is low", stillTrue);
        }

        public static void WarnLowSignal(WarnCallback stillTrue)
        {
            Warn("Sensor signal is low", stillTrue);
        }

        public static void WarnSelfCheck(WarnCallback stillTrue)
        {
            Warn("Sensor failed its self check", stillTrue);
        }

        static void Warn(string message, WarnCallback stillTrue)
        {
            if (!stillTrue())
                return;
            Sysout.Get().DisplayUserMessage(EMessageSeverity.Warning, message);
            if (audibleWarnings)
                SystemSounds.Exclamation.Play();
        }
    }
}
