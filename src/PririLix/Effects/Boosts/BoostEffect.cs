using UnityEngine;

namespace PririLix.Effects.Boosts
{
    public class BoostEffect : MonoBehaviour
    {
        // Use this for initialization
        void Start ()
        {
            // The effect object removes itself 10 seconds after it starts.
            Destroy(this.gameObject, 10);
        }
	
        // Update is called once per frame
        void Update ()
        {
		
        }
    }
}
