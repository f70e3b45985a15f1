using UnityEngine;

namespace DamageAnalyzer.Utils
{
    /// <summary>
    /// Counts down how long the damage display stays on screen; it lives beside DamageDisplay on the
    /// GUI holder.
    /// </summary>
    internal class Timer : MonoBehaviour
    {
        public float TimeLeft { get; private set; }

        public bool IsRunning => TimeLeft > 0f;

        public void Restart(float seconds) => TimeLeft = seconds;

        private void Update()
        {
            if (TimeLeft > 0f) TimeLeft -= Time.deltaTime;
        }
    }
}
