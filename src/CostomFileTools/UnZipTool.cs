/*
 * Packs a directory tree into a zip archive and unpacks a zip archive into a target folder, using
 * SharpZipLib streams. The static UnZipTool methods are thin entry points. Each gets a shared
 * singleton worker (FileZipCreate or UZipFilesCreate), sets its path properties and then calls its
 * run method, so the paths must be set before the run call, and they stay set for later calls.
 * Zipping walks the directory recursively into a Hashtable of full path to last-write time, then
 * writes one entry per file. Unzipping streams the entries out, creating parent folders first and
 * skipping any entry whose resolved path falls outside the target folder.
 */
using UnityEngine;
using System.Collections;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using System.IO;
using System;
namespace CostomFileTools
{
    /// <summary>  
    /// SharpZipLib工具库  
    /// </summary>  
    public class UnZipTool : MonoBehaviour
    {
        //外部访问
        public const string EXTRA_NAME = ".zip";
        /// <summary>
        /// Separator used in entry names and in built output paths; backslashes are replaced by it,
        /// so zip entry names and path strings use one form.
        /// </summary>
        public const char FILE_PATH_SPLIT_CHAR = '/';
        /// <summary>  
        /// 解压功能(解压压缩文件到指定目录)  
        /// </summary>  
        /// <param name="fileName">解压的文件路径名称</param>  
        /// <param name="outFilePath">要解压出来的文件存放路径</param>
        public static void Unzip(string fileName, string outFilePath)
        {
            // Both paths are stored on the shared singleton before UZipCreateFiles reads them;
            // later calls reuse the same instance and overwrite them.
            UZipFilesCreate FileCreate = UZipFilesCreate.UZipFilesInstance();
            FileCreate.ZipFileName = fileName;
            FileCreate.filesCreatePath = outFilePath;
            FileCreate.UZipCreateFiles();
        }



        /// <summary>  
        /// 对单个文件进行压缩  
        /// </summary>  
        /// <param name="filePath">压缩那个文件</param>  
        /// <param name="outFileName">压缩后的文件名称</param>  
        public static void ZipFile(string filePath, string outFileName)
        {
            // filePath is treated as a directory: getAllFies throws FileNotFoundException when it
            // does not name an existing directory.
            FileZipCreate FileCreate = FileZipCreate.ZipFileInstance();
            FileCreate.ZipFileCreateName = outFileName;
            FileCreate.FileDirectoryPath = filePath;
            FileCreate.ZipFileCreate();
        }
    }



    /// <summary>  
    /// 文件压缩  
    /// </summary>  
    public class FileZipCreate
    {
        private string zipfilecreatename;
        private string filesdirectorypath;
        /// <summary>
        /// Length of the source directory's own name, set in getAllFies. ZipFileCreate uses it so
        /// that each entry name keeps that folder name as its first segment.
        /// </summary>
        private int dirnamelength;
        //压缩级别  
        private int ziplevel = 6;   //建议压缩级别7或8(缺省是6)

        public string ZipFileCreateName
        {
            get
            {
                return zipfilecreatename;
            }
            set
            {
                zipfilecreatename = value;
            }
        }

        public string FileDirectoryPath
        {
            get
            {
                return filesdirectorypath;
            }
            set
            {
                filesdirectorypath = value;
            }
        }

        public int ZipLevel
        {
            get
            {
                return ziplevel;
            }
            set
            {
                ziplevel = value;
            }
        }

        private FileZipCreate()
        {
        }

        /// <summary>
        /// Created on the first ZipFileInstance call and kept for the life of the process.
        /// </summary>
        private static FileZipCreate filezipcreate = null;

        //实例FileZipCreate  
        public static FileZipCreate ZipFileInstance()
        {
            if (filezipcreate == null)
            {
                filezipcreate = new FileZipCreate();
            }

            return filezipcreate;
        }

