namespace TRAD_TALNEVIK
{
    /// <summary>
    /// How a language file is read and written: the translator's work file, the plain translated
    /// file, or one of the two DEBUG forms that mark entries with "(index)".
    /// </summary>
    public enum ModeLineTRAD
    {
        TRADUCTION,
        TRANSLATION,
        DEBUG_ALL,
        DEBUG_Partial
    }
}
