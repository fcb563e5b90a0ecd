using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;

namespace iScribe.Tests
{
    public class Scratch
    {
        readonly ITestOutputHelper output;
        public Scratch(ITestOutputHelper o) { output = o; }

        [Fact]
        public void Columns()
        {
            Exception error = null;
            var t = new Thread(() =>
            {
                try
                {
                    var f = new frmMaster();
                    f.Show();
                    Application.DoEvents();
                    typeof(frmMaster).GetField("sSourcePath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(f, "/tmp/notes");
                    f.MasterLoad();
                    var dg = (DataGridView)typeof(frmMaster).GetField("NestedDG", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                    foreach (DataGridViewColumn c in dg.Columns)
                        output.WriteLine(c.Index + " " + c.Name + " d=" + c.DisplayIndex + " w=" + c.Width + " v=" + c.Visible);
                    foreach (DataGridViewRow r in dg.Rows) { var line = ""; foreach (DataGridViewCell c in r.Cells) line += c.GetType().Name + "(" + c.Value + "," + c.ColumnIndex + ") "; output.WriteLine(line); }
                    f.Close();
                }
                catch (Exception e) { error = e; }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start(); t.Join();
            Assert.Null(error);
        }
    }
}
