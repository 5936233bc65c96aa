// Shared by the SDK stand-ins: their answers arrive on a later frame, as the real SDKs' do.
using System;
using System.Collections;
using UnityEngine;

class Later : MonoBehaviour
{
	static Later runner;

	public static void Run(Action answer)
	{
		if (runner == null)
		{
			runner = new GameObject("SDK stand-ins").AddComponent<Later>();
			DontDestroyOnLoad(runner.gameObject);
		}
		runner.StartCoroutine(NextFrame(answer));
	}

	static IEnumerator NextFrame(Action answer)
	{
		yield return null;
		answer();
	}
}
