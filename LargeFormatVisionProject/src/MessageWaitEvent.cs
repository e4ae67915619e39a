using System;
using System.Threading;
using System.Windows.Forms;

namespace LargeFormatVisionProject
{
    /// <summary>
    /// 手动复位事件：在STA线程上等待时继续处理窗口消息（如Windows的STA线程等待时处理发来的消息），
    /// 使匹配进程在等待期间发来的应答（WM_SendLoadByte）能够送达
    /// </summary>
    public class MessageWaitEvent : EventWaitHandle
    {
        public MessageWaitEvent(bool initialState)
            : base(initialState, EventResetMode.ManualReset)
        {
        }

        public override bool WaitOne(int millisecondsTimeout)
        {
            // Non-STA threads need no message pumping and use the plain wait.
            if (Thread.CurrentThread.GetApartmentState() != ApartmentState.STA)
            {
                return base.WaitOne(millisecondsTimeout);
            }
            int start = Environment.TickCount;
            // Waits in 10 ms slices with DoEvents between them, so the timeout can overshoot by up
            // to a slice plus the time spent handling messages.
            while (!base.WaitOne(10))
            {
                if (Environment.TickCount - start >= millisecondsTimeout)
                {
                    return false;
                }
                Application.DoEvents();
            }
            return true;
        }
    }
}
