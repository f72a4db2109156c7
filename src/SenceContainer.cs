/*
 * A fill-docked scrollable area for the scenes. Resizing asks the scene list to reposition, Ctrl+A
 * selects all scenes, Delete removes the selected ones, and right-click opens a context menu. The
 * menu is static and built once in the static constructor, so all containers share it. Before
 * showing it, the container stores itself in the menu's Tag, and each handler reads Tag back to
 * act on that container's SenceEditor.
 */
using DirectUI.Core;
using System;
using System.Linq;
using System.Windows.Forms;
using GlobalPublic;

namespace MMSenceV2Moudle
{
    public class SenceContainer : DUIScrollableControl
    {
        /// <summary>
        /// Shared by every instance, so Tag, not the handler, tells which container the menu was
        /// opened from.
        /// </summary>
        private static ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
        public DUIToolBar DUIToolBar { get; set; }
        internal SenceEditor SenceEditor { get; set; }
        public SenceContainer()
        {
            this.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.Dock = System.Windows.Forms.DockStyle.Fill;

            this.Border.BorderWidth = 0;
        }

        public override void OnResize(EventArgs e)
        {
            // SenceEditor is assigned from outside after construction, so resizes before that
            // point are skipped.
            if (SenceEditor != null && SenceEditor.SEProject != null)
                this.SenceEditor.SEProject.SESences.ResetPosition();
            base.OnResize(e);
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Tag must be set before Show so the handlers cast back to this container.
                contextMenuStrip.Tag = this;
                contextMenuStrip.Show(this.PointToScreen(e.Location));
            }
            base.OnMouseUp(e);
        }
        public override void OnKeyDown(KeyEventArgs e)
        {
            // Modifiers must equal Control exactly, so Ctrl+Shift+A does not select all.
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A)
            {
                SenceEditor.SEProject.SESences.SelectAllSence();
            }
            if (e.KeyCode == Keys.Delete)
            {
                SenceEditor.FmSence.DeleteSelectedSence();
            }
            base.OnKeyDown(e);
        }
        static SenceContainer()
        {
            contextMenuStrip.Items.Add(new ToolStripMenuItem() { Text = "添加场景" });
            // Items[Count - 1] is the item just added, so each handler attaches to its own menu
            // entry.
            contextMenuStrip.Items[contextMenuStrip.Items.Count - 1].Click += ((s, e) =>
            {
                // Importing does not depend on which container opened the menu, so Tag is not read
                // here.
                ModuleCreator.SenceCreator.Instance.ImportSence();
            });


            contextMenuStrip.Items.Add(new ToolStripMenuItem() { Text = "删除选中场景" });
            contextMenuStrip.Items[contextMenuStrip.Items.Count - 1].Click +=((s, e) =>
            {
                SenceContainer senceContainer = contextMenuStrip.Tag as SenceContainer;
                senceContainer.SenceEditor.FmSence.DeleteSelectedSence();
            });

            contextMenuStrip.Items.Add(new ToolStripMenuItem() { Text = "清空场景" });
            contextMenuStrip.Items[contextMenuStrip.Items.Count - 1].Click += ((s, e) =>
            {
                SenceContainer senceContainer = contextMenuStrip.Tag as SenceContainer;
                senceContainer.SenceEditor.FmSence.CleanSence();
            });


            contextMenuStrip.Items.Add(new ToolStripMenuItem() { Text = "修改所有场景的转场特效" });
            contextMenuStrip.Items[contextMenuStrip.Items.Count - 1].Click += ((s, e) =>
            {
                SenceContainer senceContainer = contextMenuStrip.Tag as SenceContainer;
                // The dialog is a reused single instance; its SelectEChangeSenceEffect is read
                // only after OK.
                if (FmChangeSenceEffectSelect.Instance.ShowDialog() == DialogResult.OK)
                {
                    senceContainer.SenceEditor.SEProject.SESences.OfType<SESence>().ToList().ForEach(se =>
                        {
                            // The model value is set first because LoadFromEChangeSenceEffect then
                            // loads the view's effect from that same value.
                            se.eSence.EChangeSenceEffect = FmChangeSenceEffectSelect.Instance.SelectEChangeSenceEffect;
                            se.changeSenceEffect.LoadFromEChangeSenceEffect(se.eSence.EChangeSenceEffect);
                        });
                }
            });

            contextMenuStrip.Items.Add(new ToolStripMenuItem() { Text = "修改选中场景的转场特效" });
            contextMenuStrip.Items[contextMenuStrip.Items.Count - 1].Click += ((s, e) =>
            {
                SenceContainer senceContainer = contextMenuStrip.Tag as SenceContainer;
                if (FmChangeSenceEffectSelect.Instance.ShowDialog() == DialogResult.OK)
                {
                    // Same update as the previous item but limited to SelectedSESences; with no
                    // selection nothing changes.
                    senceContainer.SenceEditor.SEProject.SESences.SelectedSESences.ForEach(se =>
                    {
                        se.eSence.EChangeSenceEffect = FmChangeSenceEffectSelect.Instance.SelectEChangeSenceEffect;
                        se.changeSenceEffect.LoadFromEChangeSenceEffect(se.eSence.EChangeSenceEffect);
                    });
                }
            });
        }
    }
}
