/*
 * Checks the item table against the test register, which starts with Bread, Milk and Coffee as
 * codes 1 to 3. The tests cover reading it into the property grid with progress, and adding,
 * deleting and clearing records. They also cover writing the table back, its spreadsheet round
 * trip and the Z-report totals.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using Lanvarel.alpha400Net;
using Xunit;

namespace Alpha400Expert.Tests
{
    public class PluTests
    {
        /// <summary>
        /// Selects the first register, which reads its options, then reads its item table.
        /// </summary>
        private static EcrDevice ReadTable(Session session)
        {
            EcrDevice device = session.Select();
            session.Click("ReadPLUItem");
            return device;
        }

        private static IEnumerable<GridItem> Rows(GridItem item)
        {
            // Lists every grid item below the given one, each followed by its own descendants.
            return item.GridItems.Cast<GridItem>().SelectMany(child => new[] { child }.Concat(Rows(child)));
        }

        private static GridItem Row(Session session, object value)
        {
            PropertyGrid grid = session.Get<PropertyGrid>("propertyGrid1");
            GridItem root = grid.SelectedGridItem;
            while (root.Parent != null)
                root = root.Parent;
            // Climbs from the selected row to the root, then picks the first row holding this very
            // object, since == on object compares references; First throws if no row holds it.
            return Rows(root).First(row => row.Value == value);
        }

        [Fact]
        public void ReadShowsEachRecordAsItsOwnRowWithProgressPerRecord()
        {
            using (Session session = new Session())
            {
                EcrDevice device = session.Select();
                List<int> progress = new List<int>();
                device.ProgressChanged += (sender, e) => progress.Add(e.ProgressPercentage);
                session.Click("ReadPLUItem");
                // One report comes before any record and one after each of the three, at 100 times
                // the records done over 3 rounded down: 33, 66 and 100.
                Assert.Equal(new[] { 0, 33, 66, 100 }, progress);
                GridItem table = Row(session, device.EcrPLU);
                table.Expanded = true;
                // Each record is its own row under the table, shown as its code and name.
                Assert.Equal(new[] { "1 Bread", "2 Milk", "3 Coffee" }, table.GridItems.Cast<GridItem>().Select(row => row.Value.ToString()));
            }
        }

        [Fact]
        public void AddedItemGetsTheNextFreeCodeOnlyOnOK()
        {
            using (Session session = new Session())
            {
                EcrDevice device = ReadTable(session);
                // Removing Milk leaves codes 1 and 3, so 2 is the lowest free code.
                device.EcrPLU.RemoveAt(1);
                session.Answer = DialogResult.Cancel;
                session.Click("AddItemMenuItem");
                // Cancel in the editor adds nothing.
                Assert.Equal(2, device.EcrPLU.Count);
                session.Answer = DialogResult.OK;
                session.Click("AddItemMenuItem");
                Assert.IsType<PluRecordEditor>(session.Dialogs.Last());
                // On OK the new record takes code 2, the gap, rather than 4 after the highest, and
                // it is appended at the end.
                Assert.Equal(new[] { 1, 3, 2 }, device.EcrPLU.Select(rec => rec.Code));
            }
        }

        [Fact]
        public void AddingToAFullTableShowsTheError()
        {
            // With capacity 3, the three records the register starts with already fill the table.
            using (Session session = new Session(capacity: 3))
            {
                EcrDevice device = ReadTable(session);
                session.Click("AddItemMenuItem");
                Assert.Single(session.ErrorBoxes);
                Assert.Equal(3, device.EcrPLU.Count);
            }
        }

        [Fact]
        public void DeleteRemovesTheSelectedRecordOnOKAndClearEmptiesTheTable()
        {
            using (Session session = new Session())
            {
                EcrDevice device = ReadTable(session);
                PluRecord milk = device.EcrPLU[1];
                // The table's row is expanded so that the Milk row exists and can be selected.
                Row(session, device.EcrPLU).Expanded = true;
                session.Get<PropertyGrid>("propertyGrid1").SelectedGridItem = Row(session, milk);
                // The answerer gives OK to the dialog, so the delete goes ahead.
                session.Click("DeleteItemMenuItem");
                Assert.DoesNotContain(milk, device.EcrPLU);
                Assert.Equal(2, device.EcrPLU.Count);
                session.Click("ClearPLUMenuItem");
                Assert.Empty(device.EcrPLU);
            }
        }

        [Fact]
        public void WrittenTableIsReadBack()
        {
            using (Session session = new Session())
            {
                EcrDevice device = ReadTable(session);
                device.EcrPLU[0].Price = 1.75m;
                device.EcrPLU[0].Name = "Rye bread";
                device.EcrPLU.RemoveAt(2);
                // The test register replaces its whole table with the data, cut into 41-byte
                // records, so Coffee is gone on the next read.
                session.Click("WritePluItem");
                session.Click("ReadPLUItem");
                Assert.Equal(new[] { "1 Rye bread", "2 Milk" }, device.EcrPLU.Select(rec => rec.ToString()));
                Assert.Equal(1.75m, device.EcrPLU[0].Price);
            }
        }

        [Fact]
        public void SpreadsheetLoadsBackWhatWasSavedAndRefusesOtherFiles()
        {
            using (Session session = new Session())
            {
                EcrDevice device = ReadTable(session);
                string file = Path.GetTempFileName() + ".xlsx";
                device.SavePLU(file);
                session.WaitIdle();
                // The records are compared as bytes, so every field, not just what ToString shows,
                // must survive the save and load.
                byte[][] saved = device.EcrPLU.Select(rec => rec.ToBytes()).ToArray();
                session.Click("ClearPLUMenuItem");
                device.LoadPLU(file);
                session.WaitIdle();
                Assert.Equal(saved, device.EcrPLU.Select(rec => rec.ToBytes()).ToArray());

                string report = Path.GetTempFileName() + ".xlsx";
                device.ZReportPLU(report);
                session.WaitIdle();
                // A Z-report is a workbook of another layout; loading it shows one error and
                // leaves the three records as they were.
                device.LoadPLU(report);
                session.WaitIdle();
                Assert.Single(session.ErrorBoxes);
                Assert.Equal(3, device.EcrPLU.Count);
            }
        }

        [Fact]
        public void ZReportHasEachRecordsSalesAndTheirTotal()
        {
            using (Session session = new Session())
            {
                EcrDevice device = ReadTable(session);
                string file = Path.GetTempFileName() + ".xlsx";
                device.ZReportPLU(file);
                session.WaitIdle();
                using (XLWorkbook book = new XLWorkbook(file))
                {
                    IXLWorksheet sheet = book.Worksheet(1);
                    // 2.5 can only come from Coffee's 2500, so the third record sits on row 4 with
                    // quantities in column 3.
                    Assert.Equal(2.5, sheet.Cell(4, 3).GetDouble());
                    Assert.Equal("Total", sheet.Cell(5, 1).GetString());
                    // The total row adds the quantities 10000, 5000 and 2500 into 17.5, and the
                    // sums 1500, 1100 and 1200 into 38.
                    Assert.Equal(17.5, sheet.Cell(5, 3).GetDouble());
                    Assert.Equal(38, sheet.Cell(5, 4).GetDouble());
                }
            }
        }
    }
}
