using System;
using System.ComponentModel;
using ClosedXML.Excel;

namespace Lanvarel.alpha400Net
{
    /// <summary>
    /// The register's item table, of at most Capacity records. In the property grid each record is
    /// its own expandable row. Spreadsheets hold a header row, then a row per record.
    /// </summary>
    [TypeConverter(typeof(PluCollectionConverter))]
    public class PluCollection : BindingList<PluRecord>
    {
        private static readonly string[] Columns = { "Code", "Name", "Price", "Tax group", "Sold quantity", "Sold sum" };

        public PluCollection(int capacity)
        {
            Capacity = capacity;
        }

        public int Capacity { get; private set; }

        public bool IsUsed(int code)
        {
            foreach (PluRecord rec in this)
            {
                if (rec.Code == code)
                    return true;
            }
            return false;
        }

        public void Save(string fileName)
        {
            using (XLWorkbook book = new XLWorkbook())
            {
                IXLWorksheet sheet = book.Worksheets.Add("PLU");
                WriteRow(sheet, 1, Array.ConvertAll(Columns, c => (XLCellValue)c));
                for (int r = 0; r < Count; r++)
                {
                    PluRecord rec = this[r];
                    WriteRow(sheet, r + 2, rec.Code, rec.Name, rec.Price, rec.TaxGroup.ToString(), rec.SoldQuantity, rec.SoldSum);
                }
                book.SaveAs(fileName);
            }
        }

        /// <summary>
        /// Reads a table saved by Save; a file whose first sheet does not start with Save's header
        /// row is refused.
        /// </summary>
        public static PluCollection Load(string fileName, int capacity)
        {
            PluCollection table = new PluCollection(capacity);
            using (XLWorkbook book = new XLWorkbook(fileName))
            {
                IXLWorksheet sheet = book.Worksheet(1);
                for (int c = 0; c < Columns.Length; c++)
                {
                    if (sheet.Cell(1, c + 1).GetString() != Columns[c])
                        throw new EcrException(fileName + " is not a PLU table.");
                }
                for (int r = 2; !sheet.Cell(r, 1).IsEmpty(); r++)
                {
                    PluRecord rec = new PluRecord();
                    rec.Code = sheet.Cell(r, 1).GetValue<int>();
                    rec.Name = sheet.Cell(r, 2).GetString();
                    rec.Price = sheet.Cell(r, 3).GetValue<decimal>();
                    rec.TaxGroup = (TaxGroup)Enum.Parse(typeof(TaxGroup), sheet.Cell(r, 4).GetString());
                    rec.SoldQuantity = sheet.Cell(r, 5).GetValue<decimal>();
                    rec.SoldSum = sheet.Cell(r, 6).GetValue<decimal>();
                    table.Add(rec);
                }
            }
            return table;
        }

        /// <summary>
        /// Each record's sold quantity and sum, then a total row.
        /// </summary>
        public void SaveZReport(string fileName)
        {
            using (XLWorkbook book = new XLWorkbook())
            {
                IXLWorksheet sheet = book.Worksheets.Add("Z-report");
                WriteRow(sheet, 1, "Code", "Name", "Sold quantity", "Sold sum");
                decimal quantity = 0, sum = 0;
                for (int r = 0; r < Count; r++)
                {
                    PluRecord rec = this[r];
                    WriteRow(sheet, r + 2, rec.Code, rec.Name, rec.SoldQuantity, rec.SoldSum);
                    quantity += rec.SoldQuantity;
                    sum += rec.SoldSum;
                }
                WriteRow(sheet, Count + 2, "Total", "", quantity, sum);
                book.SaveAs(fileName);
            }
        }

        private static void WriteRow(IXLWorksheet sheet, int row, params XLCellValue[] values)
        {
            for (int c = 0; c < values.Length; c++)
                sheet.Cell(row, c + 1).Value = values[c];
        }

        public override string ToString()
        {
            return Count + " of " + Capacity;
        }
    }

    internal class PluCollectionConverter : TypeConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PluCollection table = (PluCollection)value;
            PropertyDescriptor[] rows = new PropertyDescriptor[table.Count];
            for (int i = 0; i < rows.Length; i++)
                rows[i] = new PluRecordDescriptor(i, table[i]);
            return new PropertyDescriptorCollection(rows);
        }
    }

    /// <summary>
    /// A row of the table in the property grid, named by the record's code.
    /// </summary>
    internal class PluRecordDescriptor : PropertyDescriptor
    {
        private readonly PluRecord record;

        public PluRecordDescriptor(int index, PluRecord record)
            : base("PLU" + index, null)
        {
            this.record = record;
        }

        public override string DisplayName
        {
            get { return record.Code.ToString("D4"); }
        }

        public override Type ComponentType
        {
            get { return typeof(PluCollection); }
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override Type PropertyType
        {
            get { return typeof(PluRecord); }
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override object GetValue(object component)
        {
            return record;
        }

        public override void ResetValue(object component)
        {
        }

        public override void SetValue(object component, object value)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }
    }
}
