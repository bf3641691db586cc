using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float Speed = 0.1f;
    Rigidbody Body;
    // Start is called before the first frame update
    void Start()
    {
        Body = this.transform.GetComponent<Rigidbody>();
        // Bullets expire after two seconds even if they hit nothing.
        Destroy(transform.gameObject, 2);

        // Each race's bullet layer ignores that race's ship layer, so a ship cannot hit its own
        // race's ships.
        Physics.IgnoreLayerCollision(17, 23);
        Physics.IgnoreLayerCollision(16, 22);
        Physics.IgnoreLayerCollision(15, 21);
    }

    // Update is called once per frame
    void Update()
    {
        // Force scales with simulation speed through the scaled deltaTime, so at speed 0 bullets
        // gain no thrust.
        Body.AddRelativeForce(0, 0, Speed * Time.deltaTime, ForceMode.VelocityChange);
    }
}
