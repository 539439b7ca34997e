/*
 * Hosts a print page designer: labels (PrintText controls) sit on the white TopPanel1, with panel2
 * kept slightly larger and offset behind it, and both are recentred when this control or the page
 * resizes. A right-click menu on the page adds, deletes, size-locks and frames labels, shows the
 * template XML, and raises events for opening or creating a template. Label creation, mouse-down
 * and mouse-up all pass through SetCurLabelAndCallPropertyGrid, which stores the selection in
 * curPrintText and hands the label to SetCurLabel_CallPropertyGrid listeners. Each label's
 * PrintTextTag holds its name, text, position and size and a link back to this container. A
 * rectangle reported by SetControlRectangle highlights the labels lying inside it.
 */
using System;

using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using WinControlsLib.Tool;
using WinControlsLib;
using XPrintLib;
using XPrintLib.Core;
using XPrintLib.Xml;

namespace XPrintLib.Controls.LabelContainer
{
    [System.ComponentModel.ToolboxItem(false)]//不显示此控件
    /// <summary>
    /// 标签容器,相当于就是个打印当中的布局页面
    /// </summary>
    public class LabelContainer : System.Windows.Forms.UserControl
    {
        #region 变量定义
        /// <summary>
        /// Bound to TopPanel1; it raises SetRectangel with a Rectangle, which the handler compares
        /// directly with label Left, Top, Width and Height.
        /// </summary>
        private SetControlRectangle Rectory;
        /// <summary>
        /// Before any selection, and after a delete, this is a PrintText that is not on the page.
        /// </summary>
        public PrintText CurPrintText
        {
            get { return curPrintText; }
        }
        private PrintText curPrintText = new PrintText();
        /// <summary>
        /// 当前操作的新标签个数
        /// </summary>
        public int LabelNum = 0;
        #endregion

        #region 操作标签

        /// <summary>
        /// 构造函数
        /// </summary>
        public LabelContainer()
        {
            InitializeComponent();

            this.Tag = new LabelContainerTag();
            Rectory = new  SetControlRectangle(TopPanel1);
            Rectory.SetRectangel += new SetControlRectangle.SelectRectangel(Rectory_SetRectangel);
        }

        private void Rectory_SetRectangel(object sender, Rectangle e)
        {
            // Shows the rectangle in the parent's caption, so Parent must already be set when a
            // rectangle arrives.
            Parent.Text = "X-Print  Beta1中文版     " + e.ToString();
            // Every child of TopPanel1 is handled as a PrintText. Example: rectangle
            // (10,10,100,50) and a label at Left 20, Top 15, size 50x20 give 20>10, 70<110, 15>10,
            // 35<60, so the label turns yellow.
            foreach (object o in TopPanel1.Controls)
            {
                PrintText tt = o as PrintText;
                // Both spans are compared, with strict bounds. A label touching an edge is not
                // highlighted, and a label outside loses its highlight.
                if (tt.Left > e.X && tt.Left + tt.Width < e.X + e.Width && tt.Top > e.Y && tt.Top + tt.Height < e.Y + e.Height)
                {
                    tt.BackColor = Color.Yellow;
                }
                else
                {
                    tt.BackColor = Color.Transparent;
                }
            }
        }

        

        /// <summary>
        /// Wired to both this control's and TopPanel1's Resize. Example with the designer sizes:
        /// container 549x368 and page 504x308 put the page at (22,30); panel2 is 506x310, so it
        /// sits at 21+5=26 and 29+5=34.
        /// </summary>
        private void Container_Resize(object sender, EventArgs e)
        {
            // panel2 stays 2 px larger than the page in each direction.
            panel2.Width = TopPanel1.Width + 2;
            panel2.Height = TopPanel1.Height + 2;
            // Centring applies only when the page fits both ways; otherwise both panels are pinned
            // near the top-left and the container's AutoScroll reaches the rest.
            if (TopPanel1.Width < this.Width && TopPanel1.Height < this.Height)
            {
                TopPanel1.Left = (this.Width - TopPanel1.Width) / 2;
                TopPanel1.Top = (this.Height - TopPanel1.Height) / 2;
                // The +5 keeps panel2 shifted down and right of the page.
                panel2.Left = (this.Width - panel2.Width) / 2 + 5;
                panel2.Top = (this.Height - panel2.Height) / 2 + 5;
            }
            else
            {
                TopPanel1.Left = 2;
                TopPanel1.Top = 2;
                panel2.Left = 2 + 5;
                panel2.Top = 2 + 5;
            }

        }




