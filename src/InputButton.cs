/*
 * Plays the Click animation on this object's Animator when the button is pressed.
 */
using UnityEngine;

public class InputButton : MonoBehaviour
{

    public void OnButtonDown()
    {
        GetComponent<Animator>().SetTrigger("Click");
    }
}
