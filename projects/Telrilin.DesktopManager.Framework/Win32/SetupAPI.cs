/*
 * Declares the setupapi.dll entry point SetupCopyOEMInf so managed code can call it, together with
 * enums for the source media type and the copy style passed to it. The call returns the Win32 BOOL
 * result as a bool.
 */
using System.Runtime.InteropServices;
namespace Win32
{
    public class SetupApi
    {
        // Constants for the flags
        public enum OemSourceMediaType : int
        {
            SPOST_NONE = 0x00,
            SPOST_PATH = 0x01,
            SPOST_URL = 0x02,
            SPOST_MAX = 0x03,
        }

        /// <summary>
        /// These values are bit flags meant to be combined with bitwise OR, but the enum has no
        /// Flags attribute.
        /// </summary>
        public enum OemCopyStyle : int
        {
            SP_COPY_DELETESOURCE = 0x00000001,
            SP_COPY_REPLACEONLY = 0x00000002,
            SP_COPY_NEWER = 0x00000004,
            /// <summary>
            /// Shares the value 0x4 with SP_COPY_NEWER, so both names denote the same flag.
            /// </summary>
            SP_COPY_NEWER_OR_SAME = 0x00000004,
            SP_COPY_NOOVERWRITE = 0x00000008,
            SP_COPY_NODECOMP = 0x00000010,
            SP_COPY_LANGUAGEAWARE = 0x00000020,
            SP_COPY_SOURCE_ABSOLUTE = 0x00000040,
            SP_COPY_SOURCEPATH_ABSOLUTE = 0x00000080,
            SP_COPY_IN_USE_NEEDS_REBOOT = 0x00000100,
            SP_COPY_FORCE_IN_USE = 0x00000200,
            SP_COPY_NOSKIP = 0x00000400,
            SP_FLAG_CABINETCONTINUATION = 0x00000800,
            SP_COPY_FORCE_NOOVERWRITE = 0x00001000,
            SP_COPY_FORCE_NEWER = 0x00002000,
            SP_COPY_WARNIFSKIP = 0x00004000,
            SP_COPY_NOBROWSE = 0x00008000,
            SP_COPY_NEWER_ONLY = 0x00010000,
            SP_COPY_SOURCE_SIS_MASTER = 0x00020000,
            SP_COPY_OEMINF_CATALOG_ONLY = 0x00040000,
            SP_COPY_REPLACE_BOOT_FILE = 0x00080000,
            SP_COPY_NOPRUNE = 0x00100000,
        }

        /// <summary>
        /// No CharSet is given, so the strings are marshalled as ANSI. RequiredSize is passed by
        /// reference and receives the size reported by the call. DestinationInfFileNameSize
        /// describes the DestinationInfFileName buffer.
        /// </summary>
        [DllImport("setupapi.dll", EntryPoint = "SetupCopyOEMInf")]
        public static extern bool SetupCopyOEMInf(
            string SourceInfFileName,
            string OEMSourceMediaLocation,
            OemSourceMediaType OEMSourceMediaType,
            OemCopyStyle CopyStyle,
            string DestinationInfFileName,
            int DestinationInfFileNameSize,
            ref int RequiredSize,
            string DestinationInfFileNameComponent);
    }
}
