// Stand-in for the host program's Common.CLSMCI, the Windows MCI audio player (a device): it keeps
// the file name and plays nothing.
namespace Common
{
    public class CLSMCI
    {
        public string FileName { get; set; }

        public void Stop()
        {
        }

        public static void CloseAll()
        {
        }
    }
}
