/*
 * Remaps a mesh's UVs onto one frame of a texture atlas described by a JSON text asset, then
 * paints every vertex with vertexColor. Awake builds convertedID from the texture name and
 * extraID, runs DoAwake, then SetMeshInfo. With the static check on, SetMeshInfo reuses a mesh
 * already converted under the same ID instead of remapping again. ChangeTexture remaps to a
 * different frame, and subclasses extend the behaviour through the DoAwake, DoStart and
 * DoSetVisible hooks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Process-wide list of converted IDs, each with its converted mesh. Duplicates are ignored, and
/// Clear lets every ID convert again.
/// </summary>
public class TPAtlasMeshConverted
{
	/// <summary>
	/// The lists are parallel: entry i of list_converted names entry i of list_mesh, kept aligned
	/// because SetConverted and Clear always change both.
	/// </summary>
	private static List<string> list_converted = new List<string>();
	private static List<Mesh> list_mesh = new List<Mesh>();

	public static void SetConverted (string texturename, Mesh mesh)
	{
		for (int i = 0; i < list_converted.Count; i++)
		{
			if (list_converted [i].Equals (texturename))
				return;
		}
		list_converted.Add (texturename);
		list_mesh.Add (mesh);
	}

	public static Mesh GetConvertedMesh (string texturename)
	{
		// An unknown name gives IndexOf -1, and the indexer throws, so callers check IsConverted
		// first, as SetMeshInfo does.
		return list_mesh [list_converted.IndexOf (texturename)];
	}

	public static bool IsConverted (string texturename)
	{
		for (int i = 0; i < list_converted.Count; i++)
		{
			if (list_converted [i].Equals (texturename))
				return true;
		}
		return false;
	}

	public static void Clear ()
	{
		list_converted.Clear ();
		list_mesh.Clear ();
	}
}

public class TPAtlasMesh : MonoBehaviour
{
	public string originTextureName = string.Empty;
	public TextAsset tpTxt;
	public string extraID = string.Empty;
	public string convertedID = string.Empty;
	public bool isCheckStaticConverted = true;

	public bool isNoSetUV = false;
	public Color vertexColor = Color.white;

	public float uvX = 0;
	public float uvY = 0;
	public float uvWidth = 0.5f;
	public float uvHeight = 0.5f;
	protected bool isVisible = true;

	public bool IsVisible {
		get {
			return isVisible;
		}
	}

	protected Renderer rendererRef;
	protected Transform transformRef;
	Mesh originMesh;

	public Transform TransformRef {
		get {
			return transformRef;
		}
	}
	public bool debug_isConverted = false;
	/// <summary>
	/// Shared by all instances; counts every remap done by SetMeshInfo, but not those done by
	/// ChangeTexture.
	/// </summary>
	public static int convertedCount = 0;

	void Awake ()
	{
		rendererRef = GetComponent <Renderer>();
		transformRef = transform;
		originMesh = GetComponent <MeshFilter>().sharedMesh;

		if (string.IsNullOrEmpty (convertedID)) {
			if (string.IsNullOrEmpty (extraID)) {
				// Reading MeshFilter.mesh gives this object its own mesh copy, which
				// SetMeshProperty later edits; the ID is originTextureName and extraID joined by
				// an underscore.
				extraID = GetComponent <MeshFilter>().mesh.name;
			}
			convertedID = string.Format ("{0}_{1}", originTextureName, extraID);
		}

		DoAwake ();

		SetMeshInfo ();
	}

	void Start ()
	{
		DoStart ();
	}

	public void SetVisible (bool isVisible)
	{
		if (rendererRef != null) {
			rendererRef.enabled = isVisible;
		}
		DoSetVisible (isVisible);
	}

	void SetMeshInfo ()
	{
		// With the check on, only the first object with a given convertedID rewrites its mesh.
		// Later ones take that converted mesh and return here.
		if (isCheckStaticConverted) {
			if (TPAtlasMeshConverted.IsConverted (convertedID))
			{
				debug_isConverted = false;
				GetComponent <MeshFilter>().sharedMesh = TPAtlasMeshConverted.GetConvertedMesh (convertedID);
				return;
			}
			// The registered mesh is the same object that SetMeshProperty edits below, so later
			// objects receive the remapped UVs.
			TPAtlasMeshConverted.SetConverted (convertedID, GetComponent <MeshFilter>().mesh);
		}
		
		debug_isConverted = true;
		convertedCount++;
		
		SetUV ();
		SetMeshProperty ();
	}

	void SetUV ()
	{
		// Frame coordinates are in pixels from the top-left: in a 512x256 texture, a frame at
		// x=128, y=64 of size 64x32 gives uvWidth 0.125, uvHeight 0.125, uvX 0.25, and uvY = 1 -
		// (0.125 + 0.25) = 0.625.
		JsonData tpData = JsonMapper.ToObject (tpTxt.text);

		float texture_width = 0;
		float texture_height = 0;
		float img_origin_x = 0;
		float img_origin_y = 0;
		float img_width = 0;
		float img_height = 0;

		float.TryParse (tpData ["meta"] ["size"] ["w"].ToString (), out texture_width);
		float.TryParse (tpData ["meta"] ["size"] ["h"].ToString (), out texture_height);
		float.TryParse (tpData ["frames"] [originTextureName] ["frame"] ["x"].ToString (), out img_origin_x);
		float.TryParse (tpData ["frames"] [originTextureName] ["frame"] ["y"].ToString (), out img_origin_y);
		float.TryParse (tpData ["frames"] [originTextureName] ["frame"] ["w"].ToString (), out img_width);
		float.TryParse (tpData ["frames"] [originTextureName] ["frame"] ["h"].ToString (), out img_height);

		uvWidth = img_width / texture_width;
		uvHeight = img_height / texture_height;

		uvX = img_origin_x / texture_width;
		uvY = 1.0f - (uvHeight + img_origin_y / texture_height);
	}

	public void ChangeTexture (string textureName)
	{
		originTextureName = textureName;
		// Remaps a new instance of the mesh this object started with, not the converted one.
		GetComponent <MeshFilter>().sharedMesh = originMesh;
		SetUV ();
		SetMeshProperty ();
	}

	void SetMeshProperty ()
	{
		Mesh mesh = GetComponent <MeshFilter>().mesh;
		
		if (mesh == null) {
			Debug.LogError ("SetMeshUV() : mesh is null");
		}
		
		Vector3[] vertices = mesh.vertices;
		Vector2[] uv = mesh.uv;
		// Any existing vertex colors are replaced; every vertex gets vertexColor.
		Color32[] colors = new Color32[vertices.Length];
		
		// With the example frame, a UV of (1,1) becomes (0.375, 0.75); isNoSetUV instead moves
		// every UV to the frame origin.
		for (int i = 0; i < uv.Length; i++) {
			if (isNoSetUV) {
				uv [i].x = uvX;
				uv [i].y = uvY;
			} else {
				uv [i].x = uv [i].x * uvWidth + uvX;
				uv [i].y = uv [i].y * uvHeight + uvY;
			}
		}
		
		for (int i = 0; i < colors.Length; i++) {
			colors [i] = vertexColor;
		}
		
		mesh.uv = uv;
		mesh.colors32 = colors;
	}

	void Update ()
	{
	
	}

	protected virtual void DoAwake ()
	{
	}

	protected virtual void DoStart ()
	{
		
	}

	protected virtual void DoSetVisible (bool isVisible)
	{
	}
}
