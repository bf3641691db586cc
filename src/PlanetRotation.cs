using UnityEngine;

/// <summary>
/// Spins a planet at a rate scaled by the shared simulation speed through the scaled deltaTime,
/// so a speed of zero stops it.
/// </summary>
public class PlanetRotation : MonoBehaviour

{
    public bool PlanetAxesRot = false;
    public float PlanetSpeed = 1.0f;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (PlanetAxesRot)
        {
            // In tilted mode the x and z rates come from the planet's world position, so farther
            // planets wobble faster.
            transform.Rotate(transform.position.x * Time.deltaTime , PlanetSpeed * Time.deltaTime * 10 , transform.position.z * Time.deltaTime, Space.Self);
        }
        else
        {
            // The plain spin uses five times the y factor of tilted mode.
            transform.Rotate(0, PlanetSpeed * 50 * Time.deltaTime, 0, Space.Self);
        }
    }
}
