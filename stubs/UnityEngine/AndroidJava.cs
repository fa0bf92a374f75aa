// Stands in for Unity's Java bridge (AndroidJavaObject/AndroidJavaClass): calls on the current activity go to the Phone stand-in.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly Func<string, string, object> answer;

		internal AndroidJavaObject(Func<string, string, object> answer) { this.answer = answer; }

		public void Call(string methodName, params object[] args) { Invoke(methodName, args); }

		public ReturnType Call<ReturnType>(string methodName, params object[] args) { return (ReturnType)Invoke(methodName, args); }

		object Invoke(string methodName, object[] args)
		{
			if (answer == null) throw new Exception("No Java method " + methodName);
			// Only the first argument reaches the answer, as text; Unity hands every argument on
			// to Java.
			return answer(methodName, args.Length > 0 ? Convert.ToString(args[0]) : "");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaClass(string className) : base(null) { this.className = className; }

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity") return (FieldType)(object)Phone.Activity;
			throw new Exception("No static field " + fieldName + " in " + className);
		}
	}
}
