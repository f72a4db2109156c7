/*
 * Builds a top-docked 20-pixel toolbar with an import button, a button that adds a scene in any
 * chosen color, and a row of color swatches rebuilt from a saved list of useful colors. Clicking a
 * swatch fills a bitmap the size of the project resolution with its color and saves it to the
 * configured path. It then records the color, rebuilds the swatches through LoadUsefulPalette, and
 * asks the scene creator to build a scene from that image. The color button sends the picked color
 * through this same swatch-click path.
 */
using DirectUI;
using DirectUI.Collection;
using DirectUI.Core;
using DirectUI.Controls;
using System.Drawing;
using System;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Linq;
using System.Reflection;
using GlobalPublic;
using ObjectPersistenceLib;
namespace MMSenceV2Moudle
{
    public class DUIToolBar : DUIControl
    {
        private DUIToolBarItemCollection items;

        public DUIToolBarItemCollection Items
        {
            get { return items; }
            set { items = value; }
        }

        /// <summary>
        /// Loaded from XML when each instance is created; SencePaletteImagePath is the single file
        /// every swatch writes, so each swatch click overwrites the previous image.
        /// </summary>
        MMtoolsConfig config = ObjectPersistence<MMtoolsConfig>.LoadFromXML();

        private Image addSence = Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("MMSenceV2Moudle.Image.addSence.png"));
        private Image palette_Smoll = Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("MMSenceV2Moudle.Image.palette_Smoll.png"));


        private UsefulColorSave usefulColorSave = ObjectPersistence<UsefulColorSave>.LoadFromXML();
        public DUIToolBar()
        {
            // Height is set first because every button size derives from it: 20 - 2 * 2 gives a
            // 16-pixel square.
            this.Height = 20;
            int space = 2;
            this.Dock = System.Windows.Forms.DockStyle.Top;
            this.BackColor = System.Drawing.SystemColors.ControlDarkDark;

            this.Border.BorderWidth = 0;
            items = new DUIToolBarItemCollection(this);
            DUIToolBarItem importSence = new DUIToolBarItem();
            importSence.ToolTip = "导入场景";
            importSence.X = space;
            importSence.Y = space;
            importSence.Height = this.Height - space * 2;
            importSence.Width = this.Height - space * 2;
            importSence.Click += ((s, e) =>
            {
                ModuleCreator.SenceCreator.Instance.ImportSence();
            });
            importSence.BackgroundImage = addSence;
            this.DUIControls.Add(importSence);


            DUIToolBarItem addColorSence = new DUIToolBarItem();
            addColorSence.ToolTip = "添加纯色场景";
            // X = Height (20) puts this button right after the import button, which spans 2 to 18,
            // leaving the same 2-pixel gap.
            addColorSence.X = this.Height;
            addColorSence.Y = space;
            addColorSence.Height = this.Height - space * 2;
            addColorSence.Width = this.Height - space * 2;
            addColorSence.Click += ((s, e) =>
            {
                ColorDialog cd = new ColorDialog();
                if (cd.ShowDialog() == DialogResult.OK)
                {
                    // A throwaway swatch is created and clicked at once, so the color is saved and
                    // the scene built; the visible swatch for it comes from the LoadUsefulPalette
                    // call inside that click.
                    CreatePalette(cd.Color).PerformClick();
                }
                cd.Dispose();
            });
            addColorSence.BackgroundImage = palette_Smoll;
            this.DUIControls.Add(addColorSence);

            LoadUsefulPalette();
        }
        /// <summary>
        /// Makes Items follow the saved color order: an item whose BackColor equals saved color i
        /// is moved to index i, or created if missing; then items with unsaved colors are removed.
        /// Saved [red, blue] with items [blue, green]: red is inserted at 0 giving [red, blue,
        /// green], blue is moved to 1, and green is removed.
        /// </summary>
        private void LoadUsefulPalette()
        {
            int space = 0;
            for (int i = 0; i < usefulColorSave.UsefulColors.Count; i++)
            {
                UsefulColor uc = usefulColorSave.UsefulColors[i];
                DUIToolBarItem dutb = Items.OfType<DUIToolBarItem>().FirstOrDefault(t => t.BackColor == uc.Color);
                if (dutb == null)//不存在 创建
                {
                    Items.Insert(space + i, CreatePalette(uc.Color));
                }
                else//存在则调整位置
                {
                    Items.Remove(dutb);
                    Items.Insert(space + i, dutb);
                }
            }
            // ToList materialises the matches first, so removing from Items does not disturb the
            // enumeration.
            Items.OfType<DUIToolBarItem>().Where(t => !usefulColorSave.UsefulColors.Select(u => u.Color).Contains(t.BackColor)).ToList().ForEach(t =>
            {
                Items.Remove(t);
            });
        }
        /// <summary>
        /// Only the color and click behaviour are set here; the caller decides where, or whether,
        /// the item is added.
        /// </summary>
        private DUIToolBarItem CreatePalette(Color color)
        {
            DUIToolBarItem palette = new DUIToolBarItem();
            palette.BackColor = color;

            palette.Click += ((s, e) =>
            {
                // Read at click time, so the image follows the current project resolution.
                Size size = Global.Project.Resolution.Size;
                using (var bmp = new Bitmap(size.Width, size.Height))
                {
                    using (var g = Graphics.FromImage(bmp))
                    {
                        g.Clear(color);
                        bmp.Save(config.SencePaletteImagePath);
                    }
                }
                // The file is written before CreateSence reads it, and the color is saved before
                // LoadUsefulPalette rereads the list so it can get a swatch.
                usefulColorSave.AddNewColor(color);
                usefulColorSave.SaveAsXML();
                this.LoadUsefulPalette();
                ModuleCreator.SenceCreator.Instance.CreateSence(config.SencePaletteImagePath);
            });
            return palette;
        }
    }
}
