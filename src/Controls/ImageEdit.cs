/*
 * A dialog that places copies of the first three controls of a sheet panel over a picture, lets
 * the user drag and resize the picture with the mouse, then renders the panel into a bitmap file.
 * The caller passes the sheet panel to the constructor and calls SetPicture before showing the
 * form, and Load then adds the label copies. The mouse handlers share p, p1 and
 * m_MousePointPosition: hovering picks a mode and a cursor, and a move with the left button held
 * applies that mode. The accept button writes the file under PrintTemp in the startup folder,
 * exposes its path through ImgPath and closes with OK, while cancel closes with Cancel.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using XPrintLib.Controls.LabelContainer;

namespace XPrintLib.Controls
{
    public partial class ImageEdit : Form
    {
        #region 属性
        /// <summary>
        /// Width in pixels of the strip along each edge of the picture that MousePointPosition
        /// treats as a resize handle.
        /// </summary>
        private const Int32 Band = 5;
        /// <summary>
        /// Smallest size a resize may leave the picture at; MouseMove clamps width and height to
        /// these after every step.
        /// </summary>
        private const Int32 MinWidth = 18;
        private const Int32 MinHeight = 16;
        /// <summary>
        /// Mode chosen while hovering with no left button held. Only the hover branch of MouseMove
        /// and MouseLeave change it, so it stays fixed for the whole of a drag.
        /// </summary>
        EnumMousePointPosition m_MousePointPosition;

        /// <summary>
        /// p is the press point and p1 the last point seen during a right or bottom resize. Drag
        /// steps and left or top steps move the picture's origin along with the cursor, so the
        /// offset from the fixed p is already the step. Right and bottom steps leave the origin in
        /// place, so they measure from p1, which moves along.
        /// </summary>
        Point p;
        Point p1;
        /// <summary>
        /// Full path of the file written by the accept button. It is empty until then and is read
        /// by the caller after the dialog returns OK.
        /// </summary>
        string imgPath = string.Empty; public string ImgPath { get { return imgPath; } }
        #endregion 属性

        #region 构造函数
        /// <summary>
        /// The sheet panel whose controls Load copies; the constructor replaces the panel created
        /// here with its argument.
        /// </summary>
        private Panel LabelContainerPanel1 = new Panel();
        public ImageEdit(Panel lcPanel)
        {
            InitializeComponent();
            this.LabelContainerPanel1 = lcPanel;
        }
        #endregion 构造函数

        #region 等比例计算(外部事件)
        /// <summary>
        /// Scales a size so that its longer side becomes fixedValue, keeping the aspect ratio. For
        /// 1440x900 and 720 the longer side is 1440, the factor is 0.5 and the result is 720x450;
        /// for 600x800 the factor is 0.9 and the result is 540x720. Convert.ToInt32 rounds halves
        /// to even. With both sides zero the factor is infinite and the products are NaN, so
        /// Convert.ToInt32 throws OverflowException.
        /// </summary>
        private Size calculateNetImageSize(int oldWidth, int oldHeight, double fixedValue)
        {
            int MaxSizeFormPicture;
            if (oldWidth >= oldHeight)
                MaxSizeFormPicture = oldWidth;
            else
                MaxSizeFormPicture = oldHeight;
            double proportion = fixedValue / MaxSizeFormPicture;

            int newWidth = Convert.ToInt32(oldWidth * proportion);
            int newHeight = Convert.ToInt32(oldHeight * proportion);
            return new Size(newWidth, newHeight);
        }
        #endregion 等比例计算(外部事件)

        #region 自由调整图片大小
        /// <summary>
        /// Records the press point in both p and p1, so the first move in any mode measures from
        /// it.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            this.p.X = e.X;
            this.p.Y = e.Y;
            this.p1.X = e.X;
            this.p1.Y = e.Y;
        }

        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            Control control = sender as Control;
            // Left button held: apply the mode chosen while hovering. Example for a left-edge
            // step: pressing at X=2 and moving 10 pixels left gives e.X=-8, so Left drops by 10
            // and Width grows by 10. After that the cursor is again at X=2 within the picture.
            if (e.Button == MouseButtons.Left)
            {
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
                // Applied after the mode, so a resize here never leaves the picture below 18x16
                // pixels.
                if (control.Width < MinWidth)
                    control.Width = MinWidth;
                if (control.Height < MinHeight)
                    control.Height = MinHeight;
            }
            else
            {
                // No left button: classify the hover position and show the matching cursor on the
                // whole form.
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
                        this.Cursor = Cursors.SizeNS;   //双箭头指向上下  
                        break;
                    case EnumMousePointPosition.MouseSizeTop:
                        this.Cursor = Cursors.SizeNS;   //双箭头指向上下  
                        break;
                    case EnumMousePointPosition.MouseSizeLeft:
                        this.Cursor = Cursors.SizeWE;   //双箭头指向左右  
                        break;
                    case EnumMousePointPosition.MouseSizeRight:
                        this.Cursor = Cursors.SizeWE;   //双箭头指向左右  
                        break;
                    case EnumMousePointPosition.MouseSizeBottomLeft:
                        this.Cursor = Cursors.SizeNESW;   //双箭头指向右上左下  
                        break;
                    case EnumMousePointPosition.MouseSizeBottomRight:
                        this.Cursor = Cursors.SizeNWSE;   //双箭头指向左上右下  
                        break;
                    case EnumMousePointPosition.MouseSizeTopLeft:
                        this.Cursor = Cursors.SizeNWSE;   //双箭头指向左上右下  
                        break;
                    case EnumMousePointPosition.MouseSizeTopRight:
                        this.Cursor = Cursors.SizeNESW;   //双箭头指向右上左下  
                        break;
                }
            }
        }

        /// <summary>
        /// Leaving clears the mode, so a left-button move that arrives before a fresh hover changes
        /// nothing but the minimum-size checks.
        /// </summary>
        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            this.m_MousePointPosition = EnumMousePointPosition.MouseSizeNone;
            this.Cursor = Cursors.Arrow;   //箭头  

        }

        /// <summary>
        /// Sorts a point in control coordinates into a corner, edge or centre zone using Band,
        /// checking the corners first within each column. For a 100x50 picture, (3,20) is near the
        /// left edge but not within 5 of the top or bottom, so it gives MouseSizeLeft. (97,48)
        /// passes X&gt;95 and Y&gt;45, so it gives MouseSizeBottomRight, and (50,25) falls through
        /// to MouseDrag.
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

        #endregion 自由调整图片大小


        #region 调整背景图(添加文本标签到图像上)
        /// <summary>
        /// Copies controls of the sheet panel as plain Labels with the same name, text, bounds and
        /// border. Each copy is brought to the front so it sits above the picture. serialNumber is
        /// checked before it is incremented: values 1, 2 and 3 copy, and 4 breaks, so at most three
        /// are added. The foreach casts each control to PrintText.
        /// </summary>
        private void ImageEdit_Load(object sender, EventArgs e)
        {
            int serialNumber = 1;

            foreach (PrintText lb in this.LabelContainerPanel1.Controls)
            {
                //默认只应用三个标签到图片上
                if (serialNumber > 3) break; serialNumber++;
                Label newLabel = new Label();
                newLabel.Name = lb.Name;
                newLabel.Text = lb.Text;
                newLabel.Left = lb.Left;
                newLabel.Top = lb.Top;
                newLabel.Width = lb.Width;
                newLabel.Height = lb.Height;
                newLabel.BorderStyle = lb.BorderStyle;
                panel1.Controls.Add(newLabel); newLabel.BringToFront();
            }
        }

        /// <summary>
        /// 加载图片
        /// 按720像素等比例计算大小
        /// </summary>
        /// <param name="img">图片</param>
        public void SetPicture(Image img, int pixWidth, int pixHeight)
        {
            // The panel takes the sheet's pixel size, and the form is made larger than it by fixed
            // margins of 35 and 110 pixels.
            this.panel1.Width = pixWidth;
            this.panel1.Height = pixHeight;
            //为了便于移动，这里给定一个最小值。
            this.panel1.Left = 10;
            this.panel1.Top = 10;
            this.Width = panel1.Width + 35;
            this.Height = panel1.Height + 110;
            // The picture box stretches the image to its own size, so the size set below changes
            // only how the image is shown: scaled so that its longer side is 720 pixels.
            this.pictureBox1.Image = img;
            //等比例计算大小
            Size s = calculateNetImageSize(img.Width, img.Height, 720);
            this.pictureBox1.Width = s.Width;
            this.pictureBox1.Height = s.Height;
        }

        private void bt_use_Click(object sender, EventArgs e)
        {
            // The folder is created on first use, so the save below has somewhere to write.
            if (!Directory.Exists(Application.StartupPath + "\\PrintTemp"))
            {
                Directory.CreateDirectory(Application.StartupPath + "\\PrintTemp");
            }

            // Borders and scrolling are turned off before the capture and left off, because the
            // dialog closes right after.
            this.panel1.BorderStyle = BorderStyle.None; this.pictureBox1.BorderStyle = BorderStyle.None;
            this.panel1.AutoScroll = false;

            // Captures the whole panel at its sheet size, not only the visible part of the
            // picture. Mono's DrawToBitmap leaves out the controls on the panel, so the picture and
            // the labels are drawn here, from the bottom of the z-order up.
            Rectangle bounds = new Rectangle(0, 0, this.panel1.Width, this.panel1.Height);
            using (Bitmap bitmap = new Bitmap(bounds.Width, bounds.Height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(this.panel1.BackColor);
                    // Panel controls are ordered from the front of the z-order at index 0 to the
                    // back, so walking down from the last index paints back to front. The picture
                    // is drawn into its bounds, which scales it as StretchImage does. Every other
                    // control is cast to Label and drawn as its background and text, plus a
                    // one-pixel black frame when it has a border; that frame is one pixel narrower
                    // and shorter so that it stays inside the bounds.
                    for (int i = this.panel1.Controls.Count - 1; i >= 0; i--)
                    {
                        Control c = this.panel1.Controls[i];
                        if (c == this.pictureBox1)
                        {
                            g.DrawImage(this.pictureBox1.Image, c.Bounds);
                            continue;
                        }
                        using (SolidBrush back = new SolidBrush(c.BackColor))
                        using (SolidBrush fore = new SolidBrush(c.ForeColor))
                        {
                            g.FillRectangle(back, c.Bounds);
                            g.DrawString(c.Text, c.Font, fore, c.Bounds);
                        }
                        if (((Label)c).BorderStyle != BorderStyle.None)
                            g.DrawRectangle(Pens.Black, c.Left, c.Top, c.Width - 1, c.Height - 1);
                    }
                }
                // The file name is the current local time to the second, placed under PrintTemp in
                // the startup folder.
                imgPath = Application.StartupPath + "\\PrintTemp\\" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".jpg";
                bitmap.Save(imgPath);
            }
            // Setting DialogResult closes the modal dialog and makes ShowDialog return OK, after
            // which the caller reads ImgPath.
            this.DialogResult = DialogResult.OK;
        }
        #endregion 调整背景图(添加文本标签到图像上)

        /// <summary>
        /// Closes the modal dialog with Cancel; ImgPath keeps whatever value it had.
        /// </summary>
        private void bt_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
