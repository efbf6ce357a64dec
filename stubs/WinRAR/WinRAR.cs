// Stands in for WinRAR.exe, the outside archiver that UpAndDown runs from the program folder:
//   x <archive> [<folder>]  extracts any archive SharpCompress reads (RAR, ZIP, 7z, tar);
//   a <archive> <folder>    packs the folder (under its own name) into a ZIP archive, since no
//                           library writes RAR; "x" reads it back.
// Relative paths are taken from the program folder (where the program keeps ExamPage and the archives).
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using SharpCompress.Archives;
using SharpCompress.Common;
using SharpCompress.Readers;
using SharpCompress.Writers;

namespace WinRAR
{
    public static class Program
    {
        private static string home;

        public static int Main(string[] args)
        {
            // Started as "<program folder>\WinRAR.exe", Mono takes the folder before the last '/' as
            // the base, so SharpCompress is loaded from beside this file.
            home = Path.GetDirectoryName(typeof(Program).Assembly.Location.Replace('\\', Path.DirectorySeparatorChar));
            AppDomain.CurrentDomain.AssemblyResolve += delegate(object sender, ResolveEventArgs e)
            {
                string file = Path.Combine(home, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            return Run(args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int Run(string[] args)
        {
            try
            {
                if (args.Length >= 2 && args[0] == "x")
                {
                    string folder = FullPath(args.Length > 2 ? args[2] : "");
                    Directory.CreateDirectory(folder);
                    using (IArchive archive = ArchiveFactory.Open(FullPath(args[1])))
                    using (IReader reader = archive.ExtractAllEntries())
                        reader.WriteAllToDirectory(folder, new ExtractionOptions { ExtractFullPath = true, Overwrite = true });
                    return 0;
                }
                if (args.Length >= 3 && args[0] == "a")
                {
                    string folder = FullPath(args[2]).TrimEnd(Path.DirectorySeparatorChar);
                    string name = Path.GetFileName(folder);
                    string[] files = Directory.GetFiles(folder, "*", SearchOption.AllDirectories);
                    using (Stream stream = File.Create(FullPath(args[1])))
                    using (IWriter writer = WriterFactory.Open(stream, ArchiveType.Zip, new WriterOptions(CompressionType.Deflate)))
                        foreach (string file in files)
                            writer.Write(name + "/" + file.Substring(folder.Length + 1).Replace(Path.DirectorySeparatorChar, '/'), file);
                    return 0;
                }
                Console.Error.WriteLine("usage: WinRAR x <archive> [<folder>] | a <archive> <folder>");
                return 7;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                return 2;
            }
        }

        private static string FullPath(string path)
        {
            path = path.Trim().Replace('\\', Path.DirectorySeparatorChar);
            return Path.GetFullPath(Path.Combine(home, path));
        }
    }
}
