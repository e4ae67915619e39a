using System;
using System.Runtime.InteropServices;

namespace LargeFormatVisionProject
{
    /// <summary>
    /// 发给宿主的图片数据结构，与YMMemoryReceive中的YM_Image一致
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct YM_Image
    {
        /// <summary>
        /// Pack = 1 adds no padding, so field order and types must match the receiving side
        /// exactly.
        /// </summary>
        public IntPtr pBuffer;         // 像素指针
        public int width;              // 宽度
        public int height;             // 高度
        public int bps;                // 像素位数
        /// <summary>
        /// Default struct marshalling makes this bool a four-byte BOOL.
        /// </summary>
        public bool bCali;             // 是否校正过了
        public double xRes;            // X物理分辨率
        public double yRes;            // Y物理分辨率
        public double pt0X;            // 左上角物理坐标
        public double pt0Y;
        public double pt1X;            // 右下角物理坐标
        public double pt1Y;
    }
}
