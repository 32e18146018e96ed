/*
 * Moves a ribbon trail along with headObj every LateUpdate. Its mesh is built through a VertexPool
 * that Start creates on a fresh Mesh. Process moves the trail head and steps a sprite-sheet cell
 * on a timer. During a fade-out countdown it shrinks the trail's length and alpha, then hides the
 * renderer. SetVisible(true) restarts the trail at the head, while SetVisible(false) or an expired
 * SetLifeTime begins the fade.
 */
using UnityEngine;

public class RibbonTrailObject : MonoBehaviour {

    //=========================  Variable ============================

    public Material trailMaterial = null;    
    public Camera mainCam = null;

	public Transform headObj = null;
	public Vector3 headPos = Vector3.zero;

    public int maxElement = 20;
    public float width = 1.0f;

    public VertexPool vertextPool = null;
    public RibbonTrail ribbonTrail = null;

	public int xCellCount = 1;
	public int yCellCount = 1;
	public float changeCellSec = 1.0f/30.0f;
	public Color color = Color.white;

	Renderer rendererRef = null;

	public float trailLength = 15.0f;
	private float curTrailLength = 15.0f;
	float timeAccum = 0.0f;
	int cellIndex = 0;
	float timeToFadeOut = 0;
	public float curTimeToFadeOut = 0;
	bool isBeginToFadeOut = false;
	float lifeTime = 0;
	private float lifeTimeAccum = 0;
	public bool isVisible;

	void Awake ()
	{
		rendererRef = GetComponent<Renderer>();
		// isVisible is still false here, so Process does nothing until SetVisible(true), which
		// also clears the fade flag this call sets.
		SetVisible (false, 0.3f);
	}
	
    void Start () 
    {
        MeshFilter trailMeshFilter = GetComponent<MeshFilter>();
		// A new Mesh per instance keeps each trail's geometry separate from other objects.
		trailMeshFilter.sharedMesh = new Mesh();
		trailMeshFilter.sharedMesh.Clear();
        vertextPool = new VertexPool(trailMeshFilter.sharedMesh, trailMaterial);

		if( mainCam == null )
		{
			// If no object is tagged MainCamera, FindWithTag returns null and GetComponent throws.
			mainCam = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
		}

		// Starts at the head, so a trail made visible before Start doesn't reach back to the origin.
        ribbonTrail = vertextPool.AddRibbonTrail(mainCam, false, null, width, maxElement, trailLength,
            headObj != null ? headObj.position : Vector3.zero, 0, 60.0f);

		rendererRef.material = trailMaterial;
    }

	void Process()
	{
		if( headObj == null )
		{
			return;
		}

		if( !isVisible )
		{
			return;
		}

		float deltaTime = Time.deltaTime;

		timeAccum += deltaTime;
		// The cell wraps at xCellCount*yCellCount, so a 2x2 sheet cycles 0,1,2,3,0 with one step
		// per changeCellSec; any leftover time past the threshold is dropped.
		if( timeAccum >= changeCellSec )
		{
			cellIndex++;
			timeAccum = 0.0f;
			if( cellIndex >= (xCellCount*yCellCount) )
			{
				cellIndex = 0;
			}
		}

		if( isBeginToFadeOut )
		{
			if( curTimeToFadeOut > 0.0f )
			{
				curTimeToFadeOut -= deltaTime;

				// t runs from 1 down to 0: with timeToFadeOut 0.3 and 0.15 left, length is half of
				// trailLength and alpha is 0.5; InverseLerp clamps, so overshooting below zero
				// gives 0.
				float t = Mathf.InverseLerp(0, timeToFadeOut, curTimeToFadeOut);
				curTrailLength = t * trailLength;

				color.a = t;
				// Hides once the countdown reaches zero.
				if( curTimeToFadeOut <= 0.0f )
				{
					rendererRef.enabled = false;
					isVisible = false;
				}
			}
		}
		else
		{
			color.a = 1.0f;
			curTrailLength = trailLength;
		}

		headPos = headObj.position;
		ribbonTrail.SetHeadPosition(headPos);
		ribbonTrail.SetColor(color);
		ribbonTrail.Update(Time.deltaTime);
		ribbonTrail.SetTrailLen (curTrailLength);

		// With xCellCount 4, yCellCount 2 and cellIndex 6, the cell is column 2, row 1, so the UV
		// origin is (0.5, 0.5) and the size is (0.25, 0.5).
		int columns = Mathf.Max (1, xCellCount);
		int xIndex = cellIndex % columns;
		int yIndex = cellIndex / columns;

		ribbonTrail.SetUVCoord(new Vector2( 1.0f/ xCellCount * xIndex, 1.0f / yCellCount * yIndex), 
			                   new Vector2( 1.0f / xCellCount, 1.0f/ yCellCount));
		// life time
		if( lifeTime > 0 && lifeTimeAccum < lifeTime)
		{
			lifeTimeAccum += deltaTime;
			if( lifeTimeAccum >= lifeTime )
			{
				isBeginToFadeOut = true;
			}
		}
	}

    void LateUpdate ()
	{
		Process ();
		vertextPool.LateUpdate();
    }

	public void SetVisible (bool isVisible, float timeToFadeOut = 0.3f)
	{
		if (isVisible)
		{
			GetComponent<Renderer>().enabled = true;
			
			this.isVisible = true;
			isBeginToFadeOut = false;
			curTrailLength = trailLength;
			timeAccum = 0;

			if( headObj == null )
			{
				Debug.LogError("RibbonTrailObject headObj is null");
			}

			// Before Start there is no trail yet; Start makes it at the head.
			if( headObj != null && ribbonTrail != null )
			{
				ribbonTrail.Reset (headObj.position);
			}
		}
		else
		{
			isBeginToFadeOut = true;
			// Without this, a zero countdown would skip the branch in Process that hides the
			// renderer.
			if( timeToFadeOut <= 0.0f )
			{
				timeToFadeOut = 0.01f;
			}
			this.timeToFadeOut = timeToFadeOut;
			curTimeToFadeOut = timeToFadeOut;
		}
	}

	public void SetLifeTime(float lifeTime)
	{
		this.lifeTime = lifeTime;
		// Lifetime expiry fades over 0.1 s; a lifeTime of 0 or less turns the lifetime check off.
		timeToFadeOut = 0.1f;
		lifeTimeAccum = 0;
		curTimeToFadeOut = timeToFadeOut;
	}

	public void SetRibbonMaterial(Material mat)
	{
		trailMaterial = mat;
		rendererRef.material = trailMaterial;
	}
}
