/*
 * Checks the journal read from the test register, its round trip through a stream, and that
 * failing file saves and loads each show an error while the journal already read stays as it was.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Lanvarel.alpha400Net;
using Xunit;

namespace Alpha400Expert.Tests
{
    public class JournalTests
    {
        [Fact]
        public void ReadJournalHasALineForEachChangeReadInParts()
        {
            using (Session session = new Session())
            {
                EcrDevice device = session.Select();
                session.Click("WriteOptionsItem");
                session.Click("ReadPLUItem");
                session.Click("WritePluItem");
                // The register's journal now holds three lines of a 20-character timestamp, the
                // change and a newline: 41, 36 and 47 bytes, 124 in all; it hands out at most 64
                // bytes per request, so reading it takes two requests.
                session.Click("ReadJournalItem");
                string[] lines = device.EcrJournal.Lines;
                // Reading the options on select and reading the table add no line; only the
                // register's start and the two writes do.
                Assert.Equal(3, lines.Length);
                // The leading space checks that the change follows the timestamp directly.
                Assert.EndsWith(" Register switched on", lines[0]);
                Assert.EndsWith(" Options written", lines[1]);
                Assert.EndsWith(" PLU table written, 3 items", lines[2]);
            }
        }

        [Fact]
        public void SavedJournalLoadsBackByteForByteIntoTheGrid()
        {
            using (Session session = new Session())
            {
                EcrDevice device = session.Select();
                session.Click("ReadJournalItem");
                // One line ends in CR LF and the other in LF, and the second starts with a
                // character that takes two bytes in UTF-8, so the byte comparison below shows that
                // line endings and encoding survive the load and save.
                byte[] file = Encoding.UTF8.GetBytes("2026-01-02 10:00:00 Z-report\r\n\u00ff line two\n");
                string changed = null;
                // The handler is added after the journal read, so only the load can set it.
                device.PropertyChanged += (sender, e) => changed = e.PropertyName;
                device.EcrJournal.ReadFrom(new MemoryStream(file));
                Assert.Equal("EcrJournal", changed);
                Assert.Equal(new[] { "2026-01-02 10:00:00 Z-report", "\u00ff line two" }, device.EcrJournal.Lines);
                MemoryStream saved = new MemoryStream();
                device.EcrJournal.WriteTo(saved);
                Assert.Equal(file, saved.ToArray());
            }
        }

        [Fact]
        public void FileErrorsOnSaveAndLoadShowTheErrorAndKeepTheJournal()
        {
            using (Session session = new Session())
            {
                EcrDevice device = session.Select();
                session.Click("ReadJournalItem");
                string[] lines = device.EcrJournal.Lines;
                // The file lies in a freshly named folder under the temp path that does not exist,
                // so the save fails.
                session.ChooseFile(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "journal.bin"));
                session.Click("SaveJournalMenuItem");
                Assert.Single(session.ErrorBoxes);
                string file = Path.GetTempFileName();
                // FileShare.None holds the file open exclusively while the load tries to open it,
                // so the load fails.
                using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    session.ChooseFile(file);
                    session.Click("LoadJournalMenuItem");
                }
                Assert.Equal(2, session.ErrorBoxes.Count());
                // Both failures leave the lines read from the register in place.
                Assert.Equal(lines, device.EcrJournal.Lines);
            }
        }
    }
}
