/*
 * Writes the text tables of an SO_TranslateData asset to CSV files, one per language, and reads
 * one language's file back into the asset. Update watches two inspector flags. Export sizes a
 * shared row cache to the total entry count, fills it list by list through ExportLNGPOEdCompile
 * with a running offset, then joins it into a file. Import splits the file into lines and columns
 * and uses each row's "TYPE#index" key to find the list and entry to overwrite. Both directions
 * rest on entry positions, so reordering a list between export and import sends texts to other
 * entries.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Text;
using System.IO;



public class A_Core_TranslateExportImport : MonoBehaviour
{

    public SO_TranslateData DATA;

    //PO EDITOR EXPORT 
    private string[][] POEdOutputCache = new string[1][];
    /// <summary>
    /// Export and import build the same path from this. For example, RU gives "/NOVUS
    /// INCEPTIO/RENRORIX CORE/Translate/POEditor/ A_Core_Translate_RU.csv", including the leading
    /// slash and the space before the file name.
    /// </summary>
    public string _path = "NOVUS INCEPTIO/RENRORIX CORE/Translate/POEditor";
    /// <summary>
    /// Joins export columns. It is independent of POEd_ImportDeterminer, so a file is read back
    /// only if the import separator's first character matches the one the file was written with.
    /// </summary>
    public string POEd_ExportDeterminer = ",";

    [Header("Export")]
    public bool POEd_Export = false;


    //PO EDITOR IMPORT
    public string POEd_ImportDeterminer = ";";

    [Header("Import")]
    public A_Core_LNG IMPORT_LNG;
    public bool POEd_Import = false;



    /// <summary>
    /// Runs each frame while the component is enabled, so an export or import happens within one
    /// frame of its flag being set. The export writes all 18 language files in that same frame.
    /// </summary>
    void Update()
    {
        if (POEd_Export == true)
        {
            POEd_Export = false;
            ExportLNGPOEd(A_Core_LNG.EN);
            ExportLNGPOEd(A_Core_LNG.RU);
            ExportLNGPOEd(A_Core_LNG.FR);
            ExportLNGPOEd(A_Core_LNG.DE);
            ExportLNGPOEd(A_Core_LNG.ES);
            ExportLNGPOEd(A_Core_LNG.ZH);
            ExportLNGPOEd(A_Core_LNG.JA);
            ExportLNGPOEd(A_Core_LNG.CS);
            ExportLNGPOEd(A_Core_LNG.IT);
            ExportLNGPOEd(A_Core_LNG.SK);
            ExportLNGPOEd(A_Core_LNG.DA);
            ExportLNGPOEd(A_Core_LNG.HU);
            ExportLNGPOEd(A_Core_LNG.NN);
            ExportLNGPOEd(A_Core_LNG.UK);
            ExportLNGPOEd(A_Core_LNG.TR);
            ExportLNGPOEd(A_Core_LNG.KO);
            ExportLNGPOEd(A_Core_LNG.PT);
            ExportLNGPOEd(A_Core_LNG.PL);
        }


        if (POEd_Import == true)
        {
            POEd_Import = false;

            // The flag is already cleared, so after a refusal the flag must be set again once
            // another language is chosen.
            if (IMPORT_LNG == A_Core_LNG.NONE)
            {
                Debug.Log("not suported LNG!!!");
                return;
            }

            if (IMPORT_LNG == A_Core_LNG.NumberOfTypes)
            {
                Debug.Log("not suported LNG!!!");
                return;
            }
            ImportLNGPOEd(IMPORT_LNG);
        }


    }



    private void ExportLNGPOEd(A_Core_LNG LNG)
    {
        string path_POEd_ = "/" + _path + "/ A_Core_Translate_" + LNG + ".csv";
        Debug.Log("EXPORT " + path_POEd_);
        ExportLNGPOEdFinalizeCSV(ExportLNGPOEdFinalize(LNG), path_POEd_, LNG);
    }





    /// <summary>
    /// Returns the shared cache array itself. The next call replaces it with a new array, so each
    /// language's rows stay separate. Each compile call starts at the offset the previous one
    /// returned; for example, with 10 MAIN_MENU and 4 PLAYER_SELECT entries, those fill rows 0 to 9
    /// and 10 to 13.
    /// </summary>
    private string[][] ExportLNGPOEdFinalize(A_Core_LNG LNG)
    {

        Debug.Log("START EXPORTing " + LNG);

        int totalTQ = 0;

        // The sum must cover exactly the lists compiled below, because each row is written by
        // index into an array of this size.
        totalTQ +=   DATA.MAIN_MENU.Count + 
                     DATA.PLAYER_SELECT.Count +
                     DATA.PLAYER_SELECT_ENUMS.Count +
                     DATA.ISLAND_SELECT.Count +
                     DATA.SETTINGS.Count +
                     DATA.LEADERBOARDS.Count +
                     DATA.KEYS.Count +
                     DATA.ISLAND_EDITOR.Count +
                     DATA.MAIN_GAME.Count +
                     DATA.TUTORIAL.Count +
                     DATA.ACTION_UI.Count +
                     DATA.ACTION_UI_DESCRIPTION.Count +
                     DATA.ENUMS.Count +
                     DATA.GLOBALS.Count +
		             DATA.LOADING.Count;

        POEdOutputCache = new string[totalTQ][];

        int cache_N = 0;



        cache_N = ExportLNGPOEdCompile(DATA.MAIN_MENU, A_Core_LNG_TYPE.MAIN_MENU, LNG, cache_N);
        cache_N = ExportLNGPOEdCompile(DATA.PLAYER_SELECT, A_Core_LNG_TYPE.PLAYER_SELECT, LNG, cache_N);
        cache_N = ExportLNGPOEdCompile(DATA.PLAYER_SELECT_ENUMS, A_Core_LNG_TYPE.PLAYER_SELECT_ENUMS, LNG, cache_N);
        cache_N = ExportLNGPOEdCompile(DATA.ISLAND_SELECT, A_Core_LNG_TYPE.ISLAND_SELECT, LNG, cache_N);
        cache_N = ExportLNGPOEdCompile(DATA.SETTINGS, A_Core_LNG_TYPE.SETTINGS, LNG, cache_N);
        cache_N = ExportLNGPOEdCompile(DATA.LEADERBOARDS, A_Core_LNG_TYPE.LEADERBOARDS, LNG, cache_N);
        cache_N = ExportLNGPOEdCompile(DATA.KEYS, A_Core_LNG_TYPE.KEYS, LNG, cache_N);
        cache_N = ExportLNGPOEdCompile(DATA.ISLAND_EDITOR, A_Core_LNG_TYPE.ISLAND_EDITOR, LNG, cache_N);
        cache_N = ExportLNGPOEdCompile(DATA.MAIN_GAME, A_Core_LNG_TYPE.MAIN_GAME, LNG, cache_N);
        cache_N = ExportLNGPOEdCompile(DATA.TUTORIAL, A_Core_LNG_TYPE.TUTORIAL, LNG, cache_N);
        cache_N = ExportLNGPOEdCompile(DATA.ACTION_UI, A_Core_LNG_TYPE.ACTION_UI, LNG, cache_N);
        cache_N = ExportLNGPOEdCompile(DATA.ACTION_UI_DESCRIPTION, A_Core_LNG_TYPE.ACTION_UI_DESCRIPTION, LNG, cache_N);
        cache_N = ExportLNGPOEdCompile(DATA.ENUMS, A_Core_LNG_TYPE.ENUMS, LNG, cache_N);
        cache_N = ExportLNGPOEdCompile(DATA.GLOBALS, A_Core_LNG_TYPE.GLOBALS, LNG, cache_N);
        cache_N = ExportLNGPOEdCompile(DATA.LOADING, A_Core_LNG_TYPE.LOADING, LNG, cache_N);


        return POEdOutputCache;
    }


    /// <summary>
    /// Produces one five-column row per entry: the key "TYPE#i" with i the entry's index in its
    /// list, the text in LNG, the English text, Name, and an empty column. Import parses the key,
    /// so i must equal the list index. Returns n advanced by the list's count, and an empty list
    /// returns n unchanged.
    /// </summary>
    private int ExportLNGPOEdCompile(List<SO_TWA_TranslateValues> DATA_LIST, A_Core_LNG_TYPE TYPE, A_Core_LNG LNG, int n)
    {
        int i = 0;
        if (DATA_LIST.Count > 0)
            foreach (SO_TWA_TranslateValues item in DATA_LIST)
            {
                // Starts from English, so a language without a branch below keeps the English
                // text.
                string TEXT = item.EN;

                if (LNG == A_Core_LNG.EN) TEXT = item.EN;
                if (LNG == A_Core_LNG.RU) TEXT = item.RU;
                if (LNG == A_Core_LNG.FR) TEXT = item.FR;
                if (LNG == A_Core_LNG.DE) TEXT = item.DE;
                if (LNG == A_Core_LNG.ES) TEXT = item.ES;
                if (LNG == A_Core_LNG.ZH) TEXT = item.ZH;
                if (LNG == A_Core_LNG.JA) TEXT = item.JA;
                if (LNG == A_Core_LNG.CS) TEXT = item.CS;
                if (LNG == A_Core_LNG.IT) TEXT = item.IT;
                if (LNG == A_Core_LNG.SK) TEXT = item.SK;
                if (LNG == A_Core_LNG.DA) TEXT = item.DA;
                if (LNG == A_Core_LNG.HU) TEXT = item.HU;
                if (LNG == A_Core_LNG.NN) TEXT = item.NN;
                if (LNG == A_Core_LNG.UK) TEXT = item.UK;
                if (LNG == A_Core_LNG.TR) TEXT = item.TR;
                if (LNG == A_Core_LNG.KO) TEXT = item.KO;
                if (LNG == A_Core_LNG.PT) TEXT = item.PT;
                if (LNG == A_Core_LNG.PL) TEXT = item.PL;

                // Import reads column 0 as the key, column 1 as the new text and column 3 as the
                // description, so changing this layout needs matching changes there. For the
                // fourth SETTINGS entry the key is "SETTINGS#3".
                POEdOutputCache[n] = new string[5] { TYPE.ToString() + "#" + i, TEXT, item.EN, item.Name, "" };
                n++;


                i++;
            }


        return n;
    }


    /// <summary>
    /// Each row becomes one line joined by the separator, with no quoting or escaping, so a text
    /// containing the separator or a line break shifts columns or lines. File.WriteAllText replaces
    /// any existing file, and the directory must already exist.
    /// </summary>
    private void ExportLNGPOEdFinalizeCSV(string[][] output, string filePath, A_Core_LNG LNG)
    {



        Debug.Log("FINALIZE EXPORTing CSV" + LNG);

        string csv = POEd_ExportDeterminer;
        int outputSize = output.GetLength(0);

        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < outputSize; i++)
        {
            sb.AppendLine(string.Join(csv, output[i]));
        }


        File.WriteAllText(filePath, sb.ToString(), Encoding.UTF8);



        Debug.Log("Done...");
    }



    private void ImportLNGPOEd(A_Core_LNG LNG)
    {
        // Built the same way as in ExportLNGPOEd, so a file exported for a language is found again
        // for it.
        string path_POEd_ = "/" + _path + "/ A_Core_Translate_" + LNG + ".csv";
        Debug.Log("IMPORT " + path_POEd_);
        ImportLNGPOEdFinalize(path_POEd_, LNG);
    }


 



    /// <summary>
    /// Import only overwrites existing entries. A row pointing past a list's end throws, and
    /// entries missing from the file keep their text.
    /// </summary>
    private void ImportLNGPOEdFinalize(string filePath, A_Core_LNG LNG)
    {

        Debug.Log("START IMPORTINGing " + LNG);

        string csv = POEd_ImportDeterminer;

        // Splitting on '\n' alone leaves a '\r' at the end of lines from CRLF files, and the Trim
        // below removes it.
        var cacheA = File.ReadAllText(filePath, Encoding.UTF8).Split("\n"[0]);
        if (cacheA.Length == 0) return;




        for (int i = 0; i < cacheA.Length; i++)
        {

            if (cacheA[i] != null)
            {

                // Only the first character of POEd_ImportDeterminer is used as the column
                // separator.
                var cacheB = cacheA[i].Trim().Split(csv[0]);

                // Skips lines with a blank key, such as the empty piece after a final line break.
                if(cacheB[0].Trim() != "")
                {
                    // A row with a key needs at least four columns, or these reads throw.
                    var term = cacheB[1].Trim();
                    var description = cacheB[3].Trim();
                    // For example, "SETTINGS#3" gives vars[0] "SETTINGS" and vars[1] "3", which is
                    // parsed as the list index. A key whose prefix matches no category below is
                    // ignored.
                    var vars = cacheB[0].Trim().Split("#"[0]);


                    if (vars[0].Trim() == A_Core_LNG_TYPE.MAIN_MENU.ToString())      /// MAIN_MENU
                        ImportPoedUpdateTerm(term, description, DATA.MAIN_MENU, int.Parse(vars[1]), LNG);

                    if (vars[0].Trim() == A_Core_LNG_TYPE.PLAYER_SELECT.ToString())      /// PLAYER_SELECT
                        ImportPoedUpdateTerm(term, description, DATA.PLAYER_SELECT, int.Parse(vars[1]), LNG);

                    if (vars[0].Trim() == A_Core_LNG_TYPE.PLAYER_SELECT_ENUMS.ToString())      /// PLAYER_SELECT_ENUMS
                        ImportPoedUpdateTerm(term, description, DATA.PLAYER_SELECT_ENUMS, int.Parse(vars[1]), LNG);

                    if (vars[0].Trim() == A_Core_LNG_TYPE.ISLAND_SELECT.ToString())      /// ISLAND_SELECT
                        ImportPoedUpdateTerm(term, description, DATA.ISLAND_SELECT, int.Parse(vars[1]), LNG);

                    if (vars[0].Trim() == A_Core_LNG_TYPE.SETTINGS.ToString())      /// SETTINGS
                        ImportPoedUpdateTerm(term, description, DATA.SETTINGS, int.Parse(vars[1]), LNG);

                    if (vars[0].Trim() == A_Core_LNG_TYPE.LEADERBOARDS.ToString())      /// LEADERBOARDS
                        ImportPoedUpdateTerm(term, description, DATA.LEADERBOARDS, int.Parse(vars[1]), LNG);

                    if (vars[0].Trim() == A_Core_LNG_TYPE.KEYS.ToString())      /// KEYS
                        ImportPoedUpdateTerm(term, description, DATA.KEYS, int.Parse(vars[1]), LNG);

                    if (vars[0].Trim() == A_Core_LNG_TYPE.ISLAND_EDITOR.ToString())      /// ISLAND_EDITOR
                        ImportPoedUpdateTerm(term, description, DATA.ISLAND_EDITOR, int.Parse(vars[1]), LNG);

                    if (vars[0].Trim() == A_Core_LNG_TYPE.MAIN_GAME.ToString())      /// MAIN_GAME
                        ImportPoedUpdateTerm(term, description, DATA.MAIN_GAME, int.Parse(vars[1]), LNG);

                    if (vars[0].Trim() == A_Core_LNG_TYPE.TUTORIAL.ToString())      /// TUTORIAL
                        ImportPoedUpdateTerm(term, description, DATA.TUTORIAL, int.Parse(vars[1]), LNG);

                    if (vars[0].Trim() == A_Core_LNG_TYPE.ACTION_UI.ToString())      /// ACTION_UI
                        ImportPoedUpdateTerm(term, description, DATA.ACTION_UI, int.Parse(vars[1]), LNG);

                    if (vars[0].Trim() == A_Core_LNG_TYPE.ACTION_UI_DESCRIPTION.ToString())      /// ACTION_UI_DESCRIPTION
                        ImportPoedUpdateTerm(term, description, DATA.ACTION_UI_DESCRIPTION, int.Parse(vars[1]), LNG);

                    if (vars[0].Trim() == A_Core_LNG_TYPE.ENUMS.ToString())      /// ENUMS
                        ImportPoedUpdateTerm(term, description, DATA.ENUMS, int.Parse(vars[1]), LNG);

                    if (vars[0].Trim() == A_Core_LNG_TYPE.GLOBALS.ToString())      /// GLOBALS
                        ImportPoedUpdateTerm(term, description, DATA.GLOBALS, int.Parse(vars[1]), LNG);

                    if (vars[0].Trim() == A_Core_LNG_TYPE.LOADING.ToString())      /// LOADING
                        ImportPoedUpdateTerm(term, description, DATA.LOADING, int.Parse(vars[1]), LNG);



                }

            }




        }



        Debug.Log("Done...");
    }



    /// <summary>
    /// Stores TERM in the LNG field at index n and leaves the other languages untouched. Name is
    /// replaced only on an English import, so imports of other languages leave it as it is.
    /// </summary>
    private void ImportPoedUpdateTerm(string TERM, string DES, List<SO_TWA_TranslateValues> DATA_LIST, int n, A_Core_LNG LNG)
    {
        // THIS IMPORTANT! this is reseted on every translation because it loop in creation of this. This prevents not changing description that are not overaloaded.
        if (LNG == A_Core_LNG.EN)
            DATA_LIST[n].Name = DES;




        if (LNG == A_Core_LNG.EN) DATA_LIST[n].EN = TERM;           //ENGLISH
        if (LNG == A_Core_LNG.RU) DATA_LIST[n].RU = TERM;           //RUSSIAN
        if (LNG == A_Core_LNG.FR) DATA_LIST[n].FR = TERM;           //FRENCH
        if (LNG == A_Core_LNG.DE) DATA_LIST[n].DE = TERM;           //GERMAN
        if (LNG == A_Core_LNG.ES) DATA_LIST[n].ES = TERM;           //SPANISH
        if (LNG == A_Core_LNG.ZH) DATA_LIST[n].ZH = TERM;           //CHINESE SIMPLIFIED
        if (LNG == A_Core_LNG.JA) DATA_LIST[n].JA = TERM;           //JAPANESE
        if (LNG == A_Core_LNG.CS) DATA_LIST[n].CS = TERM;           //CZECH
        if (LNG == A_Core_LNG.IT) DATA_LIST[n].IT = TERM;           //ITALIAN
        if (LNG == A_Core_LNG.SK) DATA_LIST[n].SK = TERM;           //SLOVAK
        if (LNG == A_Core_LNG.DA) DATA_LIST[n].DA = TERM;           //DANISH
        if (LNG == A_Core_LNG.HU) DATA_LIST[n].HU = TERM;          	//HUNGARIAN
        if (LNG == A_Core_LNG.NN) DATA_LIST[n].NN = TERM;           //NORWEGIAN NYNORSK
        if (LNG == A_Core_LNG.UK) DATA_LIST[n].UK = TERM;          	//UKRAINIAN
        if (LNG == A_Core_LNG.TR) DATA_LIST[n].TR = TERM;          	//TURKISH
        if (LNG == A_Core_LNG.KO) DATA_LIST[n].KO = TERM;           //KOREAN
        if (LNG == A_Core_LNG.PT) DATA_LIST[n].PT = TERM;           //PORTUGUESE
        if (LNG == A_Core_LNG.PL) DATA_LIST[n].PL = TERM;           //POLISH			



    }




}
