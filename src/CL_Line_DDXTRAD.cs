/*
 * Represents one line of a translation file, either a numbered entry "N=text" or any other line
 * kept verbatim. Initialyse classifies a line as Original, Traduit or REM and extracts its Index
 * and text. ToString rebuilds the line in one of four output formats. The markers ToString writes
 * are the ones Initialyse reads back: a leading space for translated entries and "(N)" before the
 * text in the debug formats. ChaineSource keeps the parsed text, so Combinate can restore it after
 * Chaine has been overwritten.
 */
using System;
using System.Linq;

namespace TRAD_TALNEVIK
{
    public class CL_Line_DDXTRAD
    {
        public TypeLineTRAD TypeL { get; set; }

        /// <summary>
        /// Holds -1 for lines that are not numbered entries.
        /// </summary>
        public long Index { get; set; }

        public string Chaine { get; set; }
        public string ChaineSource { get; set; }

        /// <summary>
        /// Default state for blank lines; only Initialyse sets ChaineSource.
        /// </summary>
        public CL_Line_DDXTRAD()
        {
            this.TypeL = TypeLineTRAD.Vide;
            this.Index = -1;
            this.Chaine = string.Empty;
        }
        public void Init(string LigneTxt, ModeLineTRAD Mode)
        {
            Initialyse(LigneTxt, Mode);
        }

        /// <summary>
        /// Non-numbered lines are returned unchanged. TRADUCTION keeps the leading-space marker on
        /// translated entries, while TRANSLATION drops it. DEBUG_ALL puts "(N)" before every
        /// entry's text, and DEBUG_Partial does so only for untranslated entries. Any other mode
        /// value yields an empty string.
        /// </summary>
        public string ToString(ModeLineTRAD Mode)
        {
            if ((this.TypeL == TypeLineTRAD.Original) || (this.TypeL == TypeLineTRAD.Traduit))
            {
                string LigneWrite = string.Empty;
                if (Mode == ModeLineTRAD.TRADUCTION)
                {
                    if (this.TypeL == TypeLineTRAD.Traduit)
                    {
                        // Example: a Traduit entry 12 with text "Bonjour" is written as "
                        // 12=Bonjour", and when read back the leading space makes it Traduit
                        // again.
                        LigneWrite = " " + this.Index.ToString() + "=" + this.Chaine;
                    }
                    else
                    {
                        LigneWrite = this.Index + "=" + this.Chaine;
                    }
                }
                else
                    if (Mode == ModeLineTRAD.TRANSLATION)
                    {
                        LigneWrite = this.Index + "=" + this.Chaine;
                    }
                    else
                        if (Mode == ModeLineTRAD.DEBUG_ALL)
                        {
                            LigneWrite = this.Index + "=(" + this.Index.ToString() + ")" + this.Chaine;
                        }
                        else
                            if (Mode == ModeLineTRAD.DEBUG_Partial)
                            {
                                if (this.TypeL == TypeLineTRAD.Traduit)
                                {
                                    LigneWrite = this.Index + "=" + this.Chaine;
                                }
                                else
                                {
                                    LigneWrite = this.Index + "=(" + this.Index.ToString() + ")" + this.Chaine;
                                }
                            }
                return LigneWrite;
            }
            else
            {
                return this.Chaine;
            }
        }

        /// <summary>
        /// Splits at the first "=": the key is the text before it and the value is everything after
        /// it. Without "=", the whole line is the key and the value is empty.
        /// </summary>
        private void Initialyse( string ChaineTxt, ModeLineTRAD mode )
        {
            string ChaineValeur = string.Empty, ChaineCommentaire = string.Empty;
            bool FLAG_Trad = false;
            int i = 0;
            // Mettre dans les variable ChaineValeur et ChaineCommentaire La valeur correspondante.
            for (; i < ChaineTxt.Length; i++)
            {
                char value = ChaineTxt[i];
                if (value == '=')
                {
                    break;
                }
                ChaineValeur = ChaineValeur + value;
            }
            i++;
            while (i < ChaineTxt.Length)
            {
                ChaineCommentaire = ChaineCommentaire + ChaineTxt[i];
                i++;
            }
            if (ChaineValeur != string.Empty)
            {
                // The space is tested before trimming, so the key " 12" marks a translated entry
                // while "12" marks an original one.
                if (ChaineValeur[0] == ' ')
                {
                    FLAG_Trad = true;
                }
                ChaineValeur = ChaineValeur.Trim();
            }
            if ((ChaineValeur != string.Empty) && char.IsDigit(ChaineValeur[0]))
            {
                if (FLAG_Trad == true)
                {
                    this.TypeL = TypeLineTRAD.Traduit;
                }
                else
                {
                    this.TypeL = TypeLineTRAD.Original;
                }
                // Only the first character was checked as a digit, so a key such as "12a" makes
                // Convert.ToInt64 throw FormatException, which propagates to the caller.
                this.Index = System.Convert.ToInt64(ChaineValeur);
                if (mode == ModeLineTRAD.TRADUCTION)
                {
                    // In TRADUCTION mode, a "!!!" anywhere in the text forces the entry back to
                    // Original.
                    string ChaineRecherche = "!!!";
                    if (ChaineCommentaire.Contains(ChaineRecherche))
                    {
                        this.TypeL = TypeLineTRAD.Original;
                    }
                }

                // Strips every "(N)" marker written by the debug formats, so "12=(12)Hello" reads
                // back as Original entry 12 with the text "Hello".
                string AddIndex = "(" + this.Index.ToString() + ")";
                if (ChaineCommentaire.Contains(AddIndex))
                {
                    this.TypeL = TypeLineTRAD.Original;
                    ChaineCommentaire = ChaineCommentaire.Replace(AddIndex, "");
                }
                this.Chaine = ChaineCommentaire;
                this.ChaineSource = ChaineCommentaire;
                return;
            }
            else
            {
                // Any line whose trimmed key does not start with a digit is kept whole as REM and
                // is written back unchanged; this includes empty keys and keys starting with a
                // letter.
                this.Chaine = ChaineTxt;
                this.ChaineSource = ChaineTxt;
                this.TypeL = TypeLineTRAD.REM;
                return;
            }
        }
    }
}
