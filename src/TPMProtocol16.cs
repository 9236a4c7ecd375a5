/*
 * Defines enums naming message direction, command status, report data type and a TPM type.
 */
using System.IO.Ports;
using Microsoft.Win32;

namespace TPMSupport
{
    public enum EDirection { RECV, SENT };
    public enum EStatus { COMPLETE, IN_PROGRESS, BAD_COMMAND, BAD_DATA, DISABLED, CANNOT_PERFORM, NOT_IMPLEMENTED };
    /// <summary>
    /// Numbered from 1, so a default zero matches no member.
    /// </summary>
    public enum EReportDataType { REPORT_DATATYPE_START_FRAME = 1 };

    public class TPMBaseTypes
    {
        public enum ETpmType { TPM_NONE = 0x1F };
    }

}
