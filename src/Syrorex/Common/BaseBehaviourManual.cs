/*
 * Same caching and hook pattern as BaseBehaviour, but with no Update or LateUpdate: per-frame work
 * runs only when another caller invokes Process and LateProcess, which forward to DoProcess and
 * DoLateProcess. Awake fills the Transform, Animation and Renderer caches before DoAwake, and
 * SetOperation stores the flag before calling DoSetOperation.
 */
using UnityEngine;

namespace Syrorex.Common
{
    public class BaseBehaviourManual : MonoBehaviour
    {
        // cache
        protected Renderer rendererRef;
        protected Transform transformRef;
        protected Animation animationRef;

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
        /// Unity's editor also calls a method named Reset when the component is added or reset,
        /// which reaches DoReset.
        /// </summary>
        public void Reset()
        {
            this.DoReset();
        }

        public void SetOperation(bool isOperation)
        {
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

        /// <summary>
        /// Nothing in this class calls Process; the caller decides when and how often it runs, and
        /// subclasses timed with Time.deltaTime expect one call per frame.
        /// </summary>
        public void Process()
        {
            this.DoProcess();
        }

        public void LateProcess()
        {
            this.DoLateProcess();
        }

        void OnDestroy()
        {
            this.DoOnDestroy();
        }

        private void SetVariableRef()
        {
            this.transformRef = this.transform;
            this.animationRef = this.GetComponent<Animation>();
            // Null when the component is absent.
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

        protected virtual void DoProcess()
        {
        }

        protected virtual void DoLateProcess()
        {
        }

        protected virtual void DoSetOperation(bool isOperation)
        {
        }
    }
}
