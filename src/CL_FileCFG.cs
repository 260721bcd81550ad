/*
 * Reads and writes the settings file as a list of CL_Config blocks and tracks which one is
 * current. Load looks for lines containing "CONFIG" and starts a new block at each one. It then
 * feeds the block's following non-empty lines to CL_Config.SetString until it reaches a line
 * containing "}". A "CONFIG*" marker makes that block Current; otherwise the first block is used.
 * Save writes the matching layout from each block's String* methods, so a saved file loads back
 * into the same blocks. PathFileCfg must be set before either call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace TRAD_TALNEVIK
{
    public class CL_FileCFG : List<CL_Config>
    {
        public string PathFileCfg { get; set; }

        /// <summary>
        /// This is the block that Save marks with "CONFIG*", and it stays null until Load assigns
        /// it or a caller sets it.
        /// </summary>
        public CL_Config Current;

        /// <summary>
        /// Does nothing if the file is missing. Blocks are appended to any items already in the
        /// list, because the list is not cleared first.
        /// </summary>
        public void Load() 
        {
            if( File.Exists( PathFileCfg ) )
            {
                CL_Config Cfg;
                string ChaineRead = string.Empty, ChaineUpper = string.Empty;
                try
                {
                    StreamReader Reader = new StreamReader(PathFileCfg);
                    while (!Reader.EndOfStream)
                    {
                        ChaineRead = Reader.ReadLine();
                        if( ChaineRead != string.Empty )
                        {
                            ChaineUpper = ChaineRead.ToUpper();
                            // The match ignores case, and lines outside a block that lack "CONFIG"
                            // are skipped, such as the two header lines Save writes.
                            if ( ChaineUpper.Contains("CONFIG") ) 
                            {
                                Cfg = new CL_Config();
                                this.Add(Cfg);
                                if( ChaineUpper.Contains("CONFIG*") )
                                {
                                    Current = Cfg;
                                }
                                // This inner loop consumes the block's lines itself, so a line
                                // inside a block that contains "CONFIG" goes to SetString and does
                                // not open a new block. The "}" line is also passed to SetString,
                                // which ignores it.
                                while (!Reader.EndOfStream)
                                {
                                    ChaineRead = Reader.ReadLine();
                                    if (ChaineRead != string.Empty)
                                    {
                                        Cfg.SetString(ChaineRead);
                                        if (ChaineRead.Contains("}"))
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    Reader.Close();
                    // With no "CONFIG*" marker, the first block becomes current. If no block was
                    // read, this[0] throws, the empty catch absorbs the exception, and Current
                    // stays null.
                    if( Current == null)
                    {
                        Current = this[0];
                    }
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Overwrites the file, returning 1 on success and 0 if any write fails.
        /// </summary>
        public int Save()
        {
            try
            {
                using (StreamWriter Writer = new StreamWriter(PathFileCfg))
                {
                    Writer.WriteLine("Soft-ID-Tech");
                    Writer.WriteLine("Soft-ID-VALDETIATrad = V1.00");
                    for (int i = 0; i < this.Count; i++)
                    {
                        CL_Config Config = this[i];
                        // WriteLine(NewLine) emits two line breaks, which produce blank lines that
                        // Load skips.
                        Writer.WriteLine(Writer.NewLine);
                        if( Config == Current )
                        {
                            Writer.WriteLine("CONFIG*");
                        }
                        else
                        {
                            Writer.WriteLine("CONFIG");
                        }
                        // Key lines are tab-indented; SetString still matches them because it only
                        // checks whether the key contains a keyword, and it trims the value.
                        Writer.WriteLine(Config.StringName());

                        Writer.WriteLine("\t" + Config.StringPathLang());

                        Writer.WriteLine("\t" + Config.StringFolderSource());
                        Writer.WriteLine("\t" + Config.StringSource());

                        Writer.WriteLine("\t" + Config.StringFolderDest());
                        Writer.WriteLine("\t" + Config.StringDest());

                        Writer.WriteLine("\t" + Config.StringPathTrad());
                        Writer.WriteLine("\t" + Config.StringFolderTrad());
                        Writer.WriteLine("\t" + Config.StringTrad());

                        for (int j = 0; j < Config.Count; j++)
                        {
                            Writer.WriteLine("\t" + Config.StringFile(j));
                        }
                        Writer.WriteLine("}");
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
    }
}
