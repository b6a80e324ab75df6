// Stand-in for the Unity engine: the Android JNI classes; off Android they do nothing and return defaults.
#pragma warning disable CS8981 // jvalue is the engine's own name
using System;

namespace UnityEngine
{
	public struct jvalue
	{
		public bool z;
		public sbyte b;
		public char c;
		public short s;
		public int i;
		public long j;
		public float f;
		public double d;
		public IntPtr l;
	}

	public static class AndroidJNI
	{
		public static IntPtr FindClass(string name) { return IntPtr.Zero; }
		public static IntPtr NewGlobalRef(IntPtr obj) { return IntPtr.Zero; }
		public static void DeleteGlobalRef(IntPtr obj) { }
		public static void DeleteLocalRef(IntPtr obj) { }
		public static IntPtr GetStaticMethodID(IntPtr clazz, string name, string sig) { return IntPtr.Zero; }
		public static IntPtr NewStringUTF(string bytes) { return IntPtr.Zero; }
		public static void CallStaticVoidMethod(IntPtr clazz, IntPtr methodID, jvalue[] args) { }
	}

	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args)
		{
		}

		public void Call(string methodName, params object[] args)
		{
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			return Blank<ReturnType>();
		}

		public void CallStatic(string methodName, params object[] args)
		{
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			return Blank<ReturnType>();
		}

		public FieldType Get<FieldType>(string fieldName)
		{
			return Blank<FieldType>();
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return Blank<FieldType>();
		}

		/// <summary>
		/// Frees nothing here, while Unity's Dispose frees the Java reference the object holds.
		/// </summary>
		public void Dispose()
		{
		}

		// A Java object handed back is a blank one whose calls do nothing; other values are their defaults.
		private static T Blank<T>()
		{
			// A Java object handed back is always a new blank one and never null; in Unity a Java
			// call that returns null gives null.
			if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)))
			{
				return (T)(object)new AndroidJavaObject(typeof(T).Name);
			}
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
