// Stand-in for the host program's CustomEntity library: a project resolution written "W*H".
using System.Drawing;

namespace CustomEntity
{
    public class Resolution
    {
        public Size Size { get; set; }

        public override string ToString()
        {
            return Size.Width + "*" + Size.Height;
        }

        public static explicit operator Resolution(string text)
        {
            string[] parts = text.Split('*');
            return new Resolution() { Size = new Size(int.Parse(parts[0]), int.Parse(parts[1])) };
        }
    }
}
