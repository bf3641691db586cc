/*
 * Drives a single notice: once DoTimer is on, it applies the tint picked by Race and the text in
 * Mess on the next frame. After MessTime seconds of scaled time, it hands its slot back to the
 * shared Notifications counters and destroys itself.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class NotifMesage : MonoBehaviour
{
    public float MessTime = 4.0f;
    public bool SetMess;
    public bool DoTimer = false;
    float Timer = 0;

    public int Race = 0;
    public string Mess = "";
    public TextMeshProUGUI Masage;
    public GameObject YELLOW;
    public GameObject BLUE;
    public GameObject RED;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
        if(DoTimer == true)
        {
            Timer = Timer + Time.deltaTime;
            if (Timer >= MessTime)
            {
                // Notifications.Update lifts each remaining notice 100 units per pending MoveDown,
                // and the lower MessCount lets the next notice take the freed slot.
                Notifications.MoveDown++;
                Notifications.MessCount--;
                Destroy(this.transform.gameObject);
            }
            if (SetMess == true)
            {
                SetMess = false;
                if (Race == 1)
                {
                    YELLOW.SetActive(true);
                }
                else if (Race == 2)
                {
                    BLUE.SetActive(true);
                }
                else if (Race == 3)
                {
                    RED.SetActive(true);
                }


                Masage.text = Mess;
            }
        }

    }
}
