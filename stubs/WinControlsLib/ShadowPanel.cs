// Stand-in for ShadowPanel of the outside control library WinControlsLib, which can't be had here.
using System.Drawing;
using System.Windows.Forms;

namespace WinControlsLib
{
    /// <summary>
    /// The shadow behind the paper: its area filled with PanelColor inside a BorderColor frame.
    /// </summary>
    public class ShadowPanel : Panel
    {
        private Color borderColor = Color.Gray;
        private Color panelColor = Color.White;

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Invalidate(); }
        }

        public Color PanelColor
        {
            get { return panelColor; }
            set { panelColor = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (SolidBrush brush = new SolidBrush(panelColor))
            using (Pen pen = new Pen(borderColor))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
        }
    }
}
