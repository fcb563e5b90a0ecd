/*
 * Checks the main window with no pen or saved data: its title, size and layout on opening, its
 * disposal on close, and the side-panel toggle.
 */
using System.Windows.Forms;
using Xunit;

namespace iScribe.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensFittedToTheScreen()
        {
            Ui.Run(ui =>
            {
                frmMaster master = ui.Start();
                Label page = Ui.Get<Label>(master, "PictureBoxlabel1");
                Assert.Equal("iScribe A5", master.Text);
                Assert.Equal(Screen.PrimaryScreen.WorkingArea.Size, master.Size);
                // A bottom between 0 and the panel's client height keeps the page label inside the
                // visible center panel.
                Assert.InRange(page.Bottom, 0, Ui.Get<Panel>(master, "CenterPanel").ClientSize.Height);
                master.Close();
                Assert.True(master.IsDisposed);
            });
        }

        [Fact]
        public void HideClosesTheSidePanelsAndShowOpensThem()
        {
            Ui.Run(ui =>
            {
                frmMaster master = ui.Start();
                Panel left = Ui.Get<Panel>(master, "LeftPanel");
                int width = left.Width;
                // One button hides both side panels, and a second press shows them with the left
                // panel back at its earlier width.
                Ui.Click(master, "btnShowHideLeftRightPanels");
                Assert.False(left.Visible);
                Assert.False(Ui.Get<Panel>(master, "RightPanel").Visible);
                Ui.Click(master, "btnShowHideLeftRightPanels");
                Assert.True(left.Visible && Ui.Get<Panel>(master, "RightPanel").Visible);
                Assert.Equal(width, left.Width);
            });
        }
    }
}
