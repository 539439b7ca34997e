/*
 * A text label for the sheet that the user moves and resizes with the mouse, with a PrintTextTag
 * kept in Tag for a property grid. The mouse handlers share p, p1 and m_MousePointPosition in the
 * same way as in ImageEdit: hovering chooses a mode and a cursor, and a move with the left button
 * held applies it. Resizing writes the new size in centimetres into the tag, and the tag's setters
 * write text, name, size and position back onto the label. Mouse presses and releases are passed
 * on through LabelMouseDown and LabelMouseUp.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace XPrintLib.Controls
{
    #region 打印对象(文本标签)
    [ToolboxItem(false)]
    public partial class PrintText : Label
    {
        #region 属性
        /// <summary>
        /// Band is the width of the edge zones used by MousePointPosition; MinWidth and MinHeight
        /// bound the size a resize may leave.
        /// </summary>
        private const Int32 Band = 5;
        private const Int32 MinWidth = 18;
        private const Int32 MinHeight = 16;
        EnumMousePointPosition m_MousePointPosition;

        /// <summary>
        /// p is the press point and p1 the last point of a right or bottom resize; MouseMove uses
        /// each for different modes.
        /// </summary>
        Point p;
        Point p1;
        /// <summary>
        /// Typed view of Tag. The getter casts, so it throws if Tag holds anything other than a
        /// PrintTextTag or null.
        /// </summary>
        public PrintTextTag SetPrintTextProp { get { return (PrintTextTag)this.Tag; } set { this.Tag = value; } }
        #endregion 属性

        #region 构造函数
        //是否允许拉伸标签大小 false-允许拉伸(默认) true-不允许拉伸
        private bool lockLabelSize = false;
        /// <summary>
        /// Handlers are wired before the size is set, so a size change here already runs
        /// PrintText_Resize. The tag exists by then, and its Width and Height setters skip the
        /// label because its Label1 is still null.
        /// </summary>
        public PrintText()
        {
            this.MouseDown += new MouseEventHandler(PrintText_MouseDown);
            this.MouseLeave += new EventHandler(PrintText_MouseLeave);
            this.MouseMove += new MouseEventHandler(PrintText_MouseMove);
            this.MouseUp += new MouseEventHandler(PrintText_MouseUp);
            this.Paint += new PaintEventHandler(PrintText_Paint);
            this.Resize += new EventHandler(PrintText_Resize);

            this.Tag = new PrintTextTag();
            this.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.BackColor = Color.Transparent;
            this.Width = 78;
            this.Height = 35;
            this.Font = new Font("宋体", 9F);   //设置字体大小
        }

        //设置高宽的时候动态同步坐标
        private void PrintText_Resize(object sender, EventArgs e)
        {
            ((PrintTextTag)this.Tag).Height = Tools.Round(this.Height / Tools.GetAbValue(), 2);
            ((PrintTextTag)this.Tag).Width = Tools.Round(this.Width / Tools.GetAbValue(), 2);
            // Before this repaint the tag has received pixels divided by the factor, rounded to
            // two places; with a factor of 40, a width of 78 becomes 1.95. Once Label1 is set,
            // those tag setters write the converted size back onto the label.
            this.Refresh();
        }

        //动态的把label画成矩型，否则当它的AutoSize为true的时候，divLabel放不住它 
        private void PrintText_Paint(object sender, PaintEventArgs e)
        {
            this.AutoSize = false;
        }
        #endregion 构造函数

        #region 打印对象按下鼠标左键事件
        /// <summary>
        /// Raises LabelMouseDown first, then highlights the label in yellow and records the press
        /// point in p and p1 for the moves that follow.
        /// </summary>
        private void PrintText_MouseDown(object sender, MouseEventArgs e)
        {
            LabelMouseDown?.Invoke(sender, e);
            this.BackColor = Color.Yellow;
            this.p.X = e.X;
            this.p.Y = e.Y;
            this.p1.X = e.X;
            this.p1.Y = e.Y;
        }
        /// <summary>
        /// Raised on every mouse press with the label as sender, before the label changes colour.
        /// </summary>
        public event EventHandler LabelMouseDown;
        #endregion 打印对象按下鼠标左键事件

        #region 打印对象鼠标移动事件
        /// <summary>
        /// Brings the label to the front on every move, hover included, so it paints above
        /// overlapping labels. Wide and High keep the size from before this step for the lock
        /// below; RightEdge and BottomEdge keep the edges that a left or top step must not move.
        /// </summary>
        private void PrintText_MouseMove(object sender, MouseEventArgs e)
        {
            this.BringToFront();
            int Wide = this.Width;
            int High = this.Height;
            int RightEdge = this.Right;
            int BottomEdge = this.Bottom;
            Control control = sender as Control;
            if (e.Button == MouseButtons.Left)
            {
                // Drag steps and left or top steps measure against the fixed p, because the
                // label's origin moves with the cursor. Right and bottom steps measure against p1,
                // which is advanced on each step.
                switch (this.m_MousePointPosition)
                {
                    case EnumMousePointPosition.MouseDrag:
                        control.Left = control.Left + e.X - this.p.X;
                        control.Top = control.Top + e.Y - this.p.Y;//鼠标拖动  
                        break;
                    case EnumMousePointPosition.MouseSizeBottom:
                        control.Height = control.Height + e.Y - this.p1.Y;
                        this.p1.X = e.X;
                        this.p1.Y = e.Y;
                        break;
                    case EnumMousePointPosition.MouseSizeBottomRight:
                        control.Width = control.Width + e.X - this.p1.X;
                        control.Height = control.Height + e.Y - this.p1.Y;
                        this.p1.X = e.X;
                        this.p1.Y = e.Y;
                        break;
                    case EnumMousePointPosition.MouseSizeRight:
                        control.Width = control.Width + e.X - this.p1.X;
                        this.p1.X = e.X;
                        this.p1.Y = e.Y;
                        break;
                    case EnumMousePointPosition.MouseSizeTop:
                        control.Top = control.Top + (e.Y - this.p.Y);
                        control.Height = control.Height - (e.Y - this.p.Y);
                        break;
                    case EnumMousePointPosition.MouseSizeLeft:
                        control.Left = control.Left + e.X - this.p.X;
                        control.Width = control.Width - (e.X - this.p.X);
                        break;
                    case EnumMousePointPosition.MouseSizeBottomLeft:
                        control.Left = control.Left + e.X - this.p.X;
                        control.Width = control.Width - (e.X - this.p.X);
                        control.Height = control.Height + e.Y - this.p1.Y;
                        this.p1.X = e.X;
                        this.p1.Y = e.Y;
                        break;
                    case EnumMousePointPosition.MouseSizeTopRight:
                        control.Top = control.Top + (e.Y - this.p.Y);
                        control.Width = control.Width + (e.X - this.p1.X);
                        control.Height = control.Height - (e.Y - this.p.Y);
                        this.p1.X = e.X;
                        this.p1.Y = e.Y;
                        break;
                    case EnumMousePointPosition.MouseSizeTopLeft:
                        control.Left = control.Left + e.X - this.p.X;
                        control.Top = control.Top + (e.Y - this.p.Y);
                        control.Width = control.Width - (e.X - this.p.X);
                        control.Height = control.Height - (e.Y - this.p.Y);
                        break;
                }
                // Applied after every step. The lock check comes after it so a locked label keeps
                // exactly its old size. A left or top edge stops where the opposite edge allows.
                if (control.Width < MinWidth)
                {
                    // Example: with RightEdge at 100, a left-edge step that shrinks the width to
                    // 10 sets the width to 18 and Left to 82, so the right edge stays at 100.
                    control.Width = MinWidth;
                    if (this.m_MousePointPosition == EnumMousePointPosition.MouseSizeLeft || this.m_MousePointPosition == EnumMousePointPosition.MouseSizeBottomLeft || this.m_MousePointPosition == EnumMousePointPosition.MouseSizeTopLeft)
                        control.Left = RightEdge - MinWidth;
                }
                if (control.Height < MinHeight)
                {
                    control.Height = MinHeight;
                    if (this.m_MousePointPosition == EnumMousePointPosition.MouseSizeTop || this.m_MousePointPosition == EnumMousePointPosition.MouseSizeTopRight || this.m_MousePointPosition == EnumMousePointPosition.MouseSizeTopLeft)
                        control.Top = BottomEdge - MinHeight;
                }

                // With the lock on, width and height return to Wide and High, so a drag still
                // moves the label while its size stays as it was.
                if (this.lockLabelSize)
                {
                    control.Width = Wide;
                    control.Height = High;
                }
            }
            else
            {
                // With no left button held, the hover zone decides the mode and the label's own
                // cursor. With the lock on, a resize zone returns early: the cursor is left as it
                // was and the Refresh below is skipped, although the mode is still stored.
                this.m_MousePointPosition = MousePointPosition(control.Size, e);
                switch (this.m_MousePointPosition)
                {
                    case EnumMousePointPosition.MouseSizeNone:
                        this.Cursor = Cursors.Arrow;   //箭头  
                        break;
                    case EnumMousePointPosition.MouseDrag:
                        this.Cursor = Cursors.SizeAll;   //四向  
                        break;
                    case EnumMousePointPosition.MouseSizeBottom:
                        if (this.lockLabelSize) return;
                        this.Cursor = Cursors.SizeNS;   //双箭头指向上下  
                        break;
                    case EnumMousePointPosition.MouseSizeTop:
                        if (this.lockLabelSize) return;
                        this.Cursor = Cursors.SizeNS;   //双箭头指向上下  
                        break;
                    case EnumMousePointPosition.MouseSizeLeft:
                        if (this.lockLabelSize) return;
                        this.Cursor = Cursors.SizeWE;   //双箭头指向左右  
                        break;
                    case EnumMousePointPosition.MouseSizeRight:
                        if (this.lockLabelSize) return;
                        this.Cursor = Cursors.SizeWE;   //双箭头指向左右  
                        break;
                    case EnumMousePointPosition.MouseSizeBottomLeft:
                        if (this.lockLabelSize) return;
                        this.Cursor = Cursors.SizeNESW;   //双箭头指向右上左下  
                        break;
                    case EnumMousePointPosition.MouseSizeBottomRight:
                        if (this.lockLabelSize) return;
                        this.Cursor = Cursors.SizeNWSE;   //双箭头指向左上右下  
                        break;
                    case EnumMousePointPosition.MouseSizeTopLeft:
                        if (this.lockLabelSize) return;
                        this.Cursor = Cursors.SizeNWSE;   //双箭头指向左上右下  
                        break;
                    case EnumMousePointPosition.MouseSizeTopRight:
                        if (this.lockLabelSize) return;
                        this.Cursor = Cursors.SizeNESW;   //双箭头指向右上左下  
                        break;
                }
            }
            // Repaints after each move or hover that reaches this point.
            this.Refresh();
        }

        //是否允许拉伸标签大小 false-允许拉伸(默认) true-不允许拉伸
        public void LockLabelSize(bool _lockLabelSize)
        {
            // Only MouseMove reads the flag, so it takes effect from the next mouse move.
            this.lockLabelSize = _lockLabelSize;
        }
        #endregion 打印对象鼠标移动事件

        #region 打印对象鼠标移开事件
        /// <summary>
        /// Clearing the mode means a left-button move that arrives before a fresh hover changes
        /// nothing but the minimum-size checks.
        /// </summary>
        private void PrintText_MouseLeave(object sender, EventArgs e)
        {
            this.m_MousePointPosition = EnumMousePointPosition.MouseSizeNone;
            this.Cursor = Cursors.Arrow;   //箭头  
        }
        #endregion 打印对象鼠标移开事件

        #region 打印对象鼠标左键弹起事件
        private void PrintText_MouseUp(object sender, MouseEventArgs e)
        {

            // Only passes the release on; the mode stays until the next hover or leave.
            LabelMouseUp?.Invoke(sender, e);
        }
        public event EventHandler LabelMouseUp;
        #endregion 打印对象鼠标左键弹起事件


        #region 鼠标位置
        /// <summary>
        /// A point within Band of an edge picks that edge, and the corners are checked first. For a
        /// 78x35 label, (2,2) gives MouseSizeTopLeft and (76,20) gives MouseSizeRight because 76
        /// &gt; 73. (40,33) gives MouseSizeBottom because 33 &gt; 30.
        /// </summary>
        private EnumMousePointPosition MousePointPosition(Size size, MouseEventArgs e)
        {
            if (e.X >= -Band | e.X <= size.Width | e.Y >= -Band | e.Y <= size.Height)
            {
                if (e.X < Band)
                {
                    if (e.Y < Band)
                    {
                        return EnumMousePointPosition.MouseSizeTopLeft;
                    }
                    else if (e.Y > -Band + size.Height)
                    {
                        return EnumMousePointPosition.MouseSizeBottomLeft;
                    }
                    else
                    {
                        return EnumMousePointPosition.MouseSizeLeft;

                    }
                }
                else if (e.X > -Band + size.Width)
                {
                    if (e.Y < Band)
                    {
                        return EnumMousePointPosition.MouseSizeTopRight;
                    }
                    else if (e.Y > -Band + size.Height)
                    {
                        return EnumMousePointPosition.MouseSizeBottomRight;
                    }
                    else
                    {
                        return EnumMousePointPosition.MouseSizeRight;

                    }
                }
                else
                {
                    if (e.Y < Band)
                    {
                        return EnumMousePointPosition.MouseSizeTop;
                    }
                    else if (e.Y > -Band + size.Height)
                    {
                        return EnumMousePointPosition.MouseSizeBottom;
                    }
                    else
                    {
                        return EnumMousePointPosition.MouseDrag;
                    }
                }
            }
            else
            {
                return EnumMousePointPosition.MouseSizeNone;
            }
        }
        #endregion 鼠标位置
    }
    #endregion 打印对象(文本标签)

    #region 打印对象TAG属性
    /// <summary>
    /// Property object for a label; each setter stores its value and applies it to Label1. Text,
    /// Name, PointX and PointY use Label1 without a null check, so it must be assigned before they
    /// are set, while Width and Height check for null.
    /// </summary>
    [DefaultProperty("标签属性")]
    public class PrintTextTag
    {
        /// <summary>
        /// Label1 is the label that the setters update; LabelContailner supplies the TopPanel1 that
        /// Name searches for duplicate names.
        /// </summary>
        public PrintText Label1;
        public XPrintLib.Controls.LabelContainer.LabelContainer LabelContailner;

        private string _text = string.Empty;
        [Description("标签显示值")]
        [Category("标签外观")]
        public string Text
        {
            get { return _text; }
            set
            {
                this._text = value;
                Label1.Text = value;
            }
        }

        private string _name = string.Empty;
        [Description("标签名称")]
        [Category("标签外观")]
        public string Name
        {
            get { return _name; }
            set
            {
                // Rejects a name that another label on the same panel already has, and leaves the
                // old name in place. The check compares with Label1.Name, so re-entering the
                // label's own name passes: with labels A and B, renaming A to B is refused and
                // setting A to A is accepted. The loop casts every control on the panel to
                // PrintText.
                foreach (PrintText pn in LabelContailner.TopPanel1.Controls)
                {
                    if (pn.Name == value && value != Label1.Name)
                    {
                        MessageBox.Show("名称已经存在, 请重新设置.", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }
                this._name = value;
                Label1.Name = value;
            }
        }

        private double _width = 0.00;
        [Description("标签宽度")]
        [Category("标签大小(厘米)")]
        public double Width
        {
            get { return _width; }
            set
            {
                this._width = value;
                if (Label1 != null)
                {
                    // Centimetres times the factor, rounded to whole pixels. When the pixel width
                    // changes, the label's Resize writes back a value recomputed from those
                    // pixels: with a factor of 40, 1.96 cm gives 78 pixels, and the tag then holds
                    // 1.95.
                    Label1.Width = Convert.ToInt32(Tools.Round(value * Tools.GetAbValue(), 0));
                }
            }
        }

        private double _height = 0.00;
        [Description("标签高度")]
        [Category("标签大小(厘米)")]
        public double Height
        {
            get { return _height; }
            set
            {
                this._height = value;
                if (Label1 != null)
                {
                    Label1.Height = Convert.ToInt32(Tools.Round(value * Tools.GetAbValue(), 0));
                }
            }
        }

        //X、Y坐标，暂时只设置为像素
        private int _pointX = 0;
        /// <summary>
        /// Positions are plain pixels, written straight to Left and Top with no centimetre
        /// conversion.
        /// </summary>
        [Description("横座标值")]
        [Category("标签坐标")]
        public int PointX
        {
            get { return _pointX; }
            set
            {
                this._pointX = value;
                Label1.Left = value;
            }
        }

        private int _pointY = 0;
        [Description("纵座标值")]
        [Category("标签坐标")]
        public int PointY
        {
            get { return _pointY; }
            set
            {
                this._pointY = value;
                Label1.Top = value;
            }
        }
    }
    #endregion 打印对象TAG属性
}
