/*
 * Moves the player's ship each frame from the Horizontal and Vertical axes. It tilts the ship into
 * turns, pins its height, clamps it inside a rectangle and fires on Space. Each shot spawns a
 * projectile, plays the muzzle particle, adds 1 heat to OverheatManager and plays a shot sound.
 * Firing is refused while OverheatManager reports overheated.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public float speed;
    private float horizontalInput;
    private float verticalInput;
    public float tiltAngle = 15f;
    private float initialY = 5f;
    public GameObject projectile;
    public float distanceX = 20f;
    public float distanceZ = 12f;
    public ParticleCall particleCall;
    private OverheatManager overheat;
    private EnemySounds enemySoundsScript;

    void Start()
    {
        enemySoundsScript = GameObject.Find("GameManager").GetComponent<EnemySounds>();
        overheat = GameObject.Find("GameManager").GetComponent<OverheatManager>();
        particleCall = GetComponent<ParticleCall>();
    }

    // Update is called once per frame
    void Update()
    {
        // When paused, input is ignored entirely: no movement, no tilt, no firing.
        if (Time.timeScale == 0) return;
        horizontalInput = Input.GetAxis("Horizontal");
        verticalInput = Input.GetAxis("Vertical");

        // Both moves are in local space. The ship only rotates around z, so forward stays level,
        // but the tilted right axis picks up some vertical motion.
        transform.Translate(Vector3.forward * verticalInput * speed * Time.deltaTime);
        transform.Translate(Vector3.right * horizontalInput * speed * Time.deltaTime);

        float targetAngle = -horizontalInput * tiltAngle;
        // LerpAngle takes the short way across 0/360, so an angle of 350 eases toward -15 without
        // spinning. A factor of deltaTime*5 covers about 8% of the gap per frame at 60 fps.
        float currentAngle = Mathf.LerpAngle(transform.rotation.eulerAngles.z, targetAngle, Time.deltaTime * 5f);

        // The rotation is rebuilt from z alone, which discards any x or y rotation the object had.
        transform.rotation = Quaternion.Euler(0f, 0f, currentAngle);

        Vector3 currentPosition = transform.position;
        // Resetting y to 5 cancels the vertical drift from moving along the tilted right axis.
        currentPosition.y = initialY;
        transform.position = currentPosition;

        CloserCoords();

        ProjectileLaunch();

    }

    void ProjectileLaunch()
    {
        // GetKeyDown fires once per press, so holding Space fires only one shot.
        if (Input.GetKeyDown(KeyCode.Space) && !overheat.overheated)
        {
            // The projectile takes the ship's current tilted rotation.
            Instantiate(projectile, transform.position, transform.rotation);

            particleCall.ParticleStartFire("Fire");
            overheat.OverheatPlus(1);
            enemySoundsScript.PlayFireSound();
        }

    }

    private void CloserCoords()
    {
        Vector3 clampedPosition = transform.position;
        // With the defaults, the ship stays within x in [-20, 20] and z in [-12, 12].
        clampedPosition.x = Mathf.Clamp(clampedPosition.x, -distanceX, distanceX);
        clampedPosition.z = Mathf.Clamp(clampedPosition.z, -distanceZ, distanceZ);
        transform.position = clampedPosition;
    }
}
