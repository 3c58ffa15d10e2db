using System;
using System.ComponentModel;

namespace Lanvarel.alpha400Net
{
    public enum TaxGroup
    {
        A,
        B
    }

    /// <summary>
    /// One item of the register's table. In the register a record is the code (4 bytes), the name
    /// (24 bytes of text), the price in hundredths (4 bytes), the tax group (1 byte), the sold
    /// quantity in thousandths (4 bytes) and the sold sum in hundredths (4 bytes).
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PluRecord
    {
        public const int Size = 41;

        public PluRecord()
        {
            Name = "";
        }

        public PluRecord(byte[] data)
        {
            Code = BitConverter.ToInt32(data, 0);
            Name = Block.GetText(data, 4, 24);
            Price = BitConverter.ToInt32(data, 28) / 100m;
            TaxGroup = (TaxGroup)data[32];
            SoldQuantity = BitConverter.ToInt32(data, 33) / 1000m;
            SoldSum = BitConverter.ToInt32(data, 37) / 100m;
        }

        public int Code { get; set; }

        public string Name { get; set; }

        public decimal Price { get; set; }

        public TaxGroup TaxGroup { get; set; }

        public decimal SoldQuantity { get; set; }

        public decimal SoldSum { get; set; }

        public byte[] ToBytes()
        {
            byte[] data = new byte[Size];
            BitConverter.GetBytes(Code).CopyTo(data, 0);
            Block.SetText(data, 4, 24, Name);
            BitConverter.GetBytes((int)Math.Round(Price * 100)).CopyTo(data, 28);
            data[32] = (byte)TaxGroup;
            BitConverter.GetBytes((int)Math.Round(SoldQuantity * 1000)).CopyTo(data, 33);
            BitConverter.GetBytes((int)Math.Round(SoldSum * 100)).CopyTo(data, 37);
            return data;
        }

        public override string ToString()
        {
            return Code + " " + Name;
        }
    }
}
