// Replacement for the iTweenPath add-on: a named path of nodes, found by name.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	// The nodes of the enabled path of that name, or null.
	public static Vector3[] GetPath(string requestedName)
	{
		foreach (iTweenPath path in FindObjectsOfType(typeof(iTweenPath)))
			if (path.enabled && path.pathName == requestedName) return path.nodes.ToArray();
		return null;
	}
}
