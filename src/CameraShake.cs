/*
 * Shakes the camera in a short burst. PlayShake records the current pose and sets a starting
 * intensity. Update jitters position and rotation around that pose while spending the intensity
 * down each frame. Awake registers the instance in MainGame.cameraShake.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    private Vector3 originPosition;
    private Quaternion originRotation;
    private float shake_decay;
    private float shake_intensity;

    void Awake()
    {
        MainGame.cameraShake = this;
    }

    public void PlayShake()
    {
        originPosition = transform.position;
        originRotation = transform.rotation;
        // With 0.1 intensity and 0.002 decay per frame, the shake lasts about 50 frames.
        shake_intensity = 0.1f;
        shake_decay = 0.002f;
    }

    // Update is called once per frame
    void Update()
    {
        if (shake_intensity > 0)
        {
            // Offsets stay inside a sphere whose radius is the current intensity, so the jitter
            // shrinks as the intensity drops.
            transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
            transform.rotation = new Quaternion(
                originRotation.x + Random.Range(-shake_intensity, shake_intensity) * .2f,
                originRotation.y + Random.Range(-shake_intensity, shake_intensity) * .2f,
                originRotation.z + Random.Range(-shake_intensity, shake_intensity) * .2f,
                originRotation.w + Random.Range(-shake_intensity, shake_intensity) * .2f);
            shake_intensity -= shake_decay;
        }
    }
}
