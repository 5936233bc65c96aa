/*
 * Loads a tab-separated, multi-language string table into memory and serves lookups by label.
 * SetUpTextFile splits the text with TextUtils.Lines and skips lines starting with "//". It then
 * finds a heading row of language names to choose a column, and passes every row whose lowercased
 * first cell ends in "mess" to AddToken. Entries live in a list of dictionaries of at most 256
 * entries each, which GetString searches in order. A loader call must come before GetString, since
 * the bucket list only exists after one, and each call discards everything the previous call
 * loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Dravevia
{
    public static class TextHandler
    {
        /// <summary>
        /// Turns true once a SetUpTextFile overload has created the dictionary; parsing runs
        /// synchronously inside that call, so every row is stored by the time it returns.
        /// </summary>
        public static bool isReady
        {
            get
            {
                return m_Dictionary != null;
            }
        }

        /// <summary>
        /// A null asset falls back to the "TGtext" text asset from Resources. The heading row is
        /// recognised by the first cell "langageheadingsMess"; that label also ends in "mess", so
        /// the row itself is stored, with the chosen language's name as its value.
        /// </summary>
        public static void SetUpTextFile( TextAsset file, string language )
        {
            // Column 1 is the default, so a language name that is not found in the heading row
            // reads the first language column.
            int languageindex = 1;

            m_Dictionary = new Dictionary<string, string>();
            m_DictionaryList = new List<Dictionary<string, string>>();
            m_LastDictionary = null;

            if ( file == null )
            {
                string textToUse = "TGtext";
                file = (TextAsset)Resources.Load(textToUse, typeof( TextAsset ));
            }
            string[] lines = TextUtils.Lines( file.text );

            int gotheadings = 0;
            foreach( string str in lines )
            {
                if ( str.StartsWith( "//" ) )
                    continue;

                // Empty cells are dropped, so a blank cell shifts every later column left by one
                // and can move a row's text into another language's slot.
                string[] items = str.Split( new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries );
                int count = items.Length;
                // Rows holding only a label and no text cells are skipped.
                if ( count > 1 )
                {
                    // add language headings
                    if( gotheadings == 0 && items[0] == "langageheadingsMess" )
                    {
                        // Reads names from column 1 onward until the first cell that parses as an
                        // integer, so the heading row must end with a numeric cell after its
                        // names. At most 20 names fit in languagenames. Example:
                        // "langageheadingsMess, English, French, 1" gives two languages.
                        NumberOfLanguages = 0;
                        bool readingnames = true;
                        while (readingnames)
                        {
                            string languagename = items[NumberOfLanguages+1];
                            int number;
                            bool isanum = false;
                            isanum = int.TryParse(languagename, out number);
                            if( isanum == false )
                            {
                                languagenames[NumberOfLanguages] = languagename;
                                NumberOfLanguages++;
                            }
                            else
                            {
                                readingnames = false;
                            }
                        }

                        // Continuing the example, "French" matches at index 1, so languageindex
                        // becomes 2 and column 2 is read from every later row; if a name repeats,
                        // the last match wins.
                        for( int l=0 ; l<NumberOfLanguages ; l++ )
                        {
                            if( languagenames[l] == language )
                            {
                                languageindex = l+1;
                            }
                        }

                        // Only the first heading row counts; a later row with the same label is
                        // treated as an ordinary text row.
                        gotheadings = 1;
                    }
                    // Labels are lowercased here and again in GetString, so lookups ignore case.
                    string label = items[ 0 ].ToLower();
                    if (label.EndsWith("mess"))
                    {
                        AddToken( label, items[ languageindex ] );
                    }
                }
            }
        }

        /// <summary>
        /// Same parsing from a raw string, except the heading row is labelled "languagefilenames";
        /// that label does not end in "mess", so the heading row is not stored.
        /// </summary>
        public static void SetUpTextFile(string filetext, string language)
        {
            int languageindex = 1;

            m_Dictionary = new Dictionary<string, string>();
            m_DictionaryList = new List<Dictionary<string, string>>();
            m_LastDictionary = null;

            string[] lines = TextUtils.Lines(filetext);

            int gotheadings = 0;
            foreach (string str in lines)
            {
                if (str.StartsWith("//"))
                    continue;

                string[] items = str.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
                int count = items.Length;
                if (count > 1)
                {
                    // add language headings
                    if (gotheadings == 0 && items[0] == "languagefilenames")
                    {
                        NumberOfLanguages = 0;
                        bool readingnames = true;
                        while (readingnames)
                        {
                            string languagename = items[NumberOfLanguages + 1];
                            int number;
                            bool isanum = false;
                            isanum = int.TryParse(languagename, out number);
                            if (isanum == false)
                            {
                                languagenames[NumberOfLanguages] = languagename;
                                NumberOfLanguages++;
                            }
                            else
                            {
                                readingnames = false;
                            }
                        }

                        for (int l = 0; l < NumberOfLanguages; l++)
                        {
                            if (languagenames[l] == language)
                            {
                                languageindex = l + 1;
                            }
                        }

                        gotheadings = 1;
                    }
                    string label = items[0].ToLower();
                    if (label.EndsWith("mess"))
                    {
                        // A row with too few cells for the chosen column stores "TEXT ERROR"
                        // instead, e.g. a row of two cells read with languageindex 2.
                        if (count <= languageindex)
                            AddToken(label, "TEXT ERROR");
                        else
                            AddToken(label, items[languageindex]);
                    }
                }
            }
        }

        /// <summary>
        /// Returns "@@@@" for any label that was not loaded, so missing text shows on screen
        /// instead of throwing.
        /// </summary>
        public static string GetString( string label )
        {
            string lower = label.ToLower();
            string txt = GetToken( lower );
            if ( txt == null )
                txt = "@@@@";
            return txt;
        }

        /// <summary>
        /// Coroutine that yields one frame at a time until isReady is true.
        /// </summary>
        public static IEnumerator WaitUntilReady()
        {
            while (!isReady)
                yield return null;
        }

        static Dictionary<string, string> m_Dictionary = null;
        /// <summary>
        /// Entries are split across dictionaries of at most 256 each; m_LastDictionary is the one
        /// currently being filled.
        /// </summary>
        static List<Dictionary<string, string>> m_DictionaryList = null;
        static Dictionary<string, string> m_LastDictionary = null;


        /// <summary>
        /// Opens a new bucket when the current one holds 256 entries. A key already present in any
        /// bucket is ignored, so the first row with a given label wins.
        /// </summary>
        private static void AddToken( string key, string token )
        {
            if ( m_LastDictionary == null || m_LastDictionary.Count == 256 )
            {
                m_LastDictionary = new Dictionary<string, string>();
                m_DictionaryList.Add( m_LastDictionary );
            }
            if ( GetToken(key) != null )
            {
                return;
            }
            m_LastDictionary.Add( key, token );
        }

        /// <summary>
        /// Linear search across the buckets in load order; returns null when none holds the key.
        /// </summary>
        private static string GetToken( string key )
        {
            foreach ( Dictionary<string, string> t in m_DictionaryList )
            {
                if ( t.ContainsKey( key ) )
                    return t[ key ];
            }
            return null;
        }

        public static int NumberOfLanguages = 0;
        /// <summary>
        /// Fixed room for 20 language names, filled from the heading row.
        /// </summary>
        public static string[] languagenames = new string[20];

    }

    /// <summary>
    /// Splits text into lines, optionally keeping or dropping lines by their prefix.
    /// </summary>
    public static class TextUtils
    {
        /// <summary>
        /// m_Ignore drops lines starting with any listed prefix, and m_Require keeps only lines
        /// starting with one of its prefixes; leaving either list null skips that test.
        /// </summary>
        public class LineFilter
        {
            public StartsWith m_StartsWith = new StartsWith();

            public class StartsWith
            {
                public string[] m_Ignore;
                public string[] m_Require;
            }
        }

        /// <summary>
        /// Returns every line with no filtering.
        /// </summary>
        public static string[] Lines( string text )
        {
            LineFilter filter = null;
            return Lines( text, filter );
        }

        /// <summary>
        /// Reads until Peek reports end of text; ReadLine strips the line breaks.
        /// </summary>
        public static string[] Lines( string text, LineFilter filter )
        {
            ArrayList lines = new ArrayList();
            System.IO.StringReader reader = new System.IO.StringReader( text );
            while ( reader.Peek() != -1 )
            {
                bool shouldAdd = true;
                string line = reader.ReadLine();
                if ( filter != null )
                {
                    if ( filter.m_StartsWith.m_Ignore != null )
                    {
                        foreach ( string str in filter.m_StartsWith.m_Ignore )
                        {
                            if ( line.StartsWith( str ) )
                            {
                                shouldAdd = false;
                                break;
                            }
                        }
                    }
                    // The require test runs after the ignore test and overwrites its result, so a
                    // line matching both an ignored and a required prefix is kept. Example: ignore
                    // "TOKEN" with require "TOKENCOST" still keeps "TOKENCOST" lines.
                    if ( filter.m_StartsWith.m_Require != null )
                    {
                        shouldAdd = false;
                        foreach ( string str in filter.m_StartsWith.m_Require )
                        {
                            if ( line.StartsWith( str ) )
                            {
                                shouldAdd = true;
                                break;
                            }
                        }
                    }
                }
                if ( shouldAdd )
                    lines.Add( line );
            }
            return lines.ToArray( typeof( string ) ) as string[];
        }
    }
}
