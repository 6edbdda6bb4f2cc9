/*
 * Keeps one model of each type per GameObject in a static list, creating it on first request and
 * finding it by reference afterwards. A model holds only a weak reference to its GameObject, and
 * each TryGetModel call first drops entries whose object was collected or destroyed. GetModel sets
 * that reference and calls Initialize on a new model before adding it, so Initialize runs before
 * the model is in the list. The extension methods in the second namespace forward to these static
 * methods, so obj.GetModel<T>() is the same call.
 */
using System.Collections.Generic;
using DalvoTra.Core;
using PririLix.Core.Common;
using System.Linq;
using UnityEngine;

namespace PririLix.Core.Common
{
    public abstract class Model<T>
        where T : Model<T>, new()
    {
        /// <summary>
        /// Static, so it is shared by all models of type T and holds the object of the model most
        /// recently created by GetModel, not of any particular instance.
        /// </summary>
        public static GameObject gameObject;
        /// <summary>
        /// There is one list per closed type T, since static fields of a generic class are separate
        /// for each T.
        /// </summary>
        protected static readonly List<T> Models = new List<T>();

        public bool IsInitialize;
        private System.WeakReference referenceObject;

        protected virtual void Initialize()
        {
        }

        [Getter]
        public static T GetModel(GameObject obj)
        {
            var model = TryGetModel(obj);
            if (model == null)
            {
                model = new T
                {
                    referenceObject = new System.WeakReference(obj)
                };
                gameObject = obj;
                model.Initialize();
                Models.Add(model);
            }

            return model;
        }

        [Getter]
        public static T GetModel(Component component)
        {
            if (component != null)
            {
                return GetModel(component.gameObject);
            }
            Debug.LogError("Don't pass null");
            return null;
        }

        [Getter]
        protected T1 GetSubModel<T1>()
            where T1 : Model<T1>, new()
        {
            return Model<T1>.GetModel(referenceObject.Target as GameObject);
        }

        [Getter]

        public static T TryGetModel(GameObject obj)
        {
            // Unity overloads == so that a destroyed object compares equal to null while its
            // managed wrapper is still reachable; both that case and a collected target are pruned
            // here.
            Models.RemoveAll((T model) => 
            { 
                var weakRef = model.referenceObject; 
                return !weakRef.IsAlive || (weakRef.Target as Object) == null; 
            });

            if (obj != null)
            {
                return Models.FirstOrDefault((T model) => model.referenceObject.IsAlive && (model.referenceObject.Target as GameObject) == obj);
            }
            else
            {
                Debug.LogError("Don't pass null");
                return null;
            }
        }

        [Getter]
        public static T TryGetModel(Component component)
        {
            if (component != null)
            {
                return TryGetModel(component.gameObject);
            }
            Debug.LogError("Don't pass null");
            return null;
        }

    }
}

namespace DalvoTra.Core
{
    public static class ModelExtension
    {
        [Getter]
        public static T GetModel<T>(this GameObject obj)
            where T : Model<T>, new()
        {
            return Model<T>.GetModel(obj);
        }

        [Getter]
        public static T GetModel<T>(this Component component)
            where T : Model<T>, new()
        {
            return Model<T>.GetModel(component);
        }

        [Getter]
        public static T TryGetModel<T>(this GameObject obj)
            where T : Model<T>, new()
        {
            return Model<T>.TryGetModel(obj);
        }

        [Getter]
        public static T TryGetModel<T>(this Component component)
            where T : Model<T>, new()
        {
            return Model<T>.TryGetModel(component);
        }
    }
}
