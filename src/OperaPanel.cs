/*
 * Draws four navigation icons on a black DUI control and turns clicks on them into the FirstClick,
 * PreviousClick, NextClick and LastClick events. The width is split into quarters holding first,
 * previous, next and last in that order. Each 12 by 10 icon rectangle is centred in its quarter
 * and centred vertically in the control. OnPaint and OnMouseClick both recompute these rectangles
 * from the current ClientSize, so drawing and hit-testing stay in step after a resize. The images
 * are read from embedded resources when the panel is constructed.
 */
using System;
using System.Drawing;
using System.Linq;
using DirectUI.Core;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;

namespace MMSenceV2Moudle
{
    public class OperaPanel : DUIControl
    {
        private SynchronizationContext synchronizationContext;

        /// <summary>
        /// Each image is read from an embedded resource whose name must match the manifest name
        /// exactly. A missing one makes GetManifestResourceStream return null, and construction
        /// fails.
        /// </summary>
        private Image imagefirst = Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("MMSenceV2Moudle.Image.first.png"));

        private Image imagelast = Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("MMSenceV2Moudle.Image.last.png"));

        private Image imageprevious = Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("MMSenceV2Moudle.Image.previous.png"));

        private Image imagenext = Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("MMSenceV2Moudle.Image.next.png"));
        public OperaPanel()
        {
            this.synchronizationContext = SynchronizationContext.Current;
            this.BackColor = Color.Black;
        }

        public event Action FirstClick;
        /// <summary>
        /// The event is raised only when it has subscribers; with none, a click on the icon does
        /// nothing. The other three raisers follow the same pattern.
        /// </summary>
        protected virtual void OnFirstClick()
        {
            if (this.FirstClick != null)
                this.FirstClick();
        }

        public event Action LastClick;
        protected virtual void OnLastClick()
        {
            if (this.LastClick != null)
                this.LastClick();
        }

        public event Action PreviousClick;
        protected virtual void OnPreviousClick()
        {
            if (this.PreviousClick != null)
                this.PreviousClick();
        }

        public event Action NextClick;
        protected virtual void OnNextClick()
        {
            if (this.NextClick != null)
                this.NextClick();
        }

        public override bool CanFocus
        {
            get { return false; }
        }

        public override bool CanMouseThrough
        {
            get
            {
                return true;
            }
        }

        public override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawImage(imagefirst, this.FirstRegion);
            e.Graphics.DrawImage(imagelast, this.LastRegion);
            e.Graphics.DrawImage(imageprevious, this.PreviousRegion);
            e.Graphics.DrawImage(imagenext, this.NextRegion);
        }

        /// <summary>
        /// Every region is tested, not just the first match. The regions are disjoint while each
        /// quarter is at least 12 wide, but in a control narrower than 48 they overlap, and one
        /// click can raise two events.
        /// </summary>
        public override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (this.FirstRegion.Contains(e.Location))
                OnFirstClick();
            if (this.LastRegion.Contains(e.Location))
                OnLastClick();
            if (this.PreviousRegion.Contains(e.Location))
                OnPreviousClick();
            if (this.NextRegion.Contains(e.Location))
                OnNextClick();
        }

        private Rectangle FirstRegion
        {
            get
            {
                // Example with a 200 by 30 client area: each quarter is 50 wide, so the icon sits
                // at x (50-12)/2 = 19 and y (30-10)/2 = 10. Previous, Next and Last add 50, 100
                // and 150 to that x.
                var iconsize = new Size(12, 10);
                var region = new Rectangle(
                     (this.ClientSize.Width / 4 - iconsize.Width) / 2,
                     (this.ClientSize.Height - iconsize.Height) / 2,
                     iconsize.Width, iconsize.Height);
                return region;
            }
        }

        private Rectangle PreviousRegion
        {
            get
            {
                var iconsize = new Size(12, 10);
                var region = new Rectangle(
                    this.ClientSize.Width / 4 + (this.ClientSize.Width / 4 - iconsize.Width) / 2,
                    (this.ClientSize.Height - iconsize.Height) / 2,
                    iconsize.Width, iconsize.Height);
                return region;
            }
        }

        private Rectangle NextRegion
        {
            get
            {
                var iconsize = new Size(12, 10);
                var region = new Rectangle(
                    this.ClientSize.Width / 2 + (this.ClientSize.Width / 4 - iconsize.Width) / 2,
                    (this.ClientSize.Height - iconsize.Height) / 2,
                    iconsize.Width, iconsize.Height);
                return region;
            }
        }

        private Rectangle LastRegion
        {
            get
            {
                var iconsize = new Size(12, 10);
                // Width*3/4 is rounded once, unlike Width/4 and Width/2. For a width of 202 the
                // quarters start at 0, 50, 101 and 151.
                var region = new Rectangle(
                    this.ClientSize.Width * 3 / 4 + (this.ClientSize.Width / 4 - iconsize.Width) / 2,
                    (this.ClientSize.Height - iconsize.Height) / 2,
                    iconsize.Width, iconsize.Height);
                return region;
            }
        }
    }
}
