// Stand-in for the DirectUI control library: a picture box and a label.
using System.Drawing;
using System.Windows.Forms;
using DirectUI.Core;

namespace DirectUI.Controls
{
    public class DUIPictureBox : DUIControl
    {
        public Image Image { get; set; }

        public override void OnPaint(PaintEventArgs e)
        {
            if (Image != null)
            {
                e.Graphics.DrawImage(Image, new Rectangle(Point.Empty, ClientSize));
            }
            base.OnPaint(e);
        }
    }

    /// <summary>
    /// Sizes itself to its text.
    /// </summary>
    public class DUILabel : DUIControl
    {
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                Size size = TextRenderer.MeasureText(value, Font);
                Width = size.Width;
                Height = size.Height;
                Invalidate();
            }
        }

        public override void OnPaint(PaintEventArgs e)
        {
            TextRenderer.DrawText(e.Graphics, Text, Font, Point.Empty, SystemColors.ControlText);
            base.OnPaint(e);
        }
    }
}
