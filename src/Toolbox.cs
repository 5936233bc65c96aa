using System;
using System.Collections.Generic;
using UnityEngine;

public static class Toolbox
{
	public static class Try
	{
		/// <summary>
		/// Reads list[index] and logs, under the tag, an ArgumentOutOfRangeException it throws, as an
		/// error when asError is set, otherwise as a plain message. The exception is not passed on.
		/// </summary>
		public static void CatchArgumentOutOfRangeException<T>(string tag, IList<T> list, int index, bool asError)
		{
			try
			{
				T item = list[index];
			}
			catch (ArgumentOutOfRangeException e)
			{
				string message = "Toolbox.Try " + tag + ": index " + index + " of " + list.Count + ": " + e.Message;
				if (asError)
				{
					Debug.LogError(message);
				}
				else
				{
					Debug.Log(message);
				}
			}
		}
	}
}
