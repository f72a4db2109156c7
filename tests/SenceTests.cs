/*
 * Drives the scene module much as the program would, through its singletons and DirectUI controls:
 * pictures are written to a temp file and made into scenes, and tiles, panels and menus get
 * synthetic mouse and key events. Most checks compare the project's scene list with the editor's
 * tile list, so the two must stay in step after every step, undo and redo. The module is loaded
 * once for the class by a static field initializer, after two swatch colours are saved. Each
 * test's constructor then swaps in a new empty project and reloads the creator, because all tests
 * share the one panel. Modal dialogs are answered by a timer that polls the open forms.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DirectUI.Core;
using GlobalPublic;
using MMSenceV2Moudle;
using MMSenceV2Moudle.MenuShortcutKeys;
using ModuleCreator;
using Xunit;

namespace MMSenceV2Moudle.Tests
{
    /// <summary>
    /// The module joined as the program joins it, one panel for all tests; each test starts on a new
    /// empty project.
    /// </summary>
    public class SenceTests
    {
        /// <summary>
        /// Runs once per class load; the swatch test relies on the colours saved here.
        /// </summary>
        private static readonly bool loaded = LoadModule();

        private static bool LoadModule()
        {
            // Blue then Red: the swatch test finds Blue among the toolbar items and expects this
            // order back from the file.
            UsefulColorSave saved = new UsefulColorSave();
            saved.AddNewColor(Color.Blue);
            saved.AddNewColor(Color.Red);
            saved.SaveAsXML();
            // A project exists before the module loads.
            Global.Project = new EProject();
            Program.LoadModule();
            return true;
        }

        public SenceTests()
        {
            // Reading the field forces the static initializer, so the module is loaded before this
            // constructor resets the project.
            Assert.True(loaded);
            Global.Project = new EProject();
            // Without the reload the shared editor would still show the previous test's tiles.
            MainCreator.Instance.Reload();
        }

        private static SenceEditor Editor
        {
            // Single throws on none or several, so a changed layout fails here rather than in an
            // assertion.
            get { return FmSence.Instance.Controls.OfType<SenceEditor>().Single(); }
        }

        private static SenceContainer Container
        {
            get { return Editor.DUIControls.OfType<SenceContainer>().Single(); }
        }

        private static SESenceCollection Tiles
        {
            get { return Editor.SEProject.SESences; }
        }

        private static List<ESence> CreateSences(params Color[] colors)
        {
            foreach (Color color in colors)
            {
                // Each picture overwrites the same file; the first test checks that each scene
                // still shows its own colour, so scenes do not keep reading this path.
                string path = Path.Combine(Path.GetTempPath(), "sence-test.png");
                using (Bitmap bitmap = new Bitmap(8, 6))
                {
                    using (Graphics graphics = Graphics.FromImage(bitmap))
                    {
                        graphics.Clear(color);
                    }
                    bitmap.Save(path);
                }
                SenceCreator.Instance.CreateSence(path);
            }
            // Returns every scene in the project, including ones made earlier in the same test,
            // not only the new ones.
            return Global.Project.Sences.ToList();
        }

        private static Color ColorOf(ESence sence)
        {
            using (Bitmap bitmap = new Bitmap(sence.ImagePath))
            {
                // The picture was cleared to one colour, so any pixel gives it.
                return bitmap.GetPixel(0, 0);
            }
        }

        /// <summary>
        /// Runs the action while a timer hands each modal dialog that it opens to onDialog.
        /// </summary>
        private static void WithDialog(Action action, Action<Form> onDialog)
        {
            // A Windows Forms timer ticks on the UI thread, and a modal dialog's message loop
            // keeps pumping ticks, so the callback sees the dialog while the action is blocked;
            // the callback must close it or the action never returns.
            using (Timer timer = new Timer() { Interval = 100 })
            {
                // ToList copies the forms first, because closing one inside the loop changes
                // Application.OpenForms.
                timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(onDialog);
                timer.Start();
                action();
            }
        }

        /// <summary>
        /// The project holds these scenes, and the list shows them, in this order.
        /// </summary>
        private static void AssertSences(IEnumerable<ESence> expected)
        {
            // Sequence equality, so order matters as well as membership.
            Assert.Equal(expected, Global.Project.Sences);
            Assert.Equal(expected, Tiles.Select(t => t.eSence));
        }

        /// <summary>
        /// Undo brings back the scenes as they were before the step, and redo as they were after it.
        /// </summary>
        private static void AssertUndoAndRedo(IEnumerable<ESence> before, IEnumerable<ESence> after)
        {
            // One step each way, so only the most recent history record is checked.
            HistoryRecordsCreator.Instance.Undo();
            AssertSences(before);
            HistoryRecordsCreator.Instance.Redo();
            AssertSences(after);
        }

        private static void ClickTile(SESence tile)
        {
            tile.OnMouseClick(new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
        }

        [Fact]
        public void CreateSence_FromTwoPictures_AddsTwoTilesAndMakesTheLastCurrent()
        {
            List<ESence> sences = CreateSences(Color.Red, Color.Lime);

            // Compared as ARGB because Color equality also compares names, and a pixel read from a
            // bitmap has none.
            Assert.Equal(new[] { Color.Red.ToArgb(), Color.Lime.ToArgb() }, sences.Select(s => ColorOf(s).ToArgb()));
            AssertSences(sences);
            Assert.Same(sences[1], Global.Project.CurrentSence);
        }

        [Fact]
        public void CreateSence_ForAUserNotSignedIn_StopsAtFiveScenes()
        {
            // Five scenes reach the limit for a user who is not signed in.
            CreateSences(Color.Red, Color.Red, Color.Red, Color.Red, Color.Red);
            bool warned = false;

            // The sixth attempt should raise a warning dialog, which the callback records and
            // closes.
            WithDialog(() => CreateSences(Color.Lime), f => { warned = true; f.Close(); });

            Assert.True(warned);
            Assert.Equal(5, Global.Project.Sences.Count);
            Assert.Equal(5, Tiles.Count);
        }

        [Fact]
        public void CreateSenceMenu_MakesAWhiteSceneOfTheResolution_AndKeepsEachScenesPicture()
        {
            // The first scene uses the project's default resolution; the second follows the change
            // made after it.
            CreateSence.Instance.MenuClick(null);
            Global.Project.Resolution = (CustomEntity.Resolution)"800*480";
            CreateSence.Instance.MenuClick(null);

            ESence first = Global.Project.Sences[0];
            using (Bitmap bitmap = new Bitmap(first.ImagePath))
            {
                // The first scene keeps its 480 by 800 picture after the resolution changes; the
                // pixel checked is its bottom-right corner.
                Assert.Equal(new Size(480, 800), bitmap.Size);
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(479, 799).ToArgb());
            }
            using (Bitmap bitmap = new Bitmap(Global.Project.Sences[1].ImagePath))
            {
                Assert.Equal(new Size(800, 480), bitmap.Size);
            }
        }

        [Fact]
        public void Swatch_Click_MakesASceneOfItsColourAndSavesItFirstOnce()
        {
            DUIToolBar toolBar = Editor.DUIControls.OfType<DUIToolBar>().Single();
            // The swatch is found by colour, so it depends on Blue having been saved before the
            // module loaded.
            DUIToolBarItem swatch = toolBar.Items.Single(i => i.BackColor.ToArgb() == Color.Blue.ToArgb());

            swatch.PerformClick();

            Assert.Equal(Color.Blue.ToArgb(), ColorOf(Global.Project.Sences.Single()).ToArgb());
            List<UsefulColor> colors = UsefulColorSave.LoadFromXML().UsefulColors;
            // Reading back from the file shows the list still holds two colours with Blue first:
            // clicking an existing colour did not add a second Blue.
            Assert.Equal(new[] { Color.Blue.ToArgb(), Color.Red.ToArgb() }, colors.Select(c => c.Color.ToArgb()));
            Assert.Equal(Color.Blue.ToArgb(), toolBar.Items[0].BackColor.ToArgb());
        }

        [Fact]
        public void TileClick_MakesItCurrent_UndoAndRedoTheSelection()
        {
            List<ESence> sences = CreateSences(Color.Red, Color.Lime);
            List<ESence> selected = new List<ESence>();
            // Subscribed only around the click and then removed, since the form is shared by all
            // tests.
            FmSence.Instance.SenceSelected += selected.Add;

            ClickTile(Tiles[0]);
            FmSence.Instance.SenceSelected -= selected.Add;

            Assert.Same(sences[0], Global.Project.CurrentSence);
            Assert.Equal(new[] { sences[0] }, selected);
            // Selection is a history step: undo returns the current scene to the last one created.
            HistoryRecordsCreator.Instance.Undo();
            Assert.Same(sences[1], Global.Project.CurrentSence);
            HistoryRecordsCreator.Instance.Redo();
            Assert.Same(sences[0], Global.Project.CurrentSence);
        }

        [Fact]
        public void CtrlAThenDelete_RemovesAllScenes_UndoPutsThemBackAndRedoRemovesThemAgain()
        {
            List<ESence> sences = CreateSences(Color.Red, Color.Lime, Color.Blue);

            // Ctrl+A selects every tile, then Delete removes the selection.
            Container.OnKeyDown(new KeyEventArgs(Keys.Control | Keys.A));
            Container.OnKeyDown(new KeyEventArgs(Keys.Delete));

            AssertSences(new ESence[0]);
            Assert.Null(Global.Project.CurrentSence);
            AssertUndoAndRedo(sences, new ESence[0]);
        }

        [Fact]
        public void DeleteSenceMenu_OnTwoScenesApart_UndoPutsBothBackInPlace()
        {
            List<ESence> sences = CreateSences(Color.Red, Color.Lime, Color.Blue, Color.Yellow);
            // Selecting through the list gives two tiles that are not next to each other, which
            // clicks here would not give as simply.
            Tiles.SelectedSESences.AddRange(new[] { Tiles[1], Tiles[3] });

            DeleteSence.Instance.MenuClick(null);

            AssertSences(new[] { sences[0], sences[2] });
            // After the delete the scene that was third becomes current.
            Assert.Same(sences[2], Global.Project.CurrentSence);
            HistoryRecordsCreator.Instance.Undo();
            AssertSences(sences);
        }

        [Fact]
        public void CleanSence_RemovesAllScenes_UndoAndRedo()
        {
            List<ESence> sences = CreateSences(Color.Red, Color.Lime);

            FmSence.Instance.CleanSence();

            AssertSences(new ESence[0]);
            Assert.Null(Global.Project.CurrentSence);
            AssertUndoAndRedo(sences, new ESence[0]);
        }

        [Fact]
        public void OperaPanelNext_MovesTheScene_UndoAndRedoTheMove()
        {
            List<ESence> sences = CreateSences(Color.Red, Color.Lime, Color.Blue);
            OperaPanel operaPanel = Tiles[0].DUIControls.OfType<OperaPanel>().Single();
            // A point right of centre on the tile's operation panel, which this test treats as its
            // next button.
            MouseEventArgs next = new MouseEventArgs(MouseButtons.Left, 1, operaPanel.Width * 5 / 8, operaPanel.Height / 2, 0);

            operaPanel.OnMouseClick(next);

            AssertSences(new[] { sences[1], sences[0], sences[2] });
            // Moving renumbers ZIndex to match the new order.
            Assert.Equal(new[] { 0, 1, 2 }, Global.Project.Sences.Select(s => s.ZIndex));
            AssertUndoAndRedo(sences, new[] { sences[1], sences[0], sences[2] });
        }

        [Fact]
        public void OperaPanelNext_OnTheLastScene_DoesNothing()
        {
            List<ESence> sences = CreateSences(Color.Red, Color.Lime);
            OperaPanel operaPanel = Tiles[1].DUIControls.OfType<OperaPanel>().Single();

            // Same point on the last tile: there is nothing after it, so the order is unchanged.
            operaPanel.OnMouseClick(new MouseEventArgs(MouseButtons.Left, 1, operaPanel.Width * 5 / 8, operaPanel.Height / 2, 0));

            AssertSences(sences);
        }

        [Fact]
        public void UndoCreate_OfTheCurrentScene_MakesTheOneBeforeItCurrent_RedoPutsItBack_UndoOfTheLastClearsIt()
        {
            List<ESence> sences = CreateSences(Color.Red, Color.Lime, Color.Blue);

            // Undoing the newest creation removes the current scene and moves current to the scene
            // before it.
            HistoryRecordsCreator.Instance.Undo();

            AssertSences(new[] { sences[0], sences[1] });
            Assert.Same(sences[1], Global.Project.CurrentSence);
            HistoryRecordsCreator.Instance.Redo();
            AssertSences(sences);
            Assert.Same(sences[2], Global.Project.CurrentSence);
            // Three undos, one per scene, take back every creation, including the one redone
            // above.
            sences.ForEach(s => HistoryRecordsCreator.Instance.Undo());
            AssertSences(new ESence[0]);
            Assert.Null(Global.Project.CurrentSence);
        }

        [Fact]
        public void ChangeSelectedSencesEffect_TheDialogListsTheEffects_AndATileClickSetsOne()
        {
            List<ESence> sences = CreateSences(Color.Red, Color.Lime);
            ClickTile(Tiles[0]);
            // A right mouse-up on the container opens its context menu.
            Container.OnMouseUp(new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
            // The menu is held in a private static field, read by reflection; renaming that field
            // breaks this test.
            ContextMenuStrip menu = (ContextMenuStrip)typeof(SenceContainer).GetField("contextMenuStrip", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            List<string> effects = null;

            WithDialog(() => menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "修改选中场景的转场特效").PerformClick(), f =>
            {
                List<SEChangeSenceEffect> tiles = ((DUIForm)f).DUIControls.OfType<SEChangeSenceEffect>().ToList();
                effects = tiles.Select(t => t.Text).ToList();
                // Clicking the second effect tile sets it on the selected scene.
                tiles[1].OnMouseClick(new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            });
            // Closed here because the shared menu would otherwise stay open into later tests.
            menu.Close();

            Assert.Equal(new[] { "淡入淡出", "推移" }, effects);
            Assert.Equal("推移", sences[0].EChangeSenceEffect.Text);
            Assert.Equal("推移", Tiles[0].changeSenceEffect.Text);
            // Only the clicked scene was selected, so the other scene gets no effect.
            Assert.Null(sences[1].EChangeSenceEffect);

            // Hovered, a tile narrower than one character of the name still paints.
            SEChangeSenceEffect narrow = Tiles[0].changeSenceEffect;
            // Five pixels is narrower than one character of the effect's name.
            narrow.Width = 5;
            narrow.OnMouseEnter(EventArgs.Empty);
            using (Bitmap bitmap = new Bitmap(40, 40))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    // Painted on a background thread joined with a five-second limit, so a paint
                    // that never returns fails the test instead of hanging the run.
                    System.Threading.Thread paint = new System.Threading.Thread(() => narrow.OnPaint(new PaintEventArgs(graphics, new Rectangle(0, 0, 40, 40)))) { IsBackground = true };
                    paint.Start();
                    Assert.True(paint.Join(5000));
                }
            }
        }

        [Fact]
        public void DeleteMusicButton_ClearsTheMusicAndTheLabel()
        {
            DUIToolBarStateInfo stateInfo = Editor.DUIControls.OfType<DUIToolBarStateInfo>().Single();
            DirectUI.Controls.DUILabel label = stateInfo.DUIControls.OfType<DirectUI.Controls.DUILabel>().Single();
            // Music and label are set directly, standing for music already added.
            Global.Project.BackgroundMusic = new BackgroundMusic() { AudioPath = "music.mp3", IsLoop = true };
            label.Text = "music.mp3";

            // The last state item is the one that removes the music.
            stateInfo.DUIControls.OfType<DUIToolBarStateItem>().Last().PerformClick();

            Assert.Null(Global.Project.BackgroundMusic);
            Assert.Equal("", label.Text);
        }

        [Fact]
        public void EditSenceSize_AnotherSize_BecomesTheResolutionAndReloadKeepsTheScenes()
        {
            List<ESence> sences = CreateSences(Color.Red, Color.Lime);
            // Kept to show the tiles are rebuilt when the size changes.
            SESence oldTile = Tiles[0];

            ((ToolStripComboBox)EditSenceSize.Instance.ToolStripItems.Single()).SelectedItem = "960*1350";

            // Choosing the combo item above becomes the project's resolution; the tiles are new
            // objects, yet they show the same scenes in the same order.
            Assert.Equal(new Size(960, 1350), Global.Project.Resolution.Size);
            Assert.NotSame(oldTile, Tiles[0]);
            AssertSences(sences);
            // A scene made now, third in the list, takes the new size.
            CreateSence.Instance.MenuClick(null);
            using (Bitmap bitmap = new Bitmap(Global.Project.Sences[2].ImagePath))
            {
                Assert.Equal(new Size(960, 1350), bitmap.Size);
            }
        }

        [Fact]
        public void InitializeAndTriggerModuleEvent_ShowTheProjectsScenesAndResendTheCurrentOne()
        {
            List<ESence> sences = CreateSences(Color.Red, Color.Lime);
            // A new project holding the same scenes and a current scene, which the editor does not
            // show until Initialize.
            Global.Project = new EProject();
            Global.Project.Sences.AddRange(sences);
            Global.Project.CurrentSence = sences[0];
            List<ESence> selected = new List<ESence>();
            FmSence.Instance.SenceSelected += selected.Add;

            FmSence.Instance.Initialize();
            // TriggerModuleEvent raises SenceSelected again for the project's current scene, which
            // the handler records once.
            FmSence.Instance.TriggerModuleEvent();
            FmSence.Instance.SenceSelected -= selected.Add;

            AssertSences(sences);
            Assert.Equal(new[] { sences[0] }, selected);
        }
    }
}
