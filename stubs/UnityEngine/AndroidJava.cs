// Stand-in for UnityEngine's Android bridge (AndroidJavaClass, AndroidJavaObject): the one Java object is the activity stand-in in stubs/Android.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		internal AndroidJavaObject ()
		{
		}

		public void Call (string methodName, params object[] args)
		{
			AndroidActivity.Call (methodName, args);
		}

		/// <summary>
		/// No activity method returns a value, so the answer is always the type's default.
		/// </summary>
		public ReturnType Call<ReturnType> (string methodName, params object[] args)
		{
			AndroidActivity.Call (methodName, args);
			return default (ReturnType);
		}
	}

	public class AndroidJavaClass
	{
		readonly string m_ClassName;

		public AndroidJavaClass (string className)
		{
			m_ClassName = className;
		}

		/// <summary>
		/// Only UnityPlayer.currentActivity exists.
		/// </summary>
		public FieldType GetStatic<FieldType> (string fieldName)
		{
			if (m_ClassName != "com.unity3d.player.UnityPlayer" || fieldName != "currentActivity") {
				throw new MissingFieldException (m_ClassName, fieldName);
			}
			return (FieldType)(object)new AndroidJavaObject ();
		}
	}
}
