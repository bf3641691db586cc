using UnityEngine;

/// <summary>
/// Pop-up notices stack downward from child 0 of this object, which serves as a hidden template and
/// is never counted.
/// </summary>
public class Notifications : MonoBehaviour
{
    public static int MoveDown = 0;
    public static int MessCount = 0;
    public static Transform ThisTrans; 
    public AudioSource NewMess;
    public static AudioSource MessSound;


    /// <summary>
    /// Race 1, 2 and 3 pick a tint; any other value shows the text untinted.
    /// </summary>
    public static void SetMessageGen(int Race, string Text)
    {
        FindObjectOfType<AudioManager>().Play("notif");
       GameObject Notice = Instantiate(ThisTrans.GetChild(0).gameObject, Vector3.zero, Quaternion.identity, ThisTrans);

        // Each live notice takes a 100-unit slot, so the third open notice (MessCount 2) lands at
        // y = -200. A lift still pending in MoveDown moves this notice too, so it starts that
        // many slots lower.
        Notice.transform.localPosition = new Vector3(0, -100 * (MessCount + MoveDown), 0);
        MessCount++;

        Notice.GetComponent<NotifMesage>().Mess = Text;
        Notice.GetComponent<NotifMesage>().Race = Race;
        Notice.GetComponent<NotifMesage>().SetMess = true;
        Notice.GetComponent<NotifMesage>().DoTimer = true;
        Notice.SetActive(true);
    }

    void Start()
    {
        // The static methods rely on ThisTrans, so messages posted before this Start runs have no
        // parent to clone from.
        ThisTrans = transform; 
        MessSound = NewMess;
    }

    // Update is called once per frame
    void Update()
    {
        // MoveDown counts notices that expired since the last frame, so two expiries lift every
        // survivor by 200 in one step.
        if (MoveDown > 0)
        {
            // Index 0 is the template and must stay where it is.
            for (int i = 1; i < transform.childCount; i++)
            {
                transform.GetChild(i).localPosition = new Vector3(0, transform.GetChild(i).localPosition.y + 100 * MoveDown, 0);
            }

            MoveDown = 0 ;
        }
    }


}
