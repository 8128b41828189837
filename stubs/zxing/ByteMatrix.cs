// Stand-in for com.google.zxing.common.ByteMatrix of the vendored ZXing port:
// holds an encoded code, 0 for a dark module and -1 for a light one.
using System.Drawing;

namespace com.google.zxing.common
{
    public sealed class ByteMatrix
    {
        private readonly sbyte[][] bytes;

        /// <summary>Copies a matrix encoded by ZXing.Net (true is a dark module).</summary>
        internal ByteMatrix(ZXing.Common.BitMatrix matrix)
        {
            bytes = new sbyte[matrix.Height][];
            for (int y = 0; y < matrix.Height; y++)
            {
                bytes[y] = new sbyte[matrix.Width];
                for (int x = 0; x < matrix.Width; x++)
                {
                    bytes[y][x] = (sbyte)(matrix[x, y] ? 0 : -1);
                }
            }
        }

        public int Height
        {
            get { return bytes.Length; }
        }

        public int Width
        {
            get { return Height == 0 ? 0 : bytes[0].Length; }
        }

        public sbyte get_Renamed(int x, int y)
        {
            return bytes[y][x];
        }

        /// <summary>Draws the matrix, dark modules black and light ones white.</summary>
        public Bitmap ToBitmap()
        {
            Bitmap bmp = new Bitmap(Width, Height);
            for (int y = 0; y < Height; y++)
            {
                for (int x = 0; x < Width; x++)
                {
                    bmp.SetPixel(x, y, bytes[y][x] == 0 ? Color.Black : Color.White);
                }
            }
            return bmp;
        }
    }
}
