// Stand-in for Microsoft.Office.Interop.Word: Word is a host program reached through COM, which
// Mono lacks. A document holds plain text, and SaveAs2 writes that text to the file it names.
using System.IO;

namespace Microsoft.Office.Interop.Word
{
    public class Application
    {
        public Documents Documents { get; } = new Documents();

        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
        }
    }

    public class Documents
    {
        public Document Add()
        {
            return new Document();
        }
    }

    public class Range
    {
        public string Text { get; private set; } = string.Empty;

        public void InsertAfter(string text)
        {
            Text += text;
        }
    }

    public class Document
    {
        public Range Content { get; } = new Range();

        public void SaveAs2(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password, ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts, ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding, ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks, ref object CompatibilityMode)
        {
            File.WriteAllText((string)FileName, Content.Text);
        }

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
        }
    }
}
