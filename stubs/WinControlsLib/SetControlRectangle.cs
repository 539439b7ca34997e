// Stand-in for SetControlRectangle of the outside control library WinControlsLib, which can't be had here.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WinControlsLib.Tool
{
    /// <summary>
    /// A rubber-band rectangle dragged with the left button on the control's empty area. On release
    /// after a drag, SetRectangel gets the rectangle in the control's coordinates.
    /// </summary>
    public class SetControlRectangle
    {
        public delegate void SelectRectangel(object sender, Rectangle e);
        public event SelectRectangel SetRectangel;

        private readonly Control control;
        private Point start;
        private Rectangle band = Rectangle.Empty;
        private bool pressed;

        public SetControlRectangle(Control control)
        {
            this.control = control;
            control.MouseDown += new MouseEventHandler(Control_MouseDown);
            control.MouseMove += new MouseEventHandler(Control_MouseMove);
            control.MouseUp += new MouseEventHandler(Control_MouseUp);
            control.Paint += new PaintEventHandler(Control_Paint);
        }

        private void Control_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            pressed = true;
            start = e.Location;
            band = Rectangle.Empty;
        }

        private void Control_MouseMove(object sender, MouseEventArgs e)
        {
            if (!pressed) return;
            band = Rectangle.FromLTRB(Math.Min(start.X, e.X), Math.Min(start.Y, e.Y), Math.Max(start.X, e.X), Math.Max(start.Y, e.Y));
            control.Invalidate();
        }

        private void Control_MouseUp(object sender, MouseEventArgs e)
        {
            if (!pressed) return;
            Control_MouseMove(sender, e);
            pressed = false;
            Rectangle selected = band;
            band = Rectangle.Empty;
            control.Invalidate();
            if (selected.Size != Size.Empty && SetRectangel != null)
            {
                SetRectangel(control, selected);
            }
        }

        private void Control_Paint(object sender, PaintEventArgs e)
        {
            if (band.Size == Size.Empty) return;
            using (Pen pen = new Pen(Color.Black))
            {
                pen.DashStyle = DashStyle.Dash;
                e.Graphics.DrawRectangle(pen, band);
            }
        }
    }
}
