/*
 * Empty MonoBehaviour declaring no fields or methods of its own.
 */
using UnityEngine;

namespace Syrorex.Common
{
public class CheckOnEnable : MonoBehaviour {

	
}
}
