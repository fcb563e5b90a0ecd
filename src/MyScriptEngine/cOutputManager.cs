using System.Collections.Generic;
using System.Text;

namespace iScribe.MyScriptEngine
{
    class cOutputManager
    {
        public void Show(List<System.Text.StringBuilder> myResult)
        {
            for (int i = 0; i < myResult.Count; i++)
            {
                // Each call replaces the clipboard, and SetText throws on an empty string.
                System.Windows.Forms.Clipboard.SetText(myResult[i].ToString());
            }
        }
    }
}
