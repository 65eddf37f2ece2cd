/*
 * Plays a fixed clip whenever the attached button receives a pointer-down event, using a separate
 * short-lived audio object for each press.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

[RequireComponent(typeof(Button))]
public class ClickSound : MonoBehaviour
{
    [SerializeField]
    private AudioClip _default;
    // Use this for initialization
    void Start()
    {
        // Adds an EventTrigger at runtime and routes PointerDown into OnPointerDownDelegate, so
        // the sound fires on press rather than on the button's click.
        EventTrigger trigger = gameObject.AddComponent<EventTrigger>();
        EventTrigger.Entry pointerDown = new EventTrigger.Entry();
        pointerDown.eventID = EventTriggerType.PointerDown;
        pointerDown.callback.AddListener((data) => { OnPointerDownDelegate((PointerEventData)data); });
        trigger.triggers.Add(pointerDown);
    }

    public void OnPointerDownDelegate(PointerEventData data)
    {
        PlaySound();
    }

    private void CreateAudioAndPlay()
    {
        // Each press creates its own 2D source (spatialBlend 0) at 60% volume and schedules its
        // removal after the clip's length, so overlapping presses do not cut each other off.
        GameObject go = new GameObject("TempAudio");
        go.transform.position = Vector3.zero;
        AudioSource tempSource = go.AddComponent<AudioSource>();
        tempSource.clip = _default;
        tempSource.spatialBlend = 0;
        tempSource.volume = 0.6f;
        tempSource.Play();
        Destroy(go, _default.length);
    }

    private void PlaySound()
    {
        float currentTimeScale = Time.timeScale;
        if (currentTimeScale < 1)
        {
            Time.timeScale = 1;
        }
        CreateAudioAndPlay();
        Time.timeScale = currentTimeScale;
    }
}
