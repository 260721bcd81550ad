namespace TRAD_TALNEVIK
{
    /// <summary>
    /// Kind of one language file line: empty, untranslated entry, translated entry, or other text.
    /// </summary>
    public enum TypeLineTRAD
    {
        Vide,
        Original,
        Traduit,
        REM
    }
}
