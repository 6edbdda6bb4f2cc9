/*
 * Serializable pair of a prefab and a pool size that Unity can show in the inspector.
 */
using System;
using UnityEngine;

namespace PririLix.Core.Common
{
    [Serializable]
    public class Pool
    {
        public int PoolSize;
        public GameObject Prefab;
    }
}
