using System.Collections.Generic;
using System.Drawing;
using ObjectPersistenceLib;

namespace MMSenceV2Moudle
{
    /// <summary>
    /// 常用颜色，最近使用的在前
    /// </summary>
    public class UsefulColorSave : ObjectPersistence<UsefulColorSave>
    {
        private List<UsefulColor> usefulColors = new List<UsefulColor>();

        public List<UsefulColor> UsefulColors
        {
            get { return usefulColors; }
            set { usefulColors = value; }
        }

        public void AddNewColor(Color color)
        {
            string htmlColors = ColorTranslator.ToHtml(color);
            usefulColors.RemoveAll(u => u.HtmlColors == htmlColors);
            usefulColors.Insert(0, new UsefulColor() { HtmlColors = htmlColors });
        }
    }
}
