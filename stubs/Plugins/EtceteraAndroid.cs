// Stand-in for Prime31's Etcetera Android plugin: toasts and notifications are printed, nothing is shown.
namespace Prime31
{
	public static class EtceteraAndroid
	{
		static int lastNotificationId;

		public static void showToast(string text, bool useShortDuration)
		{
			System.Console.WriteLine("Toast: " + text);
		}

		public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData, int requestCode = -1)
		{
			System.Console.WriteLine("Notification in " + secondsFromNow + " s: " + subtitle);
			return ++lastNotificationId;
		}

		public static void cancelNotification(int notificationId)
		{
			System.Console.WriteLine("Notification cancelled: " + notificationId);
		}
	}
}
