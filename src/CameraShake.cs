/*
 * Shakes this object's transform for a short burst each time the player is hit, then puts it back.
 * Start subscribes to the static PlayerHit event and OnDestroy unsubscribes. A hit records the
 * current pose and sets a starting intensity, and Update jitters position and rotation around that
 * pose while the intensity falls each frame.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    Vector3 originPosition;
    Quaternion originRotation;
    float shake_decay;
    float shake_intensity;

    void Start()
    {
        // Removing the handler in OnDestroy stops the static event from calling into a destroyed
        // component.
        Player_health.PlayerHit += onPlayerHit;
    }

    void OnDestroy()
    {
        Player_health.PlayerHit -= onPlayerHit;
    }

    public void onPlayerHit()
    {
        ShakeCamera();
    }

    void ShakeCamera()
    {
        originPosition = transform.position;
        originRotation = transform.rotation;
        // Starting at 0.2 and losing 0.005 per frame, a shake lasts about 40 frames.
        shake_intensity = .2f;
        shake_decay = 0.005f;
    }

    void Update()
    {
        if(shake_intensity > 0)
        {
            transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
            // Each quaternion component is offset by up to a fifth of the current intensity, which
            // is ±0.04 on the first frame.
            transform.rotation = new Quaternion(
                originRotation.x + Random.Range(-shake_intensity, shake_intensity) * .2f,
                originRotation.y + Random.Range(-shake_intensity, shake_intensity) * .2f,
                originRotation.z + Random.Range(-shake_intensity, shake_intensity) * .2f,
                originRotation.w + Random.Range(-shake_intensity, shake_intensity) * .2f);
            shake_intensity -= shake_decay;
            // The last frame of the shake puts the camera back where it was.
            if(shake_intensity <= 0)
            {
                transform.position = originPosition;
                transform.rotation = originRotation;
            }
        }
    }
}
