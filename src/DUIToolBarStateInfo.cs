/*
 * Builds a bottom-docked 20-pixel bar for the project's background music. An open button copies a
 * chosen mp3 or wmv into the project temp folder and sets it as looping background music. A stop
 * button stops the MCI player and a delete button clears the music, while a label shows the
 * current audio path. At construction the label and player take any background music the project
 * already has.
 */
using DirectUI;
using DirectUI.Collection;
using DirectUI.Core;
using DirectUI.Controls;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Reflection;
using ObjectPersistenceLib;
using System.IO;
using Common;
using GlobalPublic;
namespace MMSenceV2Moudle
{
    public class DUIToolBarStateInfo : DUIControl
    {
        /// <summary>
        /// One player per bar; its FileName follows the current music path and stopVoice acts on
        /// it.
        /// </summary>
        CLSMCI player = new CLSMCI();
        public DUIToolBarStateInfo()
        {

            int space = 2;
            this.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.Height = 20;
            this.Border.BorderWidth = 0;

            DUIToolBarStateItem openVoice = new DUIToolBarStateItem();
            openVoice.Border.BorderWidth = 0;
            openVoice.X = space;
            openVoice.Y = space;
            openVoice.Height = this.Height - space * 2;
            openVoice.Width = this.Height - space * 2;
            openVoice.BackgroundImage = voice;
            this.DUIControls.Add(openVoice);

            DUIToolBarStateItem stopVoice = new DUIToolBarStateItem();
            stopVoice.Border.BorderWidth = 0;
            stopVoice.X = openVoice.Right + space;
            stopVoice.Y = space;
            stopVoice.Height = this.Height - space * 2;
            stopVoice.Width = this.Height - space * 2;
            stopVoice.BackgroundImage = voiceStop;

            DUIToolBarStateItem deleteVoice = new DUIToolBarStateItem();
            deleteVoice.Border.BorderWidth = 0;
            deleteVoice.X = openVoice.Right + space;
            deleteVoice.Y = space;
            deleteVoice.Height = this.Height - space * 2;
            deleteVoice.Width = this.Height - space * 2;
            deleteVoice.BackgroundImage = voiceDelete;
            this.DUIControls.Add(deleteVoice);

            DUILabel label = new DUILabel() { Text = "" };
            // Without a project or music the label keeps its empty text and the player gets no
            // file.
            if (GlobalPublic.Global.Project != null && GlobalPublic.Global.Project.BackgroundMusic != null)
            {
                label.Text = GlobalPublic.Global.Project.BackgroundMusic.AudioPath;
                player.FileName = GlobalPublic.Global.Project.BackgroundMusic.AudioPath;
            }
            // openVoice spans 2 to 18 and stopVoice starts at 18 + 2 = 20 with width 16, so Right
            // is 36 and the label starts at 38.
            label.X = stopVoice.Right + space;
            // Centres the label vertically using integer division: (20 - label height) / 2.
            label.Y = (this.Height - label.Height) / 2;
            this.DUIControls.Add(label);

            openVoice.Click += ((s, e) =>
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Filter = "mp3文件(*.mp3)|*.mp3|wmv文件(*.wmv)|*.wmv";
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    // The target name is fixed as projectVoice plus the picked extension, so a
                    // later pick with the same extension overwrites it (File.Copy with overwrite
                    // true).
                    string path = Global.Project.ProjectTempPath + "\\projectVoice" + Path.GetExtension(ofd.FileName);
                    // Closing all MCI devices before the copy keeps an earlier projectVoice file
                    // from being held open while it is overwritten.
                    Common.CLSMCI.CloseAll();
                    File.Copy(ofd.FileName, path, true);
                    label.Text = path;
                    player.FileName = path;
                    // Re-centred because the label height may change with the new text.
                    label.Y = (this.Height - label.Height) / 2;
                    Global.Project.BackgroundMusic = new BackgroundMusic()
                    {
                        AudioPath = path,
                        IsLoop = true
                    };
                }
                ofd.Dispose();

            });
            // MouseClick fires here as well as Click, because OnMouseClick in the item raises
            // both.
            stopVoice.MouseClick += ((s, e) =>
            {
                player.Stop();
            });

            deleteVoice.MouseClick += ((s, e) =>
            {
                // Only the project setting and the label are cleared; player.FileName and the
                // copied file are left as they are.
                Global.Project.BackgroundMusic = null;
                label.Text = "";
            });
            label.MouseClick += ((s,e)=>
                {

                });

        }
        /// <summary>
        /// Field initializers run before the constructor body, so these images are ready when the
        /// constructor assigns them even though they are declared below it.
        /// </summary>
        private Image voice = Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("MMSenceV2Moudle.Image.voice.png"));
        private Image voiceStop = Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("MMSenceV2Moudle.Image.voiceStop.png"));
        private Image voiceDelete = Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("MMSenceV2Moudle.Image.voiceDelete.png"));
    }
}
