using System.IO;
using System.Xml.Serialization;

namespace EvtaVel.Utils
{
    /// <summary>
    /// Saves and loads an object as an XML file. Failures throw; the callers catch.
    /// </summary>
    public static class DataSerializer<T>
    {
        public static void SaveObject(T obj, string path)
        {
            using (StreamWriter writer = new StreamWriter(path))
            {
                new XmlSerializer(typeof(T)).Serialize(writer, obj);
            }
        }

        public static T LoadObject(string path)
        {
            using (StreamReader reader = new StreamReader(path))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}