        /// <summary>
        /// 设置创建新标签功能是否有效
        /// </summary>
        /// <param name="state"></param>
        public void AddLabelEnabled(bool state)
        {
            // The designer starts this item disabled, so labels can't be added from the menu until
            // a caller passes true.
            pop_AddNewLabel.Enabled = state;
        }

        private void pop_AddNewLabel_Click(object sender, EventArgs e)
        {
            // Counted before the dialog, so a cancelled dialog still raises LabelNum.
            LabelNum++;
            PrintClass.Controls.AddLabel addLabel_ = new PrintClass.Controls.AddLabel();
            addLabel_.SetLabel(TopPanel1);
            if (addLabel_.ShowDialog() == DialogResult.OK)
            {
                // New labels start at top 1, left 1; zero width and height make AddNewLabel give
                // the tag its default size.
                AddNewLabel(addLabel_.LabelName, addLabel_.LabelText, 1, 1, 0, 0);
            }
            // Disposed whatever the result, since a form shown with ShowDialog is not disposed
            // when it closes.
            addLabel_.Dispose();
        }

        /// <summary>
        /// 增加新的标签
        /// </summary>
        /// <param name="name"></param>
        /// <param name="text"></param>
        /// <param name="top"></param>
        /// <param name="left"></param>
        public void AddNewLabel(string name, string text, int top, int left, double width,double height)
        {
            // Width and height go only into the tag below; the control keeps PrintText's own size.
            PrintText printText = new PrintText();
            printText.Name = name;
            printText.Text = text;
            printText.Top = top;
            printText.Left = left;

            // Mouse-down selects the label; mouse-up writes its new position back into the tag.
            printText.LabelMouseDown += new EventHandler(printText_LabelMouseDown);
            printText.LabelMouseUp += new EventHandler(printText_LabelMouseUp);

            TopPanel1.Controls.Add(printText);
            TopPanel1.Refresh();

            // BringToFront places the new label above overlapping ones; then all highlights are
            // cleared so only it is yellow.
            printText.BringToFront();
            foreach (object o in TopPanel1.Controls)
            {
                PrintText tt = o as PrintText;
                tt.BackColor = Color.Transparent;
            }
            printText.BackColor = Color.Yellow;
            // CheckLockState(false) does not toggle. Unchecked returns true and leaves the size
            // unlocked; checked returns false and locks it, matching what pop_Lock_Click gives
            // existing labels.
            if (CheckLockState(false))
            {
                printText.LockLabelSize(false);
            }
            else
            {
                printText.LockLabelSize(true);
            }
            // The caption offers the opposite action, so while it offers to hide borders they are
            // shown and the new label gets a single border.
            if (pop_HideShowLabelBorder.Text == "隐藏标签边框")
            {
                printText.BorderStyle = BorderStyle.FixedSingle;
            }
            else
            {
                printText.BorderStyle = BorderStyle.None;
            }

            ((PrintTextTag)printText.Tag).Label1 = printText;
            ((PrintTextTag)printText.Tag).LabelContailner = this;
            ((PrintTextTag)printText.Tag).Name = printText.Name;
            ((PrintTextTag)printText.Tag).Text = printText.Text;
            ((PrintTextTag)printText.Tag).PointX = printText.Left;
            ((PrintTextTag)printText.Tag).PointY = printText.Top;
            // Both zero means no size was given, as from the add-label menu, and the tag gets 2.0
            // by 0.9; a single zero is kept as given.
            if (width == 0 && height == 0)
            {
                ((PrintTextTag)printText.Tag).Width = 2.0;
                ((PrintTextTag)printText.Tag).Height = 0.9;
            }
            else
            {
                ((PrintTextTag)printText.Tag).Width = width;
                ((PrintTextTag)printText.Tag).Height = height;
            }
            // Selected once the tag is filled, so the grid shows the new label's values.
            SetCurLabelAndCallPropertyGrid(printText);

        }


