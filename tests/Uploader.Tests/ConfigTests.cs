using System.Collections.Generic;
using System.IO;
using System.Linq;
using iHex;
using WindowsFormsApplication1;
using Xunit;

namespace Uploader.Tests
{
    public class ConfigTests
    {
        public ConfigTests() { Ui.Init(); }

        [Fact]
        public void SavedIhxFileLoadsBothAreasBack()
        {
            fConfig cfg = new fConfig(null);
            cfg.Show();
            Ui.Call(cfg, "showDeviceParms", 0, Enumerable.Range(0, 101).Select(i => (byte)(i * 7 + 1)).ToArray());
            Ui.Call(cfg, "showDeviceParms", 1, Enumerable.Range(0, 128).Select(i => (byte)(i * 3 + 5)).ToArray());
            List<byte[]> areas = new List<byte[]> { (byte[])Ui.Call(cfg, "paramsToBytesArray", 0, false), (byte[])Ui.Call(cfg, "paramsToBytesArray", 1, false) };
            string file = Path.Combine(Ui.Home, "areas.ihx");
            Ui.Call(cfg, "torxSaveHex", file, areas);
            List<byte[]> back = (List<byte[]>)Ui.Call(cfg, "torxLoadHex", file);
            Assert.Equal(areas, back);
            cfg.Close();
        }

        [Fact]
        public void IntelHexRecordsCarryTheirChecksum()
        {
            IntelHex ih = new IntelHex();
            byte[] text = System.Text.Encoding.ASCII.GetBytes("address gap");
            ih.NewRecord(0, 0x0010, text, 0, text.Length);
            StringWriter sw = new StringWriter();
            using (StreamWriter w = new StreamWriter(new MemoryStream()))
            {
                ih.Write(w);
                w.Flush();
                w.BaseStream.Position = 0;
                Assert.Equal(":0B0010006164647265737320676170A7", new StreamReader(w.BaseStream).ReadLine());
            }
            IntelHexStructure good = ih.Read(new StreamReader(new MemoryStream(System.Text.Encoding.ASCII.GetBytes(":0B0010006164647265737320676170A7\n"))));
            Assert.Equal(text, good.data.Take(good.dataLen).ToArray());
            Assert.Null(ih.Read(new StreamReader(new MemoryStream(System.Text.Encoding.ASCII.GetBytes(":0B0010006164647265737320676170A8\n")))));
        }
    }
}
