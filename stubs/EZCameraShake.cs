// Small working replacement for EZCameraShake: ShakeOnce moves the camera by random offsets that
// grow over the fade-in and die over the fade-out, then puts it back at rest.
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShaker : MonoBehaviour
    {
        public static CameraShaker Instance;
        Vector3 restPosition;
        float magnitude, fadeInTime, fadeOutTime, elapsed = -1;

        void Awake()
        {
            Instance = this;
        }

        public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            if (elapsed < 0) restPosition = transform.localPosition;
            this.magnitude = magnitude;
            this.fadeInTime = fadeInTime;
            this.fadeOutTime = fadeOutTime;
            elapsed = 0;
        }

        void Update()
        {
            if (elapsed < 0) return;
            elapsed += Time.deltaTime;
            float amount = elapsed < fadeInTime ? elapsed / fadeInTime : 1 - (elapsed - fadeInTime) / fadeOutTime;
            if (amount <= 0)
            {
                transform.localPosition = restPosition;
                elapsed = -1;
                return;
            }
            var offset = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
            transform.localPosition = restPosition + offset * (magnitude * amount);
        }
    }
}
