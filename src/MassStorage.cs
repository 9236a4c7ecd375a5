using System;
using System.Runtime.InteropServices;

namespace TPMSupport
{
    /// <summary>
    /// Locks and unlocks the hub's mass-storage volume through the Windows volume-lock control
    /// codes, so nothing else writes to it while it is in use. Works on Windows only.
    /// </summary>
    public static class MassStorage
    {
        const uint FSCTL_LOCK_VOLUME = 0x00090018;
        const uint FSCTL_UNLOCK_VOLUME = 0x0009001C;

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool DeviceIoControl(IntPtr hDevice, uint dwIoControlCode, IntPtr lpInBuffer, uint nInBufferSize,
            IntPtr lpOutBuffer, uint nOutBufferSize, out uint lpBytesReturned, IntPtr lpOverlapped);

        public static bool LockVolume(TpmMassStorage volume)
        {
            uint returned;
            return DeviceIoControl(volume.Handle, FSCTL_LOCK_VOLUME, IntPtr.Zero, 0, IntPtr.Zero, 0, out returned, IntPtr.Zero);
        }

        public static bool UnlockVolume(TpmMassStorage volume)
        {
            uint returned;
            return DeviceIoControl(volume.Handle, FSCTL_UNLOCK_VOLUME, IntPtr.Zero, 0, IntPtr.Zero, 0, out returned, IntPtr.Zero);
        }
    }
}
