/*
 * Holds a translation file as one CL_Line_DDXTRAD per physical line, blank lines included, so
 * saving reproduces the original line layout. Load parses each line in the given mode, and Save
 * writes each one back through ToString in a chosen mode. Combinate copies texts from another
 * loaded file into this file's numbered lines by matching Index. Load and Save return 1 on success
 * and 0 on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace TRAD_TALNEVIK
{
    public class CL_File_DDXTRAD : List<CL_Line_DDXTRAD>
    {
        public string FileName { get; set; }

        /// <summary>
        /// Returns 0 without touching the list when the file is missing, because the list is
        /// cleared only after the file opens. A parse failure inside Init also returns 0 and keeps
        /// the lines read so far; an example is a key that starts with a digit but is not a whole
        /// number.
        /// </summary>
        public int Load(string FilePath, ModeLineTRAD Mode)
        {
            FileName = FilePath;
            if (!File.Exists(FileName))
            {
                return 0;
            }
            StreamReader Reader = null;
            try
            {
                Reader = new StreamReader(FileName);
                this.Clear();
                string LigneTxt = Reader.ReadLine();
                while (LigneTxt != null)
                {
                    CL_Line_DDXTRAD NewLine = new CL_Line_DDXTRAD();
                    this.Add(NewLine);
                    // Empty lines stay as default entries (Vide, Index -1), and Save writes these
                    // back as empty lines.
                    if (LigneTxt != string.Empty)
                    {
                        NewLine.Init(LigneTxt, Mode);
                    }
                    LigneTxt = Reader.ReadLine();
                }
                Reader.Close();
            }
            catch (Exception)
            {
                Reader?.Close();
                return 0;
            }
            return 1;
        }

        public int Save(string FilePath, ModeLineTRAD Mode)
        {
            try
            {
                using (StreamWriter Writer = new StreamWriter(FilePath))
                {
                    for (int i = 0; i < this.Count(); i++)
                    {
                        Writer.WriteLine(this[i].ToString(Mode));
                    }
                    Writer.Close();
                }
            }
            catch (Exception)
            {
                return 0;
            }
            return 1;
        }

        public int Combinate(CL_File_DDXTRAD FileCombi, bool flag_Init)
        {
            int FileIndex = 0;
            foreach (CL_Line_DDXTRAD LineOR in this)
            {
                if ((LineOR.TypeL == TypeLineTRAD.Original) || (LineOR.TypeL == TypeLineTRAD.Traduit))
                {
                    int IndexBestLigne = 0;
                    // Pour gérer l'index 0 qui peut être répété.
                    for (int j = Math.Max(FileIndex, 0); j < FileCombi.Count; j++)
                    {
                        CL_Line_DDXTRAD LineTrad = FileCombi[j];
                        if (LineOR.Index == LineTrad.Index)
                        {
                            IndexBestLigne = j;
                            // With flag_Init set, a blank text in FileCombi resets the line to its
                            // own parsed source text as Original, instead of copying the blank.
                            if ((LineTrad.Chaine.Trim() == string.Empty) && flag_Init)
                            {
                                // INIT
                                LineOR.Chaine = LineOR.ChaineSource;
                                LineOR.TypeL = TypeLineTRAD.Original;
                            }
                            else
                            {
                                LineOR.Chaine = LineTrad.Chaine;
                                LineOR.TypeL = LineTrad.TypeL;
                            }
                            // The next search starts at this match, not after it, so a repeated
                            // index can match the same FileCombi line again.
                            FileIndex = j;
                            break;
                        }
                        else
                        {
                            // Passing a larger index means this entry is absent; IndexBestLigne is
                            // still 0 here, so the next search restarts from the top.
                            if (LineOR.Index < LineTrad.Index)
                            {
                                FileIndex = IndexBestLigne;
                                break;
                            }
                            else
                            {
                                if (LineTrad.Index >= 1)
                                {
                                    IndexBestLigne = 0;
                                }
                            }
                        }
                    }
                }
            }
            return 0;
        }
    }
}
