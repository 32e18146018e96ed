/*
 * Base for state objects: Init stores the owning GameObject, then runs DoInit. Enter, Process and
 * Exit forward to their overridable Do hooks. state_type is a string tag that callers set and
 * read.
 */
using UnityEngine;
using System;

namespace Syrorex.Common
{
	[Serializable]
	public class State
	{
		protected GameObject gameObject;
		protected string state_type;

		public State()
		{
		}

		public void SetStateType( string t )
		{
			state_type = t;
		}

		public string GetStateType()
		{
			return state_type;
		}

		public void Init( GameObject go )
		{
			gameObject = go;
			DoInit();
		}

		public void Enter()
		{
			DoEnter();
		}

		public void Process()
		{
			DoProcess();
		}

		public void Exit()
		{
			DoExit();
		}

		protected virtual void DoInit()
		{
		}
		protected virtual void DoEnter()
		{
		}
		protected virtual void DoProcess()
		{
		}
		protected virtual void DoExit()
		{
		}
	}
}
