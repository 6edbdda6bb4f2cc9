/*
 * Countdown driven by the caller's frame time: IsTime returns true once, on the call that brings
 * the remainder to zero or below, then stops and resets.
 */
namespace PririLix.Core.Common
{
    public class Timer
    {
        private bool isActive;
        private float currentTime;
        private float time;

        /// <summary>
        /// Elapsed fraction: after Start(2) and IsTime(0.5) it is 0.25, and it is 0 when not
        /// running.
        /// </summary>
        public float Value { get { return time > 0 ? 1f - currentTime / time : 0f; } }

        public bool IsTime(float deltaTime)
        {
            if (!isActive)
            {
                return false;
            }

            currentTime -= deltaTime;
            if (currentTime > 0)
            {
                return false;
            }

            isActive = false;
            time = currentTime = 0;
            return true;
        }

        public void Start(float value)
        {
            time = currentTime = value;
            isActive = true;
        }
    }
}
