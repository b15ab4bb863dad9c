// Stand-in for Prime31's Android device plugins (EtceteraAndroid, androidLocalNotif): the review prompt, the web view
// and local notifications are recorded here (nothing is shown); a notification gets the next id.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		public static readonly List<(string title, string message)> reviewPrompts = new List<(string title, string message)>();
		public static readonly List<string> webViews = new List<string>();
		public static readonly List<int> cancelledNotifications = new List<int>();

		public static void askForReviewNow(string title, string message, bool isAmazonAppStore)
		{
			reviewPrompts.Add((title, message));
			Debug.Log("Device: review prompt \"" + title + "\"");
		}
		public static void showWebView(string url)
		{
			webViews.Add(url);
			Debug.Log("Device: web view " + url);
		}
		public static void cancelNotification(int notificationId)
		{
			cancelledNotifications.Add(notificationId);
			Debug.Log("Device: notification " + notificationId + " cancelled");
		}
	}

	public static class androidLocalNotif
	{
		public static readonly List<(int id, long secondsFromNow, string text)> notifications = new List<(int id, long secondsFromNow, string text)>();
		private static int lastId;

		public static int setNotification(long secondsFromNow, string text)
		{
			int id = ++lastId;
			notifications.Add((id, secondsFromNow, text));
			Debug.Log("Device: notification " + id + " in " + secondsFromNow + " s: " + text);
			return id;
		}
	}
}
