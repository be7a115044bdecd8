using UnityEngine;

/// <summary>
/// Attach this script to the parent object of your vehicle prefab.
/// Distance and height for RCC_Camera are calculated automatically from the object's renderer bounds.
/// It's much easier way instead of manually setting it up for more than 20 cars.
/// </summary>
[AddComponentMenu("ValvoLor Games/Realistic Car Controller/Camera/Auto Camera Config")]
public class RCC_CameraConfig : MonoBehaviour {

    public bool automatic = true;
    public float distance = 10f;
    public float height = 5f;

    private Bounds combinedBounds;

    void Awake() {

        if (automatic) {

            // Renderer.bounds is a world-space axis-aligned box, so a yawed or tilted car would
            // measure larger; zeroing the rotation first makes the size independent of spawn
            // orientation.
            Quaternion currentRotation = transform.rotation;
            transform.rotation = Quaternion.identity;

            // Example: a largest half-extent of 2 gives distance 5 and height 1.
            distance = MaxBoundsExtent(transform) * 2.5f;
            height = MaxBoundsExtent(transform) * 0.5f;

            transform.rotation = currentRotation;

        }

    }

    public void SetCameraSettings() {

        // Does nothing when no RCC_Camera exists in the scene.
        RCC_Camera RCCCam = FindObjectOfType<RCC_Camera>();

        if (!RCCCam) {
            return;
        }

        RCCCam.distance = distance;
        RCCCam.height = height;

    }

    /// <summary>
    /// Returns the largest extent of the combined renderer bounds of the object.
    /// </summary>
    /// <param name="obj"></param>
    public static float MaxBoundsExtent(Transform obj) {

        Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
        Bounds combinedBounds = new Bounds();
        bool initialized = false;

        foreach (Renderer renderer in renderers) {

            // Trails and particles are skipped because their bounds follow emitted effects, not
            // the car body.
            if (!(renderer is TrailRenderer || renderer is ParticleRenderer || renderer is ParticleSystemRenderer)) {

                if (!initialized) {
                    initialized = true;
                    combinedBounds = renderer.bounds;
                } else {
                    combinedBounds.Encapsulate(renderer.bounds);
                }

            }

        }

        // With no qualifying renderer, bounds stay zero-sized and this returns 0, giving distance
        // and height of 0.
        return Mathf.Max(combinedBounds.extents.x, combinedBounds.extents.y, combinedBounds.extents.z);

    }

}
