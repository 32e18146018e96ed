using UnityEngine;

namespace ZaltaRix
{
	public class PacketTest : PacketBehaviour
	{
		#region Constant
		
		#endregion // Constant

		#region Enum
		
		#endregion // Enum

		#region Variables

		#endregion // Variables

		#region Methods
		// Use this for initialization
		void Awake()
		{
			
		}

		// Use this for initialization
		void Start()
		{
		
		}
	
		// Update is called once per frame
		void Update()
		{
		
		}
		
		/// <summary>
		/// Send has an empty body: nothing is sent and the GameObject is left in place.
		/// </summary>
		public void Send()
		{
		}	
		#endregion // Methods
	}
}
