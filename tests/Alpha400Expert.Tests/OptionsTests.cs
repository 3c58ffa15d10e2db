/*
 * Checks reading, writing, saving, restoring and dumping the register's options through the main
 * window against the test register, and what a wrong program password does to the window.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Alpha400Expert.Properties;
using Lanvarel.alpha400Net;
using Xunit;

namespace Alpha400Expert.Tests
{
    public class OptionsTests
    {
        [Fact]
        public void SelectingARegisterReadsItsOptionsIntoTheGrid()
        {
            using (Session session = new Session())
            {
                EcrDevice device = session.Select();
                Assert.Same(device, session.Get<PropertyGrid>("propertyGrid1").SelectedObject);
                Options first = device.EcrOptions;
                // The register's block holds 2000 and 700 where taxes of 20 and 7 are expected,
                // and its password field holds Session's 1234.
                Assert.Equal(new object[] { 1, "SHOP", 20m, 7m, "1234" }, new object[] { first.RegisterNumber, first.Header, first.TaxA, first.TaxB, first.Password });
                session.Click("ReadOptionsItem");
                // Each read replaces the options object rather than filling in the old one.
                Assert.NotSame(first, device.EcrOptions);
            }
        }

        [Fact]
        public void WrittenOptionsAreKeptByTheRegister()
        {
            using (Session session = new Session())
            {
                EcrDevice device = session.Select();
                device.EcrOptions.Header = "NEW SHOP";
                device.EcrOptions.TaxB = 12.5m;
                // The test register refuses a written block that is not exactly 46 bytes long, so
                // this write also checks the size of the block the program builds.
                session.Click("WriteOptionsItem");
                session.Click("ReadOptionsItem");
                Assert.Equal("NEW SHOP", device.EcrOptions.Header);
                Assert.Equal(12.5m, device.EcrOptions.TaxB);
            }
        }

        [Fact]
        public void SavedOptionsLoadBackKeepingTheRegistersPassword()
        {
            using (Session session = new Session())
            {
                EcrDevice device = session.Select();
                string file = Path.GetTempFileName();
                device.EcrOptions.TaxA = 5m;
                device.EcrOptions.Password = "9999";
                device.EcrOptions.Save(file);
                session.Click("ReadOptionsItem");
                // Restore is given the register's own password; keeping 1234 matters because the
                // test register checks every command against the password field of its options
                // block, so a written 9999 would shut the program out.
                device.EcrOptions.Restore(file, device.Password);
                Assert.Equal(5m, device.EcrOptions.TaxA);
                Assert.Equal("1234", device.EcrOptions.Password);

                File.WriteAllText(file, "<Journal />");
                // A file of another kind throws, and TaxA still being 5 shows that a failed
                // restore changes nothing.
                Assert.ThrowsAny<InvalidOperationException>(() => device.EcrOptions.Restore(file, device.Password));
                Assert.Equal(5m, device.EcrOptions.TaxA);
            }
        }

        [Fact]
        public void DumpIsTheRegistersOptionsBlock()
        {
            using (Session session = new Session())
            {
                EcrDevice device = session.Select();
                string file = Path.GetTempFileName();
                device.DumpOptions(file);
                // DumpOptions works in the background, so the file is read only once the device is
                // idle.
                session.WaitIdle();
                Assert.Equal(device.EcrOptions.ToBlock(), File.ReadAllBytes(file));
            }
        }

        [Fact]
        public void RefusalShowsTheErrorAndLeavesTheWindowIdle()
        {
            // The program sends 0000 while the register expects 1234, so the register answers with
            // a refusal instead of the options.
            using (Session session = new Session(password: "0000"))
            {
                Exception error = null;
                // Subscribed before Select, since selecting is what starts the read that fails.
                session.Device.RunWorkerCompleted += (sender, e) => error = e.Error;
                EcrDevice device = session.Select();
                Assert.IsType<EcrException>(error);
                Assert.Single(session.ErrorBoxes);
                Assert.Null(device.EcrOptions);
                // The status line and the menu are back in their idle state, so a refused command
                // leaves the window usable.
                Assert.Equal(Resources.IDS_IDLE, session.Get<ToolStripStatusLabel>("toolStripStatusLabel1").Text);
                Assert.True(session.Get<ToolStripMenuItem>("ReadOptionsItem").Enabled);
            }
        }
    }
}
