/*
 * Moves the object up and down around its starting height along a sine wave. The wave's amplitude
 * is bob and its frequency is bobFrequency cycles per second.
 */
using UnityEngine;

public class Bobbing : MonoBehaviour
{

    float elapsed;
    public float bob = 0.1f;
    public float bobFrequency = 0.2f;
    float seaLevel;
    Vector3 position;


    // Use this for initialization
    void Start()
    {
        seaLevel = transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {

        // Adds up to 0.009 extra per frame, so the phase runs slightly ahead of real time. With
        // bobFrequency 0.2, one cycle takes a little under 5 seconds.
        elapsed += (Time.deltaTime + UnityEngine.Random.Range(0f, 0.009f));
        position = transform.position;
        position.y = seaLevel + bob * Mathf.Sin(elapsed * bobFrequency * (2 * Mathf.PI));
        transform.position = position;
    }
}
