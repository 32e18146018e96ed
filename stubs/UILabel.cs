// Stand-in for NGUI's UILabel widget (outside code): a component holding the text it shows.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
}
