/*
 * A bordered picture-box tile for one change-scene effect. LoadFromEChangeSenceEffect stores the
 * effect and takes the tile's image and text from the plugin that ChangeSenceEffectsCreator
 * returns for it. Mouse enter and leave set isMouseEnter and invalidate, so OnPaint picks the
 * look. With the pointer away, the tile shows the plain picture. While hovered, it shows either
 * the text wrapped per character and centred in place of the picture, or, with IsShowDescribe off,
 * the picture framed in yellow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DirectUI.Controls;
using System.Windows.Forms;
using System.Drawing;

namespace MMSenceV2Moudle
{
    public class SEChangeSenceEffect : DUIPictureBox
    {
        public SEChangeSenceEffect()
        {
            this.Border.BorderWidth = 1;
        }

        public void LoadFromEChangeSenceEffect(GlobalPublic.EChangeSenceEffect eChangeSenceEffect)
        {
            // Kept internal so the picker dialog can hand this tile's effect back on click.
            this.eChangeSenceEffect = eChangeSenceEffect;
            var sefplugin = ModuleCreator.ChangeSenceEffectsCreator.GetIChangeSenceEffectsPlugin(eChangeSenceEffect);
            this.Image = sefplugin.Icon;
            this.Text = sefplugin.Text;
            // Clears hover state so a reloaded tile paints its normal look until the mouse enters
            // again.
            this.isMouseEnter = false;
        }
        internal GlobalPublic.EChangeSenceEffect eChangeSenceEffect;

        private bool isMouseEnter;
        private bool isShowDescribe = true;

        public bool IsShowDescribe
        {
            get { return isShowDescribe; }
            set { isShowDescribe = value; }
        }

        public override bool CanFocus
        {
            get
            {
                return false;
            }
        }

        public override bool CanMouseThrough
        {
            get
            {
                return true;
            }
        }

        public override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            isMouseEnter = true;
            this.Invalidate();
        }

        public override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            isMouseEnter = false;
            this.Invalidate();
        }

        public override void OnPaint(PaintEventArgs e)
        {
            if (isMouseEnter)
            {
                if (IsShowDescribe)
                {
                    // Each character is measured alone, so a line's width is the sum of
                    // single-character widths. An empty Text leaves both lists empty, and nothing
                    // is drawn.
                    var words = this.Text.Select(n => n.ToString()).ToList();
                    var sizes = words.Select(n => TextRenderer.MeasureText(n, this.Font)).ToList();
                    var newword = new List<string>();
                    var temp = "";
                    var width = 0;
                    while (sizes.Count > 0)
                    {
                        // A character that would overflow the width closes the current line and is
                        // retried on a fresh line. A character wider than the tile takes a line of
                        // its own.
                        width += sizes[0].Width;
                        // Example with a 50-wide tile and 20-wide characters: four characters run
                        // 20, 40, then 60 overflows, giving two lines of two characters each.
                        if (width > this.Width && temp != "")
                        {
                            newword.Add(temp);
                            temp = "";
                            width = 0;
                        }
                        else
                        {
                            temp += words[0];
                            sizes.RemoveAt(0);
                            words.RemoveAt(0);
                            if (sizes.Count == 0)
                            {
                                newword.Add(temp);
                                temp = "";
                                width = 0;
                            }
                        }
                    }
                    var height = newword.Sum(n => TextRenderer.MeasureText(n, this.Font).Height);
                    // Centres the block vertically, clamped to the top when the text is taller
                    // than the tile. A 50-high tile with two 12-high lines starts at (50-24)/2 =
                    // 13.
                    var lastHeight = Math.Max(0, this.Height - height) / 2;
                    newword.ForEach(n =>
                    {
                        var size = TextRenderer.MeasureText(n, this.Font);
                        e.Graphics.DrawString(n, this.Font, Brushes.Black,
                            new PointF((this.Width - size.Width) / 2, lastHeight));
                        lastHeight += size.Height;
                    });
                }
                else
                {
                    // Base painting happens only here and in the non-hover branch. The describe
                    // branch skips it, so the hovered text replaces the picture.
                    base.OnPaint(e);
                    using (var pen = new Pen(Brushes.Yellow, 2f))
                    {
                        // The frame is inset by 1 pixel so the 2-pixel pen's stroke stays within
                        // the client area.
                        e.Graphics.DrawRectangle(pen,
                            new Rectangle(1, 1, this.ClientSize.Width - 2, this.ClientSize.Height - 2));
                    }
                }
            }
            else
                base.OnPaint(e);
        }
    }
}
