using System;
using System.IO;

namespace TRAD_TALNEVIK
{
    /// <summary>
    /// The start: runs the current setup of the settings file args[0], writing the destination
    /// files in the mode args[1] (TRANSLATION when absent).
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            CL_FileCFG FileCFG = new CL_FileCFG();
            FileCFG.PathFileCfg = args[0];
            FileCFG.Load();
            if (FileCFG.Current == null)
            {
                Console.WriteLine(args[0] + " holds no setup");
                return 1;
            }
            ModeLineTRAD Mode = ModeLineTRAD.TRANSLATION;
            if (args.Length > 1)
            {
                Mode = (ModeLineTRAD)Enum.Parse(typeof(ModeLineTRAD), args[1]);
            }
            CL_Config Config = FileCFG.Current;
            foreach (string Name in Config)
            {
                string PathSource = Path.Combine(Config.PathLang, Config.FolderSource, Name);
                CL_File_DDXTRAD FileSource = new CL_File_DDXTRAD();
                if (FileSource.Load(PathSource, ModeLineTRAD.TRANSLATION) == 0)
                {
                    Console.WriteLine("cannot read " + PathSource);
                    continue;
                }
                // A missing work file is no error: nothing is translated yet. One that cannot be
                // read is left as it is, not overwritten with a partial read.
                string PathWork = Path.Combine(Config.PathTrad, Config.FolderTrad, Name);
                CL_File_DDXTRAD FileWork = new CL_File_DDXTRAD();
                if ((FileWork.Load(PathWork, ModeLineTRAD.TRADUCTION) == 0) && File.Exists(PathWork))
                {
                    Console.WriteLine("cannot read " + PathWork);
                    continue;
                }
                FileSource.Combinate(FileWork, true);
                Write(FileSource, PathWork, ModeLineTRAD.TRADUCTION);
                Write(FileSource, Path.Combine(Config.PathLang, Config.FolderDest, Name), Mode);
            }
            if (FileCFG.Save() == 0)
            {
                Console.WriteLine("cannot write " + args[0]);
                return 1;
            }
            return 0;
        }

        private static void Write(CL_File_DDXTRAD FileLang, string FilePath, ModeLineTRAD Mode)
        {
            if (FileLang.Save(FilePath, Mode) == 0)
            {
                Console.WriteLine("cannot write " + FilePath);
            }
            else
            {
                Console.WriteLine("written " + FilePath + " (" + Mode + ")");
            }
        }
    }
}
