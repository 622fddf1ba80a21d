using UnityEngine;
using CostomFileTools;
using System.Collections;public class UnZipTools : MonoBehaviour {

	
	/// <summary>
	/// 使用LZMA算法进行解压 在WP8平台上发布后，解压功能暂时无法使用，正确性有待观察
	/// </summary>
	public const bool USE_LZMA=false;
	
	/// <summary>
	/// 解压文件到指定目录
	/// </summary>
	/// <param name="inFile">参数1：带解压的文件位置</param>
	/// <param name="outFile">参数2：解压后保存文件的目录</param>
	public static void UnzipFile(string inFile,string outFile)
	{
		UnZipTool.Unzip(inFile, outFile);
		// The archive is deleted right after extracting, so inFile no longer exists once this
		// returns.
		System.IO.File.Delete(inFile);
	}
	
	/// <summary>
	/// 压缩文件，并保存在指定路径
	/// </summary>
	/// <param name='inFile'>
	/// 需要压缩文件的原始路经
	/// </param>
	/// <param name='outFile'>
	/// 文件被压缩后保存位置
	/// </param>
    public static void ZipFile(string inFile, string outFile)
    {
        UnZipTool.ZipFile(inFile,outFile);
    }
	/// <summary>
	/// 从路径中获得文件名
	/// </summary>
	/// <param name="path">路径</param>
	/// <returns></returns>
	private static string GetFileName(string path){
		string fileName=path;
		// With no "/" the index is -1 and the whole path comes back, e.g. "a.txt" gives "a.txt".
		int index=path.LastIndexOf("/");
		fileName=fileName.Substring(index+1);
		return fileName;
	}
	
	/// <summary>
	/// 从一个字符串路径中获得目录路径
	/// </summary>
	/// <param name="path"></param>
	/// <returns></returns>
	private static string GetPath(string path){
		string dirPath=path;
		// A path with no "/" gives index -1, and Substring(0, -1) throws.
		int index=path.LastIndexOf("/");
		dirPath=dirPath.Substring(0,index);
		return dirPath;
	}
	
	/// <summary>
	/// 根据文件名获得文件的除去类型名以后的文件名
	/// </summary>
	/// <param name="fileName"></param>
	/// <returns></returns>
	private static string GetNameFormFileName(string fileName)
	{
		string name=fileName;
		// A name with no "." gives index -1, and Substring(0, -1) throws.
		int index=fileName.LastIndexOf(".");
		name=name.Substring(0,index);
		return name;
	}
}
