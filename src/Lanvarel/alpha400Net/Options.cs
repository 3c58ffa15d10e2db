using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Lanvarel.alpha400Net
{
    /// <summary>
    /// The register's settings block: the register number (2 bytes), the receipt header (32
    /// bytes of text), tax rates A and B (2 bytes each, in hundredths of a percent) and the
    /// program password (8 bytes of text). Numbers are little-endian, text is UTF-8 padded with
    /// zeros.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Options
    {
        public const int BlockSize = 46;

        public event EventHandler Changed;

        public Options()
        {
        }

        public Options(byte[] block)
        {
            if (block.Length != BlockSize)
                throw new EcrException("The options block has " + block.Length + " bytes, not " + BlockSize + ".");
            RegisterNumber = BitConverter.ToUInt16(block, 0);
            Header = Block.GetText(block, 2, 32);
            TaxA = BitConverter.ToUInt16(block, 34) / 100m;
            TaxB = BitConverter.ToUInt16(block, 36) / 100m;
            Password = Block.GetText(block, 38, 8);
        }

        public int RegisterNumber { get; set; }

        public string Header { get; set; }

        /// <summary>Tax rate A, percent.</summary>
        public decimal TaxA { get; set; }

        /// <summary>Tax rate B, percent.</summary>
        public decimal TaxB { get; set; }

        public string Password { get; set; }

        public byte[] ToBlock()
        {
            byte[] block = new byte[BlockSize];
            BitConverter.GetBytes((ushort)RegisterNumber).CopyTo(block, 0);
            Block.SetText(block, 2, 32, Header);
            BitConverter.GetBytes((ushort)Math.Round(TaxA * 100)).CopyTo(block, 34);
            BitConverter.GetBytes((ushort)Math.Round(TaxB * 100)).CopyTo(block, 36);
            Block.SetText(block, 38, 8, Password);
            return block;
        }

        public void Save(string fileName)
        {
            using (FileStream file = File.Create(fileName))
                new XmlSerializer(typeof(Options)).Serialize(file, this);
        }

        /// <summary>
        /// Reads the options saved in the file, but keeps password as the register's password.
        /// </summary>
        public void Restore(string fileName, string password)
        {
            Options saved;
            using (FileStream file = File.OpenRead(fileName))
                saved = (Options)new XmlSerializer(typeof(Options)).Deserialize(file);
            RegisterNumber = saved.RegisterNumber;
            Header = saved.Header;
            TaxA = saved.TaxA;
            TaxB = saved.TaxB;
            Password = password;
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        public override string ToString()
        {
            return Header;
        }
    }

    /// <summary>
    /// Text fields of the register's blocks.
    /// </summary>
    internal static class Block
    {
        public static string GetText(byte[] block, int offset, int length)
        {
            return Encoding.UTF8.GetString(block, offset, length).TrimEnd('\0');
        }

        public static void SetText(byte[] block, int offset, int length, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text ?? "");
            Array.Copy(bytes, 0, block, offset, Math.Min(bytes.Length, length));
        }
    }
}