        //创建FileZipCreateName文件  
        public void ZipFileCreate()
        {
            // The output file is created before the file list is gathered, so it already exists
            // even if getAllFies then throws.
            ZipOutputStream zipstream = new ZipOutputStream(File.Create(zipfilecreatename));
            zipstream.SetLevel(ziplevel);
            Hashtable filesList = getAllFies();
            // Hashtable enumeration order is unspecified, so entries are not written in directory
            // order.
            foreach (DictionaryEntry obj in filesList)
            {
                //去掉.meta文件
                string fileNameCheck = obj.Key.ToString();
                // Drops any full path that contains .meta, which also catches names such as
                // x.metadata; a full path never starts with it, so > 0 covers every match.
                if (fileNameCheck.LastIndexOf(".meta") > 0)
                {
                    continue;
                }
                string Name = obj.Key.ToString();
                // Separators are unified before the substring below, so entry names use forward
                // slashes.
                Name = Name.Replace('\\', UnZipTool.FILE_PATH_SPLIT_CHAR); //统一分隔符
                //打开文件       
                FileStream addFile = File.OpenRead(Name);
                // The whole file is read into one buffer sized from its length and written as a
                // single block.
                byte[] buffer = new byte[addFile.Length];
                addFile.Read(buffer, 0, buffer.Length);

                //设置ZipEntry对象  
                ZipEntry entry = new ZipEntry(Name.Substring(Path.GetFullPath(filesdirectorypath).Length - dirnamelength));
                // The value is the LastWriteTime captured during the directory walk.
                entry.DateTime = (DateTime)obj.Value;
                entry.Size = addFile.Length;
                addFile.Close();
                // PutNextEntry must come before Write so the bytes are stored under this entry.
                zipstream.PutNextEntry(entry);
                //读入压缩包  
                zipstream.Write(buffer, 0, buffer.Length);
            }
            // Finish writes the archive's central directory; Close then closes the underlying
            // file.
            zipstream.Finish();
            zipstream.Close();
        }

        //获取包含文件的文件夹下的所有文件(包含文件及文件夹路径)  
        private Hashtable getAllFies()
        {
            // Keyed by full path, and Hashtable.Add throws on a duplicate key; a tree walk yields
            // each file once, so the keys stay unique.
            Hashtable FilesList = new Hashtable();
            DirectoryInfo dir = new DirectoryInfo(filesdirectorypath);
            //目录不存在，抛出异常  
            if (!dir.Exists)
            {
                throw new FileNotFoundException("目录:" + dir.FullName + "没有找到!");
            }

            // Stored for ZipFileCreate, which calls this method before it computes entry names.
            dirnamelength = dir.Name.Length;
            //获取文件夹下所有当前路径的文件  
            getAllDirFiles(dir, FilesList);
            //获取文件夹下所有文件夹  
            getAllDirsFiles(dir.GetDirectories(), FilesList);
            return FilesList;
        }

        //获取指定文件夹及其子文件夹中的所有文件  
        private void getAllDirsFiles(DirectoryInfo[] dirs, Hashtable filesList)
        {
            // Depth-first walk: each subdirectory's own files are added, then its subdirectories
            // are handled by recursion.
            foreach (DirectoryInfo subdir in dirs)
            {
                foreach (FileInfo file in subdir.GetFiles("*.*"))
                {
                    filesList.Add(file.FullName, file.LastWriteTime);
                }
                getAllDirsFiles(subdir.GetDirectories(), filesList);
            }
        }


        //获取指定目录中所有文件列表  
        private void getAllDirFiles(DirectoryInfo dir, Hashtable filesList)
        {
            // Top-level files of dir only; getAllDirsFiles handles the subfolders.
            foreach (FileInfo file in dir.GetFiles("*.*"))
            {
                filesList.Add(file.FullName, file.LastWriteTime);
            }
        }
    }

    /// <summary>  
    /// 文件解压  
    /// </summary>  
    public class UZipFilesCreate
    {
        private string zipfilename;
        private string filescreatepath;

        private UZipFilesCreate()
        {
        }

        private static UZipFilesCreate uzipfilescreate = null;

        public string ZipFileName
        {
            get
            {
                return zipfilename;
            }
            set
            {
                zipfilename = value;
            }
        }

