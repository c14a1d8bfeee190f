// Stands in for the Android device's Java runtime (Mono.Android/JNI): java.io.File, a path on the device's file system
// (here the local one).
using System;
using System.IO;
using Android.Runtime;

namespace Java.IO
{
    /// <summary>
    /// A file or folder path.
    /// </summary>
    [Register("java/io/File", DoNotGenerateAcw = true)]
    public class File : Java.Lang.Object
    {
        readonly string path;

        public File(string pathname)
        {
            path = pathname;
        }

        /// <summary>
        /// The entry named child inside parent.
        /// </summary>
        public File(File parent, string child)
        {
            path = parent == null ? child : System.IO.Path.Combine(parent.path, child);
        }

        public bool IsDirectory => Directory.Exists(path);

        public bool IsFile => System.IO.File.Exists(path);

        /// <summary>
        /// The names of the entries in this folder; null when this is not a folder.
        /// </summary>
        public string[] List()
        {
            if (!IsDirectory)
                return null;
            return Array.ConvertAll(Directory.GetFileSystemEntries(path), System.IO.Path.GetFileName);
        }

        /// <summary>
        /// Deletes the file or the empty folder; false when it is missing, not empty or cannot be deleted.
        /// </summary>
        public bool Delete()
        {
            try {
                if (IsFile)
                    System.IO.File.Delete(path);
                else if (IsDirectory)
                    Directory.Delete(path, false);
                else
                    return false;
                return true;
            } catch (IOException) {
                return false;
            } catch (UnauthorizedAccessException) {
                return false;
            }
        }
    }
}
