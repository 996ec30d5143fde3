/*
 * Loads and saves a single OptionData as XML in OptionData.xml in the application's base
 * directory, via XmlSerializer; each save replaces the whole file.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Hiwitt.Utilities {
    public static class SerializeHelper {
        private static readonly string FilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OptionData.xml");

        public static OptionData LoadObjectXML() {
            if (!File.Exists(FilePath)) {
                // A missing file gives null rather than default settings, so callers must handle
                // the first run.
                return null;
            }
            using (FileStream stream = File.OpenRead(FilePath)) {
                return (OptionData)new XmlSerializer(typeof(OptionData)).Deserialize(stream);
            }
        }

        public static void SaveObjectXML(OptionData data) {
            using (FileStream stream = File.Create(FilePath)) {
                new XmlSerializer(typeof(OptionData)).Serialize(stream, data);
            }
        }
    }
}
