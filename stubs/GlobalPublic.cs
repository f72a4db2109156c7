// Stand-in for the host program's GlobalPublic library: the open project, its scenes and the
// signed-in user. Only the members that the module and its start use.
using System;
using System.Collections.Generic;
using System.IO;
using CustomEntity;

namespace GlobalPublic
{
    public static class Global
    {
        public static EProject Project { get; set; }

        private static readonly UserInfo userInfo = new UserInfo();
        public static UserInfo UserInfo
        {
            get { return userInfo; }
        }
    }

    /// <summary>
    /// Stands for the sign-in service: nobody is signed in, and only a test's own call sets it.
    /// </summary>
    public class UserInfo
    {
        public bool IsLogin { get; set; }
    }

    public class EProject
    {
        public EProject()
        {
            Sences = new List<ESence>();
            Resolution = (Resolution)"480*800";
            ProjectTempPath = Path.Combine(Path.GetTempPath(), "MMProject");
            Directory.CreateDirectory(ProjectTempPath);
        }

        public List<ESence> Sences { get; private set; }
        public ESence CurrentSence { get; set; }
        public Resolution Resolution { get; set; }
        public BackgroundMusic BackgroundMusic { get; set; }
        public string ProjectTempPath { get; private set; }
    }

    public class ESence
    {
        public int ZIndex { get; set; }
        public EChangeSenceEffect EChangeSenceEffect { get; set; }

        /// <summary>
        /// The scene's own copy of its picture.
        /// </summary>
        public string ImagePath { get; set; }
    }

    public class EChangeSenceEffect
    {
        public string Text { get; set; }
    }

    public class BackgroundMusic
    {
        public string AudioPath { get; set; }
        public bool IsLoop { get; set; }
    }

    public class MMtoolsConfig
    {
        public MMtoolsConfig()
        {
            SencePaletteImagePath = Path.Combine(Path.GetTempPath(), "SencePalette.png");
        }

        public string SencePaletteImagePath { get; set; }
    }
}