        public string filesCreatePath
        {
            get
            {
                return filescreatepath;
            }
            set
            {
                filescreatepath = value;
            }
        }

        public static UZipFilesCreate UZipFilesInstance()
        {
            if (uzipfilescreate == null)
            {
                uzipfilescreate = new UZipFilesCreate();
            }

            return uzipfilescreate;
        }


        //根据压缩包  
        public void UZipCreateFiles()
        {
            // Entries are read in sequence, and each entry's data is read from s right after
            // GetNextEntry returns it.
            using (ZipInputStream s = new ZipInputStream(File.OpenRead(zipfilename)))
            {
                ZipEntry theEntry = null;

                while ((theEntry = s.GetNextEntry()) != null)
                {
                    string fileName = theEntry.Name;

                    //只解压到目标目录之内的文件
                    if (!IsInsideCreatePath(fileName))
                    {
                        continue;
                    }

                    //创建文件目录  
                    CreateDirList(fileName);
                    // CreateDirList has already made folders for every segment before the last
                    // separator, so a directory entry like a/b/ gets a and b, then stops here with
                    // no file written.
                    if (theEntry.IsDirectory)
                    {
                        continue;
                    }
                    // Example: target C:/out with entry data/x.txt gives C:/out/data/x.txt.
                    string theFileName = filescreatepath + UnZipTool.FILE_PATH_SPLIT_CHAR + fileName;
                    string pathAndName = theFileName.Replace('\\', UnZipTool.FILE_PATH_SPLIT_CHAR);       //统一分隔符
                    FileStream streamWriter = File.Create(pathAndName);
                    // Copies in 2048-byte chunks until Read returns 0 at the end of the current
                    // entry.
                    byte[] data = new byte[2048];
                    int size;
                    while ((size = s.Read(data, 0, data.Length)) > 0)
                    {
                        streamWriter.Write(data, 0, size);
                    }
                    // Closed before the write time is set, because writing through an open stream
                    // would update it again.
                    streamWriter.Close();
                    //设置文件最后修改时间  
                    File.SetLastWriteTime(theFileName, theEntry.DateTime);
                }
                s.Close();
            }
        }

        //判断压缩包内的文件是否位于解压目录之内
        private bool IsInsideCreatePath(string filename)
        {
            // Appending the separator makes C:/out/ the prefix, so a sibling such as C:/outside/x
            // fails StartsWith. Example: the entry ../x.txt resolves outside C:\out\ and is
            // rejected.
            string rootPath = (filescreatepath + UnZipTool.FILE_PATH_SPLIT_CHAR).Replace('\\', UnZipTool.FILE_PATH_SPLIT_CHAR);
            string entryPath = (filescreatepath + UnZipTool.FILE_PATH_SPLIT_CHAR + filename).Replace('\\', UnZipTool.FILE_PATH_SPLIT_CHAR);
            string fullRoot = Path.GetFullPath(rootPath);
            string fullEntry = Path.GetFullPath(entryPath);
            // The length check rejects an entry that resolves to the root itself, for example an
            // empty name.
            return fullEntry.StartsWith(fullRoot, StringComparison.Ordinal) && fullEntry.Length > fullRoot.Length;
        }

        //建立文件目录  
        private void CreateDirList(string filename)
        {
            // Builds each prefix path from the target folder and creates the missing ones in
            // order. The last segment is the file name and is never created, so a/b/c.txt under
            // C:/out checks C:/out/a and then C:/out/a/b. Only '/' splits segments.
            string pathlist = filescreatepath;
            string[] strarray = filename.Split(new char[] { UnZipTool.FILE_PATH_SPLIT_CHAR });
            for (int i = 0; i < strarray.Length - 1; i++)
            {
                pathlist = pathlist + UnZipTool.FILE_PATH_SPLIT_CHAR + strarray[i];
                //文件件不存在时创建文件夹  
                if (Directory.Exists(pathlist)) continue;
                Directory.CreateDirectory(pathlist);
            }
        }
    }
}
