/*
 * Drives the top-down camera from mouse input and sets the global simulation speed. Each Update
 * runs MouseCameraMovement and then copies SimulSpeed into Time.timeScale and the static
 * StaticSimulSpeed. MouseCameraMovement pans on drag and treats a short press and release as a
 * click, which raycasts for a planet to follow and picks one of three stats panels. It also zooms
 * or changes speed with the scroll wheel and eases the camera height toward the zoom level. The
 * follow state is static, so other code can read or set it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraMovement : MonoBehaviour
{
    public float Speed = 0.1f;
    public float CameraY = 20.3f;
    public float SimulSpeed;
    public Vector2 CameraYlimit;
    public Vector2 CameraXlimit;
    public Vector2 CameraZlimit;
    Vector3 FirstTouch = Vector3.zero;
    Vector3 CameraTranslation = Vector3.zero;

    /// <summary>
    /// Start resets these static fields, because statics keep their values across scene loads.
    /// </summary>
    public static Transform FollowPlanetPoint;
    public static bool FollowPlanet;
    /// <summary>
    /// Height of the followed planet, added to the target height; it keeps its last value after
    /// following stops.
    /// </summary>
    float FollowPlanetH;

    public float ClickTimeNeed = 0.2f;
    /// <summary>
    /// Grows with both hold time and drag distance, and a release below ClickTimeNeed counts as a
    /// click.
    /// </summary>
    float ClickTimer;

    public GameObject Astats;
    public GameObject Hstats;
    public GameObject Ostats;

    public static float StaticSimulSpeed = 0;

    /// <summary>
    /// Public setters for zoom and speed; the new values take effect on the next Update.
    /// </summary>
    public void DebugZooom(float Y)
    {
        CameraY = Y;
    }
    public void DebugSpeed(float Y)
    {
        SimulSpeed = Y;
    }

    void Start()
    {
        StaticSimulSpeed = SimulSpeed;
        Astats.SetActive(false);
        Hstats.SetActive(false);
        Ostats.SetActive(false);
        FollowPlanet = false;
        FollowPlanetPoint = null;
    }


    void Update()
    {
        //PLATROM CONTROLS
        MouseCameraMovement();
        Time.timeScale = SimulSpeed;
        StaticSimulSpeed = SimulSpeed;
    }

    private void MouseCameraMovement()
    {
        if (FollowPlanet == true)
        {
            CameraTranslation = Vector3.zero;
            FollowPlanetH = FollowPlanetPoint.position.y;
            transform.position = new Vector3(
                            FollowPlanetPoint.position.x,
                            transform.position.y,
                            FollowPlanetPoint.position.z);
        }

        // Any press stops following, and the two branches differ only in logging.
        if (Input.GetButtonDown("Fire1") && !EventSystem.current.IsPointerOverGameObject())
        {
            FirstTouch = Input.mousePosition;
            Debug.Log(FirstTouch);
            ClickTimer = 0;
            FollowPlanet = false;
        }
        else if (Input.GetButtonDown("Fire1") && EventSystem.current.IsPointerOverGameObject())
        {
            FirstTouch = Input.mousePosition;
            ClickTimer = 0;
            FollowPlanet = false;
        }

        if (Input.GetButton("Fire1") && !EventSystem.current.IsPointerOverGameObject())
        {
            // Dividing the scaled deltaTime by SimulSpeed undoes the time scale, so hold time
            // counts the same at any simulation speed.
            ClickTimer += Time.deltaTime * (1 / SimulSpeed);
            // The mouse movement since the last frame is scaled by zoom, so at CameraY 40 the same
            // drag moves twice as far as at 20. Screen y maps to world z.
            CameraTranslation = ((FirstTouch - Input.mousePosition) * Speed) * ((CameraY / 20));
            CameraTranslation.z = CameraTranslation.y;
            CameraTranslation.y = 0;
            ClickTimer += CameraTranslation.magnitude;
            Debug.Log(CameraTranslation.magnitude);
            transform.Translate(CameraTranslation, Space.World);
            FirstTouch = Input.mousePosition;

            // Each limit vector holds the minimum in x and the maximum in y.
            if (transform.position.x < CameraXlimit.x)
            {
                transform.position = new Vector3(
                    CameraXlimit.x,
                    transform.position.y,
                    transform.position.z);
            }
            else if (transform.position.x > CameraXlimit.y)
            {
                transform.position = new Vector3(
                    CameraXlimit.y,
                    transform.position.y,
                    transform.position.z);
            }

            if (transform.position.z < CameraZlimit.x)
            {
                transform.position = new Vector3(
                    transform.position.x,
                    transform.position.y,
                    CameraZlimit.x);
            }
            else if (transform.position.z > CameraZlimit.y)
            {
                transform.position = new Vector3(
                    transform.position.x,
                    transform.position.y,
                    CameraZlimit.y);
            }
        }

        // A release counts as a click only if the press was short and barely moved. For example,
        // with ClickTimeNeed 0.2, a 0.1 s tap with no drag qualifies.
        if (Input.GetButtonUp("Fire1") && ClickTimer < ClickTimeNeed && !EventSystem.current.IsPointerOverGameObject())
        {
            Debug.Log("CLICKED");
            ClickTimer = 0;
            RaycastHit hit;
            Vector3 TouchPoint = Vector3.zero;
            TouchPoint.x = Input.mousePosition.x;
            TouchPoint.y = Input.mousePosition.y;
            // Only colliders on layer 10 are tested, and triggers are ignored.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(TouchPoint), out hit, Mathf.Infinity, 1 << 10, QueryTriggerInteraction.Ignore))
            {
                Debug.Log("HIT");
                if (hit.transform.CompareTag("ViewPlanet"))
                {
                    FollowPlanet = true;
                    FollowPlanetPoint = hit.transform;
                }
                else
                {
                    FollowPlanet = false;
                }
            }
            else
            {
                FollowPlanet = false;
            }

            // FollowPlanetPoint is not cleared on a miss, so the panels are then chosen from the
            // last planet that was hit.
            if (FollowPlanetPoint != null)
            {
                if (FollowPlanetPoint.childCount > 0)
                {
                    // The tag of the followed object's first child turns on at most one of the
                    // three panels; any other tag hides all three.
                    if (FollowPlanetPoint.transform.GetChild(0).CompareTag("AstatsClick"))
                    {
                        Astats.SetActive(true);
                        Hstats.SetActive(false);
                        Ostats.SetActive(false);
                    }
                    else if (FollowPlanetPoint.transform.GetChild(0).CompareTag("HstatsClick"))
                    {
                        Astats.SetActive(false);
                        Hstats.SetActive(true);
                        Ostats.SetActive(false);
                    }
                    else if (FollowPlanetPoint.transform.GetChild(0).CompareTag("OstatsClick"))
                    {
                        Astats.SetActive(false);
                        Hstats.SetActive(false);
                        Ostats.SetActive(true);
                    }
                    else
                    {
                        Astats.SetActive(false);
                        Hstats.SetActive(false);
                        Ostats.SetActive(false);
                    }
                }
            }
        }
        // Scrolling zooms, or changes speed while OrbitSpeed is held, and neither works while
        // GameLogic.SideChosen is 0.
        if (Input.mouseScrollDelta.magnitude > 0.2f && !Input.GetButton("OrbitSpeed") && GameLogic.SideChosen != 0)
        {
            CameraY -= Input.mouseScrollDelta.y;
            CameraY = Mathf.Clamp(CameraY, CameraYlimit.x, CameraYlimit.y);
        }
        if (Input.mouseScrollDelta.magnitude > 0.2f && Input.GetButton("OrbitSpeed") && GameLogic.SideChosen != 0)
        {
            // One scroll step of 1 changes the speed by 0.05, kept within 0 to 1.
            SimulSpeed += Input.mouseScrollDelta.y / 20;
            SimulSpeed = Mathf.Clamp(SimulSpeed, 0, 1f);
        }
        // Each frame closes a tenth of the gap to CameraY plus FollowPlanetH. For example, from y
        // 30 toward 20 it moves down 1, which gives a smooth approach.
        transform.Translate(new Vector3(0, CameraY - transform.position.y + FollowPlanetH, 0) / 10, Space.World);
    }

    public void SetSimSpeed(float Speed)
    {
        SimulSpeed = Speed;
    }

    /// <summary>
    /// Repeats the click's panel selection for the current FollowPlanetPoint, without a raycast.
    /// </summary>
    public void ShowStats()
    {
        if (FollowPlanetPoint != null)
        {
            if (FollowPlanetPoint.childCount > 0)
            {
                if (FollowPlanetPoint.transform.GetChild(0).CompareTag("AstatsClick"))
                {
                    Astats.SetActive(true);
                    Hstats.SetActive(false);
                    Ostats.SetActive(false);
                }
                else if (FollowPlanetPoint.transform.GetChild(0).CompareTag("HstatsClick"))
                {
                    Astats.SetActive(false);
                    Hstats.SetActive(true);
                    Ostats.SetActive(false);
                }
                else if (FollowPlanetPoint.transform.GetChild(0).CompareTag("OstatsClick"))
                {
                    Astats.SetActive(false);
                    Hstats.SetActive(false);
                    Ostats.SetActive(true);
                }
                else
                {
                    Astats.SetActive(false);
                    Hstats.SetActive(false);
                    Ostats.SetActive(false);
                }
            }
        }
    }
}
