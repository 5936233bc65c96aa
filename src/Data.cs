using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's data files by name, as DataDownload loaded them.
/// </summary>
public class Data
{
	public static Data instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new Data();
			}
			return _instance;
		}
	}

	static Data _instance;

	Dictionary<string, string> m_Texts = new Dictionary<string, string>();

	public void Load(string name)
	{
		TextAsset file = (TextAsset)Resources.Load(name, typeof(TextAsset));
		m_Texts[name] = file.text;
	}

	public string GetText(string name)
	{
		// Without a download (Boot.devSkipDownload) the copy in the bundle is read.
		if (!m_Texts.ContainsKey(name))
		{
			Load(name);
		}
		return m_Texts[name];
	}

	/// <summary>
	/// The bundled data is that of this build, so the build's version is reported.
	/// </summary>
	public string GetVersion()
	{
		return "Version number: " + typeof(Data).Assembly.GetName().Version.ToString(3);
	}
}
