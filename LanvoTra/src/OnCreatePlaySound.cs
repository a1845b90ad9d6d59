/*
 * On Start, plays one randomly chosen CreateSound clip through an AudioSource added by
 * CSSoundController; plays nothing if the array is null or empty.
 */
using UnityEngine;

public class OnCreatePlaySound : MonoBehaviour 
{
    [SerializeField]
    AudioClip[] CreateSound;

	// Use this for initialization
	void Start () {

        if (CreateSound != null && CreateSound.Length > 0)
        {
            // The integer Random.Range excludes its upper bound, so with 3 clips the index is 0, 1
            // or 2.
            int random = Random.Range(0, CreateSound.Length);
            AudioClip clip = CreateSound[random];

            AudioSource source = CSSoundController.Instance.AddAudioSource(gameObject);

            source.clip = clip;
            source.Play();

            // For a non-looping source, only the AudioSource component is removed, after the
            // clip's length in seconds; the GameObject stays.
            if(source.loop == false)
            {
                GameObject.Destroy(source, source.clip.length);
            }
        }
    }
}
