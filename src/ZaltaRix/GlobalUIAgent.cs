/*
 * Holds the global UI agent, which registers itself as instance in Awake. Both OpenUnlockPanel
 * overloads only set the text of the first UILabel among its children.
 */
using UnityEngine;

namespace ZaltaRix
{
	public class GlobalUIAgent : MonoBehaviour
	{
		public static GlobalUIAgent instance { get; private set; }

		/// <summary>
		/// True while the connecting panel is up.
		/// </summary>
		public bool on_connecting = false;

		UILabel unlockLabel;

		void Awake()
		{
			instance = this;
			unlockLabel = GetComponentInChildren<UILabel>();
		}

		public void OpenUnlockPanel(UnlockMemberInfo info)
		{
			unlockLabel.text = string.Format("{0} {1}", info.unlock_member_type, info.unlock_member_id);
		}

		public void OpenUnlockPanel(string message)
		{
			unlockLabel.text = message;
		}
	}
}
