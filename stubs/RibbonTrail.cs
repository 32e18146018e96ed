// Stand-in for the trail effect plug-in (VertexPool, RibbonTrail): a small working replacement.
// A trail keeps its head positions, up to maxElement and the trail length, and the pool writes
// them into its mesh as a quad strip of the trail's width, colour and UV rectangle.
using System.Collections.Generic;
using UnityEngine;

public class RibbonTrail
{
	readonly float width;
	readonly int maxElement;
	readonly float interval;
	readonly List<Vector3> elements = new List<Vector3>();
	float trailLen;
	float elapsed;
	Vector3 head;
	Color color = Color.white;
	Vector2 uvLowerLeft = Vector2.zero;
	Vector2 uvDimensions = new Vector2(1f, 1f);

	public RibbonTrail(float width, int maxElement, float len, Vector3 pos, float maxFps)
	{
		this.width = width;
		this.maxElement = maxElement;
		trailLen = len;
		interval = 1f / maxFps;
		Reset(pos);
	}

	public void Reset(Vector3 pos)
	{
		head = pos;
		elapsed = 0f;
		elements.Clear();
		elements.Add(pos);
	}

	public void SetHeadPosition(Vector3 pos) { head = pos; }
	public void SetColor(Color color) { this.color = color; }
	public void SetTrailLen(float len) { trailLen = len; }

	public void SetUVCoord(Vector2 lowerLeft, Vector2 dimensions)
	{
		uvLowerLeft = lowerLeft;
		uvDimensions = dimensions;
	}

	/// <summary>
	/// Moves the head, adds an element at most maxFps times a second, and drops the elements past
	/// maxElement or past the trail length.
	/// </summary>
	public void Update(float deltaTime)
	{
		elapsed += deltaTime;
		if (elapsed >= interval)
		{
			elapsed = 0f;
			elements.Insert(0, head);
		}
		else
		{
			elements[0] = head;
		}

		float length = 0f;
		for (int i = 1; i < elements.Count; ++i)
		{
			Vector3 d = elements[i] - elements[i - 1];
			length += (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
			if (i >= maxElement || length > trailLen)
			{
				elements.RemoveRange(i, elements.Count - i);
				break;
			}
		}
	}

	internal void Write(List<Vector3> vertices, List<Vector2> uv, List<Color32> colors, List<int> triangles)
	{
		int count = elements.Count;
		for (int i = 0; i < count; ++i)
		{
			int first = vertices.Count;
			float u = uvLowerLeft.x + uvDimensions.x * (count > 1 ? (float)i / (count - 1) : 0f);
			vertices.Add(elements[i] + new Vector3(-width * 0.5f, 0f, 0f));
			vertices.Add(elements[i] + new Vector3(width * 0.5f, 0f, 0f));
			uv.Add(new Vector2(u, uvLowerLeft.y));
			uv.Add(new Vector2(u, uvLowerLeft.y + uvDimensions.y));
			colors.Add(color);
			colors.Add(color);
			if (i > 0)
				triangles.AddRange(new[] { first - 2, first, first - 1, first - 1, first, first + 1 });
		}
	}
}

public class VertexPool
{
	readonly Mesh mesh;
	readonly List<RibbonTrail> trails = new List<RibbonTrail>();

	public VertexPool(Mesh mesh, Material material)
	{
		this.mesh = mesh;
	}

	public RibbonTrail AddRibbonTrail(Camera camera, bool useFaceObject, Transform faceObject, float width, int maxElement, float len, Vector3 pos, int stretchType, float maxFps)
	{
		RibbonTrail trail = new RibbonTrail(width, maxElement, len, pos, maxFps);
		trails.Add(trail);
		return trail;
	}

	public void LateUpdate()
	{
		List<Vector3> vertices = new List<Vector3>();
		List<Vector2> uv = new List<Vector2>();
		List<Color32> colors = new List<Color32>();
		List<int> triangles = new List<int>();
		foreach (RibbonTrail trail in trails)
			trail.Write(vertices, uv, colors, triangles);

		mesh.Clear();
		mesh.vertices = vertices.ToArray();
		mesh.uv = uv.ToArray();
		mesh.colors32 = colors.ToArray();
		mesh.triangles = triangles.ToArray();
	}
}
