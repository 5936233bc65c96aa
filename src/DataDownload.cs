using System.Collections;

/// <summary>
/// No data server exists for this game and none is named in the code, so the download reads the
/// data files in the bundle into Data; isLive would only have chosen the server.
/// </summary>
public class DataDownload
{
	public static DataDownload instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new DataDownload();
			}
			return _instance;
		}
	}

	static DataDownload _instance;

	static readonly string[] files = { "TGtext", "config", "WBMJ_Puzzle", "WBMJ_Achievements" };

	bool m_Completed;

	public void BeginDownload(bool isLive)
	{
		m_Completed = false;
		foreach (string name in files)
		{
			Data.instance.Load(name);
		}
		m_Completed = true;
	}

	public IEnumerator WaitUntilCompleted()
	{
		while (!m_Completed)
		{
			yield return null;
		}
	}
}
