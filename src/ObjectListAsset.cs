using UnityEngine;

/// <summary>
/// A list of assets set up in the scene, looked up by name.
/// </summary>
public class ObjectListAsset : ScriptableObject
{
	public Object[] objects;

	/// <summary>
	/// Returns the first object with this name, or null when none has it.
	/// </summary>
	public T GetObject<T>(string name) where T : Object
	{
		for (int i = 0; i < objects.Length; i++)
		{
			if (objects[i].name == name)
			{
				return objects[i] as T;
			}
		}
		return null;
	}
}
