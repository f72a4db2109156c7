/*
 * Stores a color as an HTML color string and converts it to a Color each time Color is read.
 */
using System;
using System.Drawing;

namespace MMSenceV2Moudle
{
    /// <summary>
    /// 常用颜色类
    /// </summary>
    [Serializable]
    public class UsefulColor
    {
        public string HtmlColors
        {
            get;
            set;
        }
        public Color Color
        {
            get { return System.Drawing.ColorTranslator.FromHtml(HtmlColors);}
        }
    }
}
