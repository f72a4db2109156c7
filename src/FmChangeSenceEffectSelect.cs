/*
 * Modal picker that lays out one tile per change-scene effect and reports the one the user clicks.
 * On Load the tiles are built from ChangeSenceEffectsCreator.Instances ordered by ZIndex, each 50
 * by 50. A tile click stores its effect in SelectEChangeSenceEffect, sets DialogResult to OK and
 * closes the form. ShowDialog presets Cancel, and in this form only a tile click sets OK.
 * ResetPosition places the tiles in a grid after Load and again on every resize.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DirectUI.Core;
using ModuleCreator;
using ModuleInterface;
using GlobalPublic;

namespace MMSenceV2Moudle
{
    public class FmChangeSenceEffectSelect : DUIForm
    {
        private static object syncRoot = new object();
        private static FmChangeSenceEffectSelect instance;
        public static FmChangeSenceEffectSelect Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {
                            instance = new FmChangeSenceEffectSelect();
                        }
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Not reset when the dialog opens, so after a Cancel it can still hold an earlier pick;
        /// read it only when ShowDialog returns OK.
        /// </summary>
        public EChangeSenceEffect SelectEChangeSenceEffect { get; set; }

        public FmChangeSenceEffectSelect()
        {
            this.InitializeComponent();
        }

        private int space = 5;
        private Size effectSize = new Size(50, 50);
        private void FmTransformEffect_Load(object sender, EventArgs e)
        {
            // Clearing first means a repeated Load rebuilds the tiles instead of adding a second
            // set beside them.
            this.DUIControls.Clear();
            ChangeSenceEffectsCreator.Instances.OrderBy(c => c.ZIndex).ToList().ForEach(c =>
            {
                // Each tile gets a new effect carrying only the instance's Text. Its icon and
                // caption come from the plugin found for that effect.
                var control = new SEChangeSenceEffect();
                var effect = new EChangeSenceEffect();
                effect.Text = c.Text;
                control.LoadFromEChangeSenceEffect(effect);
                control.Width = effectSize.Width;
                control.Height = effectSize.Height;
                this.DUIControls.Add(control);
                control.MouseClick += (s, ee) =>
                {
                    this.SelectEChangeSenceEffect = control.eChangeSenceEffect;
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                };
            });
            ResetPosition();
        }

        protected override void OnResize(EventArgs e)
        {
            ResetPosition();
            base.OnResize(e);
        }

        private void ResetPosition()
        {
            // columns is the number of tiles per row, and it is at least 1. Example: a client
            // width of 226 gives (226-5)/(50+5) = 4 columns.
            var columns = (this.ClientRectangle.Width - space) >= (this.effectSize.Width + this.space) ? (this.ClientRectangle.Width - space) / (this.effectSize.Width + this.space) : 1;
            var column = 0; var row = 0;
            for (var i = 0; i < this.DUIControls.Count; i++)
            {
                // A tile starts 5 pixels in and each later slot adds 55: columns 0 to 3 start at x
                // 5, 60, 115 and 170, and rows step down the same way.
                this.DUIControls[i].X = column * effectSize.Width + space * (column + 1);
                this.DUIControls[i].Y = row * effectSize.Height + space * (row + 1);
                if (column < columns - 1)
                    column++;
                else
                {
                    column = 0;
                    row++;
                }
            }
        }

        /// <summary>
        /// This hides Form.ShowDialog rather than overriding it, so the Cancel preset applies only
        /// when the call goes through this type.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            return base.ShowDialog();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolTip toolTip1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(226, 332);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "FmTransformEffect";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "转场特效选择";
            this.Load += new System.EventHandler(this.FmTransformEffect_Load);
            this.ResumeLayout(false);
        }
    }
}
