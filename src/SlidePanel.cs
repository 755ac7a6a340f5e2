/*
 * An upgrade panel of the lobby (Me, Dragon) that slides open and shut: Slide starts the slide
 * animation, and SMB_SliderStatus sends OnAnimEnd when it is over.
 */
using UnityEngine;

public class SlidePanel : MonoBehaviour
{
    public GameObject panel;

    private Animator _anim;
    private bool isOpen = false;
    private bool isSliding = false;

    void Awake()
    {
        _anim = GetComponent<Animator>();
    }

    public void Slide()
    {
        if (isSliding)
            return;

        isSliding = true;
        isOpen = !isOpen;
        if (isOpen)
        {
            panel.SetActive(true);
            _anim.SetTrigger("SlideIn");
        }
        else
        {
            _anim.SetTrigger("SlideOut");
        }
    }

    public void OnAnimEnd()
    {
        isSliding = false;
        if (!isOpen)
        {
            panel.SetActive(false);
        }
    }
}
