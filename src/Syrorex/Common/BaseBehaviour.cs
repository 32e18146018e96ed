/*
 * Caches its Transform, Animation and Renderer in Awake, then forwards each Unity message it
 * handles to a protected virtual Do* hook that subclasses override, so every hook runs with the
 * caches filled. SetOperation keeps an on/off flag that IsOperation reports and passes it on to
 * DoSetOperation.
 */
using UnityEngine;


namespace Syrorex.Common
{
    public class BaseBehaviour : MonoBehaviour
    {
        // cache
        protected Renderer rendererRef;
        protected Transform transformRef;
        protected Animation animationRef;

        /// <summary>
        /// On/off flag set only through SetOperation; this class itself never reads it except in
        /// IsOperation.
        /// </summary>
        protected bool isOperation;

        public Transform TransformRef
        {
            get
            {
                return this.transformRef;
            }
        }

        public Renderer RendererRef
        {
            get
            {
                return this.rendererRef;
            }
        }

        public Animation AnimationRef
        {
            get
            {
                return this.animationRef;
            }
        }

        public bool IsOperation
        {
            get
            {
                return this.isOperation;
            }
        }

        /// <summary>
        /// Unity's editor also calls a method with this name when the component is added or reset,
        /// so DoReset can run outside play mode too.
        /// </summary>
        public void Reset()
        {
            this.DoReset();
        }

        public void SetOperation(bool isOperation)
        {
            // Stored before the hook runs so DoSetOperation already sees the new IsOperation
            // value.
            this.isOperation = isOperation;
            this.DoSetOperation(isOperation);
        }

        void Awake()
        {
            this.SetVariableRef();
            this.DoAwake();
        }

        void Start()
        {
            this.DoStart();
        }

        void Update()
        {
            this.DoUpdate();
        }

        void LateUpdate()
        {
            this.DoLateUpdate();
        }

        void OnDestroy()
        {
            this.DoOnDestroy();
        }

        private void SetVariableRef()
        {
            this.transformRef = this.transform;
            // GetComponent returns null when no such component is attached, so AnimationRef and
            // RendererRef may be null.
            this.animationRef = this.GetComponent<Animation>();
            this.rendererRef = this.GetComponent<Renderer>();
        }

        protected virtual void DoAwake()
        {
        }

        protected virtual void DoStart()
        {
        }

        protected virtual void DoOnDestroy()
        {
        }

        protected virtual void DoReset()
        {
        }

        protected virtual void DoUpdate()
        {
        }

        protected virtual void DoLateUpdate()
        {
        }

        protected virtual void DoSetOperation(bool isOperation)
        {
        }
    }
}
