using System;
using System.Collections.Generic;
using PriraRen.Skeleton;
using UnityEngine;

namespace DalmeTor.StartUp
{
    /// <summary>
    /// Runs the boot: on Start it calls Init on each boot instance in order, and on the first frame
    /// that finds all of them finished it sets StartupFinished and raises m_OnStartupFinished.
    /// </summary>
    public class GCStartUpManager : MonoBehaviour
    {
        [SerializeField]
        private List<AbstractBootInstance> m_bootInstances = new List<AbstractBootInstance>();

        /// <summary>
        /// Raised once, when startup has finished.
        /// </summary>
        public Action m_OnStartupFinished;

        /// <summary>
        /// True once every boot instance has finished.
        /// </summary>
        public bool StartupFinished { get; private set; }

        private void Start()
        {
            foreach (AbstractBootInstance bootInstance in m_bootInstances)
            {
                bootInstance.Init();
            }
        }

        private void Update()
        {
            if (StartupFinished || !m_bootInstances.TrueForAll(t => t.IsBootFinished))
            {
                return;
            }

            StartupFinished = true;
            if (m_OnStartupFinished != null)
            {
                m_OnStartupFinished();
            }
        }
    }
}