        private void pop_Lock_Click(object sender, EventArgs e)
        {
            // Flips the check, then locks every label if it became checked and unlocks them if it
            // became unchecked.
            bool locked = CheckLockState(true);
            foreach (object o in TopPanel1.Controls)
            {
                PrintText tt = o as PrintText;
                tt.LockLabelSize(locked);
            }

        }

        /// <summary>
        /// Returns true when pop_Lock was unchecked before the call. With toggle true it also
        /// toggles the check. Example: unchecked, then clicked, gives a checked item and
        /// LockLabelSize(true) on every label.
        /// </summary>
        private bool CheckLockState(bool toggle)
        {
            bool wasUnlocked = true;
            if (pop_Lock.Checked)
            {
                if (toggle)
                {
                    pop_Lock.Checked = false;
                }
                wasUnlocked = false;

            }
            else
            {
                if (toggle)
                {
                    pop_Lock.Checked = true;
                }
            }
            return wasUnlocked;
        }

        /// <summary>
        /// 删除标签
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void pop_DeleteLabel_Click(object sender, EventArgs e)
        {
            bool found = false;
            foreach (object o in TopPanel1.Controls)
            {
                PrintText tt = o as PrintText;
                // Labels are matched by Name. curPrintText starts, and after a delete starts again,
                // as a PrintText that was never added, so with no selection the search fails and
                // the warning is shown.
                if (tt.Name == curPrintText.Name)
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                MessageBox.Show("请先选中标签后再删除. ", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            TopPanel1.Controls.Remove(curPrintText);
            // After removal the label is disposed; the reset below makes a second delete show the
            // warning.
            curPrintText.Dispose();
            curPrintText = new PrintText();
            TopPanel1.Refresh();

        }

        private void pop_HideShowLabelBorder_Click(object sender, EventArgs e)
        {
            // The caption is the state: it is flipped first, then every label gets the matching
            // border.
            if (pop_HideShowLabelBorder.Text == "隐藏标签边框")
            {
                pop_HideShowLabelBorder.Text = "显示标签边框";

                foreach (object o in TopPanel1.Controls)
                {
                    PrintText tt = o as PrintText;
                    tt.BorderStyle = BorderStyle.None;
                }
            }
            else
            {
                pop_HideShowLabelBorder.Text = "隐藏标签边框";
                foreach (object o in TopPanel1.Controls)
                {
                    PrintText tt = o as PrintText;
                    tt.BorderStyle = BorderStyle.FixedSingle;
                }
            }
        }

        /// <summary>
        /// 查看模板XML代码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pop_ViewCode_Click(object sender, EventArgs e)
        {
            // Analyze returns a file path for ViewXML; an empty string ends the command without
            // opening a dialog.
            XPrintLib.Xml.SaveToXml s2x = new XPrintLib.Xml.SaveToXml();
            s2x.LabelContainer_ = this;
            string xmlPath = s2x.Analyze("");
            if (xmlPath == string.Empty) return;

            XPrintLib.Xml.ViewXML view = new XPrintLib.Xml.ViewXML();
            view.SetFilePath = xmlPath;
            view.ShowDialog();
            view.Dispose();
        }

        #endregion

        #region 菜单 创建新模板事件
        /// <summary>
        /// 创建新的模板
        /// </summary>
        public event System.EventHandler CreateNewMadal;
        private void pop_CreateNewModal_Click(object sender, EventArgs e)
        {
            // Raised with null sender and arguments, so handlers cannot rely on either.
            if (CreateNewMadal != null)
            {
                CreateNewMadal(null, null);
            }
        }

        #endregion
        #region 菜单，打开模板对话框
        /// <summary>
        /// 打开模板，调出对话框
        /// </summary>
        public event System.EventHandler OpenXmlFile;

        private void pop_OpenModal_Click(object sender, EventArgs e)
        {
            // Like CreateNewMadal, raised with null sender and arguments.
            if (OpenXmlFile != null)
            {
                OpenXmlFile(null, null);
            }
        }

        #endregion
        #region printText事件
        /// <summary>
        /// 鼠标点击标签触发此函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void printText_LabelMouseDown(object sender, EventArgs e)
        {
            // Clears every highlight; the clicked label itself is not made yellow here.
            foreach (object o in TopPanel1.Controls)
            {
                PrintText tt = o as PrintText;
                tt.BackColor = Color.Transparent;
            }
            SetCurLabelAndCallPropertyGrid((PrintText)sender);
        }

        /// <summary>
        /// 重设标签位置之后触发次函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void printText_LabelMouseUp(object sender, EventArgs e)
        {
            ((PrintTextTag)((PrintText)sender).Tag).Label1 = (PrintText)sender;
            ((PrintTextTag)((PrintText)sender).Tag).PointX = ((PrintText)sender).Left;
            ((PrintTextTag)((PrintText)sender).Tag).PointY = ((PrintText)sender).Top;
            // Runs after the tag holds the dropped position, so listeners see the new PointX and
            // PointY.
            SetCurLabelAndCallPropertyGrid((PrintText)sender);

            TopPanel1.Refresh();
        }

        /// <summary>
        /// 当标签被选定时执行的事件
        /// </summary>
        public event SetCurLabelAndCallPropertyGridDelegate SetCurLabel_CallPropertyGrid;
        // 定义委托
        [Description("当前标签被选定或激活时触发此事件")]
        [Category("自定义事件")]
        public delegate void SetCurLabelAndCallPropertyGridDelegate(PrintText ptText);


        private void SetCurLabelAndCallPropertyGrid(PrintText ptText)
        {
            // Each selection path ends here; curPrintText is the label that delete removes.
            curPrintText = ptText;
            if (SetCurLabel_CallPropertyGrid != null)
            {
                SetCurLabel_CallPropertyGrid(ptText);
            }
        }
        #endregion

        /// <summary>
        /// 单击纸张触发此事件
        /// </summary>
        [Description("单击纸张时触发此事件")]
        [Category("杂项")]
        public event System.EventHandler PaperMouseDown;

        /// <summary>
        /// 单击标签容器时触发,用于判断有无选中标签
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TopPanel1_MouseClick(object sender, MouseEventArgs e)
        {
            // Highlights are cleared only when PaperMouseDown has a subscriber. curPrintText is
            // left as it was, so delete still removes the last selected label.
            if (PaperMouseDown != null)
            {
                foreach (object o in TopPanel1.Controls)
                {
                    PrintText tt = o as PrintText;
                    tt.BackColor = Color.Transparent;
                }
                PaperMouseDown(sender, e);
            }
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// Owns popMenu, which Dispose releases through it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ContextMenuStrip popMenu;
        private System.Windows.Forms.ToolStripMenuItem pop_AddNewLabel;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem pop_Lock;
        private System.Windows.Forms.ToolStripMenuItem pop_DeleteLabel;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem pop_ViewCode;
        private System.Windows.Forms.ToolStripMenuItem pop_HideShowLabelBorder;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem pop_CreateNewModal;
        private System.Windows.Forms.ToolStripMenuItem pop_OpenModal;
        /// <summary>
        /// Public, so outside code can reach the page and its labels directly.
        /// </summary>
        public TopPanel TopPanel1;
        public ShadowPanel panel2;

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// pop_Lock starts unchecked and the border caption offers hiding, so new labels start
        /// unlocked and framed. TopPanel1 is added before panel2, which places it above panel2 in
        /// z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.popMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pop_AddNewLabel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.pop_Lock = new System.Windows.Forms.ToolStripMenuItem();
            this.pop_HideShowLabelBorder = new System.Windows.Forms.ToolStripMenuItem();
            this.pop_DeleteLabel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.pop_ViewCode = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.pop_CreateNewModal = new System.Windows.Forms.ToolStripMenuItem();
            this.pop_OpenModal = new System.Windows.Forms.ToolStripMenuItem();
            this.TopPanel1 = new TopPanel();
            this.panel2 = new ShadowPanel();
            this.popMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // popMenu
            // 
            this.popMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pop_AddNewLabel,
            this.toolStripMenuItem3,
            this.pop_OpenModal,
            this.pop_CreateNewModal,
            this.toolStripMenuItem1,
            this.pop_Lock,
            this.pop_HideShowLabelBorder,
            this.pop_DeleteLabel,
            this.toolStripMenuItem2,
            this.pop_ViewCode});
            this.popMenu.Name = "popMenu";
            this.popMenu.Size = new System.Drawing.Size(153, 198);
            // 
            // pop_AddNewLabel
            // 
            this.pop_AddNewLabel.Enabled = false;
            this.pop_AddNewLabel.Name = "pop_AddNewLabel";
            this.pop_AddNewLabel.Size = new System.Drawing.Size(152, 22);
            this.pop_AddNewLabel.Text = "添加新标签";
            this.pop_AddNewLabel.Click += new System.EventHandler(this.pop_AddNewLabel_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(149, 6);
            // 
            // pop_Lock
            // 
            this.pop_Lock.Image = XPrintLib.Properties.Resources.Lock;
            this.pop_Lock.Name = "pop_Lock";
            this.pop_Lock.Size = new System.Drawing.Size(152, 22);
            this.pop_Lock.Text = "锁定标签大小";
            this.pop_Lock.Click += new System.EventHandler(this.pop_Lock_Click);
            // 
            // pop_HideShowLabelBorder
            // 
            this.pop_HideShowLabelBorder.Name = "pop_HideShowLabelBorder";
            this.pop_HideShowLabelBorder.Size = new System.Drawing.Size(152, 22);
            this.pop_HideShowLabelBorder.Text = "隐藏标签边框";
            this.pop_HideShowLabelBorder.Click += new System.EventHandler(this.pop_HideShowLabelBorder_Click);
            // 
            // pop_DeleteLabel
            // 
            this.pop_DeleteLabel.Image = XPrintLib.Properties.Resources.delete;
            this.pop_DeleteLabel.Name = "pop_DeleteLabel";
            this.pop_DeleteLabel.Size = new System.Drawing.Size(152, 22);
            this.pop_DeleteLabel.Text = "删除标签";
            this.pop_DeleteLabel.Click += new System.EventHandler(this.pop_DeleteLabel_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(149, 6);
            // 
            // pop_ViewCode
            // 
            this.pop_ViewCode.Image = XPrintLib.Properties.Resources.search16;
            this.pop_ViewCode.Name = "pop_ViewCode";
            this.pop_ViewCode.Size = new System.Drawing.Size(152, 22);
            this.pop_ViewCode.Text = "查看模板代码";
            this.pop_ViewCode.Click += new System.EventHandler(this.pop_ViewCode_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(149, 6);
            // 
            // pop_CreateNewModal
            // 
            this.pop_CreateNewModal.Name = "pop_CreateNewModal";
            this.pop_CreateNewModal.Size = new System.Drawing.Size(152, 22);
            this.pop_CreateNewModal.Text = "创建新模板";
            this.pop_CreateNewModal.Click += new System.EventHandler(this.pop_CreateNewModal_Click);
            // 
            // pop_OpenModal
            // 
            this.pop_OpenModal.Name = "pop_OpenModal";
            this.pop_OpenModal.Size = new System.Drawing.Size(152, 22);
            this.pop_OpenModal.Text = "打开模板...";
            this.pop_OpenModal.Click += new System.EventHandler(this.pop_OpenModal_Click);
            // 
            // TopPanel1
            // 
            this.TopPanel1.BackColor = System.Drawing.Color.White;
            this.TopPanel1.ContextMenuStrip = this.popMenu;
            this.TopPanel1.Location = new System.Drawing.Point(20, 28);
            this.TopPanel1.Name = "TopPanel1";
            this.TopPanel1.Size = new System.Drawing.Size(504, 308);
            this.TopPanel1.TabIndex = 1;
            this.TopPanel1.TabStop = true;
            this.TopPanel1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TopPanel1_MouseClick);
            this.TopPanel1.Resize += new System.EventHandler(this.Container_Resize);
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.BorderColor = System.Drawing.Color.LightSteelBlue;
            this.panel2.Location = new System.Drawing.Point(20, 28);
            this.panel2.Name = "panel2";
            this.panel2.PanelColor = System.Drawing.Color.White;
            this.panel2.Size = new System.Drawing.Size(509, 313);
            this.panel2.TabIndex = 0;
            // 
            // LabelContainer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.BackgroundImage = XPrintLib.Properties.Resources.LabelContainerBackground;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.TopPanel1);
            this.Controls.Add(this.panel2);
            this.Name = "LabelContainer";
            this.Size = new System.Drawing.Size(549, 368);
            this.Resize += new System.EventHandler(this.Container_Resize);
            this.popMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }

}
