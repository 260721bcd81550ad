/*
 * Holds one named configuration block of the settings file: a language path, source, destination
 * and translation folders and names, and a list of file entries stored as the list's own items.
 * SetString parses one text line of a block into the matching property. The String* methods render
 * each property back as a "KEY = value" line in the form SetString reads, so CL_FileCFG can write
 * a block and load it back. File entries build up in order from repeated FILE lines and are read
 * back by index with StringFile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


namespace TRAD_TALNEVIK
{
    /// <summary>
    /// The inherited List&lt;string&gt; items are the FILE values, added by SetString and written
    /// out one per line by StringFile.
    /// </summary>
    public class CL_Config : List<string>
    {
        public string Name { get; set; }
        /// <summary>
        /// Produces the block's opening line, which SetString recognises by its "{" and strips, so
        /// "{ Main" reads back as Name "Main".
        /// </summary>
        public string StringName() 
        {
            return "{ " + Name;
        }
        public CL_Config()
        {
            Name = string.Empty;
            PathLang = string.Empty;
            PathTrad = string.Empty;
            FolderSource = string.Empty;
            FolderDest = string.Empty;
            FolderTrad = string.Empty;
            Source = string.Empty;
            Dest = string.Empty;
            Trad = string.Empty;
            this.Clear();
        }
        public string PathLang { get; set; }
        public string StringPathLang() 
        {
            return "PATH LANG = " + PathLang;
        }
        public string PathTrad { get; set; }
        /// <summary>
        /// When PathTrad is the startup folder, the value is written empty, and SetString turns an
        /// empty PATH TRAD back into Application.StartupPath, so this default round-trips without
        /// storing the folder path.
        /// </summary>
        public string StringPathTrad() 
        {
            if( Application.StartupPath == PathTrad )
            {
                return "PATH TRAD = ";
            }
            return "PATH TRAD = " + PathTrad;
        }

        public string FolderSource { get; set; }
        public string StringFolderSource() 
        {
            return "FOLDER SOURCE = " + FolderSource;
        }
        public string Source { get; set; }
        public string StringSource() 
        {
            return "Source = " + Source;
        }

        public string FolderDest { get; set; }
        public string StringFolderDest()
        {
            return "FOLDER DEST = " + FolderDest;
        }
        public string Dest { get; set; }
        public string StringDest() 
        {
            return "Dest = " + Dest;
        }

        public string FolderTrad { get; set; }
        public string StringFolderTrad() 
        {
            return "FOLDER TRAD = " + FolderTrad;
        }
        public string Trad { get; set; }
        public string StringTrad() 
        {
            return "Trad = " + Trad;
        }

        /// <summary>
        /// Any line containing "{" anywhere is taken as the name line. Otherwise the key before the
        /// first "=" is uppercased, so matching ignores case. A line without "=", or with an
        /// unknown key, changes nothing; this includes the closing "}".
        /// </summary>
        public void SetString(string txt)
        {
            if (txt.Contains("{"))
            {
                Name = txt.Replace("{", "").Trim();
                return;
            }

            // Split at the first "=" only, so a value that itself contains "=" is kept whole.
            string[] ListChaine = txt.Split(new[] { '=' }, 2);
            // Example: "\tFolder Source = C:\in" splits into "\tFolder Source " and " C:\in"; the
            // uppercased key contains "FOLDER SOURCE", so FolderSource becomes "C:\in".
            string Motdecle = ListChaine[0].ToUpper();

            if (ListChaine.Count() > 1)
            {
                if (Motdecle.Contains("PATH LANG"))
                {
                    PathLang = ListChaine[1].Trim();
                    return;
                }

                if (Motdecle.Contains("PATH TRAD"))
                {
                    PathTrad = ListChaine[1].Trim();
                    if( PathTrad == string.Empty )
                    {
                        PathTrad = Application.StartupPath;
                    }
                    return;
                }

                if (Motdecle.Contains("FOLDER SOURCE"))
                {
                    FolderSource = ListChaine[1].Trim();
                    return;
                }

                if (Motdecle.Contains("FOLDER DEST"))
                {
                    FolderDest = ListChaine[1].Trim();
                    return;
                }

                if (Motdecle.Contains("FOLDER TRAD"))
                {
                    FolderTrad = ListChaine[1].Trim();
                    return;
                }

                // The tests use Contains, so the longer keys above must be checked first: "FOLDER
                // SOURCE" also contains "SOURCE", and "PATH TRAD" and "FOLDER TRAD" both contain
                // "TRAD".
                if( Motdecle.Contains("SOURCE"))
                {
                    Source = ListChaine[1].Trim();
                    return;
                }

                if (Motdecle.Contains("DEST"))
                {
                    Dest = ListChaine[1].Trim();
                    return;
                }

                if (Motdecle.Contains("TRAD"))
                {
                    Trad = ListChaine[1].Trim();
                    return;
                }

                // Each FILE line appends a new item, and repeated values are kept.
                if (Motdecle.Contains("FILE"))
                {
                    this.Add( ListChaine[1].Trim() );
                    return;
                }
            }
        }

        /// <summary>
        /// a must be a valid item index, or the List indexer throws ArgumentOutOfRangeException.
        /// </summary>
        public string StringFile(int a) 
        {
            return "File = " + this[a];
        }

    }
}
