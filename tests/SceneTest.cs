using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Makes and wires objects as a scene would, on a cleared host.
public abstract class SceneTest
{
	protected SceneTest()
	{
		Host.Clear();
		GameManager.Instance.characterID = 0;
		GameManager.Instance.isMute = false;
	}

	protected static GameObject Obj(string name, float x = 0, float y = 0, bool active = true, GameObject parent = null)
	{
		var made = new GameObject(name);
		made.AddComponent<BoxCollider>();
		made.transform.SetParent(parent?.transform);
		made.transform.localPosition = new Vector3(x, y, 0);
		made.SetActive(active);
		return made;
	}

	// The script on an object at (x, y) with a collider, a pulse, a mesh and a silent sound; each of its
	// GameObject fields is a new object of the field's name, hidden where named.
	protected static T Script<T>(float x = 0, float y = 0, params string[] hidden) where T : MonoBehaviour, new()
	{
		var tool = Obj(typeof(T).Name, x, y);
		tool.AddComponent<ScaleTo>();
		tool.AddComponent<MeshRenderer>();
		tool.AddComponent<AudioSource>().enabled = false;
		var script = tool.AddComponent<T>();
		foreach (var field in typeof(T).GetFields().Where(f => f.FieldType == typeof(GameObject)))
			field.SetValue(script, Obj(field.Name, active: !hidden.Contains(field.Name)));
		return script;
	}

	protected static GameObject[] Kids(GameObject parent, int count, bool active = true)
	{
		return Enumerable.Range(0, count).Select(i => Obj(parent.name + i, i, 0, active, parent)).ToArray();
	}

	protected static void Tip(GameObject tip, Component tool) { tip.transform.SetParent(tool.transform); }

	// Presses the tool, drags it to the point for a frame and lets go.
	protected static void Drag(Component tool, float x, float y)
	{
		Assert.True(Host.Press(tool.gameObject));
		Host.Move(new Vector3(x, y, 0));
		Host.Frame();
		Host.Release();
	}

	// Drops the tool away from its target: it goes back to its tray at (x, y), pulsing again, the pointer hidden.
	protected static void Miss(Component tool, float x, float y, GameObject pointer)
	{
		Drag(tool, -4, 3);
		Host.Run(0.3f);
		At(x, y, tool.gameObject);
		Assert.True(tool.GetComponent<ScaleTo>().enabled);
		Assert.False(pointer.activeSelf);
	}

	protected static void At(float x, float y, GameObject moved)
	{
		Assert.Equal(x, moved.transform.position.x, 3);
		Assert.Equal(y, moved.transform.position.y, 3);
	}

	protected static bool Gone(GameObject made) { return made.GetComponent<Transform>() == null; }

	protected static bool On(GameObject made) { return made.GetComponent<AudioSource>().enabled; }
}
