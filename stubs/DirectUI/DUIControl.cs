// Stand-in for the DirectUI control library: a windowless control, drawn and given the mouse and
// the keys by the WinForms control that hosts it (DUIHostControl).
using System;
using System.Drawing;
using System.Windows.Forms;
using DirectUI.Collection;

namespace DirectUI.Core
{
    public class DUIBorder
    {
        public DUIBorder()
        {
            BorderColor = Color.Black;
        }

        public int BorderWidth { get; set; }
        public Color BorderColor { get; set; }
    }

    public class DUIControl
    {
        private int width;
        private int height;
        private readonly DUIBorder border = new DUIBorder();
        private readonly DUIControlCollection dUIControls;

        /// <summary>
        /// The host of a root control; null below the root.
        /// </summary>
        internal Control Host;

        /// <summary>
        /// How far the children are scrolled up.
        /// </summary>
        internal int ScrollTop;

        public DUIControl()
        {
            dUIControls = new DUIControlCollection(this);
            BackColor = Color.Transparent;
            Font = Control.DefaultFont;
            Text = "";
        }

        public event MouseEventHandler MouseClick;

        public DUIControl Parent { get; internal set; }
        public int X { get; set; }
        public int Y { get; set; }

        public int Width
        {
            get { return width; }
            set { SetSize(value, height); }
        }

        public int Height
        {
            get { return height; }
            set { SetSize(width, value); }
        }

        public int Right
        {
            get { return X + Width; }
        }

        public Size ClientSize
        {
            get { return new Size(width, height); }
        }

        public DockStyle Dock { get; set; }
        public Color BackColor { get; set; }
        public Image BackgroundImage { get; set; }
        public virtual string Text { get; set; }
        public Font Font { get; set; }
        public string ToolTip { get; set; }

        public DUIBorder Border
        {
            get { return border; }
        }

        public DUIControlCollection DUIControls
        {
            get { return dUIControls; }
        }

        public virtual bool CanFocus
        {
            get { return true; }
        }

        /// <summary>
        /// True when a mouse event that this control gets goes on to its parent too.
        /// </summary>
        public virtual bool CanMouseThrough
        {
            get { return false; }
        }

        private void SetSize(int newWidth, int newHeight)
        {
            if (newWidth != width || newHeight != height)
            {
                width = newWidth;
                height = newHeight;
                OnResize(EventArgs.Empty);
            }
        }

        /// <summary>
        /// The topmost parent, the one that a host holds.
        /// </summary>
        private DUIControl Root
        {
            get { return Parent == null ? this : Parent.Root; }
        }

        public void Invalidate()
        {
            if (Root.Host != null)
            {
                Root.Host.Invalidate();
            }
        }

        /// <summary>
        /// The point's place in the host's client area.
        /// </summary>
        internal Point PointToHost(Point point)
        {
            for (DUIControl c = this; c.Parent != null; c = c.Parent)
            {
                point.Offset(c.X, c.Y - c.Parent.ScrollTop);
            }
            return point;
        }

        public Point PointToScreen(Point point)
        {
            return Root.Host.PointToScreen(PointToHost(point));
        }

        /// <summary>
        /// Lays the docked children out: Top and Bottom ones first, then Fill ones in what is left.
        /// </summary>
        internal void LayoutDocked()
        {
            Rectangle rest = new Rectangle(0, 0, width, height);
            foreach (DUIControl c in dUIControls)
            {
                if (c.Dock == DockStyle.Top)
                {
                    c.X = rest.X;
                    c.Y = rest.Y;
                    c.Width = rest.Width;
                    rest.Y += c.Height;
                    rest.Height -= c.Height;
                }
                else if (c.Dock == DockStyle.Bottom)
                {
                    c.X = rest.X;
                    c.Y = rest.Bottom - c.Height;
                    c.Width = rest.Width;
                    rest.Height -= c.Height;
                }
            }
            foreach (DUIControl c in dUIControls)
            {
                if (c.Dock == DockStyle.Fill)
                {
                    c.X = rest.X;
                    c.Y = rest.Y;
                    c.SetSize(rest.Width, Math.Max(0, rest.Height));
                }
            }
        }

        public virtual void OnPaintBackground(PaintEventArgs e)
        {
            using (SolidBrush brush = new SolidBrush(BackColor))
            {
                e.Graphics.FillRectangle(brush, 0, 0, width, height);
            }
            if (BackgroundImage != null)
            {
                e.Graphics.DrawImage(BackgroundImage, 0, 0, width, height);
            }
            if (border.BorderWidth > 0)
            {
                using (Pen pen = new Pen(border.BorderColor, border.BorderWidth))
                {
                    float half = border.BorderWidth / 2f;
                    e.Graphics.DrawRectangle(pen, half, half, width - border.BorderWidth, height - border.BorderWidth);
                }
            }
        }

        public virtual void OnPaint(PaintEventArgs e)
        {
        }

        public virtual void OnMouseEnter(EventArgs e)
        {
        }

        public virtual void OnMouseLeave(EventArgs e)
        {
        }

        public virtual void OnMouseClick(MouseEventArgs e)
        {
            if (MouseClick != null)
            {
                MouseClick(this, e);
            }
        }

        public virtual void OnMouseUp(MouseEventArgs e)
        {
        }

        /// <summary>
        /// Goes up to the parents until a scrollable control takes it.
        /// </summary>
        public virtual void OnMouseWheel(MouseEventArgs e)
        {
            if (Parent != null)
            {
                Parent.OnMouseWheel(e);
            }
        }

        public virtual void OnKeyDown(KeyEventArgs e)
        {
        }

        public virtual void OnResize(EventArgs e)
        {
            LayoutDocked();
        }
    }

    public class DUIControlCollection : ItemCollection<DUIControl, DUIControl>
    {
        public DUIControlCollection(DUIControl owner) : base(owner)
        {
        }

        public override void Add(DUIControl control)
        {
            Insert(Count, control);
        }

        public override void Insert(int index, DUIControl control)
        {
            base.Insert(index, control);
            control.Parent = owner;
            owner.LayoutDocked();
            owner.Invalidate();
        }

        public override void Remove(DUIControl control)
        {
            if (control.Parent == owner)
            {
                base.Remove(control);
                control.Parent = null;
                owner.LayoutDocked();
                owner.Invalidate();
            }
        }

        public override void Clear()
        {
            foreach (DUIControl control in this)
            {
                control.Parent = null;
            }
            base.Clear();
            owner.Invalidate();
        }
    }

    /// <summary>
    /// A control whose children may reach below it; the mouse wheel scrolls them.
    /// </summary>
    public class DUIScrollableControl : DUIControl
    {
        public override void OnMouseWheel(MouseEventArgs e)
        {
            int contentHeight = 0;
            foreach (DUIControl c in DUIControls)
            {
                contentHeight = Math.Max(contentHeight, c.Y + c.Height);
            }
            ScrollTop = Math.Max(0, Math.Min(ScrollTop - e.Delta / 4, contentHeight - Height));
            Invalidate();
        }
    }
}
