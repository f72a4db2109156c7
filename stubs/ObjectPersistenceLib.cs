// Stand-in for the host program's ObjectPersistenceLib: keeps an object as XML in a file named
// after its type beside the program.
using System;
using System.IO;
using System.Xml.Serialization;

namespace ObjectPersistenceLib
{
    public class ObjectPersistence<T> where T : new()
    {
        private static string FilePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, typeof(T).Name + ".xml"); }
        }

        public static T LoadFromXML()
        {
            if (!File.Exists(FilePath))
            {
                return new T();
            }
            using (FileStream stream = File.OpenRead(FilePath))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }

        public void SaveAsXML()
        {
            using (FileStream stream = File.Create(FilePath))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, this);
            }
        }
    }
}
