/*
 * Serializable asset holding an atlas texture, its name and one entry per packed image. Each entry
 * keeps its name, source asset path, pixel and UV rectangles and a trimmed flag, readable through
 * get-only properties.
 */
using UnityEngine;

[System.Serializable]
public class UFTAtlasMetadata : ScriptableObject {

	[SerializeField]
	public UFTAtlasEntryMetadata[] entries = null;
	
	[SerializeField]
	public Texture2D texture = null;
	
	[SerializeField]
	public string atlasName = null;

}

[System.Serializable]
public class UFTAtlasEntryMetadata
{
	[SerializeField]
	public string _name = null;
		
	[SerializeField]
	public string _assetPath = null;

	/// <summary>
	/// Both rectangles stay zero-sized at the origin unless the constructor sets them.
	/// </summary>
	[SerializeField]
	public Rect _pixelRect = new Rect(0,0,0,0);

	[SerializeField]
	public Rect _uvRect = new Rect(0,0,0,0);

	[SerializeField]
	public bool _isTrimmed = false;	
	
	
	public UFTAtlasEntryMetadata(string name, string assetPath, Rect pixelRect, Rect uvRect, bool isTrimmed)
	{
		_name = name;
		_assetPath = assetPath;
		_pixelRect = pixelRect;
		_uvRect = uvRect;
		_isTrimmed = isTrimmed;
	}
		
	
	public string assetPath {
		get {
			return _assetPath;
		}
	}
	
	public bool isTrimmed {
		get {
			return _isTrimmed;
		}
	}
	
	
	public string name {
		get {
			return _name;
		}
	}
	
	
	public Rect pixelRect {
		get {
			return _pixelRect;
		}
	}
	
	
	public Rect uvRect {
		get {
			return _uvRect;
		}
	}
}
