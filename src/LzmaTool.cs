/*
 * Compresses one file into a raw LZMA stream and restores it, using the LZMA Encoder and Decoder.
 * The compressed layout is the 5 property bytes from WriteCoderProperties, then the uncompressed
 * length as 8 BitConverter bytes, then the coded data. DecompressFileLZMA reads these parts back
 * in the same order.
 */
using UnityEngine;
using System.IO;
using SevenZip.Compression.LZMA;

public class LzmaTool : MonoBehaviour
{
    //外部访问
    public const string EXTRA_NAME = ".7z";

    public static void CompressFileLZMA(string inFile, string outFile)
    {
        Encoder coder = new Encoder();
        //使用压缩包的方式进行压缩
        FileStream input = new FileStream(inFile, FileMode.Open); //声明一个文件输入流，传入要压缩的文件
        FileStream output = new FileStream(outFile, FileMode.Create); //声明一个文件输出流，传入目标压缩文件

        //通过下面方法 编码器得到压缩参数
        coder.WriteCoderProperties(output); //把压缩参数写到输出流中
        //把压缩文件的长度写入输出流中
        output.Write(System.BitConverter.GetBytes(input.Length), 0, 8);
        // The encoder is told to read input.Length bytes; the length header written above is what
        // the decoder later uses to know when to stop.
        coder.Code(input, output, input.Length, -1, null); //然后对该文件进行压缩

        output.Flush(); //清空缓冲区，把缓冲区的数据写到输出流中
        output.Close(); //关闭输出流
        input.Close(); // 关闭输入流
    }


    /// <summary> 
    /// LZMA解压
    /// </summary> 
    /// <param name="inFile">要解压缩的文件</param> 
    /// <param name="outFile">解压后要输出的目标文件</param> 

    public static void DecompressFileLZMA(string inFile, string outFile)
    {
        Decoder decoder = new Decoder();
        //使用压缩包的方式进行解压
        FileStream input = new FileStream(inFile, FileMode.Open); //声明一个文件输入流，传入要解压的文件
        FileStream output = new FileStream(outFile, FileMode.Create); //声明一个文件输出流，传入解压后的目标文件

        // Five bytes matches the property block that WriteCoderProperties writes.
        byte[] properties = new byte[5];
        input.Read(properties, 0, 5); //把压缩参数从压缩后的文件中读取出来       
        byte[] fileLengthBytes = new byte[8];
        input.Read(fileLengthBytes, 0, 8); //读压缩前文件的长度   
        // BitConverter uses the machine's byte order, so the file must be decompressed on a
        // machine with the same order it was compressed with.
        long fileLength = System.BitConverter.ToInt64(fileLengthBytes, 0); //把字节数组转换成文件长度

        decoder.SetDecoderProperties(properties); //调用解码器参数
        // The decoder stops after writing fileLength bytes of output.
        decoder.Code(input, output, input.Length, fileLength, null); //解码压缩文件
        output.Flush(); //清空缓冲区
        output.Close(); //关闭输出流
        input.Close(); //关闭输入流
    }
}
