// Stand-in for the Unity engine (nothing is drawn): Java calls reach nothing (the activity's moveTaskToBack is printed); object results are empty Java objects, others default.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			// The activity's moveTaskToBack: Android shows the home screen; the game stays in memory.
			if (methodName == "moveTaskToBack") Console.WriteLine("Android: moveTaskToBack (the game leaves the screen for the home screen)");
			return Result<ReturnType>();
		}
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return Result<ReturnType>(); }
		public FieldType GetStatic<FieldType>(string fieldName) { return Result<FieldType>(); }
		public void Dispose() { }

		static T Result<T>() { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default(T); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
	}
}
