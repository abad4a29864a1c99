// Stand-in for the Android device as Unity reaches it (AndroidJavaClass/AndroidJavaObject): calls are recorded,
// objects a call gives are stand-ins too, and fields read with Get<T> are values a test sets (default 0).
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public static readonly List<string> Calls = new List<string>();
		public static readonly Dictionary<string, object> Fields = new Dictionary<string, object>();

		internal readonly string className;

		public AndroidJavaObject(string className) { this.className = className; Calls.Add("new " + className); }

		internal static void Reset() { Calls.Clear(); Fields.Clear(); }

		public void Call(string methodName, params object[] args) { Calls.Add(className + "." + methodName); }

		public T Call<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			return (T)(object)new AndroidJavaObject(className + "." + methodName + "()");
		}

		public T Get<T>(string fieldName)
		{
			object v;
			return Fields.TryGetValue(fieldName, out v) ? (T)v : default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }

		public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(className + "." + fieldName); }
	}
}
