using System;
using System.Runtime.InteropServices;

namespace RenveBex
{
    /// <summary>
    /// 共享内存：按名称创建或打开一块内存映射，供多个进程读写
    /// </summary>
    public class ShareMemory
    {
        [DllImport("kernel32", EntryPoint = "CreateFileMapping", SetLastError = true)]
        private static extern IntPtr CreateFileMapping(IntPtr hFile, IntPtr lpAttributes, uint flProtect, uint dwMaxSizeHigh, uint dwMaxSizeLow, string lpName);

        [DllImport("kernel32", EntryPoint = "MapViewOfFile", SetLastError = true)]
        private static extern IntPtr MapViewOfFile(IntPtr hFileMapping, uint dwDesiredAccess, uint dwFileOffsetHigh, uint dwFileOffsetLow, UIntPtr dwNumberOfBytesToMap);

        [DllImport("kernel32", EntryPoint = "CloseHandle", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        private const uint PAGE_READWRITE = 0x04;
        private const uint FILE_MAP_ALL_ACCESS = 0x000F001F;
        private static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

        private IntPtr m_hSharedMemoryFile = IntPtr.Zero;   // 映射句柄，对象存在期间保持打开
        private IntPtr m_pwData = IntPtr.Zero;
        private int m_MemSize = 0;

        /// <summary>
        /// 初始化共享内存：名称已存在则打开，否则创建；成功返回0
        /// </summary>
        public int Init(string strName, int lngSize)
        {
            if (string.IsNullOrEmpty(strName) || lngSize <= 0) return 1;
            // INVALID_HANDLE_VALUE backs the mapping with the paging file instead of a disk file.
            // If the name already exists, Windows opens that mapping rather than creating a new
            // one.
            IntPtr hMap = CreateFileMapping(INVALID_HANDLE_VALUE, IntPtr.Zero, PAGE_READWRITE, 0, (uint)lngSize, strName);
            if (hMap == IntPtr.Zero) return 2;
            IntPtr pData = MapViewOfFile(hMap, FILE_MAP_ALL_ACCESS, 0, 0, (UIntPtr)(uint)lngSize);
            if (pData == IntPtr.Zero)
            {
                // Close the mapping handle when the view fails, so a failed Init holds no handle.
                CloseHandle(hMap);
                return 3;
            }
            // Fields are set only after both calls succeed, so a failed Init leaves them
            // unchanged.
            m_hSharedMemoryFile = hMap;
            m_pwData = pData;
            m_MemSize = lngSize;
            return 0;
        }

        /// <summary>
        /// 读数据：从共享内存的lngAddr处读lngSize字节到bytData
        /// </summary>
        public void Read(ref byte[] bytData, int lngAddr, int lngSize)
        {
            CheckRange(bytData, lngAddr, lngSize);
            Marshal.Copy(m_pwData + lngAddr, bytData, 0, lngSize);
        }

        /// <summary>
        /// 写数据：把bytData的前lngSize字节写到共享内存的lngAddr处
        /// </summary>
        public void Write(byte[] bytData, int lngAddr, int lngSize)
        {
            CheckRange(bytData, lngAddr, lngSize);
            Marshal.Copy(bytData, 0, m_pwData + lngAddr, lngSize);
        }

        private void CheckRange(byte[] bytData, int lngAddr, int lngSize)
        {
            // A zero view pointer means Init has not yet succeeded.
            if (m_pwData == IntPtr.Zero) throw new InvalidOperationException("共享内存未初始化");
            if (bytData == null) throw new ArgumentNullException("bytData");
            // Widening to long keeps lngAddr + lngSize from wrapping: with 2147483000 + 1000, int
            // arithmetic wraps negative and would pass the check.
            if (lngAddr < 0 || lngSize < 0 || lngSize > bytData.Length || (long)lngAddr + lngSize > m_MemSize)
                throw new ArgumentOutOfRangeException("lngSize", "超出共享内存或数组范围: " + lngAddr + "+" + lngSize + " / " + m_MemSize);
        }
    }
}
