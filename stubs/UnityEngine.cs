// Stand-in for the Unity engine on an Android phone, with only what src/ and example/ use.
// AndroidJavaObject stands in for the phone and its Java plugins (ads, billing, Play Games sign-in,
// notification scheduler): each call is written as one line to standard output and answers a default
// value, or an object standing for the Java object asked for, under the same Java class name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public enum RuntimePlatform {
		OSXEditor,
		WindowsEditor,
		Android
	}

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.Android;
	}

	public static class Debug {
		public static void Log(object message){
			Console.WriteLine(message);
		}
	}

	public struct Vector2 {
	}

	public class Transform {
		public string name;
	}

	public class MonoBehaviour {
		public Transform transform;
	}

	public class GameObject {
		static readonly List<GameObject> scene = new List<GameObject>();
		readonly List<MonoBehaviour> components = new List<MonoBehaviour>();
		readonly Transform transform = new Transform();

		public GameObject(string name){
			transform.name = name;
			scene.Add(this);
		}

		public T AddComponent<T>() where T : MonoBehaviour, new() {
			T component = new T { transform = transform };
			components.Add(component);
			return component;
		}

		// The newest object of that name, as a scene loaded later replaces the one before.
		public static GameObject Find(string name){
			return scene.LastOrDefault(gameObject => gameObject.transform.name == name);
		}

		public void SendMessage(string methodName){
			SendMessage(methodName, null);
		}

		public void SendMessage(string methodName, object value){
			foreach (MonoBehaviour component in components) {
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				// A component without the method is skipped silently here, unlike Unity, which by
				// default logs an error when nothing receives the message.
				if (method == null) {
					continue;
				}
				object[] arguments = method.GetParameters()
					.Select(parameter => value == null ? null : Convert.ChangeType(value, parameter.ParameterType, CultureInfo.InvariantCulture))
					.ToArray();
				method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
			}
		}
	}

	public class AndroidJavaObject {
		readonly string className;

		public AndroidJavaObject(string className){
			this.className = className;
		}

		public void Call(string methodName, params object[] args){
			Write(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args){
			return Answer<T>(methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args){
			return Answer<T>(methodName, args);
		}

		public T GetStatic<T>(string fieldName){
			return Answer<T>(fieldName, null);
		}

		T Answer<T>(string memberName, object[] args){
			Write(memberName, args);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className) : default(T);
		}

		void Write(string memberName, object[] args){
			string call = args == null ? memberName : memberName + "(" + string.Join(", ", args.Select(Format)) + ")";
			Console.WriteLine("[Java] " + className + "." + call);
		}

		static string Format(object arg){
			switch (arg) {
				case string text: return "\"" + text + "\"";
				case bool flag: return flag ? "true" : "false";
				case AndroidJavaObject javaObject: return javaObject.className;
				default: return Convert.ToString(arg, CultureInfo.InvariantCulture);
			}
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className){
		}
	}
}
