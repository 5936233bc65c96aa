// Stand-in for the install-attribution wrapper: it only logs.
using UnityEngine;

namespace Common
{
	public class AF
	{
		public static AF Instance { get; } = new AF();

		public void Init(bool isLive, bool hasDevKey)
		{
			Debug.Log("Attribution: init " + isLive + " " + hasDevKey);
		}
	}
}
