/*
 * Handles the context menus of preview windows 7 to 9, and the host-facing entry points for edge
 * extraction, matching, photo capture and template data. A menu click either enlarges one preview
 * into the 330x265 first-row slot, moves the enlargement to a neighbouring window, marks a
 * template as selected, or deletes a template and rewrites the template file. The capture,
 * extraction and matching entry points do no work themselves: some first check calibration data
 * and CheckThreadIsBusy, and each then raises one of the shared flags TakePhotoFlag,
 * GetContourFlag, AutoGetContourFlag, IsMatchStart, IsAutoMatchStart or IsMatchStart2.
 * GetContourRunning is a polling loop that consumes the two contour flags. It requests a photo,
 * waits on TakePhotoOver, runs GetContour and reports each stage to the main window with
 * SendMessage. Extracted points stay in flat lists, with per-group sizes in IdxPointsNum, until
 * GetContourResult reads the last group and clears them.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using HalconDotNet;
using MvCamCtrl.NET;
using RenveBex;
using InteractiveROI;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Xml.Serialization;


namespace LargeFormatVisionProject
{
    public partial class FrmMain
    {

        /// <summary>
        /// Context-menu handler shared by all items of preview window 7, chosen by the item's Name.
        /// Nothing happens unless at least 7 templates exist, so that the seventh preview slot holds one.
        /// </summary>
        private void 激活ToolStripMenuItem7_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (ModelParamArray.Count < 7)
            {
                return;
            }

            // The cast expects the sender to be a ToolStripMenuItem, and each branch below
            // compares its Name, so an item whose Name matches no branch does nothing.
            ToolStripMenuItem ToolStripMenuItemSender = (ToolStripMenuItem)eventSender;

            if (ToolStripMenuItemSender.Name == "激活ToolStripMenuItem7")
            {
                // Enlarging moves the label and window to the first-row y position and gives the
                // window the large 330x265 size; BringToFront keeps both above the small previews
                // they now overlap.
                labN7.Location = new Point(11, nFirstRowWinC); //一行两列布局
                hWindowC7.Location = new Point(10, nFirstRowWinC); //一行两列布局
                hWindowC7.Width = 330;  //一行两列布局
                hWindowC7.Height = 265; //一行两列布局
                ControlPreDis(6);
                hWindowC7.BringToFront();
                labN7.BringToFront();
                // Previous/next items are shown only while this window is enlarged; the return,
                // previous, next and delete branches hide them again.
                上一个ToolStripMenuItem7.Visible = true;
                下一个ToolStripMenuItem7.Visible = true;
            }
            else if (ToolStripMenuItemSender.Name == "选择ToolStripMenuItem7")
            {
                // IsSelected is zero-based, so window 7 uses index 6; a red label means selected
                // and a blue label means not selected, and the flag and colour are always changed
                // together.
                IsSelected[6] = true;
                labN7.ForeColor = Color.Red;
            }
            else if (ToolStripMenuItemSender.Name == "取消选择ToolStripMenuItem7")
            {
                IsSelected[6] = false;
                labN7.ForeColor = Color.Blue;
            }
            else if (ToolStripMenuItemSender.Name == "返回预览toolStripMenuItem7")
            {
                // Return puts window 7 back into its small 107x84 cell at x 10 (label at x 11) in
                // the third row, the same place AllReturnPreview uses for slot 6.
                labN7.Location = new Point(11, nThirdRowWinC); //一行两列布局
                hWindowC7.Location = new Point(10, nThirdRowWinC); //一行两列布局
                hWindowC7.Width = 107;  //一行两列布局
                hWindowC7.Height = 84; //一行两列布局
                ControlRetPreDis(6);
                上一个ToolStripMenuItem7.Visible = false;
                下一个ToolStripMenuItem7.Visible = false;
            }
            else if (ToolStripMenuItemSender.Name == "上一个ToolStripMenuItem7")
            {
                // Previous first shrinks window 7 back into its cell, then enlarges window 6 in
                // the same way its own activate item does; no count check is needed because
                // reaching this handler already requires at least 7 templates.
                labN7.Location = new Point(11, nThirdRowWinC); //一行两列布局
                hWindowC7.Location = new Point(10, nThirdRowWinC); //一行两列布局
                hWindowC7.Width = 107;  //一行两列布局
                hWindowC7.Height = 84; //一行两列布局
                ControlRetPreDis(6);
                上一个ToolStripMenuItem7.Visible = false;
                下一个ToolStripMenuItem7.Visible = false;
                labN6.Location = new Point(11, nFirstRowWinC); //一行两列布局
                hWindowC6.Location = new Point(12, nFirstRowWinC); //一行两列布局
                hWindowC6.Width = 330;  //一行两列布局
                hWindowC6.Height = 265; //一行两列布局
                ControlPreDis(5);
                hWindowC6.BringToFront();
                labN6.BringToFront();
                上一个ToolStripMenuItem6.Visible = true;
                下一个ToolStripMenuItem6.Visible = true;
            }
            else if (ToolStripMenuItemSender.Name == "下一个ToolStripMenuItem7")
            {
                // Next needs an eighth template; with exactly 7, the click returns early and
                // window 7 stays enlarged with its items still visible.
                if (ModelParamArray.Count < 8)
                {
                    return;
                }

                labN7.Location = new Point(11, nThirdRowWinC); //一行两列布局
                hWindowC7.Location = new Point(10, nThirdRowWinC); //一行两列布局
                hWindowC7.Width = 107;  //一行两列布局
                hWindowC7.Height = 84; //一行两列布局
                ControlRetPreDis(6);
                上一个ToolStripMenuItem7.Visible = false;
                下一个ToolStripMenuItem7.Visible = false;
                labN8.Location = new Point(11, nFirstRowWinC); //一行两列布局
                hWindowC8.Location = new Point(10, nFirstRowWinC); //一行两列布局
                hWindowC8.Width = 330;  //一行两列布局
                hWindowC8.Height = 265; //一行两列布局
                ControlPreDis(7);
                hWindowC8.BringToFront();
                labN8.BringToFront();
                上一个ToolStripMenuItem8.Visible = true;
                下一个ToolStripMenuItem8.Visible = true;
            }
            else if (ToolStripMenuItemSender.Name == "删除ToolStripMenuItem7")
            {
                // Delete runs ClearModelParams on slot 6 and shrinks window 7. It then redraws
                // every entry from index 6 to the end of ModelParamArray in its own window, so the
                // windows show the list as it stands after the clear.
                ClearModelParams(6);
                labN7.Location = new Point(11, nThirdRowWinC); //一行两列布局
                hWindowC7.Location = new Point(10, nThirdRowWinC); //一行两列布局
                hWindowC7.Width = 107;  //一行两列布局
                hWindowC7.Height = 84; //一行两列布局

                for (int i = 6; i < ModelParamArray.Count; ++i)
                {
                    DisplayModel2((SerialModelParamIn)ModelParamArray[i], i, true);
                }

                // ClearLastModel is given the count measured after the clear and redraw.
                ClearLastModel(ModelParamArray.Count);

                // The updated list is written to ModelPath before WM_ReadMatchParam_EVENTS goes to
                // MemoryReceiveHandle, so a receiver that reads the file on that message sees the
                // new list.
                MyImagePro.WriteModelParam(ModelPath, ModelParamArray);

                // 向HMI发送消息
                SendMessage(MemoryReceiveHandle, WM_ReadMatchParam_EVENTS, 1, 1);

                //回收计算机资源
                GC.Collect();

            }

        }


        /// <summary>
        /// Same menu logic as window 7, for zero-based slot 7, which needs at least 8 templates.
        /// Window 8's small cell is in the third row at x 119, with the label at x 120, so its
        /// return, previous, next and delete branches restore it there.
        /// </summary>
        private void 激活ToolStripMenuItem8_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (ModelParamArray.Count < 8)
            {
                return;
            }

            ToolStripMenuItem ToolStripMenuItemSender = (ToolStripMenuItem)eventSender;

            if (ToolStripMenuItemSender.Name == "激活ToolStripMenuItem8")
            {
                labN8.Location = new Point(11, nFirstRowWinC); //一行两列布局
                hWindowC8.Location = new Point(10, nFirstRowWinC); //一行两列布局
                hWindowC8.Width = 330;  //一行两列布局
                hWindowC8.Height = 265; //一行两列布局
                ControlPreDis(7);
                hWindowC8.BringToFront();
                labN8.BringToFront();
                上一个ToolStripMenuItem8.Visible = true;
                下一个ToolStripMenuItem8.Visible = true;
            }
            else if (ToolStripMenuItemSender.Name == "选择ToolStripMenuItem8")
            {
                IsSelected[7] = true;
                labN8.ForeColor = Color.Red;

            }
            else if (ToolStripMenuItemSender.Name == "取消选择ToolStripMenuItem8")
            {
                IsSelected[7] = false;
                labN8.ForeColor = Color.Blue;

            }
            else if (ToolStripMenuItemSender.Name == "返回预览toolStripMenuItem8")
            {
                labN8.Location = new Point(120, nThirdRowWinC); //一行两列布局
                hWindowC8.Location = new Point(119, nThirdRowWinC); //一行两列布局
                hWindowC8.Width = 107;  //一行两列布局
                hWindowC8.Height = 84; //一行两列布局
                ControlRetPreDis(7);
                上一个ToolStripMenuItem8.Visible = false;
                下一个ToolStripMenuItem8.Visible = false;
            }
            else if (ToolStripMenuItemSender.Name == "上一个ToolStripMenuItem8")
            {
                labN8.Location = new Point(120, nThirdRowWinC); //一行两列布局
                hWindowC8.Location = new Point(119, nThirdRowWinC); //一行两列布局
                hWindowC8.Width = 107;  //一行两列布局
                hWindowC8.Height = 84; //一行两列布局
                ControlRetPreDis(7);
                上一个ToolStripMenuItem8.Visible = false;
                下一个ToolStripMenuItem8.Visible = false;
                // Previous hands the enlargement back to window 7 and shows both of window 7's
                // previous/next items again.
                labN7.Location = new Point(11, nFirstRowWinC); //一行两列布局
                hWindowC7.Location = new Point(10, nFirstRowWinC); //一行两列布局
                hWindowC7.Width = 330;  //一行两列布局
                hWindowC7.Height = 265; //一行两列布局
                ControlPreDis(6);
                hWindowC7.BringToFront();
                labN7.BringToFront();
                上一个ToolStripMenuItem7.Visible = true;
                下一个ToolStripMenuItem7.Visible = true;
            }
            else if (ToolStripMenuItemSender.Name == "下一个ToolStripMenuItem8")
            {
                // Next needs a ninth template; with exactly 8, the click returns early and window
                // 8 stays enlarged.
                if (ModelParamArray.Count < 9)
                {
                    return;
                }

                labN8.Location = new Point(120, nThirdRowWinC); //一行两列布局
                hWindowC8.Location = new Point(119, nThirdRowWinC); //一行两列布局
                hWindowC8.Width = 107;  //一行两列布局
                hWindowC8.Height = 84; //一行两列布局
                ControlRetPreDis(7);
                上一个ToolStripMenuItem8.Visible = false;
                下一个ToolStripMenuItem8.Visible = false;

                labN9.Location = new Point(11, nFirstRowWinC); //一行两列布局
                hWindowC9.Location = new Point(10, nFirstRowWinC); //一行两列布局
                hWindowC9.Width = 330;  //一行两列布局
                hWindowC9.Height = 265; //一行两列布局
                ControlPreDis(8);
                hWindowC9.BringToFront();
                labN9.BringToFront();
                // Window 9 is the last slot and its handler has no next branch, so only its
                // previous item is made visible.
                上一个ToolStripMenuItem9.Visible = true;
            }
            else if (ToolStripMenuItemSender.Name == "删除ToolStripMenuItem8")
            {
                // Same delete sequence as window 7, starting at index 7: clear the slot, shrink
                // the window, redraw from index 7 onward, call ClearLastModel with the new count,
                // write the file, then notify.
                ClearModelParams(7);
                labN8.Location = new Point(120, nThirdRowWinC); //一行两列布局
                hWindowC8.Location = new Point(119, nThirdRowWinC); //一行两列布局
                hWindowC8.Width = 107;  //一行两列布局
                hWindowC8.Height = 84; //一行两列布局

                for (int i = 7; i < ModelParamArray.Count; ++i)
                {
                    DisplayModel2((SerialModelParamIn)ModelParamArray[i], i, true);
                }

                ClearLastModel(ModelParamArray.Count);

                MyImagePro.WriteModelParam(ModelPath, ModelParamArray);

                // 向HMI发送消息
                SendMessage(MemoryReceiveHandle, WM_ReadMatchParam_EVENTS, 1, 1);

                // GC.Collect forces a full blocking collection on the UI thread before the handler
                // returns.
                GC.Collect();

            }

        }


        /// <summary>
        /// Handler for window 9, entered only when 9 templates exist.
        /// </summary>
        private void 激活ToolStripMenuItem9_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (ModelParamArray.Count < 9)
            {
                return;
            }

            ToolStripMenuItem ToolStripMenuItemSender = (ToolStripMenuItem)eventSender;

            // Activation shows only the previous item, since slot 8 is the last of the nine
            // previews.
            if (ToolStripMenuItemSender.Name == "激活ToolStripMenuItem9")
            {
                labN9.Location = new Point(11, nFirstRowWinC); //一行两列布局
                hWindowC9.Location = new Point(10, nFirstRowWinC); //一行两列布局
                hWindowC9.Width = 330;  //一行两列布局
                hWindowC9.Height = 265; //一行两列布局
                ControlPreDis(8);
                hWindowC9.BringToFront();
                labN9.BringToFront();
                上一个ToolStripMenuItem9.Visible = true;
            }
            else if (ToolStripMenuItemSender.Name == "选择ToolStripMenuItem9")
            {
                // Index 8 is window 9's zero-based slot in IsSelected; the label colour follows
                // the flag as in the other windows.
                IsSelected[8] = true;
                labN9.ForeColor = Color.Red;

            }
            else if (ToolStripMenuItemSender.Name == "取消选择ToolStripMenuItem9")
            {
                IsSelected[8] = false;
                labN9.ForeColor = Color.Blue;

            }
            else if (ToolStripMenuItemSender.Name == "返回预览toolStripMenuItem9")
            {
                // Return puts window 9 back at x 228 (label at x 229) in the third row, matching
                // AllReturnPreview for slot 8.
                labN9.Location = new Point(229, nThirdRowWinC); //一行两列布局
                hWindowC9.Location = new Point(228, nThirdRowWinC); //一行两列布局
                hWindowC9.Width = 107;  //一行两列布局
                hWindowC9.Height = 84; //一行两列布局
                ControlRetPreDis(8);
                上一个ToolStripMenuItem9.Visible = false;
            }
            else if (ToolStripMenuItemSender.Name == "上一个ToolStripMenuItem9")
            {
                // Previous shrinks window 9, then enlarges window 8 and shows both of its
                // previous/next items.
                labN9.Location = new Point(229, nThirdRowWinC); //一行两列布局
                hWindowC9.Location = new Point(228, nThirdRowWinC); //一行两列布局
                hWindowC9.Width = 107;  //一行两列布局
                hWindowC9.Height = 84; //一行两列布局
                ControlRetPreDis(8);
                上一个ToolStripMenuItem9.Visible = false;
                labN8.Location = new Point(11, nFirstRowWinC); //一行两列布局
                hWindowC8.Location = new Point(10, nFirstRowWinC); //一行两列布局
                hWindowC8.Width = 330;  //一行两列布局
                hWindowC8.Height = 265; //一行两列布局
                ControlPreDis(7);
                hWindowC8.BringToFront();
                labN8.BringToFront();
                上一个ToolStripMenuItem8.Visible = true;
                下一个ToolStripMenuItem8.Visible = true;
            }
            else if (ToolStripMenuItemSender.Name == "删除ToolStripMenuItem9")
            {
                // Deleting slot 8 redraws only from index 8 onward, then writes the file, notifies
                // MemoryReceiveHandle and collects, as in the other windows.
                ClearModelParams(8);
                labN9.Location = new Point(229, nThirdRowWinC); //一行两列布局
                hWindowC9.Location = new Point(228, nThirdRowWinC); //一行两列布局
                hWindowC9.Width = 107;  //一行两列布局
                hWindowC9.Height = 84; //一行两列布局
                for (int i = 8; i < ModelParamArray.Count; ++i)
                {
                    DisplayModel2((SerialModelParamIn)ModelParamArray[i], i, true);
                }
                ClearLastModel(ModelParamArray.Count);
                MyImagePro.WriteModelParam(ModelPath, ModelParamArray);
                // 向HMI发送消息
                SendMessage(MemoryReceiveHandle, WM_ReadMatchParam_EVENTS, 1, 1);
                //回收计算机资源
                GC.Collect();
            }
        }

        /// <summary>
        /// Restores every preview flagged in IsPreview to its grid cell at once. Slots 0-2 go in
        /// row nFirstRowWinC, 3-5 in nSecondRowWinC and 6-8 in nThirdRowWinC, with the window at x
        /// 10, 119 or 228 per column. For each flagged slot, the view controller is set to state
        /// 10, reset and repainted, and the flag is cleared. Unflagged slots and the previous/next
        /// menu items are left unchanged.
        /// </summary>
        private void AllReturnPreview()
        {
            //1、所有窗口回归原位
            if (IsPreview[0] == true)
            {
                labN1.Location = new Point(11, nFirstRowWinC);
                hWindowC1.Location = new Point(10, nFirstRowWinC);
                hWindowC1.Width = 107;
                hWindowC1.Height = 84;
                viewController[0].setViewState(10);
                viewController[0].resetWindow();
                viewController[0].repaint();
                IsPreview[0] = false;
            }
            if (IsPreview[1] == true)
            {
                labN2.Location = new Point(120, nFirstRowWinC);
                hWindowC2.Location = new Point(119, nFirstRowWinC);
                hWindowC2.Width = 107;
                hWindowC2.Height = 84;
                viewController[1].setViewState(10);
                viewController[1].resetWindow();
                viewController[1].repaint();
                IsPreview[1] = false;
            }
            if (IsPreview[2] == true)
            {
                labN3.Location = new Point(229, nFirstRowWinC);
                hWindowC3.Location = new Point(228, nFirstRowWinC);
                hWindowC3.Width = 107;
                hWindowC3.Height = 84;
                viewController[2].setViewState(10);
                viewController[2].resetWindow();
                viewController[2].repaint();
                IsPreview[2] = false;
            }
            if (IsPreview[3] == true)
            {
                labN4.Location = new Point(11, nSecondRowWinC);
                hWindowC4.Location = new Point(10, nSecondRowWinC);
                hWindowC4.Width = 107;
                hWindowC4.Height = 84;
                viewController[3].setViewState(10);
                viewController[3].resetWindow();
                viewController[3].repaint();
                IsPreview[3] = false;
            }
            if (IsPreview[4] == true)
            {
                labN5.Location = new Point(120, nSecondRowWinC);
                hWindowC5.Location = new Point(119, nSecondRowWinC);
                hWindowC5.Width = 107;
                hWindowC5.Height = 84;
                viewController[4].setViewState(10);
                viewController[4].resetWindow();
                viewController[4].repaint();
                IsPreview[4] = false;
            }
            if (IsPreview[5] == true)
            {
                labN6.Location = new Point(229, nSecondRowWinC);
                hWindowC6.Location = new Point(228, nSecondRowWinC);
                hWindowC6.Width = 107;
                hWindowC6.Height = 84;
                viewController[5].setViewState(10);
                viewController[5].resetWindow();
                viewController[5].repaint();
                IsPreview[5] = false;
            }
            if (IsPreview[6] == true)
            {
                labN7.Location = new Point(11, nThirdRowWinC);
                hWindowC7.Location = new Point(10, nThirdRowWinC);
                hWindowC7.Width = 107;
                hWindowC7.Height = 84;
                viewController[6].setViewState(10);
                viewController[6].resetWindow();
                viewController[6].repaint();
                IsPreview[6] = false;
            }
            if (IsPreview[7] == true)
            {
                labN8.Location = new Point(120, nThirdRowWinC);
                hWindowC8.Location = new Point(119, nThirdRowWinC);
                hWindowC8.Width = 107;
                hWindowC8.Height = 84;
                viewController[7].setViewState(10);
                viewController[7].resetWindow();
                viewController[7].repaint();
                IsPreview[7] = false;
            }
            if (IsPreview[8] == true)
            {
                labN9.Location = new Point(229, nThirdRowWinC);
                hWindowC9.Location = new Point(228, nThirdRowWinC);
                hWindowC9.Width = 107;
                hWindowC9.Height = 84;
                viewController[8].setViewState(10);
                viewController[8].resetWindow();
                viewController[8].repaint();
                IsPreview[8] = false;
            }

        }
        /// <summary>
        /// Manual extraction button. It refuses without calibration data, or while a photo,
        /// extraction or match flag is set. Otherwise it only raises GetContourFlag, which
        /// GetContourRunning picks up on its next poll.
        /// </summary>
        private void GetEdge_Click(System.Object sender, System.EventArgs e)
        {
            if (bExistCaliData == false)
            {
                myMsg.Show(MyLangConfig.FMain_CalDataErr, 1, MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                return;
            }
            if (CheckThreadIsBusy() == true)
            {
                return;
            }
            GetContourFlag = true;
            Logger.Instance.WriteLog("------ThreadMain----提边标志位置true------", Logger.LogType.Information);


        }
        //用于检测程序中是否正在运行拍照、提边或者匹配线程，返回ture为正在运行，返回false为没有运行
        public bool CheckThreadIsBusy()
        {
            //1=拍照正在运行，那么不允许其他线程插入，避免造成程序异常
            if (TakePhotoFlag == true)
            {
                // Checks run in a fixed order (photo, then extraction, then matching), and only
                // the first busy condition found is reported, with one message box and one log
                // line.
                myMsg.Show(MyLangConfig.FMain_Snapping, 1,
                    MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                Logger.Instance.WriteLog("------ThreadMain----拍照正在运行------", Logger.LogType.Information);

                return true;
            }

            //提边还没有完成，重新进行提边或者进行自动提边都不合理
            else if ((GetContourFlag == true) || (AutoGetContourFlag == true))
            {
                myMsg.Show(MyLangConfig.FMain_GettingEdge, 1,
                    MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                Logger.Instance.WriteLog("------ThreadMain----提边正在运行------", Logger.LogType.Information);
                return true;
            }
            else if ((IsMatchStart == true) || (IsAutoMatchStart == true))
            {
                myMsg.Show(MyLangConfig.FMain_MatchRuning, 1,
                    MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                Logger.Instance.WriteLog("------ThreadMain----匹配正在运行------", Logger.LogType.Information);
                return true;

            }

            // Reached only when the five flags checked above are all false; IsMatchStart2 is not
            // part of this check.
            return false;
        }

        //提边线程
        private void GetContourRunning()
        {
            // Never returns: the loop polls the two extraction flags forever, so it has to run on
            // a thread of its own.
            Logger.Instance.WriteLog("--------------------ThreadGetContourStartig--------------------", Logger.LogType.Information);
            while (true)//一直存在线程里
            {
                //手动提边
                if (GetContourFlag == true)//如果手动提边按钮按下,标志位为ture
                {
                    Logger.Instance.WriteLog("----------ThreadGetContour---手动提边标志位触发，启动手动提边------", Logger.LogType.Information);

                    // YM_START is sent before the flag is cleared and before the photo, so the
                    // main window sees a start even if the photo later times out.
                    SendMessage(MainIntPtr, YM_GENERAL_EVENTS, YM_START, 0);

                    // Consuming the flag here means one press causes one extraction, even though
                    // the loop keeps polling.
                    GetContourFlag = false;//标志位置零

                    // Run mode 0 takes a fresh photo first; any other mode extracts from whatever
                    // ho_Image already holds.
                    if (MConfig.O_RunMode == 0)//如果运行模式是真机模式
                    {
                        TakePhotoFlag = true;//拍照标志位置true，启动拍照
                        Logger.Instance.WriteLog("----------ThreadGetContour---拍照标志位置true------", Logger.LogType.Information);

                        TakePhotoOver.Reset();
                        // WaitOne(10000) blocks this loop for up to 10 seconds until the photo
                        // step signals TakePhotoOver; on timeout no extraction runs and no failure
                        // status or message is produced.
                        if (TakePhotoOver.WaitOne(10000))
                        {//等待TakePhotoOver状态,
                        }
                        else
                        {
                            // continue goes straight to the next pass, skipping the auto branch
                            // and the sleep for this pass.
                            GetContourFlag = false;
                            continue;
                        }
                    }
                    else//测试模式
                    {
                        Logger.Instance.WriteLog("----------ThreadGetContour---测试模式------", Logger.LogType.Information);
                    }
                    Logger.Instance.WriteLog("----------ThreadGetContour---开始提边------", Logger.LogType.Information);
                    // Status 0 on YM_GETCONTOURS_STATUS is sent before extraction, and -1 is sent
                    // after a failure.
                    SendMessage(MainIntPtr, YM_GENERAL_EVENTS, YM_GETCONTOURS_STATUS, 0);

                    if (GetContour() == true)//开始提边，提边成功
                    {
                        // The completion message carries IdxPointsNum.Count, the number of point
                        // groups, which is also the valid range of idx for GetContourCount and
                        // GetContourResult.
                        int iCount = IdxPointsNum.Count;
                        SendMessage(MainIntPtr, YM_COMPLETEDEVENTS, YM_CONTOURS_COMPLETED, iCount);
                        Logger.Instance.WriteLog("----------ThreadGetContour---提边成功------", Logger.LogType.Information);

                    }
                    else//提边失败
                    {
                        SendMessage(MainIntPtr, YM_GENERAL_EVENTS, YM_GETCONTOURS_STATUS, -1);
                        myMsg.Show(MyLangConfig.FMain_RunEdgeErr, 1,
                            MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                        Logger.Instance.WriteLog("----------ThreadGetContour---提边失败------", Logger.LogType.Information);
                    }


                }
                //自动提边
                if (AutoGetContourFlag == true)//如果自动提边按钮按下
                {
                    // Auto extraction always takes a photo, whatever O_RunMode is. On failure it
                    // sends -1 without a message box, and on a photo timeout it sends nothing.
                    AutoGetContourFlag = false;
                    Logger.Instance.WriteLog("----------ThreadGetContour---自动提边标志位触发，启动自动提边------", Logger.LogType.Information);

                    TakePhotoFlag = true;//拍照标志位置true，启动拍照
                    Logger.Instance.WriteLog("----------ThreadGetContour---拍照标志位置true------", Logger.LogType.Information);

                    TakePhotoOver.Reset();
                    if (TakePhotoOver.WaitOne(10000))
                    {//等待TakePhotoOver状态,
                        Logger.Instance.WriteLog("----------ThreadGetContour---开始提边------", Logger.LogType.Information);
                        SendMessage(MainIntPtr, YM_GENERAL_EVENTS, YM_GETCONTOURS_STATUS, 0);

                        if (GetContour() == true)//开始提边，提边成功
                        {
                            int iCount = IdxPointsNum.Count;
                            // Success is reported with YM_AUTOCONTOURS_COMPLETED rather than
                            // YM_CONTOURS_COMPLETED, again carrying the group count.
                            SendMessage(MainIntPtr, YM_COMPLETEDEVENTS, YM_AUTOCONTOURS_COMPLETED, iCount);
                            Logger.Instance.WriteLog("----------ThreadGetContour---提边成功------", Logger.LogType.Information);

                        }
                        else//提边失败
                        {
                            SendMessage(MainIntPtr, YM_GENERAL_EVENTS, YM_GETCONTOURS_STATUS, -1);
                            Logger.Instance.WriteLog("----------ThreadGetContour---提边失败------", Logger.LogType.Information);
                        }
                    }

                    Logger.Instance.WriteLog("----------ThreadGetContour---自动提边标志位置false，自动提边结束------", Logger.LogType.Information);


                }
                // If both flags were set, both branches run in the same pass, manual first; the
                // sleep paces the polling.
                Thread.Sleep(PHOTO_STATE);
            }

        }//private void GetContourRunning()


        /// <summary>
        /// Points of all groups are stored back to back in ips.ListPointsX/Y, and IdxPointsNum
        /// holds each group's size. Group idx starts after the sum of the earlier sizes: with sizes
        /// 3, 5, 2 and idx 2, sumCount is 8 and points 8 and 9 are returned. Reading the last group
        /// clears every list, so that group must be fetched last, and any later call throws on the
        /// empty IdxPointsNum. The method always returns 1.
        /// </summary>
        public int GetContourResult(out double[] x, out double[] y, out int number, int idx)//提边结果
        {
            //拿到取目前一组（idx）的点个数（number）
            number = (int)IdxPointsNum[idx];

            int sumCount = 0;

            //求出这组之前所有组点的数量之和（sumCount）
            for (int i = 0; i < idx; ++i)
            {
                sumCount += (int)IdxPointsNum[i];
            }


            x = new double[number];
            y = new double[number];
            //去该组的x，y坐标
            for (int i = 0; i < number; ++i)
            {
                x[i] = Convert.ToDouble(ips.ListPointsX[i + sumCount]);
                y[i] = Convert.ToDouble(ips.ListPointsY[i + sumCount]);
            }


            //取完最后一组时，把所有的点清0
            if (idx == IdxPointsNum.Count - 1)
            {
                ips.ListPointsX.Clear();
                ips.ListPointsY.Clear();
                IdxPointsNum.Clear();

            }


            return 1;
        }//public int GetContourResult

        /// <summary>
        /// Returns the size of group idx without clearing anything, unlike reading the last group
        /// through GetContourResult; an idx out of range throws from the ArrayList indexer.
        /// </summary>
        public int GetContourCount(int idx)
        {
            return (int)IdxPointsNum[idx];
        }
        //提边主功能函数
        public bool GetContour()//提边专用
        {
            GetContourClass contour = new GetContourClass();
            // mImage is a local copy of the ho_Image reference; if GetContourClass assigns a new
            // image through ref, only mImage changes and ho_Image keeps its object.
            HObject mImage = ho_Image;
            try
            {
                // ips.InitIdxPoints runs only when ListPointsX is null; otherwise both point lists
                // are emptied so points from an earlier run cannot mix in. IdxPointsNum is created
                // or cleared in the same way.
                if (ips.ListPointsX == null)
                {
                    ips.InitIdxPoints();//初始化分组提边数据
                }
                else
                {
                    ips.ListPointsX.Clear();
                    ips.ListPointsY.Clear();
                }
                if (IdxPointsNum == null)
                {
                    IdxPointsNum = new ArrayList();
                }
                else
                {
                    IdxPointsNum.Clear();
                }



                // The pixel scales are read from hv_scaleX and hv_scaleY as doubles, and the lists
                // go by ref, so GetContourClass fills them in place or may replace them.
                bool ret = contour.GetContour(ref mImage, MConfig, hv_scaleX.D, hv_scaleY.D,
                                              ref ips.ListPointsX, ref ips.ListPointsY, ref IdxPointsNum);//提边
                if (ret)
                {
                    return true;
                }
                else//提边失败
                {

                    return false;
                }



            }
            catch
            {
                // Any exception, including one from reading the scales, becomes false; lists keep
                // whatever was written before the exception.
                return false;
            }

        }

        ///自动提边专用
        public void AutoGetContour()//自动提边使用
        {
            // Unlike GetEdge_Click, this makes no calibration or busy check. It only raises the
            // flag, and GetContourRunning's auto branch then takes a photo regardless of run mode.
            AutoGetContourFlag = true;
            Logger.Instance.WriteLog("------ThreadMain---自动提边标志位置true------", Logger.LogType.Information);

        }//public void AutoGetContour()//自动提边使用

        //自动匹配（在ReceiveMessageRunning线程调用）
        public void AutoCapMatch()
        {

            // Only the busy check applies here; calibration data and the template count are not
            // checked, unlike in DoMatch.
            if (CheckThreadIsBusy() == true)
            {
                return;
            }
            // Machine type 0 raises IsAutoMatchStart and 1 raises IsMatchStart; any other value
            // raises neither, but the log line is still written.
            if (MConfig.O_MachineType == 0)//如果是网页设备类型
            {
                IsAutoMatchStart = true;

            }
            else if (MConfig.O_MachineType == 1)//如果是菜单设备类型则选  自动拍照匹配
            {
                IsMatchStart = true;

            }
            Logger.Instance.WriteLog("------ThreadMain----自动匹配标志位置true------", Logger.LogType.Information);

        }
        ///自动匹配
        public void AutoCapMatchL()//自动匹配           联动专线
        {

            // Raised with no checks at all, and CheckThreadIsBusy does not read this flag, so it
            // can be set while a photo, extraction or match flag is set.
            IsMatchStart2 = true; //匹配启动位

        }
        //提边+匹配+发送匹配结果(开关只能使用一种的情况下)，在ReceiveMessageRunning线程调用
        public void DoMatch()
        {
            // Checks run in order (calibration, template count, busy), and each failure returns
            // without setting a flag. On success only IsMatchStart is raised; the work is done by
            // whatever polls that flag.
            if (bExistCaliData == false)
            {
                myMsg.Show(MyLangConfig.FMain_CalDataErr, 0,
                 MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                return;
            }
            if (ModelParamArray.Count == 0)
            {
                myMsg.Show(MyLangConfig.FMain__NoTem, 0,
                     MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                Logger.Instance.WriteLog("------ThreadMain----没有模板无法进行匹配------", Logger.LogType.Information);
                return;
            }
            if (CheckThreadIsBusy() == true)
            {
                return;
            }
            IsMatchStart = true;//匹配标志位置true
            Logger.Instance.WriteLog("------ThreadMain----匹配标志位置true------", Logger.LogType.Information);


        }

        //拍照（IO，HMI，手动使用）
        public void TakePicture()//拍照使用
        {
            if (bExistCaliData == false)
            {
                myMsg.Show(MyLangConfig.FMain_CalDataErr, 0,
                   MyLangConfig.FMsg_OKButton, MyLangConfig.FMsg_CancelButton, MyLangConfig.FMsg_FrmErr);
                return;
            }

            //检测是否有线程正在运行
            if (CheckThreadIsBusy() == true)
            {
                return;
            }

            // TakePhotoOver is reset right after the flag is raised, so anything waiting on it
            // blocks until the photo step signals it again.
            TakePhotoFlag = true;
            Logger.Instance.WriteLog("------ThreadMain----拍照标志位置true------", Logger.LogType.Information);
            TakePhotoOver.Reset();
        }


        #region WCF API functions
        /// <summary>
        /// Stores a template-generation request from the host in SerialGenModelPar, then releases
        /// GenTempOver. Managed arrays are stored as references, not copied. The three unmanaged
        /// buffers are copied into new byte arrays of the given lengths.
        /// </summary>
        public bool SetTemplateParam(int subCount, double[] CarvePointX, double[] CarvePointY,
                                     int[] CarvePointP, int MaxCarveNums, int OtherCarveNums,//模板参数
                                     double[] ftPointsX, double[] ftPointsY,
                                     int[] idxLength, int iCount, IntPtr tplExc, int tplExcLength,
                                     IntPtr in_Tattr, int in_TattrLength, IntPtr in_Group, int in_GroupLength)
        {//扩展参数
            try
            {
                RetsubCount = subCount;
                SerialGenModelPar.CounterPointsX = CarvePointX;
                SerialGenModelPar.CounterPointsY = CarvePointY;
                SerialGenModelPar.CounterPointsP = CarvePointP;
                SerialGenModelPar.MaxCarveNums = MaxCarveNums;
                SerialGenModelPar.FTCount = iCount;
                SerialGenModelPar.FTPLength = idxLength;
                SerialGenModelPar.FTPointsX = ftPointsX;
                SerialGenModelPar.FTPointsY = ftPointsY;
                // A length of 0 gives an empty array and skips Marshal.Copy, so the pointer is not
                // read. A negative length throws when the array is allocated and ends in the
                // catch.
                SerialGenModelPar.InOuttplExcbyte = new byte[tplExcLength];
                if (tplExcLength > 0)
                    Marshal.Copy(tplExc, SerialGenModelPar.InOuttplExcbyte, 0, (int)tplExcLength);


                SerialGenModelPar.tplExcLen = tplExcLength;

                SerialGenModelPar.InOut_Tattrbyte = new byte[in_TattrLength];
                if (in_TattrLength > 0)
                    System.Runtime.InteropServices.Marshal.Copy(in_Tattr, SerialGenModelPar.InOut_Tattrbyte, 0, (int)in_TattrLength);
                SerialGenModelPar.TattrLen = in_TattrLength;

                // The group buffer is handled differently: GroupLen is always set, but with length
                // 0 InOut_Groupbyte keeps its previous array instead of getting an empty one.
                SerialGenModelPar.GroupLen = in_GroupLength;
                if (in_GroupLength > 0)
                {
                    SerialGenModelPar.InOut_Groupbyte = new byte[in_GroupLength];
                    System.Runtime.InteropServices.Marshal.Copy(in_Group, SerialGenModelPar.InOut_Groupbyte, 0, (int)in_GroupLength);
                }

                // GenTempOver is set both here and in the catch, so a thread waiting for
                // generation is released either way. Status 100 is sent only on success, and
                // fields assigned before an exception keep their new values.
                GenTempOver.Set();//生成模板事件显示为真

                // 向HMI发送消息
                SendMessage(MainIntPtr, YM_GENERAL_EVENTS, YM_GENERATETPL_STATUS, 100);
                return true;
            }
            catch (Exception)
            {
                GenTempOver.Set();//生成模板事件显示为真
                return false;

            }
        }

        //数字服务API接口，返回匹配次数1，2，3，4轮
        public void GetMatchNumbers(out short[] NumSer, out int Count, out short[] EachMatchResNum, out int EachMatchNumCount)
        {
            // Each value in InputModelCounts is returned plus one, so stored 0 and 2 become 1 and
            // 3, and Count equals the array length. Both arrays are narrowed from int to short.
            short[] NumSererTemp = new short[InputModelCounts.Count];
            Count = InputModelCounts.Count;
            for (int i = 0; i < NumSererTemp.Length; ++i)
            {
                int temp = (int)InputModelCounts[i];
                NumSererTemp[i] = (short)(temp + 1);
            }
            NumSer = NumSererTemp;


            //把每轮匹配实际个数返回给dll调用程序
            short[] EachMatchResNumTemp = new short[InputModelC_MatchNum.Count];
            // EachMatchResNum copies InputModelC_MatchNum without adjustment, and its count is
            // returned separately.
            EachMatchNumCount = InputModelC_MatchNum.Count;
            for (int i = 0; i < EachMatchResNumTemp.Length; ++i)
            {
                int temp = (int)InputModelC_MatchNum[i];
                EachMatchResNumTemp[i] = (short)temp;
            }
            EachMatchResNum = EachMatchResNumTemp;
        }//public void GetMatchNumbers(out short[] NumSer, out int Count, out short[] EachMatchResNum, out int EachMatchNumCount)

        //数字服务API接口，返回匹配个数、补正取值
        public void GetTemplataNum(out int num, out double UpLR, out double DownLR, out double UpDown, out double AutoValue)
        {
            // num is the length of InputModelCounts, the same value GetMatchNumbers returns as
            // Count; the four correction values are the current fields as they stand, with no
            // recalculation.
            num = InputModelCounts.Count;
            UpLR = CurUpLR;
            DownLR = CurDownLR;
            UpDown = CurUpDown;
            AutoValue = CurAutoValue;
        }//public void GetTemplataNum(out int num, out double UpLR, out double DownLR, out double UpDown, out double AutoValue)

        //数字服务API接口，返回单个匹配的模板参数
        public void GetTemplateData(int tempNum, out string templateName, out int Angle, out float MinScore, out float matchSpeed,
                                     out float led_pwm, out float material_thichness, out int cutCount, out int contrast, out int smooth)
        {
            string templateNameT = "";
            int AngleT = 0;
            float MinScoreT = 0;
            float matchSpeedT = 0;
            float led_pwmT = 0;
            float material_thichnessT = 0;
            int cutCountT = 0;
            int contrastT = 0;
            int smoothT = 0;

            // tempNum is one-based, so 1 reads ModelParamArray[0]; 0, or a value above the count,
            // throws from the ArrayList indexer before any out value is assigned.
            SerialModelParamIn paramIn = (SerialModelParamIn)ModelParamArray[tempNum - 1];
            templateNameT = paramIn.ModelName;
            AngleT = paramIn.MatchAngle;
            MinScoreT = paramIn.MatchScore;
            matchSpeedT = (float)paramIn.Greediness;
            // led_pwm is always 10, and material thickness comes from MConfig.O_Thickness, shared
            // by all templates rather than stored per template.
            led_pwmT = 10;
            material_thichnessT = (float)MConfig.O_Thickness;
            cutCountT = paramIn.MatchAllNums;
            contrastT = paramIn.Contrast;
            smoothT = paramIn.Smooth;


            templateName = templateNameT;
            Angle = AngleT;
            MinScore = MinScoreT;
            matchSpeed = matchSpeedT;
            led_pwm = led_pwmT;
            material_thichness = material_thichnessT;
            cutCount = cutCountT;
            contrast = contrastT;
            smooth = smoothT;


        }//public void GetTemplateData(int tempNum, out string templateName, out int Angle, out float MinScore, out float matchSpeed)

        public int GetRePLen(int idx)
        {
            // idx is one-based, as in GetTemplateData. A null AllMatchCounsPX returns 0; otherwise
            // the result is the length of the double[] at idx - 1, and an out-of-range idx or a
            // different element type throws.
            if (AllMatchCounsPX == null)
                return 0;
            return ((double[])AllMatchCounsPX[idx - 1]).Length;

        }//public int GetRePLen(int idx)
        #endregion

    }//public partial class FrmMain : System.Windows.Forms.Form 

}//namespace LargeFormatVisionProject
