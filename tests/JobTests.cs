/*
 * Runs the settings reader and writer, the language file reader, writer and merge, and the whole
 * run in Program.Main against real files in a temporary folder. The constructor creates the folder
 * and Dispose deletes it with all its contents. Write puts lines into a file there and returns its
 * path, LoadCfg loads a settings file, and LoadLang loads a language file after asserting that
 * Load returned 1. Each test compares loaded lines, line kinds or written text with expected
 * arrays.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TRAD_TALNEVIK;
using Xunit;

public class JobTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own randomly named folder.
    /// </summary>
    private readonly string Dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public JobTests()
    {
        Directory.CreateDirectory(Dir);
    }

    public void Dispose()
    {
        Directory.Delete(Dir, true);
    }

    private string Write(string Name, params string[] Lines)
    {
        string FilePath = Path.Combine(Dir, Name);
        // Creating the parent folder lets names such as "lang/fr/a.txt" land in subfolders.
        Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
        File.WriteAllLines(FilePath, Lines);
        return FilePath;
    }

    private CL_FileCFG LoadCfg(string FilePath)
    {
        CL_FileCFG FileCFG = new CL_FileCFG();
        FileCFG.PathFileCfg = FilePath;
        FileCFG.Load();
        return FileCFG;
    }

    /// <summary>
    /// The star after the second CONFIG marks that setup as current, which the load test checks
    /// through FileCFG[1]; the first setup holds only a File line.
    /// </summary>
    private static readonly string[] TwoSetups =
    {
        "CONFIG", "{ first", "\tFile = x.txt", "}",
        "CONFIG*", "{ second", "\tPATH LANG = /lang", "\tFOLDER SOURCE = fr", "\tSource = French",
        "\tFOLDER DEST = en", "\tDest = English", "\tPATH TRAD = /trad", "\tFOLDER TRAD = work",
        "\tTrad = Work", "\tFile = a.txt", "\tFile = b.txt", "}"
    };

    [Fact]
    public void SettingsLoad_ReadsSetupsAndCurrent()
    {
        CL_FileCFG FileCFG = LoadCfg(Write("cfg.txt", TwoSetups));
        Assert.Equal(2, FileCFG.Count);
        CL_Config Cfg = FileCFG.Current;
        Assert.Same(FileCFG[1], Cfg);
        Assert.Equal(new[] { "second", "/lang", "fr", "French", "en", "English", "/trad", "work", "Work" },
            new[] { Cfg.Name, Cfg.PathLang, Cfg.FolderSource, Cfg.Source, Cfg.FolderDest, Cfg.Dest, Cfg.PathTrad, Cfg.FolderTrad, Cfg.Trad });
        Assert.Equal(new[] { "a.txt", "b.txt" }, Cfg.ToArray());

        // Without a star the first setup becomes current, and a file with no setup leaves Current
        // null.
        Assert.Equal("first", LoadCfg(Write("one.txt", "CONFIG", "{ first", "}", "CONFIG", "{ other", "}")).Current.Name);
        Assert.Null(LoadCfg(Write("none.txt", "nothing here")).Current);
    }

    [Fact]
    public void SettingsSave_RoundTrips()
    {
        CL_FileCFG FileCFG = LoadCfg(Write("cfg.txt", TwoSetups));
        // After the settings are saved and reloaded, this empty value comes back as
        // Application.StartupPath, while the written line keeps its trailing space.
        FileCFG[0].SetString("PATH TRAD =");
        FileCFG[0].Add("help=1.txt");
        FileCFG.Save();

        Assert.Contains("\tPATH TRAD = ", File.ReadAllLines(FileCFG.PathFileCfg));
        CL_FileCFG Again = LoadCfg(FileCFG.PathFileCfg);
        Assert.Equal(2, Again.Count);
        Assert.Equal("second", Again.Current.Name);
        Assert.Equal(Application.StartupPath, Again[0].PathTrad);
        Assert.Equal(new[] { "x.txt", "help=1.txt" }, Again[0].ToArray());
        Assert.Equal(new[] { "/trad", "work", "Work", "English" }, new[] { Again.Current.PathTrad, Again.Current.FolderTrad, Again.Current.Trad, Again.Current.Dest });
        Assert.Equal(new[] { "a.txt", "b.txt" }, Again.Current.ToArray());
    }

    private CL_File_DDXTRAD LoadLang(ModeLineTRAD Mode, params string[] Lines)
    {
        CL_File_DDXTRAD FileLang = new CL_File_DDXTRAD();
        Assert.Equal(1, FileLang.Load(Write("lang.txt", Lines), Mode));
        return FileLang;
    }

    [Fact]
    public void LanguageLoad_SortsLines()
    {
        // An empty line is Vide. The ";" line and the non-numeric key are REM. "12=x" is Original,
        // " 13=y" with a leading space is Traduit, and " 14=z !!!" is Original in this mode but
        // Traduit in TRANSLATION. For " 15=(15)w" the "(15)" mark is dropped and the line is
        // Original.
        CL_File_DDXTRAD FileLang = LoadLang(ModeLineTRAD.TRADUCTION, "", "; note", "abc=x", "12=x", " 13=y", " 14=z !!!", " 15=(15)w");
        Assert.Equal(new[] { TypeLineTRAD.Vide, TypeLineTRAD.REM, TypeLineTRAD.REM, TypeLineTRAD.Original, TypeLineTRAD.Traduit, TypeLineTRAD.Original, TypeLineTRAD.Original },
            FileLang.Select(L => L.TypeL).ToArray());
        Assert.Equal(new[] { "", "; note", "abc=x", "x", "y", "z !!!", "w" }, FileLang.Select(L => L.Chaine).ToArray());
        Assert.Equal(12, FileLang[3].Index);

        Assert.Equal(TypeLineTRAD.Traduit, LoadLang(ModeLineTRAD.TRANSLATION, " 14=z !!!")[0].TypeL);
        Assert.Equal(0, new CL_File_DDXTRAD().Load(Path.Combine(Dir, "missing.txt"), ModeLineTRAD.TRANSLATION));
        // A key that starts with digits and then has other characters makes Load return 0, whereas
        // "abc=x" only becomes REM.
        Assert.Equal(0, new CL_File_DDXTRAD().Load(Write("bad.txt", "12a=x"), ModeLineTRAD.TRANSLATION));
    }

    /// <summary>
    /// TRADUCTION keeps the leading space on translated lines and TRANSLATION drops it. DEBUG_ALL
    /// puts "(index)" on both entries, DEBUG_Partial only on the untranslated one, and REM and
    /// empty lines are written unchanged.
    /// </summary>
    [Theory]
    [InlineData(ModeLineTRAD.TRADUCTION, "12=a", " 13=b")]
    [InlineData(ModeLineTRAD.TRANSLATION, "12=a", "13=b")]
    [InlineData(ModeLineTRAD.DEBUG_ALL, "12=(12)a", "13=(13)b")]
    [InlineData(ModeLineTRAD.DEBUG_Partial, "12=(12)a", "13=b")]
    public void LanguageSave_WritesMode(ModeLineTRAD Mode, string Original, string Traduit)
    {
        CL_File_DDXTRAD FileLang = LoadLang(ModeLineTRAD.TRADUCTION, "12=a", " 13=b", "; note", "");
        string Output = Path.Combine(Dir, "out.txt");
        Assert.Equal(1, FileLang.Save(Output, Mode));
        Assert.Equal(new[] { Original, Traduit, "; note", "" }, File.ReadAllLines(Output));
    }

    [Fact]
    public void Combinate_MergesByIndex()
    {
        // The flag decides whether a blank translation counts. With true, entry 3 keeps "trois"
        // and stays Original; with false, it takes " " and becomes Traduit. Entry 2 has no match
        // and stays Original.
        foreach (bool Flag in new[] { true, false })
        {
            CL_File_DDXTRAD Source = LoadLang(ModeLineTRAD.TRANSLATION, "1=un", "2=deux", "3=trois", "; rem");
            Source.Combinate(LoadLang(ModeLineTRAD.TRADUCTION, " 1=one", " 3= "), Flag);
            Assert.Equal(new[] { "one", "deux", Flag ? "trois" : " ", "; rem" }, Source.Select(L => L.Chaine).ToArray());
            Assert.Equal(new[] { TypeLineTRAD.Traduit, TypeLineTRAD.Original, Flag ? TypeLineTRAD.Original : TypeLineTRAD.Traduit },
                Source.Take(3).Select(L => L.TypeL).ToArray());
        }
    }

    [Fact]
    public void Program_RunsCurrentSetup()
    {
        // The starred "main" setup is used, not the first one. No FOLDER TRAD is given, so the
        // work file is expected directly under trad.
        string Cfg = Write("cfg.txt", "CONFIG", "{ other", "}", "CONFIG*", "{ main", "PATH LANG = " + Path.Combine(Dir, "lang"),
            "FOLDER SOURCE = fr", "FOLDER DEST = en", "PATH TRAD = " + Path.Combine(Dir, "trad"), "File = a.txt", "File = b.txt", "}");
        Write("lang/fr/a.txt", "1=un", "2=deux", "3=trois", "4=quatre");
        Directory.CreateDirectory(Path.Combine(Dir, "lang/en"));
        string Work = Write("trad/a.txt", " 1=one", "2=deux !!!", " 3=");

        // In the work file entries 1 and 2 are kept, blank entry 3 takes "trois" and entry 4 is
        // added. The destination marks the untranslated entries 2 to 4. b.txt has no source yet,
        // so it gets no destination.
        Assert.Equal(0, Program.Main(new[] { Cfg, "DEBUG_Partial" }));
        Assert.Equal(new[] { " 1=one", "2=deux !!!", "3=trois", "4=quatre" }, File.ReadAllLines(Work));
        Assert.Equal(new[] { "1=one", "2=(2)deux !!!", "3=(3)trois", "4=(4)quatre" }, File.ReadAllLines(Path.Combine(Dir, "lang/en/a.txt")));
        Assert.False(File.Exists(Path.Combine(Dir, "lang/en/b.txt")));
        string[] Lines = File.ReadAllLines(Cfg);
        Assert.Equal("CONFIG*", Lines[Array.IndexOf(Lines, "{ main") - 1]);

        Write("lang/fr/b.txt", "1=un", "2=deux");
        // The "2x" key makes the work file unreadable, so b.txt is skipped and both its files stay
        // as they were, while Main still returns 0.
        Write("trad/b.txt", " 1=one", "2x=bad", " 2=two");
        Assert.Equal(0, Program.Main(new[] { Cfg }));
        Assert.Equal(new[] { " 1=one", "2x=bad", " 2=two" }, File.ReadAllLines(Path.Combine(Dir, "trad/b.txt")));
        Assert.False(File.Exists(Path.Combine(Dir, "lang/en/b.txt")));

        Assert.Equal(1, Program.Main(new[] { Path.Combine(Dir, "missing.txt") }));
    }
}
