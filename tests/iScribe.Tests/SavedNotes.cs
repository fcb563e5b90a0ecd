using System.IO;
using System.Text;

namespace iScribe.Tests
{
    /// <summary>
    /// Makes data folders whose subfolders each hold one XML as SaveDeviceData writes it.
    /// </summary>
    static class SavedNotes
    {
        public const int Black = -16777216;
        public const int Red = -65536;

        public static string Folder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// One stroke's records: a pen-down, moves and a pen-up, from pairs of file fields 1 and 2.
        /// </summary>
        public static string Stroke(int color, params int[] fields)
        {
            StringBuilder records = new StringBuilder();
            for (int i = 0; i < fields.Length; i += 2)
                records.Append(i == 0 ? 1 : 2).Append('|').Append(fields[i]).Append('|').Append(fields[i + 1]).Append("|20261213101010123|").Append(color).Append('$');
            return records.Append("3|0|0|20261213101010123|").Append(color).Append('$').ToString();
        }

        /// <summary>Writes folder/name/name.xml; each note is "category", "records".</summary>
        public static void Notebook(string folder, string name, string deviceId, params string[] notes)
        {
            StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?><NoteSet><DeviceID>" + deviceId + "</DeviceID><Version>1.0.0.0</Version><DeviceType>0</DeviceType><Orientation>1</Orientation><Notes>");
            for (int i = 0; i < notes.Length; i += 2)
                xml.Append("<Note Category=\"").Append(notes[i]).Append("\">").Append(notes[i + 1]).Append("</Note>");
            Directory.CreateDirectory(Path.Combine(folder, name));
            File.WriteAllText(Path.Combine(folder, name, name + ".xml"), xml.Append("</Notes></NoteSet>").ToString());
        }

        /// <summary>
        /// AA_alice_1 with page 1_1 (a black and a red stroke) and page 1_2, and BB_bob_2 with page
        /// 1_1. The first point, fields 13335 and 200, lies at (1530, 1530) in ink.
        /// </summary>
        public static string TwoNotebooks()
        {
            string folder = Folder();
            Notebook(folder, "AA_alice_1", "AA_alice_1", "1_1", Stroke(Black, 13335, 200, 13000, 600, 12000, 900) + Stroke(Red, 9000, 3000, 8000, 4000), "1_2", Stroke(Black, 5000, 5000, 5500, 5500));
            Notebook(folder, "BB_bob_2", "BB_bob_2", "1_1", Stroke(Black, 7000, 1000, 7000, 2000));
            return folder;
        }
    }
}
