using UnityEngine;

namespace PriraRen.Skeleton
{
    /// <summary>
    /// One step of the boot, run by the GCStartUpManager: Init starts it, and it sets
    /// IsBootFinished once it is done.
    /// </summary>
    public abstract class AbstractBootInstance : MonoBehaviour
    {
        /// <summary>
        /// True once this step has finished.
        /// </summary>
        public bool IsBootFinished { get; protected set; }

        /// <summary>
        /// Starts this step.
        /// </summary>
        public abstract void Init();
    }
}
