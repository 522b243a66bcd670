// Stand-in for Unity's engine (UnityEngine), which no registry serves: its objects, components and
// player loop, only as far as the game's scripts and the example that plays the engine's part use them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {
	public virtual string name { get; set; }
	public static implicit operator bool (Object o) => o != null;
	public override string ToString () => name;
}

public sealed class GameObject : Object {
	public string tag = "Untagged";
	bool active = true;
	internal readonly List<Component> components = new List<Component> ();
	public Transform transform { get; }
	public GameObject (string name) {
		this.name = name;
		transform = AddComponent<Transform> ();
		Player.objects.Add (this);
	}
	public T AddComponent<T> () where T : Component, new () {
		var component = new T { gameObject = this };
		components.Add (component);
		return component;
	}
	public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();
	public bool activeSelf => active;
	public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
	public void SetActive (bool value) => active = value;
	public Animation animation => GetComponent<Animation> ();
	public static GameObject Find (string name) => Player.objects.Find (g => g.activeInHierarchy && g.name == name);
	public static GameObject FindGameObjectWithTag (string tag) => Player.objects.Find (g => g.activeInHierarchy && g.tag == tag);
	// Like the engine, an inactive object gets no message.
	public void SendMessage (string methodName) {
		if (activeInHierarchy)
			foreach (var component in components.ToList ())
				Player.Send (component, methodName);
	}
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public override string name { get => gameObject.name; set => gameObject.name = value; }
	public Transform transform => gameObject.transform;
	public string tag => gameObject.tag;
	public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();
	// This object's own component first, then its children's, depth first.
	public T[] GetComponentsInChildren<T> () where T : Component =>
		new[] { GetComponent<T> () }.Concat (transform.children.SelectMany (c => c.GetComponentsInChildren<T> ())).Where (c => c != null).ToArray ();
}

public class MonoBehaviour : Component {
	internal readonly HashSet<string> called = new HashSet<string> ();
}

public class Transform : Component {
	Transform parentTransform;
	internal readonly List<Transform> children = new List<Transform> ();
	public Vector3 localPosition;
	public Quaternion localRotation = Quaternion.identity;
	public Transform parent {
		get => parentTransform;
		set {
			parentTransform?.children.Remove (this);
			parentTransform = value;
			value?.children.Add (this);
		}
	}
	public Vector3 position {
		get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
		set => localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position);
	}
	public Quaternion rotation {
		get => parent == null ? localRotation : parent.rotation * localRotation;
		set => localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value;
	}
	public Vector3 forward => rotation * Vector3.forward;
	public int childCount => children.Count;
	public Transform GetChild (int index) => children [index];
	public void Rotate (float xAngle, float yAngle, float zAngle) => localRotation *= Quaternion.Euler (xAngle, yAngle, zAngle);
	public Vector3 TransformDirection (Vector3 direction) => rotation * direction;
}

public class Camera : Component {
	public static Camera main => GameObject.FindGameObjectWithTag ("MainCamera")?.GetComponent<Camera> ();
	// Orthographic: one world unit a screen unit, across the camera's view.
	public Ray ScreenPointToRay (Vector3 position) => new Ray (transform.position + transform.rotation * new Vector3 (position.x, position.y, 0), transform.forward);
}

// A sphere around its object's position.
public class Collider : Component { public float radius; }
public class Rigidbody : Component { public bool isKinematic; }
public class TextMesh : Component { public string text; }
public class ParticleAnimator : Component { public float sizeGrow; }

public class AudioSource : Component {
	public bool isPlaying;
	public void Play () => isPlaying = true;
	public void Stop () => isPlaying = false;
}

public class Animation : Component {
	public string playing;
	public void Play (string animation) => playing = animation;
}

public sealed class ExecuteInEditMode : Attribute { }

/// <summary>
/// The engine's player loop: the loaded scene's objects, and one frame: Awake, then Start, then
/// Update, for the scripts of active objects in the order they were added.
/// </summary>
public static class Player {
	public static readonly List<GameObject> objects = new List<GameObject> ();
	public static bool running;
	public static void Load () {
		objects.Clear ();
		Input.Reset ();
		running = true;
	}
	public static void Frame () {
		var scripts = objects.SelectMany (g => g.components).OfType<MonoBehaviour> ().ToList ();
		foreach (var step in new[] { "Awake", "Start", "Update" })
			foreach (var script in scripts)
				if (script.gameObject.activeInHierarchy && (step == "Update" ? script.called.Contains ("Start") : script.called.Add (step)))
					Send (script, step);
		Input.EndFrame ();
	}
	// Like the engine, a script's exception is logged and the frame goes on.
	internal static void Send (Component target, string methodName) {
		try {
			target.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (target, null);
		} catch (Exception e) {
			Console.WriteLine ("Exception: " + (e.InnerException ?? e).Message);
		}
	}
}
