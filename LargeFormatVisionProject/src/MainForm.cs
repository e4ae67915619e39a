namespace LargeFormatVisionProject
{
    /// <summary>
    /// 宿主程序的机型定义
    /// </summary>
    public static class MainForm
    {
        public const int APP_ScannerCali = 2;   //振镜标定机型
    }
}
