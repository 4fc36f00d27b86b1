/*
 * Wraps ZipFile.CreateFromDirectory, which stores entries relative to the source folder and throws
 * if the zip file exists.
 */
using System.IO.Compression;

namespace TimingFileCopy
{
    public static class ZipHelper
    {
        // 将源文件夹（含子文件夹）压缩到指定的 zip 文件
        public static void CreateZip(string sourceFolder, string zipFile)
        {
            ZipFile.CreateFromDirectory(sourceFolder, zipFile);
        }
    }
}
