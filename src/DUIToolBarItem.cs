/*
 * A toolbar button that raises its own Click event from real mouse clicks and from PerformClick.
 * OnMouseEnter and OnMouseLeave set a hover flag and invalidate. OnPaintBackground then draws a
 * 2-pixel yellow border while hovered and a 1-pixel black one otherwise.
 */
using DirectUI.Core;
using System;
using System.Windows.Forms;

namespace MMSenceV2Moudle
{

    public class DUIToolBarItem : DUIControl
    {
        public event EventHandler Click;
        protected virtual void OnClick(EventArgs e)
        {
            if (Click != null)
            {
                Click(this, e);
            }
        }

        private bool isMouseEnter;
        public override void OnMouseEnter(EventArgs e)
        {
            isMouseEnter = true;
            Invalidate();
            base.OnMouseEnter(e);
        }
        public override void OnMouseLeave(EventArgs e)
        {
            isMouseEnter = false;
            Invalidate();
            base.OnMouseLeave(e);
        }
        public override void OnPaintBackground(PaintEventArgs e)
        {
            if (isMouseEnter)
            {
                Border.BorderWidth = 2;
                Border.BorderColor = System.Drawing.Color.Yellow;
            }
            else
            {
                Border.BorderWidth = 1;
                Border.BorderColor = System.Drawing.Color.Black;
            }
            base.OnPaintBackground(e);
        }
        #region 可通过直接调用而不是通过用户交互来生成 Click 事件。
        /// <summary>
        /// Raises Click, then calls base.OnMouseClick directly with a fake left single click at
        /// 0,0, so MouseClick subscribers also run and Click is not raised a second time.
        /// </summary>
        public void PerformClick()
        {
            this.OnClick(null);
            base.OnMouseClick(new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }
        #endregion

        /// <summary>
        /// Click is raised with null EventArgs, so Click handlers must not read their e argument.
        /// </summary>
        public override void OnMouseClick(MouseEventArgs e)
        {
            this.OnClick(null);
            base.OnMouseClick(e);
        }
    }
}
