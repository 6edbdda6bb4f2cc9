/*
 * In Awake, fetches or creates the model of type T for its own GameObject; a subclass that
 * overrides Awake must call base or model stays null.
 */
using DalvoTra.Core;
using UnityEngine;

namespace PririLix.Core.Common
{
    public class Module<T> : MonoBehaviour where T : Model<T>, new()
    {
        [HideInInspector]
        public bool IsInitialized;

        protected T model;

        protected virtual void Awake()
        {
            model = gameObject.GetModel<T>();
        }

        protected virtual void Start()
        {
        }

        public virtual bool Initialize()
        {
            return true;
        }
    }
}
