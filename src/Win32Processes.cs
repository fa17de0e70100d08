/*
 * Opens a Restart Manager session, registers the one path and asks RmGetList for the processes
 * that use it. It grows the array until the list fits, then maps each process id to a Process.
 * Once a session has started, the finally block ends it on every path out. Any failing call yields
 * an empty list, so an empty result means either no holder or no answer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace MK.Tools
{
    /// <summary>
    /// Finds the processes that hold a file open, through the Windows Restart Manager (rstrtmgr.dll).
    /// </summary>
    public static class Win32Processes
    {
        /// <summary>
        /// The Windows error that RmGetList returns when the array passed is too small.
        /// </summary>
        private const int ERROR_MORE_DATA = 234;
        /// <summary>
        /// The session key's length in characters; the buffer adds one for the terminating null.
        /// </summary>
        private const int CCH_RM_SESSION_KEY = 32;
        private const int CCH_RM_MAX_APP_NAME = 255;
        private const int CCH_RM_MAX_SVC_NAME = 63;

        /// <summary>
        /// Field order and types must match the native structures byte for byte, or every later
        /// field is read from the wrong offset.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct RM_UNIQUE_PROCESS
        {
            public int dwProcessId;
            public System.Runtime.InteropServices.ComTypes.FILETIME ProcessStartTime;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct RM_PROCESS_INFO
        {
            public RM_UNIQUE_PROCESS Process;
            /// <summary>
            /// ByValTStr embeds a fixed-width UTF-16 array in the struct; the +1 leaves room for
            /// the terminating null.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCH_RM_MAX_APP_NAME + 1)]
            public string strAppName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCH_RM_MAX_SVC_NAME + 1)]
            public string strServiceShortName;
            public int ApplicationType;
            public uint AppStatus;
            public uint TSSessionId;
            /// <summary>
            /// Marshalled as a 4-byte Win32 BOOL rather than a 1-byte bool.
            /// </summary>
            [MarshalAs(UnmanagedType.Bool)]
            public bool bRestartable;
        }

        [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
        private static extern int RmStartSession(out uint pSessionHandle, int dwSessionFlags, StringBuilder strSessionKey);

        [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
        private static extern int RmRegisterResources(uint dwSessionHandle, uint nFiles, string[] rgsFileNames, uint nApplications, RM_UNIQUE_PROCESS[] rgApplications, uint nServices, string[] rgsServiceNames);

        [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
        private static extern int RmGetList(uint dwSessionHandle, out uint pnProcInfoNeeded, ref uint pnProcInfo, [In, Out] RM_PROCESS_INFO[] rgAffectedApps, out uint lpdwRebootReasons);

        [DllImport("rstrtmgr.dll")]
        private static extern int RmEndSession(uint dwSessionHandle);

        /// <summary>
        /// Lists the running processes that hold the file open;
        /// none when the Restart Manager can't tell.
        /// </summary>
        public static List<Process> GetProcessesLockingFile(string path)
        {
            List<Process> processes = new List<Process>();
            uint handle;
            StringBuilder key = new StringBuilder(CCH_RM_SESSION_KEY + 1);
            // A non-zero result means no session exists, so nothing needs ending and the method
            // returns before the try.
            if (RmStartSession(out handle, 0, key) != 0)
            {
                return processes;
            }
            try
            {
                if (RmRegisterResources(handle, 1, new string[] { path }, 0, null, 0, null) != 0)
                {
                    return processes;
                }
                uint needed;
                uint count = 0;
                uint reasons;
                // The first call passes an empty array and a count of 0. It returns 0 when no
                // process holds the file, or ERROR_MORE_DATA with the required size in needed.
                RM_PROCESS_INFO[] infos = new RM_PROCESS_INFO[0];
                int result = RmGetList(handle, out needed, ref count, infos, out reasons);
                // The list can grow between calls. Example: needed is 2, so an array of 2 is
                // passed; if a third process opens the file meanwhile, the call answers
                // ERROR_MORE_DATA again with needed 3.
                while (result == ERROR_MORE_DATA)
                {
                    infos = new RM_PROCESS_INFO[needed];
                    count = needed;
                    result = RmGetList(handle, out needed, ref count, infos, out reasons);
                }
                if (result != 0)
                {
                    return processes;
                }
                // After a successful call, count holds the number of entries actually filled in.
                for (int i = 0; i < count; i++)
                {
                    try
                    {
                        // GetProcessById throws ArgumentException for a process that has exited
                        // since the list was made; that entry is skipped.
                        processes.Add(Process.GetProcessById(infos[i].Process.dwProcessId));
                    }
                    catch (ArgumentException) { }
                }
            }
            finally
            {
                // Runs on the early returns inside the try as well.
                RmEndSession(handle);
            }
            return processes;
        }
    }
}
