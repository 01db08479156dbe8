/*
 * Types a mission line for the stored level into a text mesh one letter at a time. Start resets
 * the counters and calls btnBook. btnBook reads the "level" preference and restarts AutoType,
 * which waits one second, plays the attached AudioSource, then appends a letter every 0.05
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class BookReadingScript : MonoBehaviour {
    public tk2dTextMesh Storytext;
    int levelNum;
    int Counter, Count;
    string[] lineTxt = new string[] { "Drop Passengers to  Metropolitan City Station.","Follow Track & Drop Passengers to 2 Stations.", "Pick Passengers from first station & Drop them on Next Station.","Pick Passengers from 1st Station & Drop them on 2 Stops.",
    "Take bus from 1st station to 2nd station to Drop Passengers (time run).","Drive Gyroscopic Bus  to 2nd Stations to Pick & Drop Riders.","Operate bus on Track to reach 3 Stations.", "Drive bus to Pick & Drop Passengers to 4 Stations.",  
    "Ride in bus & Take it to 1st station.", "Pick & Drop Passengers on 3 Stops.","Take bus to 4 Stops", "Drive & Stop bus at 5 Stations.", };

    void Start() {
        levelNum = 0;
        Count = 0;
        Counter = 1;
        btnBook();
    }

    public void btnBook() {
        levelNum = PlayerPrefs.GetInt("level");
        print(levelNum + "levelNum");
        // Stopping running coroutines first means a repeated call starts over from empty text
        // instead of two typing loops adding letters together.
        StopAllCoroutines();
        Storytext.text = "";
        StartCoroutine(AutoType());
    }

    IEnumerator AutoType() {
        yield return new WaitForSeconds(1.0f);
        gameObject.GetComponent<AudioSource>().Play();
        // Start sets Counter to 1 and nothing here changes it, so the typing branch runs on every
        // call.
        if (Counter == 1) {
            // Level 1 maps to lineTxt[0]. A stored level of 0 or above 12 throws
            // IndexOutOfRangeException.
            foreach (char letter in lineTxt[levelNum - 1].ToCharArray()) {
                Count++;
                Storytext.text += letter;
                yield return new WaitForSeconds(0.05f);
            }
        }
    }

    void check_count() {

    }
}
