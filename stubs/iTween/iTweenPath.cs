// Stands in for the iTweenPath script (iTween's path tool): a named list of nodes (world positions) placed in the scene.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>() { Vector3.zero, Vector3.zero };

	/// <summary>The nodes of the active path of that name in the scene (names compared without case, as iTweenPath's table);
	/// null, with a log line, when there is none.</summary>
	public static Vector3[] GetPath(string requestedName)
	{
		foreach (iTweenPath path in FindObjectsOfType(typeof(iTweenPath)))
			if (path.isActiveAndEnabled && string.Equals(path.pathName, requestedName, System.StringComparison.OrdinalIgnoreCase))
				return path.nodes.ToArray();
		Debug.Log("No path with that name (" + requestedName.ToLower() + ") exists! Are you sure you wrote it correctly?");
		return null;
	}
}
