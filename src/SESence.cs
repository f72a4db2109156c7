using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DirectUI.Core;
using GlobalPublic;

namespace MMSenceV2Moudle
{
    /// <summary>
    /// The tile of one scene: its picture, its transition effect and the strip that moves it. The
    /// current scene has a yellow frame, a selected one a blue frame.
    /// </summary>
    public class SESence : DUIControl
    {
        public ESence eSence;
        internal SEChangeSenceEffect changeSenceEffect = new SEChangeSenceEffect();
        private OperaPanel operaPanel = new OperaPanel();
        private Image thumbnail;
        private int space = 4;

        public SESence()
        {
            this.Width = 110;
            this.Height = 150;
            this.BackColor = Color.Black;
            changeSenceEffect.X = space;
            changeSenceEffect.Y = space;
            changeSenceEffect.Width = 40;
            changeSenceEffect.Height = 40;
            operaPanel.X = space;
            operaPanel.Y = this.Height - 20 - space;
            operaPanel.Width = this.Width - space * 2;
            operaPanel.Height = 20;
            operaPanel.FirstClick += () => MoveTo(0);
            operaPanel.PreviousClick += () => MoveTo(ZIndex - 1);
            operaPanel.NextClick += () => MoveTo(ZIndex + 1);
            operaPanel.LastClick += () => MoveTo(SenceEditor.SEProject.SESences.Count - 1);
            this.DUIControls.Add(changeSenceEffect);
            this.DUIControls.Add(operaPanel);
        }

        public int ZIndex
        {
            get { return eSence.ZIndex; }
            set { eSence.ZIndex = value; }
        }

        private SenceEditor SenceEditor
        {
            get { return ((SenceContainer)Parent).SenceEditor; }
        }

        /// <summary>
        /// The picture is copied into the project's temp folder, so the scene keeps it when the
        /// file at the path is overwritten.
        /// </summary>
        public static SESence LoadFromPath(string path)
        {
            string copyPath = Path.Combine(Global.Project.ProjectTempPath, Guid.NewGuid().ToString("N") + Path.GetExtension(path));
            File.Copy(path, copyPath);
            return LoadFromESence(new ESence() { ImagePath = copyPath });
        }

        public static SESence LoadFromESence(ESence eSence)
        {
            SESence sESence = new SESence();
            sESence.eSence = eSence;
            if (eSence.EChangeSenceEffect != null)
            {
                sESence.changeSenceEffect.LoadFromEChangeSenceEffect(eSence.EChangeSenceEffect);
            }
            sESence.RefreshThumbnail();
            return sESence;
        }

        public void RefreshThumbnail()
        {
            using (Image image = Image.FromFile(eSence.ImagePath))
            {
                thumbnail = new Bitmap(image);
            }
            Invalidate();
        }

        private void MoveTo(int toIndex)
        {
            if (toIndex >= 0 && toIndex < SenceEditor.SEProject.SESences.Count && toIndex != ZIndex)
            {
                SenceEditor.FmSence.MoveSence(ZIndex, toIndex);
            }
        }

        public override bool CanFocus
        {
            get { return false; }
        }

        public override void OnPaintBackground(PaintEventArgs e)
        {
            if (eSence == Global.Project.CurrentSence)
            {
                Border.BorderWidth = 3;
                Border.BorderColor = Color.Yellow;
            }
            else
            {
                Border.BorderWidth = SenceEditor.SEProject.SESences.SelectedSESences.Contains(this) ? 3 : 0;
                Border.BorderColor = Color.DodgerBlue;
            }
            base.OnPaintBackground(e);
        }

        public override void OnPaint(PaintEventArgs e)
        {
            Rectangle area = new Rectangle(space, space, Width - space * 2, operaPanel.Y - space * 2);
            float scale = Math.Min((float)area.Width / thumbnail.Width, (float)area.Height / thumbnail.Height);
            Size size = new Size((int)(thumbnail.Width * scale), (int)(thumbnail.Height * scale));
            e.Graphics.DrawImage(thumbnail, area.X + (area.Width - size.Width) / 2, area.Y + (area.Height - size.Height) / 2, size.Width, size.Height);
            base.OnPaint(e);
        }

        /// <summary>
        /// 单击选中此场景，并设为当前场景
        /// </summary>
        public override void OnMouseClick(MouseEventArgs e)
        {
            SenceEditor.SEProject.SESences.SelectedSESences.Clear();
            SenceEditor.SEProject.SESences.SelectedSESences.Add(this);
            SenceEditor.FmSence.SetCurrentSence(eSence);
            Invalidate();
            base.OnMouseClick(e);
        }
    }
}
