/*
 * Compresses 200 repeats of a JSON line into a temporary folder with LzmaTool and decompresses the
 * result again. It then checks the packed file's fixed five-byte prefix, the original length
 * stored right after it, that the packed file is smaller, and that the decompressed bytes match
 * the original.
 */
using System.IO;
using Xunit;

public class LzmaToolTests
{
    [Fact]
    public void CompressedFileRestoresTheOriginalBytes()
    {
        string dir = Directory.CreateTempSubdirectory().FullName;
        byte[] original = System.Text.Encoding.UTF8.GetBytes(string.Concat(System.Linq.Enumerable.Repeat("{\"cmd\":1007,\"body\":{\"uname\":\"指挥官\"}}", 200)));
        File.WriteAllBytes(Path.Combine(dir, "in"), original);

        LzmaTool.CompressFileLZMA(Path.Combine(dir, "in"), Path.Combine(dir, "in" + LzmaTool.EXTRA_NAME));
        LzmaTool.DecompressFileLZMA(Path.Combine(dir, "in" + LzmaTool.EXTRA_NAME), Path.Combine(dir, "out"));

        byte[] packed = File.ReadAllBytes(Path.Combine(dir, "in" + LzmaTool.EXTRA_NAME));
        Assert.Equal(new byte[] { 0x5D, 0, 0, 0x40, 0 }, packed[..5]);
        // BitConverter reads the 8 bytes after the prefix, which must hold the uncompressed
        // length.
        Assert.Equal(original.Length, System.BitConverter.ToInt64(packed, 5));
        Assert.True(packed.Length < original.Length);
        Assert.Equal(original, File.ReadAllBytes(Path.Combine(dir, "out")));
    }
}
