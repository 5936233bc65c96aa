// Stand-in for the help desk wrapper: there are no unread notices, and the FAQs close on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
	public class HS
	{
		public static HS Instance { get; } = new HS();

		public int GetLocalUnreadNotificationCount()
		{
			return 0;
		}

		public void ShowFAQs(Dictionary<string, object> config, Action onClosed)
		{
			Debug.Log("Help desk: FAQs for " + string.Join(", ", config.Keys));
			Later.Run(() =>
			{
				if (onClosed != null)
					onClosed();
			});
		}
	}
}
