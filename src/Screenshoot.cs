/*
 * Captures this object's camera to numbered PNG files every frame: Update starts a coroutine that
 * renders into a temporary RenderTexture, copies it into a Texture2D and writes r_N.png under
 * Render.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class Screenshoot : MonoBehaviour
{
    private int numImage;

    public void makeScreen()
    {
        StartCoroutine(TakeNormalScreen());
    }

    private void Update()
    {
        makeScreen();
    }

    private IEnumerator TakeNormalScreen()
    {
        yield return new WaitForEndOfFrame();
        Camera screenshotCamera = GetComponent<Camera>();
        Texture2D tex = new Texture2D(screenshotCamera.pixelWidth, screenshotCamera.pixelHeight, TextureFormat.ARGB32, false);
 
        RenderTexture renderTex = new RenderTexture(screenshotCamera.pixelWidth, screenshotCamera.pixelHeight, 24);
        screenshotCamera.targetTexture = renderTex;
        screenshotCamera.Render();
 
        // ReadPixels copies from the active RenderTexture, so this must be set first.
        RenderTexture.active = renderTex;
        tex.ReadPixels(new Rect(0, 0, screenshotCamera.pixelWidth, screenshotCamera.pixelHeight), 0, 0);
 
        tex.Apply(false);
 
        // The path is relative, and WriteAllBytes throws if the Render folder is missing. numImage
        // starts at 0, so the first file is r_0.png.
        File.WriteAllBytes("Render/r_" + numImage + ".png", tex.EncodeToPNG());
        // Restores on-screen rendering and frees the per-frame textures.
        screenshotCamera.targetTexture = null;
        RenderTexture.active = null;
        Object.Destroy(renderTex);
        Object.Destroy(tex);
        numImage++;
    }
}
