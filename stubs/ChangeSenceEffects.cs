// Stand-in for the host program's transition-effect modules: each one a name and a blank grey icon.
// The start registers two of them.
using System.Drawing;
using ModuleInterface;

namespace ChangeSenceEffects
{
    public class ChangeSenceEffect : IChangeSenceEffectsPlugin
    {
        private readonly Image icon = new Bitmap(50, 50);

        public ChangeSenceEffect(int zIndex, string text)
        {
            ZIndex = zIndex;
            Text = text;
            using (Graphics graphics = Graphics.FromImage(icon))
            {
                graphics.Clear(Color.LightGray);
            }
        }

        public int ZIndex { get; private set; }
        public string Text { get; private set; }

        public Image Icon
        {
            get { return icon; }
        }
    }
}
