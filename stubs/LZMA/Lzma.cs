// Stand-in for the LZMA SDK's SevenZip.Compression.LZMA Encoder/Decoder, which LzmaTool calls.
// The work is handed to SharpCompress; the encoder writes what the SDK's defaults write:
// 5 property bytes (lc=3, lp=0, pb=2, a 4 MiB dictionary), then the stream, no end marker.
using System;
using System.IO;
using SC = SharpCompress.Compressors.LZMA;

namespace SevenZip
{
    public interface ICodeProgress
    {
        void SetProgress(long inSize, long outSize);
    }
}

namespace SevenZip.Compression.LZMA
{
    public class Encoder
    {
        const int DictionarySize = 1 << 22, NumFastBytes = 32;

        public void WriteCoderProperties(Stream outStream)
        {
            byte[] properties = { (byte)((2 * 5 + 0) * 9 + 3), 0, 0, 0, 0 };
            for (int i = 0; i < 4; i++)
                properties[1 + i] = (byte)(DictionarySize >> (8 * i));
            outStream.Write(properties, 0, 5);
        }

        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
        {
            var lzma = SC.LzmaStream.Create(new SC.LzmaEncoderProperties(false, DictionarySize, NumFastBytes), false, outStream);
            byte[] buffer = new byte[1 << 16];
            for (long left = inSize < 0 ? long.MaxValue : inSize; left > 0;)
            {
                int n = inStream.Read(buffer, 0, (int)Math.Min(buffer.Length, left));
                if (n <= 0)
                    break;
                lzma.Write(buffer, 0, n);
                left -= n;
            }
            lzma.Dispose();
        }
    }

    public class Decoder
    {
        readonly SC.Decoder decoder = new SC.Decoder();

        public void SetDecoderProperties(byte[] properties)
        {
            decoder.SetDecoderProperties(properties);
        }

        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
        {
            // SharpCompress takes a length of 0 as "unknown"; the SDK decodes nothing.
            if (outSize == 0)
                return;
            decoder.Code(inStream, outStream, inSize, outSize, null);
        }
    }
}
