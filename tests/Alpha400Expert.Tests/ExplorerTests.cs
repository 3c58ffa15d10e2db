/*
 * Drives the main window through Session against the test register on port 5410 and checks its
 * tree of registers: a root node whose children are the registers that answer, rebuilt on refresh,
 * and dropped and restored as the register stops and starts. It also checks that the font, window
 * place and splitter survive a restart through the saved settings. Finally it checks that the
 * About box lists the registers found.
 */
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Alpha400Expert.Properties;
using Lanvarel.alpha400Net;
using Xunit;

namespace Alpha400Expert.Tests
{
    public class ExplorerTests
    {
        [Fact]
        public void StartShowsOneNodePerRegisterThatAnswers()
        {
            // The test register is created but not started, so nothing answers and the root node
            // stands alone.
            using (Session session = new Session(registerOn: false))
            {
                Assert.Equal(Resources.IDS_TREE_ROOT, session.Tree.Nodes[0].Text);
                Assert.Empty(session.Registers);
            }
            using (Session session = new Session())
            {
                // Single fails if the register shows up twice, so this checks one node per address
                // as well as the node's text.
                Assert.Equal("127.0.0.1:5410", session.Registers.Cast<TreeNode>().Single().Text);
            }
        }

        [Fact]
        public void RefreshClosesTheRegistersAndBuildsTheTreeAgain()
        {
            using (Session session = new Session())
            {
                TreeNode before = session.Registers[0];
                session.Click("refreshToolStripMenuItem");
                // NotSame shows the node was built afresh rather than kept; Single shows the old
                // one was not left beside it.
                Assert.NotSame(before, session.Registers[0]);
                Assert.Single(session.Registers);
            }
        }

        [Fact]
        public void UnpluggedRegisterLosesItsNodeAndGetsItBackReadableWithTheProgramPassword()
        {
            using (Session session = new Session())
            {
                // Stop closes the listener and every open connection, so the program's link to the
                // register drops; Start listens again on the same port.
                session.Register.Stop();
                session.WaitFor(() => session.Registers.Count == 0);
                session.Register.Start();
                session.WaitFor(() => session.Registers.Count == 1);
                // Reading the options only works if the password sent matches the password field
                // of the register's options block, which Session makes the program's password by
                // default.
                Assert.Equal("SHOP", session.Select().EcrOptions.Header);
                Assert.Empty(session.ErrorBoxes);
            }
        }

        [Fact]
        public void RegisterThatGoesBeforeItIsOpenedShowsTheErrorAndGetsItsNode()
        {
            using (Session session = new Session(registerOn: false))
            {
                EcrExplorer explorer = session.Get<EcrExplorer>("explorer");
                session.Register.Start();
                // Waits on the explorer itself with SpinUntil, which, unlike WaitFor, does not
                // call Application.DoEvents, so the register is stopped before the window has
                // pumped any events since it was found.
                Assert.True(SpinWait.SpinUntil(() => explorer.GetDevices().Count == 1, 20000));
                session.Register.Stop();
                // WaitFor pumps events until the window has shown an error box for the register
                // that went away.
                session.WaitFor(() => session.ErrorBoxes.Any());
                Assert.Single(session.Registers);
            }
        }

        [Fact]
        public void FontPlaceAndSizeAreKeptForTheNextStart()
        {
            Font font = new Font(FontFamily.GenericSansSerif, 14);
            using (Session session = new Session())
            {
                // The dialog answerer runs OnDialog on the open font dialog before setting its
                // result to OK, so the font set here is the one the program takes.
                session.OnDialog = dialog => session.Get<FontDialog>("fontDialog1").Font = font;
                session.Click("fontToolStripMenuItem");
                Assert.Equal(font.Size, session.Get<TreeView>("treeView1").Font.Size);
                Assert.Equal(font.Size, session.Get<PropertyGrid>("propertyGrid1").Font.Size);
                session.Form.Location = new Point(50, 60);
                session.Form.Size = new Size(700, 500);
                session.Get<SplitContainer>("splitContainer1").SplitterDistance = 222;
                session.Click("exitToolStripMenuItem");
                Assert.True(session.Form.IsDisposed);
            }
            // Reload drops the settings held in memory and reads the stored ones, so the second
            // window can only get these values from what was saved.
            Settings.Default.Reload();
            using (Session session = new Session())
            {
                // The menu strip was not checked in the first session, so the saved font must
                // reach it on start as well.
                Assert.Equal(font.Size, session.Get<MenuStrip>("menuStrip1").Font.Size);
                Assert.Equal(new Point(50, 60), session.Form.Location);
                Assert.Equal(new Size(700, 500), session.Form.Size);
                Assert.Equal(222, session.Get<SplitContainer>("splitContainer1").SplitterDistance);
            }
        }

        [Fact]
        public void AboutShowsTheRegistersFound()
        {
            using (Session session = new Session())
            {
                session.Click("aboutToolStripMenuItem");
                // Single fails if the About box was not opened or was opened twice; it is found
                // among the modal dialogs Session recorded.
                AboutForm about = session.Dialogs.OfType<AboutForm>().Single();
                Assert.Contains("127.0.0.1:5410", about.Controls.OfType<ListBox>().Single().Items.Cast<object>().Select(i => i.ToString()));
            }
        }
    }
}
