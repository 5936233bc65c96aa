/*
 * Parses tab-separated text, given as a TextAsset or a string, into a static dictionary that maps
 * each line's first cell to the rest of its cells, and answers typed lookups by key and column.
 * One of the Init overloads must run before any lookup, because the dictionary stays null until
 * then. Each Init call replaces the whole table. isReady and WaitUntilReady let coroutines wait
 * for the first Init.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Dravevia
{
	//Load spreadsheet into memory.
	//References are in the form of "KEY"
	//Words are seperated with tabs in the spreadsheet.
	
	public static class ConfigHandler
	{
		private static Dictionary<string, string[]> m_Dictionary = null;
		
		public static bool isReady
		{
			get
			{
				return (m_Dictionary != null);
			}
		}
		
		/// <summary>
		/// A null file falls back to the config text asset in Resources.
		/// </summary>
		public static void Init(TextAsset file)
		{
			m_Dictionary = new Dictionary<string, string[]>();
			
			if (file == null)
			{
				//useful shortcut to eliminate the need to reference a file because of ConfigHandler
				string filename = "config"; 
				file = Resources.Load(filename, typeof(TextAsset)) as TextAsset;
			}
			
			string[] lines = TextUtils.Lines(file.text);
			
			foreach(string line in lines)
			{
				//lazy comments in the text file, but useful behavior :)
				if(line.StartsWith("//"))
				{
					continue;
				}
			
				// Empty cells are removed, so later cells shift left: with two tabs between a key
				// and 5, the values are just 5, at column 0.
				string[] words = line.Split(new char[]{'\t'}, StringSplitOptions.RemoveEmptyEntries);
				int numWords = words.Length;
				// Lines with a key but no value are skipped.
				if(numWords > 1)
				{
				 	// Keys are stored in lower case and every lookup lowercases its key too, so
				 	// matching ignores case.
				 	string key = words[0].ToLower();
					string[] values = new string[numWords - 1];
					
					for(int i=1; i < numWords; ++i)
					{
						values[i - 1] = words[i];
					}

					// On a duplicate key the first line wins and later ones are ignored.
					if (!m_Dictionary.ContainsKey(key))
						m_Dictionary.Add(key, values);
				}
			}
		}
		
		/// <summary>
		/// Same parsing as the TextAsset overload, for text already held in memory.
		/// </summary>
		public static void Init(string filetext)
		{
			m_Dictionary = new Dictionary<string, string[]>();
			
			string[] lines = TextUtils.Lines(filetext);
			
			foreach(string line in lines)
			{
				//lazy comments in the text file, but useful behavior :)
				if(line.StartsWith("//"))
				{
					continue;
				}
			
				string[] words = line.Split(new char[]{'\t'}, StringSplitOptions.RemoveEmptyEntries);
				int numWords = words.Length;
				if(numWords > 1)
				{
				 	string key = words[0].ToLower();
					string[] values = new string[numWords - 1];
					
					for(int i=1; i < numWords; ++i)
					{
						values[i - 1] = words[i];
					}

					if (!m_Dictionary.ContainsKey(key))
						m_Dictionary.Add(key, values);
				}
			}
		}
		
		
		
		public static bool KeyExists(string key)
		{
			key = key.ToLower();
			
			return (m_Dictionary.ContainsKey(key));
		}
		
		//return the string associated with the first instance of the key provided
		public static string GetString(string key)
		{		
			return GetString(key, 0);
		}
		
		//return the string associated with the first instance of the key provided from the column given in index
		public static string GetString(string key, int index)
		{
			if(KeyExists(key))
			{
				key = key.ToLower();
				string[] words = m_Dictionary[key];
				
				return words[index];
			}
			
			// A missing key gives an empty string rather than an error, but a column past the
			// line's last value still throws.
			return string.Empty;
		}
		
		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}
		
		public static int GetInt(string key, int index)
		{
			string str = GetString(key, index);
			int value = 0;
			// A missing key and unparsable text both give 0, so a result of 0 cannot tell them
			// apart.
			int.TryParse(str, out value);
			return value;
		}
		
		public static float GetFloat(string key)
		{
			return GetFloat(key, 0);
		}
		
		public static float GetFloat(string key, int index)
		{
			string str = GetString(key, index);
			float value = 0.0f;
			float.TryParse(str, out value);
			return value;
		}
		
		public static IEnumerator WaitUntilReady()
		{
			while (!isReady)
			{
				yield return null;
			}
		}
	}
}
