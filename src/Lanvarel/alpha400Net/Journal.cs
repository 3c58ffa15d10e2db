using System;
using System.ComponentModel;
using System.IO;
using System.Text;

namespace Lanvarel.alpha400Net
{
    /// <summary>
    /// The register's electronic journal: its raw bytes, shown in the grid as lines of UTF-8 text.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Journal
    {
        private byte[] data;

        public event EventHandler Changed;

        public Journal(byte[] data)
        {
            this.data = data;
        }

        public string[] Lines
        {
            get { return Encoding.UTF8.GetString(data).Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries); }
        }

        public void WriteTo(Stream stream)
        {
            stream.Write(data, 0, data.Length);
        }

        public void ReadFrom(Stream stream)
        {
            MemoryStream copy = new MemoryStream();
            stream.CopyTo(copy);
            data = copy.ToArray();
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        public override string ToString()
        {
            return Lines.Length + " lines";
        }
    }
}
