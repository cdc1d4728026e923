// Stands in for Android.Graphics.BitmapFactory: decodes PNG bytes (8 bits a sample, not interlaced) into a Bitmap; anything else gives null, as on Android.
using System;
using System.IO;
using System.IO.Compression;

namespace Android.Graphics
{
    public static class BitmapFactory
    {
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            // Only bytes 1 to 3 of the signature are checked here, so other data with those bytes
            // is parsed as PNG; Android checks all eight signature bytes.
            if (data == null || length < 33 || data[offset + 1] != 'P' || data[offset + 2] != 'N' || data[offset + 3] != 'G') return null;
            int w = 0, h = 0, type = 0, channels; var idat = new MemoryStream();
            for (int p = offset + 8; p + 8 <= offset + length;)
            {
                int len = Be(data, p); string kind = System.Text.Encoding.ASCII.GetString(data, p + 4, 4);
                if (kind == "IHDR") { w = Be(data, p + 8); h = Be(data, p + 12); type = data[p + 17]; if (data[p + 16] != 8 || data[p + 20] != 0) return null; }
                else if (kind == "IDAT") idat.Write(data, p + 8, len);
                p += len + 12;
            }
            // Palette images (colour type 3) give null here, while Android decodes them.
            channels = type switch { 0 => 1, 2 => 3, 4 => 2, 6 => 4, _ => 0 };
            if (w <= 0 || h <= 0 || channels == 0) return null;
            idat.Position = 0; var raw = new MemoryStream(); using (var z = new ZLibStream(idat, CompressionMode.Decompress)) z.CopyTo(raw);
            byte[] r = raw.ToArray(); int stride = w * channels; var prev = new byte[stride]; var bmp = Bitmap.CreateBitmap(w, h, Bitmap.Config.Argb8888);
            for (int y = 0; y < h; y++)
            {
                var line = new byte[stride]; int at = y * (stride + 1);
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= channels ? line[i - channels] : 0, b = prev[i], c = i >= channels ? prev[i - channels] : 0, x = r[at + 1 + i];
                    line[i] = (byte)(r[at] switch { 1 => x + a, 2 => x + b, 3 => x + (a + b) / 2, 4 => x + Paeth(a, b, c), _ => x });
                }
                for (int i = 0; i < w; i++)
                {
                    int q = i * channels, g = line[q];
                    bmp.SetPixel(i, y, channels < 3 ? new Color(g, g, g, channels == 2 ? line[q + 1] : 255) : new Color(g, line[q + 1], line[q + 2], channels == 4 ? line[q + 3] : 255));
                }
                prev = line;
            }
            return bmp;
        }
        static int Be(byte[] b, int at) => b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
        static int Paeth(int a, int b, int c) { int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c); return pa <= pb && pa <= pc ? a : pb <= pc ? b : c; }
    }
}
