// Does the Unity engine's part: builds the scene, runs Awake, OnEnable and Start, then hands each
// line of standard input, "Object Method [argument]", on as a button press or a plugin's reply.
using System;
using UnityEngine;

public static class Scene {

	//args: IAPPlugin's Base64Key, then sku:Type for each product
	public static void Load(string[] args){
		GameObject[] objects = {
			new GameObject ("GooglePlugin"),
			new GameObject ("IAPPlugin"),
			new GameObject ("GooglePlayCenterWrapper"),
			new GameObject ("NotificationReceiver")
		};
		objects[0].AddComponent<GooglePlugin> ();
		IAPPlugin store = objects[1].AddComponent<IAPPlugin> ();
		objects[2].AddComponent<GooglePlayCenterWrapper> ();
		objects[3].AddComponent<NotificationReceiver> ();

		if (args.Length > 0) {
			store.Base64Key = args[0];
		}
		for (int i = 1; i < args.Length; i++) {
			string[] product = args[i].Split (':');
			store.skuList.Add (product[0]);
			// A product without ':' or with a type name that is not in PurchaseTypeEnum throws
			// here and stops the load.
			store.purchaseType.Add (Enum.Parse<IAPPlugin.PurchaseTypeEnum> (product[1]));
		}

		foreach (GameObject gameObject in objects) {
			gameObject.SendMessage ("Awake");
			gameObject.SendMessage ("OnEnable");
		}
		// Every object gets Awake and OnEnable before any gets Start, so one Start can use what
		// another object's Awake set up.
		foreach (GameObject gameObject in objects) {
			gameObject.SendMessage ("Start");
		}
	}

	public static void Send(string line){
		// At most three words: the object, the method, and the rest of the line as one argument,
		// so "A B x y" passes "x y".
		string[] words = line.Split (' ', 3, StringSplitOptions.RemoveEmptyEntries);
		GameObject target = words.Length > 1 ? GameObject.Find (words[0]) : null;
		if (target == null) {
			Debug.Log ("*** Scene *** no object for: " + line);
			return;
		}
		if (words.Length > 2) {
			target.SendMessage (words[1], words[2]);
		} else {
			target.SendMessage (words[1]);
		}
	}

	static void Main(string[] args){
		Load (args);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			try {
				Send (line);
			} catch (Exception e) {
				Debug.Log ("*** Scene *** " + line + ": " + e.Message);
			}
		}
	}
}
