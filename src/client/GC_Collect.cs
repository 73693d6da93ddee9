/*
 * Forces a full garbage collection and, on Windows NT platforms, asks the OS to trim the process
 * working set.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace client
{
    public class GC_Collect
    {
        /// <summary>
        /// 释放内存
        /// </summary>
        public static void ClearMemory()
        {
            GC.Collect();
            // Blocks until the finalizers queued by the collection above have finished.
            GC.WaitForPendingFinalizers();
            // The kernel32 call is made only on Win32NT, because other platforms do not provide
            // it.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, (IntPtr)(-1), (IntPtr)(-1));
            }
        }

        /// <summary>
        /// 设置进程工作集的大小。
        /// </summary>
        /// <param name="process">进程句柄</param>
        /// <param name="minSize">工作集的最小值，与最大值均为-1时尽可能将页移出工作集.</param>
        /// <param name="maxSize">工作集的最大值，与最小值均为-1时尽可能将页移出工作集.</param>
        [DllImport("kernel32.dll")]
        public static extern int SetProcessWorkingSetSize(IntPtr process, IntPtr minSize, IntPtr maxSize);
    }
}
