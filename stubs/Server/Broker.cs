// Stands in for the backend's publishing side (RabbitMQ order events) and its invoice/image files (PDF and PNG made from data).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using RabbitMQ.Client;

namespace MivaLin.Server
{
    /// <summary>Publishes order events to the device's queue (default exchange, routing key = device uuid). Works without a broker.</summary>
    public class Broker
    {
        readonly ConnectionFactory factory; readonly ILogger log; readonly object gate = new object();
        IConnection conn; IModel channel;
        public readonly int Port; public readonly string User, Password;

        public Broker(int port, string user, string password, ILogger log)
        {
            Port = port; User = user; Password = password; this.log = log;
            factory = new ConnectionFactory { HostName = "127.0.0.1", Port = port, UserName = user, Password = password, VirtualHost = "/", RequestedConnectionTimeout = TimeSpan.FromSeconds(2) };
        }

        bool Connect()
        {
            if (Port == 0) return false;
            if (channel != null && channel.IsOpen) return true;
            try
            {
                conn?.Dispose(); conn = factory.CreateConnection(); channel = conn.CreateModel();
                log.LogInformation("RabbitMQ connected on 127.0.0.1:{Port}", Port);
                return true;
            }
            catch (Exception e) { channel = null; log.LogWarning("RabbitMQ on 127.0.0.1:{Port} unreachable: {Msg}", Port, e.Message); return false; }
        }
        public void Start() => System.Threading.Tasks.Task.Run(() => { lock (gate) Connect(); });

        /// <summary>Envelope {messageType, messageBody (base64 of the inner JSON), messageId}; inner {deviceId, orderId, status, totalPrice}.</summary>
        public void Publish(string type, string queue, long deviceId, long orderId, string status, double totalPrice)
        {
            var inner = JsonSerializer.SerializeToUtf8Bytes(new { deviceId, orderId, status, totalPrice });
            var body = JsonSerializer.SerializeToUtf8Bytes(new { messageType = type, messageBody = inner, messageId = Guid.NewGuid().ToString() });
            System.Threading.Tasks.Task.Run(() =>
            {
                lock (gate)
                {
                    if (queue == null || !Connect()) { log.LogWarning("{Type} for order {Order} not published (no broker)", type, orderId); return; }
                    try { channel.BasicPublish("", queue, null, body); log.LogInformation("Published {Type} for order {Order} to queue {Queue}", type, orderId, queue); }
                    catch (Exception e) { channel = null; log.LogWarning("Publishing {Type} failed: {Msg}", type, e.Message); }
                }
            });
        }
    }

    /// <summary>Makes the invoice PDF and simple PNG images (invoice picture, box camera, item picture) from data.</summary>
    public static class Files
    {
        public static byte[] Pdf(IEnumerable<string> lines)
        {
            var text = new StringBuilder("BT /F1 11 Tf 50 800 Td 14 TL\n");
            foreach (var l in lines) text.Append('(').Append(l.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj T*\n");
            text.Append("ET");
            var objs = new[] { "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>", $"<< /Length {Encoding.ASCII.GetByteCount(text.ToString())} >>\nstream\n{text}\nendstream" };
            var sb = new StringBuilder("%PDF-1.4\n"); var offs = new List<int>();
            for (int i = 0; i < objs.Length; i++) { offs.Add(Encoding.ASCII.GetByteCount(sb.ToString())); sb.Append($"{i + 1} 0 obj\n{objs[i]}\nendobj\n"); }
            int xref = Encoding.ASCII.GetByteCount(sb.ToString());
            sb.Append($"xref\n0 {objs.Length + 1}\n0000000000 65535 f \n");
            foreach (var o in offs) sb.Append(o.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
            sb.Append($"trailer\n<< /Size {objs.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            return Encoding.ASCII.GetBytes(sb.ToString());
        }

        /// <summary>A grey-scale PNG with one dark bar per value (bar length proportional to the value).</summary>
        public static byte[] Png(IList<double> bars, int width = 200)
        {
            int rowH = 12, height = Math.Max(1, bars.Count) * rowH + 8; double max = bars.Count == 0 ? 1 : Math.Max(bars.Max(), 1e-9);
            var raw = new MemoryStream();
            for (int y = 0; y < height; y++)
            {
                raw.WriteByte(0);
                int row = (y - 4) / rowH; bool inBar = y >= 4 && row < bars.Count && (y - 4) % rowH < rowH - 3;
                int len = inBar ? (int)(bars[row] / max * (width - 8)) : 0;
                for (int x = 0; x < width; x++) raw.WriteByte((byte)(inBar && x >= 4 && x < 4 + len ? 40 : 245));
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            var png = new MemoryStream(); png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var ihdr = new byte[13]; Be(ihdr, 0, width); Be(ihdr, 4, height); ihdr[8] = 8; ihdr[9] = 0;
            Chunk(png, "IHDR", ihdr); Chunk(png, "IDAT", z.ToArray()); Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static void Be(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[4]; Be(head, 0, data.Length); s.Write(head);
            var td = Encoding.ASCII.GetBytes(type).Concat(data).ToArray(); s.Write(td);
            uint c = 0xFFFFFFFF;
            foreach (var b in td) { c ^= b; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1; }
            Be(head, 0, (int)~c); s.Write(head);
        }
    }
}
