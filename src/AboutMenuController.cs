/*
 * Lets Escape close the authors panel: while the ShowAuthors flag on the canvas Animator is true,
 * releasing Escape calls backToMainMenu, which clears ShowAuthors on the parent object's Animator.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class AboutMenuController : MonoBehaviour
{

    public Animator canvas;

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape) && canvas.GetBool("ShowAuthors"))
        {
            backToMainMenu();
        }
    }

    public void backToMainMenu()
    {
        transform.parent.GetComponent<Animator>().SetBool("ShowAuthors", false);
    }

    public void HeadButton()
    {
        
    }

    public void DesignerButton()
    {
        
    }

    public void AudioButton()
    {
        
    }

    public void CallPromoBB()
    {
        
    }
}
