/*
 * A test scene driver that picks one actor to preview animations on. Start looks for a
 * SoccerPlayer first and uses an Npc only if no SoccerPlayer is found. Either way it sets
 * InGameCalc.PlayerRunSpeed to 7 and switches the actor into operation. LateUpdate keeps the
 * follow camera tied to the player's position. OnGUI draws a column of buttons, each of which
 * triggers one animation state on whichever actor was set.
 */
using UnityEngine;
using Syrorex.Common;

public class Fx_Test_Main : MonoBehaviour
{
	public SoccerPlayer player;
	public Npc npc;
	public AnimationEventScriptableObject aniScptObj;
	public Camera camera_player_follow;

	Transform transformRef;

	// Use this for initialization
	void Start()
	{
		transformRef = transform;

		SoccerPlayer p = FindObjectOfType<SoccerPlayer>();
		Npc n = FindObjectOfType<Npc>();
		
		// The SoccerPlayer takes priority, and the Npc branch runs only when FindObjectOfType
		// finds no SoccerPlayer.
		if(p != null)
		{
			player = p;
			
			InGameCalc.PlayerRunSpeed = 7f;
			// The player faces yaw 0. The Npc below is turned 180 degrees about Y, so it faces the
			// other way.
			player.TransformRef.eulerAngles = new Vector3(0f, 0f, 0f);
			player.SetOperation(true);
			player.SetActionFlow(ACTION_FLOW.INGAME);
			player.ChangeAniState("run", true, false);
		}
		else if(n != null)
		{
			npc = n;
			
			InGameCalc.PlayerRunSpeed = 7f;
			npc.TransformRef.eulerAngles = new Vector3(0f, 180f, 0f);
			npc.SetOperation(true);
			npc.SetNpcAction(NPC_ACTION_TYPE.NORMAL);
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		if( Input.GetKeyDown(KeyCode.Q) )
		{
		}
	}
	
	void LateUpdate()
	{
		if(player != null)
		{
			Vector3 pos = player.transform.position;
			// The camera is placed 4.2 above and 7 behind in z, so a player at (1, 0, 10) gives
			// the point (1, 4.2, 3). This runs in LateUpdate so it follows the player's movement
			// made earlier in the same frame.
			GuUtil.XYZ(camera_player_follow.transform, pos.x, pos.y + 4.2f, pos.z - 7f);
		}
	}
	
	void OnGUI()
	{
		// If a player is set, only the player buttons are drawn, even when an npc is also
		// assigned.
		if(player != null)
		{
			if( GUILayout.Button("Run", GUILayout.Width(200f)))
			{
				player.ChangeAniState("run", true, false);
			}
			
			if( GUILayout.Button("Shoot", GUILayout.Width(200f)))
			{
				// Shoot is the only button that passes true as the third argument to
				// ChangeAniState.
				player.ChangeAniState("shoot", true, true);
			}
			
			if( GUILayout.Button("Attack", GUILayout.Width(200f)))
			{
				player.ChangeAniState("attack", true, false);
			}
			
			if( GUILayout.Button("Attack Item", GUILayout.Width(200f)))
			{
				player.ChangeAniState("attack_item", true, false);
			}
			
			if( GUILayout.Button("Pilsal Shoot", GUILayout.Width(200f)))
			{
				player.ChangeAniState("ultra", true, false);
			}
			
			if( GUILayout.Button("Tumble", GUILayout.Width(200f)))
			{
				player.ChangeAniState("tumble", true, false);
			}
			
			if( GUILayout.Button("Tumble Critical", GUILayout.Width(200f)))
			{
				player.ChangeAniState("tumble1", true, false);
			}
		}
		else if(npc != null)
		{
			if( GUILayout.Button("Run", GUILayout.Width(200f)))
			{
				// The Npc buttons take the ani_type from the matching entry of action_normal
				// instead of passing an animation name.
				npc.action_normal.ChangeAniState(npc.action_normal.run.ani_type, false);
			}
			
			if( GUILayout.Button("Tackle", GUILayout.Width(200f)))
			{
				npc.action_normal.ChangeAniState(npc.action_normal.attack_foot.ani_type, false);
			}
			
			if( GUILayout.Button("Shoulder", GUILayout.Width(200f)))
			{
				npc.action_normal.ChangeAniState(npc.action_normal.attack_shoulder.ani_type, false);
			}
			
			if( GUILayout.Button("Jump", GUILayout.Width(200f)))
			{
				npc.action_normal.ChangeAniState(npc.action_normal.attack_jump.ani_type, false);
			}
			
			if( GUILayout.Button("Tumble", GUILayout.Width(200f)))
			{
				npc.action_normal.ChangeAniState(npc.action_normal.tumble.ani_type, false);
			}
		}
	}
}
