/*
 * Thin static wrappers over System.IO. They load and save settings text, list subfolder names,
 * copy a folder tree recursively and delete folders or files. None of them catch exceptions, so IO
 * errors reach the caller.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TimingFileCopy
{
    public static class FileHelper
    {
        // 读取文件内容，文件不存在时返回空字符串
        public static string LoadStringFromFile(string path)
        {
            if (!File.Exists(path))
            {
                return string.Empty;
            }
            return File.ReadAllText(path);
        }

        // 保存内容到文件，文件夹不存在时先创建
        public static void SaveString2File(string content, string path)
        {
            // Path must include a folder: for a bare file name GetDirectoryName returns "", and
            // CreateDirectory("") throws.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
        }

        public static bool IsDirExist(string path)
        {
            return Directory.Exists(path);
        }

        public static bool IsFileExist(string path)
        {
            return File.Exists(path);
        }

        // 获取直接子文件夹的名称（不含路径）
        public static List<string> GetAllPureSubDirs(string path)
        {
            // Names only, e.g. "root/dst/x" gives "x"; throws if path does not exist.
            return Directory.GetDirectories(path).Select(Path.GetFileName).ToList();
        }

        // 复制整个文件夹（含子文件夹），已存在的文件覆盖
        public static void CopyDirectory(string source, string target)
        {
            // Depth-first recursion; files already in target but not in source are left in place.
            Directory.CreateDirectory(target);
            foreach (var file in Directory.GetFiles(source))
            {
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
            }
            foreach (var dir in Directory.GetDirectories(source))
            {
                CopyDirectory(dir, Path.Combine(target, Path.GetFileName(dir)));
            }
        }

        // 删除文件夹及其所有内容
        public static void DeletePath(string path)
        {
            // Recursive, and throws if the folder is missing.
            Directory.Delete(path, true);
        }

        public static void DeleteFile(string path)
        {
            File.Delete(path);
        }
    }
}
