/*
 * Shows and stores the difficulty choice. Start loads the saved value into
 * GameParametrs.DIFFICULT, defaulting to 1, and tints the matching image. Each press handler sets
 * the global value, highlights its own image, whitens the others and saves the value through
 * PrefManager. The values are 2 for easy, 1 for normal, 0 for hard and -1 for unreal.
 */
using UnityEngine;
using UnityEngine.UI;

public class DifficultMenu : MonoBehaviour {

    public Image easy;
    public Image norm;
    public Image hard;
    public Image unreal;

    public Color chooseColor;

	// Use this for initialization
	void Start () {

        if (PrefManager.HasPref(PrefManager.Difficult))
        {
            GameParametrs.DIFFICULT = PrefManager.GetIntPref(PrefManager.Difficult);
        }
        else
        {
            GameParametrs.DIFFICULT = 1;
        }


        // The unreal image can be unassigned, so it is null-checked here and in every handler; the
        // other three images are used without a check.
        if (unreal != null)
        {
            if (GameParametrs.DIFFICULT == -1)
            {
                unreal.color = chooseColor;
            }
        }

        // Only the selected image is tinted; Start does not set the others to white, so they keep
        // the color they already have.
        if (GameParametrs.DIFFICULT == 0)
        {
            hard.color = chooseColor;
        }
        if (GameParametrs.DIFFICULT == 1)
        {
            norm.color = chooseColor;
        }
        if (GameParametrs.DIFFICULT == 2)
        {
            easy.color = chooseColor;
        }
                
	
	}

    public void onEasyPress()
    {
        GameParametrs.DIFFICULT = 2;
        easy.color = chooseColor;
        norm.color = Color.white;
        hard.color = Color.white;
        
        if (unreal != null)
        {
            unreal.color = Color.white;
        }
        PrefManager.SetPref(PrefManager.Difficult, 2);
    }
    public void onNormPress()
    {
        GameParametrs.DIFFICULT = 1;
        easy.color = Color.white;
        norm.color = chooseColor;
        hard.color = Color.white;
        
        if (unreal != null)
        {
            unreal.color = Color.white;
        }
        PrefManager.SetPref(PrefManager.Difficult, 1);
    }
    public void onHardPress()
    {
        GameParametrs.DIFFICULT = 0;
        easy.color = Color.white;
        norm.color = Color.white;
        hard.color = chooseColor;

        if (unreal != null)
        {
            unreal.color = Color.white;
        }
        PrefManager.SetPref(PrefManager.Difficult, 0);
    }
    public void onUnrealPress()
    {
        GameParametrs.DIFFICULT = -1;
        easy.color = Color.white;
        norm.color = Color.white;
        hard.color = Color.white;
        
        if (unreal != null)
        {
            unreal.color = chooseColor;
        }
        PrefManager.SetPref(PrefManager.Difficult,-1);
    }
}
