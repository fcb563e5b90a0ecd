using System.Collections.Generic;
using System.Text;
using Microsoft.Office.Interop.Word;

namespace iScribe.MyScriptEngine
{
    class cOutputManager
    {
        public void Show(List<System.Text.StringBuilder> myResult)
        {
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            for (int i = 0; i < myResult.Count; i++)
            {
                // Every page's result goes on the clipboard on its own line, in page order.
                text.AppendLine(myResult[i].ToString());
            }
            // SetText throws on an empty string.
            if (text.Length > 0)
                System.Windows.Forms.Clipboard.SetText(text.ToString());
        }

        /// <summary>
        /// Makes a new document in winword holding each page's result on its own line, in page
        /// order. On failure IsSuccess is false and null is returned.
        /// </summary>
        public Document GenerateOutputFile(List<System.Text.StringBuilder> myResult, string TypeOfContentPart, ref Application winword, ref bool IsSuccess)
        {
            try
            {
                Document document = winword.Documents.Add();
                for (int i = 0; i < myResult.Count; i++)
                {
                    document.Content.InsertAfter(myResult[i].ToString() + System.Environment.NewLine);
                }
                IsSuccess = true;
                return document;
            }
            catch (System.Exception)
            {
                IsSuccess = false;
                return null;
            }
        }
    }
}
