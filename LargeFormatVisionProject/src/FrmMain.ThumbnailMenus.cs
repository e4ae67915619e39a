/*
 * Handles the right-click menus of six template thumbnails, which sit in two rows of three small
 * HALCON windows, each with a number label. Each handler picks its action by comparing the clicked
 * item's Name. The actions are: enlarge that thumbnail to 330×265 at the left of the first row,
 * shrink it back to its 107×84 grid cell, pass the enlarged view to the previous or next
 * thumbnail, mark it selected in IsSelected, or delete its template. Enlarging calls ControlPreDis
 * and returning calls ControlRetPreDis, each with the thumbnail's zero-based index. Deleting
 * redraws the later thumbnails, clears the tail slot, rewrites the parameter file and then posts a
 * message to another window.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MvCamCtrl.NET;
using HalconDotNet;
using ShapeMatchTool;
using InteractiveROI;

namespace LargeFormatVisionProject
{
    public partial class FrmMain : Form
    {
        #region 模板相关按钮滚动方法
        /// <summary>
        /// Serves every menu item of thumbnail 1, which is index 0 for IsSelected, ControlPreDis,
        /// ControlRetPreDis and ClearModelParams. Branches are chosen by exact string comparison
        /// with the sender's Name, so an item whose Name matches none of them is silently ignored.
        /// </summary>
        private void 激活ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Slot k needs Count >= k + 1, so here at least one template must exist; without it
            // every branch is skipped, including select and delete.
            if (ModelParamArray.Count < 1) return;
            // The direct cast means a sender that is not a ToolStripMenuItem throws
            // InvalidCastException instead of being ignored.
            ToolStripMenuItem btn = (ToolStripMenuItem)sender;
            if (btn.Name == "激活ToolStripMenuItem1")
            {
                // Enlarged view: the window moves to the first row's left cell position and grows
                // from 107×84 to 330×265, covering its neighbours. BringToFront below keeps it and
                // its label drawn above them.
                labN1.Location = new Point(11, nFirstRowWinC);
                hWindowC1.Location = new Point(10, nFirstRowWinC);
                hWindowC1.Width = 330;
                hWindowC1.Height = 265;
                ControlPreDis(0);
                hWindowC1.BringToFront();
                labN1.BringToFront();
                // This handler has no 上一个 branch, so only the forward step item is shown for
                // thumbnail 1.
                this.下一个ToolStripMenuItem1.Visible = true;
            }
            else if (btn.Name == "选择ToolStripMenuItem1")
            {
                // Selection state lives only in IsSelected[0] and is shown only through the label
                // colour: red when selected, blue when not.
                IsSelected[0] = true;
                labN1.ForeColor = Color.Red;
            }
            else if (btn.Name == "取消选择ToolStripMenuItem1")
            {
                IsSelected[0] = false;
                labN1.ForeColor = Color.Blue;
            }
            else if (btn.Name == "返回预览toolStripMenuItem1")
            {
                // Returns thumbnail 1 to its grid cell at x=10 in the first row. In every grid
                // cell the label sits one pixel right of its window.
                labN1.Location = new Point(11, nFirstRowWinC);
                hWindowC1.Location = new Point(10, nFirstRowWinC);
                hWindowC1.Width = 107;
                hWindowC1.Height = 84;
                ControlRetPreDis(0);
                this.下一个ToolStripMenuItem1.Visible = false;
            }
            else if (btn.Name == "下一个ToolStripMenuItem1")
            {
                // Stepping forward needs a second template (Count >= 2); otherwise the click does
                // nothing and thumbnail 1 stays enlarged.
                if (ModelParamArray.Count < 2) return;
                // The current thumbnail is shrunk and its step item hidden before the next one is
                // enlarged. After this branch only thumbnail 2 occupies the 330×265 area.
                labN1.Location = new Point(11, nFirstRowWinC);
                hWindowC1.Location = new Point(10, nFirstRowWinC);
                hWindowC1.Width = 107;
                hWindowC1.Height = 84;
                ControlRetPreDis(0);
                this.下一个ToolStripMenuItem1.Visible = false;
                // Thumbnail 2 takes the same top-left spot (10, nFirstRowWinC) that thumbnail 1
                // has just left.
                labN2.Location = new Point(11, nFirstRowWinC);
                hWindowC2.Location = new Point(10, nFirstRowWinC);
                hWindowC2.Width = 330;
                hWindowC2.Height = 265;
                ControlPreDis(1);
                hWindowC2.BringToFront();
                labN2.BringToFront();
                // From thumbnail 2 on, both step items are made visible, because both directions
                // are possible.
                this.上一个ToolStripMenuItem2.Visible = true;
                this.下一个ToolStripMenuItem2.Visible = true;
            }
            else if (btn.Name == "删除ToolStripMenuItem1")
            {
                // ClearModelParams runs first. The loop bound and the ClearLastModel argument
                // below both read ModelParamArray.Count afterwards, so they reflect the list
                // exactly as that call left it.
                ClearModelParams(0);
                labN1.Location = new Point(11, nFirstRowWinC);
                hWindowC1.Location = new Point(10, nFirstRowWinC);
                hWindowC1.Width = 107;
                hWindowC1.Height = 84;
                //1.保存删除后的参数
                for (int i = 0; i < ModelParamArray.Count; i++)
                {
                    // Redraws each entry from the deleted index onward into the thumbnail of its
                    // current index. For example, if Count is 3 after the clear call, i runs 0, 1,
                    // 2, and ClearLastModel then receives 3, one past the last redrawn index.
                    DisplayModel2((RenveBex.SerialModelParamIn)ModelParamArray[i], i, true);
                }
                //2.清空最后一个模板内存
                ClearLastModel(ModelParamArray.Count);
                //3.同步写入文件
                MyImagePro.WriteModelParam(ModelPath, ModelParamArray);
                //4.同步到远端
                SendMessage(MemoryReceiveHandle, WM_ReadMatchParam_EVENTS, 1, 1);
                // Forces a full garbage collection as the last step of the delete. By this point
                // the file write has returned and the message to MemoryReceiveHandle has been
                // sent, in that order.
                GC.Collect();
            }
        }
        /// <summary>
        /// Handles thumbnail 2 (index 1), whose grid cell is the first row's middle column: window
        /// at x=119, label at x=120. Besides the branches of thumbnail 1 it adds a 上一个 branch.
        /// </summary>
        private void 激活ToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // Needs at least two templates, so with only one template every item of this menu does
            // nothing.
            if (ModelParamArray.Count < 2) return;
            ToolStripMenuItem btn = (ToolStripMenuItem)sender;
            if (btn.Name == "激活ToolStripMenuItem2")
            {
                labN2.Location = new Point(11, nFirstRowWinC);
                hWindowC2.Location = new Point(10, nFirstRowWinC);
                hWindowC2.Width = 330;
                hWindowC2.Height = 265;
                ControlPreDis(1);
                hWindowC2.BringToFront();
                labN2.BringToFront();
                // Both step items become visible while thumbnail 2 is enlarged. The return,
                // previous and next branches hide them again.
                this.上一个ToolStripMenuItem2.Visible = true;
                this.下一个ToolStripMenuItem2.Visible = true;
            }
            else if (btn.Name == "选择ToolStripMenuItem2")
            {
                IsSelected[1] = true;
                labN2.ForeColor = Color.Red;
            }
            else if (btn.Name == "取消选择ToolStripMenuItem2")
            {
                IsSelected[1] = false;
                labN2.ForeColor = Color.Blue;
            }
            else if (btn.Name == "返回预览toolStripMenuItem2")
            {
                // Shrinks back to the middle cell, not to the enlarged spot at x=10.
                // ControlRetPreDis(1) pairs with the ControlPreDis(1) called when enlarging.
                labN2.Location = new Point(120, nFirstRowWinC);
                hWindowC2.Location = new Point(119, nFirstRowWinC);
                hWindowC2.Width = 107;
                hWindowC2.Height = 84;
                ControlRetPreDis(1);
                this.上一个ToolStripMenuItem2.Visible = false;
                this.下一个ToolStripMenuItem2.Visible = false;
            }
            else if (btn.Name == "上一个ToolStripMenuItem2")
            {
                // The back step needs no count check, because the guard at the top already
                // required Count >= 2, which covers slot 0.
                labN2.Location = new Point(120, nFirstRowWinC);
                hWindowC2.Location = new Point(119, nFirstRowWinC);
                hWindowC2.Width = 107;
                hWindowC2.Height = 84;
                ControlRetPreDis(1);
                this.上一个ToolStripMenuItem2.Visible = false;
                this.下一个ToolStripMenuItem2.Visible = false;
                labN1.Location = new Point(11, nFirstRowWinC);
                hWindowC1.Location = new Point(10, nFirstRowWinC);
                hWindowC1.Width = 330;
                hWindowC1.Height = 265;
                ControlPreDis(0);
                hWindowC1.BringToFront();
                labN1.BringToFront();
                // Thumbnail 1 regains only its 下一个 item, matching what its own 激活 branch shows.
                this.下一个ToolStripMenuItem1.Visible = true;
            }
            else if (btn.Name == "下一个ToolStripMenuItem2")
            {
                // The forward step to thumbnail 3 requires a third template (Count >= 3).
                if (ModelParamArray.Count < 3) return;
                labN2.Location = new Point(120, nFirstRowWinC);
                hWindowC2.Location = new Point(119, nFirstRowWinC);
                hWindowC2.Width = 107;
                hWindowC2.Height = 84;
                ControlRetPreDis(1);
                this.上一个ToolStripMenuItem2.Visible = false;
                this.下一个ToolStripMenuItem2.Visible = false;
                labN3.Location = new Point(11, nFirstRowWinC);
                hWindowC3.Location = new Point(10, nFirstRowWinC);
                hWindowC3.Width = 330;
                hWindowC3.Height = 265;
                ControlPreDis(2);
                hWindowC3.BringToFront();
                labN3.BringToFront();
                this.上一个ToolStripMenuItem3.Visible = true;
                this.下一个ToolStripMenuItem3.Visible = true;
            }
            else if (btn.Name == "删除ToolStripMenuItem2")
            {
                // Deletion at index 1: the redraw starts at i = 1 and leaves thumbnail 1 alone,
                // since entries before the deleted slot keep their index. With 4 templates, if the
                // clear call leaves 3, the loop redraws indices 1 and 2 and ClearLastModel gets 3.
                ClearModelParams(1);
                labN2.Location = new Point(120, nFirstRowWinC);
                hWindowC2.Location = new Point(119, nFirstRowWinC);
                hWindowC2.Width = 107;
                hWindowC2.Height = 84;
                //1.保存删除后的参数
                for (int i = 1; i < ModelParamArray.Count; i++)
                {
                    // Each entry is cast to RenveBex.SerialModelParamIn. An entry of another type
                    // throws here, before the file is rewritten or the message is sent.
                    DisplayModel2((RenveBex.SerialModelParamIn)ModelParamArray[i], i, true);
                }
                //2.清空最后一个模板内存
                ClearLastModel(ModelParamArray.Count);
                //3.同步写入文件
                MyImagePro.WriteModelParam(ModelPath, ModelParamArray);
                //4.同步到远端
                SendMessage(MemoryReceiveHandle, WM_ReadMatchParam_EVENTS, 1, 1);
                // The delete sequence is identical in all six handlers except for the index, so a
                // change to it has to be repeated in each one.
                GC.Collect();
            }
        }
        /// <summary>
        /// Handles thumbnail 3 (index 2), in the first row's right column: window at x=228, label
        /// at x=229.
        /// </summary>
        private void 激活ToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            // All of this menu's actions need Count >= 3.
            if (ModelParamArray.Count < 3) return;
            ToolStripMenuItem btn = (ToolStripMenuItem)sender;
            if (btn.Name == "激活ToolStripMenuItem3")
            {
                labN3.Location = new Point(11, nFirstRowWinC);
                hWindowC3.Location = new Point(10, nFirstRowWinC);
                hWindowC3.Width = 330;
                hWindowC3.Height = 265;
                // Although its cell is on the right, thumbnail 3 is enlarged at x=10 like
                // thumbnails 1, 2, 4 and 5.
                ControlPreDis(2);
                hWindowC3.BringToFront();
                labN3.BringToFront();
                this.上一个ToolStripMenuItem3.Visible = true;
                this.下一个ToolStripMenuItem3.Visible = true;
            }
            else if (btn.Name == "选择ToolStripMenuItem3")
            {
                // Marks index 2 as selected; the red label is the only visible sign of it.
                IsSelected[2] = true;
                labN3.ForeColor = Color.Red;
            }
            else if (btn.Name == "取消选择ToolStripMenuItem3")
            {
                IsSelected[2] = false;
                labN3.ForeColor = Color.Blue;
            }
            else if (btn.Name == "返回预览toolStripMenuItem3")
            {
                // The same grid position appears in this handler's return, previous, next and
                // delete branches. A change to the grid layout has to be made in all four places.
                labN3.Location = new Point(229, nFirstRowWinC);
                hWindowC3.Location = new Point(228, nFirstRowWinC);
                hWindowC3.Width = 107;
                hWindowC3.Height = 84;
                ControlRetPreDis(2);
                this.上一个ToolStripMenuItem3.Visible = false;
                this.下一个ToolStripMenuItem3.Visible = false;
            }
            else if (btn.Name == "上一个ToolStripMenuItem3")
            {
                // Back step: thumbnail 3 shrinks to its cell, and thumbnail 2 is enlarged with
                // both of its step items shown.
                labN3.Location = new Point(229, nFirstRowWinC);
                hWindowC3.Location = new Point(228, nFirstRowWinC);
                hWindowC3.Width = 107;
                hWindowC3.Height = 84;
                ControlRetPreDis(2);
                this.上一个ToolStripMenuItem3.Visible = false;
                this.下一个ToolStripMenuItem3.Visible = false;
                labN2.Location = new Point(11, nFirstRowWinC);
                hWindowC2.Location = new Point(10, nFirstRowWinC);
                hWindowC2.Width = 330;
                hWindowC2.Height = 265;
                ControlPreDis(1);
                hWindowC2.BringToFront();
                labN2.BringToFront();
                this.上一个ToolStripMenuItem2.Visible = true;
                this.下一个ToolStripMenuItem2.Visible = true;
            }
            else if (btn.Name == "下一个ToolStripMenuItem3")
            {
                // The forward step needs Count >= 4. Thumbnail 4 lives in the second row but is
                // still enlarged at (10, nFirstRowWinC).
                if (ModelParamArray.Count < 4) return;
                labN3.Location = new Point(229, nFirstRowWinC);
                hWindowC3.Location = new Point(228, nFirstRowWinC);
                hWindowC3.Width = 107;
                hWindowC3.Height = 84;
                ControlRetPreDis(2);
                this.上一个ToolStripMenuItem3.Visible = false;
                this.下一个ToolStripMenuItem3.Visible = false;
                labN4.Location = new Point(11, nFirstRowWinC);
                hWindowC4.Location = new Point(10, nFirstRowWinC);
                hWindowC4.Width = 330;
                hWindowC4.Height = 265;
                ControlPreDis(3);
                hWindowC4.BringToFront();
                labN4.BringToFront();
                this.上一个ToolStripMenuItem4.Visible = true;
                this.下一个ToolStripMenuItem4.Visible = true;
            }
            else if (btn.Name == "删除ToolStripMenuItem3")
            {
                // Deletion at index 2: the loop starts at 2, so indices 0 and 1 are not redrawn.
                ClearModelParams(2);
                labN3.Location = new Point(229, nFirstRowWinC);
                hWindowC3.Location = new Point(228, nFirstRowWinC);
                hWindowC3.Width = 107;
                hWindowC3.Height = 84;
                //1.保存删除后的参数
                for (int i = 2; i < ModelParamArray.Count; i++)
                {
                    DisplayModel2((RenveBex.SerialModelParamIn)ModelParamArray[i], i, true);
                }
                //2.清空最后一个模板内存
                ClearLastModel(ModelParamArray.Count);
                //3.同步写入文件
                MyImagePro.WriteModelParam(ModelPath, ModelParamArray);
                //4.同步到远端
                SendMessage(MemoryReceiveHandle, WM_ReadMatchParam_EVENTS, 1, 1);
                GC.Collect();
            }
        }
        /// <summary>
        /// Handles thumbnail 4 (index 3), the left cell of the second row. Its grid positions use
        /// nSecondRowWinC instead of nFirstRowWinC.
        /// </summary>
        private void 激活ToolStripMenuItem4_Click(object sender, EventArgs e)
        {
            // All of this menu's actions need Count >= 4.
            if (ModelParamArray.Count < 4) return;
            ToolStripMenuItem btn = (ToolStripMenuItem)sender;
            if (btn.Name == "激活ToolStripMenuItem4")
            {
                // Enlarging moves the window up from the second row to nFirstRowWinC, so the
                // enlarged view is in the same place whichever row the thumbnail belongs to.
                labN4.Location = new Point(11, nFirstRowWinC);
                hWindowC4.Location = new Point(10, nFirstRowWinC);
                hWindowC4.Width = 330;
                hWindowC4.Height = 265;
                ControlPreDis(3);
                hWindowC4.BringToFront();
                labN4.BringToFront();
                this.上一个ToolStripMenuItem4.Visible = true;
                this.下一个ToolStripMenuItem4.Visible = true;
            }
            else if (btn.Name == "选择ToolStripMenuItem4")
            {
                // IsSelected[3] is set; deselecting sets it back and turns the label blue.
                IsSelected[3] = true;
                labN4.ForeColor = Color.Red;
            }
            else if (btn.Name == "取消选择ToolStripMenuItem4")
            {
                IsSelected[3] = false;
                labN4.ForeColor = Color.Blue;
            }
            else if (btn.Name == "返回预览toolStripMenuItem4")
            {
                // Shrinking places it at x=10 and y=nSecondRowWinC, back in the second row rather
                // than the first.
                labN4.Location = new Point(11, nSecondRowWinC);
                hWindowC4.Location = new Point(10, nSecondRowWinC);
                hWindowC4.Width = 107;
                hWindowC4.Height = 84;
                ControlRetPreDis(3);
                this.上一个ToolStripMenuItem4.Visible = false;
                this.下一个ToolStripMenuItem4.Visible = false;
            }
            else if (btn.Name == "上一个ToolStripMenuItem4")
            {
                // Back step to thumbnail 3, which is enlarged again with both step items.
                labN4.Location = new Point(11, nSecondRowWinC);
                hWindowC4.Location = new Point(10, nSecondRowWinC);
                hWindowC4.Width = 107;
                hWindowC4.Height = 84;
                ControlRetPreDis(3);
                this.上一个ToolStripMenuItem4.Visible = false;
                this.下一个ToolStripMenuItem4.Visible = false;
                labN3.Location = new Point(11, nFirstRowWinC);
                hWindowC3.Location = new Point(10, nFirstRowWinC);
                hWindowC3.Width = 330;
                hWindowC3.Height = 265;
                ControlPreDis(2);
                hWindowC3.BringToFront();
                labN3.BringToFront();
                this.上一个ToolStripMenuItem3.Visible = true;
                this.下一个ToolStripMenuItem3.Visible = true;
            }
            else if (btn.Name == "下一个ToolStripMenuItem4")
            {
                // The forward step to thumbnail 5 needs Count >= 5.
                if (ModelParamArray.Count < 5) return;
                labN4.Location = new Point(11, nSecondRowWinC);
                hWindowC4.Location = new Point(10, nSecondRowWinC);
                hWindowC4.Width = 107;
                hWindowC4.Height = 84;
                ControlRetPreDis(3);
                this.上一个ToolStripMenuItem4.Visible = false;
                this.下一个ToolStripMenuItem4.Visible = false;
                labN5.Location = new Point(11, nFirstRowWinC);
                hWindowC5.Location = new Point(10, nFirstRowWinC);
                hWindowC5.Width = 330;
                hWindowC5.Height = 265;
                ControlPreDis(4);
                hWindowC5.BringToFront();
                labN5.BringToFront();
                this.上一个ToolStripMenuItem5.Visible = true;
                this.下一个ToolStripMenuItem5.Visible = true;
            }
            else if (btn.Name == "删除ToolStripMenuItem4")
            {
                // Deletion at index 3 follows the same clear, redraw, write and notify sequence,
                // starting the redraw at 3.
                ClearModelParams(3);
                labN4.Location = new Point(11, nSecondRowWinC);
                hWindowC4.Location = new Point(10, nSecondRowWinC);
                hWindowC4.Width = 107;
                hWindowC4.Height = 84;
                //1.保存删除后的参数
                for (int i = 3; i < ModelParamArray.Count; i++)
                {
                    DisplayModel2((RenveBex.SerialModelParamIn)ModelParamArray[i], i, true);
                }
                //2.清空最后一个模板内存
                ClearLastModel(ModelParamArray.Count);
                //3.同步写入文件
                MyImagePro.WriteModelParam(ModelPath, ModelParamArray);
                //4.同步到远端
                SendMessage(MemoryReceiveHandle, WM_ReadMatchParam_EVENTS, 1, 1);
                GC.Collect();
            }
        }
        /// <summary>
        /// Handles thumbnail 5 (index 4), the middle cell of the second row: window at x=119, label
        /// at x=120, both at nSecondRowWinC.
        /// </summary>
        private void 激活ToolStripMenuItem5_Click(object sender, EventArgs e)
        {
            // All of this menu's actions need Count >= 5.
            if (ModelParamArray.Count < 5) return;
            ToolStripMenuItem btn = (ToolStripMenuItem)sender;
            if (btn.Name == "激活ToolStripMenuItem5")
            {
                labN5.Location = new Point(11, nFirstRowWinC);
                hWindowC5.Location = new Point(10, nFirstRowWinC);
                hWindowC5.Width = 330;
                hWindowC5.Height = 265;
                ControlPreDis(4);
                hWindowC5.BringToFront();
                labN5.BringToFront();
                this.上一个ToolStripMenuItem5.Visible = true;
                this.下一个ToolStripMenuItem5.Visible = true;
            }
            else if (btn.Name == "选择ToolStripMenuItem5")
            {
                IsSelected[4] = true;
                labN5.ForeColor = Color.Red;
            }
            else if (btn.Name == "取消选择ToolStripMenuItem5")
            {
                IsSelected[4] = false;
                labN5.ForeColor = Color.Blue;
            }
            else if (btn.Name == "返回预览toolStripMenuItem5")
            {
                // Returns to the second-row middle cell and hides both step items.
                labN5.Location = new Point(120, nSecondRowWinC);
                hWindowC5.Location = new Point(119, nSecondRowWinC);
                hWindowC5.Width = 107;
                hWindowC5.Height = 84;
                ControlRetPreDis(4);
                this.上一个ToolStripMenuItem5.Visible = false;
                this.下一个ToolStripMenuItem5.Visible = false;
            }
            else if (btn.Name == "上一个ToolStripMenuItem5")
            {
                // Back step to thumbnail 4, which is enlarged in the first row's left position.
                labN5.Location = new Point(120, nSecondRowWinC);
                hWindowC5.Location = new Point(119, nSecondRowWinC);
                hWindowC5.Width = 107;
                hWindowC5.Height = 84;
                ControlRetPreDis(4);
                this.上一个ToolStripMenuItem5.Visible = false;
                this.下一个ToolStripMenuItem5.Visible = false;
                labN4.Location = new Point(11, nFirstRowWinC);
                hWindowC4.Location = new Point(10, nFirstRowWinC);
                hWindowC4.Width = 330;
                hWindowC4.Height = 265;
                ControlPreDis(3);
                hWindowC4.BringToFront();
                labN4.BringToFront();
                this.上一个ToolStripMenuItem4.Visible = true;
                this.下一个ToolStripMenuItem4.Visible = true;
            }
            else if (btn.Name == "下一个ToolStripMenuItem5")
            {
                // The forward step needs Count >= 6. Thumbnail 6 is enlarged with its window at
                // x=12 and its label at x=11.
                if (ModelParamArray.Count < 6) return;
                labN5.Location = new Point(120, nSecondRowWinC);
                hWindowC5.Location = new Point(119, nSecondRowWinC);
                hWindowC5.Width = 107;
                hWindowC5.Height = 84;
                ControlRetPreDis(4);
                this.上一个ToolStripMenuItem5.Visible = false;
                this.下一个ToolStripMenuItem5.Visible = false;
                labN6.Location = new Point(11, nFirstRowWinC);
                hWindowC6.Location = new Point(12, nFirstRowWinC);
                hWindowC6.Width = 330;
                hWindowC6.Height = 265;
                ControlPreDis(5);
                hWindowC6.BringToFront();
                labN6.BringToFront();
                this.上一个ToolStripMenuItem6.Visible = true;
                this.下一个ToolStripMenuItem6.Visible = true;
            }
            else if (btn.Name == "删除ToolStripMenuItem5")
            {
                // Deletion at index 4: the redraw loop covers index 4 and everything after it.
                ClearModelParams(4);
                labN5.Location = new Point(120, nSecondRowWinC);
                hWindowC5.Location = new Point(119, nSecondRowWinC);
                hWindowC5.Width = 107;
                hWindowC5.Height = 84;
                //1.保存删除后的参数
                for (int i = 4; i < ModelParamArray.Count; i++)
                {
                    DisplayModel2((RenveBex.SerialModelParamIn)ModelParamArray[i], i, true);
                }
                //2.清空最后一个模板内存
                ClearLastModel(ModelParamArray.Count);
                //3.同步写入文件
                MyImagePro.WriteModelParam(ModelPath, ModelParamArray);
                //4.同步到远端
                SendMessage(MemoryReceiveHandle, WM_ReadMatchParam_EVENTS, 1, 1);
                GC.Collect();
            }
        }
        /// <summary>
        /// Handles thumbnail 6 (index 5), the right cell of the second row: window at x=228, label
        /// at x=229. Its 下一个 branch hands the enlarged view to labN7, hWindowC7 and index 6.
        /// </summary>
        private void 激活ToolStripMenuItem6_Click(object sender, EventArgs e)
        {
            // All of this menu's actions need Count >= 6.
            if (ModelParamArray.Count < 6) return;
            ToolStripMenuItem btn = (ToolStripMenuItem)sender;
            if (btn.Name == "激活ToolStripMenuItem6")
            {
                // In its enlarged state the window sits at x=12, not at the x=10 used by the other
                // thumbnails.
                labN6.Location = new Point(11, nFirstRowWinC);
                hWindowC6.Location = new Point(12, nFirstRowWinC);
                hWindowC6.Width = 330;
                hWindowC6.Height = 265;
                ControlPreDis(5);
                hWindowC6.BringToFront();
                labN6.BringToFront();
                this.上一个ToolStripMenuItem6.Visible = true;
                this.下一个ToolStripMenuItem6.Visible = true;
            }
            else if (btn.Name == "选择ToolStripMenuItem6")
            {
                // IsSelected[5] is the highest index these handlers write, so IsSelected needs at
                // least six elements.
                IsSelected[5] = true;
                labN6.ForeColor = Color.Red;
            }
            else if (btn.Name == "取消选择ToolStripMenuItem6")
            {
                IsSelected[5] = false;
                labN6.ForeColor = Color.Blue;
            }
            else if (btn.Name == "返回预览toolStripMenuItem6")
            {
                // Returns to the second-row right cell and hides both step items.
                labN6.Location = new Point(229, nSecondRowWinC);
                hWindowC6.Location = new Point(228, nSecondRowWinC);
                hWindowC6.Width = 107;
                hWindowC6.Height = 84;
                ControlRetPreDis(5);
                this.上一个ToolStripMenuItem6.Visible = false;
                this.下一个ToolStripMenuItem6.Visible = false;
            }
            else if (btn.Name == "上一个ToolStripMenuItem6")
            {
                // Back step to thumbnail 5, which is enlarged at (10, nFirstRowWinC).
                labN6.Location = new Point(229, nSecondRowWinC);
                hWindowC6.Location = new Point(228, nSecondRowWinC);
                hWindowC6.Width = 107;
                hWindowC6.Height = 84;
                ControlRetPreDis(5);
                this.上一个ToolStripMenuItem6.Visible = false;
                this.下一个ToolStripMenuItem6.Visible = false;
                labN5.Location = new Point(11, nFirstRowWinC);
                hWindowC5.Location = new Point(10, nFirstRowWinC);
                hWindowC5.Width = 330;
                hWindowC5.Height = 265;
                ControlPreDis(4);
                hWindowC5.BringToFront();
                labN5.BringToFront();
                this.上一个ToolStripMenuItem5.Visible = true;
                this.下一个ToolStripMenuItem5.Visible = true;
            }
            else if (btn.Name == "下一个ToolStripMenuItem6")
            {
                // The forward step to the seventh slot needs Count >= 7; otherwise thumbnail 6
                // stays enlarged.
                if (ModelParamArray.Count < 7) return;
                labN6.Location = new Point(229, nSecondRowWinC);
                hWindowC6.Location = new Point(228, nSecondRowWinC);
                hWindowC6.Width = 107;
                hWindowC6.Height = 84;
                ControlRetPreDis(5);
                this.上一个ToolStripMenuItem6.Visible = false;
                this.下一个ToolStripMenuItem6.Visible = false;
                labN7.Location = new Point(11, nFirstRowWinC);
                hWindowC7.Location = new Point(10, nFirstRowWinC);
                hWindowC7.Width = 330;
                hWindowC7.Height = 265;
                ControlPreDis(6);
                hWindowC7.BringToFront();
                labN7.BringToFront();
                this.上一个ToolStripMenuItem7.Visible = true;
                this.下一个ToolStripMenuItem7.Visible = true;
            }
            else if (btn.Name == "删除ToolStripMenuItem6")
            {
                // Deletion at index 5: when Count is 5 or less after the clear call, the loop body
                // never runs, and only ClearLastModel, the file write and the message follow.
                ClearModelParams(5);
                labN6.Location = new Point(229, nSecondRowWinC);
                hWindowC6.Location = new Point(228, nSecondRowWinC);
                hWindowC6.Width = 107;
                hWindowC6.Height = 84;
                //1.保存删除后的参数
                for (int i = 5; i < ModelParamArray.Count; i++)
                {
                    DisplayModel2((RenveBex.SerialModelParamIn)ModelParamArray[i], i, true);
                }
                //2.清空最后一个模板内存
                ClearLastModel(ModelParamArray.Count);
                //3.同步写入文件
                MyImagePro.WriteModelParam(ModelPath, ModelParamArray);
                //4.同步到远端
                SendMessage(MemoryReceiveHandle, WM_ReadMatchParam_EVENTS, 1, 1);
                GC.Collect();
            }
        }
        #endregion
    }
}
